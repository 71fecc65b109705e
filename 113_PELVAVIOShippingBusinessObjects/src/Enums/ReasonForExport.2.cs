using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// <para>This enum is used to set or get the Reason For Export Options Available</para>
    /// </summary>
    public enum ReasonForExport
    {
        /// <summary>
        /// None at 0 shows "Select", so an unset value displays as the prompt; the real reasons run
        /// from 1 to 4.
        /// </summary>
        [Description("Select")] None = 0,
        [Description("Gift")] Gift = 1,
        [Description("Return")] Return = 2,
        [Description("Sale")] Sale = 3,
        [Description("Samples")] Samples = 4,
    }
}
