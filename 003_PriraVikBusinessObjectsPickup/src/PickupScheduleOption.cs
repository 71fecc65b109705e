using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class PickupScheduleOption
    {
        public string AccessTime { get; set; }
        public bool Available { get; set; }
        public CarrierCodeType Carrier { get; set; }
        public CountryRelationshipType CountryRelationship { get; set; }
        public DateTime CutOffTime { get; set; }
        public string Description { get; set; }
        public DateTime PickupDate { get; set; }
        public bool ResidentialAvailable { get; set; }
    }
}
