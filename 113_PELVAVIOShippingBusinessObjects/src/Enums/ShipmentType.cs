/*
 * Stored record kind: Saved 10 or Template 20, with NONE, 0, declared last yet still the default.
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
    }
}
