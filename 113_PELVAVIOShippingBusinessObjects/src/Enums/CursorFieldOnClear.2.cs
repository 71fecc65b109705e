using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// <para>This enum is used to set or get the Field on Clear for the Eazy Label Settings</para>
    /// </summary>
    public enum CursorFieldOnClear
    {
        /// <summary>
        /// Neither member is 0, so default(CursorFieldOnClear) is not a named member.
        /// </summary>
        [Description("Link Order ID")]
        OrderID = 10,
        [Description("Recipient ID")]
        ReceiverID = 20
    }
}
