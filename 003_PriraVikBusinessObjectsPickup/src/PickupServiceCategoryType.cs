using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Service categories offered for a pickup. DropDownDisplay and Description hold the same text
    /// here. The member PRIRAVIK_DISTANCE_DEFERRED is shown as Distance Preferred; its name is what
    /// is sent, so rename neither to match the other. None is first and is the default, standing
    /// for no choice made. Names are sent as written.
    /// </summary>
    public enum PickupServiceCategoryType
    {
        [DropDownDisplay("Select Service Category")]
        [Description("None")]
        None,
        [DropDownDisplay("PriraVik Distance Preferred")]
        [Description("PriraVik Distance Preferred")]
        PRIRAVIK_DISTANCE_DEFERRED,
        [DropDownDisplay("PriraVik Next Day Afternoon")]
        [Description("PriraVik Next Day Afternoon")]
        PRIRAVIK_NEXT_DAY_AFTERNOON,
        [DropDownDisplay("PriraVik Next Day Early Morning")]
        [Description("PriraVik Next Day Early Morning")]
        PRIRAVIK_NEXT_DAY_EARLY_MORNING,
        [DropDownDisplay("PriraVik Next Day End of Day")]
        [Description("PriraVik Next Day End of Day")]
        PRIRAVIK_NEXT_DAY_END_OF_DAY,
        [DropDownDisplay("PriraVik Next Day Freight")]
        [Description("PriraVik Next Day Freight")]
        PRIRAVIK_NEXT_DAY_FREIGHT,
        [DropDownDisplay("PriraVik Next Day Mid Morning")]
        [Description("PriraVik Next Day Mid Morning")]
        PRIRAVIK_NEXT_DAY_MID_MORNING,
        [DropDownDisplay("Same Day")]
        [Description("Same Day")]
        SAME_DAY,
        [DropDownDisplay("Same Day City")]
        [Description("Same Day City")]
        SAME_DAY_CITY,
    }
}
