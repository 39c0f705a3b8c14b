/*
 * Loads XML configuration files from the config folder, changes or reads single elements found by
 * absolute XPath, and writes changes straight back to the same file. The setters each overwrite
 * the text of one element. GetText picks the English or Chinese subtree of the language file from
 * its LanguageSelect value and fills a caller-supplied object with the texts from that subtree.
 * GetSystemConfig reads global addresses from the MCU file, sizes one array per setting from
 * MCUNumber, and then fills the arrays from the elements MCU0 to MCU(n-1). SaveUserArea and
 * SaveUID write to the same MCU file, so values they save show up on the next GetSystemConfig
 * call.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace NS_Config
{
    /// <summary>
    /// Reads and writes the tool's XML configuration files through paths relative to the current
    /// working directory, under the config folder. Every method reloads its file from disk, so
    /// nothing is cached between calls. Methods return 0 on success and 1 when the file cannot be
    /// loaded, or when parsing (getters) or the node or the save (setters) fails.
    /// </summary>
    public class XMLProcess
    {
        /// <summary>
        /// Starts true and is changed only by GetText, once it has read LanguageSelect: false when
        /// the English subtree is chosen, true otherwise. If GetText fails before that step, the
        /// field keeps its previous value.
        /// </summary>
        public bool ChineseLanguage = true;
        /// <summary>
        /// Writes Number unchanged as the text of StoryNumberValue under the HDM16L_PGM root of
        /// SystemConfig.XML. The value is not checked, so any string, including an empty one, is
        /// stored as given.
        /// </summary>
        public byte SaveAutoNumber(string Number)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as DTDs or entities
            // that the file refers to, so only the file's own content is parsed.
            myXmlDocument.XmlResolver = null;
            try
            {
                // The path is relative, so it resolves against the process's current working
                // directory, which is not necessarily the folder of the executable. A missing
                // folder or file, or XML that is not well-formed, throws and ends up in the catch
                // below.
                myXmlDocument.Load("config/SystemConfig.XML");
            }
            catch
            {
                return 1;
            }
            try
            {
                // SelectSingleNode returns null when the element is missing, and reading InnerText
                // on null then throws. That is how a file without this element ends in the catch
                // and returns 1 without saving anything.
                XmlNode myNode = myXmlDocument.DocumentElement.SelectSingleNode("/HDM16L_PGM/StoryNumberValue");
                myNode.InnerText = Number;
                // Save writes the whole loaded document back over the file, not just the changed
                // element.
                myXmlDocument.Save("config/SystemConfig.XML");
            }
            catch
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Stores user data under MCU&lt;index&gt;/UserArea. The index must name an existing MCU
        /// element, or nothing is written and 1 is returned.
        /// </summary>
        public byte SaveUserArea(string Userdata,int index)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            myXmlDocument.XmlResolver = null;
            try
            {
                myXmlDocument.Load("config/MCU Config.xml");
            }
            catch
            {
                return 1;
            }
            try
            {
                // The index is written in decimal straight into the element name, so index 3
                // selects /System/MCU/MCU3/UserArea. A negative index such as -1 gives MCU-1,
                // which matches no element, so the null node throws before Save is reached.
                XmlNode myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + index.ToString() + "/UserArea");
                // InnerText replaces any child content of UserArea with a single text node holding
                // Userdata. GetSystemConfig reads it back into UserArea[index] without any
                // conversion.
                myNode.InnerText = Userdata;
                myXmlDocument.Save("config/MCU Config.xml");
            }
            catch
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Stores a unique-ID string under MCU&lt;index&gt;/UID, with the same rules as
        /// SaveUserArea: a bad index or a failed save returns 1.
        /// </summary>
        public byte SaveUID(string Userdata, int index)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            myXmlDocument.XmlResolver = null;
            try
            {
                myXmlDocument.Load("config/MCU Config.xml");
            }
            catch
            {
                return 1;
            }
            try
            {
                // Uses the same decimal element naming as SaveUserArea, for example index 0
                // selects /System/MCU/MCU0/UID. GetSystemConfig later reads this text back into
                // UID[index] as a string.
                XmlNode myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + index.ToString() + "/UID");
                myNode.InnerText = Userdata;
                // The file is rewritten only after the node was found and updated, so a missing
                // node leaves the file on disk unchanged.
                myXmlDocument.Save("config/MCU Config.xml");
            }
            catch
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Stores Number as LanguageSelect in the language file. GetText treats only the exact text
        /// "1" as English, and any other stored text, such as "0", "" or " 1", leads to the Chinese
        /// subtree.
        /// </summary>
        public byte SaveLanguage(string Number)
        {
            XmlDocument myXmlDocument = new XmlDocument();
            myXmlDocument.XmlResolver = null;
            try
            {
                myXmlDocument.Load("config/Language Config.xml");
            }
            catch
            {
                return 1;
            }
            try
            {
                XmlNode myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/LanguageSelect");
                myNode.InnerText = Number;
                myXmlDocument.Save("config/Language Config.xml");
            }
            catch
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Reads LanguageSelect, chooses the Chinese or English subtree, and then copies each text
        /// into a field or property of myDisplayText, followed by the baud-rate item list and the
        /// texts set by reflection. Any missing element or unparsable count ends the whole read
        /// with 1. Values assigned before the failing element stay in myDisplayText, so on failure
        /// the object can hold a mix of new and old texts.
        /// </summary>
        public byte GetText(ref DisplayText myDisplayText)
        {
            // True means the English subtree is used. myDisplayText.LanguageSelect always gets the
            // opposite value, so it is true exactly when the Chinese subtree is chosen.
            bool LanguageSelect = false;
            XmlDocument myXmlDocument = new XmlDocument();
            myXmlDocument.XmlResolver = null;
            try
            {
                myXmlDocument.Load("config/Language Config.xml");
            }
            catch
            {
                return 1;
            }
            XmlNode myNode;
            try
            {
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/LanguageSelect");
                // The comparison is exact and ordinal: "0" and any unknown text both select
                // Chinese, and only "1" selects English. For example "1" sets this local to true
                // and myDisplayText.LanguageSelect to false.
                if (myNode.InnerText == "0")
                {
                    LanguageSelect = false;
                    myDisplayText.LanguageSelect = true;
                }
                else if (myNode.InnerText == "1")
                {
                    LanguageSelect = true;
                    myDisplayText.LanguageSelect = false;
                }
                else
                {
                    LanguageSelect = false;
                    myDisplayText.LanguageSelect = true;
                }
            }
            catch
            {
                return 1;
            }
            string LanguagePath = "";
            // The subtree name becomes the second step of every path below, for example
            // /Language/English/Text/PartNo. ChineseLanguage is set in step with that choice so
            // later callers can query the active language.
            if (LanguageSelect == true)
            {
                LanguagePath = "English";
                ChineseLanguage = false;
            }
            else
            {
                LanguagePath = "Chinese";
                ChineseLanguage = true;
            }
            try
            {
                // Each lookup is an absolute path from the document root, so it does not depend on
                // the order of elements. The first element that is missing throws on InnerText and
                // skips every assignment after it.
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/PartNo");
                myDisplayText.PartNo = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/XTAL");
                myDisplayText.XTAL = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/Baudrate");
                myDisplayText.Baudrate = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/Counts");
                myDisplayText.Counts = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/Encryption");
                myDisplayText.Encryption = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/MCUEncryption");
                myDisplayText.MCUEncryption = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/PowerSupply");
                myDisplayText.PowerSupply = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/Reset");
                myDisplayText.Reset = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/Keys");
                myDisplayText.Keys = myNode.InnerText;

                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/PGMHexFile");
                myDisplayText.PGMHexFile = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/TargetHexFile");
                myDisplayText.TargetHexFile = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/MCUInformation");
                myDisplayText.MCUInformation = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/Series");
                myDisplayText.Series = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/Type");
                myDisplayText.Type = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/OK");
                myDisplayText.OK = myNode.InnerText;


                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/Customized");
                myDisplayText.Customized = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/Version");
                myDisplayText.Version = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/VersionValue");
                myDisplayText.VersionValue = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/WebURL");
                myDisplayText.WebURL = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/PageErase");
                myDisplayText.PageErase = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/ChipErase");
                myDisplayText.ChipErase = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/WriteLock");
                myDisplayText.WriteLock = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/WriteLockArea");
                myDisplayText.WriteLockArea = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/Encrypt");
                myDisplayText.Encrypt = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/EncryptDisorder");
                myDisplayText.EncryptDisorder = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/EncryptArea");
                myDisplayText.EncryptArea = myNode.InnerText;

                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/BaudrateValue/Items");
                // Items is parsed as a decimal byte, so it accepts 0 to 255. Text that is not a
                // number, or a value above 255, throws and ends the read with 1.
                myDisplayText.Items = Convert.ToByte(myNode.InnerText, 10);
                // The array is created fresh at the length given by Items, which replaces any
                // earlier Item array. A count of 0 gives an empty array and skips the loop.
                myDisplayText.Item = new string[myDisplayText.Items];
                for (int i = 0; i < myDisplayText.Items; i++)
                {
                    // The items are numbered from 0, so Items "3" reads Item0, Item1 and Item2.
                    // Every one of them must exist, or the read stops with 1.
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/Text/BaudrateValue/Item" + i.ToString());
                    myDisplayText.Item[i] = myNode.InnerText;
                }

                // Messages are read from the WarningInformation branch of the same language
                // subtree, a sibling of Text.
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/ProcessSuccessful");
                myDisplayText.ProcessSuccessful = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/WarningInformationText");
                myDisplayText.WarningInformationText = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/CancelMCUEncryption");
                myDisplayText.CancelMCUEncryption = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/Hint_FileName");
                myDisplayText.Hint_FileName = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/Hint_Customized");
                myDisplayText.Hint_Customized = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/Warn_Customized");
                myDisplayText.Warn_Customized = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/Hint_ValidKeyLength");
                myDisplayText.Hint_ValidKeyLength = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/Hint_ValidKey");
                myDisplayText.Hint_ValidKey = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/Hint_CfgOLED");
                myDisplayText.Hint_CfgOLED = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/Hint_ValidFileName");
                myDisplayText.Hint_ValidFileName = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/Hint_MCUSelection");
                myDisplayText.Hint_MCUSelection = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/Hint_ValidNumber");
                myDisplayText.Hint_ValidNumber = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/WarningInformation/Hint_DefaultNumber");
                myDisplayText.Hint_DefaultNumber = myNode.InnerText;


                // The error texts come from the ErrorInformation branch and are read in the same
                // way.
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/ErrorInformationText");
                myDisplayText.ErrorInformationText = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/SelectTargetMCUEmpty");
                myDisplayText.SelectTargetMCUEmpty = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/SelectFrequencyEmpty");
                myDisplayText.SelectFrequencyEmpty = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/SelectHexFileEmpty");
                myDisplayText.SelectHexFileEmpty = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/URLError");
                myDisplayText.URLError = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/FileFormatError");
                myDisplayText.FileFormatError = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/CountsEmpty");
                myDisplayText.CountsEmpty = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/KeysEmpty");
                myDisplayText.KeysEmpty = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/ProcessError");
                myDisplayText.ProcessError = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/CountsOverFlow");
                myDisplayText.CountsOverFlow = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/MCUNotFind");
                myDisplayText.MCUNotFind = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/ParameterErr");
                myDisplayText.ParameterErr = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/Error_Customized");
                myDisplayText.Error_Customized = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/Error_InvalidFileName");
                myDisplayText.Error_InvalidFileName = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/Error_FileNameLength");
                myDisplayText.Error_FileNameLength = myNode.InnerText;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/ErrorInformation/Error_InvalidNumber");
                myDisplayText.Error_InvalidNumber = myNode.InnerText;
                // The remaining texts stand under their property names in the same subtrees.
                string[][] moreTexts = {
                    new string[] { "Text", "TargetBinFile", "TargetDataFile", "OptionByte", "Beep", "Screen", "RDLV1", "RDLV2", "RDLV3", "WPLV", "OTPProg", "LowSpeed", "CFGName", "RDLV1Keys", "FileStartAddr", "Start", "OTPLock", "OTPLockArea", "PCROP", "IICMode", "UARTMode", "UARTDuplex", "UARTHalfDuplex" },
                    new string[] { "WarningInformation", "Hint_ClrFile", "Hint_CopyFile", "Hint_Disorder", "Hint_OtpRange", "Hint_WPVal" },
                    new string[] { "ErrorInformation", "Error_DISOrderErr", "Error_KeyErr", "Error_NoDevice", "XtalOutofRange" } };
                // In each group, element 0 names the branch under the language subtree and the
                // remaining entries are element names. Each element name must also be a public
                // property of DisplayText with exactly the same name.
                foreach (string[] group in moreTexts)
                {
                    // Starts at 1 so that the branch name is not used as an element. For example,
                    // the pair "Text" and "Beep" builds /Language/Chinese/Text/Beep and assigns
                    // its text to the Beep property.
                    for (int i = 1; i < group.Length; i++)
                    {
                        myNode = myXmlDocument.DocumentElement.SelectSingleNode("/Language/" + LanguagePath + "/" + group[0] + "/" + group[i]);
                        // GetProperty looks up a public instance property by its exact,
                        // case-sensitive name. If no such property exists it returns null, and the
                        // SetValue call on null throws, so the read ends in the catch with 1, just
                        // as a missing element does.
                        typeof(DisplayText).GetProperty(group[i]).SetValue(myDisplayText, myNode.InnerText, null);
                    }
                }
                // Success is reported only after the list loop has run to its end. Every earlier
                // exit returns 1.
                return 0;
            }
            catch
            {
                // Any exception from lookups, parsing or reflection ends up here. Fields assigned
                // before the failure are not rolled back.
                return 1;
            }
        }
        /// <summary>
        /// Fills mySystemConfig from MCU Config.xml: first five global values, then one array per
        /// setting, sized by MCUNumber, with one slot for each element from MCU0 to MCU(n-1). An
        /// index in these arrays is the same as the index that SaveUserArea and SaveUID use.
        /// </summary>
        public byte GetSystemConfig(ref SystemConfig mySystemConfig) 
        {
            XmlDocument myXmlDocument = new XmlDocument();
            myXmlDocument.XmlResolver = null;
            try
            {
                myXmlDocument.Load("config/MCU Config.xml");
            }
            catch
            {
                return 1;
            }
            try
            {
                XmlNode myNode;
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCUNumber");
                // MCUNumber is decimal and sets the length of every array below. A value of 0
                // gives empty arrays, skips the loop, and still returns 0.
                mySystemConfig.MCUNumber = Convert.ToUInt32(myNode.InnerText, 10);
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/PGMMCUFlashAdd");
                // The address and length values are parsed as hexadecimal, so the text "800"
                // becomes 2048. The same text would be 800 in the decimal fields, so each element
                // must be written in the base its line expects.
                mySystemConfig.PGMMCUFlashAdd = Convert.ToUInt32(myNode.InnerText, 16);
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/PGMMCUFlashLength");
                mySystemConfig.PGMMCUFlashLength = Convert.ToUInt32(myNode.InnerText, 16);
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/CountsAdd");
                mySystemConfig.CountsAdd = Convert.ToUInt32(myNode.InnerText, 16);
                myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/PGMMCULockAdd");
                mySystemConfig.PGMMCULockAdd = Convert.ToUInt32(myNode.InnerText, 16);
                // New arrays replace whatever mySystemConfig held before, and every slot starts at
                // its default of null, 0 or false. The optional fields at the end of the loop keep
                // these defaults when their elements are absent.
                mySystemConfig.MCUName = new string[mySystemConfig.MCUNumber];
                mySystemConfig.FlashAddress = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.PageCount = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.PageSize = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.BinFile = new string[mySystemConfig.MCUNumber];
                mySystemConfig.RAMAdd = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.RAMLength = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.MainCR = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.CRTrimmingAdd = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.CRTrimmingLength = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.UIDAdd = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.MinXTAL = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.MaxXTAL = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.RamCodeVersion = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.UID = new string[mySystemConfig.MCUNumber];
                mySystemConfig.UIDLength = new byte[mySystemConfig.MCUNumber];
                mySystemConfig.UserArea = new string[mySystemConfig.MCUNumber];
                mySystemConfig.Series = new string[mySystemConfig.MCUNumber];
                mySystemConfig.Type = new string[mySystemConfig.MCUNumber];
                mySystemConfig.PacketLength = new UInt16[mySystemConfig.MCUNumber];
                mySystemConfig.WriteLockEn = new bool[mySystemConfig.MCUNumber];
                mySystemConfig.ChipEraseEn = new bool[mySystemConfig.MCUNumber];
                mySystemConfig.PageEraseEn = new bool[mySystemConfig.MCUNumber];
                mySystemConfig.ChipLockEn = new bool[mySystemConfig.MCUNumber];
                mySystemConfig.PowerEn = new bool[mySystemConfig.MCUNumber];
                mySystemConfig.PowerMod = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.ResetEn = new bool[mySystemConfig.MCUNumber];
                mySystemConfig.SerialNumberEn = new bool[mySystemConfig.MCUNumber];
                mySystemConfig.WriteLockPageNum = new UInt16[mySystemConfig.MCUNumber];
                mySystemConfig.WriteLockAddr = new UInt32[mySystemConfig.MCUNumber];
                mySystemConfig.DisOrderPageNum = new UInt16[mySystemConfig.MCUNumber];
                mySystemConfig.DisOrderWriteAddr = new UInt32[mySystemConfig.MCUNumber];
                // MCU elements are looked up by their decimal index, so MCU0 through
                // MCU(MCUNumber-1) must all exist. A gap or an element that is missing stops the
                // loop, leaves the slots for later MCUs at their defaults, and returns 1.
                for (int i = 0; i < mySystemConfig.MCUNumber; i++)
                {
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/MCUName");
                    mySystemConfig.MCUName[i] = myNode.InnerText;
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/FlashAddress");
                    // FlashAddress is hexadecimal, while PageCount and PageSize below are decimal.
                    // For example, PageCount "64" is 64, but the same text as FlashAddress would
                    // be 100.
                    mySystemConfig.FlashAddress[i] = Convert.ToUInt32(myNode.InnerText, 16);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/PageCount");
                    mySystemConfig.PageCount[i] = Convert.ToUInt32(myNode.InnerText, 10);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/PageSize");
                    mySystemConfig.PageSize[i] = Convert.ToUInt32(myNode.InnerText, 10);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/BinFile");
                    mySystemConfig.BinFile[i] = myNode.InnerText;
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/RAMAdd");
                    mySystemConfig.RAMAdd[i] = Convert.ToUInt32(myNode.InnerText, 16);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/MainCR");
                    mySystemConfig.MainCR[i] = Convert.ToUInt32(myNode.InnerText, 10);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/CRTrimmingAdd");
                    mySystemConfig.CRTrimmingAdd[i] = Convert.ToUInt32(myNode.InnerText, 16);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/CRTrimmingLength");
                    mySystemConfig.CRTrimmingLength[i] = Convert.ToUInt32(myNode.InnerText, 10);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/UIDAdd");
                    mySystemConfig.UIDAdd[i] = Convert.ToUInt32(myNode.InnerText, 16);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/UID");
                    // UID and UserArea are kept as raw strings. These are the elements that
                    // SaveUID and SaveUserArea overwrite.
                    mySystemConfig.UID[i] = myNode.InnerText;
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/UIDLength");
                    // UIDLength is parsed as a hexadecimal byte, so "10" becomes 16 and anything
                    // above "FF" throws.
                    mySystemConfig.UIDLength[i] = Convert.ToByte(myNode.InnerText, 16);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/UserArea");
                    mySystemConfig.UserArea[i] = myNode.InnerText;
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/Series");
                    mySystemConfig.Series[i] = myNode.InnerText;
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/Type");
                    mySystemConfig.Type[i] = myNode.InnerText;
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/RAMLength");
                    // RAMLength is hexadecimal, like RAMAdd. MinXTAL and MaxXTAL below are
                    // decimal.
                    mySystemConfig.RAMLength[i] = Convert.ToUInt32(myNode.InnerText, 16);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/MinXTAL");
                    mySystemConfig.MinXTAL[i] = Convert.ToUInt32(myNode.InnerText, 10);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/MaxXTAL");
                    mySystemConfig.MaxXTAL[i] = Convert.ToUInt32(myNode.InnerText, 10);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/PacketLength");
                    // PacketLength is a hexadecimal UInt16, so "100" becomes 256 and a value above
                    // "FFFF" throws.
                    mySystemConfig.PacketLength[i] = Convert.ToUInt16(myNode.InnerText, 16);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/RamCodeVersion");
                    mySystemConfig.RamCodeVersion[i] = Convert.ToUInt32(myNode.InnerText, 10);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/WriteLockEn");
                    // Convert.ToBoolean accepts only "True" or "False" in any letter case, with
                    // surrounding white space allowed. Text such as "1" or "yes" throws and ends
                    // the read with 1.
                    mySystemConfig.WriteLockEn[i] = Convert.ToBoolean(myNode.InnerText);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/ChipEraseEn");
                    mySystemConfig.ChipEraseEn[i] = Convert.ToBoolean(myNode.InnerText);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/PageEraseEn");
                    mySystemConfig.PageEraseEn[i] = Convert.ToBoolean(myNode.InnerText);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/ChipLockEn");
                    mySystemConfig.ChipLockEn[i] = Convert.ToBoolean(myNode.InnerText);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/PowerEn");
                    mySystemConfig.PowerEn[i] = Convert.ToBoolean(myNode.InnerText);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/PowerMod");
                    mySystemConfig.PowerMod[i] = Convert.ToUInt32(myNode.InnerText, 10);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/ResetEn");
                    mySystemConfig.ResetEn[i] = Convert.ToBoolean(myNode.InnerText);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/SerialNumberEn");
                    mySystemConfig.SerialNumberEn[i] = Convert.ToBoolean(myNode.InnerText);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/WriteLockPageNum");
                    // From here on, the elements are optional: a null node skips the assignment
                    // and the slot stays 0. WriteLockPageNum is parsed in decimal with the current
                    // culture.
                    if (myNode != null) mySystemConfig.WriteLockPageNum[i] = Convert.ToUInt16(myNode.InnerText);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/WriteLockAdr");
                    // The element is named WriteLockAdr, even though it fills WriteLockAddr, and
                    // its value is hexadecimal.
                    if (myNode != null) mySystemConfig.WriteLockAddr[i] = Convert.ToUInt32(myNode.InnerText, 16);
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/DisOrderPageNum");
                    if (myNode != null)
                    {
                        // DisOrderPageNum is parsed in decimal, like WriteLockPageNum.
                        mySystemConfig.DisOrderPageNum[i] = Convert.ToUInt16(myNode.InnerText);
                    }
                    myNode = myXmlDocument.DocumentElement.SelectSingleNode("/System/MCU/MCU" + i.ToString() + "/DisOrderWriteAdr");
                    if (myNode != null)
                    {
                        // This value is read from the element DisOrderWriteAdr and parsed as
                        // hexadecimal.
                        mySystemConfig.DisOrderWriteAddr[i] = Convert.ToUInt32(myNode.InnerText, 16);
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Unlike the other failure paths in this class, this one writes the exception
                // message to the console before returning 1. Arrays already filled for earlier
                // MCUs stay in mySystemConfig.
                Console.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
