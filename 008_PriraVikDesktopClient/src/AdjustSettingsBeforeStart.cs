/*
 * Adjusts the client's settings files before startup: it deletes settings files whose last write
 * time is before a fixed cutoff, and makes sure the online module catalog lists a repository.
 * CheckOnlineRepository is the main path. A beta marker file either switches the catalog to a
 * single beta repository, or is removed when the catalog is reset. Stale catalog files are then
 * removed and an opt-out marker is checked. Finally the catalog settings are loaded, and the
 * production repository is added at the front when no repository path contains its URL. Files in
 * Paths.SettingsPath act as flags, and most file and settings errors are swallowed so that startup
 * goes on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;


namespace PriraVik.Desktop.Client
{
    public static class AdjustSettingsBeforeStart
    {
        /// <summary>
        /// True only when the marker file exists in the settings folder; any exception from
        /// building the path or checking the file reads as false, so repository checks go ahead.
        /// </summary>
        static bool DoNotCheckRepositoriesFlag
        {
            get
            {
                try
                {
                    string settingsFile = PriraVik.Client.Infrastructure.Paths.SettingsPath + "DoNotUpdateRepositories.cfg";
                    if (File.Exists(settingsFile))
                        return true;
                }
                catch (Exception){ }
                return false;
            }
        }


        static string OnlineCatalogSettingsFile
        {
            get
            {
                const string strConfigFile = "Settings_OnlineCatalogProvider.XML";
                string configFile = PriraVik.Client.Infrastructure.Paths.SettingsPath + strConfigFile;
                return configFile;
            }
        }

        static string CICAutoLoginSettingFile
        {
            get
            {
                string strFile = "Settings_FDXStatus.XML";
                string file = PriraVik.Client.Infrastructure.Paths.SettingsPath + strFile;
                return file;
            }
        }

        /// <summary>
        /// Deletes the file only when its last write time is before the cutoff; a newer file or a
        /// missing file is left alone, and delete errors are swallowed by TryDeleteFile.
        /// </summary>
        public static void RemoveCICAutoLoginEncryption()
        {
            if (File.Exists(CICAutoLoginSettingFile))
            {
                DateTime lastModified = File.GetLastWriteTime(CICAutoLoginSettingFile);
                if (lastModified < new DateTime(2018, 1, 16))
                    TryDeleteFile(CICAutoLoginSettingFile);
            }
        }

        /// <summary>
        /// Forcing the update is left to UpdateTimeStatus.ForceUpdateWithDialog; this only creates
        /// the object and calls it.
        /// </summary>
        public static void WriteForcedAutoUpdateFlags()
        {
            UpdateTimeStatus fUpdate = new UpdateTimeStatus();
            fUpdate.ForceUpdateWithDialog();
        }

        /// <summary>
        /// Lets an old beta marker be migrated back to the normal catalog in CheckOnlineRepository;
        /// only the file's existence matters.
        /// </summary>
        public static bool CanTestMigrationFlag
        {
            get
            {
                string testfile = "TestPELVAVIOProdMove.txt";
                testfile = System.IO.Path.Combine(PriraVik.Client.Infrastructure.Paths.SettingsPath, testfile);
                if (File.Exists(testfile))
                    return true;
                return false;
            }
        }

        
        /// <summary>
        /// Called with a container that can resolve IEventAggregator and IPackageInstall, since the
        /// repository writers resolve them; every exception is caught at the bottom, so a failure
        /// only stops the remaining checks.
        /// </summary>
        public static void CheckOnlineRepository(IUnityContainer container)
        {
            try
            {
                if (File.Exists(Paths.BetaToolboxOnly))
                {
                    DateTime lastModified = File.GetLastWriteTime(Paths.BetaToolboxOnly);
                    DateTime cutOffDate = new DateTime(2021, 4, 1);
                    // A marker written on or before the cutoff, together with the test file, is
                    // deleted and the catalog reset, and control falls through to the checks
                    // below; otherwise the catalog becomes the beta-only list and the method
                    // returns, so the production repository is never added.
                    if (lastModified <= cutOffDate && CanTestMigrationFlag )
                    {
                        File.Delete(Paths.BetaToolboxOnly);
                        WriteNewOnlineRepository(container);
                        WriteForcedAutoUpdateFlags();
                    }
                    else
                    {
                        WriteNewOnlineBetaRepository(container);
                        WriteForcedAutoUpdateFlags();
                        return;
                    }
                }
                
                // A catalog file older than this cutoff is deleted, which sends control into the
                // else branch below where a new one is written.
                if (File.Exists(OnlineCatalogSettingsFile))
                {
                    DateTime lastModified = File.GetLastWriteTime(OnlineCatalogSettingsFile);
                    if (lastModified < new DateTime(2018, 8, 7))
                        TryDeleteFile(OnlineCatalogSettingsFile);
                }
                
                // The opt-out marker is tested after the stale-file cleanup, so old files are
                // removed even when repositories are not checked.
                if (DoNotCheckRepositoriesFlag)
                    return;

                // the settings file exists, but is for the wrong site.
                if (File.Exists(OnlineCatalogSettingsFile))
                {
                    bool PromotionSiteFound = false;
                    ModuleCatalogSettings settings = new ModuleCatalogSettings(null,container);
                    // When Load throws, the file is deleted and rewritten, but the loop below
                    // still reads Repositories from this same settings object.
                    try
                    {
                        settings.Load();
                    }
                    catch (Exception)
                    {
                        try
                        {
                            if (File.Exists(OnlineCatalogSettingsFile))
                            {
                                TryDeleteFile(OnlineCatalogSettingsFile);
                                WriteNewOnlineRepository(container);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    foreach (ModuleRepositorySettingItem item in settings.Repositories)
                    {
                        // Both sides are upper-cased, so the match ignores case; any repository
                        // whose path contains the production URL counts as found.
                        if(item.ModulePath.ToUpper().Contains("https://www.toolbox.example/Toolbox/".ToUpper()))
                            PromotionSiteFound =  true;
                    }
                    if ( ! PromotionSiteFound )
                    {
                        AddProductionRepository(container);
                    }
                }
                else
                {
                    WriteNewOnlineRepository(container);
                }
            }
            catch (Exception ex)
            {
                string message = "";
                message = ex.Message;
            }
        }

        static string DoNotMigrateRepositories
        {
            get
            {
                return PriraVik.Client.Infrastructure.Paths.SettingsPath + @"\DoNotMigrateRepositories.cfg";
            }
        }

        /// <summary>
        /// The marker is always deleted first, then recreated with the current time as content when
        /// enabled is true; only its existence is read, by AddProductionRepository, where it blocks
        /// the insert.
        /// </summary>
        public static void DisableMigrationFlag(bool enabled)
        {
            TryDelete(DoNotMigrateRepositories);
            if (enabled)
            {
                File.WriteAllText(DoNotMigrateRepositories, DateTime.Now.ToString());
            }

        }

        /// <summary>
        /// Same as TryDeleteFile but without a result; used only for the migration marker.
        /// </summary>
        static void TryDelete(string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            catch (Exception ){  }
        }



        /// <summary>
        /// Returns early when either marker file exists. Load and Save exceptions are not caught
        /// here and reach the catch in CheckOnlineRepository.
        /// </summary>
        static void AddProductionRepository(IUnityContainer container)
        {
            if (DoNotCheckRepositoriesFlag)
                return;
            try
            {
                if (File.Exists(DoNotMigrateRepositories))
                {
                    return;
                }
            }
            catch (Exception ){  }


            IEventAggregator eventAggregator = container.Resolve<IEventAggregator>();


            Type moduleRepositoryType = typeof(HTTPRepository);
            ModuleCatalogSettings settings = new ModuleCatalogSettings(null, container);
            settings.Load();
            ModuleRepositorySettingItem myItem = new ModuleRepositorySettingItem(eventAggregator, container, moduleRepositoryType);
            myItem.ModulePath = "https://www.toolbox.example/Toolbox/";
            myItem.Description = "Production";

            List<ModuleRepositorySettingItem> items = settings.Repositories;
            // Insert at index 0 puts production first and keeps the existing repositories after it
            // in their old order.
            items.Insert(0, myItem.GetItem());
            settings.Repositories = items;
            // The new item's UniqueID becomes both the default provider key and the default shell
            // provider key, so both point at production.
            settings.DefaultProviderKey = myItem.UniqueID;
            settings.DefaultShellProviderKey = myItem.UniqueID;

            settings.Save();
            // Repository IDs are reset only after Save has written the new list.
            IPackageInstall PackageInstallservice = container.Resolve<IPackageInstall>();
            PackageInstallservice.ResetRepositoriyIDs();
        }
        
        /// <summary>
        /// The catalog file is removed before Load, so whatever Load produces without a file is
        /// what gets saved at machine level under this machine's name.
        /// </summary>
        static void WriteNewOnlineRepository(IUnityContainer container)
        {
            try
            {
                TryDeleteFile(OnlineCatalogSettingsFile);

                ModuleCatalogSettings settings = new ModuleCatalogSettings(null, container);
                settings.Load();
                settings.Save(SettingsImplementationLevel.SaveToMachine, Environment.MachineName);
            }
            catch (Exception ){ }
        }


        /// <summary>
        /// Replaces every repository with one beta HTTP entry and makes it the default for both
        /// keys; prompting and installing updates are both switched back on (the two flags set to
        /// false) before the machine-level save.
        /// </summary>
        static void WriteNewOnlineBetaRepository(IUnityContainer container)
        {
            try
            {
                IEventAggregator eventAggregator = container.Resolve<IEventAggregator>();
                TryDeleteFile(OnlineCatalogSettingsFile);
                ModuleRepositorySettingItem myItem = new ModuleRepositorySettingItem(eventAggregator, container, typeof(HTTPRepository));
                myItem.ModulePath = "https://test.toolbox.example/Toolbox/";
                myItem.Description = "Forced BETA UPDATE";
                ModuleCatalogSettings settings = new ModuleCatalogSettings(null, container);
                settings.Load();
                settings.UpdateWithoutPrompt = false;
                settings.DoNotInstallUpdates = false;
                settings.DefaultProviderKey = myItem.UniqueID;
                settings.DefaultShellProviderKey = myItem.UniqueID;
                var myRepositories = new List<ModuleRepositorySettingItem>();
                myRepositories.Add(myItem.GetItem());
                settings.Repositories = myRepositories;
                settings.Save(SettingsImplementationLevel.SaveToMachine, Environment.MachineName);
            }
            catch (Exception ) { }
        }

        /// <summary>
        /// Same steps as the beta writer, but the single entry points at the production URL.
        /// </summary>
        static void WriteNewOnlineProdRepository(IUnityContainer container)
        {
            try
            {
                IEventAggregator eventAggregator = container.Resolve<IEventAggregator>();
                TryDeleteFile(OnlineCatalogSettingsFile);
                ModuleRepositorySettingItem myItem = new ModuleRepositorySettingItem(eventAggregator, container, typeof(HTTPRepository));
                myItem.ModulePath = "https://www.toolbox.example/Toolbox/";
                myItem.Description = "Toolbox Production";
                ModuleCatalogSettings settings = new ModuleCatalogSettings(null, container);
                settings.Load();
                settings.UpdateWithoutPrompt = false;
                settings.DoNotInstallUpdates = false;
                settings.DefaultProviderKey = myItem.UniqueID;
                settings.DefaultShellProviderKey = myItem.UniqueID;
                var myRepositories = new List<ModuleRepositorySettingItem>();
                myRepositories.Add(myItem.GetItem());
                settings.Repositories = myRepositories;
                settings.Save(SettingsImplementationLevel.SaveToMachine, Environment.MachineName);
            }
            catch (Exception ) { }
        }

        /// <summary>
        /// Returns true when the file was absent or was deleted, and false only when an exception
        /// was thrown.
        /// </summary>
        static bool TryDeleteFile(string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                return true;
            }
            catch (Exception ) { }
            return false;
        }

        /// <summary>
        /// Deletes every file in the folder and, by recursion, in its subfolders, stopping at the
        /// first failure; the directories themselves stay. A missing folder returns true.
        /// </summary>
        static bool TryDeleteFolder(string folder)
        {
            try
            {
                if (Directory.Exists(folder))
                {
                    foreach (string f in Directory.GetFiles(folder))
                    {
                        if (!TryDeleteFile(f))
                            return false;
                    }

                    foreach (string d in Directory.GetDirectories(folder))
                    {
                        if (!TryDeleteFolder(d))
                            return false;
                    }
                }
                return true;
            }
            catch (Exception ) { }
            return false;
        }
    }
}
