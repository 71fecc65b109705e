/*
 * Holds one city row for import: name, country code, postal code and state code. Each starts as an
 * empty string and raises a property-change notification when set. The Description attributes on
 * the private fields carry a label for each column.
 */
namespace PriraVik.Desktop.Databases.Models
{
    public class CityModel : BaseObject
    {
        [System.ComponentModel.Description("Name")]
        private string _CityName;
        [System.ComponentModel.Description("Country Code")]
        private string _CountryCode;
        [System.ComponentModel.Description("Postal Code")]
        private string _PostalCode;
        [System.ComponentModel.Description("State Code")]
        private string _StateCode;
        /// <summary>
        /// The constructor assigns through the properties rather than the fields, so building a
        /// CityModel already raises four change notifications.
        /// </summary>
        public CityModel()
        {
            this.CityName = "";
            this.CountryCode = "";
            this.PostalCode = "";
            this.StateCode = "";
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
