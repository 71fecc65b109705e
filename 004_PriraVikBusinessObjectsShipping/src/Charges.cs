using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The charges of a rate or shipment reply: list, net (account), multi-weight and one-rate,
    /// with the weight billed and the rate zone. Every charge set is created by the constructor.
    /// </summary>
    [Serializable]
    public class Charges : ICloneable
    {
        [Description("List Charge")]
        public Charge ListCharge { get; set; }

        [Description("Net Charge")]
        public Charge NetCharge { get; set; }

        [Description("Multi-Weight Charge")]
        public Charge MultiWeightCharge { get; set; }

        [Description("One-Rate Charge")]
        public Charge OneRateCharge { get; set; }

        [Description("Billed Weight")]
        public decimal BilledWeight { get; set; }

        [Description("DIM Weight Used")]
        public bool DimWeightUsed { get; set; }

        [Description("Rate Zone")]
        public string RateZone { get; set; }

        public Charges()
        {
            ListCharge = new Charge();
            NetCharge = new Charge();
            MultiWeightCharge = new Charge();
            OneRateCharge = new Charge();
            RateZone = "";
        }

        /// <summary>
        /// A copy whose charge sets are copies too; a charge set that is null stays null.
        /// </summary>
        public Charges CloneObject()
        {
            Charges c = (Charges)MemberwiseClone();
            c.ListCharge = ListCharge?.CloneObject();
            c.NetCharge = NetCharge?.CloneObject();
            c.MultiWeightCharge = MultiWeightCharge?.CloneObject();
            c.OneRateCharge = OneRateCharge?.CloneObject();
            return c;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
