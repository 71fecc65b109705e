/*
 * Removes disabled module versions, empty module folders, old shell packages and stale cleanup
 * logs from local storage, and keeps the module and shell catalogs in step with what was actually
 * deleted. RemoveOldItems loads the module catalog and picks disabled entries above a keep
 * threshold. It deletes each entry's folder through the recursive TryDeleteFolder, drops the
 * catalog and installed-package records only for folders that went away, then saves once.
 * CleanShells does the same for shell versions, ordered newest first. Every delete and failure
 * goes through Log, which appends to a per-day file and publishes ModuleCleanUpEvent so a
 * listening view can show progress.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.ModuleRepository;
using Module = PriraVik.Client.Infrastructure.Modules.Module;


using Unity;
using Microsoft.Practices.Prism.Events;

using PriraVik.Desktop.Purge.Events;

namespace PriraVik.Desktop.Purge.Services
{
    class ModuleCatalogCleaner : IModuleCatalogCleaner, INewInstallCleanUp
    {
        private IUnityContainer _Container;
        private IDispatcher _Dispatcher;
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// PackageGroupID that CleanModuleCatalogAndFolders purges with a keep count of one instead
        /// of two.
        /// </summary>
        private string pelvavioLocationProviderID = "99acfd9e-5ae9-408e-93e9-696dc88dc58c";

        /// <summary>
        /// Prefix of the daily log file name; CleanLogFolder also uses it to choose which files in
        /// the logging folder to age out.
        /// </summary>
        private string logFileName = "ToolboxModuleUninstallCleanup";

        /// <summary>
        /// The event aggregator is resolved here because every Log call publishes through it.
        /// </summary>
        public ModuleCatalogCleaner(IUnityContainer containter)
        {
            _Container = containter;

            _Dispatcher = _Container.Resolve<IDispatcher>();
            _EventAggregator = _Container.Resolve<IEventAggregator>();
        }

        public void CleanModuleCatalogAndFolders()
        {
            // The general pass runs first (keep two, all groups), then a stricter pass for one
            // package group. A keep count of one gives threshold zero, so any disabled module of
            // that group with InstalledCount above zero is removed.
            RemoveOldItems();
            RemoveOldItems(pelvavioLocationProviderID, 1);
        }

        public void RemoveUnlinkedModuleFolders()
        {

            // Each doubled backslash in the configured path is collapsed to a single one before
            // listing.
            string modulePath = Paths.ModulePath.Replace("\\\\", "\\");                        
            // Only direct children are checked. A child is deleted only when it has neither files
            // nor subfolders, so empty folders nested inside a non-empty one are left.
            string[] Directories = Directory.GetDirectories(modulePath);

            foreach (string strDirectory in Directories)
            {
                string[] subFolders = Directory.GetDirectories(strDirectory);
                string[] subFiles = Directory.GetFiles(strDirectory);

                if (subFiles.Count() == 0 && subFolders.Count() == 0)
                    TryDeleteFolder(strDirectory);
            }
        }

        public void RemoveOldItems()
        {


            // An empty module ID means no group filter, so every disabled module over the default
            // threshold qualifies.
            RemoveOldItems("", 2);
        }

        public void RemoveOldItems(string moduleID)
        {
            RemoveOldItems(moduleID, 2);
        }


        public void RemoveOldItems(string moduleID, int numberToKeep)
        {
            // A module qualifies when InstalledCount exceeds numberToKeep minus one, that is, when
            // it is at least numberToKeep. With 2, counts of 2 or more are removed; with 1, any
            // count of 1 or more.
            int keepCount = numberToKeep - 1;

            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();

            List<Module> unlinkedModules = catalog.Modules.Where(k => k.Enabled == false && k.InstalledCount > keepCount).ToList();
            if (unlinkedModules == null) unlinkedModules = new List<Module>();

            // With a module ID the list narrows to that PackageGroupID. If nothing matches, the
            // list is emptied and the method returns below without touching the catalog.
            if (!String.IsNullOrEmpty(moduleID))
            {
                if (unlinkedModules.Count(k => k.PackageGroupID == moduleID) > 0)
                {
                    unlinkedModules = unlinkedModules.Where(k => k.PackageGroupID == moduleID).ToList();
                }
                else
                {
                    unlinkedModules = new List<Module>();
                }
            }


            // Returning here skips log cleanup and the catalog save when nothing qualifies.
            if (unlinkedModules.Count < 1) return;
            CleanLogFolder();

            foreach (Module module in unlinkedModules)
            {
                Log("Cleaning up module `" + module.ModuleName + "` version `" + module.ModuleVersion.ToString() + "`");

                // Catalog records are removed only after the whole folder is gone, so a partly
                // deleted module stays listed.
                bool folderDeleted = TryDeleteFolder(module.Folder);

                if (folderDeleted == false)
                {
                    Log(" !! Can not remove module and installed package because files and folder can not be removed.");
                }
                else
                {

                    // Removing from catalog.Modules works inside this loop because the loop
                    // iterates the separate list built by ToList.
                    catalog.Modules.Remove(module);
                    if (catalog.InstalledPackages.Count(k => k.PackageID == module.PackageID) > 0)
                    {
                        // Every installed-package record sharing the module's PackageID is
                        // dropped; ToList takes a snapshot so the collection can be edited in the
                        // loop.
                        var installedPackage = catalog.InstalledPackages.Where(k => k.PackageID == module.PackageID).ToList();
                        if (installedPackage != null)
                        {
                            foreach (InstalledPackage removePack in installedPackage)
                            {
                                catalog.InstalledPackages.Remove(removePack);
                            }
                        }
                    }

                }
                
            }


            // One save covers every removal made in this pass.
            catalog.Save();        
        }

        private String LogFileName
        {
            get
            {
                // The name follows the local date, so each day's messages go to their own file,
                // with a yyyyMMdd suffix, under the logging path.
                string fileName = logFileName + DateTime.Now.ToString("yyyyMMdd") + ".txt";

                string filePath = Path.Combine(Paths.LoggingPath, fileName);
                return filePath;
            }
        }

        private void Log(string m)
        {
            if (String.IsNullOrEmpty(m)) return;

            // A failed write is ignored so logging never stops a cleanup, and the message is still
            // published to subscribers.
            try
            {
                using (StreamWriter sw = new StreamWriter(LogFileName, true))
                {
                    sw.WriteLine(m);
                }
            }
            catch (Exception) { }

            _EventAggregator.GetEvent<ModuleCleanUpEvent>().Publish(m);
        }

        public void CleanLogFolder()
        {
            try
            {
                // Deletes files whose full path contains the prefix and that were created more
                // than five days ago; any error ends the scan silently.
                foreach (string file in Directory.GetFiles(Paths.LoggingPath))
                {
                    if (file.Contains(logFileName))
                    {
                        FileInfo f = new FileInfo(file);
                        if (f.CreationTime < DateTime.Now.AddDays(-5))
                        {
                            TryDelete(file);
                        }
                    }

                }
            }
            catch (Exception) { }
        }

        public bool TryDelete(string file)
        {
            // Returns true when the file is absent or deleted, and false only when File.Delete
            // throws; both outcomes are logged.
            if (File.Exists(file))
            {
                try
                {

                    File.Delete(file);
                    Log("Deleted: " + file);
                }
                catch (Exception ex)
                {
                    Log("Failed to delete " + file + ":  " + ex.Message);
                    return false;
                }
            }

            return true;
        }

        public bool TryDeleteFolder(string folder)
        {
            // Works depth first: subfolders, then files, then the folder itself. The first child
            // that fails throws into the catch, which logs and returns false; children already
            // deleted stay gone. A missing folder counts as success.
            if (Directory.Exists(folder))
            {
                try
                {
                    bool result = true;

                    foreach (string d in Directory.GetDirectories(folder))
                    {
                        result = TryDeleteFolder(d);
                        if (!result) throw new Exception("Can not remove folder `" + folder + "` it is not empty.");
                    }

                    foreach (string file in Directory.GetFiles(folder))
                    {
                        result = TryDelete(file);
                        if (!result) throw new Exception("Can not remove folder `" + folder + "` it is not empty.");
                    }

                    if (result) Directory.Delete(folder);

                    Log("Deleted folder: " + folder);

                }
                catch (Exception ex)
                {
                    Log("Failed to folder " + folder + ":  " + ex.Message);
                    return false;
                }
            }

            return true;
        }

        public void CleanShells()
        {
            // By default the two newest shell versions are kept.
            CleanShells(2);
        }

        public void CleanShells(int toKeep)
        {

            ShellCatalog sc = new ShellCatalog();
            sc.Load();

            var actVer = sc.ActiveVersion;
            // Sorted newest first, so index toKeep and beyond are the older versions to drop.
            var shellVersions = sc.ShellVersions.OrderByDescending(k => k.ShellVersion).ToArray();

            // A keep count below one deletes every shell file, the active version included, and
            // empties the catalog list without the file-existence check used below.
            if (toKeep < 1)
            {
                foreach (ShellCatalogItem remove in shellVersions)
                {
                    Log("Cleaning up shell  version `" + remove.ShellVersion.ToString() + "`");
                    TryDelete(remove.ShellCompressedFile);
                }

                sc.ShellVersions = new List<ShellCatalogItem>();
                sc.Save();
                return;
            }

            // There is nothing to drop when the catalog holds no more than toKeep versions.
            if (sc.ShellVersions.Count() <= toKeep) return;

            for (int i = toKeep; i < shellVersions.Count(); i++)
            {
                ShellCatalogItem remove = shellVersions[i];
                // The active version is skipped even when old, compared as strings. With five
                // versions, toKeep 2 and the active one at index 3, indexes 2 and 4 are deleted.
                if (remove.ShellVersion.ToString() == Convert.ToString(actVer)) continue;

                Log("Cleaning up shell  version `" + remove.ShellVersion.ToString() + "`");
                TryDelete(remove.ShellCompressedFile);
            }

            // Entries are pruned by whether their file still exists, so failed deletes keep their
            // entry and files already missing before this run are pruned too. Iterating the
            // shellVersions array lets sc.ShellVersions be edited inside the loop.
            foreach (ShellCatalogItem item in shellVersions)
            {
                if (!File.Exists(item.ShellCompressedFile)) sc.ShellVersions.Remove(item);
            }

            sc.Save();
        
        }

    }
}
