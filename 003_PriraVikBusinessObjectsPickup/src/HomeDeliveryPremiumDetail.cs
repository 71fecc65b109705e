using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class HomeDeliveryPremiumDetail
    {
        public bool DateSpecified { get; set; }
        public DateTime Date { get; set; }
        public bool HomeDeliveryPremiumTypeSpecified { get; set; }
        public HomeDeliveryPremiumType HomeDeliveryPremiumType { get; set; }
        public string PhoneNumber { get; set; }
    }
}
