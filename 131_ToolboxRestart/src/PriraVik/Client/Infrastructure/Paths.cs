/*
 * Builds the client's file and folder locations from one settings root and recomputes each path on
 * every read. ApplicationDataPath chooses the root and SettingsPath adds the client folder to it.
 * The other members add a folder or file name to SettingsPath, or to a folder built from it.
 * Folder getters create their directory if it is missing, so reading any path also creates every
 * folder along its chain. File getters only build a name and never create the file.
 */
using System;
using System.IO;

namespace PriraVik.Client.Infrastructure
{
    public static class Paths
    {
        /// <summary>
        /// This path is used to determine if a project needs to be updated.
        /// When a shell install sees this flag then it will trigger an
        /// update.
        /// </summary>
        public static string NewInstalledShellPath
        {
            // Only the flag's location is built here; creating, checking or deleting the flag file
            // is up to callers.
            get
            {
                return SettingsPath + "NewShellInstallFlag.cfg";
            }
        }

        /// <summary>
        /// Written by the launcher with its own path, so the restart can start it again.
        /// </summary>
        public static string ApplicationLauncherPath
        {
            get
            {
                return SettingsPath + "ApplicationLauncherPath.cfg";
            }
        }

        /// <summary>
        /// Returns the launcher file's text exactly as stored, with any spaces or line breaks, or
        /// an empty string when the file is missing. The restart helper treats an empty or blank
        /// result as having no launcher.
        /// </summary>
        public static string GetApplicationLauncherPath()
        {
            if (File.Exists(ApplicationLauncherPath))
                return File.ReadAllText(ApplicationLauncherPath);
            else
                return "";
        }

        // Paths
        public static string ApplicationDataPath
        {
            get
            {
                string diskPath;
                // The name is relative, so SettingsPath.cfg is looked up in the process's current
                // working directory. The file is read again on every access.
                if (File.Exists("SettingsPath.cfg"))
                {
                    // Reading the custom Settings indirectory path
                    diskPath = System.IO.File.ReadAllText("SettingsPath.cfg");
                    // Stripping off any bad characters
                    diskPath = diskPath.Replace("\n", "").Replace("\r", "").Trim();
                    // Make sure the directory exists
                    if (!System.IO.Directory.Exists(diskPath))
                    {
                        // Only a custom root is created here; the default common application data
                        // folder is returned as the system reports it.
                        System.IO.Directory.CreateDirectory(diskPath);
                    }
                    // Return the custom value
                    return diskPath;
                }
                else
                {
                    // Returning the default value
                    return Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                }
            }
        }

        public static string ErrorLoadPath
        {
            get
            {
                return SettingsPath + "StartupErrorLog.txt";
            }
        }

        public static string FirstInstall
        {
            get
            {
                // Reading this still creates the settings folder through SettingsPath, even though
                // only a file name comes back.
                return SettingsPath + "FistInstall.ini";
            }
        }

        public static string DatabaseMenuPath
        {
            get
            {
                return SettingsPath + "DatabaseJustInstalled.cfg";
            }
        }

        public static string StartupImages
        {
            get
            {
                // CoreLibraryPath is evaluated first, so the CoreLibrary folder exists before
                // StartupImages is created inside it.
                string path = CoreLibraryPath + "StartupImages\\";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                return path;
            }
        }

        public static string CoreLibraryPath
        {
            get
            {
                string path = SettingsPath + "CoreLibrary\\";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                return path;
            }
        }

        /// <summary>
        /// Reading this creates the settings and CoreLibrary folders in turn; the catalog file
        /// itself is not created.
        /// </summary>
        public static string CoreLibraryCatalogPath
        {
            get
            {
                return CoreLibraryPath + "CoreLibraryCatalog.XML";
            }
        }

        public static string CoreLibraryInstallPath
        {
            get
            {
                string path = CoreLibraryPath + "ToInstall\\";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                return path;
            }
        }

        public static string ManagedCSProjectsPath
        {
            get
            {
                return SettingsPath + "MangedProjectPaths.cfg";
            }
        }

        public static string BlockedModuleUpdatesPath
        {
            get
            {
                return SettingsPath + "BlockedUpdates.cfg";
            }
        }

        public static string SettingsPath
        {
            get
            {
                // The default root has no trailing separator, so this adds one. For a root of
                // D:\Data the result is D:\Data\PriraVik Client\, and every file name added
                // elsewhere relies on that trailing separator.
                string path = ApplicationDataPath + "\\PriraVik Client\\";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                return path;
            }
        }

