/*
 * Holds the two settings for an implied-decimal conversion, total length and digits after the
 * decimal point, as plain serializable properties. The conversion itself is not performed in this
 * type.
 */
using System;
using System.Linq;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// A more complex modification where it inserts a decimal point into the location of the string based on a the length required.
    /// This effectively cuts off any amount to the right of the string and modifies based on the length and decimal placment provided
    /// as denoted against a 2 digit rendering of it.  So if you have $2000 and you pass Length=5 and DecimalLength=2, it will evaluate as
    /// 20.00 and cut off the remaining 3 digits as denoted by the length=5 parameter.  It will provide up to 6 characters in total length.
    /// </summary>
    [Serializable]
    public class ImpliedDecimalSettings
    {
        /// <summary>
        /// The entire length of the string to cut out before inserting a decimal point where denoted
        /// </summary>
        public int Length { get; set; }
         /// <summary>
        /// The decimal palcement location at the end of the string, (index - 1) from the right.  So if you do a number "1" and with an index of 2, you will get 10 as the return result.  "265" w size of 2 would result in 26.5.
        /// </summary>
        public int DecimalLength { get; set; }
       public ImpliedDecimalSettings()
        {
            // A new instance starts with a length of 10 and 2 decimal places, so it is usable
            // without further setup.
            Length = 10;
            DecimalLength = 2;
        }
    }
}
