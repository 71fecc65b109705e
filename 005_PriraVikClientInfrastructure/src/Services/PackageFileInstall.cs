/*
 * Installs shell packages and module packages from zip archives onto the client's disk and records
 * them in XML catalogs. InstallShell copies one archive into the shell folder, unpacks it into a
 * fresh ShellToInstall_ folder, marks that folder in ShellInstallStatus.XML as pending, and makes
 * its version active in the shell catalog. InstallCompressedFiles unpacks each module archive
 * through InstallCompressedFile, then edits a single loaded ModuleCatalog through the private
 * overloads (disable superseded entries, add packages and modules, prune dead ones, re-enable the
 * new ones) and saves it once. Each public single-purpose method instead runs its own load, edit
 * and save cycle on a fresh catalog. Progress and errors go to a rolling install log file and to
 * the optional logger.
 */
using System;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modules;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using System.IO;
using PriraVik.Compression;
using Unity;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using ModuleCatalog = PriraVik.Client.Infrastructure.Modules.ModuleCatalog;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;

using Module = PriraVik.Client.Infrastructure.Modules.Module;
namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Obsolete!  DO NOT USE!
    ///   This is the original package file install as well as attempts at updating it.
    /// </summary>
    [Obsolete]
    public class PackageFileInstall : IPackageInstall
    {
        /// <summary>
        /// Prefix of the scratch extraction folder that InstallCompressedFile creates under
        /// Paths.ModulePath; the rest of the folder name is formatted from the current time, so
        /// repeated installs get separate folders.
        /// </summary>
        public const string TempModulePath = "GarbageTempModule_";

        /// <summary>
        /// Injected collaborators. Of these, only _Logger is read in this class, through Log, which
        /// tolerates it being null.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private Adapters.Logging.ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Stores the dependencies without checking them. A null logger is acceptable because Log
        /// tests for it before every use.
        /// </summary>
        public PackageFileInstall(IEventAggregator eventAggregator, IUnityContainer container, Adapters.Logging.ILogger logger
            ,IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Logger = logger;
            _Container = container;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Accepts exactly one existing archive path. Bad input returns an InstallStatus with Error
        /// set, but failures in copying, extracting or saving the catalog propagate as exceptions.
        /// Files[0] is rewritten in place, so the caller sees the normalized path afterwards.
        /// </summary>
        public InstallStatus InstallShell(InstallCompressedFiles files)
        {
            InstallStatus ret = new InstallStatus();
            Log("Shell install starting", Priority.Low, TraceEventType.Information);
            // A null container, a null list, an empty list and a list of two or more paths all
            // fail with the same message.
            if (files == null || files.Files == null || files.Files.Count != 1)
            {
                ret.Error = true;
                ret.Message = "Only one compressed package file may be specified for shell installation";
                return ret;
            }
            if(!File.Exists(files.Files[0]))
            {
                ret.Error = true;
                ret.Message = "The compressed package file is missing.";
                return ret;
            }
            
            // A supplied publish date names the stored archive; otherwise the current local time
            // does.
            DateTime datetime = DateTime.Now;
            if (files.PublishDate.HasValue) datetime = files.PublishDate.Value;

            // Collapses every doubled backslash to one. That would also shrink a network-share
            // prefix to a single backslash, so one backslash is put back when the path began with
            // two. For example, \\srv\pkg\\a.zip becomes \srv\pkg\a.zip after Replace, and
            // \\srv\pkg\a.zip once the prefix is restored.
            files.Files[0] = (files.Files[0].StartsWith("\\\\") ? "\\" : "") + files.Files[0].Replace("\\\\", "\\");
            //move installation file to the shell installation drop folder
            string trueFileName = "v" + files.Version.ToString() + "-" + datetime.ToString("yyyyMMdd_mmss") + ".ZIP";
            // The name is "v", the version text, "-", then the date as year, month and day, an
            // underscore, minutes and seconds, with no hour. Two publishes of one version on the
            // same day at matching minute and second therefore map to one file name.
            string shellFile = Paths.ShellPath + trueFileName;
            // File.Copy without the overwrite flag throws when the target exists, so a same-named
            // archive is removed first.
            if (File.Exists(shellFile)) File.Delete(shellFile);
            File.Copy(files.Files[0], shellFile);

            string newInstallFolder;
            //clean out any old ShellToInstall folders.
            try
            {
                // Every directory directly under Paths.ShellPath whose name starts with
                // "ShellToInstall" is a previously staged shell and is removed. The name test
                // relies on GetDirectories returning paths that start with Paths.ShellPath exactly
                // as written. Errors deleting a folder are swallowed by tryDeleteFolder, and
                // enumeration errors by the empty catch.
                foreach (string p in Directory.GetDirectories(Paths.ShellPath))
                {
                    string j = p.Replace(Paths.ShellPath, "");
                    if (j.StartsWith("ShellToInstall"))
                    {
                        tryDeleteFolder(p);
                    }
                }
            }
            catch(Exception e)
            {
            }
            // Named from the current time rather than the publish date, in the same format without
            // the hour. The trailing backslash lets file names be appended directly.
            newInstallFolder = Paths.ShellPath + "ShellToInstall_" + DateTime.Now.ToString("yyyyMMdd_mmss") + "\\";
            // A folder left by a run at the same minute and second is wiped so that extraction
            // starts empty.
            if (Directory.Exists(newInstallFolder))
            {
                //Error - there's a folder name conflict and we don't wanna mess stuff up
                Directory.Delete(newInstallFolder, true);
            }
            Directory.CreateDirectory(newInstallFolder);
            
            //unzip new installation package, place in Install folder
            CompressionInfo info = new CompressionInfo();
            // The directory and the file name are split out of the normalized path because
            // DecompressFiles takes them as separate arguments.
            info.CompressedFileName = Path.GetFileName(files.Files[0]);
            info.DestinationDirectory = Path.GetDirectoryName(newInstallFolder + "\\"); 
            info.IncludeSubdirectories = true;
            info.OverwriteDestinationDirectory = true;
            info.SearchPattern = "*.*";
            info.SourceDirectory = Path.GetDirectoryName(files.Files[0]);
            CompressionManager compressor = new CompressionManager();
            // A short pause before reading the archive that was copied moments earlier.
            System.Threading.Thread.Sleep(200);
            try
            {
                compressor.DecompressFiles(info.SourceDirectory, newInstallFolder, info.CompressedFileName, true);
            }
            catch(Exception z)
            {
                // retry once, the package may still be locked...
                string msg = "";
                FormatException(z, ref msg);
                // A single retry for an archive that may still be locked. It is not guarded, so a
                // second failure reaches the caller after the archive copy and the staged folder
                // already exist.
                compressor.DecompressFiles(info.SourceDirectory, newInstallFolder, info.CompressedFileName, true);
            }
            //write new installation folder in settings path ShellInstallStatus.XML
            WriteShellNewInstallFolder(newInstallFolder);
                        
            //Update the ShellCatalog.XML
            ShellCatalogItem shell = new ShellCatalogItem();
            // The catalog records the copy inside the shell folder, not the caller's source path.
            // ShellCleanUpOldVersions therefore deletes only archives this method placed there.
            shell.ShellCompressedFile = shellFile;
            shell.ShellVersion = files.Version;
            // Read again from files rather than reusing datetime, so without a publish date this
            // timestamp can differ slightly from the one in the archive name.
            if (files.PublishDate.HasValue) shell.PublishDate = files.PublishDate.Value;
            else shell.PublishDate = DateTime.Now;

            ShellCatalog catalog = new ShellCatalog();
            catalog.Load();
            // AddShell runs before ActiveVersion is set, so the new version becomes active even
            // when a higher version is already listed. Save has to come before
            // ShellCleanUpOldVersions, because that method loads the catalog from disk.
            catalog.AddShell(shell);
            catalog.ActiveVersion = shell.ShellVersion;
            catalog.Save();
            ShellCleanUpOldVersions();

            ret.Error = false;
            ret.Message = "Installed shell: " + shell.ShellVersion.ToString();

            // The same completion text goes to both the install log file and the logger.
            LogModuleInstall("Shell install complete");
            Log("Shell install complete", Priority.Low, TraceEventType.Information);
            return ret;
        }

        /// <summary>
        /// Keeps every other setting in ShellInstallStatus.XML and only sets the pending-install
        /// flag and folder. A missing or unreadable file falls back to a default
        /// ShellInstallStatus, so a corrupt status file is replaced rather than blocking the
        /// install.
        /// </summary>
        private void WriteShellNewInstallFolder(string folder)
        {

            ShellInstallStatus status = new ShellInstallStatus();
            string file = Paths.SettingsPath + "ShellInstallStatus.XML";
            XmlSerializer ser = new XmlSerializer(typeof(ShellInstallStatus));
            if (File.Exists(file))
            {
                try
                {
                    using (StreamReader reader = new StreamReader(file))
                    {
                        status = (ShellInstallStatus)ser.Deserialize(reader);
                    }
                }
                catch(Exception e)
                {
                    
                }
            }
            status.InstallNewShell = true;
            status.InstallNewShellPath = folder;
            // The old file is deleted so the serialized status is written to a newly created file.
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            using (StreamWriter writer = new StreamWriter(file))
            {
                ser.Serialize(writer, status);
            }
            FileIOSecurity.AdjustReadWriteFile(file);
            ser = null;
        }

        /// <summary>
        /// Sorts newest first, drops versions above the active one from consideration, keeps the
        /// first three remaining, and deletes the rest. Example: catalog 6,5,4,3,2,1 with active 5
        /// gives 5,4,3,2,1; RemoveRange removes 5,4,3 from the list, so the archives of 2 and 1 are
        /// deleted. Version 6 stays because it was only left out of the list.
        /// </summary>
        public void ShellCleanUpOldVersions()
        {
            ShellCatalog catalog = new ShellCatalog();
            catalog.Load();
            //delete old shell packages
            List<ShellCatalogItem> versions = catalog.ShellVersions.OrderByDescending(k => k.ShellVersion).ToList();
            ModuleVersion activeVersion = catalog.ActiveVersion;
            //remove anything above the currently active version - This should be almost impossible... having a higher version than the active version
            versions.RemoveAll(k => k.ShellVersion > activeVersion);
            //keep the last 3 versions below the current version.
            if (versions.Count > 3)
            {
                // With three or fewer versions at or below the active one, the method returns
                // without saving, and the catalog file is left as loaded.
                versions.RemoveRange(0, 3);
            }
            else return;  //short circuit, we don't have more than 3 versions in the catalog.

            //Delete zip files that are expendable.
            //shell folders will be cleaned up by the shell.
            foreach (ShellCatalogItem o in versions)
            {
                // File deletion is best effort. The catalog entry is removed even when the archive
                // was already gone or could not be deleted.
                if (File.Exists(o.ShellCompressedFile))
                {
                    tryDeleteFile(o.ShellCompressedFile);
                }
                // Removal from ShellVersions works because ToList copied references to the same
                // items the catalog holds.
                catalog.ShellVersions.Remove(o);
            }
            catalog.Save();
        }




        /// <summary>
        /// First checks that every path exists, listing each missing one in Message, and returns
        /// before touching anything. It then processes all archives against one loaded catalog and
        /// saves once at the end. An exception thrown by InstallCompressedFile escapes before that
        /// Save, so catalog edits from earlier archives in the same call are lost, while their
        /// extracted folders stay on disk.
        /// </summary>
        public InstallStatus InstallCompressedFiles(InstallCompressedFiles Files)
        {
            List<string> files = Files.Files;
            string moduleName = Files.ModuleName;
            string moduleID = Files.ModuleID;
            DateTime? publishDate = Files.PublishDate;
            bool autoUpdate = Files.AutoUpdate;
            ModuleVersion version = Files.Version;
            // Starts from the requested version, or an empty ModuleVersion when none is given, and
            // is raised to the highest ModuleVersion among the installed modules.
            ModuleVersion highVersion = new ModuleVersion();
            if (Files.Version == null)
            {
                highVersion = new ModuleVersion();
            }
            else
            {
                highVersion = Files.Version;
            }
            string repositoryID = "";
            // A null repository ID becomes an empty string; any other value is trimmed.
            if (Files.RepositoryID != null)
            {
                repositoryID = Files.RepositoryID.Trim();
            }
            // package the variables up to send into the installcompratedfile 
            InstallStatus ret = new InstallStatus();

            // Defaulted here so the later publishDate.Value reads cannot fail.
            if (publishDate == null) publishDate = DateTime.Now;
            //Verify that source files exist
            //  Result list all installed files and appends errors. 
            if (files == null || files.Count == 0)
            {
                ret.Error = true;
                ret.Message = "No compressed files we sent to the installation method.";
                return ret;
            }
            foreach (string f in files)
            {
                if (!File.Exists(f))
                {
                    ret.Error = true;
                    ret.Message = ret.Message + f + " is missing.\n";
                }
            }
            if (ret.Error) return ret;

            
            
            //Unpack module, fill list of ModuleInfo items
            List<string> installed = new List<string>();
            List<string> enabledPackageIDs = new List<string>();
            // One GUID per call ties together every module installed by this call, while moduleID
            // identifies the logical package across separate installs.
            string installationPackageGroupID = System.Guid.NewGuid().ToString();
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();

            foreach (string packageFilePath in files)
            {
                LogModuleInstall("Starting install of: " + packageFilePath);
                Log("Starting install of: " + packageFilePath, Priority.Low, TraceEventType.Information);
                // Settings modules take moduleName as their ModuleName. Package modules take the
                // name from their package.config.
                List<Module> modules = InstallCompressedFile(packageFilePath, moduleName);
                
                foreach (Module m in modules)
                {
                    //update m.info to show which group the we downloaded and installed together
                    m.PackageGroupID = moduleID;
                    // Every module from this call is stamped with the same group IDs, publish date
                    // and repository, and starts enabled.
                    m.PackageInstallationGroupID = installationPackageGroupID;
                    m.PublishDate = publishDate;
                    m.Enabled = true;
                    m.RepositoryID = repositoryID;

                    //grab the autoupdate flag -- If any assembly wants autoupdate, the group gets a thumbs up too.
                    //  yeah... we could bulk up the modulecatalog file with autoupdate bits, but do we really need to?  No.
                    if (m.SettingsModule) autoUpdate = true;

                    // Message accumulates one line per installed assembly, and the caller receives
                    // the whole list.
                    ret.Message = ret.Message + "Installed: " + m.AssemblyName + "\n";

                    // The package's InstallationPackageGroupID is moduleID, not the per-call GUID.
                    // AddInstalledPackage merges settings packages on that key, and
                    // UpdateModulesRepository finds packages by it.
                    InstalledPackage ipack = new InstalledPackage()
                    {
                        FileName = m.FileName,
                        Folder = m.Folder,
                        ID = Guid.NewGuid().ToString(),
                        InstallDate = DateTime.Now,
                        Name = m.ModuleName,
                        PackageID = m.PackageID,
                        PublishDate = m.PublishDate.Value,
                        InstallationPackageGroupID = moduleID,
                        Version = m.ModuleVersion,
                        SettingsModule = m.SettingsModule,
                        RepositoryID = repositoryID
                    };
                    // Disables catalog modules with this group and PackageID. It runs before
                    // AddModule, so m itself is not yet in the catalog and stays enabled.
                    DisableModulePackage(moduleID, m.PackageID, catalog);
                    //See if this highVersion is greater than the high version encoutered.
                    if (highVersion < m.ModuleVersion) highVersion = m.ModuleVersion;
                    // Updates existing group entries for moduleID with the running high version on
                    // each pass. A group entry that does not exist yet is created only after the
                    // loop.
                    UpdateInstalledPackageGroupVersion(moduleID, highVersion, repositoryID, catalog);
                    //keep track so we can update the InstalledPackageGroup.
                    installed.Add(ipack.ID);
                    // Collected so that EnablePackageIDs can re-enable these PackageIDs after
                    // pruning.
                    enabledPackageIDs.Add(m.PackageID);
                    AddInstalledPackage(ipack, catalog);
                    // Runs before AddModule, so only older catalog modules with the same
                    // ModuleName and FileName are disabled and have InstalledCount lowered, which
                    // can make them candidates for DeleteOldModules.
                    DisableAssemblies(m.FileName, m.ModuleName, catalog);
                    // Writes a timestamped schema-update flag for each installed module. Settings
                    // modules get an AssemblyName starting with "Settings.", which supplies the
                    // dot the flag writer needs.
                    WriteDatabaseSchemaUpdateFlag(m.AssemblyName, false);
                    // Settings modules merge on PackageInstallationGroupID, the per-call GUID. A
                    // second settings module from the same call therefore updates the first
                    // instead of adding an entry.
                    AddModule(m, catalog);
                }
            }
            // ret.Error is always false here: it is set only by the missing-file check, which has
            // already returned, and install failures throw instead.
            if (!ret.Error)
            {
                // Lists the InstalledPackage IDs created by this call. AddInstalledPackageGroup
                // appends them to an existing group with the same ModuleID rather than adding a
                // second group.
                InstalledModule installed1 = new InstalledModule()
                {
                    AutoUpdate = autoUpdate,
                    ID = installationPackageGroupID,
                    InstallDate = DateTime.Now,
                    ModuleID = moduleID,
                    ModuleName = moduleName,
                    PackageIDs = installed,
                    PublishDate = publishDate.Value,
                    Version = highVersion,
                    RepositoryID = repositoryID
                };
                //Add InstalledModuleItem to the catalog
                AddInstalledPackageGroup(installed1, catalog);
            }
            // The order matters. Pruning runs while superseded modules are still disabled, and
            // EnablePackageIDs then enables every remaining module whose PackageID was installed
            // here, matching on PackageID alone. DeleteOldModules also saves the catalog itself,
            // so the file is written twice.
            DeleteOldModules(catalog);
            EnablePackageIDs(enabledPackageIDs, catalog);
            catalog.Save();
            // Pauses one second after the catalog is written, before the status is returned.
            System.Threading.Thread.Sleep(1000);
            return ret;
        }

        /// <summary>
        /// Edits only the given catalog and does not save it. InstalledCount is left unchanged, so
        /// this alone never makes a module a candidate for pruning.
        /// </summary>
        private void DisableModulePackage(string moduleID, string packageID, ModuleCatalog catalog)
        {
            foreach (Module m in catalog.Modules
                .Where(k => k.PackageGroupID == moduleID && k.PackageID == packageID))
                m.Enabled = false;
        }

        /// <summary>
        /// Matching is on PackageID only, so modules in other package groups that share a PackageID
        /// are enabled as well.
        /// </summary>
        private void EnablePackageIDs(List<string> installedIDs, ModuleCatalog catalog)
        {
            foreach (string s in installedIDs)
            {
                EnablePackageID(s, catalog);
            }
        }

        /// <summary>
        /// Modifies the RepositoryID and Version of the found installed modules.
        /// </summary>
        /// <param name="moduleID">The moduleID to modify.</param>
        /// <param name="version">The version to set.</param>
        /// <param name="repositoryID">The repositoryID to set.</param>
        public void UpdateInstalledPackageGroupVersion(string moduleID, ModuleVersion version, string repositoryID, ModuleCatalog catalog)
        {
            // Every group entry with this ModuleID gets the version and repository. With no match
            // nothing changes, and no entry is created.
            if (catalog.InstalledPackageGroups.Count(k => k.ModuleID == moduleID) > 0)
            {
                foreach (InstalledModule im in catalog.InstalledPackageGroups.Where(k => k.ModuleID == moduleID))
                {
                    im.Version = version;
                    im.RepositoryID = repositoryID;
                }
            }
        }

        /// <summary>
        /// Removes the group entries for the ModuleID, then the InstalledPackages they reference by
        /// ID, then every Module whose PackageID matches one of those packages. No folders are
        /// deleted here. Folders to remove are appended to the file at Paths.ModuleDeletePath for a
        /// later step, and the catalog is saved once at the end.
        /// </summary>
        public void DeleteInstalledModule(string moduleID)
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            List<string> foldersToDelete = new List<string>();
            List<string> packageIDs = new List<string>();
            List<InstalledModule> matchedModules = new List<InstalledModule>();
            if (catalog.InstalledPackageGroups.Count(k => k.ModuleID == moduleID) > 0)
            {
                matchedModules = catalog.InstalledPackageGroups.Where(k => k.ModuleID == moduleID).ToList();
                foreach (InstalledModule im in matchedModules)
                {
                    catalog.InstalledPackageGroups.Remove(im);
                    packageIDs.AddRange(im.PackageIDs);
                }
            }
            foreach (string id in packageIDs)
            {
                if (catalog.InstalledPackages.Count(k => k.ID == id) > 0)
                {
                    List<InstalledPackage> installedPackages = catalog.InstalledPackages.Where(k => k.ID == id).ToList();
                    foreach (InstalledPackage remove in installedPackages)
                    {
                        foldersToDelete.Add(remove.Folder);
                        catalog.InstalledPackages.Remove(remove);
                        if(catalog.Modules.Count(k=> k.PackageID == remove.PackageID) > 0)
                        {
                            List<Module> modulesToRemove = catalog.Modules.Where(k => k.PackageID == remove.PackageID).ToList();
                            foreach(Module m in modulesToRemove)
                            {
                                catalog.Modules.Remove(m);

                                // Opened in append mode for each removed module, so earlier
                                // entries survive and the file is created if it is absent.
                                using (StreamWriter writer = new StreamWriter(Paths.ModuleDeletePath, true))
                                {
                                    // A settings module's folder is always listed. Any other
                                    // folder is listed only when it contains the modules path
                                    // text, is not that path itself, and still holds the module's
                                    // file.
                                    if (m.SettingsModule)
                                    {
                                        writer.WriteLine(m.Folder);
                                    }

                                    else
                                    {
                                        //Maybe the folder is in the Modules path, but the assembly can't be found.
                                        //In that case, mark the folder for deletion.
                                        if (m.Folder.Contains(Paths.ModulePath) 
                                            && m.Folder != Paths.ModulePath 
                                            && File.Exists(m.Folder + "\\" + m.FileName))
                                        {
                                            writer.WriteLine(m.Folder);
                                        }
                                    }
                                }
                                // Applied after every append, not just once after the loop.
                                FileIOSecurity.AdjustReadWriteFile(Paths.ModuleDeletePath);
                            }
                        }
                    }
                }
            }
            catalog.Save();
        }

        /// <summary>
        /// Loads a fresh catalog for the pruning pass. The private overload saves too, so this
        /// method writes the file twice.
        /// </summary>
        public void DeleteOldModules()
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            DeleteOldModules(catalog);
            catalog.Save();
        }

        /// <summary>
        /// Deletes the modules that can be safely deleted.
        /// </summary>
        private void DeleteOldModules(ModuleCatalog catalog)
        {

            // Candidates are modules that are disabled and whose InstalledCount is below zero.
            // Only DisableAssemblies lowers that count. Example: a module at 0 that is superseded
            // once reaches -1 and qualifies, while a module disabled only by DisableModulePackage
            // or DisableModules keeps its count and stays.
            List<string> emptyFolders = new List<string>();
            List<Module> candidates = new List<Module>();  //Valid candidates for deleting
            foreach (Module m in catalog.Modules)
            {
                if (!m.Enabled && m.InstalledCount < 0)
                {
                    //care about inactive modules which are no longer installed.
                    candidates.Add(m);
                }
            }
            //Installed packages of the deleted modules are removed from the catalog as well.
            List<InstalledPackage> toSkip = new List<InstalledPackage>();
            foreach (Module moduleToDelete in candidates)
            {

                // Safe while looping, because the loop walks the separate candidates list rather
                // than catalog.Modules.
                catalog.Modules.Remove(moduleToDelete);

                string msg = moduleToDelete.ModuleName + " id: " + moduleToDelete.PackageID + " is marked for deletion version: " + moduleToDelete.ModuleVersion?.ToString();
                LogModuleInstall(msg);
                Log(msg, Priority.High, TraceEventType.Information);
                
                // Settings installs always extract into Paths.ModulePath plus the settings folder
                // name, so all versions of a settings module share one folder. Deleting it would
                // remove the current files, so only package-module folders are deleted.
                if(!moduleToDelete.SettingsModule)tryDeleteFolder(moduleToDelete.Folder);
          
                // An InstalledPackage belongs to the removed module when both its PackageID and
                // its Folder match.
                if (catalog.InstalledPackages.Count(k => k.PackageID == moduleToDelete.PackageID
                                                         && k.Folder == moduleToDelete.Folder) > 0)
                {
                    IEnumerable<InstalledPackage> installedPackages =
                        catalog.InstalledPackages.Where(k => k.PackageID == moduleToDelete.PackageID
                                                             && k.Folder == moduleToDelete.Folder);
                    foreach (InstalledPackage installedPackage in installedPackages)
                    {
                        toSkip.Add(installedPackage);
                    }
                }

                // toSkip keeps growing across candidates, so earlier entries are removed again on
                // later passes. List.Remove returns false for an entry that is already gone, so
                // the repeats have no effect.
                foreach (InstalledPackage installed in toSkip)
                {
                    try
                    {
                        catalog.InstalledPackages.Remove(installed);
                    }
                    catch (Exception ec)
                    {
                        string error = "";
                        FormatException(ec, ref error);
                        error = "Delete Installed Package Error: " + error;
                        Log(error, Priority.High, TraceEventType.Error);
                        LogModuleInstall(error);
                    }
                }
                
            }
            // Saved here as well, so the call inside InstallCompressedFiles writes the catalog
            // before that method's own final Save.
            catalog.Save();
        }

        /// <summary>
        /// Self-contained variant that loads, merges and saves the catalog.
        /// </summary>
        public void AddInstalledPackageGroup(InstalledModule m)
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            AddInstalledPackageGroup(m, catalog);
            catalog.Save();
        }

        /// <summary>
        /// A null group is ignored. If a group with the same ModuleID exists, the new package IDs
        /// are appended and the install date, repository, publish date and version are replaced,
        /// while the existing ID and AutoUpdate are kept and the new entry's ID is discarded.
        /// </summary>
        private void AddInstalledPackageGroup(InstalledModule m, ModuleCatalog catalog)
        {
            if (m == null) return;
            if (catalog.InstalledPackageGroups.Count(k => k.ModuleID == m.ModuleID) > 0)
            {
                InstalledModule im = 
                    catalog.InstalledPackageGroups.First(k => k.ModuleID == m.ModuleID);
                im.InstallDate = DateTime.Now;
                im.RepositoryID = m.RepositoryID;
                im.PackageIDs.AddRange(m.PackageIDs);
                im.PublishDate = m.PublishDate;
                im.Version = m.Version;
            }
            else
            {
                catalog.InstalledPackageGroups.Add(m);
            }
        }

        /// <summary>
        /// One ID reaches all three collections because installs store moduleID in
        /// Module.PackageGroupID, InstalledPackage.InstallationPackageGroupID and
        /// InstalledModule.ModuleID. Any exception during the edits is swallowed, and the catalog
        /// is still saved with whatever changes were made.
        /// </summary>
        public void UpdateModulesRepository(string modulePackageID, string repositoryID)
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            try
            {
                foreach (Module m in catalog.Modules.Where(k => k.PackageGroupID == modulePackageID))
                {
                    m.RepositoryID = repositoryID;
                }
                foreach (InstalledPackage p in catalog.InstalledPackages.Where(k => k.InstallationPackageGroupID == modulePackageID))
                {
                    p.RepositoryID = repositoryID;
                }
                foreach (InstalledModule p in catalog.InstalledPackageGroups.Where(k => k.ModuleID == modulePackageID))
                {
                    p.RepositoryID = repositoryID;
                }
            }
            catch (Exception)
            {

            }
            catalog.Save();
        }

        /// <summary>
        /// Clears the repository on every module, package and group. As above, exceptions are
        /// swallowed and the catalog is saved anyway.
        /// </summary>
        public void ResetRepositoriyIDs()
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            try
            {
                foreach(Module m in catalog.Modules)
                {
                    m.RepositoryID = "";
                }
                foreach (InstalledPackage p in catalog.InstalledPackages)
                {
                    p.RepositoryID = "";
                }
                foreach (InstalledModule p in catalog.InstalledPackageGroups)
                {
                    p.RepositoryID = "";
                }
            }
            catch (Exception)
            {

            }
            catalog.Save();
        }

        /// <summary>
        /// Self-contained variant that loads, adds and saves the catalog.
        /// </summary>
        public void AddModule(Module m)
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            AddModule(m, catalog);
            catalog.Save();
            
        }

        /// <summary>
        /// A settings module from an install group that already has one updates the existing entry.
        /// Only version and publish date are copied, so that entry keeps its original folder, file
        /// name and enabled state. Non-settings modules are always appended, even if duplicated.
        /// </summary>
        private void AddModule(Module m, ModuleCatalog catalog)
        {
            if (m.SettingsModule)
            {
                if (catalog.Modules.Count(k => k.SettingsModule && k.PackageInstallationGroupID == m.PackageInstallationGroupID) > 0)
                {
                    Module settings = catalog.Modules.First(k => k.SettingsModule && k.PackageInstallationGroupID == m.PackageInstallationGroupID);
                    settings.ModuleVersion = m.ModuleVersion;
                    settings.PublishDate = m.PublishDate;
                    settings.SettingsModule = true;
                }
                else catalog.Modules.Add(m);
            }
            else
            {
                catalog.Modules.Add(m);
            }
        }

        /// <summary>
        /// Production form: the flag goes into the timestamped schema-update folder.
        /// </summary>
        public void WriteDatabaseSchemaUpdateFlag(string assemblyName)
        {
            WriteDatabaseSchemaUpdateFlag( assemblyName, false);
        }

        
        /// <summary>
        /// Example: for "Foo.Bar.dll" the content is "Foo.Bar" and the file is the time stamp
        /// (12-hour clock, no AM/PM) followed by "_Foo.Bar_SchemaUpdate.CFG". In dev mode the full
        /// assembly name and a fixed suffix are used in the settings folder, so repeated runs
        /// overwrite one file. A name without a dot makes Substring throw, which is caught and only
        /// logged.
        /// </summary>
        public void WriteDatabaseSchemaUpdateFlag(string assemblyName, bool dev)
        {
            try
            {
                string file = Paths.DatabaseSchemaUpdateFlagPath + DateTime.Now.ToString("MMddyyyyhhmmssfffff") + "_" + assemblyName.Substring(0, assemblyName.LastIndexOf(".")) + "_SchemaUpdate.CFG";
                if (dev)
                {
                    file = Paths.SettingsPath + assemblyName + "__DEV_SchemaUpdate.CFG";
                }
                string content = assemblyName.Substring(0, assemblyName.LastIndexOf("."));
                File.WriteAllText(file, content);
                FileIOSecurity.AdjustReadWriteFile(file);
            }
            catch(Exception e)
            {
                Log("Error writing schema update flag: " + e.Message, Priority.High, TraceEventType.Error);   
            }
        }

        /// <summary>
        /// Blank names return without changes, so modules lacking a file or module name are never
        /// disabled here. Each match is disabled and its InstalledCount lowered by one.
        /// </summary>
        private void DisableAssemblies(string fileName, string moduleName, ModuleCatalog catalog)
        {
            if (fileName == null || fileName.Trim() == "") return;
            if (moduleName == null || moduleName.Trim() == "") return;
            foreach (Module m in catalog.Modules.Where(k => k.ModuleName == moduleName && k.FileName == fileName))
            {
                m.Enabled = false;
                m.InstalledCount = m.InstalledCount - 1;   //By disabling these, the assemblies can be removed in the future.
            }
        }

        /// <summary>
        /// Sets the Module.Enabled to false for any module which has the same FileName and ModuleName but a possibly
        ///  different ModuleVersion.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="moduleName"></param>
        public void DisableAssemblies(string fileName, string moduleName)
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            DisableAssemblies(fileName, moduleName, catalog);
            catalog.Save();
        }


        /// <summary>
        /// Sets the Module.Enabled to true for any module which has the PackageID equal to packageID
        /// </summary>
        /// <param name="packageID"></param>
        public void EnablePackageID(string packageID, ModuleCatalog catalog)
        {
            foreach (Module m in catalog.Modules
                .Where(k => k.PackageID== packageID))
            {
                m.Enabled = true;
            }
        }

        /// <summary>
        /// Self-contained variant that loads, adds and saves the catalog.
        /// </summary>
        public void AddInstalledPackage(InstalledPackage package)
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            AddInstalledPackage(package, catalog);
            catalog.Save();
        }

        /// <summary>
        /// A settings package whose InstallationPackageGroupID (the moduleID during installs)
        /// already exists updates that record's version, dates and repository. The record keeps its
        /// own ID, folder and file name. Other packages are always appended.
        /// </summary>
        private void AddInstalledPackage(InstalledPackage package, ModuleCatalog catalog)
        {
            //Merge settings packages.
            if (package.SettingsModule)
            {
                if (catalog.InstalledPackages.Count(k => k.SettingsModule && k.InstallationPackageGroupID == package.InstallationPackageGroupID) > 0)
                {
                    InstalledPackage im = catalog.InstalledPackages.First(k => k.SettingsModule && k.InstallationPackageGroupID == package.InstallationPackageGroupID);
                    im.Version = package.Version;
                    im.InstallDate = DateTime.Now;
                    im.PublishDate = package.PublishDate;
                    im.RepositoryID = package.RepositoryID;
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
        /// Disables all the modules in the packageID
        /// </summary>
        /// <param name="moduleID"></param>
        public void DisableModules(string moduleID)
        {
            ModuleCatalog catalog = new ModuleCatalog();
            catalog.Load();
            foreach (Module m in catalog.Modules
                .Where(k => k.PackageGroupID == moduleID))
                m.Enabled = false;
            catalog.Save();
        }


        /// <summary>
        /// Installs a core library item.
        /// </summary>
        /// <param name="coreItem">An object that was downloaded from the repository.  This is a generic item which would contain FileName, PublishDate, moduleID, name</param>
        public InstallStatus InstallCoreLibrary(ModuleRepository.InstallCoreLibraryItem coreItem)
        {
            // Validates the item, copies its file to a unique .ZIP path under
            // Paths.CoreLibraryInstallPath, deletes the original, and writes the item as XML
            // beside the copy, with FileName changed to the copy. tempFolder is only a shared name
            // prefix, and no directory is created. Any exception becomes Error with the chained
            // messages.
            InstallStatus s = new InstallStatus();
            s.Error = false;
            try
            {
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

                // "yyy" formats the year with at least three digits. The appended GUID keeps the
                // name unique even when two calls share a time stamp.
                string tempFolder = Paths.CoreLibraryInstallPath + DateTime.Now.ToString("MMddyyyhhmmssfffff") + System.Guid.NewGuid().ToString();
                string archive = tempFolder + "_CoreToInstall.XML";
                string archiveFile = tempFolder + ".ZIP";

                
                if (File.Exists(coreItem.FileName))
                {
                    //Cut the core library item and paste it to the download folder
                    //  We rely on another process to actually perform the install.
                    File.Copy(coreItem.FileName, archiveFile);
                    // The result of tryDelete is ignored, so the original may remain if it could
                    // not be deleted.
                    tryDelete(coreItem.FileName);
                    coreItem.FileName = archiveFile;
                    FileIOSecurity.AdjustReadWriteFile(archiveFile);
                    using (StreamWriter writer = new StreamWriter(archive))
                    {
                        XmlSerializer ser = new XmlSerializer(coreItem.GetType());
                        ser.Serialize(writer, coreItem);
                    }
                    FileIOSecurity.AdjustReadWriteFile(archive);

                    ShellLaunchConfiguration config = new ShellLaunchConfiguration();
                    config.UpdateProbePath = true;
                }
            }
            catch (Exception e)
            {
                string msg = "";
                FormatException(e, ref msg);
                s.Error = true;
                s.Message = msg;
                return s;
            }
            return s;
        }

        /// <summary>
        /// Copies the file into the folder, creating the folder if needed. Every error, including
        /// an existing target file, is swallowed.
        /// </summary>
        private void moveToInstallFolder(string file, string folder)
        {
            try
            {
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                string llFile = folder + "\\" + Path.GetFileName(file);
                File.Copy(file, llFile);

            }
            catch (Exception e)
            {
                
            }

        }

        /// <summary>
        /// Returns true when the file is absent or was deleted, and false only when File.Delete
        /// threw.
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
                catch (Exception e)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Needed an archive of the module to unpack, this one is created as a junk copy with names -(1),-(2) etc...
        /// </summary>
        /// <param name="fileName">Archive which may be locked due to download process</param>
        /// <returns></returns>
        private string CreateTempCopy(string fileName)
        {
            // Throws when the source is missing. Otherwise it picks the first generated name not
            // already on disk, incrementing the index on each collision, and copies the archive
            // there. Callers extract from the copy, not the possibly locked original.
            string temp = "";
            if (File.Exists(fileName))
            {
                int i = 0;
                temp = buildTempModuleName(i);
                while (File.Exists(temp))
                {
                    i++;
                    temp = buildTempModuleName(i);
                }
                File.Copy(fileName, temp);
            }
            else throw new Exception("File `" + fileName + "` does not exist.");
            return temp;
        }

        private string buildTempModuleName(int i = 0)
        {
            // Example shape: Paths.DownloadPath + "tempModule_" + timestamp + "_0_" + 32 hex
            // digits + ".zip". The hyphens are removed from the GUID.
            string additional = System.Guid.NewGuid().ToString().Replace("-", "");
            string temp = Paths.DownloadPath + "tempModule_" + DateTime.Now.ToString("MMddyyyhhmmssfffff") + "_" + i.ToString() + "_" + additional + ".zip";
            return temp;
        }

        private static void EnsureWithinFolder(string baseFolder, string path)
        {
            // The base gets exactly one trailing separator, so a sibling such as "Modules2" is not
            // treated as inside "Modules", and the base path itself is rejected. An empty base
            // means the current directory. The comparison ignores case. Example: base C:\M and
            // path C:\M\..\X resolve to C:\X, which does not start with C:\M\, so it throws.
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new Exception("Path `" + path + "` is not inside the folder `" + baseFolder + "`.");
        }

        /// <summary>
        /// This function expects the old structure of the modules path folder to be used with assemblies directly in the 
        /// module folders and a package config file, or a settings file for settings modules.
        /// </summary>
        /// <param name="moduleFile"></param>
        /// <param name="moduleName"></param>
        /// <param name="delete"></param>
        /// <returns></returns>
        private List<Module> InstallCompressedFile(string moduleFile, string moduleName, bool delete = true)
        {
            // First extracts a temp copy into a scratch folder only to read its manifest, with
            // settingFile.XML taking precedence over package.config. It then extracts a second
            // temp copy into the final folder. The returned modules are not yet in any catalog. On
            // any failure the scratch folder is removed and a new exception with a user-facing
            // message is thrown, and the temp copies are deleted only when the method succeeds.
            if (!File.Exists(moduleFile)) throw new Exception("Module to install is missing: " + moduleFile);
            List<string> toDelete = new List<string>();  //files we need to delete.
            string unzipFolder = Paths.ModulePath + TempModulePath + DateTime.Now.ToString("MMddyyyhhmmssfffff_" + System.Guid.NewGuid().ToString());
            List<Module> modules = new List<Module>();
            try
            {
                // Working from a copy keeps the downloaded archive, which may still be locked,
                // from being held open during extraction.
                string tempFile = CreateTempCopy(moduleFile);
                toDelete.Add(tempFile);
                string folder = Path.GetDirectoryName(tempFile);
                //Destorys old versions of packages that we unpack.
                tryDeleteFolder(unzipFolder);
                
                ZipFile.ExtractToDirectory(tempFile, unzipFolder);

                //wait for temp file to settle down before reading its documents.
                Thread.Sleep(400);

                string packageFilePath = unzipFolder + "\\package.config";
                string settingFilePath = unzipFolder + "\\settingFile.XML";
                
                if (File.Exists(settingFilePath))
                {
                    ModuleRepository.ModuleSettingsFile file = new ModuleRepository.ModuleSettingsFile();
                    XmlSerializer ser = new XmlSerializer(file.GetType());
                    using (StreamReader reader = new StreamReader(settingFilePath))
                    {
                        file = (ModuleRepository.ModuleSettingsFile)ser.Deserialize(reader);
                    }
                    // A blank folder name is rejected and reaches the outer catch like any other
                    // failure.
                    if (file.Folder == null || file.Folder == "") throw new Exception("Settings folder name was not specified in: " + settingFilePath);
                    string assemblyPath = Paths.ModulePath + "\\" + file.Folder;
                    // Rejects folder names that are rooted or that climb out of the modules path
                    // with "..".
                    EnsureWithinFolder(Paths.ModulePath, assemblyPath);
                    //unzip the assembly into the directory
                    string tempFile2 = CreateTempCopy(moduleFile);//there are potential locks on this file, it should fix itself after a few milliseconds
                    toDelete.Add(tempFile2);
                    try
                    {
                        // The previous settings folder is deleted wholesale, but silently. If
                        // locked files survive, extraction fails on them, and that is retried once
                        // after 400 ms.
                        tryDeleteFolder(assemblyPath);
                        ZipFile.ExtractToDirectory(tempFile2, assemblyPath);
                    }
                    catch (Exception locktimeout)
                    {
                        Thread.Sleep(400);
                        ZipFile.ExtractToDirectory(tempFile2, assemblyPath);
                    }
                    //wait for temp file to settle down before reading its documents.
                    Thread.Sleep(400);
                    // For settings modules FileName carries the folder name, and the "Settings."
                    // prefix gives AssemblyName the dot that WriteDatabaseSchemaUpdateFlag needs.
                    Module module = new Module()
                    {
                        AssemblyName = "Settings." + file.Folder,
                        Dependency = "",
                        Enabled = true,
                        FileName = file.Folder,  //May use this to indicate the compressed folder and the version, and git commit #
                        Folder = assemblyPath,
                        InitMode = InitializationMode.WhenAvailable,
                        Missing = false,
                        ModuleName = moduleName,
                        ModuleVersion = file.Version,
                        SettingsModule = true
                    };
                    LogModuleInstall("Copied module `" + module.AssemblyName + "` to folder `" + module.Folder + "` version " + module.ModuleVersion.ToString());
                    modules.Add(module);
                    // Each action is a path relative to the settings folder. It is normalized,
                    // checked to stay inside the folder, then started and waited on one at a time,
                    // so a blocking program blocks the install.
                    if (file.ExecutionActions != null && file.ExecutionActions.Count > 0)
                    {
                        Thread.Sleep(3000);
                        // When requested, a topmost message box is shown before the actions run,
                        // and installation waits until it is dismissed.
                        if(file.NotifyActionExecution)MessageBox.Show(new Form(){TopMost = true}, file.NotifyActionMessage, "Module Install", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        foreach (string action in file.ExecutionActions)
                        {
                            string p = assemblyPath + "\\" + action;
                            p = p.Replace("\\\\", "\\" ).Trim();
                            EnsureWithinFolder(assemblyPath, p);
                            string v = "runas";
                            // Every other action is started with the "runas" verb; files ending in
                            // .MSI, checked case-insensitively, get an empty verb instead.
                            if (action.ToUpper().EndsWith(".MSI")) // An MSI won't work using the runas verb
                            {
                                v = "";
                            }
                            Process invoke = new Process();
                            invoke.StartInfo = new ProcessStartInfo();
                            invoke.StartInfo.FileName = p;
                            invoke.StartInfo.Verb = v;
                            invoke.Start();
                            invoke.WaitForExit();
                        }
                    }
                }
                else if (File.Exists(packageFilePath))
                {
                    // package.config is a serialized List<InstallPackage>. An empty list is logged
                    // and thrown.
                    List<InstallPackage> packages = new List<InstallPackage>();
                    XmlSerializer ser = new XmlSerializer(packages.GetType());
                    using (StreamReader reader = new StreamReader(packageFilePath))
                    {
                        packages = (List<InstallPackage>)ser.Deserialize(reader);
                    }
                    if (packages.Count == 0)
                    {
                        string msg = "Error installing: " + moduleName + " (" + moduleFile + ") package list is empty.";
                        LogModuleInstall(msg);
                        Log(msg, Priority.High, TraceEventType.Error);
                        throw new Exception(msg);
                    }
                    // Every entry shares the folder named from the first entry, appended directly
                    // after Paths.ModulePath. Example: "Reports" with version "2.0" gives
                    // Reports\2.0; if that exists, Reports\2.0_copy_1, then _copy_2, so existing
                    // folders are never overwritten.
                    string packageFolder = Paths.ModulePath + packages[0].ModuleName + "\\" + packages[0].VersionNumber;
                    EnsureWithinFolder(Paths.ModulePath, packageFolder);

                    string newFolder = packageFolder;
                    int n = 1;
                    while (Directory.Exists(newFolder))
                    {
                        newFolder = packageFolder + "_copy_" + n.ToString();
                        n++;
                    }

                    //unzip the archive into the folder
                    string tempFile2 = CreateTempCopy(moduleFile);//there are potential locks on this file, it should fix itself after a few milliseconds
                    toDelete.Add(tempFile2);
                    try
                    {
                        tryDeleteFolder(newFolder);
                        ZipFile.ExtractToDirectory(tempFile2, newFolder);
                    }
                    catch (Exception locktimeout)
                    {
                        Thread.Sleep(400);
                        ZipFile.ExtractToDirectory(tempFile2, newFolder);
                    }
                    //wait for temp file to settle down before reading its documents.
                    Thread.Sleep(400);
                    // In this branch the scratch folder is removed once the final extraction is
                    // done.
                    tryDeleteFolder(unzipFolder);   //clean up unzip uneeded bits

                    foreach (InstallPackage p in packages)
                    {
                        // Each entry becomes a Module in the shared folder. FileName comes from
                        // ExtractFileName, and the version is parsed from the VersionNumber text.
                        Module m = new Module()
                        {
                            AssemblyName = p.AssemblyName,
                            Dependency = p.Dependency,
                            Enabled = true,
                            FileName = p.ExtractFileName,
                            Folder = newFolder,
                            InitMode = p.InitMode,
                            Missing = false,
                            ModuleName = p.ModuleName,
                            ModuleVersion = new ModuleVersion(p.VersionNumber)
                        };
                        string msg = "Copied module `" + m.AssemblyName + "` to folder `" + m.Folder + "` version " + m.ModuleVersion.ToString();
                        LogModuleInstall(msg);
                        Log(msg, Priority.Medium, TraceEventType.Information);

                        modules.Add(m);
                    }
                }
                else
                {
                    string msg = "Error installing: " + moduleName + " (" + moduleFile + ") package file is missing.";
                    LogModuleInstall(msg);
                    Log(msg, Priority.High, TraceEventType.Error);
                    throw new Exception(msg);
                }
            }
            catch (Exception err)
            {
                try
                {
                    // Best-effort removal of the scratch folder. Errors here are swallowed so they
                    // do not hide the original failure.
                    tryDeleteFolder(unzipFolder);
                }
                catch (Exception un)
                {
                    
                }
                string temp = err.Message.ToUpper();
                string msgs = "Error decompressing module `" + moduleName + "` for import into the client.\n" + err.Message;
                // Messages containing "is denied" get a longer explanation. In both cases the
                // original message text is appended.
                if (err.Message.Contains("is denied"))
                {
                    msgs = "Error decompressing module for import into the client, the module directory already contains a folder " +
                    "with the specified module name.  To resolve this, uncheck the module from loading and restart the application prior to importing the module.  "
                    + "You may also want to verify that the module being imported is a different version than the module which has already been installed.\n" + err.Message.ToString();
                }
                LogModuleInstall(msgs);
                Log(msgs, Priority.High, TraceEventType.Error);
                // The caller receives a new Exception holding only the composed text. The temp
                // copies listed in toDelete are not removed on this path.
                throw new Exception(msgs);
            }
            //Only the temp copies are deleted, the compressed file passed in stays - it is in another folder.
            foreach (string s in toDelete)
            {
                // Deletes only the temp copies; the caller's archive is never deleted here.
                tryDelete(s);
            }
            return modules;
        }


        //These logging methods are for debugging and client support.
        private static void tryDeleteFolder(string s)
        {
            try
            {
                // Recursive delete. Every error, including a missing folder, is ignored, so
                // callers cannot tell whether it succeeded.
                Directory.Delete(s, true);
            }
            catch (Exception e)
            {
                
            }
        }

        private static void tryDeleteFile(string s)
        {
            try
            {
                // Every error, including a locked file, is ignored.
                File.Delete(s);
            }
            catch (Exception e)
            {
                
            }
        }
        /// <summary>
        /// Makes up to ten attempts. TryLogInstall returns false only when reading the existing log
        /// throws, and it sleeps 100 ms each time, so about a second of failures drops the message.
        /// </summary>
        public static void LogModuleInstall(string s)
        {
            bool l = false;
            int check = 0;
            while (!l && check < 10)
            {
                l = TryLogInstall(s);
                check++;
            }
        }
        /// <summary>
        /// Rewrites the log newest first: the new line, then at most the first 200 old lines.
        /// Example: with 250 existing lines the file becomes 201 lines and the oldest 50 are
        /// dropped. Write errors are swallowed and still count as success. The time uses a 12-hour
        /// clock without AM/PM.
        /// </summary>
        private static bool TryLogInstall(string s)
        {
            try
            {
                string dt = DateTime.Now.ToString("MM.dd.yyyy hh:mm:ss");
                string[] vals = new string[0];
                if (File.Exists(Paths.ModuleInstallLog))
                {
                    vals = File.ReadAllLines(Paths.ModuleInstallLog);
                    tryDeleteFile(Paths.ModuleInstallLog);
                }
                try
                {
                    using (StreamWriter writer = new StreamWriter(Paths.ModuleInstallLog))
                    {
                        writer.WriteLine(dt + ":  " + s);
                        int t = vals.Length;
                        if (t > 200) t = 200;
                        for (int i = 0; i < t; i++)
                            writer.WriteLine(vals[i]);
                    }
                }
                catch (Exception ec)
                {
                    
                }
                return true;
            }
            catch (Exception e)
            {
                Thread.Sleep(100);
                return false;
            }
        }

        /// <summary>
        /// Does nothing when no logger was injected or logging is disabled. Otherwise it logs under
        /// the "Installer" category with event ID 0.
        /// </summary>
        private void Log(string msg, Priority priority = Priority.Low, TraceEventType traceType = TraceEventType.Information)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(msg, "Installer", priority, 0, traceType);
            }

        }

        /// <summary>
        /// Appends each message on its own line, walking the InnerException chain from the
        /// outermost exception inward. Example: outer "A" with inner "B" yields "A\nB\n". A null
        /// msg starts as empty.
        /// </summary>
        private void FormatException(Exception e, ref string msg)
        {
            if (msg == null) msg = "";
            if (e != null) msg = msg + e.Message + "\n";
            if (e.InnerException != null) FormatException(e.InnerException, ref msg);
        }
    }
}
