using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class CompletedFreightPickupDetail
    {
        public CompletedFreightPickupLineItem[] LineItems { get; set; }
        public FreightServiceCenterDetail Origin { get; set; }
        public PickupEventType Status { get; set; }
        public int TotalHandlingUnits { get; set; }
        public int TotalPieces { get; set; }
        public Weight TotalWeight { get; set; }
    }
}
