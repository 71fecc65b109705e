using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class CodAddTransportationChargesDetail
    {
        public bool ChargeBasisSpecified { get; set; }
        public CodAddTransportationChargeBasisType ChargeBasis { get; set; }
        public bool ChargeBasisLevelSpecified { get; set; }
        public ChargeBasisLevelType ChargeBasisLevel { get; set; }
        public bool RateLevelBasisSpecified { get; set; }
        public RateLevelBasisType RateLevelBasis { get; set; }
        public bool RateTypeBasisSpecified { get; set; }
        public RateTypeBasisType RateTypeBasis { get; set; }
    }
}
