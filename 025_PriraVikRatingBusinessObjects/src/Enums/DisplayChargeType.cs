using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    /// <summary>
    /// To support selection of different rates per user selection
    /// </summary>
    public enum DisplayChargeType
    {
        /// <summary>
        /// Values start at 1, so the default value 0 names no member and converts to an empty
        /// label.
        /// </summary>
        [Description("Display Net and List Rates")] Net_And_List = 1,
        [Description("Display Net Rates")] Net_Only = 2,
        [Description("Display List Rates")] List_Only = 3,
        [Description("Display Net and OneRate Rates")] Net_And_OneRate = 4,
        [Description("Display List and OneRate Rates")] List_And_OneRate = 5,
        // Names that the rates screen (021) uses.
        MaxList = 6,
        MaxNet = 7,
        NONE = 8
    }
}
