using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class NotificationDetail
    {
        public EMailDetail EmailDetail { get; set; }
        public FaxDetail FaxDetail { get; set; }
        public Localization Localization { get; set; }
        public bool NotificationTypeSpecified { get; set; }
        public NotificationType NotificationType { get; set; }
        public SmsDetail SmsDetail { get; set; }
    }
}
