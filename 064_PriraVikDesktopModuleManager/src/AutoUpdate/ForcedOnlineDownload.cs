/*
 * Checks a named module against one of four fixed online repositories and, when the repository
 * offers a newer version than the one installed, opens the update popup for just that module.
 * DownloadModuleUpdate drives the flow: it reads the online version with
 * CheckOnlinePackageVersion, then the installed version from a freshly loaded ModuleCatalog. It
 * calls DownloadFromRepository only when the online version is greater. Both online paths build
 * their repository with GetRepo, which turns a RepoLocation into an ad hoc HTTPRepository with its
 * own ID and base address. The popup is resolved from the container and handed over through the
 * OpenPopupWindow event.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PriraVik.Desktop.ModuleManager.AutoUpdate
{
    public class ForcedOnlineDownload : IDownloadSpecificPackage
    {
        public ForcedOnlineDownload(IUnityContainer container)
        {
            _Container = container;
            this._EventAggregator = _Container.Resolve<IEventAggregator>();
        }

        /// <summary>
        /// Resolved from the container in the constructor, so the container must already have an
        /// IEventAggregator registered.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;

        private string betaID = "toolbox_beta_repo";
        private string prodID = "toolbox_prod_repo";

        private string betaIDHTTPS = "toolbox_beta_repo_https";
        private string prodIDHTTPS = "toolbox_prod_repo_https";

        /// <summary>
        /// Maps each of the four RepoLocation values to its repository ID, for example
        /// BetaRepositoryHTTPS to "toolbox_beta_repo_https"; any other value throws.
        /// </summary>
        private string RepoID(RepoLocation location)
        {
            if (location == RepoLocation.BetaRepository)
            {
                return betaID;
            }
            else if (location == RepoLocation.ProductionRepository)
            {
                return prodID;
            }

            else if (location == RepoLocation.BetaRepositoryHTTPS)
            {
                return betaIDHTTPS;
            }
            else if (location == RepoLocation.ProductionRepositoryHTTPS)
            {
                return prodIDHTTPS;
            }

            throw new Exception("RepoLocation enum is not fully mapped.");
        }

        /// <summary>
        /// GetRepo uses this same string as both Description and UniqueID.
        /// </summary>
        private IWebRepository GetRepo(RepoLocation location)
        {
            // Builds settings in memory rather than reading them from the user's repository list,
            // so these repositories work whether or not the user has configured them.
            ModuleRepositorySettingItem item = new ModuleRepositorySettingItem()
            {
                Description = RepoID(location),
                UniqueID = RepoID(location),
                ModulePath = ModuleURL(location),
                ProviderName = typeof(HTTPRepository).Name
            };

            HTTPRepository webrepo = _Container.Resolve<HTTPRepository>();
            webrepo.SetRepositorySettings(item);
            return webrepo;
        }

        /// <summary>
        /// Matches the module ID case-insensitively by upper-casing both sides; if nothing matches,
        /// the method returns without showing anything.
        /// </summary>
        public void DownloadFromRepository(string moduleID, RepoLocation location)
        {
            IDownloadUpdates downloadmanager = _Container.Resolve<IDownloadUpdates>();
            IModulesAndShellsToUpdate updatehandler = _Container.Resolve<IModulesAndShellsToUpdate>();

            IWebRepository webrepo = GetRepo(location);
            
            List<OnlineModule> modulelist = webrepo.GetModuleList();
            if (modulelist.Where(k => k.ModuleID.ToUpper() == moduleID.ToUpper()).Count() > 0 == true)
            {
                OnlineModule moduletoop = modulelist.Where(k => k.ModuleID.ToUpper() == moduleID.ToUpper()).FirstOrDefault();
                ShellModuleUpdatePopupViewModel d = _Container.Resolve<ShellModuleUpdatePopupViewModel>();
                // Stamps the module with the ad hoc repository's ID so the popup can link the
                // download to its source.
                moduletoop.RepositoryID = webrepo.RepositoryID;
                d.MultipleItemsToDownload = new List<OnlineModule>() { moduletoop };
                // The popup is given the temporary repository because it is not in the user's
                // configured list.
                d.SetTempRepositories(new List<IWebRepository>() { webrepo });
                _EventAggregator .GetEvent<OpenPopupWindow>().Publish(d);
            }
        }

        /// <summary>
        /// Reloads the catalog on every call and returns the version of the first installed group
        /// whose ID matches case-insensitively; returns null when none match or when loading
        /// throws.
        /// </summary>
        public ModuleVersion CheckInstalledPackageVersion(string moduleID)
        {
            try
            {
                ModuleCatalog c = new ModuleCatalog();
                c.Load();
                if (c.InstalledPackageGroups.Where(k1 => k1.ModuleID.ToUpper() == moduleID.ToUpper()).Count() > 0)
                {
                    return c.InstalledPackageGroups.Where(k1 => k1.ModuleID.ToUpper() == moduleID.ToUpper()).First().Version;
                }                
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Each location has one base address, with a plain and an HTTPS form for both beta and
        /// production; unmapped values throw, as in RepoID.
        /// </summary>
        private string ModuleURL(RepoLocation location)
        {
            if (location == RepoLocation.BetaRepository)  //betatest
            {
                return "http://wwwtest.modulerepo.example/Toolbox/";
            }
            else if (location == RepoLocation.ProductionRepository)
            {
                return "http://www.modulerepo.example/Toolbox/";
            }

            else if (location == RepoLocation.BetaRepositoryHTTPS)  //betatest
            {
                return "https://wwwtest.modulerepo.example/Toolbox/";
            }
            else if (location == RepoLocation.ProductionRepositoryHTTPS)
            {
                return "https://www.modulerepo.example/Toolbox/";
            }
            throw new Exception("RepoLocation enum is not fully mapped.");
        }

        /// <summary>
        /// Removes subfolders of the online catalog folder created more than 20 minutes ago; for
        /// example, at 10:25 the cutoff is 10:05, so a folder created at 10:00 is deleted. Each
        /// folder has its own try, so one locked folder does not stop the rest.
        /// </summary>
        private void CleanOnlineCatalogFolder()
        {
            foreach (string d in Directory.GetDirectories(Client.Infrastructure.Paths.OnlineCatalogPath))
            {
                try
                {
                    if (Directory.GetCreationTime(d) < DateTime.Now.AddMinutes(-20))
                    {
                        Directory.Delete(d, true);
                    }
                }
                catch (Exception e)
                {
                    string m = e.Message;
                }
            }
        }

        /// <summary>
        /// Clears stale catalog folders first, then returns the latest version of the first
        /// case-insensitive match; when the module is not listed, it returns a default
        /// ModuleVersion.
        /// </summary>
        public ModuleVersion CheckOnlinePackageVersion(string moduleID, RepoLocation location)
        {
            CleanOnlineCatalogFolder();
            IWebRepository webrepo = GetRepo(location);
            List<OnlineModule> modulelist = webrepo.GetModuleList();
            if (modulelist.Where(k => k.ModuleID.ToUpper() == moduleID.ToUpper()).Count() > 0 == true)
            {
                OnlineModule moduletoop = modulelist.Where(k => k.ModuleID.ToUpper() == moduleID.ToUpper()).FirstOrDefault();
                return moduletoop.LatestVersionNumber;
            }
            return new ModuleVersion();
        }

        /// <summary>
        /// DownloadFromRepository fetches the module list again, so one update makes two list
        /// requests.
        /// </summary>
        public void DownloadModuleUpdate(string moduleID, RepoLocation location)
        {
            ModuleVersion webversion = CheckOnlinePackageVersion(moduleID, location);
            ModuleVersion installedversion = CheckInstalledPackageVersion(moduleID);

            if (webversion > installedversion)
            {
                DownloadFromRepository(moduleID, location);
            }
        }
    }
}
