using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class ReturnShipmentDetail
    {
        public ReturnAssociationDetail ReturnAssociation { get; set; }
        public ReturnEMailDetail ReturnEMailDetail { get; set; }
        public bool ReturnTypeSpecified { get; set; }
        public ReturnType ReturnType { get; set; }
        public Rma Rma { get; set; }
    }
}
