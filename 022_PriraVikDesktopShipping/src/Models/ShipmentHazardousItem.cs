using System;
using System.Text;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// One hazardous material line declared on a package: what the hazmat form hands on and the
    /// package's declaration lists.
    /// </summary>
    public class HazardousItem : ICloneable
    {
        public string ID { get; set; } = "";
        public string UNIdentificationNumber { get; set; } = "";
        public string UNNAType { get; set; } = "";
        public string TechnicalName { get; set; } = "";
        public string ShippingNameOfMaterial { get; set; } = "";
        public string HazardousClass { get; set; } = "";
        public string ExemptionNumber { get; set; } = "";
        public double Quantity { get; set; }
        public HazardousMaterialUnitOfMeasure UnitOfMeasure { get; set; }
        public HazMatPackingGroup PackingGroup { get; set; }

        /// <summary>
        /// The reasons the item cannot be declared, one a line; empty when it can.
        /// </summary>
        public string Verify()
        {
            var sb = new StringBuilder();
            if (string.IsNullOrWhiteSpace(UNIdentificationNumber)) sb.AppendLine("UN/NA identification number is required.");
            if (string.IsNullOrWhiteSpace(ShippingNameOfMaterial)) sb.AppendLine("Proper shipping name is required.");
            if (string.IsNullOrWhiteSpace(HazardousClass)) sb.AppendLine("Hazard class is required.");
            if (Quantity <= 0) sb.AppendLine("Quantity must be greater than zero.");
            return sb.ToString();
        }

        public HazardousItem CloneObject()
        {
            return (HazardousItem)this.MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
