/*
 * Whether a pickup is today or later; FUTURE_DAY, shown as "Future", is the default.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum PickupRequestType
    {
        [Description("Future")]
        FUTURE_DAY,
        [Description("Today")]
        SAME_DAY,
    }
}
