using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class HoldAtLocationDetail
    {
        public ContactAndAddress LocationContactAndAddress { get; set; }
        public string LocationId { get; set; }
        public bool LocationNumberSpecified { get; set; }
        public int LocationNumber { get; set; }
        public bool LocationTypeSpecified { get; set; }
        public PriraVikLocationType LocationType { get; set; }
        public string PhoneNumber { get; set; }
    }
}
