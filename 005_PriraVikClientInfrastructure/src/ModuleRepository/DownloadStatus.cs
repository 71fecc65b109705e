using System.ComponentModel;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    /// <summary>
    /// Uses implicit values 0 to 3, so inserting a member would shift all those after it.
    /// </summary>
    public enum DownloadStatus
    {
        [Description("Downloaded")]
        Downloaded,

        [Description("Error")]
        Error,

        [Description("Canceled")]
        Canceled,

        [Description("Pending")]
        Pending,
    }
}
