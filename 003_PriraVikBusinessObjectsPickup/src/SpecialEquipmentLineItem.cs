using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class SpecialEquipmentLineItem
    {
        public string Duration { get; set; }
        public bool TypeSpecified { get; set; }
        public SpecialEquipmentType Type { get; set; }
    }
}
