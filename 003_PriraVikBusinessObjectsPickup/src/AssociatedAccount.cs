using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class AssociatedAccount
    {
        public string AccountNumber { get; set; }
        public bool AccountTypeSpecified { get; set; }
        public AssociatedAccountNumberType Type { get; set; }
    }
}
