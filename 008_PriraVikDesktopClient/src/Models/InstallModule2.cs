/*
 * Installs module archives into the client's module folder and records them in the ModuleCatalog,
 * which each public method loads, edits in memory and saves once at the end.
 * DownloadInstallPackageGroup fetches a package group through the repository and passes each
 * archive to InstallCompressedFile. That method unpacks the archive to a temporary folder, reads
 * settingFile.XML or package.config, unpacks again into the final folder and returns unsaved
 * Module objects. The caller then disables older catalog entries and records InstalledPackage and
 * InstalledModule entries. InstallPackage handles one archive on its own, AddFile registers loose
 * DLLs found by reflection, and LogModuleInstall keeps a newest-first log of every step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.ModuleRepository;
using Microsoft.Practices.Prism.Modularity;
using System.IO;
using System.Xml.Serialization;
using PriraVik.Compression;
using System.Reflection;
using Microsoft.Practices.Prism.Events;
using System.Diagnostics;
using ModuleCatalog = PriraVik.Client.Infrastructure.Modules.ModuleCatalog;
using Module = PriraVik.Client.Infrastructure.Modules.Module;


namespace PriraVik.Desktop.Client.Models
{
    //  This class contains methods used to manage package and module installation
    public static class InstallModule2
    {
        /// <summary>
        /// The ways an install can be registered: as a package, as a single module, or not at all,
        /// with each number fixed explicitly.
        /// </summary>
        public enum RegisterModuleType : int
        {
            Package = 0,
            Module=1,
            DoNoRegister = 2
        }

        // During install/update, a CFG file containing the module name schemaupdateflag needs created
        // to notify the client to update the database schema
        public static void WriteSchemaUpdateFlags()
        {
            // Any exception, for example from an AssemblyName without a dot, ends the loop for all
            // remaining modules and is swallowed, so callers never learn that some flags were not
            // written.
            try
            {
                // The catalog is only read here; flags go straight to files, so no Save is needed.
                ModuleCatalog cat = new ModuleCatalog();
                cat.Load();
                // One timestamp is shared by every flag in this pass, so all flag files written
                // now share the same prefix.
                String flag = System.DateTime.Now.ToString("MMddyyyyhhmmssfffff");
                foreach(Module mod in cat.Modules)
                {
                    if (mod.Enabled)
                    {
                        // Drops everything from the last dot, so an AssemblyName of "Foo.Bar.dll"
                        // gives "Foo.Bar" and the file "<stamp>_Foo.Bar_SchemaUpdate.CFG", whose
                        // content is "Foo.Bar".
                        string assemblyNameWithoutDLL = mod.AssemblyName.Substring(0, mod.AssemblyName.LastIndexOf("."));
                        String fName = Paths.DatabaseSchemaUpdateFlagPath +flag + "_" + assemblyNameWithoutDLL + "_SchemaUpdate.CFG";
                        // An existing file is only skipped when a module name repeats within the
                        // same timestamp, and the existing file is never overwritten.
                        if (!File.Exists(fName))
                        {
                            File.WriteAllText(fName, assemblyNameWithoutDLL);
                            FileIOSecurity.AdjustReadWriteFile(fName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //bail
            }
        }

        /// <summary>
        /// Returns a newline-separated report of download errors and installed assemblies, empty
        /// when nothing was downloaded. Exceptions from InstallCompressedFile are not caught here,
        /// so one bad archive ends the call before the catalog is saved. AutoUpdate becomes true as
        /// soon as any installed item is a settings module.
        /// </summary>
        public static string DownloadInstallPackageGroup(OnlineModule module, OnlinePackageGroup packageGroup, IWebRepository repository, bool AutoUpdate=false)
        {
            // Missing inputs come back as message text rather than exceptions, so callers must
            // inspect the returned string.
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

            string resultText = "";
            List<Module> RemoveModules = new List<Module>();
            //  Lets download the module package group
            List<DownloadItem> dItems = repository.Download(packageGroup, Paths.ModulePath);

            // The catalog is loaded after the download, and every change below lives only in this
            // object until Save at the end.
            ModuleCatalog modules = new ModuleCatalog();
            modules.Load();

            // Any download result, even an error entry, disables every catalog module of this
            // group first; the newly installed modules are enabled again below.
            if (dItems.Count > 0)
            {
                foreach (Module m in modules.Modules.Where(k => k.PackageGroupID==module.ModuleID))
                    m.Enabled = false;
            }

            List<String> installedPackageIDs = new List<string>();
            // One GUID ties all modules installed in this call to the InstalledModule record
            // written after the loop.
            string installationGroupUID = Guid.NewGuid().ToString();
            // Stays true only when every downloaded item was an error, and in that case no
            // InstalledModule record is written.
            bool requireRestart = true;

            //  Go through all downloaded packages and store them in module catalog
            foreach (DownloadItem item in dItems)
            {
                // The repository reports a failed item through its file text, which starts with
                // "ERROR" in any letter case because of ToUpper.
                if (item.file.ToUpper().StartsWith("ERROR"))
                {
                    resultText += "Error downloading: " + module.ModuleName + " (" + item.file + ")\n";
                    LogModuleInstall("Error downloading: " + module.ModuleName + " (" + item.file + ")");
                }
                else
                {
                    LogModuleInstall("Downloaded: " + item.ToString());
                    requireRestart = false;

                    // Unpacks the archive and deletes it afterwards; the returned modules are not
                    // yet in the catalog.
                    List<Module> installedModules = InstallModule2.InstallCompressedFile(item.file, module.ModuleName, true);

                    foreach (Module mod in installedModules)
                    {
                        mod.PackageID = mod.PackageID;
                        // Each returned module is tied to this group, to this installation run and
                        // to the group's publish date.
                        mod.PackageGroupID = module.ModuleID;
                        mod.PackageInstallationGroupID = installationGroupUID;
                        mod.PublishDate = packageGroup.PublishDate;
                        mod.ModuleVersion = mod.ModuleVersion;
                        mod.Enabled = true;

                        // A settings module switches on auto update for the whole group record
                        // written later.
                        if (mod.SettingsModule == true)
                            AutoUpdate = true;

                        resultText += "Installed: " + mod.AssemblyName + "\n";

                        InstalledPackage package = new InstalledPackage();
                        package.FileName = mod.FileName;
                        package.Folder = mod.Folder;
                        package.ID = Guid.NewGuid().ToString();
                        package.InstallDate = DateTime.Now;
                        package.Name = mod.ModuleName;
                        package.PackageID = mod.PackageID;
                        package.PublishDate = mod.PublishDate ?? DateTime.Now;
                        package.InstallationPackageGroupID = module.ModuleID;
                        package.Version = mod.ModuleVersion;
                        package.SettingsModule = mod.SettingsModule;
                        
                        // The new package ID is recorded even when the settings branch below
                        // updates an existing record instead of adding this one.
                        installedPackageIDs.Add(package.ID);

                        // A group keeps at most one settings InstalledPackage: an existing one
                        // gets its version, install date and publish date updated in place, with
                        // the current time used when the module has no publish date.
                        if (mod.SettingsModule == true)
                        {
                            if (modules.InstalledPackages.Where(k => k.InstallationPackageGroupID == package.InstallationPackageGroupID && k.SettingsModule == true).Count() > 0)
                            {
                                InstalledPackage pkg = modules.InstalledPackages.Where(k => k.InstallationPackageGroupID == package.InstallationPackageGroupID && k.SettingsModule == true).First();
                                pkg.Version = mod.ModuleVersion;
                                pkg.InstallDate = DateTime.Now;
                                if(mod.PublishDate != null)
                                    pkg.PublishDate = (DateTime)mod.PublishDate;
                                else
                                    pkg.PublishDate = DateTime.Now;
                            }
                            else
                            {
                                modules.InstalledPackages.Add(package);
                            }
                        }
                        else
                        {
                            modules.InstalledPackages.Add(package);
                        }
                        
                        //  Disable previous version of this module/package since the new one will replace it
                        foreach (Module m in modules.Modules.Where(k => k.ModuleName == mod.ModuleName && k.FileName == mod.FileName))
                        {
                            // This runs before the new module is added to the catalog, so only
                            // older entries with the same ModuleName and FileName are disabled.
                            m.Enabled = false;
                            // Every replacement lowers the count by one.
                            m.InstalledCount = m.InstalledCount - 1;
                            // Trace: an entry at 0 drops to -1 and is kept; when it is replaced
                            // again it reaches -2 and is queued for removal after the loop.
                            if (m.InstalledCount < -1)
                            {
                                RemoveModules.Add(m);
                            }
                        }

                        //  Finally, toggle a flag for schema updating if needed
                        try
                        {
                            // Unlike WriteSchemaUpdateFlags, a flag is written for every installed
                            // module with no existence check, and any failure is ignored. For a
                            // settings module named "Settings.X", the text before the last dot is
                            // "Settings".
                            String flag = System.DateTime.Now.ToString("MMddyyyyhhmmssfffff");
                            string assemblyNameWithoutDLL = mod.AssemblyName.Substring(0, mod.AssemblyName.LastIndexOf("."));
                            String fName = Paths.DatabaseSchemaUpdateFlagPath + flag + "_" + assemblyNameWithoutDLL + "_SchemaUpdate.CFG";
                            File.WriteAllText(fName, assemblyNameWithoutDLL);
                            FileIOSecurity.AdjustReadWriteFile(fName);
                        }
                        catch (Exception ex)
                        {
                            //bot
                        }
                        if (mod.SettingsModule == true)
                        {
                            // An existing settings module in the catalog is updated in place, with
                            // its Folder and FileName left unchanged, instead of adding a second
                            // settings entry.
                            if (modules.Modules.Where(k => k.SettingsModule == true && k.PackageInstallationGroupID == module.ModuleID).Count() > 0)
                            {
                                Module m = modules.Modules.Where(k => k.SettingsModule == true && k.PackageInstallationGroupID == module.ModuleID).First();
                                m.ModuleVersion = mod.ModuleVersion;
                                m.PublishDate = mod.PublishDate;
                                m.SettingsModule = true;
                            }
                            else
                                modules.Modules.Add(mod);

                        }
                        else
                            modules.Modules.Add(mod);
                    }
                }
            }

            // The group record is written only when at least one item downloaded without error.
            if (requireRestart == false)
            {
                InstalledModule m;
                DateTime dt = DateTime.Now;

                // Falls back to the current time when the group has no publish date.
                var pd = packageGroup.PublishDate;
                if (pd != null) dt = (DateTime)pd;

                m = new InstalledModule();
                m.AutoUpdate = AutoUpdate;
                m.ID = installationGroupUID;
                m.InstallDate = DateTime.Now;
                m.ModuleID = module.ModuleID;
                m.ModuleName = module.ModuleName;
                m.PackageIDs = installedPackageIDs;
                m.PublishDate = dt;
                m.Version = packageGroup.Version;

                // An existing record for the same ModuleID keeps its ID and AutoUpdate. Its
                // PackageIDs list is extended rather than replaced, so it grows with each update.
                if (modules.InstalledPackageGroups.Where(k => k.ModuleID == m.ModuleID).Count() > 0)
                {
                    InstalledModule g = modules.InstalledPackageGroups.Where(k => k.ModuleID == m.ModuleID).First();
                    g.InstallDate = DateTime.Now;
                    g.PackageIDs.AddRange(installedPackageIDs);
                    g.PublishDate = dt;
                    g.Version = packageGroup.Version;
                }
                else
                {
                    modules.InstalledPackageGroups.Add(m);
                }
            }
            
            //  back folder
            string backFolder = Paths.ModulePath.Replace("\\\\", "\\");
            // Removal is limited to folders whose path contains the module path once doubled
            // backslashes are collapsed, so folders elsewhere are never deleted.
            foreach (Module m in RemoveModules)
            {
                // The catalog entry is dropped even if deleting its folder fails below.
                modules.Modules.Remove(m);
                String s = m.Folder.Replace("\\\\", "\\");
                if (s.Contains(backFolder))
                {
                    try
                    {
                        // Deletes recursively; a folder still in use stays on disk.
                        Directory.Delete(s, true);
                    }
                    catch (Exception ex)
                    {
                        //bot - the folder might be in use, we can try to remove it later
                    }
                }
            }

            // The single save that persists everything changed above.
            modules.Save();
            return resultText;
        }

        /// <summary>
        /// Unpacks one archive into its final module folder and returns Module objects without
        /// touching the catalog. Any failure deletes the temporary folder, is logged and is
        /// rethrown with a readable message. The delete flag only affects archives that contain
        /// package.config.
        /// </summary>
        private static List<Module> InstallCompressedFile(String file, String moduleName, bool delete=true)
        {
            CompressionManager cManager = new CompressionManager();
            // A timestamped temporary folder inside the module path gets the first extraction,
            // which is used only to read the manifest.
            String tempFolder = Paths.ModulePath + "GarbageTempModule_" + System.DateTime.Now.ToString("MMddyyyhhmmssfffff");
            List<Module> installedModules = new List<Module>();

            try
            {                
                //  Decompress the provided module file
                CompressionInfo cInfo = new CompressionInfo();
                // The compression library takes the archive as a source directory plus a file
                // name, so the path is split in two.
                cInfo.CompressedFileName = Path.GetFileName(file);
                cInfo.DestinationDirectory = tempFolder;
                cInfo.IncludeSubdirectories = true;
                cInfo.OverwriteDestinationDirectory = true;
                cInfo.SourceDirectory = Path.GetDirectoryName((file));
                cManager.DecompressFiles(cInfo);

                //  We need to find the package.config or settingsfile.xml before deciding where to place stuff
                String packageFile = tempFolder + "\\package.config";
                // The settings file is checked first, so an archive containing both files is
                // installed as a settings module.
                String settingsFile = tempFolder + "\\settingFile.XML";

                //  Copy the settings files and execute any execution actions
                if (File.Exists(settingsFile))
                {
                    //  Deserialize settings
                    ModuleSettingsFile settings = new ModuleSettingsFile();
                    System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(settings.GetType());
                    using (StreamReader streamReader = new System.IO.StreamReader(settingsFile))
                    {
                        settings = (ModuleSettingsFile)serializer.Deserialize(streamReader);
                    }
                    // A settings archive must name its target folder.
                    if (settings.Folder == null || settings.Folder == "")
                        throw (new Exception("Settings folder name was not specified in: " + settingsFile));

                    //  Our destination folder is where we will extract the module
                    string tmpFolder = Paths.ModulePath + "\\" + settings.Folder;
                    // Rejects folder names such as "..\\Other" that resolve outside the module
                    // path.
                    if (!IsInsideFolder(Paths.ModulePath, tmpFolder))
                        throw (new Exception("Settings folder name is not a module folder in: " + settingsFile));

                    //  Extract the settings
                    cInfo.DestinationDirectory = tmpFolder;
                    // The same archive is extracted a second time, this time into the settings
                    // folder, overwriting any files already there.
                    cManager.DecompressFiles(cInfo);

                    //  Create a new module
                    Module mod = new Module();
                    // Settings modules have no real assembly, so a name is built from the folder.
                    mod.AssemblyName = "Settings." + settings.Folder;           //  Something like Settings.ClientSettings_V0_0_0_99
                    mod.Dependency = "";                                        //  Dependencies
                    mod.Enabled = true;                                         //  Enable module
                    mod.FileName = settings.Folder;                         //  ClientSettings_V0_0_0_99
                    mod.Folder = tmpFolder;                                     //  C:\Program Files (x86)\PriraVik Desktop Client\Modules\ClientSettings_V0_0_0_99
                    mod.InitMode = InitializationMode.WhenAvailable;            //  Initialize when available
                    mod.Missing = false;                                        //  Module is not missing
                    mod.ModuleName = moduleName;                //  Preferred display name
                    mod.ModuleVersion = settings.Version;
                    mod.SettingsModule = true;

                    LogModuleInstall("Copied module `" + mod.AssemblyName + "` to folder `" + mod.Folder + "` version " + mod.ModuleVersion);
                    installedModules.Add(mod);

                    //
                    //  Execute any required actions such as database updates, etc
                    //
                    if (settings.ExecutionActions != null && settings.ExecutionActions.Count > 0)
                    {
                        // A topmost owner form keeps the message above other windows, and the call
                        // blocks until the user presses OK.
                        if (settings.NotifyActionExecution == true)
                        {
                            System.Windows.Forms.Form InvisibleForm = new System.Windows.Forms.Form { TopMost = true };
                            System.Windows.Forms.MessageBox.Show(InvisibleForm,
                                                                 settings.NotifyActionMessage, 
                                                                 "Module Install", 
                                                                 System.Windows.Forms.MessageBoxButtons.OK, 
                                                                 System.Windows.Forms.MessageBoxIcon.Information, 
                                                                 System.Windows.Forms.MessageBoxDefaultButton.Button1);

                        }

                        // Actions run one at a time in list order, and each one must finish before
                        // the next starts.
                        foreach (String s in settings.ExecutionActions)
                        {
                            string actionFile = tmpFolder + "\\" + s;
                            // Each action path must resolve inside the module folder.
                            if (!IsInsideFolder(tmpFolder, actionFile))
                                throw (new Exception("Execution action is outside the module folder in: " + settingsFile));

                            Process p = new Process();
                            p.StartInfo = new ProcessStartInfo();
                            // The "runas" verb asks Windows to start the action with administrator
                            // rights; if Start fails, the whole install fails through the catch
                            // below.
                            p.StartInfo.Verb = "runas";
                            p.StartInfo.FileName = actionFile;
                            p.Start();
                            p.WaitForExit();
                        }
                    }
                }
                //  This is a normal package folder structure
                else if (File.Exists(packageFile))
                {
                    List<InstallPackage> packagedModules = new List<InstallPackage>();
                    // package.config holds a serialized List<InstallPackage>.
                    XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(packagedModules.GetType());

                    using (StreamReader streamReader = new System.IO.StreamReader(packageFile))
                    {
                        packagedModules = (List<InstallPackage>)serializer.Deserialize(streamReader);
                    }

                    // An empty package list is treated as a failed install.
                    if (packagedModules.Count == 0)
                    {
                        string s = "Error installing: " + moduleName + " (" + file + ") package list is empty.";
                        LogModuleInstall(s);
                        throw (new Exception(s));
                    }

                    //  Current destination directory
                    string destinationDir = Paths.ModulePath + packagedModules[0].ModuleName + "\\" + packagedModules[0].VersionNumber;
                    if (!IsInsideFolder(Paths.ModulePath, destinationDir))
                    {
                        string s = "Error installing: " + moduleName + " (" + file + ") package module folder is invalid.";
                        LogModuleInstall(s);
                        throw (new Exception(s));
                    }

                    //  PATCH FOR EXISTING DIRECTORIES
                    //  Since this directory name relies on the packaged modules name, we may already have the folder created
                    //  Make sure to copy lets try a copy folder instead
                    String backupDestinationDir = destinationDir;
                    int counter = 1;
                    while (Directory.Exists(backupDestinationDir) == true)
                    {
                        backupDestinationDir = destinationDir + "_copy_" + counter.ToString();
                        ++counter;
                    }

                    //  Decompress from temp folder to correct destination folder
                    cInfo = new CompressionInfo();
                    cInfo.CompressedFileName = Path.GetFileName(file);
                    cInfo.DestinationDirectory = backupDestinationDir;
                    cInfo.IncludeSubdirectories = true;
                    cInfo.OverwriteDestinationDirectory = true;
                    cInfo.SourceDirectory = Path.GetDirectoryName((file));
                    // The second extraction reads the archive again rather than copying from the
                    // temporary folder.
                    cManager.DecompressFiles(cInfo);

                    //  Try to delete temp folder
                    tryDeleteFolder(tempFolder);

                    //  Remove the installer to save space
                    if (delete == true)
                    {
                        // The archive is removed only after the final extraction succeeded.
                        tryDeleteFile(file);
                    }

                    //
                    //  Install every module in the install package file
                    //
                    List<InstalledPackage> installedPackages = new List<InstalledPackage>();
                    // Every module in the package shares one folder. PackageID and group IDs are
                    // left for the caller to set.
                    foreach (InstallPackage p in packagedModules)
                    {
                        Module mod = new Module();
                        mod.AssemblyName = p.AssemblyName;
                        mod.Dependency = p.Dependency;
                        mod.Enabled = true;
                        mod.FileName = p.ExtractFileName;
                        mod.Folder = backupDestinationDir;
                        mod.InitMode = p.InitMode;
                        mod.Missing = false;
                        mod.ModuleName = p.ModuleName;
                        mod.ModuleVersion = new ModuleVersion(p.VersionNumber);
                        LogModuleInstall("Copied module `" + mod.AssemblyName + "` to folder `" + mod.Folder + "` version " + mod.ModuleVersion);
                        installedModules.Add(mod);
                    }
                }

                //  The package file did not exist
                else
                {
                    // An archive with neither manifest is rejected.
                    string s = "Error installing: " + moduleName + " (" + file + ") package file is missing.";
                    LogModuleInstall(s);
                    throw (new Exception(s));
                }
            }
            catch (Exception ex)
            {
                //  Try to delete temp folder
                try
                {
                    tryDeleteFolder(tempFolder);
                }
                catch (Exception ex1)
                {
                    //  At this point might as well bail, we tried
                }
                String s = ex.Message.ToUpper();
                String s1 = "Error decompressing module `" + moduleName + "` for import into the client.\n" + ex.Message;
                // Messages containing "is denied", as access-denied errors do, are replaced by a
                // hint about an existing module folder.
                if (ex.Message.Contains("is denied"))
                {
                    s1 = "Error decompressing module for import into the client, the module directory already contains a folder with the specified module name.  To resolve this, uncheck the module from loading and restart the application prior to importing the module.  You may also want to verify that the module being imported is a different version than the module which has already been installed.\n" + ex.Message.ToString();
                }
                LogModuleInstall(s1);
                // The caller receives a new exception carrying only the composed message.
                throw (new Exception(s1));
            }

            //  Return the list of modules that were installed
            return installedModules;
        }

        public static string InstallModuleItem(PriraVik.Client.Infrastructure.ModuleRepository.Module module, String file)
        {
            return "";
        }

        //  Result of a package install
        public struct InstallPackageInfo
        {
            public string Message;      //  messages from the install
            public bool Error;          //  true if there was an error during the install
            public List<Module> Modules;//  a list of all installed modules
        }

        //  This installs the package without registering it
        public static InstallPackageInfo InstallPackage(String file, String moduleName, String moduleID, String packageID, DateTime? PublishDate = null, bool delete=true)
        {
            // Errors collect here as text, and the Error flag is later derived from this text.
            String resultText = "";
            // Missing publish dates default to now, so later records always have a date.
            if (PublishDate == null)
                PublishDate = DateTime.Now;

            InstallPackageInfo info = new InstallPackageInfo();
            info.Error = false;
            info.Message = "";
            info.Modules = new List<Module>();

            CompressionManager cManager = new CompressionManager();
            // Same temporary-folder scheme as InstallCompressedFile.
            String tempFolder = Paths.ModulePath + "GarbageTempModule_" + System.DateTime.Now.ToString("MMddyyyhhmmssfffff");

            try
            {
                //  Decompress the provided module file
                CompressionInfo cInfo = new CompressionInfo();
                cInfo.CompressedFileName = Path.GetFileName(file);
                cInfo.DestinationDirectory = tempFolder;
                cInfo.IncludeSubdirectories = true;
                cInfo.OverwriteDestinationDirectory = true;
                cInfo.SourceDirectory = Path.GetDirectoryName((file));
                cManager.DecompressFiles(cInfo);

                //  We need to find the package.config if there is one
                String packageFile = tempFolder + "\\" + "package.config";
                // Only package.config archives are handled here; a settings archive is reported as
                // a missing package file.
                if (File.Exists(packageFile))
                {
                    List<InstallPackage> packagedModules = new List<InstallPackage>();
                    XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(packagedModules.GetType());

                    using (StreamReader streamReader = new System.IO.StreamReader(packageFile))
                    {
                        packagedModules = (List<InstallPackage>)serializer.Deserialize(streamReader);
                    }
                    // An empty list is reported as text instead of being thrown, and nothing is
                    // saved.
                    if (packagedModules.Count == 0)
                    {
                        resultText += "Error installing: " + moduleName + " (" + file + ") package list is empty.\n";
                    }
                    else
                    {
                        //  Current destination directory
                        string destinationDir = Paths.ModulePath + packagedModules[0].ModuleName + "\\" + packagedModules[0].VersionNumber;
                        // The thrown exception is caught below and turned into report text.
                        if (!IsInsideFolder(Paths.ModulePath, destinationDir))
                            throw (new Exception("Error installing: " + moduleName + " (" + file + ") package module folder is invalid."));

                        //  PATCH FOR EXISTING DIRECTORIES
                        //  Since this directory name relies on the packaged modules name, we may already have the folder created
                        //  Make sure to copy lets try a copy folder instead
                        String backupDestinationDir = destinationDir;
                        int counter = 1;
                        while (Directory.Exists(backupDestinationDir) == true)
                        {
                            backupDestinationDir = destinationDir + "_copy_" + counter.ToString();
                            ++counter;
                        }

                        //  Decompress from temp folder to correct destination folder
                        cInfo = new CompressionInfo();
                        cInfo.CompressedFileName = Path.GetFileName(file);
                        cInfo.DestinationDirectory = backupDestinationDir;
                        cInfo.IncludeSubdirectories = true;
                        cInfo.OverwriteDestinationDirectory = true;
                        cInfo.SourceDirectory = Path.GetDirectoryName((file));
                        cManager.DecompressFiles(cInfo);

                        //  Try to delete temp folder
                        tryDeleteFolder(tempFolder);

                        //  Remove the installer to save space
                        if (delete == true)
                        {
                            tryDeleteFile(file);
                        }




                        //  Install each module
                        ModuleCatalog modules = new ModuleCatalog();
                        // The catalog is loaded only after extraction succeeded and is saved only
                        // if every package is added.
                        modules.Load();
                        List<InstalledPackage> installedPackages = new List<InstalledPackage>();
                        foreach (InstallPackage p in packagedModules)
                        {
                            Module mod = new Module();
                            mod.AssemblyName = p.AssemblyName;
                            mod.Dependency = p.Dependency;
                            mod.Enabled = true;
                            mod.FileName = p.ExtractFileName;
                            mod.Folder = backupDestinationDir;
                            mod.InitMode = p.InitMode;
                            mod.Missing = false;
                            mod.ModuleName = p.ModuleName;
                            mod.PackageGroupID = moduleID;
                            mod.ModuleVersion = new ModuleVersion(p.VersionNumber);
                            mod.PackageID = packageID;
                            // Older entries with the same FileName, from any group, are disabled
                            // next, before the new one is added, so only the new entry stays
                            // enabled.
                            info.Modules.Add(mod);

                            //  If this is a version upgrade, disable the previous version
                            foreach (Module m in modules.Modules.Where(k => k.FileName == mod.FileName))
                                m.Enabled = false;

                            LogModuleInstall("Installed: " + mod.ModuleName + " ver" + mod.ModuleVersion);
                            modules.Modules.Add(mod);

                            //  Create a new installed package
                            InstalledPackage installedPackage = new InstalledPackage();
                            installedPackage.FileName = mod.FileName;
                            installedPackage.ID = Guid.NewGuid().ToString();
                            installedPackage.InstallDate = DateTime.Now;
                            installedPackage.Name = p.ModuleName;
                            installedPackage.PackageID = packageID;
                            // PublishDate was defaulted above, so the first branch is always
                            // taken.
                            if (PublishDate != null)
                                installedPackage.PublishDate = (DateTime)PublishDate;
                            else
                                installedPackage.PublishDate = DateTime.Now;
                            installedPackage.Version = new ModuleVersion(p.VersionNumber);
                            installedPackages.Add(installedPackage);

                            // Each module gets its own InstalledPackage record with a new GUID,
                            // all sharing the caller's packageID.
                            modules.InstalledPackages.Add(installedPackage);
                        }

                        //  Save the module
                        modules.Save();
                    }
                }
                else
                {
                    resultText += "Error installing: " + moduleName + " (" + file + ") package file is missing.\n";
                }
            }
            catch (Exception ex)
            {
                //  Try to delete temp folder
                try
                {
                    tryDeleteFolder(tempFolder);
                }
                catch (Exception ex1)
                {
                    //  At this point might as well bail, we tried
                }
                String s = ex.Message.ToUpper();
                String s1 = "Error decompressing module `" + moduleName + "` for import into the client.\n" + ex.Message;
                if (ex.Message.Contains("is denied"))
                {
                    s1 = "Error decompressing module for import into the client, the module directory already contains a folder with the specified module name.  To resolve this, uncheck the module from loading and restart the application prior to importing the module.  You may also want to verify that the module being imported is a different version than the module which has already been installed.\n" + ex.Message.ToString();
                }
                // Exceptions never leave this method; they become report text.
                resultText += s1 + "\n\n";
            }


            // The whole report is logged, even when it is empty.
            LogModuleInstall(resultText);
            // Any report containing "error" in any letter case sets Error, which includes every
            // message built above.
            if (resultText.ToLower().Contains("error")==true)
                info.Error = true;

            info.Message = resultText;
            return info;
        }

        //  This method allows a module to be updated after being verified that the AssemblyName already exists
        public static void UpdatePackage(String AssemblyName)
        {

        }

        //  This method allows the manual inclusion of a single dll file onto the module catalog
        public static void AddFile(String folder, Boolean DEV)
        {
            // All DLLs found are added to this one catalog, which is saved once after the scan.
            ModuleCatalog modules = new ModuleCatalog();
            modules.Load();

            //  Identify base module interfaces
            Type baseModule2 = typeof(IBaseModuleNonGraphic);
            Type baseModule = typeof(IBaseModule);
            Type baseModule3 = typeof(IBaseIntegrationModule);

            // Only the top level of the folder is scanned.
            String[] files = Directory.GetFiles(folder, "*.dll");

            //  Code injection to place files in FEC module directory and have them only loaded when registered
            //  Inside a directory, you also provide "ToRegister.txt" that contain the explicit files to register
            //
            if (File.Exists(folder + "\\ToRegister.txt"))
            {
                // ToRegister.txt replaces the scanned list entirely. Each line is a file name
                // relative to the folder, and names that do not exist are skipped by the Exists
                // check below.
                List<string> tmpfiles = new List<string>();
                foreach (String fil in System.IO.File.ReadLines(folder + "\\ToRegister.txt"))
                {
                    tmpfiles.Add(folder + "\\" + fil);
                }
                files = tmpfiles.ToArray();
            }


            //  Iterate through all files in folder
            foreach (String file in files)
            {
                try
                {
                    //  Test to see if this file contains a IModule loadable interface
                    if (System.IO.File.Exists(file))
                    {
                        // LoadFrom loads the assembly into the running process for inspection.
                        Assembly ass = Assembly.LoadFrom(file);
                        Type[] typeNames = new Type[0];

                        try
                        {
                            typeNames = ass.GetTypes();
                        }
                        catch (ReflectionTypeLoadException t)
                        {
                            // The exception's Types list holds the types that did load, with null
                            // entries for those that failed.
                            typeNames = t.Types;
                        }
                        if (typeNames == null || typeNames.Length == 0)
                        {
                            //Nothing to do
                            typeNames = new Type[0];
                        }

                        //Scan through every type in the module for a IModule interface type
                        foreach (Type mType in typeNames)
                        {
                            Type[] tintf = mType.GetInterfaces();
                            
                            // A type must implement IModule and also one of the three base
                            // interfaces to be registered.
                            if (tintf.Contains(typeof(IModule)))
                            {
                                if (tintf.Count(k => k.Name == baseModule.Name) > 0 || tintf.Count(k => k.Name == baseModule2.Name) > 0|| tintf.Count(k => k.Name == baseModule3.Name) > 0)
                                {
                                    //  We only want to allow base modules, which guaranties the module will have proper dependency injection
                                    var moduleInfo = PrismModuleHelpers.CreateModuleInfo(mType);

                                    //  Found an IModule interface
                                    String version = "0.0.0.0";
                                    try
                                    {
                                        //  Get version if we can
                                        version = ((AssemblyFileVersionAttribute)ass.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version;
                                    }
                                    catch (Exception ex)
                                    {
                                        //  If we cannot get the file version, get the AssemblyVersion
                                        //  This is not ACTUAL version priority, but makes sure it is installed
                                        try
                                        {
                                            version = ((AssemblyVersionAttribute)ass.GetCustomAttributes(typeof(AssemblyVersionAttribute), false)[0]).Version;
                                        }
                                        catch (Exception ex1)
                                        {
                                            //  Bot, we went to try
                                        }
                                    }


                                    //  Generate dependnecy string
                                    string dependency = "";

                                    // Joins the dependencies with commas, so ["A","B"] gives
                                    // "A,B".
                                    foreach (String depen in moduleInfo.DependsOn)
                                    {
                                        if(dependency.Length>0)
                                            dependency+=",";
                                        dependency += depen;
                                    }

                                    Module mod = new Module();
                                    // The full type name, for example "Ns.FooModule", identifies
                                    // the module and is matched below to disable older entries.
                                    mod.AssemblyName = mType.ToString();            //  This is the full path name of the module in the static constructor esque information
                                    mod.Dependency = dependency;                    //  Simple dependency string; detailed info is on the IModule object and in installment packages
                                    mod.Enabled = true;                             //  This module is ready to go since we designated it to be installed
                                    mod.FileName = Path.GetFileName(file);         //  Name on the module file
                                    mod.Folder = Path.GetDirectoryName(file);      //  Where this module is installed
                                    mod.InitMode = moduleInfo.InitializationMode;
                                    mod.Missing = false;                            //  Module exists
                                    mod.ModuleName = moduleInfo.ModuleName;         //  Name of module
                                    mod.ModuleVersion = new ModuleVersion(version);     //  1.0.0.0
                                    // New GUIDs on every call mean each registered type forms its
                                    // own group and package.
                                    mod.PackageGroupID = Guid.NewGuid().ToString();       //  Package group ID
                                    mod.PackageID = Guid.NewGuid().ToString();            //  Internal ID to track
                                    mod.PackageInstallationGroupID = Guid.NewGuid().ToString();   //  All packages this module installs unit ID
                                    mod.PublishDate = DateTime.Now;                 //  What date this module was published on

                                    // Older entries for the same type name are disabled before the
                                    // new one is added.
                                    foreach (Module m in modules.Modules.Where(k=>k.AssemblyName==mod.AssemblyName))
                                        m.Enabled = false;

                                    //  Add the module
                                    modules.Modules.Add(mod);

                                    //  Create a new installed package
                                    InstalledPackage installedPackage = new InstalledPackage();
                                    installedPackage.FileName = mod.FileName;
                                    installedPackage.Folder = mod.Folder;
                                    installedPackage.ID = Guid.NewGuid().ToString();
                                    installedPackage.InstallationPackageGroupID = mod.PackageInstallationGroupID;
                                    installedPackage.InstallDate = DateTime.Now;
                                    installedPackage.Name = mod.ModuleName;
                                    installedPackage.PackageID = mod.PackageID;
                                    installedPackage.PublishDate = DateTime.Now;
                                    installedPackage.Version = mod.ModuleVersion;
                                    modules.InstalledPackages.Add(installedPackage);

                                    // In DEV mode the flag goes to the settings path under a fixed
                                    // name. "Foo.dll" with type "Ns.FooModule" writes
                                    // "Foo__DEV_SchemaUpdate.CFG" containing "Ns", and repeated
                                    // runs overwrite the same file.
                                    if (DEV == true)
                                    {
                                        //  Finally, toggle a flag for schema updating if needed
                                        try
                                        {

                                            string assemblyNameWithoutDLL = mod.AssemblyName.Substring(0, mod.AssemblyName.LastIndexOf("."));
                                            String fName = Paths.SettingsPath + Path.GetFileNameWithoutExtension(mod.FileName) + "__DEV_SchemaUpdate.CFG";
                                            File.WriteAllText(fName, assemblyNameWithoutDLL);
                                            FileIOSecurity.AdjustReadWriteFile(fName);
                                        }
                                        catch (Exception ex)
                                        {
                                            //bot
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failing file is skipped and scanning goes on with the next one; modules
                    // already added from that file stay in the catalog.
                    String error = ex.Message.ToString();
                    //  We would have encountered an exception if the file was not a DLL type
                    //   OR if the module was not stable (it was trying to load some other module that was not there!)
                }
            }
            // Saved even when every file failed, which rewrites the catalog unchanged.
            modules.Save();
        }


        /// <summary>
        /// Resolves both paths and tests a prefix. The trailing separator stops "Modules2" from
        /// matching a base of "Modules", and "Modules\\..\\Other" resolves outside the base and
        /// fails. An empty base means the current directory.
        /// </summary>
        private static bool IsInsideFolder(String baseFolder, String path)
        {
            string fullBase = Path.GetFullPath(String.IsNullOrEmpty(baseFolder) ? "." : baseFolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Recursive delete whose failures are ignored, so callers continue whether or not the
        /// folder is gone.
        /// </summary>
        private static void tryDeleteFolder(String s)
        {
            try
            {
                System.IO.Directory.Delete(s, true);
            }
            catch (Exception ex)
            {
                //  Swallow, this may fail
            }
        }

        /// <summary>
        /// Forcefully remove file
        /// </summary>
        /// <param name="s">Folder and file to delete</param>
        private static void tryDeleteFile(String s)
        {
            // Errors such as a locked or missing file are ignored.
            try
            {
                System.IO.File.Delete(s);
            }
            catch (Exception ex)
            {
                //  Swallow, this step may fail
            }
        }

        /// <summary>
        /// Keeps the newest entry first: reads the old lines, deletes the file and rewrites it. The
        /// read is outside the try, so a read failure reaches the caller.
        /// </summary>
        public static void LogModuleInstall(String s)
        {
            //  Format a date string
            string date = DateTime.Now.ToString("MM.dd.yyyy hh:mm:ss");


            string[] lines = new string[0] {};
            if (System.IO.File.Exists(Paths.ModuleInstallLog))
            {
                //  Store the log contents
                lines = System.IO.File.ReadAllLines(Paths.ModuleInstallLog);

                //  Apparently log files can get too large, we must recreate the file
                tryDeleteFile(Paths.ModuleInstallLog);
            }

            try
            {
                //  Add a new log as the first line
                using (StreamWriter sw = new StreamWriter(Paths.ModuleInstallLog))
                {
                    //  Write the most recent log entry
                    sw.WriteLine(date + ":  " + s);

                    //  Write everything else into the log file
                    int num = lines.Length;
                    // Trace: with 2500 old lines only the first 2000 are copied, so the file holds
                    // at most 2001 lines and the oldest entries drop off.
                    if (num > 2000)
                        num = 2000;
                    for (int i = 0; i < num; ++i)
                        sw.WriteLine(lines[i]);
                }
            }
            catch (Exception ex)
            {
                //  Log write failure
            }
        }



    }
}
