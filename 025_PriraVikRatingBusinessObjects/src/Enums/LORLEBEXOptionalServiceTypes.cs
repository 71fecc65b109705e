/*
 * Lists optional services for LORLEBEX shipments, numbered 0 to 5, each with a display
 * description.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    public enum LORLEBEXOptionalServiceTypes
    {
        /// <summary>
        /// Starting at 0 makes NotifyPriorToDelivery the default value of this type.
        /// </summary>
        [Description("Notify Prior To Delivery")] NotifyPriorToDelivery = 0,
        [Description("Limited Access - Pickup")] LimitedAccess_Pickup = 1,
        [Description("Limited Access - Delivery")] LimitedAccess_Delivery = 2,
        [Description("Hazardous Materials")] HazardousMaterials = 3,
        [Description("Blind Shipment")] BlindShipment = 4,
        [Description("US/Canada Cross-Border")] US_Canada_CrossBorder = 5
    };
}
