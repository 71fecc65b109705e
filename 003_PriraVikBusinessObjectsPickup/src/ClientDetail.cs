using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class ClientDetail
    {
        public string AccountNumber { get; set; }
        public Localization Localization { get; set; }
        public string MeterInstance { get; set; }
        public string MeterNumber { get; set; }
        public bool RegionSpecified { get; set; }
        public ExpressRegionCode Region { get; set; }
        public string IntegratorId { get; set; }
        public string ClientProductId { get; set; }
        public string ClientProductVersion { get; set; }
    }
}
