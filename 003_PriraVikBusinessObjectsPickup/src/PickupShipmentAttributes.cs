using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class PickupShipmentAttributes
    {
        public Dimensions Dimensions { get; set; }
        public bool PackagingTypeSpecified { get; set; }
        public PackagingType PackagingType { get; set; }
        public bool ServiceTypeSpecified { get; set; }
        public ServiceType ServiceType { get; set; }
        public Weight Weight { get; set; }
    }
}
