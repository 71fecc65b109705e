using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// A stored hazardous material. Name holds the item's ID; UNNAType holds the number of its
    /// HazIdentificationType; UnitOfMeasure and PackingGroup hold the names of their enum values.
    /// </summary>
    public class HazardousMaterial : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }

        [Required, MaxLength(25)]
        public string Name { get; set; }

        [MaxLength(2)]
        public string UNNAType { get; set; }

        [MaxLength(25)]
        public string UNIdentificationNumber { get; set; }

        [MaxLength(255)]
        public string TechnicalName { get; set; }

        public double Quantity { get; set; }

        [MaxLength(20)]
        public string UnitOfMeasure { get; set; }

        [MaxLength(10)]
        public string PackingGroup { get; set; }

        [MaxLength(50)]
        public string HazardousClass { get; set; }

        [Required, MaxLength(50)]
        public string ShippingNameOfMaterial { get; set; }

        [MaxLength(255)]
        public string ExemptionNumber { get; set; }

        [MaxLength(255)]
        public string PackageQuantityAndType { get; set; }
    }
}
