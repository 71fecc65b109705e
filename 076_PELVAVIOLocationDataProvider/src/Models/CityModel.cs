/*
 * Bindable city record with name, country, postal and state codes. Each setter stores its value
 * and raises PropertyChanged with the property's name, even when the value has not changed.
 */
using System.ComponentModel;

namespace PELVAVIO.Location.DataProvider.Models
{
    public class CityModel : BaseObject
    {
        [Description("Name")]
        string _CityName;
        [Description("Country Code")]
        string _CountryCode;
        [Description("Postal Code")]
        string _PostalCode;
        [Description("State Code")]
        string _StateCode; 
        /// <summary>
        /// Starts every field as an empty string rather than null. The four notifications raised
        /// here reach no handler, since none can be attached yet.
        /// </summary>
        public CityModel()
        {
            CityName = "";
            CountryCode = "";
            PostalCode = "";
            StateCode = "";
        }
        public string StateCode
        {
            get { return _StateCode; }
            set { _StateCode = value; OnPropertyChanged("StateCode"); }
        }
        public string PostalCode
        {
            get { return _PostalCode; }
            set { _PostalCode = value; OnPropertyChanged("PostalCode"); }
        }
        public string CountryCode
        {
            get { return _CountryCode; }
            set { _CountryCode = value; OnPropertyChanged("CountryCode"); }
        }
        public string CityName
        {
            get { return _CityName; }
            set { _CityName = value; OnPropertyChanged("CityName"); }
        }
    }
}
