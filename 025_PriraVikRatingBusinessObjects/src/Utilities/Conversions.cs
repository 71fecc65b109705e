using System;

namespace PriraVik.Rating.BusinessObjects.Utilities
{
    public static class Conversions
    {
        /// <summary>
        /// Convert Pounds to Kilograms, 1 Pound = 0.45359237 Kilograms
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static decimal PoundsToKilograms(decimal value)
        {
            // The double literal is converted to decimal at runtime; the conversion keeps at most
            // 15 significant digits, which covers this 8-place factor.
            return value * Convert.ToDecimal(0.45359237);
        }

        /// <summary>
        /// Convert Kilograms to Pounds, 1 Kilogram = 2.20462262 Pounds
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static decimal KilogramToPounds(decimal value)
        {
            // Not the exact reciprocal of the pounds factor, so a round trip can drift slightly,
            // e.g. 10 lb gives 9.99999998 lb.
            return value * Convert.ToDecimal(2.20462262);
        }

        /// <summary>
        /// Equal to 2.54 centimeters, therefore 1 Centimeter = 0.393700787 Inches
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double InchesToCentimeters(double value)
        {
            return value * 2.54;
        }

        /// <summary>
        /// Equal to 1/2.54 inches, therefore 1 Inch = 2.54 Centimeters
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double CentimetersToInches(double value)
        {
            // Rounded reciprocal of 2.54; 2.54 cm gives 0.99999999898 in, not exactly 1.
            return value * 0.393700787;
        }

        /// <summary>
        /// Truncate a decimal to a specific number of digits.
        /// </summary>
        /// <param name="value">Value to truncate</param>
        /// <param name="digits">Number of digits to keep</param>
        /// <returns></returns>
        public static decimal TruncateTo(decimal value, int digits)
        {
            // The bound matches decimal's maximum scale of 28; a negative count truncates to the
            // left of the point.
            if (digits < -28 || digits > 28)
            {
                throw new Exception("Cannot Truncate to more than 28 digits");
            }
            
            // Math.Pow yields a double, so large steps are cast to decimal, e.g. digits 2 gives
            // step 100; step * value can overflow for large values with many digits.
            decimal step = (decimal)Math.Pow(10, (double)digits);
            // Truncates toward zero, e.g. 1.239 with 2 digits gives 1.23 and -1.239 gives -1.23.
            return (Math.Truncate(step * value) / step);
        }
    }
}
