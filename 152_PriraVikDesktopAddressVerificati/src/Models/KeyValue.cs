namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    /// <summary>
    /// A key (and value) the auto batch action passes on; Key and Value start empty.
    /// </summary>
    public class KeyValue : BaseModel
    {
        public KeyValue()
        {
            Key = "";
            Value = "";
        }

        private string _Key;
        public string Key
        {
            get { return _Key; }
            set { _Key = value; OnPropertyChanged("Key"); }
        }

        private string _Value;
        public string Value
        {
            get { return _Value; }
            set { _Value = value; OnPropertyChanged("Value"); }
        }
    }
}
