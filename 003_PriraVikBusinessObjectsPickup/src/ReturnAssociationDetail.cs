using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class ReturnAssociationDetail
    {
        public bool ShipDateSpecified { get; set; }
        public DateTime ShipDate { get; set; }
        public string TrackingNumber { get; set; }
    }
}
