using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class TrackingId
    {
        public string FormId { get; set; }
        public bool TrackingIdTypeSpecified { get; set; }
        public TrackingIdType TrackingIdType { get; set; }
        public string TrackingNumber { get; set; }
        public string UspsApplicationId { get; set; }
    }
}
