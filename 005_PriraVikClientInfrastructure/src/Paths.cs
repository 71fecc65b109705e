/*
 * Resolves every file and folder location the client uses on disk, all rooted in one settings
 * folder whose location is read from a SettingsPath.cfg file. WriteNewSettingsPath rewrites that
 * file through an elevated batch script. Each getter rebuilds its path on every access:
 * SettingsPath calls ApplicationDataPath, which reads the config file again, and most folder
 * getters create their directory when it is missing, so reading a property can change the file
 * system. Folder paths end with a backslash so names can be appended directly, while file paths
 * are returned without checking that the file exists. Two install-state checks combine an
 * installer status object with marker text in state files.
 */
using PriraVik.Client.Infrastructure.Installer;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using static System.Environment;
namespace PriraVik.Client.Infrastructure
{
    public static class Paths
    {
        #region Installation Consts
        /// <summary>
        /// Marker text that NewInstallComplete and NewInstallCompletePELVAVIO look for with
        /// Contains inside their state files, so the file may hold other text around it.
        /// </summary>
        public const string WizardInstallComplete = "WizardCompleted_41ED3F65-76FF-44AD-9D24-5983BE37EC77";
        /// <summary>
        /// SchemaNameDevEnding itself ends with this text, so a plain suffix test against
        /// SchemaNameEnding also matches development schema files.
        /// </summary>
        public const string SchemaNameEnding = "SchemaUpdate.CFG";
        public const string SchemaNameDevEnding = "_DEV_SchemaUpdate.CFG";
        #endregion

        #region Application Launcher
        public static string ApplicationLauncherPath
        {
            get
            {
                // Plain file path that is not created here; WriteApplicationLauncherPath writes it
                // and GetApplicationLauncherPath reads it.
                return SettingsPath + "ApplicationLauncherPath.cfg";
            }
        }
        #endregion

