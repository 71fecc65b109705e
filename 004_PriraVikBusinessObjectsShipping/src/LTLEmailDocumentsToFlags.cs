using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Which parties the LTL freight documents are e-mailed to.
    /// </summary>
    [Serializable]
    public class LTLEmailDocumentsToFlags : ICloneable
    {
        [Description("Sender")]
        public bool Sender { get; set; }

        [Description("Recipient")]
        public bool Recipient { get; set; }

        [Description("Third Party")]
        public bool ThirdParty { get; set; }

        [Description("Broker")]
        public bool Broker { get; set; }

        [Description("Other")]
        public bool Other { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
