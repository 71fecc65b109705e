/*
 * Names the part of a building a pickup is at, with Description text for display; None, shown as
 * "Select", is 0 and so the default, and PART_NONE below is the same value.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum BuildingPartCode
    {
        [Description("Select")]
        None,
        [Description("Apartment")]
        APARTMENT,
        [Description("Building")]
        BUILDING,
        [Description("Department")]
        DEPARTMENT,
        [Description("Floor")]
        FLOOR,
        [Description("Room")]
        ROOM,
        [Description("Suite")]
        SUITE,
        // The name the pickups engine (038) compares against.
        PART_NONE = None
    }
}
