/*
 * Installs downloaded content of several kinds (module packages, help files, EULAs, images, shell
 * builds and core library items) into local folders and records each in its own catalog. For
 * modules, InstallModules checks the downloads, loads one ModuleCatalog and decompresses every
 * package into a unique folder under the module path. It then disables the affected modules and
 * passes that same catalog by ref through InstallDecompressedModule and its helpers, saving it
 * only when every module succeeds. Older versions are disabled, and those beyond the newest three
 * get InstalledCount -1, which DeleteOldModules uses to drop them from the catalog and delete
 * their folders. Help, EULA and image installs loop over their items with one InstallStatus each
 * and retry their catalog save up to five times, and most installers end by prepending the
 * accumulated StringBuilder log to a log file through TryLogInstall.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;

using Microsoft.Practices.Prism.Events;
using Unity;

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Module = PriraVik.Client.Infrastructure.Modules.Module;
using HelpFile = PriraVik.Client.Infrastructure.Help.HelpFile;

namespace PriraVik.Desktop.ModuleManager.ModuleInstaller
{
    /// <summary>
    /// Manages the installation of modules, packages and files.
    /// </summary>
    internal class ToolboxPackageInstaller : IToolboxPackageInstaller
    {
        #region Constructor
        /// <summary>
        /// Constructer requires an event aggregator.
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public ToolboxPackageInstaller(IEventAggregator eventAggregator, IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
        {
            // Stores the injected services; the event aggregator carries progress text shown
            // during installs, and the logger may be null or disabled, which Log checks before
            // writing.
            this._EventAggregator = eventAggregator;
            this._Logger = logger;
            this._Container = container;
            this._SecurityRegistry = securityRegistry;
        }
        #endregion

        #region Private Fields

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Two spellings of one absolute modules folder, the second with a doubled separator;
        /// CopyFolder and TryLogInstall strip or replace either spelling in log text so logged
        /// paths are shorter.
        /// </summary>
        string start = @"C:\ProgramData\PriraVik Client\Modules\";
        string start1 = @"C:\ProgramData\PriraVik Client\\Modules\";

        // Summary:
        //     The prefix of the Temp folder used for install package.
        //     These files will be deleted the next time the shell starts.
        public const string TempModulePath = "GarbageTempModule_";

        /// <summary>
        /// Help, EULA and image installs each prepend their run log to one of these files;
        /// LoggingPath is joined with an explicit backslash.
        /// </summary>
        string HelpLogFile = Paths.LoggingPath + "\\InstallLog_HELP.log";
        string EULALogFile = Paths.LoggingPath + "\\InstallLog_EULA.log";
        string ImageLogFile = Paths.LoggingPath + "\\InstallLog_IMAGE.log";

        #endregion

        #region Public Methods

        /// <summary>
        /// Add installed package group to a module catalog.
        /// </summary>
        /// <param name="m"></param>
        /// <param name="catalog"></param>
        public void AddInstalledPackageGroup(InstalledModule m, ref ModuleCatalog catalog)
        {
            // A null group is ignored and no progress event is published for it.
            if (m == null) { return; }
            // When the catalog already holds a group with this ModuleID, only the first match is
            // updated in place and m's package IDs are appended to it, so repeated installs
            // accumulate IDs; those left without an InstalledPackage are later dropped by
            // CleanupOrphanedPackageIDs. The existing group keeps its own ID.
            if (catalog.InstalledPackageGroups.Where(k => { return k.ModuleID == m.ModuleID; }).Count() > 0)
            {
                var package = catalog.InstalledPackageGroups.Where(k => { return k.ModuleID == m.ModuleID; }).First();
                package.InstallDate = DateTime.Now;
                package.RepositoryID = m.RepositoryID;
                package.PackageIDs.AddRange(m.PackageIDs);
                package.PublishDate = m.PublishDate;
                package.Version = m.Version;
            }
            else
            {
                catalog.InstalledPackageGroups.Add(m);
            }
            _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Updating installed package group: " + m.ModuleName);
        }

        /// <summary>
        /// Using a module's catalog; provided by the unity container
        /// Install package from a passed in list of installation capable items
        /// Supported types: Module Package
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        public List<InstallStatus> InstallModules(List<DownloadFile> files, ref StringBuilder sbLog)
        {
            // The count in this progress text includes every file in the list, not only modules.
            _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Installing " + files.Count + " modules");
            List<InstallStatus> status = new List<InstallStatus>();

            Log("Starting install of modules");
            // With no file of type Module the method returns a single error status without loading
            // the catalog or writing the module install log.
            if (files.Where(k => { return k.FileType == DownloadItemType.Module; }).Count() < 1)
            {
                sbLog.Append("No modules to install.").Append(Environment.NewLine);
                Log("No modules to install.");
                InstallStatus s = new InstallStatus();
                s.Error = true;
                s.Message = "No modules to install";
                status.Add(s);
                return status;
            }

            try
            {
                // Next, every file in the list, of any type, must exist and be non-empty;
                // otherwise CheckFilesAreDownloaded throws and the catch below turns its message
                // into one error status.
                _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Installing " + files.Count + " modules");

                //Check that all files exist
                CheckFilesAreDownloaded(files);

                _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Module Install:  Checking downloads.");
                sbLog.Append("Loading module catalog");
                _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Loading Module Catalog");
                //Load the module catalog
                ModuleCatalog catalog = new ModuleCatalog();
                // This one catalog instance is passed by ref to every later step, so all changes
                // stay in memory until the single Save near the end.
                catalog.Load();
                _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Module Install:  Loading Module Catalog");

                _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Decompressing Module Catalog");
                List<DecompressedDownloadedFile> decompressedFiles = new List<DecompressedDownloadedFile>();
                // All packages are decompressed before the catalog changes, so a bad archive stops
                // the run before any module is disabled. Decompression already copies files into
                // their final module folders, and those folders stay on disk when the run stops.
                foreach (DownloadFile file in files.Where(k => { return k.FileType == DownloadItemType.Module; }))
                {
                    _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Decompressing Module: " + file.Name);
                    //Decompress packages and load package settings.
                    DecompressedDownloadedFile dFile = DecompressDownloadedFile(file, ref sbLog);
                    // Throwing jumps to the outer catch, so the catalog is not saved for this run.
                    if (dFile.Error)
                    {
                        throw new Exception("Installation has been halted because there is an error in decompression of module: " + file.Name);
                    }

                    decompressedFiles.Add(dFile);
                }

                _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Disabling downloaded modules");
                //Disable all modules that are in the download list
                foreach (DownloadFile file in files.Where(k => { return k.FileType == DownloadItemType.Module; }))
                {
                    // Every catalog module whose PackageGroupID equals a downloaded ModuleID is
                    // disabled up front, whatever its version; the newly installed modules are
                    // added later with Enabled set to true.
                    DisableModules(file.ModuleID, ref catalog);
                }

                //Install decompressed modules
                bool cancel = false;
                // Modules install in download order. After the first failure cancel stays true and
                // each remaining file gets an error status saying it was not attempted, so the
                // list holds one entry per decompressed file.
                foreach (DecompressedDownloadedFile file in decompressedFiles)
                {
                    if (!cancel)
                    {
                        _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Installing Module: " + file.File.Name);
                        InstallStatus s = InstallDecompressedModule(file, ref catalog, ref sbLog);
                        status.Add(s);
                        if (s.Error) { Log("Module install error.\n" + file.File.FileName + "\n" + s.Message, priority: Client.Infrastructure.Adapters.Logging.Priority.High, traceType: Client.Infrastructure.Adapters.Logging.TraceEventType.Error); cancel = true; sbLog.Append("*********** Module Install Failure flag set *********").Append(Environment.NewLine); }
                    }
                    else
                    {
                        InstallStatus s = new InstallStatus();
                        s.Error = true;
                        s.Message = "Install not attempted because previous module failed to install. " + file.File.Name;
                        status.Add(s);
                        sbLog.Append("**" + s.Message).Append(Environment.NewLine);
                    }
                }

                // Orphan cleanup runs just before the save; the status list it returns is
                // discarded, so removed orphan IDs are not reported to the caller.
                if (!cancel)
                {
                    //save module catalog only if there are no errors
                    CleanupOrphanedPackageIDs(ref catalog);
                    _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Saving Module Catalog");
                    sbLog.Append("---------------------- Save Catalog -----------------------------").Append(Environment.NewLine);
                    catalog.Save();
                    sbLog.Append("All modules installed. Saving module catalog.").Append(Environment.NewLine);
                    sbLog.Append("---------------------- END Save Catalog -------------------------").Append(Environment.NewLine);
                }
            }
            catch (Exception e)
            {
                // The prefix is followed by the message of the exception and of each inner
                // exception, each on its own line.
                string msg = "Error: ";
                FormatException(e, ref msg);
                sbLog.Append(msg).Append(Environment.NewLine);
                status.Add(new InstallStatus() { Error = true, Message = msg });
            }
            // The log is written on success and failure alike; only the early no-modules return
            // skips it.
            TryLogInstall(sbLog.ToString(), Paths.ModuleInstallLog);
            return status;
        }



        /// <summary>
        /// Disable all modules within a package that have a package id matching the passed in moduleID.
        ///     This will disable all modules in the catalog regardless of version or its packaged name.
        /// </summary>
        /// <param name="moduleID"></param>
        public void DisableModules(string moduleID)
        {
            // Loads, disables and saves in one call; the ref overload below changes only the
            // catalog it is given and leaves saving to the caller.
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();

            foreach (Module m in catalog.Modules.Where(k => { return k.PackageGroupID == moduleID; }))
            {
                m.Enabled = false;
            }
            catalog.Save();
        }

        /// <summary>
        /// Disable all modules within a package that have a package id matching the passed in moduleID.
        ///     This will disable all modules in the catalog regardless of version or its packaged name.
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="catalog">reference to the module catalog in use</param>
        public void DisableModules(string moduleID, ref ModuleCatalog catalog)
        {
            // Only Enabled changes; nothing is marked for deletion, so these modules remain in the
            // catalog until DisableAssemblies ranks them and DeleteOldModules removes those
            // marked.
            foreach (Module m in catalog.Modules.Where(k => { return k.PackageGroupID == moduleID; }))
            {
                m.Enabled = false;
            }
        }

        /// <summary>
        /// Removes from each installed package group every package ID that no InstalledPackage
        /// carries. Removals come back as non-error statuses and any exception as one error status;
        /// nothing is thrown.
        /// </summary>
        private List<InstallStatus> CleanupOrphanedPackageIDs(ref ModuleCatalog catalog)
        {
            List<InstallStatus> status = new List<InstallStatus>();
            try
            {
                //Start At the module pacakge you need to check for orphaned packages.
                foreach (InstalledModule module in catalog.InstalledPackageGroups)
                {
                    // The IDs are copied to an array first so that removing from module.PackageIDs
                    // does not alter the collection being looped over.
                    string[] ids = module.PackageIDs.ToArray();
                    for (int i = 0; i < ids.Length; i++)
                    {
                        // For example, a group holding IDs a, b and c where only a and c exist in
                        // InstalledPackages ends with a and c, plus one status naming b.
                        string id = ids[i];
                        //does this id exist in the package list
                        if (catalog.InstalledPackages.Count(k => { return k.ID == id; }) < 1)
                        {
                            //this id is orphaned, remove it.
                            module.PackageIDs.Remove(id);
                            status.Add(new InstallStatus() { Error = false, Message = module.ModuleName + " removed orphaned id: " + id });
                        }
                    }
                }
            }
            catch (Exception e)
            {
                status.Add(new InstallStatus() { Error = true, Message = "Clean up orphaned package id error: " + e.Message });
            }
            return status;
        }

        /// <summary>
        /// Polls every 50 ms until the file exists or one minute has passed, and returns in either
        /// case without saying which.
        /// </summary>
        private void WhileFileDoesNotExist(string file)
        {
            DateTime timeout = DateTime.Now.AddMinutes(1);
            while (!File.Exists(file) && DateTime.Now < timeout)
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Update the module and installed files associated with a module id to the passed in repository id
        /// </summary>
        /// <param name="modulePackageID"></param>
        /// <param name="repositoryID"></param>
        public void UpdateModulesRepository(string modulePackageID, string repositoryID)
        {
            // Loads, updates and saves in one call; the ref overload leaves saving to the caller.
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();

            UpdateModulesRepository(modulePackageID, repositoryID, ref catalog);

            catalog.Save();
        }

        /// <summary>
        /// Update the module and installed files associated with a module id to the passed in repository id
        /// </summary>
        /// <param name="modulePackageID"></param>
        /// <param name="repositoryID"></param>
        /// <param name="catalog">Reference to the module catalog in use</param>
        public void UpdateModulesRepository(string modulePackageID, string repositoryID, ref ModuleCatalog catalog)
        {
            try
            {
                // One ID is matched against three fields: PackageGroupID on modules,
                // InstallationPackageGroupID on installed packages and ModuleID on groups, all of
                // which InstallDecompressedModule fills from the download's ModuleID. Any
                // exception is swallowed, and changes made before it remain.
                foreach (Module m in catalog.Modules.Where(k => { return k.PackageGroupID == modulePackageID; }))
                {
                    m.RepositoryID = repositoryID;
                }
                foreach (InstalledPackage ip in catalog.InstalledPackages.Where(k => { return k.InstallationPackageGroupID == modulePackageID; }))
                {
                    ip.RepositoryID = repositoryID;
                }
                foreach (InstalledModule ip in catalog.InstalledPackageGroups.Where(k => { return k.ModuleID == modulePackageID; }))
                {
                    ip.RepositoryID = repositoryID;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Delete module and installed files associated with a module id
        /// </summary>
        /// <param name="moduleID"></param>
        public void DeleteInstalledModule(string moduleID)
        {
            // Loads, deletes and saves in one call; the ref overload leaves saving to the caller.
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            DeleteInstalledModule(moduleID, ref catalog);
            catalog.Save();
        }

        /// <summary>
        /// Delete module and installed files associated with a module id
        /// </summary>
        /// <param name="moduleID"></param>
        public void DeleteInstalledModule(string moduleID, ref ModuleCatalog catalog)
        {
            List<string> pkgIDs = new List<string>();
            List<string> packageIDsToRemove = new List<string>();
            List<InstalledModule> modulesRemoved = new List<InstalledModule>();

            // Every group with this ModuleID is removed and its package IDs gathered; ToList takes
            // a snapshot of the matches so the group list can be changed inside the loop.
            if (catalog.InstalledPackageGroups.Where(k => k.ModuleID == moduleID).Count() > 0)
            {
                foreach (InstalledModule m in catalog.InstalledPackageGroups.Where(k => k.ModuleID == moduleID).ToList())
                {
                    catalog.InstalledPackageGroups.Remove(m);
                    packageIDsToRemove.AddRange(m.PackageIDs);
                }
            }

            // Each gathered ID removes its InstalledPackage records and then every catalog module
            // sharing that record's PackageID, in any group; IDs with no record are skipped.
            foreach (string id in packageIDsToRemove)
            {
                if (catalog.InstalledPackages.Count(k => k.ID == id) > 0)
                {
                    foreach (InstalledPackage remove in catalog.InstalledPackages.Where(k => k.ID == id).ToList())
                    {
                        pkgIDs.Add(remove.Folder);
                        catalog.InstalledPackages.Remove(remove);
                        if (catalog.Modules.Count(k => { return k.PackageID == remove.PackageID; }) > 0)
                        {
                            foreach (Module m in catalog.Modules.Where(k => { return k.PackageID == remove.PackageID; }).ToList())
                            {
                                catalog.Modules.Remove(m);
                                //Log which folders need to be deleted on next start
                                using (StreamWriter sw = new StreamWriter(Paths.ModuleDeletePath, true))
                                {
                                    // Folders are not deleted here; they are appended to the file
                                    // at ModuleDeletePath, reopened in append mode for each
                                    // removed module. A settings module's folder is always listed.
                                    if (m.SettingsModule)
                                    {
                                        sw.WriteLine(m.Folder);
                                    }
                                    else
                                    {
                                        // A non-settings module's folder is listed only when its
                                        // text contains ModulePath, is not ModulePath itself and
                                        // still holds the module's file; a module sitting directly
                                        // in ModulePath is never listed.
                                        if (m.Folder.Contains(Paths.ModulePath) && m.Folder != Paths.ModulePath && File.Exists(m.Folder + "\\" + m.FileName))
                                        {
                                            sw.WriteLine(m.Folder);
                                        }
                                    }
                                }
                                // Access on the delete list is adjusted after each write, once per
                                // removed module.
                                Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(Paths.ModuleDeletePath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets all module catalog reepository IDs so all packages are undated.
        /// </summary>
        public void ResetRepositoriyIDs()
        {

            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            ResetRepositoriyIDs(ref catalog);
            catalog.Save();
        }

        /// <summary>
        /// Resets all module catalog reepository IDs so all packages are undated.
        /// </summary>
        public void ResetRepositoriyIDs(ref ModuleCatalog catalog)
        {

            try
            {
                // Blanks RepositoryID on every module, installed package and group; any exception
                // is swallowed and changes made before it remain.
                foreach (Module m in catalog.Modules)
                {
                    m.RepositoryID = "";
                }
                foreach (InstalledPackage ip in catalog.InstalledPackages)
                {
                    ip.RepositoryID = "";
                }
                foreach (InstalledModule ip in catalog.InstalledPackageGroups)
                {
                    ip.RepositoryID = "";
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region Service Methods

        /// <summary>
        /// Install a decompressed module into the module catalog.
        ///     Enable the module classes from the package installed,
        ///     and add the installed package to the module catalog.
        /// </summary>
        /// <param name="file">File to install</param>
        /// <returns>Result of the module installation</returns>
        private InstallStatus InstallDecompressedModule(DecompressedDownloadedFile file, ref ModuleCatalog catalog, ref StringBuilder sbLog)
        {
            // All modules from one download share a fresh installGroupID, one publish date (now
            // when the download has none), one repository ID (trimmed, or empty when absent) and a
            // group version that starts at the download's version and rises to the highest module
            // version seen.
            InstallStatus status = new InstallStatus();

            try
            {
                List<string> packageIDs = new List<string>();
                string repositoryID = "";
                string installGroupID = Guid.NewGuid().ToString();
                DateTime publishDate = (file.File.PublishDate == null ? DateTime.Now : file.File.PublishDate.Value);

                ModuleVersion maxVersion = new ModuleVersion();
                if (file.File.Version == null) { maxVersion = new ModuleVersion(); } else { maxVersion = file.File.Version; }

                if (file.File.ModuleRepositoryID != null) { repositoryID = file.File.ModuleRepositoryID.Trim(); }

                //Copy each decompressed file to the module folder, disable all modules within the package's package group id,
                //    add the modules to the module catalog, add the installed package and created package group id to the installed package and module catalogs
                foreach (Module dModule in file.Modules)
                {
                    sbLog.Append("--- Starting Decompressed Module Install -----").Append(Environment.NewLine);
                    sbLog.Append("Installing `" + dModule.FileName + "` version " + dModule.ModuleVersion + " into module catalog").Append(Environment.NewLine);

                    // These stamps tie the module to its download: PackageGroupID is what
                    // DisableModules and UpdateModulesRepository match, and
                    // PackageInstallationGroupID is what AddModule uses to merge settings modules.
                    dModule.PackageGroupID = file.File.ModuleID;
                    dModule.PackageInstallationGroupID = installGroupID;
                    dModule.PublishDate = publishDate;
                    dModule.Enabled = true;
                    dModule.RepositoryID = repositoryID;

                    status.Message += "Installed: " + dModule.AssemblyName + "\n";

                    // Each module gets its own InstalledPackage with a new GUID as ID; that ID,
                    // not the module's PackageID, is what the group's PackageIDs will hold.
                    // PublishDate was set just above, so Value is present.
                    InstalledPackage ip = new InstalledPackage()
                    {
                        FileName = dModule.FileName,
                        Folder = dModule.Folder,
                        ID = Guid.NewGuid().ToString(),
                        InstallDate = DateTime.Now,
                        Name = dModule.ModuleName,
                        PackageID = dModule.PackageID,
                        PublishDate = dModule.PublishDate.Value,
                        InstallationPackageGroupID = file.File.ModuleID,
                        Version = dModule.ModuleVersion,
                        SettingsModule = dModule.SettingsModule,
                        RepositoryID = repositoryID
                    };

                    //Disable Modules By Package ID
                    DisableModulePackage(file.File.ModuleID, dModule.PackageID, ref catalog, ref sbLog);

                    //Get package group version
                    if (maxVersion < dModule.ModuleVersion)
                    {
                        // Before this, DisableModulePackage turned off earlier copies of this
                        // package in the group. Example: a download of version 1.0 with modules
                        // 1.2 then 1.1 raises maxVersion to 1.2 on the first module and keeps it;
                        // the group version is rewritten on every pass.
                        maxVersion = dModule.ModuleVersion;
                    }
                    //Update installed package group version
                    UpdateInstalledPackageGroupVersion(file.File.ModuleID, maxVersion, repositoryID, ref catalog, ref sbLog);

                    // The ID is collected even when AddInstalledPackage merges a settings package
                    // into an existing record instead of adding ip; such an ID matches no
                    // InstalledPackage and CleanupOrphanedPackageIDs removes it before the save.
                    packageIDs.Add(ip.ID);
                    AddInstalledPackage(ip, ref catalog);

                    //Disable older assemblies and set schema update flag
                    DisableAssemblies(dModule.FileName, dModule.ModuleName, ref catalog, ref sbLog);

                    // DisableAssemblies, called just above, runs before AddModule, so it ranks
                    // only versions already in the catalog and the new module is added afterwards,
                    // enabled. A schema update flag is written for every module, settings modules
                    // included.
                    sbLog.Append("Adding DB Schema update for assembly `" + dModule.AssemblyName).Append(Environment.NewLine);
                    WriteDatabaseSchemaUpdateFlag(dModule.AssemblyName);

                    //Add module to catalog
                    AddModule(dModule, ref catalog, ref sbLog);

                    // Only the last module's name remains in Message.
                    status.Error = false;
                    status.Message = "Installed: " + dModule.ModuleName;
                } //end for each decompressed file of foreach downloade file

                //add packages to the installed packages list
                if (!status.Error)
                {
                    // The group record is built after all modules are in; if the catalog already
                    // has a group for this ModuleID, AddInstalledPackageGroup merges into it
                    // instead of adding this one.
                    InstalledModule pack = new InstalledModule()
                    {
                        AutoUpdate = true,
                        ID = installGroupID,
                        InstallDate = DateTime.Now,
                        ModuleID = file.File.ModuleID,
                        ModuleName = file.File.Name,
                        PackageIDs = packageIDs,
                        PublishDate = publishDate,
                        Version = maxVersion,
                        RepositoryID = repositoryID
                    };

                    AddInstalledPackageGroup(pack, ref catalog);
                }

                //Delete all packages that are not enabled and marked for removal
                DeleteOldModules(ref catalog, ref sbLog);

                // Old-version cleanup, just above, runs once per download after all its modules
                // are added; the collected IDs then go to EnablePackageIDs, which enables catalog
                // modules whose PackageID equals one of them.
                EnablePackageIDs(packageIDs, ref catalog, ref sbLog);

                return status;
            }
            catch (Exception e)
            {
                // Exceptions come back as an error status rather than being thrown, which makes
                // InstallModules skip the remaining downloads.
                status.Error = true;
                status.Message = e.Message;
                sbLog.Append("Error installing decompressed module into catalog: " + e.Message).Append(Environment.NewLine);
            }
            return status;
        }

        /// <summary>
        /// Force deletion of marked for delete modules
        /// </summary>
        public void DeleteOldModules()
        {
            // Runs the cleanup on a freshly loaded catalog with a throwaway log, then saves.
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            StringBuilder sb = new StringBuilder();
            DeleteOldModules(ref catalog, ref sb);
            catalog.Save();
        }

        /// <summary>
        /// Delete all modules and packages not enabled and marked for deletion.
        /// </summary>
        /// <param name="catalog"></param>
        /// <param name="sb"></param>
        public void DeleteOldModules(ref ModuleCatalog catalog, ref StringBuilder sb)
        {
            // Two passes: first every disabled module with a negative InstalledCount
            // (DisableAssemblies sets -1 beyond the newest three) is collected, then each is
            // removed, so catalog.Modules is not changed while it is being enumerated.
            List<string> markForDeletion = new List<string>();

            List<Module> moduleListToRemove = new List<Module>();

            foreach (Module m in catalog.Modules)
            {
                if (!m.Enabled && m.InstalledCount < 0)
                {
                    moduleListToRemove.Add(m);
                }
            }

            List<InstalledPackage> moduleFolderToDelete = new List<InstalledPackage>();
            foreach (Module moduleToDelete in moduleListToRemove)
            {
                catalog.Modules.Remove(moduleToDelete);

                string m = moduleToDelete.ModuleName + " id: " + moduleToDelete.PackageID + " is marked for deletion version: " + moduleToDelete.ModuleVersion;
                sb.Append(m).Append(Environment.NewLine);
                Log(m, priority: Client.Infrastructure.Adapters.Logging.Priority.High, traceType: Client.Infrastructure.Adapters.Logging.TraceEventType.Information);

                // Settings module folders stay on disk; other module folders are deleted
                // recursively at once, and a failed delete is ignored.
                if (!moduleToDelete.SettingsModule)
                {
                    tryDeleteFolder(moduleToDelete.Folder);
                }

                // Installed package records are matched on both PackageID and Folder, so a record
                // for the same package in another folder is kept.
                if (catalog.InstalledPackages.Count(k => { return k.PackageID == moduleToDelete.PackageID && k.Folder == moduleToDelete.Folder; }) > 0)
                {
                    foreach (InstalledPackage remove in catalog.InstalledPackages.Where(k => { return k.PackageID == moduleToDelete.PackageID && k.Folder == moduleToDelete.Folder; }))
                    {
                        moduleFolderToDelete.Add(remove);
                    }
                }

                // Each removal failure is formatted, logged and skipped, so one bad record does
                // not stop the cleanup.
                foreach (InstalledPackage remove in moduleFolderToDelete)
                {
                    try
                    {
                        catalog.InstalledPackages.Remove(remove);
                    }
                    catch (Exception e)
                    {
                        string err = "";
                        FormatException(e, ref err);
                        err = "* Delete Installed Package Error: " + err;
                        sb.Append(err).Append(Environment.NewLine);
                        Log(err, priority: Client.Infrastructure.Adapters.Logging.Priority.High, traceType: Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Disable all assemblies contained within a specific version of a file
        /// Versions prior to the latest three version will be set to install count of -1 
        ///     indicating the the package will be physically removed on next application start.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="moduleName"></param>
        public void DisableAssemblies(string fileName, string moduleName, ref ModuleCatalog catalog)
        {
            // Same as the overload below, with a discarded log.
            StringBuilder sb = new StringBuilder();
            DisableAssemblies(fileName, moduleName, ref catalog, ref sb);
        }

        /// <summary>
        /// Disable all assemblies contained within a specific version of a file
        /// Versions prior to the latest three version will be set to install count of -1 
        ///     indicating the the package will be physically removed on next application start.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="moduleName"></param>
        public void DisableAssemblies(string fileName, string moduleName, ref ModuleCatalog catalog, ref StringBuilder sbLog)
        {
            // A null or blank file or module name returns without changing anything.
            if (fileName == null || fileName.Trim() == "") { return; }
            if (moduleName == null || moduleName.Trim() == "") { return; }

            string msg = "";
            try
            {
                // Modules match on both ModuleName and FileName and are ranked newest first by
                // ModuleVersion.
                List<Module> fileModules = catalog.Modules.Where(k => { return k.ModuleName == moduleName && k.FileName == fileName; }).OrderByDescending(k => { return k.ModuleVersion; }).ToList();

                //Disable all, mark all but the top 3 most recent for deletion
                int i = 0;
                foreach (Module m in fileModules)
                {
                    m.Enabled = false;
                    sbLog.Append("Disabling Assemblies " + m.ModuleName + " version " + m.ModuleVersion).Append(Environment.NewLine);

                    i++;
                    // InstalledCount stores the rank: five versions 5, 4, 3, 2, 1 get 1, 2, 3, -1,
                    // -1, all five are disabled, and DeleteOldModules later removes the two at -1.
                    m.InstalledCount = i;

                    if (i > 3)
                    {
                        m.InstalledCount = -1;
                    }
                }
            }
            catch (Exception e)
            {
                FormatException(e, ref msg);
            }
        }

        private void AddModule(Module m, ref ModuleCatalog catalog, ref StringBuilder sbLog)
        {
            // Non-settings modules are always appended, so several versions of one assembly can
            // sit in the catalog. A settings module merges into an existing settings module with
            // the same PackageInstallationGroupID, copying only version and publish date, and is
            // appended otherwise.
            if (m.SettingsModule)
            {
                if (catalog.Modules.Where(k => k.SettingsModule == true && k.PackageInstallationGroupID == m.PackageInstallationGroupID).Count() > 0)
                {
                    //"PackageInstallationGroupID == m.PackageInstallationGroupID" will only add one settings module per package installation
                    Module currentSetting = catalog.Modules.Where(k => k.SettingsModule == true && k.PackageInstallationGroupID == m.PackageInstallationGroupID).First();
                    currentSetting.ModuleVersion = m.ModuleVersion;
                    currentSetting.PublishDate = m.PublishDate;
                    currentSetting.SettingsModule = true;
                    sbLog.Append("Updating Module to catalog module:" + m.ModuleName + " version " + m.ModuleVersion + " settings module=Yes").Append(Environment.NewLine);
                }
                else
                {
                    catalog.Modules.Add(m);
                    sbLog.Append("Add Module to catalog module:" + m.ModuleName + " version " + m.ModuleVersion + " settings module=Yes").Append(Environment.NewLine);
                }
            }
            else { catalog.Modules.Add(m); }
        }

        private void AddInstalledPackage(InstalledPackage package, ref ModuleCatalog catalog)
        {
            // Settings packages merge on InstallationPackageGroupID, which is the download's
            // ModuleID, so reinstalling a settings download updates one record's version, dates
            // and repository instead of adding another; other packages are always appended.
            if (package.SettingsModule)
            {
                if (catalog.InstalledPackages.Count(k => { return k.SettingsModule && k.InstallationPackageGroupID == package.InstallationPackageGroupID; }) > 0)
                {
                    InstalledPackage current = catalog.InstalledPackages.First(k => k.SettingsModule && k.InstallationPackageGroupID == package.InstallationPackageGroupID);
                    current.Version = package.Version;
                    current.InstallDate = DateTime.Now;
                    current.PublishDate = package.PublishDate;
                    current.RepositoryID = package.RepositoryID;
                }
                else
                {
                    catalog.InstalledPackages.Add(package);
                }
            }
            else { catalog.InstalledPackages.Add(package); }
        }

        /// <summary>
        /// Wright the schema update flag to force a database update the next time the application restarts.
        /// </summary>
        /// <param name="assemblyName">Importatn to note that the assembly name must match the file name. 
        /// Example: For Remote.Modules.TestModule.dll the file name referenced 0 is Remote.Modules.TestModule</param>
        /// <param name="dev">indicate false to create the file in the settings directory to indicate that the proceedure should be performed on all
        /// machines that use shared settings.
        /// </param>
        public void WriteDatabaseSchemaUpdateFlag(string assemblyName, bool dev = false)
        {
            try
            {
                // With assemblyName Remote.Modules.TestModule.dll the file is the flag path plus a
                // timestamp plus _Remote.Modules.TestModule_SchemaUpdate.CFG, holding
                // Remote.Modules.TestModule. A name without a dot makes Substring throw; the catch
                // logs it and no flag is written.
                string fileName = Paths.DatabaseSchemaUpdateFlagPath + DateTime.Now.ToString("MMddyyyyhhmmssfffff") + "_" + assemblyName.Substring(0, assemblyName.LastIndexOf(".")) + "_SchemaUpdate.CFG";
                // In dev mode the file goes to the settings folder under the full assemblyName,
                // extension included, with no timestamp, so each write replaces the last one for
                // that assembly.
                if (dev) { fileName = Paths.SettingsPath + assemblyName + "__DEV_SchemaUpdate.CFG"; }
                var hydratedName = assemblyName.Substring(0, assemblyName.LastIndexOf(".")); //Strip the file extension
                File.WriteAllText(fileName, hydratedName);
                FileIOSecurity.AdjustReadWriteFile(fileName);
            }
            catch (Exception es)
            {
                Log("Error writing schema update flag: " + es.Message, priority: Client.Infrastructure.Adapters.Logging.Priority.High, traceType: Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Disable modules by package
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="packageID"></param>
        private void DisableModulePackage(string moduleID, string packageID, ref ModuleCatalog catalog, ref StringBuilder sblog)
        {
            // Both group and package ID must match, so only copies of this exact package within
            // this download's group are disabled.
            foreach (Module m in catalog.Modules.Where(k => { return k.PackageGroupID == moduleID && k.PackageID == packageID; }))
            {
                m.Enabled = false;
                sblog.Append("Disabling " + m.ModuleName + " version " + m.ModuleVersion).Append(Environment.NewLine);
            }
        }

        /// <summary>
        /// Enable specific package assemblies.
        /// </summary>
        /// <param name="packageID"></param>
        public void EnablePackageID(string packageID, ref ModuleCatalog catalog, ref StringBuilder sblog)
        {
            // Enables every catalog module with this PackageID, in any group or version.
            foreach (Module m in catalog.Modules.Where(k => { return k.PackageID == packageID; }))
            {
                m.Enabled = true;
                sblog.Append("Enabling " + m.ModuleName + " version " + m.ModuleVersion).Append(Environment.NewLine);
            }
        }

        private void EnablePackageIDs(List<string> s, ref ModuleCatalog catalog, ref StringBuilder sb)
        {
            // Runs EnablePackageID for each ID in order, sharing the catalog and log.
            foreach (string packageID in s) { EnablePackageID(packageID, ref catalog, ref sb); }
        }

        public void UpdateInstalledPackageGroupVersion(string moduleID, ModuleVersion version, string repositoryID, ref ModuleCatalog catalog, ref StringBuilder sblog)
        {
            // Every group with this ModuleID gets the version and repository; with no such group
            // nothing happens and none is created.
            if (catalog.InstalledPackageGroups.Where(k => { return k.ModuleID == moduleID; }).Count() > 0)
            {
                foreach (InstalledModule m in catalog.InstalledPackageGroups.Where(k => { return k.ModuleID == moduleID; }))
                {
                    m.Version = version;
                    m.RepositoryID = repositoryID;
                    sblog.Append("Updating package group version " + m.ModuleName + " version " + m.Version).Append(Environment.NewLine);
                }
            }
        }
        #endregion

        #region Download Method Parsers

        /// <summary>
        /// Verify that all files passed into the installer have been downloaded correctly.
        /// </summary>
        /// <param name="files"></param>
        private void CheckFilesAreDownloaded(List<DownloadFile> files)
        {
            // Problems for all files are collected into one multi-line message before throwing, so
            // every missing or empty download is reported at once; a zero-length file counts as
            // failed.
            string status = "";
            foreach (DownloadFile d in files)
            {
                if (!File.Exists(d.DownloadPath) || new FileInfo(d.DownloadPath).Length < 1)
                {
                    status += d.Name + "   file error.  File `" + d.DownloadPath + "` is missing or failed to download." + Environment.NewLine;
                }
            }
            if (status.Length > 0)
            {
                throw new Exception(status);
            }
        }

        /// <summary>
        /// Decompress a file
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private DecompressedDownloadedFile DecompressDownloadedFile(DownloadFile file, ref StringBuilder sbLog)
        {
            // A null file returns at once with only File set. Otherwise the download is copied to
            // a uniquely named temp zip and only that copy is extracted and later deleted; the
            // extraction folder under the module path keeps the TempModulePath prefix and is not
            // removed here.
            StringBuilder log = new StringBuilder();
            DecompressedDownloadedFile result = new DecompressedDownloadedFile();
            result.File = file;
            if (file == null) { return result; }

            // CreateTempCopy runs outside the try, so a missing download throws straight to the
            // caller instead of setting result.Error.
            string tempFileName = CreateTempCopy(file.DownloadPath);

            string extractionPath = Paths.ModulePath + TempModulePath + DateTime.Now.ToString("MMddyyyhhmmssfffff_" + System.Guid.NewGuid().ToString()) + "\\";

            sbLog.Append(file.Name + " decompression started to: ").Append(Environment.NewLine);
            sbLog.Append("\t" + extractionPath).Append(Environment.NewLine);
            try
            {
                result.DecompressionPath = extractionPath + "\\";

                try
                {
                    // A failed extraction is retried once with the same arguments; a second
                    // failure falls to the outer catch.
                    ZipFile.ExtractToDirectory(tempFileName, extractionPath);
                    sbLog.Append("decompression completed. ").Append(Environment.NewLine);
                }
                catch (Exception ex)
                {
                    sbLog.Append("Error:  Initial Decompression Failed: " + ex.Message).Append(Environment.NewLine);
                    sbLog.Append("Second Attempt:  " + file.Name + " decompression started").Append(Environment.NewLine);
                    ZipFile.ExtractToDirectory(tempFileName, extractionPath);
                    sbLog.Append("decompression completed. ").Append(Environment.NewLine);
                }
                Thread.Sleep(500);
                //Settings Installation================================================
                if (SettingsFileExists(extractionPath))
                {
                    // settingFile.XML is checked before package.config, so an archive holding both
                    // installs as settings.
                    sbLog.Append("Package contains settings file").Append(Environment.NewLine);
                    //File contains a settings instalation not a module install.
                    //Read this singles module install settings file
                    var packageSetting = ReadModuleSettingsFile(extractionPath);
                    //Extraction path destination is the module path + folder name in package settings.
                    var destinationPath = Paths.ModulePath + "\\" + packageSetting.Folder;
                    // The settings file's folder name is joined to the module path and rejected
                    // when it resolves outside it, for example a name of ..\x.
                    if (!IsWithinFolder(Paths.ModulePath, destinationPath))
                    {
                        throw new Exception("Settings folder name `" + packageSetting.Folder + "` does not resolve to a folder inside the module path.");
                    }
                    //Always verify that the stored folder name will be uniques since the folder value will be
                    //compared for modules in the catalog
                    destinationPath = GetFolder(destinationPath);

                    result.File = file;
                    // The whole extraction is copied into the fresh folder from GetFolder, and the
                    // result describes one settings module whose FileName is that folder name and
                    // whose version comes from the settings file.
                    CopyFolder(extractionPath, destinationPath, ref sbLog);
                    result.DecompressionPath = destinationPath;

                    Module pModule = new Module()
                    {
                        AssemblyName = "Settings." + packageSetting.Folder,
                        Dependency = "",
                        Enabled = true,
                        FileName = packageSetting.Folder,
                        Folder = destinationPath,
                        InitMode = Microsoft.Practices.Prism.Modularity.InitializationMode.WhenAvailable,
                        Missing = false,
                        ModuleName = file.Name,
                        ModuleVersion = packageSetting.Version,
                        SettingsModule = true
                    };
                    sbLog.Append("Copied module `" + pModule.AssemblyName + "` to folder `" + pModule.Folder + "` version " + pModule.ModuleVersion.ToString()).Append(Environment.NewLine);
                    result.Error = false;
                    result.Message = "Succcess";

                    result.Modules.Add(pModule);
                    // Actions run during decompression, before the catalog changes, and their
                    // failures are only logged, so they never mark this result as failed.
                    ExecuteSettingsActions(packageSetting, destinationPath, ref sbLog);
                }
                //Package Installation=================================================
                else if (PackageFileExists(extractionPath))
                {
                    sbLog.Append("Package contains package list file").Append(Environment.NewLine);
                    //File contains a installation file listing assemblies, versions, and dependencies
                    List<InstallPackage> packageFile = ReadPackageSettingsFile(extractionPath);
                    // An empty list covers both an empty package.config and one that failed to
                    // deserialize. The destination comes from the first entry only: ModuleName
                    // Tools with VersionNumber 1.2.0 gives ModulePath plus Tools\1.2.0, then made
                    // unique by GetFolder.
                    if (packageFile.Count == 0) { throw new Exception(file.Name + " (" + file.DownloadPath + ") package list is empty."); }
                    string destinationPath = Paths.ModulePath + packageFile[0].ModuleName + "\\" + packageFile[0].VersionNumber;
                    if (!IsWithinFolder(Paths.ModulePath, destinationPath))
                    {
                        throw new Exception(file.Name + " (" + file.DownloadPath + ") package module name or version does not resolve to a folder inside the module path.");
                    }

                    //Add the group folder to the folder to prevent clashes with folder and assembly names
                    destinationPath = GetFolder(destinationPath);

                    CopyFolder(extractionPath, destinationPath, ref sbLog);
                    sbLog.Append("Copy folder `" + extractionPath + "` to folder `" + destinationPath).Append(Environment.NewLine);

                    // Every listed file must resolve inside the destination and exist after the
                    // copy, or the whole download fails; all resulting modules share the one
                    // destination folder even if entries name different modules or versions.
                    foreach (InstallPackage package in packageFile)
                    {
                        string file2 = destinationPath + "\\" + package.ExtractFileName;
                        if (!IsWithinFolder(destinationPath, file2))
                        {
                            throw new Exception("File `" + package.ExtractFileName + "` does not resolve to a file inside the extraction path.");
                        }
                        if (!File.Exists(file2))
                        {
                            throw new Exception("File `" + file2 + "` missing from extraction path.  Please verify the file is included in the package and the package settings file is correct.");
                        }
                        Module newModule = new Module()
                        {
                            AssemblyName = package.AssemblyName,
                            Dependency = package.Dependency,
                            Enabled = true,
                            FileName = package.ExtractFileName,
                            Folder = destinationPath,
                            InitMode = package.InitMode,
                            Missing = false,
                            ModuleName = package.ModuleName,
                            ModuleVersion = new ModuleVersion(package.VersionNumber),
                        };
                        result.Modules.Add(newModule);
                        string mg = "Copied module `" + newModule.AssemblyName + "` to folder `" + newModule.Folder + "` version " + newModule.ModuleVersion.ToString();
                        sbLog.Append(mg).Append(Environment.NewLine);
                        Log(mg, priority: Client.Infrastructure.Adapters.Logging.Priority.Medium);
                    }
                }
                //Throw Error
                else
                {
                    // Neither settingFile.XML nor package.config was found in the archive root.
                    string msg = "Error installing: " + file.Name + " (" + file.DownloadPath + ") package file is missing.";
                    Log(msg, priority: Client.Infrastructure.Adapters.Logging.Priority.High, traceType: Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                    throw new Exception(msg);
                }
                //End check package file type================================
            }
            catch (Exception e)
            {
                // Any failure above sets Error, which makes InstallModules halt before touching
                // the catalog.
                string msg = "Error: ";
                FormatException(e, ref msg);
                sbLog.Append(msg).Append(Environment.NewLine);
                result.Error = true;
                result.Message = msg;
            }
            //Delete files
            tryDeleteFile(tempFileName);
            // The temp zip was deleted just above on both the success and the caught-failure
            // paths; the extraction folder remains.
            return result;
        }

        /// <summary>
        /// Both paths are made absolute with Path.GetFullPath, which resolves .. segments, and the
        /// base gets exactly one trailing separator before a case-insensitive prefix test. With
        /// base D:\M, D:\M\a\b passes, D:\M\..\x resolves to D:\x and fails, and D:\M2\a fails
        /// because the prefix is D:\M\. An empty base stands for the current directory.
        /// </summary>
        private static bool IsWithinFolder(string baseFolder, string candidate)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder).TrimEnd('\\', Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(candidate);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Recursive delete; every failure, including a missing folder, is ignored.
        /// </summary>
        private static void tryDeleteFolder(string s)
        {
            try
            {
                Directory.Delete(s, true);
            }
            catch (Exception) { }
        }

        private static void tryDeleteFile(string s)
        {
            try
            {
                int i = 0;
                // Up to seven attempts while the file still exists, pausing 50 ms after a delete
                // call and 200 ms after a failed one; all exceptions are swallowed, so the file
                // may still be there on return.
                while (File.Exists(s) && i < 7)
                {
                    i++;
                    try
                    {
                        File.Delete(s);
                        Thread.Sleep(50);
                    }
                    catch (Exception e) { Thread.Sleep(200); }
                }
            }
            catch (Exception) { }
        }

        private void Log(string msg, PriraVik.Client.Infrastructure.Adapters.Logging.Priority priority = PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType traceType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information)
        {
            // Writes only when a logger was injected and reports logging enabled; entries are
            // tagged Installer.
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(msg, "Installer", priority, 0, traceType);
            }
        }

        private void FormatException(Exception e, ref string msg)
        {
            // Appends the message of e and then, recursively, of each inner exception, each
            // followed by a newline: with msg Error: , an outer message Outer and an inner Inner
            // give Error: Outer, then Inner on the next line.
            if (msg == null) { msg = ""; }
            if (e != null) { msg += e.Message + "\n"; }
            if (e.InnerException != null)
            {
                FormatException(e.InnerException, ref msg);
            }
        }

        /// <summary>
        /// Install actions are prepared
        /// </summary>
        /// <param name="settingFile"></param>
        /// <param name="path"></param>
        private void ExecuteSettingsActions(ModuleSettingsFile settingFile, string path, ref StringBuilder sbLog)
        {
            // With no actions nothing runs and no message is shown.
            if (settingFile.ExecutionActions == null || settingFile.ExecutionActions.Count < 1)
            {
                sbLog.Append("Setting file does not contain any execute actions.").Append(Environment.NewLine);
                return;
            }
            // Waits three seconds before running anything; the message box is modal, so the
            // install pauses until OK is clicked, and its new topmost owner form keeps it above
            // other windows.
            Thread.Sleep(3000);
            if (settingFile.NotifyActionExecution)
            {
                System.Windows.Forms.MessageBox.Show(new System.Windows.Forms.Form() { TopMost = true }, settingFile.NotifyActionMessage,
                    "Module Install", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
            foreach (string action in settingFile.ExecutionActions)
            {
                // Doubled separators from the join are collapsed, and the resolved path must stay
                // inside the settings folder, otherwise this action is skipped with a logged error
                // and the next one runs.
                string toExecute = path + "\\" + action;
                toExecute = toExecute.Replace("\\\\", "\\").Trim();
                try
                {
                    if (!IsWithinFolder(path, toExecute))
                    {
                        throw new Exception("Action `" + action + "` does not resolve to a file inside the settings folder.");
                    }
                    sbLog.Append("Executing action: " + toExecute + " with wait for exit").Append(Environment.NewLine);
                    // The runas verb asks Windows to start the file elevated; .MSI actions get an
                    // empty verb so the default action for the file type handles them.
                    string runAs = "runas";
                    if (action.ToUpper().EndsWith(".MSI"))
                    {
                        runAs = "";
                    }

                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo = new System.Diagnostics.ProcessStartInfo();
                    p.StartInfo.FileName = toExecute;
                    p.StartInfo.Verb = runAs;

                    // Each process is awaited before the next starts, so actions run in listed
                    // order and the install thread blocks until each exits.
                    p.Start();
                    p.WaitForExit();
                    sbLog.Append("executed action has completed.").Append(Environment.NewLine);
                }
                catch (Exception e)
                {
                    sbLog.Append("Error executing action: " + e.Message).Append(Environment.NewLine);
                }

            }
        }

        /// <summary>
        /// Create a new folder not already taken
        /// </summary>
        /// <param name="idealname"></param>
        /// <returns></returns>
        private string GetFolder(string idealname)
        {
            // Doubled separators are collapsed and one trailing separator dropped before probing
            // for a free name.
            idealname = idealname.Replace("\\\\", "\\").Trim();
            if (idealname.EndsWith("\\")) { idealname = idealname.Substring(0, idealname.Length - 1); }
            string orgName = idealname;
            int i = 0;
            //Always verify that the stored folder name will be uniques since the folder value will be
            //compared for modules in the catalog
            while (Directory.Exists(idealname))
            {
                // With D:\M\Tools\1.2 and D:\M\Tools\1.2_copy_0 both taken, the loop ends at
                // D:\M\Tools\1.2_copy_1; numbering starts at 0 on the first clash.
                idealname = orgName + "_copy_" + i.ToString();
                i++;
            }
            // The folder is created before returning, so a later call cannot pick the same name;
            // the returned path ends with a separator.
            Directory.CreateDirectory(idealname);
            return idealname + "\\";
        }

        #endregion

        #region Help Methods

        /// <summary>
        /// Install help
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public List<InstallStatus> InstallHelp(List<DownloadFile> item)
        {
            // Same as the overload below, with a discarded log.
            StringBuilder sb = new StringBuilder();
            return InstallHelp(item, ref sb);
        }

        /// <summary>
        /// Install help
        /// </summary>
        /// <param name="item"></param>
        /// <param name="sbLog"></param>
        /// <returns></returns>
        public List<InstallStatus> InstallHelp(List<DownloadFile> item, ref StringBuilder sbLog)
        {
            List<InstallStatus> status = new List<InstallStatus>();
            InstallStatus stat = new InstallStatus();
            // A null list yields one error status and the help log is still written.
            if (item == null) { Log("Help item is null.", priority: PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, traceType: Client.Infrastructure.Adapters.Logging.TraceEventType.Error); stat.Error = true; stat.Message = "Help item is null"; status.Add(stat); TryLogInstall(sbLog.ToString(), HelpLogFile); return status; }
            PriraVik.Client.Infrastructure.Help.HelpFileCatalog catalog = new PriraVik.Client.Infrastructure.Help.HelpFileCatalog();
            catalog.Load();

            // Only Help items are processed, each with its own status, so one failure does not
            // stop the others.
            foreach (DownloadFile file in item.Where(k => { return k.FileType == DownloadItemType.Help; }))
            {
                stat = new InstallStatus();
                try
                {
                    _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Installing " + file.Name + " Help File");
                    #region Process Download
                    //check that the file exists
                    if (File.Exists(file.DownloadPath))
                    {
                        // The download is copied to a temp zip and extracted into a fresh temp
                        // folder under the module path with the TempModulePath prefix; a failed
                        // extraction is retried once after 200 ms, and a second failure fails only
                        // this item.
                        string tempFile = CreateTempCopy(file.DownloadPath);
                        string tempFolder = Paths.ModulePath + TempModulePath + DateTime.Now.ToString("MMddyyyhhmmssfffff_" + System.Guid.NewGuid().ToString()) + "\\";
                        try
                        {
                            if (!Directory.Exists(tempFolder)) { Directory.CreateDirectory(tempFolder); }
                            sbLog.Append("Attempting help file decompression.").Append(Environment.NewLine);
                            ZipFile.ExtractToDirectory(tempFile, tempFolder);
                            sbLog.Append("Decompression complete").Append(Environment.NewLine);
                        }
                        catch (Exception ex0)
                        {
                            sbLog.Append("Error decompressing: " + file.DownloadPath + " attempting second decompression.").Append(Environment.NewLine);
                            Thread.Sleep(200);
                            ZipFile.ExtractToDirectory(tempFile, tempFolder);
                            sbLog.Append("2nd decompression complete.").Append(Environment.NewLine);
                        }

                        //Get install folder
                        string folder = Paths.HelpPath + "\\" + file.ModuleID + "\\";
                        // Files go to HelpPath plus ModuleID, created when missing; CopyFolder
                        // overwrites files already there.
                        sbLog.Append("Install Folder: ").Append(folder).Append(Environment.NewLine);
                        tryDeleteFile(folder); //If the file was there we delete it and continue
                        if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }//If the folder is not there create it
                        CopyFolder(tempFolder, folder, ref sbLog);

                        // Success requires the file named by UnzippedFileName, taking its file
                        // name part only, to be present in the install folder after the copy; the
                        // catalog entry stores UnzippedFileName as given.
                        if (File.Exists(folder + Path.GetFileName(file.UnzippedFileName)))
                        {
                            //add to help catalog
                            List<HelpFile> helps = new List<HelpFile>();
                            HelpFile h = new HelpFile();
                            h.FolderName = folder;
                            h.ModuleHelpFileID = file.ModuleID;
                            h.FileName = file.UnzippedFileName;

                            h.ModuleName = file.Name;
                            h.PublishDate = file.PublishDate;
                            // A missing version becomes a default ModuleVersion.
                            if (file.Version == null) { h.Version = new ModuleVersion(); } else { h.Version = file.Version; }
                            catalog.Add(h);

                            stat.Error = false;
                            stat.Message = "Installed help `" + file.UnzippedFileName + "`";
                        }
                        else
                        {
                            throw new Exception(file.Name + " was missing from the download package.");
                        }
                    } // end if file exists
                    else { throw new Exception(file.DownloadPath + " does not exist."); }
                    #endregion
                }
                catch (Exception e)
                {
                    stat.Error = true;
                    string msg = "Error installing help:";
                    FormatException(e, ref msg);
                    stat.Message = msg;
                    sbLog.Append(msg).Append(Environment.NewLine);
                }
                status.Add(stat);
            } // end  foreach

            // The catalog is saved once after all items, whatever their outcome, with up to five
            // attempts 500 ms apart; success clears keepTrying and also pushes i past the bound.
            // If all five fail, the per-item statuses still come back and the failure shows only
            // in the log.
            bool keepTrying = true;
            for (int i = 0; keepTrying && i < 5; i++)
            {
                try
                {
                    sbLog.Append("->Catalog save attempt: ").Append(i.ToString()).Append(Environment.NewLine);
                    catalog.Save();
                    keepTrying = false;
                    i = 50;
                    sbLog.Append("Help catalog saved.").Append(Environment.NewLine);
                }
                catch (Exception e)
                {
                    sbLog.Append("Error saving help catalog: " + e.Message + " sleeping 500ms and attempting again").Append(Environment.NewLine);
                    System.Threading.Thread.Sleep(500);
                }
            }
            TryLogInstall(sbLog.ToString(), HelpLogFile);
            return status;
        }

        #endregion

        #region EULA Methods
        /// <summary>
        /// Install EULAs
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public List<InstallStatus> InstallEULAs(List<DownloadFile> item)
        {
            // Same as the overload below, with a discarded log.
            StringBuilder sb = new StringBuilder();
            return InstallEULAs(item, ref sb);
        }

        /// <summary>
        /// Install EULAs
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public List<InstallStatus> InstallEULAs(List<DownloadFile> item, ref StringBuilder sbLog)
        {
            List<InstallStatus> status = new List<InstallStatus>();
            InstallStatus stat = new InstallStatus();
            // A null list yields one error status and the EULA log is still written.
            if (item == null) { Log("EULA item is null.", priority: PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, traceType: Client.Infrastructure.Adapters.Logging.TraceEventType.Error); stat.Error = true; stat.Message = "EULA item is null"; status.Add(stat); TryLogInstall(sbLog.ToString(), EULALogFile); return status; }
            PriraVik.Client.Infrastructure.ModuleRepository.EULACatalog catalog = new PriraVik.Client.Infrastructure.ModuleRepository.EULACatalog();
            catalog.Load();

            // EULA downloads are not decompressed: the downloaded file itself is copied into
            // EULAPath under the file name part of UnzippedFileName; only EULA items are
            // processed, each with its own status.
            foreach (DownloadFile file in item.Where(k => { return k.FileType == DownloadItemType.EULA; }))
            {
                stat = new InstallStatus();
                _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Installing " + file.Name + " EULA");
                try
                {
                    #region Process Download
                    //check that the file exists
                    if (File.Exists(file.DownloadPath))
                    {
                        //Get install folder
                        string folder = Paths.EULAPath;
                        sbLog.Append("Install Folder: ").Append(folder).Append(Environment.NewLine);
                        if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }//If the folder is not there create it
                        string outputFile = folder + Path.GetFileName(file.UnzippedFileName);
                        // An existing file is deleted first because File.Copy here does not
                        // overwrite; if all delete retries fail, the copy throws and only this
                        // item fails.
                        if (File.Exists(outputFile))
                        {
                            sbLog.Append("Trying to remove existing eula file`" + outputFile).Append(Environment.NewLine);
                            tryDeleteFile(outputFile);
                        }
                        Thread.Sleep(200);
                        sbLog.Append("Attempting copy of `" + outputFile).Append(" from ").Append(file.DownloadPath).Append(Environment.NewLine);
                        File.Copy(file.DownloadPath, outputFile);
                        sbLog.Append("Copy Completed.").Append(Environment.NewLine);
                        FileIOSecurity.AdjustReadWriteFile(outputFile);

                        _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Copying " + file.DownloadPath + " EULA");

                        // The catalog entry uses the download's PackageID as UniqueEULAID and its
                        // ModuleID as EULAGroupID, pointing FilePath at the copied file.
                        if (File.Exists(outputFile))
                        {
                            //add to eula catalog
                            Client.Infrastructure.ModuleRepository.EulaItem eCopy = new Client.Infrastructure.ModuleRepository.EulaItem();
                            eCopy.DownloadFileName = file.Name;
                            eCopy.EULAGroupID = file.ModuleID;
                            eCopy.FilePath = outputFile;
                            eCopy.PublishDate = file.PublishDate;
                            eCopy.UniqueEULAID = file.PackageID;
                            eCopy.Version = file.Version;
                            eCopy.Title = file.Name;
                            catalog.Add(eCopy);
                            sbLog.Append("EULA addded to catalog.").Append(Environment.NewLine);
                            stat.Error = false;
                            stat.Message = "Installed EULA `" + outputFile + "`";
                        }
                        else
                        {
                            throw new Exception(file.Name + " was missing from the download package.");
                        }
                    } // end if file exists
                    else { throw new Exception(file.DownloadPath + " does not exist."); }
                    #endregion
                }
                catch (Exception e)
                {
                    stat.Error = true;
                    string msg = "Error installing EULA:";
                    FormatException(e, ref msg);
                    stat.Message = msg;
                    sbLog.Append(msg).Append(Environment.NewLine);
                }
                status.Add(stat);
            } // end  foreach
            // Same five-attempt save as for help files, run once after all items.
            bool keepTrying = true;
            for (int i = 0; keepTrying && i < 5; i++)
            {
                try
                {
                    sbLog.Append("->Catalog save attempt: ").Append(i.ToString()).Append(Environment.NewLine);
                    catalog.Save();
                    keepTrying = false;
                    i = 25;
                    sbLog.Append("EULA catalog saved.").Append(Environment.NewLine);
                }
                catch (Exception e)
                {
                    sbLog.Append("Error saving eula catalog: " + e.Message + " sleeping 500ms and attempting again").Append(Environment.NewLine);
                    System.Threading.Thread.Sleep(500);
                }
            }

            TryLogInstall(sbLog.ToString(), EULALogFile);
            return status;
        }

        #endregion

        #region - Image Methods -

        /// <summary>
        /// Install images
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public List<InstallStatus> InstallImages(List<DownloadFile> item)
        {
            // Same as the overload below, with a discarded log.
            StringBuilder sb = new StringBuilder();
            return InstallImages(item, ref sb);
        }

        /// <summary>
        /// Install images
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public List<InstallStatus> InstallImages(List<DownloadFile> item, ref StringBuilder sbLog)
        {
            List<InstallStatus> status = new List<InstallStatus>();
            InstallStatus stat = new InstallStatus();
            // A null list yields one error status and the image log is still written.
            if (item == null) { Log("Image item is null.", priority: PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, traceType: Client.Infrastructure.Adapters.Logging.TraceEventType.Error); stat.Error = true; stat.Message = "Image item is null"; status.Add(stat); TryLogInstall(sbLog.ToString(), ImageLogFile); return status; }
            // Images use a plain XML list of OnlineImageItem under the settings folder. A file
            // that cannot be read is ignored and the list starts empty, so the save below writes
            // only what this run adds.
            string folder = Paths.SettingsPath + "\\Images\\";
            string catalogFile = folder + "ImageCatalog.xml";
            if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }

            List<OnlineImageItem> catalog = new List<OnlineImageItem>();
            if (File.Exists(folder + "ImageCatalog.xml"))
            {
                try
                {
                    using (StreamReader fs = new StreamReader(catalogFile))
                    {
                        XmlSerializer xs = new XmlSerializer(catalog.GetType());
                        catalog = (List<OnlineImageItem>)xs.Deserialize(fs);
                    }
                }
                catch (Exception) { }
            }

            foreach (DownloadFile file in item.Where(k => { return k.FileType == DownloadItemType.Image; }))
            {
                stat = new InstallStatus();
                _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Installing image: " + file.Name);
                try
                {
                    #region Process Download
                    //check that the file exists
                    if (File.Exists(file.DownloadPath))
                    {
                        //File name may have unsupported directory characters.
                        //Keeping only the image name and extension.
                        //convert file name to proper
                        string fileName = Path.GetFileName(file.FileName);
                        // A .image suffix in any case is cut by six characters and tempImage_
                        // removed, so tempImage_logo.png.image becomes logo.png.
                        if (fileName.ToUpper().EndsWith(".IMAGE"))
                        {
                            fileName = fileName.Substring(0, fileName.Length - 6);
                        }
                        //removing the temp value from the name now that it is being used instead
                        fileName = fileName.Replace("tempImage_", "").Trim();

                        // The entry is appended before the copy, so it stays in the list even when
                        // the copy fails and this item's status turns to error; reinstalling the
                        // same image appends another entry.
                        OnlineImageItem ii = new OnlineImageItem();
                        ii.Description = file.Name;
                        ii.FileName = fileName;
                        ii.ImageGUID = file.ModuleID;
                        ii.PublishDate = file.PublishDate;
                        catalog.Add(ii);
                        stat.Error = false;
                        stat.Message = "Installed image: " + fileName;
                        //Get install folder
                        try
                        {
                            // The destination is ImagePath plus the cleaned name; an existing file
                            // is deleted first since File.Copy here does not overwrite. Failures
                            // here are caught locally, so the outer catch does not run for them.
                            string folder2 = Paths.ImagePath + fileName;
                            //removing the temp value from the name now that it is being used instead
                            folder2 = folder2.Replace("tempImage_", "");


                            if (File.Exists(folder2))
                            {
                                sbLog.Append("Attempting delete of existing file:").Append(folder2).Append(Environment.NewLine);
                                File.Delete(folder2);
                                sbLog.Append("Delete Completed.").Append(Environment.NewLine);
                            }

                            sbLog.Append("Attempting copy of image to: ").Append(folder2).Append("  from: ").Append(file.DownloadPath).Append(Environment.NewLine);
                            File.Copy(file.DownloadPath, folder2);
                            sbLog.Append("Copy Completed.").Append(Environment.NewLine);
                            FileIOSecurity.AdjustReadWriteFile(folder2);
                        }
                        catch (Exception e) { stat.Error = true; stat.Message = "Install failure image: " + fileName + ":  " + e.Message; sbLog.Append(stat.Message).Append(Environment.NewLine); }
                    } // end if file exists
                    else { throw new Exception(file.DownloadPath + " does not exist."); }
                    #endregion
                }
                catch (Exception e)
                {
                    stat.Error = true;
                    string msg = "Error installing Image:";
                    FormatException(e, ref msg);
                    stat.Message = msg;
                    sbLog.Append(msg).Append(Environment.NewLine);
                }
                status.Add(stat);
            } // end  foreach

            // Each attempt deletes the old catalog file and writes the whole list again, with up
            // to five attempts 500 ms apart.
            bool keepTrying = true;
            for (int i = 0; keepTrying && i < 5; i++)
            {
                try
                {
                    sbLog.Append("->Catalog save attempt: ").Append(i.ToString()).Append(Environment.NewLine);

                    if (File.Exists(catalogFile))
                    {
                        File.Delete(catalogFile);
                    }
                    using (StreamWriter fs = new StreamWriter(catalogFile))
                    {
                        XmlSerializer xs = new XmlSerializer(catalog.GetType());
                        xs.Serialize(fs, catalog);
                    }
                    FileIOSecurity.AdjustReadWriteFile(catalogFile);
                    sbLog.Append("Image catalog saved").Append(Environment.NewLine);
                    keepTrying = false;
                    i = 25;
                }
                catch (Exception e)
                {
                    sbLog.Append("Error saving image catalog: " + e.Message + " sleeping 500ms and attempting again").Append(Environment.NewLine);
                    System.Threading.Thread.Sleep(500);
                }
            }
            TryLogInstall(sbLog.ToString(), ImageLogFile);
            return status;
        }

        #endregion

        #region Copy Folder

        /// <summary>
        /// Copies the files of source into dest, then each subfolder recursively. A separator is
        /// appended to dest and doubled separators collapsed, which also cleans each recursive
        /// call's path: dest X\ and subfolder sub give X\\sub\ in the caller, X\\sub\\ after the
        /// append and X\sub\ after collapsing.
        /// </summary>
        private void CopyFolder(string source, string dest, ref StringBuilder sbLog)
        {
            //Verify that the destination path ends with the folder delimiter
            dest += "\\";
            // Files whose path contains any of these three names are not copied, at any depth.
            string fileToIgnore = @"[Content_Types].xml";
            string fileToIgnore2 = @"ZIPDirectoryProperties.xml";
            string fileToIgnore3 = @"ZIPFileProperties.xml";

            source = source.Replace("\\\\", "\\").Trim();
            dest = dest.Replace("\\\\", "\\").Trim();
            string up = @"..\";
            _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Creating Module Folder");
            // The destination is created when missing; log text strips the start and start1
            // prefixes.
            if (!Directory.Exists(dest)) { Directory.CreateDirectory(dest); sbLog.Append("Create Folder: ").Append(dest.Replace(start, "").Replace(start1, "")).Append(Environment.NewLine); }
            else { sbLog.Append("Destination Folder Exists: ").Append(dest.Replace(start, "").Replace(start1, "")).Append(Environment.NewLine); }

            if (Directory.Exists(source))
            {
                foreach (string file in Directory.GetFiles(source))
                {
                    if (!file.Contains(fileToIgnore) && !file.Contains(fileToIgnore2) && !file.Contains(fileToIgnore3))
                    {
                        string dfile = dest + Path.GetFileName(file);
                        try
                        {
                            // Existing files are overwritten. If a copy fails but a file of that
                            // name is already there, the failure is only logged and the walk goes
                            // on; otherwise the exception is rethrown and aborts the whole copy
                            // and the caller's install of this item.
                            File.Copy(file, dfile, true);
                            _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Copying  file: " + Path.GetFileName(dfile));
                            sbLog.Append("\tCopied: " + dfile.Replace(start, up).Replace(start1, up)).Append(Environment.NewLine);
                        }
                        catch (Exception e)
                        {
                            if (File.Exists(dfile)) { sbLog.Append(dfile.Replace(start, up).Replace(start1, up)).Append(" already existed.  Copy failed.").Append(Environment.NewLine); }//Failure might be due to read lock, ex: in use file was previously existing.
                            else
                            {
                                sbLog.Append("File copy fail: " + dfile.Replace(start, up).Replace(start1, up)).Append(Environment.NewLine);
                                sbLog.Append("... Abort copy folder. ").Append(e.Message).Append(Environment.NewLine);
                                throw e;
                            }
                        }
                        // Access is adjusted on the destination file even after a tolerated copy
                        // failure.
                        FileIOSecurity.AdjustReadWriteFile(dfile);
                    }
                }

                foreach (string folder in Directory.GetDirectories(source))
                {
                    string folderToCheck = folder.Trim();
                    if (folderToCheck.EndsWith("\\")) { folderToCheck = folderToCheck.Substring(0, folder.Length - 1); }
                    int i = folderToCheck.LastIndexOf("\\");
                    string ffolder = dest + folderToCheck.Substring(i) + "\\";
                    CopyFolder(folder, ffolder, ref sbLog);
                }
            }
        }

        #endregion

        #region Settings/Package File
        /// <summary>
        /// extractionPath ends with a separator, so the file name is appended directly. DTDs are
        /// prohibited and no resolver is set; a missing file makes StreamReader throw out of this
        /// method.
        /// </summary>
        private ModuleSettingsFile ReadModuleSettingsFile(string extractionPath)
        {
            ModuleSettingsFile s = new ModuleSettingsFile();
            string path = extractionPath + "settingFile.XML";
            XmlSerializer xs = new XmlSerializer(s.GetType());
            using (StreamReader sr = new StreamReader(path))
            {
                try
                {
                    using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        s = (ModuleSettingsFile)xs.Deserialize(xr);
                    }
                }
                catch (Exception e) { } // Failure to read is reported by the folder check below
            }
            if (s.Folder == null || s.Folder == "") { throw new Exception("Settings folder name was not specified in: " + path); }
            return s;
        }

        private bool SettingsFileExists(string extractionPath)
        {
            return File.Exists(extractionPath + "settingFile.XML");
        }

        /// <summary>
        /// The list comes from package.config in the extraction root; DecompressDownloadedFile
        /// rejects an empty result as an empty package list.
        /// </summary>
        private List<InstallPackage> ReadPackageSettingsFile(string extractionPath)
        {
            string path = extractionPath + "package.config";
            List<InstallPackage> s = new List<InstallPackage>();
            XmlSerializer xs = new XmlSerializer(s.GetType());
            using (StreamReader sr = new StreamReader(path))
            {
                try
                {
                    using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        s = (List<InstallPackage>)xs.Deserialize(xr);
                    }
                }
                catch (Exception e) { } // Failure to read returns an empty package list
            }
            return s;
        }

        private bool PackageFileExists(string extractionPath)
        {
            return File.Exists(extractionPath + "package.config");
        }

        private string CreateTempCopy(string fileName)
        {
            // Each candidate name holds a timestamp, a counter and a GUID; the counter rises while
            // a file of that name exists, then the source is copied without overwrite. A missing
            // source throws.
            string tempFileName = "";
            if (File.Exists(fileName))
            {
                int i = 0; //i is concatenated just in case the module is installed multiple times simultaneously
                tempFileName = buildTempModuleName(i);
                while (File.Exists(tempFileName)) { i++; tempFileName = buildTempModuleName(i); }
                File.Copy(fileName, tempFileName);
            }
            else
            {
                throw new Exception("File `" + fileName + "` does not exist.");
            }
            return tempFileName;
        }

        private string buildTempModuleName(int i = 0)
        {
            // Produces DownloadPath plus tempModule_, a timestamp, _, the counter, _, and a GUID
            // with its dashes removed, ending in .zip.
            string id = System.Guid.NewGuid().ToString().Replace("-", "");
            return Paths.DownloadPath + "tempModule_" + DateTime.Now.ToString("MMddyyyhhmmssfffff") + "_" + i.ToString() + "_" + id + ".zip";
        }

        private bool TryLogInstall(string s, string fileName)
        {
            // The new run's text goes first behind a timestamp header, followed by at most 800
            // lines of the previous file; with 1000 old lines the last 200 fall off.
            // Modules-folder prefixes in the text become ..\ first.
            try
            {
                s = s.Replace(start1, @"..\");
                s = s.Replace(start, @"..\");
                string hdr = DateTime.Now.ToString("MM.dd.yyyy hh:mm:ss") + Environment.NewLine;
                string[] headerLog = { };

                if (File.Exists(fileName))
                {
                    // The old file is read fully and deleted before rewriting; a write failure is
                    // ignored and still returns true, while a read failure returns false after 100
                    // ms.
                    headerLog = System.IO.File.ReadAllLines(fileName);
                    tryDeleteFile(fileName);
                }
                try
                {
                    using (StreamWriter ss = new StreamWriter(fileName))
                    {
                        ss.WriteLine(hdr + ":  " + s);
                        int j = headerLog.Length;
                        if (j > 800) { j = 800; }
                        for (int i = 0; i < j; i++) { ss.WriteLine(headerLog[i]); }
                    }
                }
                catch (Exception) { }
                return true;
            }
            catch (Exception e)
            {
                Thread.Sleep(100);
                return false;
            }
        }

        #endregion

        #region Shell Install

        public void ShellCleanUpOldVersions(ref StringBuilder sbLog, ref Client.Infrastructure.ModuleRepository.ShellCatalog catalog)
        {
            // Keeps the active version and the two below it: with versions 7, 6, 5, 4, 3 and
            // active 6, version 7 is dropped from the list, 6, 5 and 4 are kept, and 3 is removed.
            // Three or fewer candidates means nothing is removed.
            var m = catalog.ShellVersions.OrderByDescending(k => { return k.ShellVersion; }).ToList();
            var j = catalog.ActiveVersion;
            m.RemoveAll(k => { return k.ShellVersion > j; });
            if (m.Count > 3) { m.RemoveRange(0, 3); } else { return; }

            foreach (var d in m)
            {
                // Only the compressed file is deleted; the catalog entry is removed whether or not
                // that file existed.
                if (File.Exists(d.ShellCompressedFile))
                {
                    sbLog.Append("Removing old shell: " + d);
                    tryDeleteFile(d.ShellCompressedFile);
                }
                catalog.ShellVersions.Remove(d);
            }
        }





        #region Methods
        private void WriteShellNewInstallFolder(string folder)
        {
            // Reads ShellInstallStatus.XML when present so its other fields survive, sets
            // InstallNewShell and the new folder, then deletes and rewrites the file; a read
            // failure starts from a fresh status object.
            ShellInstallStatus status = new ShellInstallStatus();
            string fileName = Paths.SettingsPath + "ShellInstallStatus.XML";
            XmlSerializer xs = new XmlSerializer(typeof(ShellInstallStatus));
            if (File.Exists(fileName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(fileName))
                    {
                        status = (ShellInstallStatus)xs.Deserialize(sr);
                    }
                }
                catch (Exception e) { } // Failure to read catalog, we don't care we are writing a new one
            }
            status.InstallNewShell = true;
            status.InstallNewShellPath = folder;
            if (File.Exists(fileName)) { File.Delete(fileName); }
            using (StreamWriter sr = new StreamWriter(fileName))
            {
                xs.Serialize(sr, status);
            }
            FileIOSecurity.AdjustReadWriteFile(fileName);
            xs = null;
        }
        #endregion

        /// <summary>
        /// Install the shell 
        /// </summary>
        /// <param name="files">Must be of downloaded type shell</param>
        /// <param name="sbLog"></param>
        /// <returns></returns>
        public InstallStatus InstallShell(DownloadFile files, ref StringBuilder sbLog)
        {
            // CheckFilesAreDownloaded throws for a missing or empty file before the type check,
            // sending those cases to the catch; the two early returns below skip writing the shell
            // log.
            string log = Paths.LoggingPath + "\\ShellInstall.log";
            InstallStatus stat = new InstallStatus();
            try
            {
                CheckFilesAreDownloaded(new List<DownloadFile>() { files });
                _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Toolbox Shell Install:  " + files.Version);
                if (files.FileType != DownloadItemType.Shell)
                {
                    sbLog.Append("Shell install failed because supplied package was not a shell installer.").Append(Environment.NewLine);
                    return new InstallStatus() { Error = true, Message = "File supplied was not a shell package." };
                }
                if (!File.Exists(files.DownloadPath))
                {
                    sbLog.Append("Shell install failed because the supplied file is missing `" + files.DownloadPath + "`").Append(Environment.NewLine);
                    stat.Error = true;
                    stat.Message = "The compressed package file is missing.";
                    return stat;
                }
                Log("Shell install starting");
                var pubDate = DateTime.Now;
                if (files.PublishDate.HasValue)
                {
                    pubDate = files.PublishDate.Value;
                }
                // Doubled separators are collapsed, but a path that began with two backslashes
                // gets one prepended back, so a network path keeps its leading pair.
                files.DownloadPath = (files.DownloadPath.StartsWith("\\\\") ? "\\" : "") + files.DownloadPath.Replace("\\\\", "\\");
                // The archive is kept in the shell folder as v, the version, a dash, the publish
                // date in yyyyMMdd_mmss and .ZIP, replacing a file of the same name.
                string fileName = "v" + files.Version.ToString() + "-" + pubDate.ToString("yyyyMMdd_mmss") + ".ZIP";
                string shellCompressedOutputFile = Paths.ShellPath + fileName;
                if (File.Exists(shellCompressedOutputFile))
                {
                    File.Delete(shellCompressedOutputFile);
                }
                sbLog.Append("Copying shell installer to: " + shellCompressedOutputFile).Append(Environment.NewLine);
                File.Copy(files.DownloadPath, shellCompressedOutputFile);
                sbLog.Append("Copy Complete").Append(Environment.NewLine);
                //for failed removals from before.
                try
                {
                    // ShellToInstall folders left by earlier runs are deleted first, ignoring
                    // failures; the test strips the shell path and checks the remaining prefix.
                    var directories = System.IO.Directory.GetDirectories(Client.Infrastructure.Paths.ShellPath);
                    foreach (var d in directories)
                    {
                        if (d.Replace(Client.Infrastructure.Paths.ShellPath, "").StartsWith("ShellToInstall"))
                        {
                            tryDeleteFolder(d);
                        }
                    }
                }
                catch (Exception) { }
                // The extraction folder's name holds date, minute and second; it is recreated
                // empty, and extraction from the downloaded file is retried once.
                string extractionPath = Paths.ShellPath + "ShellToInstall_" + DateTime.Now.ToString("yyyyMMdd_mmss") + "\\";
                if (Directory.Exists(extractionPath)) { Directory.Delete(extractionPath, true); }
                Directory.CreateDirectory(extractionPath);
                System.Threading.Thread.Sleep(200);
                try
                {
                    ZipFile.ExtractToDirectory(files.DownloadPath, extractionPath);
                    sbLog.Append("Shell Decompressed to `" + extractionPath + "`").Append(Environment.NewLine);
                }
                catch (Exception e)
                {
                    string msg = "";
                    FormatException(e, ref msg);
                    sbLog.Append("Shell Decompress Failed: " + msg).Append(Environment.NewLine);
                    ZipFile.ExtractToDirectory(files.DownloadPath, extractionPath);
                    sbLog.Append("Shell Decompressed to `" + extractionPath + "`").Append(Environment.NewLine);
                }

                // The folder is recorded before the catalog update, so a catalog failure after
                // this point still leaves the new shell recorded for install while the method
                // reports an error.
                WriteShellNewInstallFolder(extractionPath);

                var shellCat = new Client.Infrastructure.ModuleRepository.ShellCatalogItem();
                shellCat.ShellCompressedFile = shellCompressedOutputFile;
                shellCat.ShellVersion = files.Version;
                if (files.PublishDate.HasValue) { shellCat.PublishDate = files.PublishDate.Value; }
                else { shellCat.PublishDate = DateTime.Now; }
                var catalog = new Client.Infrastructure.ModuleRepository.ShellCatalog();

                catalog.Load();
                catalog.AddShell(shellCat);
                // The new version becomes active before cleanup, so versions above it are never
                // removed and it counts among the three kept.
                catalog.ActiveVersion = shellCat.ShellVersion;
                ShellCleanUpOldVersions(ref sbLog, ref catalog);

                sbLog.Append("Attempting shell catalog save.").Append(Environment.NewLine);
                catalog.Save();
                sbLog.Append("Shell catalog saved with version " + shellCat.ShellVersion).Append(Environment.NewLine);
                stat.Error = false;
                stat.Message = "Installed shell: " + shellCat.ShellVersion.ToString();
                Log("Shell install complete");
            }
            catch (Exception e)
            {
                string msg = "Error: ";
                FormatException(e, ref msg);
                sbLog.Append(msg).Append(Environment.NewLine);
                stat.Error = true;
                stat.Message = msg;
            }
            TryLogInstall(sbLog.ToString(), log);
            return stat;
        }
        #endregion
        #region - Core Libary Methods -

        /// <summary>
        /// Handles the installaion of core libaray items (All items other than the Toolbox Shell)
        /// </summary>
        /// <param name="files"></param>
        /// <param name="sbLog"></param>
        /// <returns></returns>
        public List<InstallStatus> InstallCoreLibrary(List<DownloadFile> files, ref StringBuilder sbLog)
        {
            // Only CoreLibrary items are handled; if any is missing or empty,
            // CheckFilesAreDownloaded throws and one general error status stands for all of them.
            string log = Paths.LoggingPath + "CoreLibraryInstall.log";
            List<InstallStatus> returnResult = new List<InstallStatus>();
            List<DownloadFile> coreFiles = files.Where(k => { return k.FileType == DownloadItemType.CoreLibrary; }).ToList();

            try
            {

                CheckFilesAreDownloaded(coreFiles);

                foreach (DownloadFile file in coreFiles)
                {
                    InstallCoreLibraryItem core = new InstallCoreLibraryItem()
                    {
                        FileName = file.DownloadPath
                    };
                    CoreLibarayItem coreItem = core;
                    coreItem.InstallDate = DateTime.Now;
                    coreItem.ItemGUID = file.FileUniqueID;
                    coreItem.LibraryGUID = file.ModuleID;
                    coreItem.LibraryName = file.Name;
                    coreItem.SubFolder = file.SubFolder;
                    coreItem.Version = file.Version;

                    _EventAggregator.GetEvent<ModuleManager.Events.StartedToInstallModule>().Publish("Core Library Install:  " + file.Name);

                    string coreFolderPath = Paths.CoreLibraryInstallPath;
                    // Each item gets one base name of timestamp plus GUID, shared by its zip copy
                    // and its _CoreToInstall.XML request in the core install folder.
                    string catalogName = DateTime.Now.ToString("MMddyyyhhmmssfffff") + System.Guid.NewGuid().ToString();
                    string catalog = coreFolderPath + catalogName + "_CoreToInstall.XML";
                    string fileName = coreFolderPath + catalogName + ".ZIP";

                    //copy file to install root folder
                    if (File.Exists(file.DownloadPath))
                    {
                        InstallStatus status = new InstallStatus();
                        try
                        {
                            sbLog.Append("Core file exists: `" + file.FileName + "` attempting copy").Append(Environment.NewLine);
                            // The download is copied without overwrite, the downloaded file
                            // deleted with retries, and core.FileName pointed at the copy before
                            // core is serialized as the install request.
                            File.Copy(file.DownloadPath, fileName);
                            sbLog.Append("Core file copied: `" + file.FileName + "` to `" + fileName).Append(Environment.NewLine);
                            tryDeleteFile(file.DownloadPath);
                            core.FileName = fileName;
                            FileIOSecurity.AdjustReadWriteFile(fileName);

                            //add install request to the install queue.
                            using (StreamWriter ss = new StreamWriter(catalog))
                            {
                                XmlSerializer xs = new XmlSerializer(core.GetType());
                                xs.Serialize(ss, core);
                            }

                            FileIOSecurity.AdjustReadWriteFile(catalog);
                            sbLog.Append("Core install reference written to " + catalog).Append(Environment.NewLine);

                            //Force an update to the probe path configuration on next system start
                            var config = new ShellLaunchConfiguration();
                            config.UpdateProbePath = true;
                            sbLog.Append("Core assembly probe path updated").Append(Environment.NewLine);

                            status.Error = false;
                            status.Message = "Installed: Toolbox restart required.";
                        }
                        catch (Exception e)
                        {
                            string msg = "";
                            FormatException(e, ref msg);
                            sbLog.Append("Error installing core file: " + msg + " file" + file.DownloadPath);
                            status.Error = true;
                            status.Message = "Error installing core file: " + msg + " file" + file.DownloadPath;
                        }
                        // Each item that reached the copy adds one status; an item whose download
                        // vanished after the check adds only a log line.
                        returnResult.Add(status);
                    }
                    else
                    {
                        sbLog.Append("Unable to install core item due to file `" + file.FileName + "` not existing.").Append(Environment.NewLine);
                    } //end if file exites                    
                }
            }
            catch (Exception e)
            {
                InstallStatus status = new InstallStatus();
                status.Error = true;
                string msg = "";
                FormatException(e, ref msg);
                status.Message = msg;
                sbLog.Append("Core library general error: " + msg);
                returnResult.Add(status);
            }
            TryLogInstall(sbLog.ToString(), log);

            return returnResult;

        }

        #endregion


    }
}
