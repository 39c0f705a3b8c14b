/*
 * Holds one MCU name, its list of selectable baud rates and a single value, raising
 * PropertyChanged from setters so data bindings refresh.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PGM
{
    public class BaudRate : INotifyPropertyChanged
    {
        private string _mcuName;

        public string MCUName
        {
            get { return _mcuName; }
            set 
            { 
                _mcuName = value;
                onPropertyChanged(new PropertyChangedEventArgs("MCUName"));
            }
        }

        private List<string> _baudRateValues = new List<string>();

        /// <summary>
        /// Notifies only when the whole list is replaced; adding items, as BaudRateConfig does,
        /// raises nothing, since List&lt;T&gt; has no change events.
        /// </summary>
        public List<string> BaudRateValues
        {
            get { return _baudRateValues; }
            set 
            { 
                _baudRateValues = value;
                onPropertyChanged(new PropertyChangedEventArgs("BaudRateValues"));
            }
        }

        private string _baudRateValue;

        public string BaudRateValue
        {
            get { return _baudRateValue; }
            set 
            { 
                _baudRateValue = value;
                onPropertyChanged(new PropertyChangedEventArgs("BaudRateValue"));
            }
        }

        private ObservableCollection<BaudRate> _baudRates;

        public ObservableCollection<BaudRate> BaudRates
        {
            get { return _baudRates; }
            // Unlike the other setters, this one raises no PropertyChanged.
            set { _baudRates = value; }
        }


        /// <summary>
        /// Goes through the setters, but no handler can be attached yet, so those notifications
        /// reach no one.
        /// </summary>
        public BaudRate(string mcuName, string baudRateValue)
        {
            this.MCUName = mcuName;
            this.BaudRateValue = baudRateValue;
            
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void onPropertyChanged(PropertyChangedEventArgs e)
        {
            // With no subscribers, raising is a no-op.
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
}
