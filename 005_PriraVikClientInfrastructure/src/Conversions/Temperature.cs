/*
 * Converts temperatures between Fahrenheit and Celsius using the standard linear formulas.
 */
namespace PriraVik.Client.Infrastructure.Conversions
{
    public static class Temperature
    {
        public static double FahrenheitToCelsius(double fahrenheit)
        {
            // Example: 212 gives (212 - 32) * 5 / 9 = 100; the double operand keeps the division
            // fractional.
            return (fahrenheit - 32) * 5 / 9;
        }

        public static double CelsiusToFahrenheit(double celsius)
        {
            return celsius * 1.8 + 32;
        }
    }
}
