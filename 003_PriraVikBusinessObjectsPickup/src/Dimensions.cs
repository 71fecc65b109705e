using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class Dimensions
    {
        public decimal Height { get; set; }
        public decimal Width { get; set; }
        public LinearUnits Units { get; set; }
        public decimal Length { get; set; }
    }
}
