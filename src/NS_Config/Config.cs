/*
 * Reads baud-rate options per MCU from an XML file and declares two plain data holders: one for
 * user-facing text strings and one for per-part system settings. BaudRateConfig is the only type
 * with logic. GetBaudRate parses the whole file on each call, and GetBaudRateByName builds on it
 * by filtering that fresh list by MCU name. DisplayText and SystemConfig only carry values that
 * other code fills in and reads.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NS_Config
{
    //读取波特率配置的类
    [Serializable]
    public class BaudRateConfig
    {

        /// <summary>
        /// Builds a new collection on every call by loading the file again, so edits to the file
        /// show up on the next call. Each BaudRate element becomes one PGM.BaudRate, in document
        /// order.
        /// </summary>
        public ObservableCollection<PGM.BaudRate> GetBaudRate()
        {

            ObservableCollection<PGM.BaudRate> baud_rate = new ObservableCollection<PGM.BaudRate>();

            // The relative path resolves against the process's current directory, not the
            // executable's folder. A missing file or malformed XML throws out of this method.
            XDocument xd = XDocument.Load(@"config/BaudRate Config.XML");

            foreach (XElement baudRateItemFromFile in xd.Root.Elements("BaudRate"))
            {
                // The second argument is XElement.Value, the concatenated text of every child of
                // BaudRateValues. If MCUName or BaudRateValues is absent, Element returns null and
                // this line throws NullReferenceException.
                var baudRate = new PGM.BaudRate(baudRateItemFromFile.Element("MCUName").Value, baudRateItemFromFile.Element("BaudRateValues").Value);
                // Each child element of BaudRateValues, whatever its tag, adds one string to the
                // item's list, in file order.
                foreach (XElement baudRateValue in baudRateItemFromFile.Element("BaudRateValues").Elements())
                {
                    baudRate.BaudRateValues.Add(baudRateValue.Value);
                }
                baud_rate.Add(baudRate);
            }

            return baud_rate;
        }

        /// <summary>
        /// Re-reads the whole file through GetBaudRate and returns only the entries for one MCU. No
        /// match gives an empty collection, and duplicate names in the file all come back.
        /// </summary>
        public ICollection<PGM.BaudRate> GetBaudRateByName(string mcuName)
        {
            ICollection<PGM.BaudRate> baudRates = GetBaudRate();

            // String == is an ordinal, case-sensitive comparison, so "abc" does not match "ABC".
            var baudRatesByName = baudRates.Where(baudRate => (baudRate.MCUName == mcuName));

            return new ObservableCollection<PGM.BaudRate>(baudRatesByName.ToList());
        }
    }
	
    //获取宏信息的类
    public class DisplayText
    {
        /// <summary>
        /// Every member is an auto-property with no initializer, so each string starts as null,
        /// LanguageSelect as false and Items as 0 until assigned.
        /// </summary>
        public bool LanguageSelect { get; set; }
        public string Customized { get; set; }
        public string PartNo { get; set; }
        public string XTAL { get; set; }
        public string Baudrate { get; set; }
        public string Counts { get; set; }
        public string Encryption { get; set; }
        public string MCUEncryption { get; set; }
        public string PowerSupply { get; set; }
        public string Reset { get; set; }
        public string Keys { get; set; }
        public string PGMHexFile { get; set; }
        public string TargetHexFile { get; set; }
		public string TargetBinFile { get; set; }
		public string TargetDataFile { get; set; }
        public string MCUInformation { get; set; }
        public string Series { get; set; }
        public string Type { get; set; }
        public UInt16 Items { get; set; }
        public string[] Item { get; set; }
        public string UARTMode { get; set; }
        public string IICMode { get; set; }
        public string UARTHalfDuplex { get; set; }
        public string UARTDuplex { get; set; }
        public string OK { get; set; }
        public string Version { get; set; }
        public string VersionValue { get; set; }
        public string WebURL { get; set; }
        public string PageErase { get; set; }
        public string ChipErase { get; set; }
        public string OptionByte { get; set; }
        public string Beep { get; set; }
        public string Screen { get; set; }
        public string RDLV1 { get; set; }
        public string RDLV2 { get; set; }
        public string RDLV3 { get; set; }
        public string WPLV { get; set; }
        public string WriteLock { get; set; }
        public string WriteLockArea { get; set; }
        public string OTPLock { get; set; }
        public string OTPLockArea { get; set; }
        public string PCROP { get; set; }
        public string Encrypt { get; set; }
        public string EncryptDisorder { get; set; }
        public string EncryptArea { get; set; }
        public string WriteLockEn { get; set; }
        public string OTPProg { get; set; }
        public string LowSpeed { get; set; }
        public string CFGName { get; set; }
        public string RDLV1Keys { get; set; }
        public string FileStartAddr { get; set; }
        public string Start { get; set; }
        public string ProcessSuccessful { get; set; }
        public string WarningInformationText { get; set; }
        public string CancelMCUEncryption { get; set; }
        public string Hint_FileName { get; set; }
        public string Hint_Customized { get; set; }
        public string Warn_Customized { get; set; }
        public string Error_Customized { get; set; }
        public string Hint_ValidKeyLength { get; set; }
        public string Hint_ValidKey { get; set; }
        public string Hint_CfgOLED { get; set; }
        public string Hint_ValidFileName { get; set; }
        public string Hint_MCUSelection { get; set; }
        public string Hint_ValidNumber { get; set; }
        public string Hint_DefaultNumber { get; set; }
        public string Hint_CopyFile { get; set; }
        public string Hint_ClrFile { get; set; }
        public string Hint_Disorder { get; set; }
        public string Hint_WPVal { get; set; }
        public string Hint_OtpRange { get; set; }
        public string ErrorInformationText { get; set; }
        public string SelectTargetMCUEmpty { get; set; }
        public string SelectFrequencyEmpty { get; set; }
        public string SelectHexFileEmpty { get; set; }
        public string URLError { get; set; }
        public string FileFormatError { get; set; }
        public string CountsEmpty { get; set; }
        public string KeysEmpty { get; set; }
        public string ProcessError { get; set; }
        public string CountsOverFlow { get; set; }
        public string MCUNotFind { get; set; }
        public string ParameterErr { get; set; }
        public string Error_KeyErr { get; set; }
        public string XtalOutofRange { get; set; }
        public string Error_InvalidFileName { get; set; }
        public string Error_FileNameLength { get; set; }
        public string Error_InvalidNumber { get; set; }
        public string Error_NoDevice { get; set; }
        public string Error_OTPErr { get; set; }
        public string Error_DISOrderErr { get; set; }
    }

    //写读取系统配置文件的类
    public class SystemConfig
    {

        /// <summary>
        /// Nothing here allocates the arrays or ties their lengths to MCUNumber. Each array stays
        /// null until some other code assigns it.
        /// </summary>
        public uint MCUNumber { get; set; }
        /// <summary>
        /// Some members are public fields and others are properties. Reflection through
        /// GetProperties, or property-based binding, sees only the properties.
        /// </summary>
        public string[] MCUName;
        public uint[] FlashAddress;
        public uint[] PageCount;
        public uint[] PageSize;
        public bool[] WriteLockEn { get; set; }
        public bool[] ChipEraseEn { get; set; }
        public bool[] PageEraseEn { get; set; }
        public bool[] ChipLockEn { get; set; }
        public bool[] PowerEn { get; set; }
        public uint[] PowerMod { get; set; }
        public bool[] ResetEn { get; set; }
        public bool[] SerialNumberEn { get; set; }
        public string[] BinFile;
        public uint[] RAMAdd;
        public uint[] RAMLength;
        public uint[] MainCR;
        public uint[] CRTrimmingAdd;
        public uint[] CRTrimmingLength;
        public uint[] UIDAdd;
        public uint[] MinXTAL;
        public uint[] MaxXTAL;
        public uint[] RamCodeVersion;
        public byte[] UIDLength;

        /// <summary>
        /// These scalar settings are single values, not per-entry arrays, and default to 0.
        /// </summary>
        public uint PGMMCUFlashAdd { get; set; }
        public uint PGMMCUFlashLength { get; set; }
        public uint PGMMCULockAdd { get; set; }

        public string[] UID;
        public string[] UserArea;
        public string[] Series;
        public string[] Type;
        public uint CountsAdd { get; set; }
        public ushort[] PacketLength;
        public ushort[] WriteLockPageNum;
        public uint[] WriteLockAddr;
        public uint[] DisOrderWriteAddr;
        public ushort[] DisOrderPageNum;
    }
}
