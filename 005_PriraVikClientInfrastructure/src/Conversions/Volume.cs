/*
 * Converts cubic yards to and from cubic meters, and cubic meters to cubic feet, each with one
 * multiplication; the cubic-feet conversion runs one way only.
 */
namespace PriraVik.Client.Infrastructure.Conversions
{
    public static class Volume
    {
        public static double CubicYardToCubicMeter(double cubicYard)
        {
            return cubicYard * 0.764555;
        }

        public static double CubicMeterToCubicYard(double cubicMeter)
        {
            return cubicMeter * 1.30795;
        }

        public static double CubicMeterToCubicFeet(double cubicMeter)
        {
            return cubicMeter * 35.3146499999939;
        }
    }
}
