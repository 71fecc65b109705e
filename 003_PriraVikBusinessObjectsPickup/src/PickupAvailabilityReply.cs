using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class PickupAvailabilityReply
    {
        public Notification[] Notifications { get; set; }
        public DateTime CloseTime { get; set; }
        public bool CloseTimeTypeSpecified { get; set; }
        public CloseTimeType CloseTimeType { get; set; }
        public NotificationSeverityType HighestSeverity { get; set; }
        public bool LocalTimeSpecified { get; set; }
        public DateTime LocalTime { get; set; }
        public PickupScheduleOption[] Options { get; set; }
        public bool RequestTimestampSpecified { get; set; }
        public DateTime RequestTimestamp { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
    }
}
