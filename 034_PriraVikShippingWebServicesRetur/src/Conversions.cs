using System;

namespace PriraVik.Shipping.WebServices.ReturnTags
{
    public static class Conversions
    {
        public static decimal PoundsToKilograms(decimal value)
        {
            // The factor goes through double before decimal, so the result carries only double
            // precision; 10 lb gives about 4.5359237 kg.
            return value * Convert.ToDecimal(0.45359237);
        }

        public static decimal KilogramToPounds(decimal value)
        {
            // Not the exact inverse of the pounds factor, so converting there and back can drift
            // in the last digits.
            return value * Convert.ToDecimal(2.20462262);
        }

        /// <summary>
        /// Conversion of imperial inches to centimeters.
        /// </summary>
        /// <param name="value">Value in inches to convert</param>
        /// <returns>Value in centimeters</returns>
        public static double InchesToCentimeters(double value)
        {
            return value * 2.54;
        }

        /// <summary>
        /// Conversion of centimeters to imperial inches.
        /// </summary>
        /// <param name="value">value in centimeters to convert</param>
        public static double CentimetersToInches(double value)
        {
            // Approximates 1/2.54; 2.54 cm gives about 1.0 in, not exactly.
            return value * 0.393700787;
        }
        
    }

    
}
