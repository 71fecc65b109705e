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
        Time_In_Transit = 4,
        // The rates screen (021) names these types. They are separate codes, not bits: they start at 8 so none equals a mix of the three bits above.
        ACCOUNT = 8,
        [Description("Detailed Rate Quote")]
        Detailed = Detailed_Rate,
        FREIGHT = 10,
        FreightRating = 11,
        FreightUnspecified = 12,
        LTLFreightGroup = 13,
        Multiple = 14,
        NONE = 15,
        Package = 16,
        PackageGroup = 17,
        PackageRating = 18,
        PayorList = 19,
        QuickQuote = 20,
        Rating = 21,
        S1 = 22,
        Single = 23,
        Totals = 24,
        SmartPost = 25
    }
}
