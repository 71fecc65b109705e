/*
 * Lists the places a delivery can be recorded as left, each with a display text in its Description
 * attribute. FrontDoor is the only member without such a text.
 */
using System.ComponentModel;

using PriraVik.Beacon.BusinessObjects;

namespace PriraVik.Beacon.BusinessObjects
{
    public enum DexDeliveryLocation
    {
        /// <summary>
        /// Zero is the default for any unset field of this type, so an unset field reads as the
        /// Select prompt.
        /// </summary>
        [Description("Select")] NONE = 0,
        [Description("Receptionist / Front Desk")] Receptionist = 1,
        [Description("Shipping / Receiving")] Shipping = 2,
        [Description("Mailroom")] Mailroom = 3,
        [Description("Residence")] Residence = 4,
        [Description("Guard / Security Station")] Guard = 5, 
        [Description("Delivery from FEC Facility")] FECFacility = 6,
        [Description("Delivered to Broker")] Broker = 7,
        // Names that the Beacon GUI (041) uses; one written "= Member" stands for that member.
        FrontDoor = 8,
    }
}
