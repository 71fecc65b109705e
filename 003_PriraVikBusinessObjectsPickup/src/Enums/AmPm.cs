/*
 * Names the two halves of the day, each with a display label.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup.Enums
{
    public enum AmPm
    {
        [Description("AM")]
        AM,
        [Description("PM")]
        PM
    }
}
