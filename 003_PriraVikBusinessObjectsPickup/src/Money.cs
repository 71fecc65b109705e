using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class Money
    {
        public decimal Amount { get; set; }
        public CurrencyOptions Currency { get; set; }
    }
}
