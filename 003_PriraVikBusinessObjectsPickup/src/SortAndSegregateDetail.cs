using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class SortAndSegregateDetail
    {
        public int PieceCount { get; set; }
        public Weight Weight { get; set; }
    }
}
