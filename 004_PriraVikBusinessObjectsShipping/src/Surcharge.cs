using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// One surcharge of a rate: its kind, amount and the carrier's description.
    /// </summary>
    [Serializable]
    public class Surcharge : ICloneable
    {
        [Description("Surcharge Type")]
        public Surcharges Type { get; set; }

        [Description("Amount")]
        public decimal Amount { get; set; }

        [Description("Description")]
        public string Description { get; set; }

        public Surcharge()
        {
            Type = Surcharges.UNKNOWN;
            Description = "";
        }

        public Surcharge(decimal amount, Surcharges type, string description)
        {
            Amount = amount;
            Type = type;
            Description = description ?? "";
        }

        public Surcharge CloneObject()
        {
            return (Surcharge)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
