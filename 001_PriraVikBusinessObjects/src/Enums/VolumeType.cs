using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    /// <summary>
    /// Only 2 and 4 are defined; a default value of 0 matches no member.
    /// </summary>
    public enum VolumeType
    {
        [Description("Cubic Feet")]
        CubicFeet = 2,
        [Description("Cubic Meters")]
        CubicMeters = 4
    }
}
