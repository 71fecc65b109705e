using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// One row of the extended keys popup: the value typed for one extended key.
    /// </summary>
    public class ExtendedKeyProperty : BaseModel
    {
        private string _ExtendedKeyValue = "";

        public string ExtendedKeyValue
        {
            get { return _ExtendedKeyValue; }
            set { _ExtendedKeyValue = value; OnPropertyChanged("ExtendedKeyValue"); }
        }
    }
}
