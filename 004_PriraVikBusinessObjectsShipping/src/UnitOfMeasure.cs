/*
 * Lists 102 units of measure under short code-like names, each with only a Description attribute
 * that spells the unit out, such as "Pound" for LB. No values are given, so each member's number
 * is its position, from DOZ at 0 to ADJ at 101.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// default(UnitOfMeasure), and any unset field of this type, is DOZ because DOZ sits at
    /// position 0; NONE sits at 80, not 0.
    /// </summary>
    public enum UnitOfMeasure
    {
        /// <summary>
        /// The first seven members, DOZ through OZ, stand outside the alphabetical run that
        /// follows. Moving or inserting any member renumbers every later one, so values already
        /// stored as integers would read back as different units.
        /// </summary>
        [Description("Dozen")]
        DOZ,
        [Description("Gross")]
        GRO,
        [Description("Liter")]
        L,
        [Description("Pound")]
        LB,
        [Description("56 Pound Bushel")]
        B56,
        [Description("Thousand Square Feet")]
        MSF,
        [Description("Ounces")]
        OZ,
        /// <summary>
        /// From BBL to YN the members are in alphabetical order, and ADJ is appended after YN.
        /// </summary>
        [Description("Barrel")]
        BBL,
        [Description("Board Feet")]
        BFT,
        [Description("British Thermal Unit")]
        BTU,
        [Description("Bushel")]
        BU,
        [Description("One Hundred or Celsius")]
        C,
        [Description("Carat")]
        CAR,
        [Description("Cord")]
        CD,
        [Description("Cubic Foot/Feet")]
        CFT,
        [Description("Centigrams")]
        CG,
        [Description("Content Gram")]
        CGM,
        [Description("Content Kilogram")]
        CKG,
        [Description("Content Pound")]
        CLB,
        [Description("One Hundred Leaves")]
        CLF,
        [Description("Centimeters")]
        CM,
        [Description("Cubic Centimeters")]
        CM3,
        [Description("Crate")]
        CRT,
        [Description("100 Square Inches")]
        CSI,
        [Description("Content Ton")]
        CTN,
        [Description("Curie")]
        CUR,
        [Description("Hundred Weight")]
        CWT,
        [Description("Clean Yield")]
        CY,
        [Description("Cubic Yard")]
        CYD,
        [Description("Clean Yield Gram")]
        CYG,
        [Description("Clean Yield Kilogram ")]
        CYK,
        [Description("Degree")]
        DEG,
        [Description("Dozen Pieces")]
        DPC,
        [Description("Dozen Pair")]
        DPR,
        [Description("Each")]
        E,
        [Description("Fahrenheit")]
        F,
        [Description("Feet")]
        FT,
        [Description("Grams")]
        G,
        [Description("Gallon")]
        GAL,
        /// <summary>
        /// GR has the same Description, "Gross", as GRO at position 1, so a lookup by Description
        /// text finds two members; GR itself is 39.
        /// </summary>
        [Description("Gross")]
        GR,
        [Description("Gross Lines")]
        GRL,
        [Description("Gram")]
        GRM,
        [Description("Hundreds")]
        HUN,
        [Description("Hertz")]
        HZ,
        [Description("Jewels")]
        JWL,
        [Description("1,000")]
        K,
        [Description("Kilogram")]
        KG,
        [Description("Kilohertz")]
        KHZ,
        [Description("1,000 Meters")]
        KM,
        [Description("1,000 Square Meters")]
        KM2,
        [Description("1,000 Cubic Meters")]
        KM3,
        [Description("Kilo Newton")]
        KN,
        [Description("Kilopascal")]
        KPA,
        [Description("1,000 Standard Brick")]
        KSB,
        [Description("Kilowatts")]
        KW,
        [Description("Kilowatt-hours")]
        KWH,
        [Description("Pound Including Container")]
        LBC,
        [Description("Leaf")]
        LF,
        [Description("Linear Foot")]
        LFT,
        [Description("Linear")]
        LIN,
        [Description("Linear Meters")]
        LNM,
        /// <summary>
        /// LTR is described as "Liters" and L as "Liter", so these two texts differ by one letter
        /// and do not collide.
        /// </summary>
        [Description("Liters")]
        LTR,
        [Description("Linear Yard")]
        LYD,
        [Description("Meters")]
        M,
        [Description("Square Meters")]
        M2,
        [Description("Cubic Meters")]
        M3,
        [Description("Thousand Std Brick Equivalent")]
        MBE,
        [Description("Thousand Board Feet")]
        MBF,
        [Description("Megabacquerel")]
        MBQ,
        [Description("Millicurie")]
        MC,
        [Description("Thousand Cubic Feet")]
        MCF,
        /// <summary>
        /// MET repeats the Description "Meters" of M, which is at position 63; MET itself is 71.
        /// </summary>
        [Description("Meters")]
        MET,
        [Description("Thousand Feet")]
        MFT,
        [Description("Milligram")]
        MG,
        [Description("Milliliter")]
        ML,
        [Description("Thousand Linear Feet")]
        MLF,
        [Description("Millipascal")]
        MPA,
        [Description("Thousand Square Inches")]
        MSI,
        [Description("Thousand Yards")]
        MYD,
        [Description("Number")]
        NO,
        /// <summary>
        /// NONE is an ordinary member at position 80, between NO and PC, unlike the other enums
        /// here that fix NONE at 0.
        /// </summary>
        [Description("None")]
        NONE,
        [Description("Piece")]
        PC,
        [Description("Pieces")]
        PCS,
        [Description("Proof Gallon")]
        PFG,
        [Description("Proof Liter")]
        PFL,
        [Description("Pack Of Cards")]
        PK,
        [Description("Pair")]
        PR,
        [Description("Pair or Pairs")]
        PRS,
        [Description("Pounds Per Square Inch")]
        PSI,
        [Description("Quart")]
        QT,
        [Description("Roll")]
        ROL,
        [Description("Standard Brick Equivalent")]
        SBE,
        [Description("Square Foot")]
        SFT,
        [Description("Square(s)")]
        SQ,
        [Description("Square Inch")]
        SQI,
        [Description("Short Ton")]
        STN,
        [Description("Square Yard")]
        SYD,
        [Description("Troy Ounce")]
        TOZ,
        [Description("Quantity Not Required")]
        X,
        [Description("Yard")]
        YD,
        [Description("Yarn")]
        YN,
        /// <summary>
        /// ADJ is last at 101, so appending new units after it leaves every existing value
        /// unchanged.
        /// </summary>
        [Description("Adjustments")]
        ADJ
    };
}
