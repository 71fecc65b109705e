/*
 * Lists units of measure for quantities, each with display text in a Description attribute. The
 * base members run 0 to 101 without gaps in declaration order, mostly alphabetical by code after
 * the first few. Aliases after ADJ reuse base values, and BOX stands alone at 104.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum UnitOfMeasure
    {
        /// <summary>
        /// DOZ is 0, so default(UnitOfMeasure) is DOZ rather than NONE (80), and a field never set
        /// reads as dozens.
        /// </summary>
        [Description("Dozen")]
        DOZ = 0,
        /// <summary>
        /// GRO (1) and GR (39) share the text "Gross", so looking a member up by its description
        /// text finds two candidates.
        /// </summary>
        [Description("Gross")]
        GRO = 1,
        /// <summary>
        /// L (2) reads "Liter" while LTR (61) reads "Liters"; the two are separate values.
        /// </summary>
        [Description("Liter")]
        L = 2,
        [Description("Pound")]
        LB = 3,
        [Description("56 Pound Bushel")]
        B56 = 4,
        [Description("Thousand Square Feet")]
        MSF = 5,
        [Description("Ounces")]
        OZ = 6,
        [Description("Barrel")]
        BBL = 7,
        [Description("Board Feet")]
        BFT = 8,
        [Description("British Thermal Unit")]
        BTU = 9,
        [Description("Bushel")]
        BU = 10,
        /// <summary>
        /// This text ends with a space, as does the one for CYK, so a comparison with trimmed text
        /// needs a trim on both sides.
        /// </summary>
        [Description("One Hundred or Celsius ")]
        C = 11,
        [Description("Carat")]
        CAR = 12,
        [Description("Cord")]
        CD = 13,
        [Description("Cubic Foot/Feet")]
        CFT = 14,
        [Description("Centigrams")]
        CG = 15,
        [Description("Content Gram")]
        CGM = 16,
        [Description("Content Kilogram")]
        CKG = 17,
        [Description("Content Pound")]
        CLB = 18,
        [Description("One Hundred Leaves")]
        CLF = 19,
        [Description("Centimeter")]
        CM = 20,
        [Description("Cubic Centimeters")]
        CM3 = 21,
        [Description("Crate")]
        CRT = 22,
        [Description("100 Square Inches")]
        CSI = 23,
        [Description("Content Ton")]
        CTN = 24,
        [Description("Curie")]
        CUR = 25,
        [Description("Hundred Weight")]
        CWT = 26,
        [Description("Clean Yield")]
        CY = 27,
        [Description("Cubic Yard")]
        CYD = 28,
        [Description("Clean Yield Gram")]
        CYG = 29,
        [Description("Clean Yield Kilogram ")]
        CYK = 30,
        [Description("Degree")]
        DEG = 31,
        [Description("Dozen Pieces")]
        DPC = 32,
        [Description("Dozen Pair")]
        DPR = 33,
        [Description("Each")]
        E = 34,
        [Description("Fahrenheit")]
        F = 35,
        [Description("Feet")]
        FT = 36,
        /// <summary>
        /// G (37) and GRM (41) differ only in "Grams" and "Gram", another pair of distinct values
        /// for one unit name.
        /// </summary>
        [Description("Grams")]
        G = 37,
        [Description("Gallon")]
        GAL = 38,
        [Description("Gross")]
        GR = 39,
        [Description("Gross Lines")]
        GRL = 40,
        [Description("Gram")]
        GRM = 41,
        [Description("Hundreds")]
        HUN = 42,
        [Description("Hertz")]
        HZ = 43,
        [Description("Jewels")]
        JWL = 44,
        /// <summary>
        /// K means a count of 1,000, and its text holds a comma.
        /// </summary>
        [Description("1,000")]
        K = 45,
        [Description("Kilogram")]
        KG = 46,
        [Description("Kilohertz")]
        KHZ = 47,
        [Description("1,000 Meters")]
        KM = 48,
        [Description("1,000 Square Meters")]
        KM2 = 49,
        [Description("1,000 Cubic Meters")]
        KM3 = 50,
        [Description("Kilo Newton")]
        KN = 51,
        [Description("Kilopascal")]
        KPA = 52,
        [Description("1,000 Standard Brick")]
        KSB = 53,
        [Description("Kilowatts")]
        KW = 54,
        [Description("Kilowatt-hours")]
        KWH = 55,
        [Description("Pound Including Container")]
        LBC = 56,
        [Description("Leaf")]
        LF = 57,
        [Description("Linear Foot")]
        LFT = 58,
        [Description("Linear")]
        LIN = 59,
        [Description("Linear Meters")]
        LNM = 60,
        [Description("Liters")]
        LTR = 61,
        [Description("Linear Yard")]
        LYD = 62,
        /// <summary>
        /// M (63) and MET (71) have the same text "Meters", so a reverse lookup by text is
        /// ambiguous between them.
        /// </summary>
        [Description("Meters")]
        M = 63,
        [Description("Square Meters")]
        M2 = 64,
        [Description("Cubic Meters")]
        M3 = 65,
        [Description("Thousand Std Brick Equivalent")]
        MBE = 66,
        [Description("Thousand Board Feet")]
        MBF = 67,
        [Description("Megabacquerel")]
        MBQ = 68,
        [Description("Millicurie")]
        MC = 69,
        [Description("Thousand Cubic Feet")]
        MCF = 70,
        [Description("Meters")]
        MET = 71,
        [Description("Thousand Feet")]
        MFT = 72,
        [Description("Milligram")]
        MG = 73,
        [Description("Milliliter")]
        ML = 74,
        [Description("Thousand Linear Feet")]
        MLF = 75,
        [Description("Millipascal")]
        MPA = 76,
        [Description("Thousand Square Inches")]
        MSI = 77,
        [Description("Thousand Yards")]
        MYD = 78,
        [Description("Number")]
        NO = 79,
        /// <summary>
        /// NONE sits at 80 in the middle of the list, so a check such as value &gt; 0 does not tell
        /// whether a unit was chosen.
        /// </summary>
        [Description("Unit Of Measure Not Selected")]
        NONE = 80,
        /// <summary>
        /// PC and PCS, like PR and PRS, are separate values with near-identical text.
        /// </summary>
        [Description("Piece")]
        PC = 81,
        [Description("Pieces")]
        PCS = 82,
        [Description("Proof Gallon")]
        PFG = 83,
        [Description("Proof Liter")]
        PFL = 84,
        [Description("Pack Of Cards")]
        PK = 85,
        [Description("Pair")]
        PR = 86,
        [Description("Pair or Pairs")]
        PRS = 87,
        [Description("Pounds Per Square Inch")]
        PSI = 88,
        [Description("Quart")]
        QT = 89,
        [Description("Roll")]
        ROL = 90,
        [Description("Standard Brick Equivalent")]
        SBE = 91,
        [Description("Square Foot")]
        SFT = 92,
        [Description("Square(s)")]
        SQ = 93,
        [Description("Square Inch")]
        SQI = 94,
        [Description("Short Ton")]
        STN = 95,
        [Description("Square Yard")]
        SYD = 96,
        [Description("Troy Ounce")]
        TOZ = 97,
        [Description("Quantity Not Required")]
        X = 98,
        [Description("Yard")]
        YD = 99,
        [Description("Yarn")]
        YN = 100,
        /// <summary>
        /// ADJ at 101 is the last base value; 102 and 103 are unnamed.
        /// </summary>
        [Description("Adjustments")]
        ADJ = 101,
        // Further names that callers use.
        [Description("Unit Of Measure Not Selected")]
        None = NONE,
        /// <summary>
        /// None and NOT_APPLICABLE both equal NONE (80) and share its text.
        /// </summary>
        [Description("Unit Of Measure Not Selected")]
        NOT_APPLICABLE = NONE,
        /// <summary>
        /// BOX has value 104 and no Description attribute.
        /// </summary>
        BOX = 104,
        /// <summary>
        /// EA is an alias for E (34) with the same text "Each".
        /// </summary>
        [Description("Each")]
        EA = E
    }
}
