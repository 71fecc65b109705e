/*
 * Who pays, numbered implicitly 0 to 3 in declaration order; Sender is 0 and so the default.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum PaymentType
    {
        [Description("Sender")]
        Sender = 0,
        [Description("Recipient")]
        Recipient,
        [Description("Third Party")]
        ThirdParty,
        [Description("Collect")]
        Collect
    }
}
