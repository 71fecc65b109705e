using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class CancelPickupReply
    {
        public string Message { get; set; }
        public Notification[] Notifications { get; set; }
        public NotificationSeverityType HighestSeverity { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
    }
}
