using System.ComponentModel;

namespace PriraVik.Desktop.ReturnTechnology.Batch.Models
{
    public class KeyValue:INotifyPropertyChanged
    {

        /// <summary>
        /// Key and Value start as empty strings, not null, so bound fields show blank text.
        /// </summary>
        public KeyValue()
        {
            Key = "";
            Value = "";
        }

        private string _Value;
            public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }
        private string _Key;

        public string Key
        {
            get
            {
                return _Key;
            }
            set
            {
                _Key = value;
                OnPropertyChanged("Key");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Summary for the OnPropertyChanged method.
        /// </summary>
        /// <remarks>This method will raise the PropertyChanged event.</remarks>
        /// <param>This method takes a single string parameter which should be the name of the property that was changed</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Skips raising the event when nothing has subscribed, which would otherwise be a null
            // invocation.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
