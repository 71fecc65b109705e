using PriraVik.BusinessObjects.Enums;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    /// <summary>
    /// Values step by 10 from Sender; NONE at 0 is the placeholder.
    /// </summary>
    public enum PELVAVIOAddressTypes
    {
        [Description("Select")]
        NONE = 0,
        [Description("Sender")]
        Sender = 10,
        [Description("Receiver")]
        Receiver = 20,
        [Description("Pickup")]
        Pickup = 30,
        [Description("Delivery")]
        Delivery = 40
    }
}
