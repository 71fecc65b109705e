using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// Default Model Class for Address
    /// </summary>
    public class LTLAddressLite : BaseModel
    {
        /// <summary>
        /// Private variables
        /// </summary>
        #region Private Variables

        private string _CityName;
        private string _AccountNumber;
        private string _LTLCityState;
        private string _Country;
        private string _State;
        private string _City;
        private string _Zip;

        #endregion Private Variables

        /// <summary>
        /// Default c'tor
        /// </summary>
        public LTLAddressLite()
        {
            Country = string.Empty;
            State = string.Empty;
            City = string.Empty;
            Zip = string.Empty;
            LTLCityState = string.Empty;
            AccountNumber = string.Empty;
            CityName = string.Empty;
        }

        #region Public Properties

        /// <summary>
        /// City Name
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string CityName
        {
            get { return _CityName; }
            set
            {
                _CityName = value;
                OnPropertyChanged(nameof(CityName));
            }
        }

        /// <summary>
        /// Account number to be used for the query
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged(nameof(AccountNumber));
            }
        }

        /// <summary>
        /// Concatenated value of city and state separated by a comma and space
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string LTLCityState
        {
            get { return _LTLCityState; }
            set
            {
                _LTLCityState = value;
                OnPropertyChanged(nameof(LTLCityState));
            }
        }

        /// <summary>
        /// 2-character code that indicates the country associated with an account.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged(nameof(Country));
            }
        }

        /// <summary>
        /// 2-letter code that indicates the state associated with an account.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string State
        {
            get { return _State; }
            set
            {
                _State = value;
                OnPropertyChanged(nameof(State));
            }
        }

        /// <summary>
        /// Name of the city associated with an account.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string City
        {
            get { return _City; }
            set
            {
                _City = value;
                OnPropertyChanged(nameof(City));
            }
        }

        /// <summary>
        /// Postal code / Zip Code associated with an account
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string Zip
        {
            get { return _Zip; }
            set
            {
                _Zip = value;
                OnPropertyChanged(nameof(Zip));
            }
        }

        #endregion Public Properties
    }
}
