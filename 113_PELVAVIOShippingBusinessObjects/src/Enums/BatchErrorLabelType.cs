/*
 * Label choice for batch errors, with Description text; NoLabel is 0, so an unset value reads as
 * no label.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum BatchErrorLabelType
    {
        [Description("No Label")]
        NoLabel = 0,
        [Description("Address Label")]
        AddressLabel = 1,
        [Description("Error Label")]
        ErrorLabel = 2
    }
}
