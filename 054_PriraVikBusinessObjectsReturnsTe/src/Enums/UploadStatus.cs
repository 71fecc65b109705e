/*
 * Lists upload outcomes, each with Description text for display; Error and Overwritten are aliases
 * holding the same values as Failed and Modified, so they compare equal.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Enums
{
    public enum UploadStatus
    {
        [Description("None")]
        None,
        [Description("Success")]
        Success,
        [Description("Failed")]
        Failed,
        [Description("Modified")]
        Modified,
        [Description("Resubmit")]
        Resubmit,
        // The reply's own names for a failed and an overwritten upload.
        [Description("Error")]
        Error = Failed,
        [Description("Overwritten")]
        Overwritten = Modified,
    }
}
