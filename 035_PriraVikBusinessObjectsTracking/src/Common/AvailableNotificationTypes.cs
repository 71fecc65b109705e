using System;

namespace PriraVik.BusinessObjects.Tracking.Common
{
    /// <summary>
    /// The notifications a tracked shipment offers: the tracking engine sets a flag for each event
    /// type the carrier lists as available.
    /// </summary>
    [Serializable]
    public class AvailableNotificationTypes
    {
        public bool ON_DELIVERY { get; set; }
        public bool ON_ESTIMATED_DELIVERY { get; set; }
        public bool ON_EXCEPTION { get; set; }
        public bool ON_PICKUP_DRIVER_ARRIVED { get; set; }
        public bool ON_PICKUP_DRIVER_ASSIGNED { get; set; }
        public bool ON_PICKUP_DRIVER_DEPARTED { get; set; }
        public bool ON_PICKUP_DRIVER_EN_ROUTE { get; set; }
        public bool ON_SHIPMENT { get; set; }
        public bool ON_TENDER { get; set; }
    }
}
