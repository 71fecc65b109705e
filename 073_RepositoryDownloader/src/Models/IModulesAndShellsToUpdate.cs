/*
 * Contract that DownloadList implements: set CatalogPath to the local repository root, then
 * GetDownloadList writes the catalogs there and returns the files to fetch.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace RepositoryDownloader.Models
{
    public interface IModulesAndShellsToUpdate
    {
        List<DownloadFile> GetDownloadList();


        string CatalogPath { get; set; }
    }
}
