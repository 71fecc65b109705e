/*
 * Codes for which shipment kinds are shown, with display texts. Values 1–15 are sequential codes,
 * not bit mixes. ALL is 1, the single kinds are 2–5, and each listed combination has its own
 * number: Small_Package_And_Express_Freight is 6, not 2 + 3. There is no [Flags], and 0 has no
 * member.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    public enum ShipmentTypeVisibilityType
    {
        [Description("All")]
        ALL = 1,
        [Description("Small Package")]
        Small_Package_Only = 2,
        [Description("Express Freight")]
        Express_Freight_Only = 3,
        [Description("LTL Freight")]
        LTL_Freight_Only = 4,
        [Description("Freight Box")]
        Freight_Box_Only = 5,
        [Description("Small Package and Express Freight")]
        Small_Package_And_Express_Freight = 6,
        [Description("Small Package and LTL Freight")]
        Small_Package_And_LTL_Freight = 7,
        [Description("Small Package and Freight Box")]
        Small_Package_And_Freight_Box = 8,
        [Description("Small Package, Express Freight and LTL Freight")]
        Small_Package_Express_Freight_And_LTL_Freight = 9,
        [Description("Small Package, Express Freight and Freight Box")]
        Small_Package_Express_Freight_And_Freight_Box = 10,
        [Description("Small Package, LTL Freight and Freight Box")]
        Small_Package_LTL_Freight_And_Freight_Box = 11,
        [Description("Express Freight and LTL Freight")]
        Express_Freight_And_LTL_Freight = 12,
        [Description("Express Freight and Freight Box")]
        Express_Freight_And_Freight_Box = 13,
        [Description("Express Freight, LTL Freight and Freight Box")]
        Express_Freight_LTL_Freight_And_Freight_Box = 14,
        [Description("LTL Freight and Freight Box")]
        LTL_Freight_And_Freight_Box = 15,
        // The codes the rates screen (021) reads, continuing the sequence.
        [Description("LTL Freight")]
        FREIGHT = LTL_Freight_Only,
        [Description("Express Freight and LTL Freight")]
        FREIGHTANDEXPRESS = Express_Freight_And_LTL_Freight,
        /// <summary>
        /// Standalone codes number by position, so 16, 17 and 21–24 are unused; these and the
        /// PACKAGE…HIERARCHY members carry no Description.
        /// </summary>
        HIERARCHYANDEXPRESSFREIGHT = 18,
        HIERARCHYANDFREIGHT = 19,
        HIERARCHYANDFREIGHTANDEXPRESS = 20,
        [Description("Small Package")]
        PACKAGE = Small_Package_Only,
        [Description("Small Package and Express Freight")]
        PACKAGEANDEXPRESSFREIGHT = Small_Package_And_Express_Freight,
        [Description("Small Package and LTL Freight")]
        PACKAGEANDFREIGHT = Small_Package_And_LTL_Freight,
        [Description("Small Package, Express Freight and LTL Freight")]
        PACKAGEANDFREIGHTANDEXPRESS = Small_Package_Express_Freight_And_LTL_Freight,
        PACKAGEANDHIERARCHY = 25,
        PACKAGEANDHIERARCHYANDEXPRESSFREIGHT = 26,
        PACKAGEANDHIERARCHYANDFREIGHT = 27,
        PACKAGEHIERARCHY = 28
    }
}
