/*
 * Deletes disabled module installations, old shell packages and empty module folders from disk,
 * and keeps the module and shell catalogs matched to what was removed. Each public operation loads
 * its own fresh catalog, changes it in memory and saves it at the end, so no catalog state is held
 * between calls. Deletions go through TryDeleteFolder and TryDelete, which report through Log. Log
 * appends each non-empty message to a daily file under the logging path and publishes it as a
 * ModuleCleanUpEvent. RemoveOldItems prunes this cleaner's log files older than five days before
 * it deletes anything.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PriraVik.Desktop.ModuleCatalogCleaner.Services
{
    class ModuleCatalogCleaner : IModuleCatalogCleaner, IModuleVersionChange, INewInstallCleanUp
    {
        #region Private Varaibles

        private Microsoft.Practices.Unity.IUnityContainer _Container;
        private IDispatcher _Dispatcher;
        private IEventAggregator _EventAggregator;

        #endregion Private Varaibles

        #region Constant

        /// <summary>
        /// Package group ID passed to RemoveOldItems by CleanModuleCatalogAndFolders with a keep
        /// count of one.
        /// </summary>
        string pelvavioLocationProviderID = "99acfd9e-5ae9-408e-93e9-696dc88dc58c";
        /// <summary>
        /// Prefix of the daily log file names. CleanLogFolder also uses it to pick out this
        /// cleaner's files in the logging folder.
        /// </summary>
        string _logFileName = "ToolboxModuleUninstallCleanup";

        #endregion Constant

       #region Ctor
        /// <summary>
        /// Services are resolved once from the container here. The event aggregator is what Log
        /// publishes through.
        /// </summary>
        public ModuleCatalogCleaner(Microsoft.Practices.Unity.IUnityContainer containter)
        {
            this._Container = containter;
            this._Dispatcher = this._Container.Resolve<IDispatcher>();
            this._EventAggregator = this._Container.Resolve<IEventAggregator>();
        }
        #endregion Ctor

        #region IModuleCatalogCleaner Members

        /// <summary>
        /// The first pass uses an empty ID and keep 2, so keepCount is 1; it removes disabled
        /// modules of any group whose InstalledCount is at least 2. The second pass uses keep 1, so
        /// keepCount is 0; it removes any disabled module of the pelvavio group with InstalledCount
        /// above 0.
        /// </summary>
        public void CleanModuleCatalogAndFolders()
        {
            RemoveOldItems();
            this.RemoveOldItems(this.pelvavioLocationProviderID,1);
        }

        public void RemoveUnlinkedModuleFolders()
        {
            // Doubled backslashes are collapsed before listing. Only the immediate child folders
            // of the module path are checked, and a child is deleted only when it holds neither
            // files nor subfolders.
            string modulesFolder = Paths.ModulePath.Replace("\\\\", "\\");

            string[] modules = Directory.GetDirectories(modulesFolder);

            foreach (string moduleFolder in modules)
            {
                var folders = Directory.GetDirectories(moduleFolder);
                var files   = Directory.GetFiles(moduleFolder);
                if (files.Count() == 0 && folders.Count() == 0)
                    TryDeleteFolder(moduleFolder);
            }
        }

        /// <summary>
        /// Loads the catalog fresh on every call; nothing is cached here.
        /// </summary>
        public List<Module> GetModuleList()
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            return catalog.Modules;
        }

        public List<InstalledModule> GetPackageGroups()
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();

            return catalog.InstalledPackageGroups;
        }

        public void ChangeVersion(InstalledModule m, ModuleVersion version)
        {
            // First removes every disabled module of this package group: keep 0 gives keepCount
            // -1, so any InstalledCount passes. The catalog is loaded after that call so it
            // reflects the removals that call saved.
            RemoveOldItems(m.ModuleID, 0);
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();

            var module = catalog.InstalledPackageGroups.FirstOrDefault(k => k.ID == m.ID);
            if (module != null)
                module.Version = version;

            // Every installed package tied to the module's ID takes the new version, not only the
            // first match.
            foreach (var package in catalog.InstalledPackages.Where(k => k.PackageID == m.ModuleID))
                package.Version = version;

            catalog.Save();
        }
        #endregion IModuleCatalogCleaner Members

        #region Private Methods

        public void RemoveOldItems()
        {
            RemoveOldItems("");
        }

        public void RemoveOldItems(string moduleID)
        {
            RemoveOldItems(moduleID, 2);
        }

        public void RemoveOldItems(string moduleID, int numberToKeep)
        {
            // Modules whose InstalledCount is above keepCount are removed. So numberToKeep 2
            // selects counts of 2 or more, and 0 selects all disabled modules.
            int keepCount = numberToKeep -1;
            
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();

            List<Module> modulesToRemove = catalog.Modules
                .Where(k=> !k.Enabled && k.InstalledCount > keepCount).ToList();
                
            if (modulesToRemove == null)
                modulesToRemove = new List<Module>();

            // filter to desired module
            if (string.IsNullOrEmpty(moduleID) == false)
            {
                // With a module ID, only entries of that package group stay. An ID that matches
                // none gives an empty list, not the unfiltered one.
                if (modulesToRemove.Count(k => k.PackageGroupID == moduleID) > 0)
                {
                    modulesToRemove = modulesToRemove.Where(k => k.PackageGroupID == moduleID).ToList();
                }
                else
                {
                    modulesToRemove = new List<Module>();
                }
            }

            // When there is nothing to remove, the log folder is not pruned and the catalog is not
            // saved.
            if (modulesToRemove.Count < 1)
                return;
            
            CleanLogFolder();

            // modulesToRemove is a separate list, so removing from catalog.Modules inside the loop
            // does not disturb the iteration.
            foreach (var module in modulesToRemove)
            {
                Log("Cleaning up module `" + module.ModuleName + "` version `" + (module.ModuleVersion).ToString() + "`");
                
                // Catalog entries are dropped only when the folder is fully gone. On failure the
                // module and its installed packages stay listed, so the catalog still points at
                // the files left on disk.
                bool success = TryDeleteFolder(module.Folder);
                if (success)
                 {
                     catalog.Modules.Remove(module);

                     // All installed packages sharing the module's PackageID are removed along
                     // with it.
                     if (catalog.InstalledPackages.Count(k => k.PackageID == module.PackageID) > 0)
                     {
                         var removeList = catalog.InstalledPackages.Where(k => k.PackageID == module.PackageID).ToList();
                         
                         if (removeList != null)
                         {
                             foreach (var r in removeList)
                             {
                                 catalog.InstalledPackages.Remove(r);
                             }
                         }
                     }
                 }
                else
                {
                    Log(" !! Can not remove module and installed package because files and folder can not be removed.");
                    continue;
                             
                }
            }

            // One save covers all successful removals. Failed modules leave their catalog entries
            // unchanged.
            catalog.Save();
        }

        private string LogFileName
        {
            get
            {
                // One file per day: the prefix, an eight-digit year-month-day stamp and .txt,
                // inside the logging path.
                string fileName = this._logFileName + System.DateTime.Now.ToString("yyyyMMdd") + ".txt";
                string path = Path.Combine(Paths.LoggingPath, fileName);
                return path;
            }
        }

        private void Log(string m)
        {
            if (string.IsNullOrEmpty(m)) return;

            try
            {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(this.LogFileName, true))
                {
                    sw.WriteLine(m);
                }
            }
            catch (Exception)
            { }

            // Publishing happens even when the file write failed, since write errors are swallowed
            // above.
            this._EventAggregator.GetEvent<Events.ModuleCleanUpEvent>().Publish(m);

        }

        public void CleanLogFolder()
        {
            try
            {
                foreach (var f in Directory.GetFiles(Paths.LoggingPath))
                {
                    if (f.Contains(this._logFileName))
                    {
                        FileInfo file = new FileInfo(f);

                        // Only files created more than five days ago are deleted. Any exception,
                        // such as a missing logging folder, silently ends the whole pass.
                        if (file.CreationTime < System.DateTime.Now.AddDays(-5))
                        {
                            TryDelete(f);
                        }
                    }
                }
            }
            catch (System.Exception) { }
            
        }


        /// <summary>
        /// Returns true when the file is absent or was deleted, and false only when File.Delete
        /// throws. Both outcomes are logged.
        /// </summary>
        public bool TryDelete(string file)
        {
                 if (File.Exists(file))
                 {
                     try
                     {
                         File.Delete(file);
                         Log("Deleted: " + file);
                     }
                     catch (Exception e)
                     {
                         Log("Failed to delete " + file + ":  " + e.Message);
                          return false;
                     }
                 }
            return true;
        }
        /// <summary>
        /// Works depth-first: subfolders, then files, then the folder itself. The first child that
        /// cannot be deleted throws, which stops the walk and returns false with earlier deletions
        /// already done. A missing folder counts as success.
        /// </summary>
        public bool TryDeleteFolder(string folder)
        {
            if (Directory.Exists(folder))
            {
                try
                {
                    bool success = true;
                    foreach (string subFolder in Directory.GetDirectories(folder))
                    {
                        success = TryDeleteFolder(subFolder);
                        if (success == false)
                            throw new Exception("Can not remove folder `" + folder + "` it is not empty.");
                    }

                    foreach (string file in Directory.GetFiles(folder))
                    {
                        success = TryDelete(file);
                        if (success == false)
                            throw new Exception("Can not remove folder `" + folder + "` it is not empty.");
                    }

                    if (success)
                        Directory.Delete(folder);
                    
                    Log("Deleted folder: " + folder);

                }
                catch (Exception e)
                {
                    Log("Failed to folder " + folder + ":  " + e.Message);
                    return false;
                }
            }
            return true;
        }
        #endregion Private Methods

        #region INewInstallCleanUp Members
        
        /// <summary>
        /// Keeps the two newest shell versions plus the active one.
        /// </summary>
        public void CleanShells()
        {
            CleanShells(2);
        }

        /// <summary>
        /// Past the newest toKeep versions, the active version is kept as well.
        /// </summary>
        public void CleanShells(int toKeep)
        {
            PriraVik.Client.Infrastructure.ModuleRepository.ShellCatalog catalog = new PriraVik.Client.Infrastructure.ModuleRepository.ShellCatalog();
            catalog.Load();

            PriraVik.Client.Infrastructure.ModuleVersion activeVersion = catalog.ActiveVersion;

            // Newest first, so index 0 is the highest version. It is an array copy, so removing
            // entries from catalog.ShellVersions below does not disturb the loops over it.
            var versionsToRemove = catalog.ShellVersions.OrderByDescending(k=> k.ShellVersion).ToArray();

            // remove all
            if (toKeep < 1)
            {
                // A toKeep below 1 deletes every shell file, the active one included. The catalog
                // is emptied whether or not each delete succeeded.
                foreach (var item in versionsToRemove)
                {
                    Log("Cleaning up shell  version `" + (item.ShellVersion).ToString() + "`");
                    TryDelete(item.ShellCompressedFile);
                    
                }
                catalog.ShellVersions = new List<PriraVik.Client.Infrastructure.ModuleRepository.ShellCatalogItem>();
                catalog.Save();
            }
            else
            {
                // With no more versions than toKeep, nothing is deleted and the catalog is not
                // saved.
                if (catalog.ShellVersions.Count() > toKeep) 
                {
                    // the newest toKeep versions are skipped
                    for (int i = toKeep; i < versionsToRemove.Count(); i++)
                    {
                        var item = versionsToRemove[i];
                        // Versions are compared by their string form. Example: five versions,
                        // toKeep 2, active at index 3, so only indexes 2 and 4 are deleted,
                        // leaving three.
                        if (Convert.ToString(item.ShellVersion) == Convert.ToString(activeVersion)) continue;
                        Log("Cleaning up shell  version `" + (item.ShellVersion).ToString() + "`");
                        TryDelete(item.ShellCompressedFile);
                    }

                    // Entries are dropped according to whether their file still exists. Failed
                    // deletes stay listed, and any entry whose file is already missing is removed,
                    // even among the newest.
                    foreach (var item in versionsToRemove)
                    {
                        if (!File.Exists(item.ShellCompressedFile))
                            catalog.ShellVersions.Remove(item);
                    }

                    catalog.Save();
                }
            }
        }
        #endregion INewInstallCleanUp Members
    }
}
