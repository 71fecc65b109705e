/*
 * Groups a country, a state, a city name and a postal code with an optional DatabaseID. The
 * constructor creates empty Country and State objects and empty strings, and leaves DatabaseID
 * null.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    public class CityStateCountryPair
    {
        [Description("Country or Territory")]
        public Country Country { get; set; }

        public State State { get; set; }

        public string PostalCode { get; set; }

        public string CityName { get; set; }

        public int? DatabaseID { get; set; }

        public CityStateCountryPair()
        {
            Country = new Country();
            State = new State();
            PostalCode="";
            CityName = "";
            DatabaseID = null;
        }
    }
}
