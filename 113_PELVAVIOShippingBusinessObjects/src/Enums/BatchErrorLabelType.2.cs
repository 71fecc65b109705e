/*
 * Three label choices numbered 0 to 2, each carrying its display text in a Description attribute.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum BatchErrorLabelType
    {
        [Description("No Label")] NoLabel = 0,
        [Description("Address Label")] AddressLabel = 1,
        [Description("Error Label")] ErrorLabel = 2
    };
}
