/*
 * Contract for a downloader that builds a list of files with a manifest name, then downloads them,
 * cancels, or cleans up.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.ModuleRepository;

namespace RepositoryDownloader.Models
{
    public interface IDownloadUpdates
    {
        void DownloadList();

        List<DownloadFile> ItemsToDownload { get; }
        string DownloadManifestName{get;}

        void DownloadUpdates();
        void Cancel();
        void CleanUpDownloads();
        string CatalogPath { get; set; }
        


    }
}
