using System.ComponentModel;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    /// <summary>
    /// One named parameter of a batch auto-process setting.
    /// </summary>
    public class KeyValue : INotifyPropertyChanged
    {
        private string _Key;
        private string _Value;

        public string Key
        {
            get { return _Key; }
            set { _Key = value; OnPropertyChanged("Key"); }
        }

        public string Value
        {
            get { return _Value; }
            set { _Value = value; OnPropertyChanged("Value"); }
        }

        public KeyValue()
        {
            Key = "";
            Value = "";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
