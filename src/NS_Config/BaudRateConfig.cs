/*
 * Reads MCU baud-rate settings from an XML file under config/, relative to the working directory,
 * into one BaudRate per BaudRate element. It can also return only the entries for one MCU name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using PGM;


namespace NS_Config
{
    [Serializable]
    public class BaudRateConfig
    {
        public ObservableCollection<BaudRate> GetBaudRate()
        {
            var baudSet = new ObservableCollection<BaudRate>();
            // The file is reread on every call; a BaudRate element missing MCUName or
            // BaudRateValues throws NullReferenceException.
            var baudDoc = XDocument.Load("config/BaudRate Config.XML");
            BaudRate set;
            foreach (var baudConfig in baudDoc.Root.Elements("BaudRate"))
            {
                // XElement.Value joins all child text, so children 9600 and 19200 give
                // BaudRateValue "960019200", while the loop stores each child separately.
                set = new BaudRate(baudConfig.Element("MCUName").Value, baudConfig.Element("BaudRateValues").Value);
                foreach (var baudRateValue in baudConfig.Element("BaudRateValues").Elements())
                {
                    set.BaudRateValues.Add(baudRateValue.Value);
                }
                baudSet.Add(set);
            }
            return baudSet;
        }

        public ICollection<BaudRate> GetBaudRateByName(string mcuName)
        {
            var AllBaudRate = GetBaudRate();
            // Exact, case-sensitive match; no match yields an empty collection.
            var baudSetByName = from baudrate in AllBaudRate where baudrate.MCUName == mcuName select baudrate;
            return new ObservableCollection<BaudRate>(baudSetByName.ToList());
        }
    }

}
