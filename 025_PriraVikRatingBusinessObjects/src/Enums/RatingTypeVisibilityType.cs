/*
 * Codes for which rating types are shown, with display texts. Values run 1 to 13 as plain numbers,
 * not bits, so a mix such as Simple_And_Detailed has its own number (5).
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    public enum RatingTypeVisibilityType
    {
        [Description("All")]
        ALL = 1,
        [Description("Simple")]
        Simple_Only = 2,
        [Description("Detailed")]
        Detailed_Only = 3,
        [Description("Time in Transit")]
        Time_In_TransitOnly = 4,
        [Description("Simple and Detailed")]
        Simple_And_Detailed = 5,
        [Description("Simple and Time in Transit")]
        Simple_And_TimeInTransit = 6,
        [Description("Detailed and Time in Tranist")]
        Detailed_And_TimeInTransit = 7,
        // The codes the rates screen (021) reads, continuing the sequence.
        FREIGHT = 8,
        /// <summary>
        /// Like FREIGHT above, these members carry no Description attribute, so reading one for
        /// them yields nothing.
        /// </summary>
        PACKAGE = 9,
        PACKAGEANDFREIGHT = 10,
        PACKAGEANDPACKAGEGROUP = 11,
        PACKAGEGROUP = 12,
        PACKAGEGROUPANDFREIGHT = 13
    }
}
