/*
 * Pairs repository entries from the global module catalog settings with IWebRepository instances
 * resolved from the Unity container. Each method builds its own ModuleCatalogSettings and loads it
 * at the global level before reading, so no state is kept between calls and every call sees the
 * settings as stored at that moment. An instance matches when the full name of its runtime type
 * equals the provider name held in settings. The matched instance is given the chosen entry
 * through SetRepositorySettings before it is returned. The path methods only read ModulePath from
 * an entry and resolve no repository.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Settings;
using Unity;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public static class ActiveModuleRepository
    {
        /// <summary>
        /// Matches on ProviderFullAssemblyName but applies DefaultRepository as the settings; the
        /// first matching instance wins, and null comes back when no resolved type matches.
        /// </summary>
        public static IWebRepository GetCurrentRepository(IUnityContainer _Container)
        {
            //retrieve the default repsoitory settings
            ModuleCatalogSettings s = new ModuleCatalogSettings(null,_Container);
            s.Load(SettingsImplementationLevel.Global);

            IEnumerable<object> all = _Container.ResolveAll(typeof(IWebRepository));
            foreach (object o in all)
            {
                if (s.ProviderFullAssemblyName == o.GetType().FullName)
                {
                    IWebRepository r = (IWebRepository)o;
                    r.SetRepositorySettings(s.DefaultRepository);
                    return r;
                }
            }
            return null;
        }

        /// <summary>
        /// Every resolved instance of an entry's provider type is configured and added, so an entry
        /// with no matching type adds nothing and the result can be empty; ResolveAll is repeated
        /// for each entry.
        /// </summary>
        public static List<IWebRepository> GetRepositories(IUnityContainer _Container)
        {
            List<IWebRepository> lst = new List<IWebRepository>();

            //retrieve the default repsoitory settings
            ModuleCatalogSettings s = new ModuleCatalogSettings(null,_Container);
            s.Load(SettingsImplementationLevel.Global);

            foreach (ModuleRepositorySettingItem i in s.Repositories)
            {
                IEnumerable<object> all = _Container.ResolveAll(typeof(IWebRepository));
                foreach (object o in all)
                {
                    if (i.ProviderName == o.GetType().FullName)
                    {
                        IWebRepository r = (IWebRepository)o;
                        r.SetRepositorySettings(i);
                        
                        lst.Add(r);
                    }
                }
            }
            return lst;
        }

        public static IWebRepository GetRepository(IUnityContainer _Container, string ID)
        {
            IWebRepository repo = null;

            //retrieve the default repsoitory settings
            ModuleCatalogSettings s = new ModuleCatalogSettings(null, _Container);
            s.Load(SettingsImplementationLevel.Global);

            // A null ID is treated as empty and surrounding spaces are ignored, so " abc " looks
            // up the entry whose UniqueID is "abc"; the error message still shows the ID as it was
            // passed.
            if (ID == null) ID = "";
            string uniqueID = ID.Trim();

            IEnumerable<object> all = _Container.ResolveAll(typeof(IWebRepository));
            if (s.Repositories.Count((ModuleRepositorySettingItem k) => k.UniqueID == uniqueID) < 1)
                throw new Exception("A repository can not be found with the unique id `" + ID + "`");
            ModuleRepositorySettingItem repSel = s.Repositories.FirstOrDefault((ModuleRepositorySettingItem k) => k.UniqueID == uniqueID);

            foreach (object o in all)
            {
                if (repSel.ProviderName == o.GetType().FullName)
                {
                    repo = (IWebRepository)o;
                    repo.SetRepositorySettings(repSel);
                    return repo;
                }
            }

            // Unlike GetCurrentRepository this never returns null: an unknown ID and a provider
            // type absent from the container both end in an exception.
            throw new Exception("Unable to find IWebRepository type `" + repSel.ProviderName + "` verify the module is loaded into the container.");
        }

        public static IWebRepository GetShellRepository(IUnityContainer _Container)
        {
            //retrieve the default repsoitory settings
            ModuleCatalogSettings s = new ModuleCatalogSettings(null, _Container);
            s.Load(SettingsImplementationLevel.Global);

            IEnumerable<object> all = _Container.ResolveAll(typeof(IWebRepository));
            foreach (object o in all)
            {
                // Same search as GetCurrentRepository, but both the match and the applied settings
                // come from DefaultShellRepository; null when no instance matches.
                if (s.DefaultShellRepository.ProviderName == o.GetType().FullName)
                {
                    IWebRepository r = (IWebRepository)o;
                    r.SetRepositorySettings(s.DefaultShellRepository);
                    return r;
                }
            }
            return null;
        }
        
        public static string CurrentModuleRepositoryPath(IUnityContainer _Container)
        {
            //retrieve the default repsoitory settings
            ModuleCatalogSettings s = new ModuleCatalogSettings(null,_Container);
            s.Load(SettingsImplementationLevel.Global);
            // Returns the default entry's ModulePath as stored, with no container lookup.
            ModuleRepositorySettingItem cm = s.DefaultRepository;
            return cm.ModulePath;
        }

        /// <summary>
        /// Returns the repository path for the shell
        /// </summary>
        public static string CurrentShellRepositoryPath(IUnityContainer _Container)
        {
            //retrieve the default repsoitory settings
            ModuleCatalogSettings s = new ModuleCatalogSettings(null, _Container);
            s.Load(SettingsImplementationLevel.Global);
            ModuleRepositorySettingItem cm = s.DefaultShellRepository;
            return cm.ModulePath;
        }

        public static string ModuleRepositoryPath(IUnityContainer _Container, String ID)
        {
            //retrieve the default repsoitory settings
            ModuleCatalogSettings s = new ModuleCatalogSettings(null, _Container);
            s.Load(SettingsImplementationLevel.Global);


            // ID is trimmed here without a null check, so a null ID throws before the lookup; an
            // unmatched ID throws the same message as GetRepository.
            string uniqueID = ID.Trim();
            if (s.Repositories.Count((ModuleRepositorySettingItem k) => k.UniqueID == uniqueID) < 1) throw new Exception("A repository can not be found with the unique id `" + ID + "`");
            ModuleRepositorySettingItem cm = s.Repositories.FirstOrDefault((ModuleRepositorySettingItem k) => k.UniqueID == uniqueID);
            return cm.ModulePath;
        }

    }
}
