using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class FreightGuaranteeDetail
    {
        public bool DateSpecified { get; set; }
        public DateTime Date { get; set; }
        public bool TimeSpecified { get; set; }
        public DateTime Time { get; set; }
        public bool TypeSpecified { get; set; }
        public FreightGuaranteeType Type { get; set; }
    }
}
