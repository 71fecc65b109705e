using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class CustomDeliveryWindowDetail
    {
        public DateTime RequestDate { get; set; }
        public DateRange RequestRange { get; set; }
        public bool TypeSpecified { get; set; }
        public CustomDeliveryWindowType Type { get; set; }
    }
}
