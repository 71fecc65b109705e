/*
 * Two choices with Description text, valued 10 and 20, so zero matches no member.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum CursorFieldOnClear
    {
        [System.ComponentModel.Description("Link Order ID")]
        OrderID = 10,
        [System.ComponentModel.Description("Recipient ID")]
        ReceiverID = 20
    }
}
