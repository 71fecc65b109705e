using Enums = PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// A scale reports its units in the general enums, which name each unit several ways; the
    /// shipping screens keep only pounds/kilograms and inches/centimeters.
    /// </summary>
    public static class ScaleUnits
    {
        public static WeightType ToShipping(this Enums.WeightType units)
        {
            switch (units)
            {
                case Enums.WeightType.KG:
                    return WeightType.KGS;
                default:
                    return WeightType.LBS;
            }
        }

        public static DimensionMeasurementType ToShipping(this Enums.DimensionMeasurementType units)
        {
            switch (units)
            {
                case Enums.DimensionMeasurementType.CM:
                    return DimensionMeasurementType.CM;
                default:
                    return DimensionMeasurementType.IN;
            }
        }
    }
}
