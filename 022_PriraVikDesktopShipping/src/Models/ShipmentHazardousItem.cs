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

        /// <summary>
        /// A hazardous item of the hazmat list (as packages and the hazmat database hold it) declared
        /// on a package; the unit carries over by value (the two unit enums number the same units
        /// alike, under other names), the other enum values by name.
        /// </summary>
        public static explicit operator HazardousItem(PriraVik.BusinessObjects.HazardousItem item)
        {
            if (item == null) return null;
            var h = new HazardousItem();
            h.ID = item.ID ?? "";
            h.UNIdentificationNumber = item.UNIdentificationNumber ?? "";
            h.UNNAType = item.IdentificationType.ToString();
            h.TechnicalName = item.TechnicalName ?? "";
            h.ShippingNameOfMaterial = item.ShippingNameOfMaterial ?? "";
            h.HazardousClass = item.HazardousClass ?? "";
            h.ExemptionNumber = item.ExemptionNumber ?? "";
            h.Quantity = item.Quantity;
            h.UnitOfMeasure = (HazardousMaterialUnitOfMeasure)item.UnitOfMeasure;
            HazMatPackingGroup pg;
            if (Enum.TryParse(item.PackingGroup.ToString(), out pg)) h.PackingGroup = pg;
            return h;
        }

        /// <summary>
        /// The item as a package's hazmat declaration lists it (the way back of the conversion
        /// above).
        /// </summary>
        public static explicit operator PriraVik.BusinessObjects.HazardousItem(HazardousItem h)
        {
            if (h == null) return null;
            var item = new PriraVik.BusinessObjects.HazardousItem { ID = h.ID, UNIdentificationNumber = h.UNIdentificationNumber, TechnicalName = h.TechnicalName,
                ShippingNameOfMaterial = h.ShippingNameOfMaterial, HazardousClass = h.HazardousClass, ExemptionNumber = h.ExemptionNumber, Quantity = h.Quantity };
            PriraVik.BusinessObjects.HazIdentificationType t;
            if (Enum.TryParse(h.UNNAType, out t)) item.IdentificationType = t;
            item.UnitOfMeasure = (PriraVik.BusinessObjects.Enums.HazardousMaterialUnitOfMeasure)h.UnitOfMeasure;
            PriraVik.BusinessObjects.Enums.HazardousMaterialPackingGroup pg;
            if (Enum.TryParse(h.PackingGroup.MemberName(), out pg)) item.PackingGroup = pg;
            return item;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
