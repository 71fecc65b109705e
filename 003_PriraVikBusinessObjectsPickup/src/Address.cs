using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class Address
    {
        public string City { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string PostalCode { get; set; }
        public bool ResidentialSpecified { get; set; }
        public bool Residential { get; set; }
        public string StateOrProvinceCode { get; set; }
        public string[] StreetLines { get; set; }
        public string UrbanizationCode { get; set; }

        public Address()
        {
            // Two street lines, as the pickup and sender screens keep them.
            StreetLines = new string[2];
        }
    }
}
