/*
 * Prism event carrying a shipping view ID and a lithium battery category. With no constructor,
 * Category starts as the enum's zero value.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class UpdateLithiumBatteryEvent : CompositePresentationEvent<LithiumPayload>
    {
    }

    // ----------------------------------------------------

    public class LithiumPayload
    {
        public string ShippingViewUniqueID { get; set; }
        public LithiumBatteryCategories Category { get; set; }
    }
}
