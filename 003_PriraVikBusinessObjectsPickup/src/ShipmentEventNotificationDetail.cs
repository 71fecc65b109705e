using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class ShipmentEventNotificationDetail
    {
        public bool AggregationTypeSpecified { get; set; }
        public ShipmentNotificationAggregationType AggregationType { get; set; }
        public ShipmentEventNotificationSpecification[] EventNotifications { get; set; }
        public string PersonalMessage { get; set; }
    }
}
