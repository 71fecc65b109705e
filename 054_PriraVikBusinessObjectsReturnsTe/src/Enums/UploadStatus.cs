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
        Modified
    }
}
