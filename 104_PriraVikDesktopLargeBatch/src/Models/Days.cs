/*
 * Lists fifteen day-range choices, each with a plus-or-minus description for display.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public enum Days
    {
        /// <summary>
        /// Members take default values starting at 0, so ONE is 0 and FIFTEEN is 14; the stored
        /// number is one less than the day count the description shows.
        /// </summary>
        [Description("+- 01 Day")]
        ONE,
        [Description("+- 02 Days")]
        TWO,
        [Description("+- 03 Days")]
        THREE,
        [Description("+- 04 Days")]
        FOUR,
        [Description("+- 05 Days")]
        FIVE,
        [Description("+- 06 Days")]
        SIX,
        [Description("+- 07 Days")]
        SEVEN,
        [Description("+- 08 Days")]
        EIGHT,
        [Description("+- 09 Days")]
        NINE,
        [Description("+- 10 Days")]
        TEN,
        [Description("+- 11 Days")]
        ELEVEN,
        [Description("+- 12 Days")]
        TWELVE,
        [Description("+- 13 Days")]
        THIRTEEN,
        [Description("+- 14 Days")]
        FOURTEEN,
        [Description("+- 15 Days")]
        FIFTEEN
    }
}
