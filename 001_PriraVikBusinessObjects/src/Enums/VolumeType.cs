/*
 * Volume units whose base members are CubicFeet (2) and CubicMeters (4); with no member at 0,
 * default(VolumeType) is an unnamed value and ToString gives "0".
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum VolumeType
    {
        [Description("Cubic Feet")]
        CubicFeet = 2,
        [Description("Cubic Meters")]
        CubicMeters = 4,
        // Further names that callers use.
        Unknown = 5,
        [Description("Cubic Feet")]
        C = CubicFeet,
        [Description("Cubic Meters")]
        E = CubicMeters,
        CM3 = 8,
        Cubic_Inch = 9,
        Liter = 10,
        [Description("Cubic Feet")]
        FEET = CubicFeet
    }
}
