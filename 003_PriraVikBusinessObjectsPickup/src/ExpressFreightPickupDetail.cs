using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class ExpressFreightPickupDetail
    {
        public string BookingNumber { get; set; }
        public Dimensions Dimensions { get; set; }
        public bool ServiceSpecified { get; set; }
        public ServiceType Service { get; set; }
        public TrailerSizeType TrailerSize { get; set; }
        public TruckType TruckType { get; set; }
    }
}
