/*
 * Installs, registers and logs client modules by unpacking archives into the module folder and
 * recording them in a module catalog. Each public method loads, edits and saves its own catalog.
 * An archive is first unpacked into a scratch folder so its manifest (settingFile.XML or
 * package.config) can be read. It is then unpacked again into a named folder that must resolve
 * under the module root. Download and local-file installs share InstallCompressedFile and then
 * write Module, InstalledPackage and InstalledModule records linked by module and group IDs, while
 * development installs scan DLLs by reflection for Prism IModule types.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Compression;
using Microsoft.Practices.Prism.Modularity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Module = PriraVik.Client.Infrastructure.Modules.Module;

namespace PriraVik.Desktop.ModuleManager.Models
{
    /// <summary>
    /// Holds no state of its own. Every method that touches the catalog creates and loads a new
    /// instance, so one call's changes reach another only through what its Save writes.
    /// </summary>
    public static class InstallModule2
    {
        /// <summary>
        /// Sets AutoUpdate on every installed package group whose ModuleID matches, so duplicate
        /// groups all change. The catalog is saved even when nothing matched.
        /// </summary>
        public static void UpdateAutoUpdateStatus(string ModuleID, bool AutoUpdate)
        {
            var catalog = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
            catalog.Load();

            foreach (var installedPackage in catalog.InstalledPackageGroups)
            {
                if (installedPackage.ModuleID == ModuleID)
                {
                    installedPackage.AutoUpdate = AutoUpdate;
                }
            }
            catalog.Save();
        }

        /// <summary>
        /// Downloads every package of a group, installs each archive through InstallCompressedFile
        /// and records the results in the catalog. Returns a newline-separated report of installed
        /// assemblies and download errors. A null repository or group returns a message instead of
        /// throwing. AutoUpdate is the caller's value unless a settings package is installed, which
        /// turns it on.
        /// </summary>
        public static string DownloadInstallPackageGroup(OnlineModule module, OnlinePackageGroup packageGroup, IWebRepository repository, bool AutoUpdate = false)
        {
            // The guard checks log the problem and return a text message, so callers get no
            // exception for these two cases.
            if (repository == null)
            {
                LogModuleInstall("Error: repository is null");
                return "Module repository is null";
            }
            if (packageGroup == null)
            {
                LogModuleInstall("Error: Module information is null");
                return "Module information is null";
            }
            string result = "";
            // Files land in the module root. Each DownloadItem's file is passed on as an archive
            // path, unless it is text starting with ERROR, which marks a failed item.
            List<DownloadItem> Downloads = repository.Download(packageGroup, Paths.ModulePath);
            var catalog = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
            catalog.Load();

            // Older modules of this group are switched off only when the repository returned at
            // least one item, so an empty download leaves the current install enabled. They are
            // switched off even if every item later proves to be an error.
            if (Downloads.Count > 0)
            {
                foreach (var m2 in catalog.Modules.Where(k => k.PackageGroupID == module.ModuleID))
                {
                    m2.Enabled = false;
                }
            }
            var InstalledPackages = new List<string>();

            // One GUID is shared by all packages installed in this run. It becomes the
            // InstalledModule ID when a new group record is created below.
            string PackageInstallationGroupID = System.Guid.NewGuid().ToString();

            // Stays true only if every item failed or none was returned. In that case no group
            // record is written, but the catalog edits made so far are still saved.
            bool CompleteFailure = true;

            foreach (var download in Downloads)
            {
                // Case-insensitive prefix check: an item whose text reads 'Error: 404' is added to
                // the report and skipped without touching the catalog.
                if (download.file.ToUpper().StartsWith("ERROR"))
                {
                    result += "Error downloading: " + module.ModuleName + " (" + download.file + ")\n";
                    LogModuleInstall("Error downloading: " + module.ModuleName + " (" + download.file + ")");
                    continue;
                }
                LogModuleInstall("Downloaded: " + download.ToString());
                CompleteFailure = false;
                // InstallCompressedFile throws on any extraction or manifest failure. That
                // exception leaves this method before catalog.Save, so none of this call's catalog
                // edits are stored.
                foreach (var package in InstallCompressedFile(download.file, module.ModuleName, true))
                {
                    #region Module installation setter

                    package.PackageID = package.PackageID;
                    package.PackageGroupID = module.ModuleID;
                    package.PackageInstallationGroupID = PackageInstallationGroupID;
                    package.PublishDate = packageGroup.PublishDate;
                    package.ModuleVersion = package.ModuleVersion;
                    package.Enabled = true;
                    // A settings package forces AutoUpdate on for the group record written below,
                    // whatever the caller passed.
                    if (package.SettingsModule) { AutoUpdate = true; }

                    result += "Installed: " + package.AssemblyName + "\n";
                    // Ledger entry for this package with its own GUID. A missing publish date
                    // falls back to the install time.
                    var pkg = new InstalledPackage
                    {
                        FileName = package.FileName,
                        Folder = package.Folder,
                        ID = System.Guid.NewGuid().ToString(),
                        InstallDate = DateTime.Now,
                        Name = package.ModuleName,
                        PackageID = package.PackageID,
                        PublishDate = package.PublishDate ?? DateTime.Now,
                        InstallationPackageGroupID = module.ModuleID,
                        Version = package.ModuleVersion,
                        SettingsModule = package.SettingsModule
                    };
                    // IDs are collected so the group record can list every package this run
                    // produced.
                    InstalledPackages.Add(pkg.ID);
                    if (package.SettingsModule)
                    {
                        // Only one settings InstalledPackage is kept per module ID. If one already
                        // exists, its version and dates are refreshed instead of adding another.
                        if (catalog.InstalledPackages.Count(k => k.SettingsModule && k.InstallationPackageGroupID == pkg.InstallationPackageGroupID) > 0)
                        {
                            var settingsPackage = catalog.InstalledPackages.First(k => k.SettingsModule && k.InstallationPackageGroupID == pkg.InstallationPackageGroupID);
                            settingsPackage.Version = package.ModuleVersion;
                            settingsPackage.InstallDate = DateTime.Now;
                            // The ledger's PublishDate is not nullable, so a package without a
                            // date is stamped with the current time.
                            if (package.PublishDate.HasValue)
                            {
                                settingsPackage.PublishDate = (DateTime)package.PublishDate;
                            }
                            else
                            {
                                settingsPackage.PublishDate = DateTime.Now;
                            }
                        }
                        else
                        {
                            catalog.InstalledPackages.Add(pkg);
                        }
                    }
                    else
                    {
                        catalog.InstalledPackages.Add(pkg);
                    }

                    #endregion Module installation setter
                    #region Module Load

                    // Every catalog module with the same name and file is disabled before the new
                    // one is added, so only the newest copy of that file is enabled. For example,
                    // reinstalling Reports.dll leaves the old entry disabled and the added one
                    // enabled.
                    foreach (var m2 in catalog.Modules.Where(k => k.ModuleName == package.ModuleName && k.FileName == package.FileName))
                    {
                        m2.Enabled = false;
                    }

                    // Drops a schema-update flag file in the settings folder. Its content is the
                    // assembly name with its last dot segment removed, e.g.
                    // 'Sales.Orders.OrdersModule' gives 'Sales.Orders'. Any failure is ignored and
                    // the install goes on, including a name without a dot, where LastIndexOf
                    // returns -1 and Substring throws.
                    try
                    {
                        // The timestamp prefix gives each package its own file. A settings module
                        // named 'Settings.Main' produces the content 'Settings'.
                        string moduleUpdatePath = Paths.SettingsPath + DateTime.Now.ToString("MMddyyyyhhmmssfffff") + "_" + package.AssemblyName.Substring(0, package.AssemblyName.LastIndexOf(".")) + "_SchemaUpdate.CFG";
                        string tempAssemblyClass = package.AssemblyName.Substring(0, package.AssemblyName.LastIndexOf("."));
                        File.WriteAllText(moduleUpdatePath, tempAssemblyClass);
                        FileIOSecurity.AdjustReadWriteFile(moduleUpdatePath);
                    }
                    catch (Exception)
                    {
                    }

                    // Settings modules are merged like their ledger entries. An existing settings
                    // module whose PackageInstallationGroupID equals the module ID gets the new
                    // version and date; otherwise the package itself is added.
                    if (package.SettingsModule)
                    {
                        if (catalog.Modules.Count(k => k.SettingsModule && k.PackageInstallationGroupID == module.ModuleID) > 0)
                        {
                            var settingsModule = catalog.Modules.First(k => k.SettingsModule && k.PackageInstallationGroupID == module.ModuleID);
                            settingsModule.ModuleVersion = package.ModuleVersion;
                            settingsModule.PublishDate = package.PublishDate;
                            settingsModule.SettingsModule = true;
                        }
                        else
                        {
                            catalog.Modules.Add(package);
                        }
                    }
                    else
                    {
                        catalog.Modules.Add(package);
                    }

                    #endregion Module Load
                }
            }

            // The group record is written only when at least one download succeeded.
            if (!CompleteFailure)
            {
                DateTime PublishDate = System.DateTime.Now;

                // The group's publish date is used for the record; if it is absent, the install
                // time is used.
                if (packageGroup.PublishDate != null)
                {
                    PublishDate = ((DateTime)packageGroup.PublishDate);
                }

                var mod = new InstalledModule
                {
                    AutoUpdate = AutoUpdate,
                    ID = PackageInstallationGroupID,
                    InstallDate = System.DateTime.Now,
                    ModuleID = module.ModuleID,
                    ModuleName = module.ModuleName,
                    PackageIDs = InstalledPackages,
                    PublishDate = PublishDate,
                    Version = packageGroup.Version
                };

                // An existing group for this ModuleID is updated in place and keeps its original
                // ID. New package IDs are appended, so its list gathers the IDs of every install.
                // Otherwise the new record is added with this run's GUID as its ID.
                if (catalog.InstalledPackageGroups.Count(k => k.ModuleID == mod.ModuleID) > 0)
                {
                    var foundModule = catalog.InstalledPackageGroups.First(k => k.ModuleID == mod.ModuleID);
                    foundModule.InstallDate = DateTime.Now;
                    foundModule.PackageIDs.AddRange(InstalledPackages);
                    foundModule.PublishDate = PublishDate;
                    foundModule.Version = packageGroup.Version;
                }
                else
                {
                    catalog.InstalledPackageGroups.Add(mod);
                }
            }

            // Saved whether or not anything succeeded, so the disabling done above is stored even
            // after a complete failure.
            catalog.Save();

            // Empty when the repository returned no items.
            return result;
        }

        /// <summary>
        /// Local-file counterpart of DownloadInstallPackageGroup. It installs one archive under the
        /// caller's module ID, name, publish date and version, and records it the same way. It has
        /// no null checks, and an exception from InstallCompressedFile leaves before anything is
        /// saved.
        /// </summary>
        public static string InstallPackageFile(string fileName, string moduleName, string moduleID, DateTime? publishDate, ModuleVersion version, bool AutoUpdate = false)
        {
            string result = "";
            var catalog = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
            catalog.Load();

            // Unlike the download path, the group's existing modules are disabled unconditionally,
            // before the archive is opened.
            foreach (var m2 in catalog.Modules.Where(k => k.PackageGroupID == moduleID))
            {
                m2.Enabled = false;
            }
            var InstalledPackages = new List<string>();

            string PackageInstallationGroupID = System.Guid.NewGuid().ToString();

            bool CompleteFailure = true;

            // The flag is cleared before the loop, so the group record below is written whenever
            // InstallCompressedFile returns, even if it returns an empty list.
            CompleteFailure = false;
            foreach (var package in InstallCompressedFile(fileName, moduleName, true))
            {
                #region Module installation setter

                package.PackageID = package.PackageID;
                package.PackageGroupID = moduleID;
                package.PackageInstallationGroupID = PackageInstallationGroupID;
                package.PublishDate = publishDate;
                package.ModuleVersion = package.ModuleVersion;
                package.Enabled = true;
                // Same rule as the download path: a settings package forces AutoUpdate on.
                if (package.SettingsModule) { AutoUpdate = true; }

                result += "Installed: " + package.AssemblyName + "\n";
                // Ledger entry. A null publishDate becomes the install time here, while the Module
                // itself keeps the null.
                var pkg = new InstalledPackage
                {
                    FileName = package.FileName,
                    Folder = package.Folder,
                    ID = System.Guid.NewGuid().ToString(),
                    InstallDate = DateTime.Now,
                    Name = package.ModuleName,
                    PackageID = package.PackageID,
                    PublishDate = package.PublishDate ?? DateTime.Now,
                    InstallationPackageGroupID = moduleID,
                    Version = package.ModuleVersion,
                    SettingsModule = package.SettingsModule
                };
                InstalledPackages.Add(pkg.ID);
                if (package.SettingsModule)
                {
                    // Keeps a single settings ledger entry per module ID, refreshing it instead of
                    // adding a duplicate.
                    if (catalog.InstalledPackages.Count(k => k.SettingsModule && k.InstallationPackageGroupID == pkg.InstallationPackageGroupID) > 0)
                    {
                        var settingsPackage = catalog.InstalledPackages.First(k => k.SettingsModule && k.InstallationPackageGroupID == pkg.InstallationPackageGroupID);
                        settingsPackage.Version = package.ModuleVersion;
                        settingsPackage.InstallDate = DateTime.Now;
                        if (package.PublishDate.HasValue)
                        {
                            settingsPackage.PublishDate = (DateTime)package.PublishDate;
                        }
                        else
                        {
                            settingsPackage.PublishDate = DateTime.Now;
                        }
                    }
                    else
                    {
                        catalog.InstalledPackages.Add(pkg);
                    }
                }
                else
                {
                    catalog.InstalledPackages.Add(pkg);
                }

                #endregion Module installation setter
                #region Modules

                // Disables modules with the same name and file so only the copy added below is
                // enabled.
                foreach (var m2 in catalog.Modules.Where(k => k.ModuleName == package.ModuleName && k.FileName == package.FileName))
                {
                    m2.Enabled = false;
                }

                // Writes a timestamped schema-update flag holding the assembly name up to its last
                // dot. Any failure is swallowed.
                try
                {
                    string moduleUpdatePath = Paths.SettingsPath + DateTime.Now.ToString("MMddyyyyhhmmssfffff") + "_" + package.AssemblyName.Substring(0, package.AssemblyName.LastIndexOf(".")) + "_SchemaUpdate.CFG";
                    string tempAssemblyClass = package.AssemblyName.Substring(0, package.AssemblyName.LastIndexOf("."));
                    File.WriteAllText(moduleUpdatePath, tempAssemblyClass);
                    FileIOSecurity.AdjustReadWriteFile(moduleUpdatePath);
                }
                catch (Exception)
                {
                }

                if (package.SettingsModule)
                {
                    // An existing settings module for this module ID is updated in place;
                    // otherwise the package is added.
                    if (catalog.Modules.Count(k => k.SettingsModule && k.PackageInstallationGroupID == moduleID) > 0)
                    {
                        var settingsModule = catalog.Modules.First(k => k.SettingsModule && k.PackageInstallationGroupID == moduleID);
                        settingsModule.ModuleVersion = package.ModuleVersion;
                        settingsModule.PublishDate = package.PublishDate;
                        settingsModule.SettingsModule = true;
                    }
                    else
                    {
                        catalog.Modules.Add(package);
                    }
                }
                else
                {
                    catalog.Modules.Add(package);
                }

                #endregion Modules
            }

            if (!CompleteFailure)
            {
                // The default is applied only here, so the packages above received the caller's
                // date, which may be null.
                if (!publishDate.HasValue) { publishDate = DateTime.Now; }

                var mod = new InstalledModule
                {
                    AutoUpdate = AutoUpdate,
                    ID = PackageInstallationGroupID,
                    InstallDate = System.DateTime.Now,
                    ModuleID = moduleID,
                    ModuleName = moduleName,
                    PackageIDs = InstalledPackages,
                    PublishDate = (DateTime)publishDate,
                    Version = version
                };

                // An existing group keeps its ID and gathers the new package IDs; otherwise the
                // new record is added.
                if (catalog.InstalledPackageGroups.Count(k => k.ModuleID == mod.ModuleID) > 0)
                {
                    var foundModule = catalog.InstalledPackageGroups.First(k => k.ModuleID == mod.ModuleID);
                    foundModule.InstallDate = DateTime.Now;
                    foundModule.PackageIDs.AddRange(InstalledPackages);
                    foundModule.PublishDate = (DateTime)publishDate;
                    foundModule.Version = version;
                }
                else
                {
                    catalog.InstalledPackageGroups.Add(mod);
                }
            }

            catalog.Save();

            return result;
        }

        /// <summary>
        /// Extracts an archive, reads its manifest and returns Module objects describing what was
        /// installed, without touching the catalog. A settingFile.XML manifest takes priority over
        /// package.config. With neither, or with an empty package list, it throws. Every failure is
        /// logged and rethrown as a new Exception carrying only the message text, after the scratch
        /// folder is removed. The delete flag applies only to the package.config path, where the
        /// source archive is removed after extraction.
        /// </summary>
        public static List<Module> InstallCompressedFile(string file, string moduleName, bool delete = true)
        {
            // Scratch folder under the module root, named with a timestamp. It lets the manifest
            // be read before the real destination is known.
            string tempDirectory = Paths.ModulePath + "GarbageTempModule_" + DateTime.Now.ToString("MMddyyyhhmmssfffff");
            List<Module> Modules = new List<Module>();
            #region file installation

            try
            {
                // CompressionInfo takes the archive as a folder plus a file name, so the path is
                // split here.
                var CompressInfo = new CompressionInfo();
                CompressInfo.CompressedFileName = Path.GetFileName(file);
                CompressInfo.DestinationDirectory = tempDirectory;
                CompressInfo.IncludeSubdirectories = true;
                CompressInfo.OverwriteDestinationDirectory = true;
                CompressInfo.SourceDirectory = Path.GetDirectoryName(file);

                var manager = new CompressionManager();
                // First pass: everything is unpacked into the scratch folder only to reach the
                // manifest files.
                manager.DecompressFiles(CompressInfo);

                var settingsFile = tempDirectory + "\\package.config";

                var settingsXmlFile = tempDirectory + "\\settingFile.XML";

                // Settings archives are recognised by settingFile.XML and are installed into a
                // folder named by the file itself.
                if (File.Exists(settingsXmlFile))
                {
                    var SettingFile = new ModuleSettingsFile();
                    XmlSerializer ser = new XmlSerializer(SettingFile.GetType());

                    using (StreamReader reader = new StreamReader(settingsXmlFile))
                    {
                        SettingFile = (ModuleSettingsFile)ser.Deserialize(reader);
                    }

                    // A missing or empty Folder aborts the install through the catch below, which
                    // logs and rethrows.
                    if (SettingFile.Folder == null || SettingFile.Folder == "")
                    {
                        throw new Exception("Settings folder name was not specified in: " + settingsXmlFile);
                    }

                    // Resolves the target under the module root and throws if Folder climbs out of
                    // it; for instance a Folder of '..\Other' fails the prefix check.
                    string moduleDirectory = EnsureWithinFolder(PriraVik.Client.Infrastructure.Paths.ModulePath, PriraVik.Client.Infrastructure.Paths.ModulePath + "\\" + SettingFile.Folder + "");

                    // The second pass reuses the same archive settings and overwrites the named
                    // folder in place. No _copy_ suffix is added here, unlike package archives.
                    CompressInfo.DestinationDirectory = moduleDirectory;
                    manager.DecompressFiles(CompressInfo);

                    // One module stands for the whole settings archive. Its AssemblyName
                    // 'Settings.<Folder>' is what the schema flag code later trims to its part
                    // before the last dot.
                    Module m = new Module
                    {
                        AssemblyName = "Settings." + SettingFile.Folder + "",
                        Dependency = "",
                        Enabled = true,
                        FileName = SettingFile.Folder,
                        Folder = moduleDirectory,
                        InitMode = InitializationMode.WhenAvailable,
                        Missing = false,
                        ModuleName = moduleName,
                        ModuleVersion = SettingFile.Version,
                        SettingsModule = true
                    };
                    LogModuleInstall("Copied module `" + m.AssemblyName + "` to folder `" + m.Folder + "` version " + m.ModuleVersion);

                    Modules.Add(m);
                    // Post-install actions run only when the list is non-empty. Each entry is a
                    // path relative to the module folder.
                    if (SettingFile.ExecutionActions != null && SettingFile.ExecutionActions.Count > 0)
                    {
                        if (SettingFile.NotifyActionExecution)
                        {
                            // A new TopMost form owns the notice so it appears above other
                            // windows. The call blocks until OK is pressed.
                            System.Windows.Forms.MessageBox.Show(new Form { TopMost = true }, SettingFile.NotifyActionMessage, "Module Install", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        }
                        foreach (var subFilePath in SettingFile.ExecutionActions)
                        {
                            System.Diagnostics.Process pr = new System.Diagnostics.Process(); // Main process
                            pr.StartInfo = new System.Diagnostics.ProcessStartInfo();
                            // Each action path is checked to stay within the module folder before
                            // it starts. A path outside it throws and stops the whole install.
                            pr.StartInfo.FileName = EnsureWithinFolder(moduleDirectory, moduleDirectory + "\\" + subFilePath);
                            pr.Start(); // Start program
                            // Actions run one after another. Each must exit before the next
                            // starts, and this call waits for all of them.
                            pr.WaitForExit();
                        }
                    }
                }
                else
                {
                    // Otherwise package.config, a serialized list of InstallPackage entries, is
                    // required.
                    if (File.Exists(settingsFile))
                    {
                        var machines = new List<InstallPackage>();
                        XmlSerializer ser = new XmlSerializer(machines.GetType());
                        using (StreamReader reader = new StreamReader(settingsFile))
                        {
                            machines = (List<InstallPackage>)ser.Deserialize(reader);
                        }

                        // An empty list is treated as an error. The catch below logs it again and
                        // rethrows it with the decompression prefix.
                        if (machines.Count == 0)
                        {
                            string error = "Error installing: " + moduleName + " (" + file + ") package list is empty.";
                            LogModuleInstall(error);
                            throw new Exception(error);
                        }
                        string moduleDirectory = EnsureWithinFolder(PriraVik.Client.Infrastructure.Paths.ModulePath, PriraVik.Client.Infrastructure.Paths.ModulePath + machines[0].ModuleName + "\\" + machines[0].VersionNumber);
                        string MD = moduleDirectory;
                        int counter = 1;
                        while (Directory.Exists(MD))
                        {
                            MD = moduleDirectory + "_copy_" + counter;
                            counter++;
                        }

                        // Second extraction into the unused folder. A fresh CompressionInfo avoids
                        // carrying over the scratch destination.
                        CompressInfo = new CompressionInfo();
                        CompressInfo.CompressedFileName = Path.GetFileName(file);
                        CompressInfo.DestinationDirectory = MD;
                        CompressInfo.IncludeSubdirectories = true;
                        CompressInfo.OverwriteDestinationDirectory = true;
                        CompressInfo.SourceDirectory = Path.GetDirectoryName(file);
                        manager.DecompressFiles(CompressInfo);

                        // Cleanup happens only after the real extraction succeeded, and both
                        // deletes swallow their own errors.
                        tryDeleteFolder(tempDirectory);
                        if (delete) { tryDeleteFile(file); }

                        // Each manifest entry becomes one Module in the same folder. Group,
                        // package IDs and dates are left for the caller to fill.
                        foreach (var package in machines)
                        {
                            var mod = new Module
                            {
                                AssemblyName = package.AssemblyName,
                                Dependency = package.Dependency,
                                Enabled = true,
                                FileName = package.ExtractFileName,
                                Folder = MD,
                                InitMode = package.InitMode,
                                Missing = false,
                                ModuleName = package.ModuleName,
                                ModuleVersion = new ModuleVersion(package.VersionNumber),
                            };
                            LogModuleInstall("Copied module `" + mod.AssemblyName + "` to folder `" + mod.Folder + "` version " + mod.ModuleVersion);
                            Modules.Add(mod);
                        }
                    }
                    else
                    {
                        string error = "Error installing: " + moduleName + " (" + file + ") package file is missing.";
                        LogModuleInstall(error);
                        throw new Exception(error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Scratch-folder cleanup is best effort and cannot hide the original error.
                try
                {
                    tryDeleteFolder(tempDirectory);
                }
                catch (Exception) { }
                string error = "Error decompressing module `" + moduleName + "` for import into the client.\n" + ex.Message;
                // A message containing 'is denied', such as an access-denied IO error, is replaced
                // by guidance about an existing module folder. The original text is kept at the
                // end.
                if (ex.Message.Contains("is denied"))
                {
                    error = "Error decompressing module for import into the client, the module directory already contains a folder with the specified module name.  To resolve this, uncheck the module from loading and restart the application prior to importing the module.  You may also want to verify that the module being imported is a different version than the module which has already been installed.\n" + ex.Message.ToString();
                }
                LogModuleInstall(error);
                // Only the composed message survives; the original exception object and its stack
                // trace are not attached.
                throw new Exception(error);
            }

            #endregion file installation
            return Modules;
        }

        /// <summary>
        /// Result of InstallPackage, which reports problems through this value instead of throwing.
        /// </summary>
        public struct InstallPackageInfo
        {
            /// <summary>
            /// Accumulated error text, empty after a successful install.
            /// </summary>
            public string Message;
            /// <summary>
            /// Set when Message contains 'error' in any letter case.
            /// </summary>
            public bool Error;
            /// <summary>
            /// Modules added to the catalog by this call, in manifest order.
            /// </summary>
            public List<Module> Modules;
        }

        /// <summary>
        /// Installs one archive and registers its modules and ledger entries directly in the
        /// catalog under the given module and package IDs, without an InstalledModule group record.
        /// All failures are caught and reported in the returned Message and Error. PublishDate
        /// defaults to now and is stamped on every ledger entry.
        /// </summary>
        public static InstallPackageInfo InstallPackage(string file, string moduleName, string moduleID, string packageID, DateTime? PublishDate = null, bool delete = true)
        {
            string result = "";
            if (!PublishDate.HasValue) { PublishDate = DateTime.Now; }

            InstallPackageInfo infoResponse = new InstallPackageInfo();
            infoResponse.Error = false;
            infoResponse.Message = "";
            infoResponse.Modules = new List<Module>();
            // Same timestamped scratch-folder scheme as InstallCompressedFile.
            string tempDirectory = Paths.ModulePath + "GarbageTempModule_" + DateTime.Now.ToString("MMddyyyhhmmssfffff");
            // Non-empty only when the input had to be copied to a .zip name. The copy then
            // replaces the original as the archive source for every CompressionManager pass.
            string tempFileOriginal = "";
            #region file installation

            try
            {
                var CompressInfo = new CompressionInfo();
                var manager = new CompressionManager();

                // Archives with another extension are copied to a temp path ending in .zip before
                // CompressionManager sees them, so 'mod.pkg' becomes a file named like
                // 'tmpAB12.tmp.zip' in the user's temp folder. The extension check ignores letter
                // case.
                if (System.IO.Path.GetExtension(file).ToUpper() != ".ZIP")
                {
                    tempFileOriginal = Path.GetTempFileName() + ".zip";
                    File.Copy(file, tempFileOriginal);
                    CompressInfo.CompressedFileName = Path.GetFileName(tempFileOriginal);
                    CompressInfo.DestinationDirectory = tempDirectory;
                    CompressInfo.IncludeSubdirectories = true;
                    CompressInfo.OverwriteDestinationDirectory = true;
                    CompressInfo.SourceDirectory = Path.GetDirectoryName(tempFileOriginal);
                    // If CompressionManager fails, the framework's ZipFile extracts the original
                    // file into the same scratch folder instead.
                    try
                    {
                        manager.DecompressFiles(CompressInfo);
                    }
                    catch (Exception)
                    {
                        System.IO.Compression.ZipFile.ExtractToDirectory(file, CompressInfo.DestinationDirectory);
                    }
                }
                else
                {
                    CompressInfo.CompressedFileName = Path.GetFileName(file);
                    CompressInfo.DestinationDirectory = tempDirectory;
                    CompressInfo.IncludeSubdirectories = true;
                    CompressInfo.OverwriteDestinationDirectory = true;
                    CompressInfo.SourceDirectory = Path.GetDirectoryName(file);
                    try
                    {
                        manager.DecompressFiles(CompressInfo);
                    }
                    catch (Exception)
                    {
                        System.IO.Compression.ZipFile.ExtractToDirectory(file, CompressInfo.DestinationDirectory);
                    }
                }

                // Doubled backslashes left by concatenation are collapsed to one, and surrounding
                // spaces are trimmed, before the existence check.
                var settingsFile = (tempDirectory + "\\package.config").Replace("\\\\", "\\").Trim();

                if (File.Exists(settingsFile))
                {
                    var machines = new List<InstallPackage>();
                    //first, we open a file to get the number of packages inside the file
                    XmlSerializer ser = new XmlSerializer(machines.GetType());
                    using (StreamReader reader = new StreamReader(settingsFile))
                    {
                        machines = (List<InstallPackage>)ser.Deserialize(reader);
                    }
                    // An empty list only adds an error line; nothing is extracted again and the
                    // catalog is not loaded.
                    if (machines.Count == 0)
                    {
                        result += "Error installing: " + moduleName + " (" + file + ") package list is empty.\n";
                    }
                    else
                    {
                        // The destination is ModulePath plus the first module's name and version.
                        // It must resolve under the module root, or EnsureWithinFolder throws into
                        // the catch.
                        string moduleDirectory = Paths.ModulePath + machines[0].ModuleName + "\\";
                        moduleDirectory += machines[0].VersionNumber;
                        moduleDirectory = EnsureWithinFolder(Paths.ModulePath, moduleDirectory);
                        string MD = moduleDirectory;
                        int counter = 1;
                        // Appends _copy_1, _copy_2 and so on until an unused folder name is found,
                        // so an installed version folder is never overwritten.
                        while (Directory.Exists(MD))
                        {
                            MD = moduleDirectory + "_copy_" + counter;
                            counter++;
                        }

                        CompressInfo = new CompressionInfo();
                        // The second pass must read the same archive as the first, so the temp
                        // .zip copy is used when one was made.
                        if (string.IsNullOrEmpty(tempFileOriginal))
                        {
                            CompressInfo.CompressedFileName = Path.GetFileName(file);
                        }
                        else
                        {
                            CompressInfo.CompressedFileName = Path.GetFileName(tempFileOriginal);
                        }
                        CompressInfo.DestinationDirectory = MD.Replace("\\\\", "\\");
                        CompressInfo.IncludeSubdirectories = true;
                        CompressInfo.OverwriteDestinationDirectory = true;
                        if (string.IsNullOrEmpty(tempFileOriginal))
                        {
                            CompressInfo.SourceDirectory = Path.GetDirectoryName(file);
                        }
                        else
                        {
                            CompressInfo.SourceDirectory = Path.GetDirectoryName(tempFileOriginal);
                        }
                        CompressInfo.SourceDirectory = CompressInfo.SourceDirectory.Replace("\\\\", "\\");
                        CompressInfo.CompressedFileName = CompressInfo.CompressedFileName.Replace("\\\\", "\\");

                        // The fallback extracts the original file, not the temp copy, into the
                        // final folder.
                        try
                        {
                            manager.DecompressFiles(CompressInfo);
                        }
                        catch (Exception)
                        {
                            System.IO.Compression.ZipFile.ExtractToDirectory(file, CompressInfo.DestinationDirectory);
                        }
                        // Cleanup runs only after the final extraction. The original is deleted
                        // only when delete is true, and the temp copy always is.
                        tryDeleteFolder(tempDirectory);
                        if (delete) { tryDeleteFile(file); }
                        if (!String.IsNullOrEmpty(tempFileOriginal))
                        {
                            tryDeleteFile(tempFileOriginal);
                        }

                        // The catalog is loaded only after the files are in place, so a failed
                        // extraction leaves it untouched.
                        var catalog = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
                        catalog.Load();

                        var InstalledPackages = new List<InstalledPackage>();

                        foreach (var package in machines)
                        {
                            // Every manifest entry gets the caller's moduleID as PackageGroupID
                            // and packageID as PackageID, so all modules from this archive share
                            // both.
                            var mod = new Module
                            {
                                AssemblyName = package.AssemblyName,
                                Dependency = package.Dependency,
                                Enabled = true,
                                FileName = package.ExtractFileName,
                                Folder = MD,
                                InitMode = package.InitMode,
                                Missing = false,
                                ModuleName = package.ModuleName,
                                PackageGroupID = moduleID,
                                ModuleVersion = new ModuleVersion(package.VersionNumber),
                                PackageID = packageID
                            };
                            infoResponse.Modules.Add(mod);

                            // Disabling matches on FileName alone, so any earlier module using the
                            // same file name, from any group, is switched off before the new one
                            // is added.
                            foreach (var m2 in catalog.Modules.Where(k => k.FileName == mod.FileName))
                            {
                                m2.Enabled = false;
                            }

                            LogModuleInstall("Installed: " + mod.ModuleName + " ver" + mod.ModuleVersion);
                            catalog.Modules.Add(mod);

                            // This ledger entry has no Folder or InstallationPackageGroupID. Its
                            // PublishDate is overwritten just below with the caller's date, or now
                            // if none was given.
                            var pkg = new InstalledPackage
                            {
                                FileName = mod.FileName,
                                ID = Guid.NewGuid().ToString(),
                                InstallDate = DateTime.Now,
                                Name = package.ModuleName,
                                PackageID = packageID,
                                PublishDate = DateTime.Now,
                                Version = new ModuleVersion(package.VersionNumber)
                            };

                            pkg.PublishDate = PublishDate.Value;

                            InstalledPackages.Add(pkg);
                            catalog.InstalledPackages.Add(pkg);
                        }

                        // One save after all entries are added; an exception before this point
                        // leaves the stored catalog unchanged.
                        catalog.Save();
                    }
                }
                else
                {
                    // A missing package.config only records an error; settingFile.XML archives are
                    // not handled by this method.
                    result += "Error installing: " + moduleName + " (" + file + ") package file is missing.\n";
                }
            }
            catch (Exception ex)
            {
                try
                {
                    tryDeleteFolder(tempDirectory);
                }
                catch (Exception) { }
                string error = "Error decompressing module `" + moduleName + "` for import into the client.\n" + ex.Message;
                if (ex.Message.Contains("is denied"))
                {
                    error = "Error decompressing module for import into the client, the module directory already contains a folder with the specified module name.  To resolve this, uncheck the module from loading and restart the application prior to importing the module.  You may also want to verify that the module being imported is a different version than the module which has already been installed.\n" + ex.Message.ToString();
                }
                // Errors are appended instead of thrown, so the caller reads them from the
                // returned Message.
                result += error + "\n\n";
            }

            #endregion file installation

            // Logged even on success, when the message is empty and only the timestamp is written.
            LogModuleInstall(result);

            // Error is derived from the text. Every message composed above contains 'Error', so
            // any failure path sets it.
            if (result.ToLower().Contains("error"))
            {
                infoResponse.Error = true;
            }

            infoResponse.Message = result;

            return infoResponse;
        }

        public static void UpdatePackage(string AssemblyName)
        { }

        /// <summary>
        /// Scans a folder's DLLs for Prism module types that also implement one of the three base
        /// interfaces, and returns one DevModule per type, marked for install. With integration
        /// set, only types implementing IBaseIntegrationModule are returned. Nothing is written to
        /// the catalog. Failures for a file or for the folder are swallowed, so the result may be
        /// partial or empty.
        /// </summary>
        public static List<DevModule> GetDevFiles(string folder, bool integration = false)
        {
            List<DevModule> Packages = new List<DevModule>();
            try
            {
                // Base interfaces are compared by simple Name only, so an interface of the same
                // name from another assembly also matches.
                Type baseModule2 = typeof(IBaseModuleNonGraphic);
                Type baseModule = typeof(IBaseModule);
                Type integrationBaseModule = typeof(IBaseIntegrationModule);

                foreach (string filepath in Directory.GetFiles(folder, "*.dll"))
                {
                    try
                    {
                        if (File.Exists(filepath))
                        {
                            // LoadFrom loads the DLL into the running process, and it stays loaded
                            // after the scan.
                            Assembly pluginAssembly = Assembly.LoadFrom(filepath);
                            Type[] plugins;
                            try
                            {
                                plugins = pluginAssembly.GetTypes();
                            }
                            catch (System.Reflection.ReflectionTypeLoadException e)
                            {
                                // When some types fail to load, the ones that did load are used;
                                // this array can hold null entries for the failures.
                                plugins = e.Types;
                            }

                            if (plugins == null || plugins.Length == 0)
                            {
                                plugins = new Type[] { };
                            }

                            foreach (Type plugin in plugins)
                            {
                                Type[] interfaces = plugin.GetInterfaces();

                                // IModule is matched by exact type. The type must also carry at
                                // least one of the three base interfaces; otherwise continue skips
                                // it.
                                if (interfaces.Contains(typeof(IModule)))
                                {
                                    if (interfaces.Count(k => k.Name == baseModule.Name) <= 0)
                                    {
                                        if (interfaces.Count(k => k.Name == baseModule2.Name) <= 0)
                                        {
                                            if (interfaces.Count(k => k.Name == integrationBaseModule.Name) <= 0)
                                            {
                                                continue;
                                            }
                                        }
                                    }

                                    // The Prism helper supplies the module name, initialization
                                    // mode and dependencies from the type.
                                    ModuleInfo plugInInfo = PrismModuleHelpers.CreateModuleInfo(plugin);

                                    // Version falls back from the file-version attribute to the
                                    // assembly-version attribute, then to 0.0.0.0. Indexing [0]
                                    // throws when an attribute is absent, which is what triggers
                                    // each fallback.
                                    string version = "0.0.0.0";

                                    try
                                    {
                                        version = ((AssemblyFileVersionAttribute)pluginAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version;
                                    }
                                    catch (Exception)
                                    {
                                        try
                                        {
                                            version = ((AssemblyVersionAttribute)pluginAssembly.GetCustomAttributes(typeof(AssemblyVersionAttribute), false)[0]).Version;
                                        }
                                        catch (Exception)
                                        { }
                                    }

                                    string dependencies = "";
                                    // DependsOn names are joined with commas, e.g. Core and Data
                                    // give 'Core,Data'; no dependencies give an empty string.
                                    foreach (string d in plugInInfo.DependsOn)
                                    {
                                        if (dependencies.Length > 0)
                                        {
                                            dependencies += ",";
                                        }

                                        dependencies += d;
                                    }

                                    // Fresh GUIDs for the package, group and installation group
                                    // make each scanned type a separate, unrelated package.
                                    // AssemblyName holds the full type name.
                                    Module m = new Module
                                    {
                                        AssemblyName = plugin.ToString(),
                                        Dependency = dependencies,
                                        Enabled = true,
                                        FileName = Path.GetFileName(filepath),
                                        Folder = Path.GetDirectoryName(filepath),
                                        InitMode = plugInInfo.InitializationMode,
                                        Missing = false,
                                        ModuleName = plugInInfo.ModuleName,
                                        ModuleVersion = new ModuleVersion(version),
                                        PackageGroupID = Guid.NewGuid().ToString(),
                                        PackageID = Guid.NewGuid().ToString(),
                                        PackageInstallationGroupID = Guid.NewGuid().ToString(),
                                        PublishDate = new DateTime?(System.DateTime.Now)
                                    };
                                    DevModule d1 = new DevModule();
                                    d1.FilePath = filepath;
                                    d1.FileName = Path.GetFileName(filepath);
                                    d1.ModuleInformation = m;
                                    d1.Install = true;

                                    // With integration set, only IBaseIntegrationModule types are
                                    // kept; otherwise every accepted type is returned.
                                    if (integration)
                                    {
                                        if (interfaces.Count(k => k.Name == integrationBaseModule.Name) > 0)
                                        {
                                            Packages.Add(d1);
                                        }
                                    }
                                    if (!integration)
                                    {
                                        Packages.Add(d1);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }

            return Packages;
        }

        /// <summary>
        /// Registers one scanned DevModule. DevHybrid goes to the development catalog and any other
        /// type to the main catalog. Earlier entries with the same AssemblyName are disabled, then
        /// the module and a ledger entry tagged with the type are added and saved. Finally a
        /// schema-update flag file is written.
        /// </summary>
        public static void AddModule(DevModule m, InstalledModuleType type)
        {
            var mod = m.ModuleInformation;
            if (type == InstalledModuleType.DevHybrid)
            {
                PriraVik.Client.Infrastructure.Modules.DevelopmentModuleCatalog catalog = new DevelopmentModuleCatalog();
                catalog.Load();

                // The same AssemblyName means the same full type name, so a re-added type becomes
                // the only enabled copy while the old entries stay in the catalog.
                foreach (var m1 in catalog.Modules.Where(k => k.AssemblyName == mod.AssemblyName))
                {
                    m1.Enabled = false;
                }
                catalog.Modules.Add(mod);

                var pkg = new InstalledPackage
                {
                    FileName = mod.FileName,
                    Folder = mod.Folder,
                    ID = Guid.NewGuid().ToString(),
                    InstallationPackageGroupID = mod.PackageInstallationGroupID,
                    InstallDate = DateTime.Now,
                    Name = mod.ModuleName,
                    PackageID = mod.PackageID,
                    PublishDate = DateTime.Now,
                    Version = mod.ModuleVersion,
                    PackageType = type
                };
                catalog.InstalledPackages.Add(pkg);
                catalog.Save();
            }
            else
            {
                var catalog = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
                catalog.Load();

                foreach (var m1 in catalog.Modules.Where(k => k.AssemblyName == mod.AssemblyName))
                {
                    m1.Enabled = false;
                }
                catalog.Modules.Add(mod);

                var pkg = new InstalledPackage
                {
                    FileName = mod.FileName,
                    Folder = mod.Folder,
                    ID = Guid.NewGuid().ToString(),
                    InstallationPackageGroupID = mod.PackageInstallationGroupID,
                    InstallDate = DateTime.Now,
                    Name = mod.ModuleName,
                    PackageID = mod.PackageID,
                    PublishDate = DateTime.Now,
                    Version = mod.ModuleVersion,
                    PackageType = type
                };
                catalog.InstalledPackages.Add(pkg);
                catalog.Save();
            }

            // Runs after the catalog save, so a failed flag write never blocks registration. The
            // file is named after the DLL, e.g. 'Orders.dll' gives 'Orders__DEV_SchemaUpdate.CFG',
            // and is overwritten on each add. Its content is the type name without its last
            // segment.
            try
            {
                string tempAssemblyClass = mod.AssemblyName.Substring(0, mod.AssemblyName.LastIndexOf("."));
                string ModuleUpdatePath = Paths.DatabaseSchemaUpdateFlagPath + Path.GetFileNameWithoutExtension(mod.FileName) + "__DEV_SchemaUpdate.CFG";
                File.WriteAllText(ModuleUpdatePath, tempAssemblyClass); //only used with DEV
                FileIOSecurity.AdjustReadWriteFile(ModuleUpdatePath);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Registers every qualifying module type from a folder's DLLs straight into the main
        /// catalog, with one Save at the end. A ToRegister.txt in the folder replaces the DLL scan
        /// with its own list of file names. With DEV set, a schema-update flag is written for each
        /// type into the settings folder. Per-file failures are swallowed, so bad files are skipped
        /// and the rest are still saved.
        /// </summary>
        public static void AddFile(string folder, bool DEV)
        {
            var catalog = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
            catalog.Load();

            Type baseModule2 = typeof(IBaseModuleNonGraphic);
            Type baseModule = typeof(IBaseModule);
            Type baseModule3 = typeof(IBaseIntegrationModule);

            string[] FoundFiles = Directory.GetFiles(folder, "*.dll");

            // Each line is joined to the folder as a file name. Blank or unknown names fail the
            // File.Exists check below and are skipped.
            if (File.Exists(folder + "\\ToRegister.txt")) //for driver,binary distrubution only, they just need to build a simple text file with names on each line, dlls only are supported
            {
                List<string> tryfile = new List<string>();
                foreach (string line in File.ReadLines(folder + "\\ToRegister.txt"))
                {
                    tryfile.Add(folder + "\\" + line);
                }
                FoundFiles = tryfile.ToArray();
            }

            foreach (string filepath in FoundFiles)
            {
                try
                {
                    if (File.Exists(filepath))
                    {
                        Assembly pluginAssembly = Assembly.LoadFrom(filepath);
                        Type[] plugins;
                        try
                        {
                            plugins = pluginAssembly.GetTypes();
                        }
                        catch (System.Reflection.ReflectionTypeLoadException e)
                        {
                            plugins = e.Types;
                        }

                        if (plugins == null || plugins.Length == 0)
                        {
                            plugins = new Type[] { };
                        }

                        foreach (Type plugin in plugins)
                        {
                            Type[] interfaces = plugin.GetInterfaces();

                            // Same acceptance rule as GetDevFiles: IModule plus one of the three
                            // base interfaces, matched by name.
                            if (interfaces.Contains(typeof(IModule)))
                            {
                                if (interfaces.Count(k => k.Name == baseModule.Name) <= 0)
                                {
                                    if (interfaces.Count(k => k.Name == baseModule2.Name) <= 0)
                                    {
                                        if (interfaces.Count(k => k.Name == baseModule3.Name) <= 0)
                                        {
                                            continue;
                                        }
                                    }
                                }

                                {
                                    ModuleInfo plugInInfo = PrismModuleHelpers.CreateModuleInfo(plugin);

                                    string version = "0.0.0.0";

                                    try
                                    {
                                        version = ((AssemblyFileVersionAttribute)pluginAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version;
                                    }
                                    catch (Exception)
                                    {
                                        try
                                        {
                                            version = ((AssemblyVersionAttribute)pluginAssembly.GetCustomAttributes(typeof(AssemblyVersionAttribute), false)[0]).Version;
                                        }
                                        catch (Exception)
                                        { }
                                    }

                                    string dependencies = "";
                                    foreach (string d in plugInInfo.DependsOn)
                                    {
                                        if (dependencies.Length > 0)
                                        {
                                            dependencies += ",";
                                        }

                                        dependencies += d;
                                    }

                                    var m = new Module
                                    {
                                        AssemblyName = plugin.ToString(),
                                        Dependency = dependencies,
                                        Enabled = true,
                                        FileName = Path.GetFileName(filepath),
                                        Folder = Path.GetDirectoryName(filepath),
                                        InitMode = plugInInfo.InitializationMode,
                                        Missing = false,
                                        ModuleName = plugInInfo.ModuleName,
                                        ModuleVersion = new ModuleVersion(version),
                                        PackageGroupID = Guid.NewGuid().ToString(),
                                        PackageID = Guid.NewGuid().ToString(),
                                        PackageInstallationGroupID = Guid.NewGuid().ToString(),
                                        PublishDate = new DateTime?(System.DateTime.Now)
                                    };

                                    // Older entries for the same type name are disabled, not
                                    // removed, before the new one is added.
                                    foreach (var m2 in catalog.Modules.Where(k => k.AssemblyName == m.AssemblyName))
                                    {
                                        m2.Enabled = false;
                                    }
                                    catalog.Modules.Add(m);

                                    // This ledger entry carries no PackageType, unlike the ones
                                    // written by AddModule.
                                    var pkg = new InstalledPackage
                                    {
                                        FileName = m.FileName,
                                        Folder = m.Folder,
                                        ID = Guid.NewGuid().ToString(),
                                        InstallationPackageGroupID = m.PackageInstallationGroupID,
                                        InstallDate = DateTime.Now,
                                        Name = m.ModuleName,
                                        PackageID = m.PackageID,
                                        PublishDate = DateTime.Now,
                                        Version = m.ModuleVersion
                                    };
                                    catalog.InstalledPackages.Add(pkg);

                                    if (DEV)
                                    {
                                        try
                                        {
                                            string tempAssemblyClass = m.AssemblyName.Substring(0, m.AssemblyName.LastIndexOf("."));
                                            // Unlike AddModule, this DEV flag goes to the settings
                                            // folder. It is named after the DLL, so several types
                                            // from one DLL write the same file and the last one
                                            // stays.
                                            string ModuleUpdatePath = Paths.SettingsPath + Path.GetFileNameWithoutExtension(m.FileName) + "__DEV_SchemaUpdate.CFG";
                                            File.WriteAllText(ModuleUpdatePath, tempAssemblyClass); //only used with DEV
                                            FileIOSecurity.AdjustReadWriteFile(ModuleUpdatePath);
                                        }
                                        catch (Exception) { }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // One save covers every file. A failure outside the per-file catch, such as
            // Directory.GetFiles on a missing folder, leaves the catalog unsaved.
            catalog.Save();
        }

        public enum RegisterModuleType
        {
            Package, Module, DoNoRegister
        }

        /// <summary>
        /// Recursive delete whose failures are ignored, so cleanup never raises.
        /// </summary>
        private static void tryDeleteFolder(string s)
        {
            try
            {
                Directory.Delete(s, true);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Resolves both paths to full form and throws unless the path lies under baseFolder,
        /// comparing without regard to case. The original path string is returned, not the resolved
        /// one. The root gets one trailing separator, so 'C:\Mods2' does not count as inside
        /// 'C:\Mods', and the base folder itself is rejected. An empty baseFolder means the current
        /// directory. Example: base 'C:\Mods' and path 'C:\Mods\..\Win' resolve to 'C:\Win', which
        /// throws.
        /// </summary>
        private static string EnsureWithinFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder).TrimEnd('\\', '/') + "\\";
            string full = Path.GetFullPath(path);
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("Path `" + path + "` is outside of the folder `" + baseFolder + "`.");
            }
            return path;
        }

        /// <summary>
        /// Single-file delete with errors ignored. File.Delete does not throw when the file is
        /// missing.
        /// </summary>
        private static void tryDeleteFile(string s)
        {
            try
            {
                System.IO.File.Delete(s);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Prepends a timestamped entry to the install log, so the newest entry comes first. The
        /// old contents are read and the file is deleted. It is then rewritten with the new line
        /// followed by at most 2000 old lines, so 2500 existing lines lose the last 500, which are
        /// the oldest. Write errors are swallowed, but an error while reading the old file is not
        /// caught.
        /// </summary>
        public static void LogModuleInstall(string s)
        {
            string date = DateTime.Now.ToString("MM.dd.yyyy hh:mm:ss");
            string[] lines = new string[0];
            if (File.Exists(Paths.ModuleInstallLog))
            {
                lines = File.ReadAllLines(Paths.ModuleInstallLog);
                tryDeleteFile(Paths.ModuleInstallLog);
            }
            try
            {
                using (StreamWriter logFile = new StreamWriter(Paths.ModuleInstallLog))
                {
                    // Written first so the file reads newest first.
                    logFile.WriteLine(date + ":  " + s);
                    // The cap counts lines, not entries, so a message with embedded newlines uses
                    // several of the 2000 slots.
                    int maxLoops = lines.Length;
                    if (maxLoops > 2000)
                    {
                        maxLoops = 2000;
                    }

                    for (int i = 0; i < maxLoops; i++)
                    {
                        logFile.WriteLine(lines[i]);
                    }
                }
            }
            catch (Exception)
            { }
        }
    }
}
