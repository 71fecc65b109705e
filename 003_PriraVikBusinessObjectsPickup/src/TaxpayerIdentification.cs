using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class TaxpayerIdentification
    {
        public bool EffectiveDateSpecified { get; set; }
        public DateTime EffectiveDate { get; set; }
        public bool ExpirationDateSpecified { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string Number { get; set; }
        public bool TinTypeSpecified { get; set; }
        public TinType TinType { get; set; }
        public string Usage { get; set; }
    }
}
