using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    [Serializable()]
    public class DimensionsBackup
    {
        /// <summary>
        /// The constructor sets neither UniqueName nor Name, so both stay null.
        /// </summary>
        public string UniqueName { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// Length of the package
        /// </summary>
        public int Length { get; set; }
        /// <summary>
        /// Width of the package
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// Height of the package
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// The unit of measure for the dimensions (IN, CN etc...) 
        /// </summary>
        public string Units { get; set; }
        /// <summary>
        /// Currency identifier for the amount field (USD, JPY etc...
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// Unit of measure identifier for the weight (LB, KG, etc...)
        /// </summary>
        public string WeightType { get; set; }
        /// <summary>
        /// Total weight of the package
        /// </summary>
        public double Weight { get; set; }
        /// <summary>
        /// Total amount/cost of the package
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// Total volume of the package
        /// </summary>
        public double Volume { get; set; }
        /// <summary>
        /// Unit of measure to indicate the type of volume (M3, CF etc...) 
        /// </summary>
        public string VolumeType { get; set; }
        /// <summary>
        /// Dimensional code
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Length, Width and Height are ints, so a size such as 10.5 cannot be stored. Weight and
        /// Volume are doubles, while Amount is a decimal, so money keeps exact cents.
        /// </summary>
        public DimensionsBackup()
        {
            Length = 0;
            Width = 0;
            Height = 0;
            Units = "";
            Weight = 0.0;
            WeightType = "";
            Amount = 0.00M;
            Currency = "";
            Volume = 0.0;
            VolumeType = "";
            Code = "";
        }
    }

}
