/*
 * Holds a package's length, width and height as optional whole numbers with their unit; all three
 * start unset and the unit starts as IN.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Shipping.Integration
{
    public class Dimensions
    {
        public int? Length { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }

        public DimensionMeasurementType MeasurementType { get; set; }

        public Dimensions()
        {
            Length = null;
            Width = null;
            Height = null;

            MeasurementType = DimensionMeasurementType.IN;
        }
    }
}
