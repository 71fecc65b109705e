using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping.Enums
{
    /// <summary>
    /// Custom Batch Edit Confirm Options
    /// </summary>
    public enum EditConfirmType
    {
        /// <summary>
        /// The edit
        /// </summary>
        [Description("Edit")]
        Edit= 0,
        /// <summary>
        /// The confirm
        /// </summary>
        [Description("Confirm")]
        Confirm = 1,
        /// <summary>
        /// The edit and confirm
        /// </summary>
        [Description("Edit and Confirm")]
        EditAndConfirm = 2
    }
}
