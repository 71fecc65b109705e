/*
 * Declares a downloader whose DownloadList overloads take one module, a list of modules, a single
 * file or no argument. DownloadUpdates, Cancel and CleanUpDownloads take no input, and
 * ItemsToDownload and DownloadManifestName are read-only.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.ModuleRepository;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public interface IDownloadUpdates
    {
        void DownloadUpdates();
        void DownloadList(OnlineModule module);
        void DownloadList(List<OnlineModule> modules);
        void DownloadList();
        void DownloadList(DownloadFile file);
        List<DownloadFile> ItemsToDownload { get; }
        string DownloadManifestName { get; }
        void Cancel();
        void CleanUpDownloads();
        void SetTempRepositories(List<IWebRepository> r);
    }
}
