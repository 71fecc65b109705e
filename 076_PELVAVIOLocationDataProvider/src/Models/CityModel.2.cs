/*
 * A bindable city record with four string properties. Each setter raises PropertyChanged with the
 * property's own name on every assignment, even when the value does not change. The constructor
 * sets all four to "" so bindings start from empty strings rather than null.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using System.ComponentModel;
using PELVAVIO.Location.DataProvider.Services;

namespace PELVAVIO.Location.DataProvider.Models
{
    public class CityModel : BaseObject
    {
        /// <summary>
        /// The Description labels sit on the private backing fields, not on the public properties,
        /// so anything reading them through the properties will not find them.
        /// </summary>
        [Description("Name")]
        string _CityName;
        [Description("Country Code")]
        string _CountryCode;
        [Description("Postal Code")]
        string _PostalCode;
        [Description("State Code")]
        string _StateCode;

        /// <summary>
        /// Setting the properties here raises PropertyChanged four times, but no handler can be
        /// attached yet, so nothing observes those events.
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
            set
            {
                _StateCode = value;
                this.OnPropertyChanged("StateCode");
            }
        }


        public string PostalCode
        {
            get { return _PostalCode; }
            set
            {
                _PostalCode = value;
                this.OnPropertyChanged("PostalCode");
            }
        }


        public string CountryCode
        {
            get { return _CountryCode; }
            set
            {
                _CountryCode = value;
                this.OnPropertyChanged("CountryCode");
            }
        }


        public string CityName
        {
            get { return _CityName; }
            set
            {
                _CityName = value;
                this.OnPropertyChanged("CityName");
            }
        }


    }
}
