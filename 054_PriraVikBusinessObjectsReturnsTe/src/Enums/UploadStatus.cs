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
        [Description("Error")]
        Error,
        [Description("Resubmit")]
        Resubmit,
        [Description("Overwritten")]
        Overwritten
    }
}