        public static string UninstallCoreLibraryPath
        {
            get
            {
                return CoreLibraryPath + "UninstallLibrary.XML";
            }
        }

        public static string DatabaseSchemaUpdateFlagPath
        {
            get
            {
                // This getter adds no leading separator, so the flag folder name follows
                // SettingsPath directly with a single backslash.
                string path = SettingsPath + "Schema Update Flags\\";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                return path;
            }
        }

        public static string ImagePath
        {
            get
            {
                // This and the other "\\Name\\" getters double the separator after SettingsPath,
                // for example ...\PriraVik Client\\Images\. The folder still resolves. String
                // comparisons must collapse it, as the restart helper does for Shells.
                string path = SettingsPath + "\\Images\\";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                return path;
            }
        }

        public static string HelpCatalogPath
        {
            get
            {
                // HelpPath already ends in a separator and this adds another, so a doubled one
                // also comes before the catalog file name.
                string output = HelpPath + "\\InstalledHelpCatalog.XML";
                return output;
            }
        }

        public static string HelpPath
        {
            get
            {
                string path = SettingsPath + "\\Help\\";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                return path;
            }
        }

        public static string DatabaseSEEDPath
        {
            get
            {
                string path = SettingsPath + "\\SEEDS\\";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                return path;
            }
        }

        public static string DatabasePath
        {
            get
            {
                string path = SettingsPath + "\\Database\\";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                return path;
            }
        }

        // Module Specific
        public static string LoggingPath
        {
            get
            {
                string path = SettingsPath + "\\Logging\\";
                if (!Directory.Exists(path)) { Directory.CreateDirectory(path); }
                return path;
            }
        }

        public static string ModuleCatalogPath
        {
            get
            {
                return SettingsPath + "ModuleCatalog.XML";
            }
        }

        public static string LocalModuleDownloadCatalog
        {
            get
            {
                // Reading this creates the Modules folder through ModulePath, even though only a
                // file name is returned.
                return ModulePath + "LocalModuleDownloadCatalog.XML";
            }
        }

        public static string LastAutoUpdate
        {
            get
            {
                // Only the name of the timestamp file is built; callers read and write its
                // contents.
                return SettingsPath + "LastAutoUpdateTime.ini";
            }
        }

        public static string InstalledModulePackageCatalog
        {
            get
            {
                return SettingsPath + "InstalledModulePackageCatalog.XML";
            }
        }

        public static string ModuleInstallLog
        {
            get
            {
                // The path goes through LoggingPath, so the Logging folder exists before any
                // writer opens this file.
                return LoggingPath + "ModuleInstallLog.txt";
            }
        }

        public static string SeedInstallLog
        {
            get
            {
                return LoggingPath + "SeedInstallLog.txt";
            }
        }

        public static string ModuleDeletePath
        {
            get
            {
                return ModulePath + "ModulesToDelete.ini";
            }
        }

        public static string TransactionStorePath
        {
            get
            {
                return FormatTransactionStorePath(SettingsPath);
            }
        }

        /// <summary>
        /// Adds the file name with no separator, so the base passed in must already end in one.
        /// SettingsPath does, and that is how TransactionStorePath uses it.
        /// </summary>
        public static string FormatTransactionStorePath(string s)
        {
            return s + "TransactionStoreSettings.XML";
        }

        public static string ModulePath
        {
            get
            {
                string path = SettingsPath + "\\Modules\\";
                // This uses the same create-if-missing rule as the shorter folder getters, written
                // as two branches that both return the same path.
                if (Directory.Exists(path))
                {
                    return path;
                }
                else
                {
                    Directory.CreateDirectory(path);
                    return path;
                }
            }
        }

        public static string DownloadPath
        {
            get
            {
                string path = SettingsPath + "\\Downloads\\";
                if (Directory.Exists(path))
                {
                    return path;
                }
                else
                {
                    Directory.CreateDirectory(path);
                    return path;
                }
            }
        }

        public const string SchemaNameEnding = "SchemaUpdate.CFG";
        /// <summary>
        /// This evaluates to _DEV_SchemaUpdate.CFG. Because it ends with SchemaNameEnding, a suffix
        /// match on SchemaNameEnding also matches dev flag names.
        /// </summary>
        public const string SchemaNameDevEnding = "_DEV_" + SchemaNameEnding;

    }
}
