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

        // Further names the download screens of 064 and 073 give the same states: the state before
        // and while a file downloads, a finished download, a cancelled and a failed one.
        Downloading = Pending,
        Initialized = Pending,
        ready = Pending,
        Complete = Downloaded,
        Completed = Downloaded,
        Cancel = Canceled,
        Failed = Error,
    }
}
