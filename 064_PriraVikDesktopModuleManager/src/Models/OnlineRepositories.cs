/*
 * Builds the list of module repositories the client is configured to use by pairing each
 * repository entry from the client-level catalog settings with the registered IWebRepository whose
 * concrete type name equals the entry's provider name. Each pair becomes a RepositoryModules
 * object. Entries repeating an earlier path and name are dropped, the client's current repository
 * is moved to the front and marked default, and every entry receives the final list count.
 * RepositoryModules.Load reads DefaultRepository and TotalRepositoryCount, so both are set here
 * before any load runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Modules;
using System.Windows;

namespace PriraVik.Desktop.ModuleManager.Models
{
        public static class OnlineRepositories
        {
            public static List<RepositoryModules> Get(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, bool coreFeatureList)
            {
                List<RepositoryModules> list = new List<RepositoryModules>();


                // connect to all the repositories that are in the client settings file.
                ModuleCatalogSettings settings = new ModuleCatalogSettings(null, container);
                settings.Load(PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.Clients);

                foreach (ModuleRepositorySettingItem item in settings.Repositories)
                {
                    // Every registered provider is checked against every setting item, so an entry
                    // whose provider name matches no registered type produces no repository at
                    // all.
                    foreach (var provider in container.ResolveAll<IWebRepository>())
                    {
                        if (item.ProviderName == provider.GetType().FullName)
                        {
                            IWebRepository service = (IWebRepository)provider;
                            service.SetRepositorySettings(item);
                            RepositoryModules repo = new RepositoryModules(eventAggregator, container, logger, item, service, coreFeatureList);

                            repo.OnlineLastLoadDate = service.LastUpdate;
                            // do not add repositories that have the same ID
                            if (list.Count(k => k.RepositoryPath == repo.RepositoryPath && k.Name == repo.Name) < 1)
                            { list.Add(repo); }
                        }
                    }
                }

                // move any repository that is marked as the client's default to the top of the list.
                string dftPath = ActiveModuleRepository.CurrentModuleRepositoryPath(container);
                // Example: with list [A at path p1, B at path p2] and current path p2, A is first
                // and differs from p2, and B exists, so B is removed and reinserted at index 0. If
                // the current path matches no entry, the loaded order stays as it is.
                if (list.Count > 0 && list[0].RepositoryPath != dftPath && list.Count(k => k.RepositoryPath == dftPath) > 0)
                {
                    RepositoryModules first = list.FirstOrDefault(k => k.RepositoryPath == dftPath);
                    list.Remove(first);
                    list.Insert(0, first);
                }

                // the first value is always set as the default
                if (list.Count > 0) { list[0].DefaultRepository = true; }

                // set the total number of repositories
                foreach (RepositoryModules repo in list)
                {
                    // Load uses this count: with fewer than two repositories, every installed
                    // module is shown as installed whichever repository recorded it.
                    repo.TotalRepositoryCount = list.Count;
                }

                // return the list
                return list;
            }
        }

       
    }