        #region Language Files
        public static string LanguagePath
        {
            get
            {
                // Built on CoreLibraryPath, so reading this creates the settings folder, then
                // CoreLibrary, then Languages, whichever are missing.
                var path = CoreLibraryPath + @"Languages\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string LanguageFilePath
        {
            get
            {
                // Only the Languages folder is ensured; the DLL itself is not checked for.
                return LanguagePath + @"PriraVik.Languages.dll";
            }
        }
        #endregion

        #region Toolbox Service
        public static string ServiceSettingPath
        {
            get
            {
                // Same create-if-missing pattern as the other folder getters; a failure in
                // CreateDirectory is not caught and reaches the caller.
                string path = SettingsPath + @"ToolboxService\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        #endregion

        #region Express Location Service
        public static string LocationServiceExpress
        {
            get
            {
                string path = SettingsPath + @"LocationService\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        #endregion

        #region PELVAVIO Specific Paths
        public static string PELVAVIOPath
        {
            get
            {
                // Parent of LocationServicePELVAVIOPath, so both getters ensure this folder.
                string path = SettingsPath + @"PELVAVIO\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string LocationServicePELVAVIOPath
        {
            get
            {
                // Nested under PELVAVIOPath, so the PELVAVIO folder is ensured first and
                // LocationService is created inside it.
                string path = PELVAVIOPath + @"LocationService\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        #endregion
        public static string InstallerSettingFiles
        {
            get
            {
                // Folder under the settings root, created on first read like the others.
                string path = SettingsPath + @"InstallerSettings\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string DebugAccountMask
        {
            get
            {
                // File path only; nothing is created for it.
                return SettingsPath + "MaskingSettings.cfg";
            }
        }
        public static string DefaultTemplatesPath
        {
            get
            {
                // Created under the settings root when missing, as are the LinkTemplates, Labels
                // and Documents folders below.
                string path = SettingsPath + @"DefaultTemplates\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string LinkTemplatesPath
        {
            get
            {
                string path = SettingsPath + @"LinkTemplates\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string ServiceAvailabilityPath
        {
            get
            {
                // Lives under CoreLibraryPath rather than directly under the settings root.
                string path = CoreLibraryPath + @"ServiceAvailability\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string LabelsPath
        {
            get
            {
                string path = SettingsPath + @"Labels\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string DocumentPath
        {
            get
            {
                string path = SettingsPath + @"Documents\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        /// <summary>
        /// Stores the given launcher path verbatim as the whole content of ApplicationLauncherPath,
        /// then passes the file to FileIOSecurity.AdjustReadWriteFile; GetApplicationLauncherPath
        /// reads it back unchanged.
        /// </summary>
        public static void WriteApplicationLauncherPath(string path)
        {
            if (File.Exists(ApplicationLauncherPath))
                File.Delete(ApplicationLauncherPath);
            File.WriteAllText(ApplicationLauncherPath, path);
            // Runs only after WriteAllText, because it receives the path of the file that now
            // exists.
            FileIOSecurity.AdjustReadWriteFile(ApplicationLauncherPath);
        }

        /// <summary>
        /// Returns the stored text as it is, with no trimming, or an empty string when the file has
        /// never been written.
        /// </summary>
        public static string GetApplicationLauncherPath()
        {
            if (File.Exists(ApplicationLauncherPath))
                return File.ReadAllText(ApplicationLauncherPath);
            else
                return "";
        }
        public static string NugetPackagePath
        {
            get
            {
                // Built on ModulePath, which ensures the settings and Modules folders first.
                string path = ModulePath + @"NUGET Packages\";
                if (!Directory.Exists(path))
                {
                    // Unlike the other getters, a failure creating the folder is swallowed and the
                    // path is still returned, so callers may get a folder that does not exist.
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch (Exception e)
                    {

                    }
                }
                return path;
            }
        }

        public static string ShellAndRepositorySetings
        {
            get { return SettingsPath + @"\ShellAndRepositorySettings.XML"; }
        }


        public static string EULAPath
        {
            get
            {
                string path = SettingsPath + @"EULAs\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string OnlineCatalogPath
        {
            get
            {
                // OnlineCatalogPath1 returns this same folder.
                string path = SettingsPath + @"OnlineCatalogs\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string OnlineCatalogPath1
        {
            get
            {
                // Returns exactly OnlineCatalogPath, including its folder creation.
                return OnlineCatalogPath;
            }
        }

        #region New Installation Paths
        /// <summary>
        /// True when either source says the install finished: the Accounts flag of the loaded
        /// InstallerStatus, or the WizardInstallComplete marker appearing anywhere in
        /// NewInstallConfigFile.
        /// </summary>
        public static bool NewInstallComplete
        {
            get
            {
                // Any exception from creating or loading the status is swallowed, so a missing or
                // unreadable status falls through to the file check instead of failing the getter.
                try
                {
                    var undone = new InstallerStatus();
                    undone.Load();

                    if (undone.Accounts)
                        return true;
                }
                catch (Exception e)
                {

                }
                // An exception while reading the state file is not caught here and reaches the
                // caller.
                if (File.Exists(NewInstallConfigFile))
                {
                    var raw = File.ReadAllText(NewInstallConfigFile);
                    // Substring match, so the marker counts even with other text or line breaks
                    // around it.
                    if (raw.Contains(WizardInstallComplete))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Same rule as NewInstallComplete, using the PELVAVIO installer status and the PELVAVIO state file.
        /// </summary>
        public static bool NewInstallCompletePELVAVIO
        {
            get
            {
                try
                {
                    // Fully qualified because this is the InstallerStatus type from the PELVAVIO
                    // namespace, not the one imported at the top of the file.
                    var undone = new PriraVik.Client.Infrastructure.Installer.PELVAVIO.InstallerStatus();
                    undone.Load();

                    if (undone.Accounts)
                        return true;
                }
                catch (Exception e)
                {

                }
                // Reads the PELVAVIO state file, not NewInstallConfigFile; the marker there still
                // counts if the status load threw.
                if (File.Exists(NewInstallConfigFilePELVAVIO))
                {
                    var raw = File.ReadAllText(NewInstallConfigFilePELVAVIO);
                    if (raw.Contains(WizardInstallComplete))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Location of the Installed Shells
        /// </summary>
        public static string ShellPath
        {
            get
            {
                // Folder for installed shells, created under the settings root when missing.
                string path = SettingsPath + @"Shells\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        /// <summary>
        /// File flag indicating a new shell was installed and the client should re select the default shell
        /// </summary>
        public static string NewInstalledShellPath
        {
            get
            {
                // Path of the flag file only; this getter neither creates nor checks it.
                return SettingsPath + "NewShellInstallFlag.cfg";
            }
        }
        #endregion

        public static string NewInstallConfigFile
        {
            get
            {
                // Read by NewInstallComplete, which checks only whether the marker text is in it.
                return SettingsPath + @"NewInstallState.cfg";
            }
        }

        public static string NewInstallConfigFilePELVAVIO
        {
            get
            {
                // Read by NewInstallCompletePELVAVIO in the same way.
                return SettingsPath + @"PELVAVIOInstallState.cfg";
            }
        }

        /// <summary>
        /// Lookup order is SettingsPath.cfg under Program Files\PriraVikToolbox, then under Program
        /// Files (x86), then relative to the current working directory, and finally the common
        /// application data folder. The first file found wins, so a stale copy in an earlier
        /// location shadows later ones.
        /// </summary>
        public static string ApplicationDataPath
        {
            get
            {
                // Only the file name: it is joined to each Program Files folder, and in the third
                // lookup it is used alone, so it resolves against the current working directory.
                string root64 = "SettingsPath.cfg";
                try
                {
                    string fvers = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\PriraVikToolbox\";
                    string path64 = fvers + root64;
                    if (File.Exists(path64))
                    {
                        string data = File.ReadAllText(path64);
                        // Line breaks and surrounding whitespace are stripped, so a file written
                        // by WriteNewSettingsPath as D:\Data followed by a space and CRLF yields
                        // D:\Data.
                        data = data.Replace("\n", "");
                        data = data.Replace("\r", "");
                        data = data.Trim();
                        // The configured folder is created if missing; if that throws inside this
                        // try, the exception is swallowed and the next lookup is tried.
                        if (!Directory.Exists(data))
                        {
                            Directory.CreateDirectory(data);
                        }
                        return data;
                    }
                }
                catch (Exception e)
                {
                }
                try
                {
                    // Same steps for the ProgramFilesX86 folder.
                    string fvers = Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86) + @"\PriraVikToolbox\";
                    string path32 = fvers + root64;
                    if (File.Exists(path32))
                    {
                        string data = File.ReadAllText(path32);
                        data = data.Replace("\n", "");
                        data = data.Replace("\r", "");
                        data = data.Trim();
                        if (!Directory.Exists(data))
                        {
                            Directory.CreateDirectory(data);
                        }
                        return data;
                    }
                }
                catch (Exception e)
                {
                }

                // This lookup is not wrapped in a try, so an error reading the file or creating
                // its folder reaches every caller of SettingsPath. When the file is absent, the
                // common application data folder is returned as GetFolderPath gives it, with no
                // trailing separator and nothing created.
                if (File.Exists(root64))
                {
                    string data = File.ReadAllText(root64);
                    data = data.Replace("\n", "");
                    data = data.Replace("\r", "");
                    data = data.Trim();

                    if (!Directory.Exists(data))
                    {
                        Directory.CreateDirectory(data);
                    }
                    return data;
                }
                else
                    return GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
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
                // Created under CoreLibraryPath, so its parents are ensured first.
                string path = CoreLibraryPath + @"StartupImages\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string ApplicationExecutable
        {
            get
            {
                // Executable path only; its existence is not checked.
                return CoreLibraryPath + @"PriraVik.Desktop.Client.exe";
            }
        }


        public static string CoreLibraryPath
        {
            get
            {
                // Parent of the language, startup image, service availability, staging and
                // uninstall catalog locations, so all of them move with the settings root.
                string path = SettingsPath + @"CoreLibrary\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string CoreLibraryCatalogPath
        {
            get
            {
                // File path inside CoreLibrary; only the folder is ensured.
                return CoreLibraryPath + @"CoreLibraryCatalog.XML";
            }
        }

        public static string CoreLibraryInstallPath
        {
            get
            {
                // Staging folder nested in CoreLibrary and created together with its parents.
                string path = CoreLibraryPath + @"ToInstall\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string ManagedCSProjectsPath
        {
            get
            {
                // File path only, like the other .cfg getters nearby; the file name is used as
                // written.
                string path = SettingsPath + "MangedProjectPaths.cfg";
                return path;
            }
        }

        public static string BlockedModuleUpdatesPath
        {
            get
            {
                string path = SettingsPath + "BlockedUpdates.cfg";
                return path;
            }
        }

        /// <summary>
        /// Prepares text to appear unquoted after echo in a batch line: CR, LF and double quotes
        /// are dropped, each percent sign is doubled so cmd prints one, and each of ^ &amp; | &lt;
        /// &gt; ( ) gets a caret in front so cmd treats it as text. Example: 50% A&amp;B becomes
        /// 50%% A^&amp;B. Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeBatchText(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            StringBuilder escaped = new StringBuilder();
            foreach (char ch in value)
            {
                if (ch == '\r' || ch == '\n' || ch == '"') continue;
                if (ch == '%')
                {
                    escaped.Append("%%");
                    continue;
                }
                // The caret goes before the character, and the caret itself is in the set, so an
                // existing ^ becomes ^^.
                if ("^&|<>()".IndexOf(ch) >= 0) escaped.Append('^');
                escaped.Append(ch);
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Makes a value usable as a quoted argument in a batch line. Line breaks and quotes are
        /// removed so the value cannot end the quoting early, percent signs are doubled, and the
        /// result is wrapped in double quotes. Null becomes an empty pair of quotes, and C:\My Data
        /// comes back as the same text inside quotes.
        /// </summary>
        private static string QuoteBatchPath(string value)
        {
            string cleaned = (value ?? "").Replace("\r", "").Replace("\n", "").Replace("\"", "").Replace("%", "%%");
            return "\"" + cleaned + "\"";
        }

        /// <summary>
        /// Sets folder as the new settings root by writing a batch file to the temp folder, running
        /// it elevated, waiting for it and deleting it. With no launcherFolder, the script deletes
        /// the existing SettingsPath.cfg copies found in Program Files, Program Files (x86) and
        /// this assembly's folder. It then creates folder if missing and writes it into
        /// SettingsPath.cfg in the x86 PriraVikToolbox folder when that exists, else the 64-bit
        /// one. With launcherFolder, only that folder's SettingsPath.cfg is written.
        /// </summary>
        public static void WriteNewSettingsPath(string folder, string launcherFolder = "")
        {
            StringBuilder sb = new StringBuilder();
            string root64 = "SettingsPath.cfg";
            // Whitespace-only counts as empty and selects the Program Files branch.
            if (launcherFolder == null || launcherFolder.Trim() == "")
            {
                try
                {
                    string fvers = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\PriraVikToolbox\";
                    string path64 = fvers + root64;
                    // Existence is checked now, while the script is built; the del itself runs
                    // later inside the elevated script.
                    if (File.Exists(path64))
                    {
                        sb.Append("del " + QuoteBatchPath(path64)).Append(Environment.NewLine);
                    }
                }
                catch (Exception e)
                {

                }
                try
                {
                    string fvers = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\PriraVikToolbox\";
                    string path86 = fvers + root64;
                    if (File.Exists(path86))
                    {
                        if (File.Exists(path86))
                        {
                            sb.Append("del " + QuoteBatchPath(path86)).Append(Environment.NewLine);
                        }
                    }
                }
                catch (Exception e)
                {

                }
                // This assembly's own folder, which can differ from the current working directory
                // that ApplicationDataPath's third lookup uses.
                string location = Assembly.GetExecutingAssembly().Location;
                string nloc = Path.GetDirectoryName(location);
                // GetDirectoryName gives no trailing separator except for a drive root, so one is
                // added only when missing.
                if (!nloc.EndsWith(@"\")) nloc += @"\";
                try
                {
                    string pathm = nloc + root64;
                    if (File.Exists(pathm))
                    {
                        if (File.Exists(pathm))
                        {
                            sb.Append("del " + QuoteBatchPath(pathm)).Append(Environment.NewLine);
                        }
                    }
                }
                catch (Exception e)
                {

                }
                // mkdir is emitted only if the folder is missing when the script is built.
                if (!Directory.Exists(folder))
                {
                    sb.Append("mkdir ").Append(QuoteBatchPath(folder)).Append(Environment.NewLine);
                }
                string fvers86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\PriraVikToolbox\";
                string fvers64 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\PriraVikToolbox\";
                // Only the x86 folder's existence decides; whenever it is absent the 64-bit target
                // is used, and the script does not create that folder.
                if (Directory.Exists(fvers86))
                {
                    string outPath = fvers86 + root64;
                    // echo writes everything up to the redirection, so the file receives folder
                    // plus a trailing space and a line break; ApplicationDataPath strips both when
                    // it reads the file.
                    sb.Append("@echo ").Append(EscapeBatchText(folder)).Append(" > ").Append('"').Append(outPath).Append('"').Append(Environment.NewLine);
                }
                else
                {
                    string outPath = fvers64 + root64;
                    sb.Append("@echo ").Append(EscapeBatchText(folder)).Append(" > ").Append('"').Append(outPath).Append('"').Append(Environment.NewLine);
                }
                // GetTempPath already ends with a backslash, so the joined path has a doubled one
                // that the next line collapses. The timestamp goes down to the second, so names
                // are unique only per second.
                var pathBat = System.IO.Path.GetTempPath() + "\\toolboxPath_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bat";
                pathBat = pathBat.Replace("\\\\", "\\").Trim();
                System.IO.File.WriteAllText(pathBat, sb.ToString());
                System.Diagnostics.ProcessStartInfo process = new System.Diagnostics.ProcessStartInfo();
                process.UseShellExecute = true;
                process.WorkingDirectory = Environment.CurrentDirectory;
                process.FileName = pathBat;
                // runas asks for elevation, which needs UseShellExecute set to true, as it is
                // above.
                process.Verb = "runas";
                // Any failure to start or wait is swallowed; the temporary batch file is then left
                // in place and the settings file may be unchanged.
                try
                {
                    var info = System.Diagnostics.Process.Start(process);

                    // Waiting keeps the batch file in place until cmd has finished running it,
                    // since it is deleted right after.
                    info.WaitForExit();

                    File.Delete(pathBat);
                }
                catch
                {

                }
            }
            else
            {
                // The script creates launcherFolder when it is missing, before the echo writes
                // into it.
                if (!Directory.Exists(launcherFolder))
                {
                    sb.Append("mkdir ").Append(QuoteBatchPath(launcherFolder)).Append(Environment.NewLine);
                }
                // Direct concatenation, so launcherFolder must end with a separator: C:\Launcher\
                // gives C:\Launcher\SettingsPath.cfg.
                string outPath = launcherFolder + root64;
                sb.Append("@echo ").Append(EscapeBatchText(folder)).Append(" > ").Append(QuoteBatchPath(outPath)).Append(Environment.NewLine);
                // Same temp file, elevation and cleanup steps as the other branch.
                var pathBat = System.IO.Path.GetTempPath() + "\\toolboxPath_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bat";
                pathBat = pathBat.Replace("\\\\", "\\").Trim();
                System.IO.File.WriteAllText(pathBat, sb.ToString());
                System.Diagnostics.ProcessStartInfo process = new System.Diagnostics.ProcessStartInfo();
                process.UseShellExecute = true;
                process.WorkingDirectory = Environment.CurrentDirectory;
                process.FileName = pathBat;
                process.Verb = "runas";
                try
                {
                    var info = System.Diagnostics.Process.Start(process);

                    info.WaitForExit();

                    File.Delete(pathBat);
                }
                catch
                {

                }
            }
        }



        public static string OnlineCatalogProviderSettings
        {
            get
            {
                string path = SettingsPath + "Settings_OnlineCatalogProvider.XML";
                return path;
            }
        }

        public static string BetaToolboxOnly
        {
            get
            {
                // File path only; whether the file exists is left to its readers.
                string path = SettingsPath + @"ForceBetaUpdates.cfg";
                return path;
            }
        }

        public static string WindowsPlacementPath
        {
            get { return SettingsPath + @"WindowPlacement.XML"; }
        }

        /// <summary>
        /// ApplicationDataPath has no trailing separator, hence the leading backslash. Example:
        /// C:\ProgramData gives C:\ProgramData\PriraVik Client\. The result always ends with a
        /// backslash, which the other getters rely on when appending names.
        /// </summary>
        public static string SettingsPath
        {
            get
            {
                var path = ApplicationDataPath + @"\PriraVik Client\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string UninstallCoreLibraryPath
        {
            get
            {
                // Built on CoreLibraryPath, so reading it ensures the CoreLibrary folder but not
                // the XML file.
                var path = CoreLibraryPath + @"UninstallLibrary.XML";
                return path;
            }
        }

        public static string DatabaseSchemaUpdateFlagPath
        {
            get
            {
                // Folder name contains spaces; it is created under the settings root when missing.
                var path = SettingsPath + @"Schema Update Flags\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string ImagePath
        {
            get
            {
                var path = SettingsPath + @"\Images\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string HelpCatalogPath
        {
            get
            {
                var path = HelpPath + @"\InstalledHelpCatalog.XML";
                return path;
            }
        }

        public static string HelpPath
        {
            get
            {
                // HelpCatalogPath builds on this folder, so reading the catalog path also ensures
                // Help exists.
                var path = SettingsPath + @"\Help\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string DatabaseSEEDPath
        {
            get
            {
                var path = SettingsPath + @"\SEEDS\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string DatabasePath
        {
            get
            {
                var path = SettingsPath + @"\Database\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string LoggingPath
        {
            get
            {
                // The log file getters further down build on this folder, so reading any of them
                // ensures Logging exists.
                var path = SettingsPath + @"\Logging\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string ModuleCatalogFileName
        {
            get
            {
                // Bare file name shared by ModuleCatalogPath and the backup names, so both use the
                // same name.
                return "ModuleCatalog.XML";
            }
        }

        /// <summary>
        /// Copies the current module catalog into ModuleCatalogBackupPath as the current time to
        /// the second, an underscore and ModuleCatalog.XML. Does nothing when there is no catalog.
        /// </summary>
        public static void ModuleCatalogBackup()
        {
            if (File.Exists(ModuleCatalogPath))
            {
                var backup = ModuleCatalogBackupPath + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + ModuleCatalogFileName;
                // A second call within the same second finds the name taken and returns, so
                // File.Copy, which does not overwrite here, is never given an existing target.
                if (File.Exists(backup))
                    return;

                File.Copy(ModuleCatalogPath, backup);
            }
        }
        public static string ModuleCatalogPath
        {
            get
            {
                var path = SettingsPath + ModuleCatalogFileName;
                return path;
            }
        }

        public static string ModuleCatalogBackupPath
        {
            get
            {
                // Created on demand, so ModuleCatalogBackup always has a folder to copy into.
                var path = SettingsPath + @"ModuleCatalogBackups\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        public static string DevelopmentModuleCatalogPath
        {
            get
            {
                var path = SettingsPath + "DevModuleCatalog.XML";
                return path;
            }
        }

        public static string LocalModuleDownloadCatalog
        {
            get
            {
                // Lives under ModulePath, so reading it ensures the Modules folder.
                var path = ModulePath + @"LocalModuleDownloadCatalog.XML";
                return path;
            }
        }
        public static string LastAutoUpdate
        {
            get
            {
                var path = SettingsPath + "LastAutoUpdateTime.ini";
                return path;
            }
        }

        public static string InstalledModulePackageCatalog
        {
            get
            {
                var path = SettingsPath + @"InstalledModulePackageCatalog.XML";
                return path;
            }
        }


        public static string ModuleInstallLog
        {
            get
            {
                // Reading this ensures the Logging folder but not the log file, as with the other
                // log getters.
                var path = LoggingPath + @"ModuleInstallLog.txt";
                return path;
            }
        }
        public static string SeedInstallLog
        {
            get
            {
                var path = LoggingPath + @"SeedInstallLog.txt";
                return path;
            }
        }

        /// <summary>
        /// The log of the Basic User Profile screen (060).
        /// </summary>
        public static string BasicMIBEVIOConfigurationLogPath
        {
            get
            {
                var path = LoggingPath + @"BasicMIBEVIOConfigurationLog.txt";
                return path;
            }
        }

        public static string ModuleDeletePath
        {
            get
            {
                // An .ini file under the Modules folder; reading this ensures Modules exists, not
                // the file.
                var path = ModulePath + @"ModulesToDelete.ini";
                return path;
            }
        }

        public static string TransactionStorePath
        {
            get
            {
                // Delegates to FormatTransactionStorePath so the same file name can be applied to
                // another root folder.
                var path = FormatTransactionStorePath(SettingsPath);
                return path;
            }
        }
        /// <summary>
        /// Appends the file name directly, so s must end with a separator: C:\Root\ gives
        /// C:\Root\TransactionStoreSettings.XML, while C:\Root gives
        /// C:\RootTransactionStoreSettings.XML.
        /// </summary>
        public static string FormatTransactionStorePath(string s)
        {
            var path = s + "TransactionStoreSettings.XML";
            return path;
        }

        public static string ModulePath
        {
            get
            {
                string path = SettingsPath + @"\Modules\";
                // Returns early when the folder exists and otherwise creates it first, the same
                // outcome as the other folder getters.
                if (Directory.Exists(path)) return path;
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
                // Same early-return pattern as ModulePath, for the Downloads folder.
                string path = SettingsPath + @"\Downloads\";
                if (Directory.Exists(path)) return path;
                else
                {
                    Directory.CreateDirectory(path);
                    return path;
                }
            }
        }

    }
}
