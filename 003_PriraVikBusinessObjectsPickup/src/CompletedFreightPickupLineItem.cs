using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class CompletedFreightPickupLineItem
    {
        public FreightServiceCenterDetail Destination { get; set; }
        public DateTime EtaDeliveryTimestamp { get; set; }
        public string SequenceNumber { get; set; }
        public string TotalTravelTime { get; set; }
    }
}
