#region using directives

using PriraVik.BusinessObjects;

#endregion

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// This class is a static helper class to convert between Dimensional Units
    /// </summary>
    public static class ConvertDimUnits
    {
        /// <summary>
        /// 0.393701 is about 1 divided by 2.54, so a round trip is close but not exact. For
        /// example, 10 cm gives 3.93701 in.
        /// </summary>
        public static double CMtoIN(double d)
        {
            return 0.393701 * d;
        }

        public static double INtoCM(double d)
        {
            return 2.54 * d;
        }
    }
}
