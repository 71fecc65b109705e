/*
 * Describes one stored package dimension record: a named box size with integer length, width and
 * height, optional volume, weight and amount, and unit codes. Its data annotations set the key,
 * the required columns and the maximum string lengths. The constructor fills in defaults, so a new
 * record starts zero-sized in inches with USD and LBS.
 */
namespace PriraVik.Data.SQLProvider
{
    using System.ComponentModel.DataAnnotations;
    using Client.Infrastructure.DataProviders;

    /// <summary>
    /// Dimensions
    /// </summary>
    public class Dimension : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }

        [MaxLength(40)]
        [Required]
        public string Name { get; set; }

        [MaxLength(10)]
        public string Code { get; set; }

        public double? Volume { get; set; }

        [MaxLength(12)]
        public string VolumeUnits { get; set; }

        /// <summary>
        /// Required on a non-nullable int never fails validation, because the default 0 still
        /// counts as a value, so zero sizes pass.
        /// </summary>
        [Required]
        public int Length { get; set; }
        [Required]
        public int Width { get; set; }
        [Required]
        public int Height { get; set; }

        public double? Weight { get; set; }
        public double? Amount { get; set; }
        [MaxLength(4)]
        public string Currency { get; set; }
        [MaxLength(4)]
        public string WeightType { get; set; }

        [Required]
        [MaxLength(2)]
        public string Units { get; set; }

        public Dimension()
        {
            Units = "IN";
            Length = 0;
            Width = 0;
            Height = 0;
            Volume = null;
            VolumeUnits = "";
            Weight = null;
            Amount = null;
            Currency = "USD";
            WeightType = "LBS";
        }
    }
}
