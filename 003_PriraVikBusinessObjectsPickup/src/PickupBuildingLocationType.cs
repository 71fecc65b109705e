/*
 * Where on a building the pickup is; NONE, shown as "Select", is the default for no choice.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum PickupBuildingLocationType
    {
        [Description("Select")]
        NONE,
        [Description("Front of Building")]
        FRONT,
        [Description("Rear of Building")]
        REAR,
        [Description("Side of Building")]
        SIDE
    }
}
