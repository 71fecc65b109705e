using System;
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    /// <summary>
    /// The values are powers of two, so Simple_Rate | Time_In_Transit is 5. No member is 0.
    /// </summary>
    [Flags]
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
