/*
 * Names trailer sizes 0 to 3; None is 0, the default, and shows "Select", while NONE is a second
 * name for 0.
 */
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum TrailerSizeType
    {
        [Description("Select")]
        None = 0,

        [Description("28 Foot")]
        TRAILER_28_FT,

        [Description("48 Foot")]
        TRAILER_48_FT,

        /// <summary>
        /// A member appended after NONE without a value would get 1 and become an alias of
        /// TRAILER_28_FT.
        /// </summary>
        [Description("53 Foot")]
        TRAILER_53_FT,
        // The name the pickups engine (038) compares against.
        NONE = None
    }
}
