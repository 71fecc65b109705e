namespace PriraVik.Shipping.WebServices.EmailLabels
{
    public static class Conversions
    {
        /// <summary>
        /// Converts value in pounds to kilograms
        /// </summary>
        /// <param name="value">The value in pounds</param>
        /// <returns>Value in kilograms</returns>
        public static decimal PoundsToKilograms(decimal value)
        {
            // Convert.ToDecimal on a double rounds to at most 15 significant digits, so this
            // factor keeps all eight decimals of the exact pound definition.
            var multiplier = System.Convert.ToDecimal(0.45359237);
            return value * multiplier;
        }

        /// <summary>
        /// Converts value in kilograms to pounds
        /// </summary>
        /// <param name="value">The value in kilograms</param>
        /// <returns>Value In Pounds</returns>
        public static decimal KilogramToPounds(decimal value)
        {
            // This factor is rounded to eight decimals, so converting pounds to kilograms and back
            // drifts slightly; for example 10 lb returns about 9.99999998 lb.
            var multiplier = System.Convert.ToDecimal(2.20462262);
            return value * multiplier;
        }

        /// <summary>
        /// Converts value in inches to centimeters
        /// </summary>
        /// <param name="value">The value in inches</param>
        /// <returns>Value in centimeters</returns>
        public static double InchesToCentimeters(double value)
        {
            return value * 2.54;
        }

        /// <summary>
        /// Converts value in centimeters to inches
        /// </summary>
        /// <param name="value">The value in centimeters</param>
        /// <returns>Value in inches</returns>
        public static double CentimetersToInches(double value)
        {
            // Rounded reciprocal of 2.54, so a round trip from inches to centimetres and back
            // differs from the input in the tenth decimal place.
            return value * 0.393700787;
        }
    }
}
