/*
 * Converts weights between pounds and kilograms using the factor 2.20462262, rounding to three
 * decimals.
 */
using System;
namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable]
    public static class Weight_Conversions
    {
        #region ConvertLBStoKG()
        public static double ConvertLBStoKG(double weight)
        {
            if (weight == 0)
                return (0);

            // Example: 10 lbs / 2.20462262 = 4.5359237..., which rounds to 4.536 kg.
            return Math.Round((weight / 2.20462262), 3);
        }
        #endregion

        #region ConvertKGtoLBS()
        public static double ConvertKGtoLBS(double weight)
        {
            return Math.Round((weight * 2.20462262), 3);
        }
        #endregion
    }
}
