using System;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// A stored freight line item. The one-letter codes (guaranteed service, size, weight and
    /// volume units) and the lengths are those LTLItemsProvider writes.
    /// </summary>
    public class LTLItem : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }

        public DateTime InsertDate { get; set; }

        [Required, MaxLength(40)]
        public string Name { get; set; }

        [MaxLength(440)]
        public string Description { get; set; }

        [MaxLength(1)]
        public string GuaranteedServiceType { get; set; }

        public bool HazardousMaterials { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }

        public int Length { get; set; }

        [MaxLength(1)]
        public string SizeUnits { get; set; }

        public double? Weight { get; set; }

        [MaxLength(1)]
        public string WeightType { get; set; }

        public double? ShipmentVolume { get; set; }

        [MaxLength(1)]
        public string VolumeUnits { get; set; }

        [MaxLength(10)]
        public string PackageType { get; set; }

        [MaxLength(10)]
        public string NMFCClass { get; set; }

        [MaxLength(10)]
        public string NMFCItemNumber { get; set; }

        public int? NumberOfHandlingUnits { get; set; }

        public int NumberOfPackages { get; set; }
    }
}
