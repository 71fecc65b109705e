using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A place in a track reply: a scan's location, the shipper, the destination or the delivery
    /// address. The status line (StatusDetail) names it in this namespace.
    /// </summary>
    [Serializable]
    public class Location
    {
        [Description("Address 1")]
        public string Address1 { get; set; }

        [Description("City")]
        public string City { get; set; }

        [Description("State/Province")]
        public string State { get; set; }

        [Description("Postal Code")]
        public string PostalCode { get; set; }

        [Description("Country or Territory Code")]
        public string CountryCode { get; set; }

        [Description("Country or Territory")]
        public string Country { get; set; }

        [Description("Address 2")]
        public string Address2 { get; set; }

        [Description("Residential")]
        public bool Residential { get; set; }

        [Description("Urbanization Code")]
        public string UrbanizationCode { get; set; }

        public Location()
        {
            Address1 = "";
            City = "";
            State = "";
            PostalCode = "";
            CountryCode = "";
            Country = "";
        }
    }
}
