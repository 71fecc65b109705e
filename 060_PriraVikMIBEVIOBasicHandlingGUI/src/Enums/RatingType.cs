/*
 * Names the kinds of rate quote, each with display text; the values 1, 2 and 4 leave out 0 and 3.
 */
using System.ComponentModel;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Enums
{
    /// <summary>
    /// Rate Quote Type
    /// </summary>
    public enum RatingType
    {
        [Description("Simple Rate Quote")]
        Simple_Rate = 1,
        [Description("Detailed Rate Quote")]
        Detailed_Rate = 2,
        [Description("Time in Transit")]
        Time_In_Transit = 4
    }
}
