/*
 * Lists four download outcomes, each with display text in its Description attribute and with its
 * value fixed to 0 through 3.
 */
using PriraVik.Client.Infrastructure.ModuleRepository;
using System.ComponentModel;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public enum DownloadStatus
    {
        /// <summary>
        /// The values are explicit, so reordering the members does not change the stored numbers.
        /// </summary>
        [Description("Download Canceled")]
        Canceled =0 ,
        [Description("Download Error")]
        Error = 1,
        [Description("Download Completed")]
        Completed = 2,
        [Description("Download Pending")]
        Pending = 3,
    }
}
