/*
 * Converts between pounds and kilograms by multiplying with a fixed factor; the two factors are
 * rounded reciprocals.
 */
namespace PriraVik.Client.Infrastructure.Conversions
{
    public static class Weight
    {
        public static double PoundToKilogram(double pounds)
        {
            return pounds * 0.453592;
        }

        public static double KilogramToPounds(double kilogram)
        {
            return kilogram * 2.20462;
        }
    }
}
