using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class DateRange
    {
        public bool BeginsSpecified { get; set; }
        public DateTime Begins { get; set; }
        public bool EndsSpecified { get; set; }
        public DateTime Ends { get; set; }
    }
}
