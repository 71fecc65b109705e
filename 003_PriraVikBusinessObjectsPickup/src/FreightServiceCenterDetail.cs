using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class FreightServiceCenterDetail
    {
        public int AdditionalDays { get; set; }
        public ContactAndAddress ContactAndAddress { get; set; }
        public string GatewayLocationId { get; set; }
        public string InterlineCarrierCode { get; set; }
        public string InterlineCarrierName { get; set; }
        public DayOfWeekType[] LimitedServiceDays { get; set; }
        public Distance LocalDistance { get; set; }
        public string LocalDuration { get; set; }
        public ServiceType LocalService { get; set; }
        public FreightServiceSchedulingType LocalServiceScheduling { get; set; }
        public string Location { get; set; }
    }
}
