using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Maps a postal code and country to the station, importer-of-record code and service commit
    /// code that IPD shipments from there use. Every code starts empty.
    /// </summary>
    [Serializable]
    public class PortMapping
    {
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID { get; set; }

        [Description("Postal Code")]
        public string PostalCode { get; set; }

        [Description("Country Code")]
        public string CountryCode { get; set; }

        [Description("State Code")]
        public string StateCode { get; set; }

        [Description("City Name")]
        public string CityName { get; set; }

        [Description("Station")]
        public string Station { get; set; }

        [Description("IOR Code")]
        public string IORCode { get; set; }

        [Description("Service Commit Code")]
        public string ServiceCommitCode { get; set; }

        public PortMapping()
        {
            PostalCode = "";
            CountryCode = "";
            StateCode = "";
            CityName = "";
            Station = "";
            IORCode = "";
            ServiceCommitCode = "";
        }

        /// <summary>
        /// Checks the codes against the lengths the port mapping table holds: a postal code of 3
        /// to 15 characters and a country code of 2 to 4 are required; a state code, when given,
        /// has 2 to 4; city 40, station, IOR and service commit codes 10 at most. Returns one line
        /// per problem, or "" when the mapping can be stored.
        /// </summary>
        public string Validate()
        {
            string errors = "";
            Strings.ValidateString(ref errors, PostalCode, 3, 15, "Postal Code");
            Strings.ValidateString(ref errors, CountryCode, 2, 4, "Country Code");
            if (!string.IsNullOrWhiteSpace(StateCode))
                Strings.ValidateString(ref errors, StateCode, 2, 4, "State Code");
            Strings.ValidateString(ref errors, CityName, 0, 40, "City Name");
            Strings.ValidateString(ref errors, Station, 0, 10, "Station");
            Strings.ValidateString(ref errors, IORCode, 0, 10, "IOR Code");
            Strings.ValidateString(ref errors, ServiceCommitCode, 0, 10, "Service Commit Code");
            return errors;
        }
    }
}
