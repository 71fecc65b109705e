using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// <para>This enum is used to set wheather to allow corrections on Orders</para>
    /// </summary>
    public enum AllowErrorCorrectionType
    {
        /// <summary>
        /// Starts at 1, so default(AllowErrorCorrectionType), which is 0, is not a named member.
        /// </summary>
        [Description("No")]
        No = 1,
        [Description("Yes")]
        Yes = 2
    };

}
