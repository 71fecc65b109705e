/*
 * Converts between US liquid gallons and liters with one multiplication each way; the two factors
 * are rounded reciprocals.
 */
namespace PriraVik.Client.Infrastructure.Conversions
{
    public static class LiquidCapacity
    {
        public static double GallonToLiter(double gallon)
        {
            return gallon * 3.78541;
        }

        public static double LiterToGallon(double liter)
        {
            return liter * 0.264172;
        }
    }
}
