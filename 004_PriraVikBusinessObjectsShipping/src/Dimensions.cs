using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Length, width and height of a package or freight line item, in inches unless
    /// MeasurementType says otherwise. All sides start at 0.
    /// </summary>
    [Serializable]
    public class Dimensions : ICloneable
    {
        [Description("Length")]
        public decimal Length { get; set; }

        [Description("Width")]
        public decimal Width { get; set; }

        [Description("Height")]
        public decimal Height { get; set; }

        [Description("Units")]
        public DimensionMeasurementType MeasurementType { get; set; }

        /// <summary>
        /// The sides as "LxWxH", e.g. "48x40x38"; empty while all three are 0.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string DimensionString
        {
            get
            {
                if (Length == 0 && Width == 0 && Height == 0)
                    return "";
                return Length.ToString("0.##") + "x" + Width.ToString("0.##") + "x" + Height.ToString("0.##");
            }
        }

        public Dimensions()
        {
            MeasurementType = DimensionMeasurementType.IN;
        }

        public Dimensions CloneObject()
        {
            return (Dimensions)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
