// The IModulesAndShellsToUpdate that DownloadUpdateFiles and ForcedOnlineDownload resolve for
// the files to download; the installers read the download manifest it fills
// (InstallDownloadManifest, ToolboxPackageInstaller).
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using Unity;

namespace PriraVik.Desktop.ModuleManager.Models
{
    /// <summary>
    /// Works out the files to download: the newest version of one online module for an install,
    /// or, for an update, every installed package group (not blocked, set to auto update) whose
    /// repository now holds a newer version, and a newer shell.
    /// </summary>
    public class UpdateList : IModulesAndShellsToUpdate
    {
        private IUnityContainer _Container;
        private IWebRepository _Override;

        public UpdateList(IUnityContainer container)
        {
            _Container = container;
        }

        public void OverrideRepository(IWebRepository r)
        {
            _Override = r;
        }

        public List<DownloadFile> GetItemsToInstall(OnlineModule moduleItem)
        {
            var list = new List<DownloadFile>();
            if (moduleItem == null || moduleItem.Versions == null || moduleItem.Versions.Count == 0) return list;
            OnlinePackageGroup group = moduleItem.Versions.OrderByDescending(k => k.Version).First();
            string repositoryID = _Override != null ? _Override.RepositoryID : moduleItem.RepositoryID;
            foreach (OnlinePackageRepositoryItem package in group.Packages)
            {
                list.Add(NewFile(DownloadItemType.Module, moduleItem.ModuleName, package.FileName, package.FolderName, group.Version, group.PublishDate, moduleItem.ModuleID, package.PackageID, repositoryID));
            }
            return list;
        }

        public List<DownloadFile> GetItemsToUpdate()
        {
            var list = new List<DownloadFile>();
            var catalog = new ModuleCatalog();
            catalog.Load();
            var blocked = BlockedModuleUpdates.GetBlocked();
            var online = new Dictionary<string, List<OnlineModule>>();

            foreach (InstalledModule installed in catalog.InstalledPackageGroups.Where(k => k.AutoUpdate))
            {
                if (blocked.Any(k => k.ModuleID == installed.ModuleID)) continue;
                IWebRepository repository = Repository(installed.RepositoryID);
                if (repository == null) continue;
                if (!online.ContainsKey(repository.RepositoryID ?? ""))
                    online[repository.RepositoryID ?? ""] = repository.GetModuleList();
                OnlineModule module = online[repository.RepositoryID ?? ""].FirstOrDefault(k => k.ModuleID == installed.ModuleID);
                if (module == null || module.Versions.Count == 0 || !(module.LatestVersionNumber > installed.Version)) continue;
                module.RepositoryID = repository.RepositoryID;
                list.AddRange(GetItemsToInstall(module));
            }

            IWebRepository shellRepository = _Override ?? ActiveModuleRepository.GetShellRepository(_Container);
            if (shellRepository != null)
            {
                var shells = new ShellCatalog();
                shells.Load();
                ShellRepositoryItem newest = shellRepository.GetShellList().OrderByDescending(k => k.ShellVersion).FirstOrDefault();
                if (shells.AutoUpdateShell && newest != null && newest.ShellVersion > shells.ActiveVersion)
                    list.Add(NewFile(DownloadItemType.Shell, "Desktop Shell", newest.FileName, "", newest.ShellVersion, newest.PublishDate, "", "", shellRepository.RepositoryID));
            }
            return list;
        }

        /// <summary>
        /// The repository an installed group came from, else the active one; the override wins.
        /// </summary>
        private IWebRepository Repository(string repositoryID)
        {
            if (_Override != null) return _Override;
            if (!string.IsNullOrWhiteSpace(repositoryID))
            {
                try { return ActiveModuleRepository.GetRepository(_Container, repositoryID); }
                catch (Exception) { }
            }
            return ActiveModuleRepository.GetCurrentRepository(_Container);
        }

        private static DownloadFile NewFile(DownloadItemType type, string name, string fileName, string subFolder, ModuleVersion version, DateTime? publishDate, string moduleID, string packageID, string repositoryID)
        {
            string id = Guid.NewGuid().ToString();
            return new DownloadFile
            {
                FileType = type,
                FileUniqueID = id,
                Name = name,
                FileName = fileName,
                SubFolder = subFolder,
                DownloadPath = Paths.DownloadPath + id + ".ZDX",
                Version = version,
                PublishDate = publishDate,
                ModuleID = moduleID,
                PackageID = packageID,
                ModuleRepositoryID = repositoryID ?? ""
            };
        }
    }
}
