/*
 * Installs zip packages into the client's shell, module and core-library folders, and keeps XML
 * catalogs of what is installed. A shell install copies the archive into the shell folder under a
 * versioned name and extracts it into a fresh ShellToInstall_ folder. It then records that folder
 * in a status file, registers the version in the shell catalog and prunes old versions. A module
 * install extracts each archive, builds Module entries from its settingFile.XML or package.config,
 * and applies every change to one loaded ModuleCatalog, which is saved at the end. Public one-step
 * methods load and save their own catalog around private overloads that take a shared catalog.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Modules;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Prism = Microsoft.Practices.Prism.Modularity;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// The class keeps no catalog between calls: each public entry point loads the catalogs from
    /// disk and saves them before it returns.
    /// </summary>
    [Obsolete]
    public class PackageFileInstall : IPackageInstall
    {
        /// <summary>
        /// Name prefix for the throwaway folders under Paths.ModulePath, where
        /// InstallCompressedFile first extracts an archive to look inside it.
        /// </summary>
        public const string TempModulePath = "GarbageTempModule_";

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        /// <summary>
        /// May be null; Log checks for that before each write, so an instance built without a
        /// logger just drops those messages.
        /// </summary>
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Stores the injected services without validating them; a null logger is tolerated, as Log
        /// shows.
        /// </summary>
        public PackageFileInstall(
            IEventAggregator eventAggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry
        )
        {
            _EventAggregator = eventAggregator;
            _Logger = logger;
            _Container = container;
            _SecurityRegistry = securityRegistry;

        }

        #region InstallShell

        /// <summary>
        /// Needs exactly one existing archive. Input problems come back as an InstallStatus with
        /// Error set. Copy and extraction failures throw instead: the second extraction attempt has
        /// no catch.
        /// </summary>
        public InstallStatus InstallShell(InstallCompressedFiles files)
        {
            InstallStatus s = new InstallStatus();
            this.Log("Shell install starting");
            // The list must hold exactly one path; a null list or two paths gives the same error
            // message.
            if (files == null || files.Files == null || files.Files.Count != 1)
            {
                s.Error = true;
                s.Message = "Only one compressed package file may be specified for shell installation";
                return s;
            }

            if (!File.Exists(files.Files[0]))
            {
                s.Error = true;
                s.Message = "The compressed package file is missing.";
                return s;
            }
            // This date is used only in the copied archive's file name; the catalog item below
            // picks its publish date on its own.
            var publishDate = DateTime.Now;
            if (files.PublishDate.HasValue)
            {
                publishDate = files.PublishDate.Value;
            }

            // Collapses doubled backslashes and restores a leading UNC prefix. For example,
            // \\server\share\\a.zip first becomes \server\share\a.zip, then gets one backslash
            // back in front to become \\server\share\a.zip.
            files.Files[0] = (files.Files[0].StartsWith("\\\\") ? "\\" : "") + files.Files[0].Replace("\\\\", "\\");

            // Builds a name such as v<version>-<yyyyMMdd>_<mmss>.ZIP. The time part holds minutes
            // and seconds but no hour.
            string fileName = "v" + files.Version + "-" + publishDate.ToString("yyyyMMdd_mmss") + ".ZIP";

            var newFile = Paths.ShellPath + fileName;
            // File.Copy below does not overwrite, so an archive already stored under the same name
            // is removed first.
            if (File.Exists(newFile))
            {
                File.Delete(newFile);
            }

            File.Copy(files.Files[0], newFile);


            // Clears ShellToInstall folders left by earlier installs. Errors are swallowed at both
            // levels, so a locked folder simply stays where it is.
            try
            {
                //Delete any instances of ShellToInstall_* in the shell directory
                foreach (var d in Directory.GetDirectories(Paths.ShellPath))
                {
                    // GetDirectories returns full paths, so removing the ShellPath prefix leaves
                    // the bare folder name to test.
                    var replaced = d.Replace(Paths.ShellPath, "");
                    if (replaced.StartsWith("ShellToInstall"))
                        tryDeleteFolder(d);
                }
            }
            catch (Exception knore) { }
            // The extraction target is stamped with the current day, minute and second and ends in
            // a separator. If a folder with that exact stamp already exists, it is deleted first.
            var validationPath = Paths.ShellPath + "ShellToInstall_" + DateTime.Now.ToString("yyyyMMdd_mmss") + @"\";

            if (Directory.Exists(validationPath))
                Directory.Delete(validationPath, true);
            Directory.CreateDirectory(validationPath);

            // Of these settings, only SourceDirectory and CompressedFileName are read back below;
            // the decompress call is given validationPath directly.
            var compressionData = new PriraVik.Compression.CompressionInfo();
            compressionData.CompressedFileName = Path.GetFileName(files.Files[0]);
            compressionData.DestinationDirectory = Path.GetDirectoryName(validationPath + "\\");
            compressionData.IncludeSubdirectories = true;
            compressionData.OverwriteDestinationDirectory = true;
            compressionData.SearchPattern = "*.*";
            // Extraction reads the archive from its original location, not from the copy just
            // placed in ShellPath.
            compressionData.SourceDirectory = Path.GetDirectoryName(files.Files[0]);
            PriraVik.Compression.CompressionManager compress = new PriraVik.Compression.CompressionManager();


            // Extraction starts after a 200 ms pause. If the first attempt throws, the exception
            // text is formatted and the same call is made once more.
            Thread.Sleep(200);
            try
            {
                compress.DecompressFiles(
                    compressionData.SourceDirectory,
                    validationPath,
                    compressionData.CompressedFileName,
                    true
                );
            }
            catch (Exception ex)
            {
                //One more try with a small wait
                string msg = "";
                this.FormatException(ex, ref msg);
                // A failure on this retry leaves InstallShell as an exception. The archive copy
                // and the extraction folder stay, but the status file and catalog are not yet
                // touched.
                compress.DecompressFiles(
                           compressionData.SourceDirectory,
                           validationPath,
                           compressionData.CompressedFileName,
                           true
                       );
            }

            // Flags the extracted folder as a shell waiting to be installed by recording it in the
            // settings status file.
            this.WriteShellNewInstallFolder(validationPath);

            //write info to shell catalog
            var item = new ModuleRepository.ShellCatalogItem();
            item.ShellCompressedFile = newFile;
            item.ShellVersion = files.Version;
            // Without a publish date the catalog gets the current time, which can differ slightly
            // from the stamp used in the file name.
            if (files.PublishDate != null)
            {
                item.PublishDate = files.PublishDate.Value;
            }
            else
            {
                item.PublishDate = DateTime.Now;
            }

            // The catalog is loaded, extended and saved before cleanup because
            // ShellCleanUpOldVersions reloads it from disk. ActiveVersion is set to the new
            // version even when it is lower than the previous active one.
            var shell = new ModuleRepository.ShellCatalog();
            shell.Load();
            shell.AddShell(item);
            shell.ActiveVersion = item.ShellVersion;
            shell.Save();

            // Pruning runs after the new version becomes active, so the three-version window is
            // counted from it.
            this.ShellCleanUpOldVersions();

            s.Error = false;
            s.Message = "Installed shell: " + item.ShellVersion;

            // Completion goes to the rolling install log file as well as to the injected logger.
            LogModuleInstall("Shell install complete");
            Log("Shell install complete");
            return s;
        }


        /// <summary>
        /// Reads the existing status first so that fields this method does not set keep their
        /// values. A missing or unreadable file falls back to a new default ShellInstallStatus.
        /// </summary>
        private void WriteShellNewInstallFolder(string folder)
        {

            ShellInstallStatus s = new ShellInstallStatus();
            var statusPath = Paths.SettingsPath + "ShellInstallStatus.XML";

            var serializer = new XmlSerializer(typeof(ShellInstallStatus));
            if (File.Exists(statusPath))
            {
                try
                {
                    using (var r = new StreamReader(statusPath))
                    {
                        s = (ShellInstallStatus)serializer.Deserialize(r);
                    }
                }
                catch (Exception x)
                {
                }
            }
            // Only these two fields change: the pending-install flag and the folder path for the
            // pending install.
            s.InstallNewShell = true;
            s.InstallNewShellPath = folder;
            // The file is deleted and written again from scratch, and its access rights are then
            // adjusted.
            if (File.Exists(statusPath))
                File.Delete(statusPath);
            using (var w = new StreamWriter(statusPath))
            {
                serializer.Serialize(w, s);
            }

            FileIOSecurity.AdjustReadWriteFile(statusPath);

            serializer = null;
        }

        /// <summary>
        /// Deletes shells older then the last three versions
        /// </summary>
        public void ShellCleanUpOldVersions()
        {
            var shell = new ModuleRepository.ShellCatalog();
            shell.Load();

            // Versions are sorted newest first, and those newer than the active one are never
            // removed. Of the rest, the newest three are kept. Example: versions 5,4,3,2,1 with 4
            // active leave 4,3,2,1; removing the first three leaves only 1 to delete. With 5,4,3
            // and 5 active the count is 3, so the method returns without saving.
            var items = shell.ShellVersions.OrderByDescending(k => k.ShellVersion).ToList();
            var active = shell.ActiveVersion;
            items.RemoveAll(k => k.ShellVersion > active);
            if (items.Count > 3)
            {
                items.RemoveRange(0, 3);
            }
            else
            {
                return;
            }

            foreach (var item in items)
            {
                if (File.Exists(item.ShellCompressedFile))
                {
                    // A failed delete is ignored, but the catalog entry below is still removed, so
                    // the file can remain on disk without a record.
                    tryDeleteFile(item.ShellCompressedFile);
                }
                // The loop walks the separate items list, so removing entries from
                // shell.ShellVersions does not change the sequence being enumerated.
                shell.ShellVersions.Remove(item);

            }

            shell.Save();

        }

        #endregion

        #region InstallCompressedFile (Module)

        /// <summary>
        /// Validates the input, loads the catalog once and installs each archive in order. For each
        /// module it disables earlier entries, records the new package, then purges, re-enables the
        /// new package IDs and saves. An exception from one archive propagates, and the catalog
        /// changes made in memory for the batch are then not written by this method.
        /// </summary>
        public InstallStatus InstallCompressedFiles(InstallCompressedFiles Files)
        {
            List<string> compressedFiles = Files.Files;
            string packageName = Files.ModuleName;
            string packageID = Files.ModuleID;
            DateTime? publishDate = Files.PublishDate;
            bool autoUpdate = Files.AutoUpdate;
            ModuleVersion version = Files.Version;
            // The version starts at the requested value, or a default ModuleVersion, and is raised
            // to the highest module version met during the loop.
            if (Files.Version == null) version = new ModuleVersion();
            else version = Files.Version;
            string repoID = "";

            // A null repository ID becomes an empty string; any other value is trimmed.
            if (Files.RepositoryID != null)
            {
                repoID = Files.RepositoryID.Trim();
            }

            InstallStatus s = new InstallStatus();

            if (publishDate == null)
                publishDate = DateTime.Now;

            if (compressedFiles == null || compressedFiles.Count == 0)
            {
                s.Error = true;
                s.Message = "No compressed files we sent to the installation method.";
                return s;
            }

            // Every missing file is reported, one per line, before the method returns. Two missing
            // archives give two "is missing." lines in a single message.
            foreach (var file in compressedFiles)
            {
                if (!File.Exists(file))
                {
                    s.Error = true;
                    s.Message = s.Message + file + " is missing.\n";
                }
            }

            if (s.Error)
            {
                return s;
            }

            var installedPackages = new List<string>();
            var enabledPackageIDs = new List<string>();


            // One GUID per call. It becomes the InstalledModule ID and every module's
            // PackageInstallationGroupID, which AddModule uses to merge settings modules.
            var installationGroup = Guid.NewGuid().ToString();

            var catalog = new ModuleCatalog();
            catalog.Load();

            foreach (var compressedFile in compressedFiles)
            {
                LogModuleInstall("Starting install of: " + compressedFile);
                this.Log("Starting install of: " + compressedFile);
                // Throws on any extraction or manifest error, which aborts the rest of the batch.
                var installed = InstallCompressedFile(compressedFile, packageName);
                foreach (var m in installed)
                {

                    // Every module gets the caller's module ID as its group, so later lookups by
                    // group ID (disable, repository update, delete) find all modules of the
                    // package.
                    m.PackageGroupID = packageID;
                    m.PackageInstallationGroupID = installationGroup;
                    m.PublishDate = publishDate;
                    m.Enabled = true;
                    m.RepositoryID = repoID;
                    // If any module in the batch is a settings module, the group record is forced
                    // to auto-update.
                    if (m.SettingsModule)
                        autoUpdate = true;

                    s.Message = s.Message + "Installed: " + m.AssemblyName + "\n";

                    // InstallationPackageGroupID holds the caller's module ID, not the per-call
                    // GUID. AddInstalledPackage merges settings packages on that key, so they
                    // merge across separate installs of the same module.
                    InstalledPackage installedPackage = new InstalledPackage()
                    {
                        FileName = m.FileName,
                        Folder = m.Folder,
                        ID = Guid.NewGuid().ToString(),
                        InstallDate = DateTime.Now,
                        Name = m.ModuleName,
                        PackageID = m.PackageID,
                        PublishDate = m.PublishDate.Value,
                        InstallationPackageGroupID = packageID,
                        Version = m.ModuleVersion,
                        SettingsModule = m.SettingsModule,
                        RepositoryID = repoID
                    };

                    //Disable package IDs of the previous install within the group
                    DisableModulePackage(packageID, m.PackageID, catalog);

                    // Keeps a running maximum. Example: a requested 1.0 with modules 1.2 then 1.1
                    // ends at 1.2. Each step is written to any existing group records at once.
                    if (version < m.ModuleVersion) version = m.ModuleVersion;
                    UpdateInstalledPackageGroupVersion(packageID, version, repoID, catalog);


                    installedPackages.Add(installedPackage.ID);
                    enabledPackageIDs.Add(m.PackageID);
                    AddInstalledPackage(installedPackage, catalog);
                    // Runs before AddModule, so only older entries with the same file and module
                    // name are disabled and have their InstalledCount reduced. The new entry is
                    // not affected.
                    DisableAssemblies(m.FileName, m.ModuleName, catalog);

                    // Always written in non-dev mode, so a timestamped flag file goes to the
                    // schema update folder.
                    WriteDatabaseSchemaUpdateFlag(m.AssemblyName, false);

                    // Added last so that none of the disable calls above can reach the new entry.
                    AddModule(m, catalog);
                }
            }

            if (!s.Error)
            {
                //Update master list of installed packages.
                var installedModule = new InstalledModule()
                {
                    AutoUpdate = autoUpdate,
                    ID = installationGroup,
                    InstallDate = DateTime.Now,
                    ModuleID = packageID,
                    ModuleName = packageName,
                    PackageIDs = installedPackages,
                    PublishDate = publishDate.Value,
                    Version = version,
                    RepositoryID = repoID
                };
                // Merges into an existing group with the same module ID, or adds this record as a
                // new group.
                AddInstalledPackageGroup(installedModule, catalog);
            }

            //Delete old versions
            this.DeleteOldModules(catalog);

            // DeleteOldModules, called just before, already saved the catalog once. That purge
            // removes disabled entries whose count went negative. Then every entry carrying one of
            // the new package IDs is enabled, including older entries disabled earlier that
            // survived the purge. The final Save persists this.
            EnablePackageIDs(enabledPackageIDs, catalog);
            catalog.Save();
            // Waits one second before returning the status.
            Thread.Sleep(1000);
            return s;
        }


        /// <summary>
        /// Disables only entries that match both the group ID and the package ID. The caller must
        /// save the catalog.
        /// </summary>
        private void DisableModulePackage(string moduleID, string packageID, ModuleCatalog catalog)
        {
            foreach (var m in catalog.Modules.Where(k => k.PackageGroupID == moduleID && k.PackageID == packageID))
            {
                m.Enabled = false;
            }
        }


        /// <summary>
        /// Enables all modules for each listed package ID; see EnablePackageID for the matching
        /// rule.
        /// </summary>
        private void EnablePackageIDs(List<string> s, ModuleCatalog catalog)
        {
            foreach (var id in s)
            {
                EnablePackageID(id, catalog);
            }
        }

        /// <summary>
        /// Updates any installedpackagegroup with the specified moduleid
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="version"></param>
        /// <param name="repositoryID"></param>
        /// <param name="catalog"></param>
        public void UpdateInstalledPackageGroupVersion(string moduleID, ModuleVersion version, string repositoryID, ModuleCatalog catalog)
        {
            // Changes every group with this module ID; does nothing when there is none. Nothing is
            // saved here, so the caller's shared catalog holds the change.
            if (catalog.InstalledPackageGroups.Where(k => k.ModuleID == moduleID).Count() > 0)
            {
                foreach (var p in catalog.InstalledPackageGroups.Where(k => k.ModuleID == moduleID))
                {
                    p.Version = version;
                    p.RepositoryID = repositoryID;
                }
            }
        }

        /// <summary>
        /// Deletes any installedpackagegroup with the specified moduleid
        /// </summary>
        /// <param name="moduleID"></param>
        public void DeleteInstalledModule(string moduleID)
        {
            // Detaches every group with this module ID and collects the package record IDs it
            // lists. It then removes those records and each module entry sharing their PackageID.
            // Folders of removed modules are queued in ModuleDeletePath to be deleted at restart,
            // not deleted now.
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();

            var removedFolders = new List<string>();
            var packageIDs = new List<string>();
            var installGroupsToRemove = new List<InstalledModule>();
            if (catalog.InstalledPackageGroups.Where(k => k.ModuleID == moduleID).Count() > 0)
            {
                // ToList takes a snapshot, so removing groups from the live collection does not
                // disturb the loop.
                foreach (var p in catalog.InstalledPackageGroups.Where(k => k.ModuleID == moduleID).ToList())
                {
                    catalog.InstalledPackageGroups.Remove(p);
                    packageIDs.AddRange(p.PackageIDs);
                }
            }

            //load up the installed packages
            foreach (var id in packageIDs)
            {
                // These IDs are the per-install GUIDs of InstalledPackage records, not the
                // PackageID values shared with modules.
                if (catalog.InstalledPackages.Where(k => k.ID == id).Count() > 0)
                {
                    foreach (var remove in catalog.InstalledPackages.Where(k => k.ID == id).ToList())
                    {
                        removedFolders.Add(remove.Folder);
                        catalog.InstalledPackages.Remove(remove);
         
                        //remove any module entries
                        if (catalog.Modules.Where(k => k.PackageID == remove.PackageID).Count() > 0)
                        {
                            // Each removed module reopens the deletion list in append mode, so
                            // entries add up across calls until something else clears the file.
                            foreach (var m in catalog.Modules.Where(k => k.PackageID == remove.PackageID).ToList())
                            {
                                catalog.Modules.Remove(m);
                                //delete them on restart

                                using (var w = new StreamWriter(Paths.ModuleDeletePath, true))
                                {
                                    // A settings module's folder is always queued. A regular
                                    // module's folder is queued only if it contains the module
                                    // path, is not the module root itself and still holds the
                                    // module's file.
                                    if (m.SettingsModule)
                                    {
                                        w.WriteLine(m.Folder);
                                    }
                                    else
                                    {
                                        if (m.Folder.Contains(Paths.ModulePath) && m.Folder != Paths.ModulePath)
                                        {
                                            if (File.Exists(m.Folder + "\\" + m.FileName))
                                            {
                                                w.WriteLine(m.Folder);
                                            }
                                        }
                                    }
                                }
                                // Access rights are adjusted after each write so the queued list
                                // stays readable and writable.
                                FileIOSecurity.AdjustReadWriteFile(Paths.ModuleDeletePath);
                            }


                        }

                    }
                }
            }


            catalog.Save();
        }


        /// <summary>
        /// Method to be called uppon restart to delete any modules marked for deletion
        /// </summary>
        public void DeleteOldModules()
        {
            // Loads the catalog, purges it and saves it; the private overload also saves it, so
            // the file is written twice.
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            DeleteOldModules(catalog);
            catalog.Save();
        }

        /// <summary>
        /// Internal method for deleting old modules, saves the catalog when done.
        /// </summary>
        /// <param name="catalog"></param>
        private void DeleteOldModules(ModuleCatalog catalog)
        {
            // Purges entries that are both disabled and have an InstalledCount below zero. For
            // each one it logs, deletes the folder (except for settings modules, whose files are
            // kept) and removes the matching InstalledPackage records. The catalog is saved at the
            // end.
            List<string> removedFolders = new List<string>();

            List<Module> remove = new List<Module>();
            foreach (var m in catalog.Modules)
            {
                // The count is reduced on each DisableAssemblies call, so an entry that started at
                // 0 qualifies after being replaced once.
                if (!m.Enabled && m.InstalledCount < 0)
                {
                    remove.Add(m);
                }
            }

            var packages = new List<InstalledPackage>();
            foreach (var moduleToDelete in remove)
            {
                catalog.Modules.Remove(moduleToDelete);
                var log = moduleToDelete.ModuleName + " id: " + moduleToDelete.PackageID + " is marked for deletion version: " + moduleToDelete.ModuleVersion;
                LogModuleInstall(log);
                Log(log, Priority.critical);


                //Don't delete settings modules files
                if (!moduleToDelete.SettingsModule)
                {
                    //remove folder
                    tryDeleteFolder(moduleToDelete.Folder);
                }


                //remove any packages linked to the module    
                if (catalog.InstalledPackages.Where(k => k.PackageID == moduleToDelete.PackageID && k.Folder == moduleToDelete.Folder).Count() > 0)
                {
                    // A package record is matched on both PackageID and Folder, so records for
                    // other copies of the same package in other folders stay.
                    foreach (var i in catalog.InstalledPackages.Where(k => k.PackageID == moduleToDelete.PackageID && k.Folder == moduleToDelete.Folder))
                    {
                        packages.Add(i);
                    }
                }
                // The packages list spans the whole loop, so records removed for earlier modules
                // are passed to Remove again. List.Remove returns false for an absent item rather
                // than throwing.
                foreach (var pck in packages)
                {
                    try
                    {

                        catalog.InstalledPackages.Remove(pck);
                    }
                    catch (Exception ex)
                    {
                        string msg = "";
                        this.FormatException(ex, ref msg);
                        msg = "Delete Installed Package Error: " + msg;

                        //We need to see exceptions to verify
                        Log(msg, Priority.critical, TraceEventType.Error);
                        LogModuleInstall(msg);
                    }
                }
            }

            // Saves even when nothing was purged; InstallCompressedFiles relies on its own later
            // Save for the enable step.
            catalog.Save();
        }



        /// <summary>
        /// Loads the catalog, adds or merges the group and saves.
        /// </summary>
        public void AddInstalledPackageGroup(InstalledModule m)
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            AddInstalledPackageGroup(m, catalog);
            catalog.Save();
        }

        /// <summary>
        /// Adds an installedmodule group to the catalog if it doesn't exist. If one exists with the same moduleID it replaces it.
        /// If a module is an update, version should be >= previous version.
        /// </summary>
        /// <param name="m"></param>
        /// <param name="catalog"></param>
        private void AddInstalledPackageGroup(InstalledModule m, ModuleCatalog catalog)
        {
            // Merges on ModuleID, and only the first match is updated. The existing ID, AutoUpdate
            // and ModuleName stay. Package IDs are appended: existing [a,b] plus new [c] gives
            // [a,b,c].
            if (m == null) return;
            if (catalog.InstalledPackageGroups.Where(k => k.ModuleID == m.ModuleID).Count() > 0)
            {
                //There is an existing module with the same ID, most likely an update
                var existing = catalog.InstalledPackageGroups.Where(k => k.ModuleID == m.ModuleID).First();
                existing.InstallDate = DateTime.Now;
                existing.RepositoryID = m.RepositoryID;
                existing.PackageIDs.AddRange(m.PackageIDs);
                existing.PublishDate = m.PublishDate;
                existing.Version = m.Version;
            }
            else
            {
                catalog.InstalledPackageGroups.Add(m);
            }
        }

        /// <summary>
        /// Updates the repositoryID for modules in the specified group.
        /// </summary>
        /// <param name="modulePackageID"></param>
        /// <param name="repositoryID"></param>
        public void UpdateModulesRepository(string modulePackageID, string repositoryID)
        {
            // All three collections are matched on the package group ID, which
            // InstallCompressedFiles writes into Modules.PackageGroupID,
            // InstalledPackages.InstallationPackageGroupID and the group's ModuleID.
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            // An exception part way stops the loops, but Save still runs below, so the changes
            // made before it are kept.
            try
            {
                foreach (var m in catalog.Modules.Where(k => k.PackageGroupID == modulePackageID))
                {
                    m.RepositoryID = repositoryID;
                }
                foreach (var p in catalog.InstalledPackages.Where(k => k.InstallationPackageGroupID == modulePackageID))
                {
                    p.RepositoryID = repositoryID;
                }
                foreach (var p in catalog.InstalledPackageGroups.Where(k => k.ModuleID == modulePackageID))
                {
                    p.RepositoryID = repositoryID;
                }
            }
            catch (Exception ex)
            { }
            catalog.Save();
        }

        /// <summary>
        /// Forces all modules to have a field of "", when the repository is overriden.  
        /// </summary>
        public void ResetRepositoriyIDs()
        {
            // Blanks the repository ID on every module, package record and group, and saves even
            // if an exception stops the loops part way.
            var catalog = new ModuleCatalog();
            catalog.Load();
            try
            {
                foreach (var m in catalog.Modules)
                {
                    m.RepositoryID = "";
                }
                foreach (var p in catalog.InstalledPackages)
                {
                    p.RepositoryID = "";
                }
                foreach (var p in catalog.InstalledPackageGroups)
                {
                    p.RepositoryID = "";
                }
            }
            catch (Exception ex)
            { }
            catalog.Save();
        }

        /// <summary>
        /// Loads the catalog, adds the module and saves.
        /// </summary>
        public void AddModule(Module m)
        {
            var catalog = new ModuleCatalog();
            catalog.Load();
            AddModule(m, catalog);
            catalog.Save();
        }

        private void AddModule(Module m, ModuleCatalog catalog)
        {
            // A settings module is merged with an existing settings entry of the same installation
            // group. That entry keeps its folder and file name and takes the new version and
            // publish date. Regular modules are always appended.
            if (m.SettingsModule)
            {
                // The installation group is a fresh GUID per InstallCompressedFiles call, so a
                // match only comes from two settings modules in the same batch.
                if (catalog.Modules.Where(k => k.SettingsModule && k.PackageInstallationGroupID == m.PackageInstallationGroupID).Count() > 0)
                {
                    var existing = catalog.Modules.Where(k => k.SettingsModule && k.PackageInstallationGroupID == m.PackageInstallationGroupID).First();
                    existing.ModuleVersion = m.ModuleVersion;
                    existing.PublishDate = m.PublishDate;
                    existing.SettingsModule = true;
                }
                else
                {
                    catalog.Modules.Add(m); ;
                }
            }
            else
            {
                catalog.Modules.Add(m);
            }
        }

        /// <summary>
        /// Shortcut for the non-dev form.
        /// </summary>
        public void WriteDatabaseSchemaUpdateFlag(string assemblyName)
        {
            WriteDatabaseSchemaUpdateFlag(assemblyName, false);
        }

        /// <summary>
        /// Writes a schema update flag to the configuration settings directory so framework can replace old versions and turn on schema update execution
        /// on the server.
        /// </summary>
        /// <param name="assemblyName"></param>
        public void WriteDatabaseSchemaUpdateFlag(string assemblyName, bool dev)
        {
            try
            {
                // Strips the last dot-suffix from the assembly name. Example: Sales.Orders.dll
                // gives a file <MMddyyyyhhmmssfffff>_Sales.Orders_SchemaUpdate.CFG containing
                // Sales.Orders. The hh part is a 12-hour clock.
                var migrationName = Paths.DatabaseSchemaUpdateFlagPath +
                    DateTime.Now.ToString("MMddyyyyhhmmssfffff") + "_" + assemblyName.Substring(0, assemblyName.LastIndexOf("."))
                    + "_SchemaUpdate.CFG";

                // Dev mode writes a fixed name under the settings path using the full assembly
                // name, so a later dev flag for the same assembly overwrites the earlier one.
                if (dev)
                {
                    migrationName = Paths.SettingsPath +
                   assemblyName + "__DEV_SchemaUpdate.CFG";
                }

                // A settings module named Settings.Reports gives the content Settings. A name with
                // no dot makes Substring throw, and the catch below logs it.
                var cfgContents = assemblyName.Substring(0, assemblyName.LastIndexOf("."));
                File.WriteAllText(migrationName, cfgContents);

                FileIOSecurity.AdjustReadWriteFile(migrationName);

            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a missing flag never stops an install.
                this.Log("Error writing schema update flag: " + ex.Message, Priority.critical, TraceEventType.Error);
            }
        }

        private void DisableAssemblies(string fileName, string moduleName, ModuleCatalog catalog)
        {
            // A blank file or module name makes the method return without change, so it cannot
            // match entries that have empty fields.
            if (fileName == null || fileName.Trim() == "") return;
            if (moduleName == null || moduleName.Trim() == "") return;

            foreach (var m in catalog.Modules.Where(k => k.ModuleName == moduleName && k.FileName == fileName))
            {
                m.Enabled = false;
                // Each disable also lowers InstalledCount by one; DeleteOldModules purges disabled
                // entries whose count is below zero.
                m.InstalledCount -= 1;
            }
        }

        /// <summary>
        /// Disables assemblies with the specified file and module name.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="moduleName"></param>
        public void DisableAssemblies(string fileName, string moduleName)
        {
            // Loads the catalog, disables the matches and saves.
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            DisableAssemblies(fileName, moduleName, catalog);
            catalog.Save();
        }

        /// <summary>
        /// Matches on PackageID alone, across all groups. The caller must save.
        /// </summary>
        public void EnablePackageID(string packageID, ModuleCatalog catalog)
        {
            foreach (var m in catalog.Modules.Where(k => k.PackageID == packageID))
            {
                m.Enabled = true;

            }
        }

        /// <summary>
        /// Loads the catalog, adds the record and saves.
        /// </summary>
        public void AddInstalledPackage(InstalledPackage package)
        {
            var catalog = new ModuleCatalog();
            catalog.Load();
            AddInstalledPackage(package, catalog);
            catalog.Save();
        }

        private void AddInstalledPackage(InstalledPackage package, ModuleCatalog catalog)
        {
            // A settings package is merged into an existing settings record with the same
            // InstallationPackageGroupID. When that happens the new record, and its ID, is not
            // stored.
            if (package.SettingsModule)
            {
                if (catalog.InstalledPackages.Where(k => k.SettingsModule && k.InstallationPackageGroupID == package.InstallationPackageGroupID).Count() > 0)
                {
                    var existing = catalog.InstalledPackages.Where(k => k.SettingsModule && k.InstallationPackageGroupID == package.InstallationPackageGroupID).First();
                    existing.Version = package.Version;
                    existing.InstallDate = DateTime.Now;
                    existing.PublishDate = package.PublishDate;
                    existing.RepositoryID = package.RepositoryID;
                }
                else
                {
                    catalog.InstalledPackages.Add(package);
                }
            }
            else
            {
                catalog.InstalledPackages.Add(package);
            }

        }

        /// <summary>
        /// Disables every module in the group and saves. The entries and their files stay.
        /// </summary>
        public void DisableModules(string moduleID)
        {
            var catalog = new ModuleCatalog();
            catalog.Load();
            foreach (var m in catalog.Modules.Where(k => k.PackageGroupID == moduleID))
            {
                m.Enabled = false;
            }
            catalog.Save();
        }

        #endregion

        #region InstallCoreLibrary

        /// <summary>
        /// Copies the archive into the core library install path under a name made of a timestamp
        /// and a GUID, then deletes the original. It writes the item, now pointing at the copy, as
        /// XML beside it. Any exception becomes an error status rather than propagating.
        /// </summary>
        public InstallStatus InstallCoreLibrary(ModuleRepository.InstallCoreLibraryItem coreItem)
        {
            InstallStatus s = new InstallStatus();
            s.Error = false;
            try
            {

                // A null item and a missing file are reported before any file is touched.
                if (coreItem == null)
                {
                    s.Error = true;
                    s.Message = "Core Item can not be null";
                    return s;
                }

                if (!File.Exists(coreItem.FileName))
                {
                    s.Error = true;
                    s.Message = "Core Item file does not exist.";
                    return s;
                }
                //move the file to the install directory.
                var dateCode = (DateTime.Now.ToString("MMddyyyhhmmssfffff") + Guid.NewGuid().ToString());
                var fileName = Paths.CoreLibraryInstallPath + dateCode;
                var configFile = fileName + "_CoreToInstall.XML";
                var archiveFile = fileName + ".ZIP";

                if (File.Exists(coreItem.FileName))
                {
                    File.Copy(coreItem.FileName, archiveFile);
                    // A failed delete returns false and is ignored, so the original can remain.
                    tryDelete(coreItem.FileName);
                    // FileName is switched to the copy before serializing, so the XML points at
                    // the archive inside the install path.
                    coreItem.FileName = archiveFile;
                    FileIOSecurity.AdjustReadWriteFile(archiveFile);

                    using (StreamWriter w = new StreamWriter(configFile))
                    {
                        XmlSerializer ser = new XmlSerializer(coreItem.GetType());
                        ser.Serialize(w, coreItem);
                    }
                    FileIOSecurity.AdjustReadWriteFile(configFile);

                    var launchConfig = new ShellLaunchConfiguration();
                    launchConfig.UpdateProbePath = true;
                }


            }
            catch (Exception ex)
            {
                // All exception messages in the chain are joined into the status message, one per
                // line.
                string stringEx = "";
                this.FormatException(ex, ref stringEx);
                s.Error = true;
                s.Message = stringEx;
                return s;
            }


            return s;
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Creates the folder if needed and copies the file into it under its own name. Any
        /// failure, including an existing target file, is swallowed.
        /// </summary>
        private void moveToInstallFolder(string file, string folder)
        {
            try
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                var newFile = folder + "\\" + Path.GetFileName(file);
                File.Copy(file, newFile);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Returns true when the file is gone afterwards, whether it was just deleted or was never
        /// there, and false when the delete threw.
        /// </summary>
        private bool tryDelete(string file)
        {
            if (File.Exists(file))
            {
                try
                {
                    File.Delete(file);
                    return true;
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Copies the specified file to a new name with a guid.  Files are deleted after decompresses which causes an exception
        /// in the web service.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string CreateTempCopy(string fileName)
        {
            // A missing source throws. The loop steps the index until no file has that name; each
            // name also carries a fresh GUID.
            string tempFile = "";
            if (File.Exists(fileName))
            {
                int i = 0;
                tempFile = buildTempModuleName(i);

                while (File.Exists(tempFile))
                {
                    i++;
                    tempFile = buildTempModuleName(i); ;
                }

                File.Copy(fileName, tempFile);
            }
            else
            {
                throw new Exception("File `" + fileName + "` does not exist.");
            }

            return tempFile;
        }

        private string buildTempModuleName(int i = 0)
        {
            var uuid = Guid.NewGuid().ToString().Replace("-", "");

            // Produces names like tempModule_<timestamp>_<index>_<32 hex digits>.zip in the
            // download folder.
            return Paths.DownloadPath + "tempModule_" + DateTime.Now.ToString("MMddyyyhhmmssfffff") + "_" + i.ToString() + "_" + uuid + ".zip";
        }

        /// <summary>
        /// Use for compressed modules with just one installed part.  Settings and module files
        /// </summary>
        /// <param name="moduleFile"></param>
        private List<Module> InstallCompressedFile(string moduleFile, string moduleName, bool delete = true)
        {
            // Extracts the archive from a temporary copy into a temporary folder under
            // TempModulePath to see what it holds. If settingFile.XML is present, it is a settings
            // package installed under its named folder, with optional setup actions. Otherwise
            // package.config lists the modules installed under <module>\<version>. On failure the
            // temporary folder is removed and a new exception carries a user-facing message.
            if (!File.Exists(moduleFile))
            {
                //Error module to import doesn't exist
                throw new Exception("Module to install is missing: " + moduleFile);
            }

            // Collects every temporary zip copy; they are deleted only when the method finishes
            // without an exception.
            List<string> tempFilesToDelete = new List<string>();
            string extractPath = Paths.ModulePath + TempModulePath + DateTime.Now.ToString("MMddyyyhhmmssfffff_" + Guid.NewGuid().ToString());
            List<Module> m = new List<Module>();
            try
            {
                // A copy of the archive is extracted, not the original file.
                var tempFile = CreateTempCopy(moduleFile);
                tempFilesToDelete.Add(tempFile);
                var directory = Path.GetDirectoryName(tempFile);

                // ExtractToDirectory throws if a target file already exists, so any existing
                // folder at this path is removed first.
                tryDeleteFolder(extractPath);

                System.IO.Compression.ZipFile.ExtractToDirectory(tempFile, extractPath);
                //see if there is an install package in the folder
                Thread.Sleep(400);

                var packagePath = extractPath + "\\package.config";
                var settingsPath = extractPath + "\\settingFile.XML";


                // settingFile.XML is checked first, so an archive with both manifests is installed
                // as a settings package.
                if (File.Exists(settingsPath))
                {
                    //settings file extract to settings directory

                    ModuleRepository.ModuleSettingsFile f = new ModuleRepository.ModuleSettingsFile();
                    XmlSerializer serialize = new XmlSerializer(f.GetType());

                    using (StreamReader r = new StreamReader(settingsPath))
                    {
                        f = (ModuleRepository.ModuleSettingsFile)serialize.Deserialize(r);
                    }

                    // A settings package without a folder name is rejected before anything is
                    // written to the module directory.
                    if (f.Folder == null || f.Folder == "")
                    {
                        throw new Exception("Settings folder name was not specified in: " + settingsPath);
                    }
                    //folder specified extract and install settings

                    var extractFolder = Paths.ModulePath + "\\" + f.Folder;
                    // The folder name must resolve inside the module directory. A value such as
                    // ..\other resolves outside and throws. A value that resolves to the module
                    // root itself is rejected too, because the full path must be longer than the
                    // root.
                    if (!IsInsideFolder(extractFolder, Paths.ModulePath))
                    {
                        throw new Exception("Settings folder name `" + f.Folder + "` in " + settingsPath + " is not a folder within the module directory.");
                    }

                    //copy temp file again

                    var tempFile2 = CreateTempCopy(moduleFile);
                    // A second temporary copy is extracted again, this time into the final folder.
                    tempFilesToDelete.Add(tempFile2);

                    try
                    {
                        // The settings folder is replaced wholesale. If extraction throws, it is
                        // retried once after 400 ms, and a second failure reaches the outer catch.
                        tryDeleteFolder(extractFolder);
                        System.IO.Compression.ZipFile.ExtractToDirectory(tempFile2, extractFolder);

                    }
                    catch (Exception ex)
                    {
                        Thread.Sleep(400);
                        System.IO.Compression.ZipFile.ExtractToDirectory(tempFile2, extractFolder);
                    }
                    Thread.Sleep(400);
                    // The entry's name comes from the caller's package name, not from the archive.
                    // Its assembly name is Settings.<Folder>, and the file name is the folder
                    // name.
                    var module = new Module()
                    {
                        AssemblyName = "Settings." + f.Folder,
                        Dependency = "",
                        Enabled = true,
                        FileName = f.Folder,
                        Folder = extractFolder,
                        InitMode = Prism.InitializationMode.WhenAvailable,
                        Missing = false,
                        ModuleName = moduleName,
                        ModuleVersion = f.Version,
                        SettingsModule = true
                    };

                    string log = "Copied module `" + module.AssemblyName + "` to folder `" + module.Folder + "` version " + module.ModuleVersion.ToString();
                    LogModuleInstall(log);
                    m.Add(module);

                    //Execute any actions req for install
                    if (f.ExecutionActions != null && f.ExecutionActions.Count > 0)
                    {
                        // Setup actions run after a three-second pause, following extraction.
                        Thread.Sleep(3000);



                        if (f.NotifyActionExecution)
                        {
                            // A topmost owner form puts the notice above other windows, and the
                            // install waits until it is dismissed.
                            MessageBox.Show(new Form { TopMost = true }, f.NotifyActionMessage, "Module Install", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        }
                        foreach (var x in f.ExecutionActions)
                        {
                            var executable = extractFolder + "\\" + x;
                            executable = executable.Replace("\\\\", "\\").Trim();
                            // Each action path is built under the settings folder and must resolve
                            // inside it. Example: an action ..\run.exe resolves outside and throws
                            // before anything is started.
                            if (!IsInsideFolder(executable, extractFolder))
                            {
                                throw new Exception("Execution action `" + x + "` in " + settingsPath + " is not a file within the settings folder.");
                            }

                            // Executables get the runas verb, which asks for elevation when
                            // started through the shell. MSI files use an empty verb, so the
                            // default action for the file type applies.
                            string verb = "runas";

                            if (x.ToUpper().EndsWith(".MSI"))
                                verb = "";

                            var exec = new Process();
                            exec.StartInfo = new ProcessStartInfo();
                            exec.StartInfo.FileName = executable;
                            exec.StartInfo.Verb = verb;
                            exec.Start();
                            // Actions run one at a time, in list order, each waiting for the
                            // previous to exit. The exit code is not read.
                            exec.WaitForExit();
                        }
                    }
                }
                else
                {


                    if (File.Exists(packagePath))
                    {
                        var pckgs = new List<InstallPackage>();
                        XmlSerializer serialize = new XmlSerializer(pckgs.GetType());
                        using (StreamReader r = new StreamReader(packagePath))
                        {
                            // The manifest is a serialized List<InstallPackage>; an empty list is
                            // logged and thrown below.
                            pckgs = (List<InstallPackage>)serialize.Deserialize(r);
                        }

                        if (pckgs.Count == 0)
                        {
                            string error = "Error installing: " + moduleName + " (" + moduleFile + ") package list is empty.";
                            LogModuleInstall(error);
                            Log(error, Priority.critical, TraceEventType.Error);
                            throw new Exception(error);
                        }

                        // The target comes from the first package entry. Example: ModuleName
                        // Reports with VersionNumber 2.0.1 gives ModulePath + Reports\2.0.1. It
                        // must resolve inside the module directory.
                        var extractFolder = Paths.ModulePath + pckgs[0].ModuleName + "\\" + pckgs[0].VersionNumber;
                        if (!IsInsideFolder(extractFolder, Paths.ModulePath))
                        {
                            string error = "Error installing: " + moduleName + " (" + moduleFile + ") package folder is not within the module directory.";
                            LogModuleInstall(error);
                            Log(error, Priority.critical, TraceEventType.Error);
                            throw new Exception(error);
                        }


                        var newFolder = extractFolder;
                        var folI = 1;

                        // An existing folder is never overwritten. If Reports\2.0.1 exists,
                        // Reports\2.0.1_copy_1 is tried next, then _copy_2, and so on.
                        while (Directory.Exists(newFolder))
                        {
                            newFolder = extractFolder + "_copy_" + folI; ;
                            folI++;
                        }

                        // As in the settings branch, a fresh temporary copy is extracted. One
                        // failure is retried after 400 ms before it reaches the outer catch.
                        var tempFile2 = CreateTempCopy(moduleFile);
                        tempFilesToDelete.Add(tempFile2);

                        //copy temp file again
                        try
                        {
                            tryDeleteFolder(newFolder);
                            System.IO.Compression.ZipFile.ExtractToDirectory(tempFile2, newFolder);

                        }
                        catch (Exception ex)
                        {
                            Thread.Sleep(400);
                            System.IO.Compression.ZipFile.ExtractToDirectory(tempFile2, newFolder);
                        }

                        // After a short pause, the temporary inspection folder is removed so a
                        // later install can use the name again.
                        Thread.Sleep(400);

                        //ability to copy again
                        tryDeleteFolder(extractPath);

                        // Each package entry becomes one Module, and all of them share the single
                        // extraction folder. The version is parsed from the entry's VersionNumber
                        // string.
                        foreach (var p in pckgs)
                        {
                            var module = new Module()
                            {
                                AssemblyName = p.AssemblyName,
                                Dependency = p.Dependency,
                                Enabled = true,
                                FileName = p.ExtractFileName,
                                Folder = newFolder,
                                InitMode = p.InitMode,
                                Missing = false,
                                ModuleName = p.ModuleName,
                                ModuleVersion = new ModuleVersion(p.VersionNumber),
                            };

                            string log = "Copied module `" + module.AssemblyName + "` to folder `" + module.Folder + "` version " + module.ModuleVersion.ToString();
                            LogModuleInstall(log);
                            Log(log, Priority.High);
                            m.Add(module);
                        }
                    }
                    else
                    {
                        string error = "Error installing: " + moduleName + " (" + moduleFile + ") package file is missing.";
                        LogModuleInstall(error);
                        Log(error, Priority.critical, TraceEventType.Error);
                        throw new Exception(error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Removes the temporary extraction folder. Any folder already filled in the module
                // directory stays.
                try
                {
                    tryDeleteFolder(extractPath);
                }
                catch (Exception rex) { }
               var msg = ex.Message.ToUpper();
               var error = "Error decompressing module `" + moduleName + "` for import into the client.\n" + ex.Message;
               // An original message containing "is denied" is swapped for a longer hint about an
               // existing module folder. The original message is still appended.
               if (ex.Message.Contains("is denied"))
                   {
                      error = "Error decompressing module for import into the client, the module directory already contains a folder with the specified module name.  To resolve this, uncheck the module from loading and restart the application prior to importing the module.  You may also want to verify that the module being imported is a different version than the module which has already been installed.\n" + ex.Message.ToString();
                   }
               LogModuleInstall(error);
               Log(error, Priority.critical, TraceEventType.Error);
               // A plain Exception carrying only the message is thrown, so the original exception
               // type and inner exception are not passed on.
               throw new Exception(error);
             
            }

            // Iterates over a copy of the list; tryDelete ignores files that cannot be removed.
            foreach (var v in tempFilesToDelete.ToList())
            {
                tryDelete(v);
            }
            return m;
        }

        private static bool IsInsideFolder(string path, string baseFolder)
        {
            // Both paths are fully resolved so that .. segments are applied before comparing. An
            // empty base means the current directory.
            var full = Path.GetFullPath(path);
            // The trailing separator stops sibling folders from matching by prefix. With base \M,
            // the root is \M\, so \Mods\x does not match.
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder).TrimEnd('\\', '/') + "\\";
            // The comparison ignores case, and the path must be strictly longer than the root, so
            // the base folder itself returns false.
            return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Swallows every error, including a folder that does not exist, so callers can use it
        /// before creating a folder.
        /// </summary>
        private static void tryDeleteFolder(string s)
        {
            try
            {
                System.IO.Directory.Delete(s, true);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Swallows every error, including a missing file.
        /// </summary>
        private static void tryDeleteFile(string s)
        {
            try
            {
                System.IO.File.Delete(s);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Makes up to ten attempts. Each failed attempt sleeps 100 ms inside TryLogInstall, so a
        /// locked log delays the caller by about a second before the entry is dropped.
        /// </summary>
        public static void LogModuleInstall(string s)
        {
            bool logged = false;
            var i = 0;
            while (!logged && i < 10)
            {
                logged = TryLogInstall(s);
                i++;
            }
        }

        private static bool TryLogInstall(string s)
        {
            try
            {
                // A 12-hour clock stamp with no AM/PM marker.
                var dime = DateTime.Now.ToString("MM.dd.yyyy hh:mm:ss");
                string[] info = new string[] { };
                // The whole existing log is read into memory and the file deleted, then rebuilt
                // with the new line first.
                if (File.Exists(Paths.ModuleInstallLog))
                {
                    info = System.IO.File.ReadAllLines(Paths.ModuleInstallLog);
                    tryDeleteFile(Paths.ModuleInstallLog);
                }
                try
                {
                    // A failure while rewriting is swallowed but still returns true, so no retry
                    // follows and that write is lost.
                    using (var writer = new StreamWriter(Paths.ModuleInstallLog))
                    {
                        writer.WriteLine(dime + ":  " + s);
                        // Keeps at most 200 earlier lines, so the file never exceeds 201 lines.
                        // Example: with 250 existing lines, the oldest 50 are dropped.
                        var j = info.Length;
                        if (j > 200) j = 200;
                        for (var i = 0; i < j; i++)
                        {
                            writer.WriteLine(info[i]);
                        }
                    }
                }
                catch (Exception ex)
                {

                }

                return true;
            }
            catch (Exception ex)
            {
                // Only a failure while reading the old log gets here; the pause gives the other
                // writer time before LogModuleInstall retries.
                System.Threading.Thread.Sleep(100);
                return false;
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Writes under the Installer category with event id 0, and only when a logger is present
        /// and reports logging as enabled.
        /// </summary>
        private void Log(string msg, Priority priority = Priority.Normal, TraceEventType traceType = TraceEventType.Information)
        {
            if (_Logger != null)
            {
                if (_Logger.LoggingEnabled())
                    _Logger.Log(msg, "Installer", priority, 0, traceType);
            }
        }

        /// <summary>
        /// Appends the message of each exception in the inner-exception chain, outermost first, one
        /// per line. Example: an outer A wrapping B gives A\nB\n.
        /// </summary>
        private void FormatException(Exception e, ref string msg)
        {
            if (msg == null) msg = "";

            if (e != null)
            {
                msg += e.Message + "\n";
            }

            if (e.InnerException != null)
            {
                // Recurses into the inner exception with the same accumulating string.
                FormatException(e.InnerException, ref msg);
            }
        }

        #endregion

    }
}
