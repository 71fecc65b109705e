/*
 * Computes every file and folder location the client uses, all rooted in one settings folder.
 * ApplicationDataPath picks the base, either from a SettingsPath.cfg file or from the machine-wide
 * common application data folder. SettingsPath adds the client's own folder, and every other
 * member appends a name to it or to a folder built from it, such as CoreLibraryPath, ModulePath or
 * LoggingPath. Nothing is cached, so each access rereads the config file and rebuilds the chain.
 * Folder getters create their folder on demand, while file getters only return a path and leave it
 * to the caller to create the file.
 */
using System;
using System.IO;

namespace PriraVik.Client.Infrastructure {
    public static class Paths {
        public static string ApplicationLauncherPath {
            get {
                return SettingsPath + "ApplicationLauncherPath.cfg";
            }
        }
        /// <summary>
        /// Like the other folder getters, this checks for the folder and creates it on every read,
        /// so callers can write into it at once. Creation errors reach the caller.
        /// </summary>
        public static string InstallerSettingFiles {
            get {
                string dirPath = SettingsPath + "InstallerSettings\\";
                if (!Directory.Exists(dirPath)) {
                    Directory.CreateDirectory(dirPath);
                }
                return dirPath;
            }
        }
        public static string LabelsPath {
            get {
                string p = SettingsPath + "Labels\\";
                if (!Directory.Exists(p)) {
                    Directory.CreateDirectory(p);
                }
                return p;
            }
        }
        public static string DocumentPath {
            get {
                string p = SettingsPath + "Documents\\";
                if (!Directory.Exists(p)) {
                    Directory.CreateDirectory(p);
                }
                return p;
            }
        }
        /// <summary>
        /// Replaces the launcher config with the given text, then opens its permissions so any user
        /// can rewrite it later. Errors from deleting or writing reach the caller.
        /// </summary>
        public static void WriteApplicationLauncherPath(string path) {
            if (File.Exists(Paths.ApplicationLauncherPath)) {
                File.Delete(Paths.ApplicationLauncherPath);
            }
            File.WriteAllText(Paths.ApplicationLauncherPath, path);
            FileIOSecurity.AdjustReadWriteFile(Paths.ApplicationLauncherPath);
        }
        /// <summary>
        /// Returns the stored text unchanged, or an empty string when nothing has been written yet.
        /// </summary>
        public static string GetApplicationLauncherPath() {
            if (File.Exists(Paths.ApplicationLauncherPath)) {
                return File.ReadAllText(Paths.ApplicationLauncherPath);
            }
            return "";
        }
        /// <summary>
        /// Unlike the other folder getters, this one ignores a failed creation and still returns
        /// the path, so the folder may not exist.
        /// </summary>
        public static string NugetPackagePath {
            get {
                string p = ModulePath + "NUGET Packages\\";
                if (!Directory.Exists(p)) {
                    try {
                        Directory.CreateDirectory(p);
                    }
                    catch (Exception) {
                    }
                }
                return p;
            }
        }
        public static string ShellAndRepositorySetings {
            get {
                return SettingsPath + "\\ShellAndRepositorySettings.XML";
            }
        }
        public static string EULAPath {
            get {
                string p = SettingsPath + "EULAs\\";
                if (!Directory.Exists(p)) {
                    Directory.CreateDirectory(p);
                }
                return p;
            }
        }
        public static string OnlineCatalogPath {
            get {
                string p = SettingsPath + "OnlineCatalogs\\";
                if (!Directory.Exists(p)) {
                    Directory.CreateDirectory(p);
                }
                return p;
            }
        }
        public static string ShellPath {
            get {
                string p = SettingsPath + "Shells\\";
                if (!Directory.Exists(p)) {
                    Directory.CreateDirectory(p);
                }
                return p;
            }
        }
        public static string NewInstalledShellPath {
            get {
                return SettingsPath + "NewShellInstallFlag.cfg";
            }
        }
        public static string NewInstallConfigFile {
            get {
                return SettingsPath + "NewInstallState.cfg";
            }
        }
        /// <summary>
        /// The config file name is relative, so it is resolved against the process's current
        /// directory. Line breaks are removed and the result trimmed, so a file holding D:\Data and
        /// a newline yields D:\Data, which is created if missing.
        /// </summary>
        public static string ApplicationDataPath {
            get {
                if (File.Exists("SettingsPath.cfg")) {
                    string path = File.ReadAllText("SettingsPath.cfg");
                    path = path.Replace("\n", "").Replace("\r", "").Trim();
                    if (!Directory.Exists(path)) {
                        Directory.CreateDirectory(path);
                    }
                    return path;
                }
                // Without the config file, the base is the common application data folder shared
                // by all users, returned as it is.
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
        }
        public static string ErrorLoadPath {
            get {
                return SettingsPath + "StartupErrorLog.txt";
            }
        }
        public static string FirstInstall {
            get {
                return SettingsPath + "FistInstall.ini";
            }
        }
        public static string DatabaseMenuPath {
            get {
                return SettingsPath + "DatabaseJustInstalled.cfg";
            }
        }
        public static string StartupImages {
            get {
                string p = CoreLibraryPath + "StartupImages\\";
                if (!Directory.Exists(p)) {
                    Directory.CreateDirectory(p);
                }
                return p;
            }
        }
        public static string ApplicationExecutable {
            get {
                return CoreLibraryPath + "PriraVik.Desktop.Client.exe";
            }
        }
        /// <summary>
        /// Holds the client executable and its catalogs; Database also writes its generated
        /// SqlLocalDB batch scripts here.
        /// </summary>
        public static string CoreLibraryPath {
            get {
                string path = SettingsPath + "CoreLibrary\\";
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string CoreLibraryCatalogPath {
            get {
                return CoreLibraryPath + "CoreLibraryCatalog.XML";
            }
        }
        public static string CoreLibraryInstallPath {
            get {
                string p = CoreLibraryPath + "ToInstall\\";
                if (!Directory.Exists(p)) {
                    Directory.CreateDirectory(p);
                }
                return p;
            }
        }
        public static string ManagedCSProjectsPath {
            get {
                return SettingsPath + "MangedProjectPaths.cfg";
            }
        }
        public static string BlockedModuleUpdatesPath {
            get {
                return SettingsPath + "BlockedUpdates.cfg";
            }
        }
        /// <summary>
        /// Every path in this class goes through here. A backslash is added on both sides of the
        /// client folder name, so a base of D:\Data gives D:\Data\PriraVik Client\, and members
        /// that append plain names rely on that trailing backslash.
        /// </summary>
        public static string SettingsPath {
            get {
                string p = ApplicationDataPath + "\\PriraVik Client\\";
                if (!Directory.Exists(p)) {
                    Directory.CreateDirectory(p);
                }
                return p;
            }
        }
        public static string UninstallCoreLibraryPath {
            get {
                return CoreLibraryPath + "UninstallLibrary.XML";
            }
        }
        public const string WizardInstallComplete = "WizardCompleted_41ED3F65-76FF-44AD-9D24-5983BE37EC77";
        public static string DatabaseSchemaUpdateFlagPath {
            get {
                string p = SettingsPath + "Schema Update Flags\\";
                if (!Directory.Exists(p)) {
                    Directory.CreateDirectory(p);
                }
                return p;
            }
        }
        /// <summary>
        /// A name with the dev ending also ends with SchemaNameEnding, so a test for the general
        /// ending matches both kinds. Code that must tell them apart has to test the dev ending
        /// first.
        /// </summary>
        public const string SchemaNameEnding = "SchemaUpdate.CFG";
        public const string SchemaNameDevEnding = "_DEV_SchemaUpdate.CFG";
        public static string ImagePath {
            get {
                // SettingsPath already ends in a backslash, so this getter and several below build
                // a doubled separator, as in ...\PriraVik Client\\Images\. Windows path functions
                // accept the doubled separator.
                string path = SettingsPath + "\\Images\\";
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        /// <summary>
        /// Going through HelpPath creates the Help folder as a side effect, but not the catalog
        /// file.
        /// </summary>
        public static string HelpCatalogPath {
            get {
                string path = HelpPath + "\\InstalledHelpCatalog.XML";
                return path;
            }
        }
        public static string HelpPath {
            get {
                string path = SettingsPath + "\\Help\\";
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string DatabaseSEEDPath {
            get {
                string path = SettingsPath + "\\SEEDS\\";
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string DatabasePath {
            get {
                string path = SettingsPath + "\\Database\\";
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        /// <summary>
        /// Database writes its run logs and LocalDBDirectory.txt here, and CleanUpLogs scans this
        /// folder.
        /// </summary>
        public static string LoggingPath {
            get {
                string path = SettingsPath + "\\Logging\\";
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string ModuleCatalogPath {
            get {
                return SettingsPath + "ModuleCatalog.XML";
            }
        }
        public static string LocalModuleDownloadCatalog {
            get {
                return ModulePath + "LocalModuleDownloadCatalog.XML";
            }
        }
        public static string LastAutoUpdate {
            get {
                return SettingsPath + "LastAutoUpdateTime.ini";
            }
        }
        public static string InstalledModulePackageCatalog {
            get {
                return SettingsPath + "InstalledModulePackageCatalog.XML";
            }
        }
        public static string ModuleInstallLog {
            get {
                return LoggingPath + "ModuleInstallLog.txt";
            }
        }
        public static string SeedInstallLog {
            get {
                return LoggingPath + "SeedInstallLog.txt";
            }
        }
        public static string ModuleDeletePath {
            get {
                return ModulePath + "ModulesToDelete.ini";
            }
        }
        /// <summary>
        /// Delegates to FormatTransactionStorePath so the same file name can also be placed under
        /// another base folder.
        /// </summary>
        public static string TransactionStorePath {
            get {
                return FormatTransactionStorePath(SettingsPath);
            }
        }
        /// <summary>
        /// Plain concatenation, so the given folder must already end with a separator: D:\Other\
        /// gives D:\Other\TransactionStoreSettings.XML.
        /// </summary>
        public static string FormatTransactionStorePath(string s) {
            return s + "TransactionStoreSettings.XML";
        }
        /// <summary>
        /// Parent of NugetPackagePath, the local download catalog and the module delete list.
        /// </summary>
        public static string ModulePath {
            get {
                string path = SettingsPath + "\\Modules\\";
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                    return path;
                }
                return path;
            }
        }
        public static string DownloadPath {
            get {
                string path = SettingsPath + "\\Downloads\\";
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                    return path;
                }
                return path;
            }
        }
    }
}
