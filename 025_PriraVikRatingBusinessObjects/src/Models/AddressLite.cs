using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// What the sender and the recipient of a rate have in common: the city and state, and for LTL
    /// freight the "city, state" choice picked for the postal code.
    /// </summary>
    public class AddressLite : BaseModel
    {
        private string _City;
        private string _State;
        private string _LTLCityState;

        public AddressLite()
        {
            City = string.Empty;
            State = string.Empty;
            LTLCityState = string.Empty;
        }

        [Description("City")]
        public string City
        {
            get { return this._City; }
            set
            {
                this._City = value;
                OnPropertyChanged(nameof(City));
            }
        }

        [Description("State")]
        public string State
        {
            get { return this._State; }
            set
            {
                this._State = value;
                OnPropertyChanged(nameof(State));
            }
        }

        [Description("NOTIMPORTABLE")]
        public string LTLCityState
        {
            get { return this._LTLCityState; }
            set
            {
                this._LTLCityState = value;
                OnPropertyChanged(nameof(LTLCityState));
            }
        }

        /// <summary>
        /// The city's full name where City holds a code; outside US, CA, MX and BR it replaces
        /// City in the rate request.
        /// </summary>
        [Description("City Name")]
        public string CityName { get; set; }
    }
}
