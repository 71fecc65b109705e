/*
 * Declares two ways to build a download list, either every pending update or the files for one
 * module, and a hook to substitute the repository.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.ModuleRepository;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public interface IModulesAndShellsToUpdate
    {
        List<DownloadFile> GetItemsToUpdate();
        List<DownloadFile> GetItemsToInstall(OnlineModule moduleItem);

        void OverrideRepository(IWebRepository r);
    }


}
