using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// One discount of a rate: its kind and amount.
    /// </summary>
    [Serializable]
    public class Discount : ICloneable
    {
        [Description("Discount Type")]
        public DiscountType Type { get; set; }

        [Description("Amount")]
        public decimal Amount { get; set; }

        [Description("Description")]
        public string DiscountDescription { get; set; }

        public Discount CloneObject()
        {
            return (Discount)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
