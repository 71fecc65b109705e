/*
 * Saved (10) or Template (20) shipment choice; NONE is 0, so although it is declared last it is
 * still the default value.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum ShipmentType
    {
        [Description("Saved")]
        Saved = 10,
        [Description("Template")]
        Template = 20,
        [Description("Please Select")]
        NONE = 0
    };
}
