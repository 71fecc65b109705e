/*
 * Holds one shipment endpoint and is serializable. After construction no string is null: the
 * country defaults to "US" and the other fields are empty. AvailabilityRequest compares
 * CountryCode on two of these to decide whether a shipment is domestic.
 */
using System;

namespace PELVAVIO.Shipping.ServiceAvailability
{
    [Serializable]
    public class Location
    {
        #region Ctor

        public Location()
        {
            // Because both ends of a new AvailabilityRequest get this default, a fresh request
            // counts as domestic.
            CountryCode = "US";
            StateCode = "";
            PostalCode = "";
            City = "";
            Residential = false;
        }
        #endregion
        #region CountryCode

        public string CountryCode { get; set; }


        #endregion
        #region StateCode
        public string StateCode { get; set; }


        #endregion
        #region PostalCode
        public string PostalCode { get; set; }


        #endregion
        #region City
        public string City { get; set; }


        #endregion
        #region Residential
        public bool Residential { get; set; }
        #endregion
    }
}
