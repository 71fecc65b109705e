using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class FreightPickupDetail
    {
        public Party AlternateBilling { get; set; }
        public Contact ApprovedBy { get; set; }
        public FreightPickupLineItem[] LineItems { get; set; }
        public bool PaymentSpecified { get; set; }
        public PaymentType Payment { get; set; }
        public bool RoleSpecified { get; set; }
        public FreightShipmentRoleType Role { get; set; }
        public Contact SubmittedBy { get; set; }

        public FreightPickupDetail()
        {
            // The LTL pickup from shipping fills AlternateBilling in place.
            AlternateBilling = new Party();
        }
    }
}
