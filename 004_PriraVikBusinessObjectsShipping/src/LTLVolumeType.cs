using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// enumeration for LTL Volume type value.
    /// </summary>
    public enum LTLVolumeType
    {
        /// <summary>
        /// Value for Cubic ft.
        /// </summary>
        [FSMSEnumValue("1")][DropDownDisplay("1- Cubic Feet")][Description("Cubic Feet")]
        CubicFeet= 0,

        /// <summary>
        /// Value for cubic meters.
        /// </summary>
        [FSMSEnumValue("2")][Description("Cubic Meters")][DropDownDisplay("2 - Cubic Meters")]
        CubicMeters= 1,
    }
}
