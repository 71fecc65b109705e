/*
 * Shipment kinds as a [Flags] enum. It has four bit values (1, 2, 4, 8) with display texts, alias
 * names mapped onto those bits with the same texts, and standalone codes from 16 up, mostly
 * without texts. A bit mix such as Package | LTL_Freight (5) is a legal value, and 0 has no name.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    [Flags]
    public enum ShipmentType
    {
        [Description("Small Package")]
        Package = 1,
        [Description("Express Freight")]
        Express_Freight = 2,
        [Description("LTL Freight")]
        LTL_Freight = 4,
        [Description("Freight Box Quote*")]
        Freight_Box = 8,
        // The rates screen (021) names these kinds. They are separate codes, not bits: they start at 16 so none equals a mix of the four bits above.
        Basic = 16,
        /// <summary>
        /// Standalone codes still share bits with the base values: 17 is 16 + 1, so
        /// CarRentalReturn.HasFlag(Package) is true, while == compares the whole code.
        /// </summary>
        CarRentalReturn = 17,
        [Description("LTL Freight")]
        DOMESTIC_POUND = LTL_Freight,
        [Description("Small Package")]
        DOMESTIC_WEIGHT = Package,
        /// <summary>
        /// Standalone numbers follow each member's position, so values at alias positions are
        /// skipped. 18, 19, 21–24, 28, 30–36 and 40–42 have no member, and a new code must avoid
        /// every existing value.
        /// </summary>
        Dimensional = 20,
        [Description("Express Freight")]
        Express = Express_Freight,
        [Description("Express Freight")]
        ExpressRatingRequest = Express_Freight,
        [Description("LTL Freight")]
        Freight = LTL_Freight,
        [Description("LTL Freight")]
        FreightRatingRequest = LTL_Freight,
        FreightUnspecifiedRequest = 25,
        GroundFreight = 26,
        GroundLTLPlus = 27,
        [Description("Freight Box Quote*")]
        GroundPallet = Freight_Box,
        Ground_Home = 29,
        [Description("Freight Box Quote*")]
        INTERNATIONAL_POUND = Freight_Box,
        [Description("LTL Freight")]
        LTL = LTL_Freight,
        [Description("LTL Freight")]
        LTLFreightDomestic = LTL_Freight,
        [Description("Express Freight")]
        LTLFreightExpGroup = Express_Freight,
        [Description("Small Package")]
        LTLFreightGround = Package,
        [Description("LTL Freight")]
        LTLFreightGroup = LTL_Freight,
        [Description("Express Freight")]
        MULTI_WEIGHT = Express_Freight,
        Multiple = 37,
        /// <summary>
        /// NONE (38) and None (39) are different values whose names differ only in case.
        /// </summary>
        NONE = 38,
        None = 39,
        [Description("Freight Box Quote*")]
        PalletRatingRequest = Freight_Box,
        [Description("Small Package")]
        Priority = Package,
        [Description("Small Package")]
        SLPackage = Package,
        SLPackageHierarchy = 43,
        USFREIGHT = 44,
        Unknown = 45
    }
}
