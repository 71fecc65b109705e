using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// NONE = 0 is the default of an unset field and displays as Select.
    /// </summary>
    public enum PickupStopType
    {
        [Description("Select")] NONE = 0,
        [Description("On Call")] ON_CALL = 10,
        [Description("Drop Box")] DROP_BOX = 15,
        [Description("Over the counter")] OVER_THE_COUNTER = 20,
        [Description("Regular")] REGULAR = 25,
        [Description("Metered On Call")] METERED_ON_CALL = 30,
        // Names that the Beacon data provider (096) uses; no member of this enum stands for them yet.
        Dispatch = 31,
        Transfer = 32,
        XXXXXX = 33,
        ClusterBox = 34,
        Destination = 35,
        Route = 36,
        // Names that the Beacon GUI (041) uses; one written "= Member" stands for that member.
        D = Dispatch,
        Blank = NONE,
        Delivery = Dispatch,
        Pickup = Transfer,
        Commercial = ClusterBox,
        Office = Destination,
        Residential = Route,
        ClinetLocation = 37,
        ShippingLocation = 38,
    }
}
