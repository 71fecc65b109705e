using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;


namespace PriraVik.Client.Infrastructure
{
    public static class Paths
    {


        public const string WizardInstallComplete = @"WizardCompleted_41ED3F65-76FF-44AD-9D24-5983BE37EC77";

        public const string SchemaNameEnding = "SchemaUpdate.CFG";
        public const string SchemaNameDevEnding = "_DEV_SchemaUpdate.CFG";



        #region Launcher
        public static string ApplicationLauncherPath
        {
            get
            {
                return SettingsPath + @"ApplicationLauncherPath.cfg";
            }
        }
        public static string InstallerSettingFiles
        {
            get
            {
                string path = SettingsPath + @"InstallerSettings\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public static string DebugAccountMask
        {
            get
            {
                string path = SettingsPath + @"MaskingSettings.cfg";
                
                return path;
            }
        }
        public static string DefaultTemplatesPath
        {
            get
            {
                string path = SettingsPath + @"DefaultTemplates\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string LinkTemplatesPath
        {
            get
            {
                string path = SettingsPath + @"LinkTemplates\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        public static string ServiceAvailabilityPath
        {
            get
            {
                string path = CoreLibraryPath + @"ServiceAvailability\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
        public static string LabelsPath
        {
            get
            {
                string path = SettingsPath + @"Labels\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
        public static string DocumentPath
        {
            get
            {
                string path = SettingsPath + @"Documents\";

                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
        public static void WriteApplicationLauncherPath(string path)
        {
            if(System.IO.File.Exists(ApplicationLauncherPath))
                System.IO.File.Delete(ApplicationLauncherPath);

            System.IO.File.WriteAllText(ApplicationLauncherPath, path);
            FileIOSecurity.AdjustReadWriteFile(ApplicationLauncherPath);
        }
        public static string GetApplicationLauncherPath()
        {
            if (System.IO.File.Exists(ApplicationLauncherPath))
                return System.IO.File.ReadAllText(ApplicationLauncherPath);
            else
                return "";
        }

        #endregion

        #region Nuget
        public static string NugetPackagePath
        {
            get
            {
                string path = ModulePath + @"NUGET Packages\";

                if (!System.IO.Directory.Exists(path))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    catch(Exception ex)
                    { 
                    }
                }

                return path;
            }
        }
        #endregion


        #region Shell and Repository Path

        public static string ShellAndRepositorySetings
        {
            get
            {
                return SettingsPath + @"\ShellAndRepositorySettings.XML";
            }
        }

       

        #endregion

        #region EULA Path
        public static string EULAPath
        {
            get
            {
                string path = SettingsPath + @"EULAs\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
        #endregion

        #region Catalog Path
        public static string OnlineCatalogPath
        {
            get
            {
                string path = SettingsPath + @"OnlineCatalogs\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
        public static string OnlineCatalogPath1
        {
            get
            {
                return OnlineCatalogPath;
            }
        }

        #endregion

        #region Shell CONFIG PAth
        public static string ShellPath
        {
            get
            {
                string path = SettingsPath + @"Shells\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
        public static string NewInstalledShellPath
        {
            get
            {
                return SettingsPath + @"NewShellInstallFlag.cfg";
            }
        }
        public static string NewInstallConfigFile
        {
            get
            {
                return SettingsPath + @"NewInstallState.cfg";
            }
        }
        #endregion

        #region Setting and Icon Path

        public static string ApplicationDataPath
        {
            get
            {
                string fileName = "SettingsPath.cfg";
                try
                {
                    string workingDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\PriraVikToolbox\";
                    string filePath = workingDir + fileName;
                    if (System.IO.File.Exists(filePath))
                    {
                        string path = System.IO.File.ReadAllText(filePath);
                        path = path.Replace("\n", "").Replace("\r", "").Trim();
                        if (!System.IO.Directory.Exists(path))
                        {
                            System.IO.Directory.CreateDirectory(path);
                        }

                        return path;
                    }
                }
                catch (Exception ex)
                { }

                try
                {
                    string workingDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86) + @"\PriraVikToolbox\";
                    string filePath = workingDir + fileName;
                    if (System.IO.File.Exists(filePath))
                    {
                        string path = System.IO.File.ReadAllText(filePath);
                        path = path.Replace("\n", "").Replace("\r", "").Trim();
                        if (!System.IO.Directory.Exists(path))
                        {
                            System.IO.Directory.CreateDirectory(path);
                        }

                        return path;
                    }
                   
                }
                catch (Exception ex)
                { }


                string workingDir2 = Environment.CurrentDirectory + @"\";
                string filePath2 = workingDir2 + fileName;
                if (System.IO.File.Exists(filePath2))
                {
                    string path = System.IO.File.ReadAllText(workingDir2 + fileName);
                    path = path.Replace("\n", "").Replace("\r", "").Trim();
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }

                    return path;
                }


                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            }
        }

        public static string ErrorLoadPath
        {
            get
            {
                return SettingsPath + @"StartupErrorLog.txt";
            }
        }

        public static string FirstInstall
        {
            get
            {
                return SettingsPath + @"FistInstall.ini";
            }
        }

        public static string DatabaseMenuPath
        {
            get
            {
                return SettingsPath + @"DatabaseJustInstalled.cfg";
            }
        }

        public static string StartupImages
        {
            get
            {
                string path = CoreLibraryPath + @"StartupImages\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
        


        public static string ApplicationExecutable
        {
            get
            {
                return CoreLibraryPath + @"PriraVik.Desktop.Client.exe";
            }
        }

        public static string CoreLibraryPath
        {
            get
            {
                string path = SettingsPath + @"CoreLibrary\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
        public static string CoreLibraryCatalogPath
        {
            get
            {
                return CoreLibraryPath + @"CoreLibraryCatalog.XML";
            }
        }

        public static string CoreLibraryInstallPath
        {
            get
            {
                string path = CoreLibraryPath + @"ToInstall\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
        public static string ManagedCSProjectsPath
        {
            get
            {
                return SettingsPath + @"MangedProjectPaths.cfg";
            }
        }


        public static string BlockedModuleUpdatesPath
        {
            get
            {
                return SettingsPath + @"BlockedUpdates.cfg";
            }
        }


        private static string EscapeBatchText(string s)
        {
            if (s == null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in s)
            {
                if (c == '%')
                {
                    sb.Append("%%");
                    continue;
                }
                if ("^&|<>".IndexOf(c) >= 0) sb.Append('^');
                sb.Append(c);
            }
            return sb.ToString();
        }

        private static string QuoteBatchPath(string s)
        {
            return @"""" + (s ?? "").Replace("%", "%%") + @"""";
        }


        public static void WriteNewSettingsPath(string folder, string launcherFolder = "")
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            string filename = "SettingsPath.cfg";
            if (launcherFolder == null || launcherFolder.Trim() == "")
            {
                //delete any current settings
                try
                {
                    string workingDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\PriraVikToolbox\";
                    string filePath = workingDir + filename;
                    if (System.IO.File.Exists(filePath))
                    {
                        sb.Append(@"del " + QuoteBatchPath(filePath)).Append(Environment.NewLine);
                    }
                }
                catch (Exception ex)
                { }

                try
                {
                    string workingDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86) + @"\PriraVikToolbox\";
                    string filePath = workingDir + filename;
                    if (System.IO.File.Exists(filePath))
                    {
                        if (System.IO.File.Exists(filePath))
                        {
                            sb.Append(@"del " + QuoteBatchPath(filePath)).Append(Environment.NewLine);
                        }
                    }
                }
                catch (Exception ex)
                { }


                string assemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
                string assemblyDir = System.IO.Path.GetDirectoryName(assemblyLocation);
                if (!assemblyDir.EndsWith(@"\")) assemblyDir += @"\";
                try
                {
                    //local dev
                    string filePath = assemblyDir + filename;
                    if (System.IO.File.Exists(filePath))
                    {
                        if (System.IO.File.Exists(filePath))
                        {
                            sb.Append(@"del " + QuoteBatchPath(filePath)).Append(Environment.NewLine);
                        }
                    }
                }
                catch (Exception ex)
                { }

                //create new settings path
                if (!System.IO.Directory.Exists(folder))
                {
                    sb.Append(@"mkdir " + QuoteBatchPath(folder)).Append(Environment.NewLine);
                }

                string workingDir_ = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86) + @"\PriraVikToolbox\";
                string workingDir__ = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\PriraVikToolbox\";

                if (System.IO.Directory.Exists(workingDir_))
                {
                    string start = workingDir_ + filename;
                    sb.Append(@"@echo " + EscapeBatchText(folder) + @" > " + QuoteBatchPath(start)).Append(Environment.NewLine);
                }
                else
                {
                    string start = workingDir__ + filename;
                    sb.Append(@"@echo " + EscapeBatchText(folder) + @" > " + QuoteBatchPath(start)).Append(Environment.NewLine);
                }

                string path = System.IO.Path.GetTempPath() + @"\toolboxPath_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bat";

                path = path.Replace(@"\\", @"\").Trim();
                System.IO.File.WriteAllText(path, sb.ToString());

                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.UseShellExecute = true;
                info.WorkingDirectory = Environment.CurrentDirectory;
                info.FileName = path;
                info.Verb = "runas";
                try
                {
                    System.Diagnostics.Process.Start(info).WaitForExit();
                    System.IO.File.Delete(path);
                }
                catch
                {
                }
            }
            else
            {
                //create new settings path
                if (!System.IO.Directory.Exists(launcherFolder))
                {
                    sb.Append(@"mkdir " + QuoteBatchPath(launcherFolder)).Append(Environment.NewLine);
                }

                string start = launcherFolder + filename;
                sb.Append(@"@echo " + EscapeBatchText(folder) + @" > " + QuoteBatchPath(start)).Append(Environment.NewLine);

                string path = System.IO.Path.GetTempPath() + @"\toolboxPath_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bat";

                path = path.Replace(@"\\", @"\").Trim();
                System.IO.File.WriteAllText(path, sb.ToString());

                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.UseShellExecute = true;
                info.WorkingDirectory = Environment.CurrentDirectory;
                info.FileName = path;
                info.Verb = "runas";
                try
                {
                    System.Diagnostics.Process.Start(info).WaitForExit();
                    System.IO.File.Delete(path);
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
                string path = SettingsPath + @"Settings_OnlineCatalogProvider.XML";

                return path;
            }
        }

        public static string WindowsPlacementPath
        {
            get
            {
                return SettingsPath + "WindowPlacement.XML";
            }
        }

        public static string SettingsPath
        {
            get
            {
                string path = ApplicationDataPath + @"\PriraVik Client\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public static string UninstallCoreLibraryPath
        {
            get
            {
                return CoreLibraryPath + @"UninstallLibrary.XML";
            }
        }

        public static string DatabaseSchemaUpdateFlagPath
        {
            get
            {
                string path = SettingsPath + @"Schema Update Flags\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public static string ImagePath
        {
            get
            {
                string path = SettingsPath + @"\Images\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        #endregion

        #region HELP
        public static string HelpCatalogPath
        {
            get
            {
                string path = HelpPath + @"\InstalledHelpCatalog.XML";
                return path;
            }
        }
        public static string HelpPath
        {
            get
            {
                string path = SettingsPath + @"\Help\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
        #endregion

        #region Logging
        public static string DatabaseSEEDPath
        {
            get
            {
                string path = SettingsPath + @"\SEEDS\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }
        public static string DatabasePath
        {
            get
            {
                string path = SettingsPath + @"\Database\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public static string LoggingPath
        {
            get
            {
                string path = SettingsPath + @"\Logging\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }


        #endregion

        #region Modules Path
       
        public static string ModuleCatalogFileName
        {
            get
            {
                return "ModuleCatalog.XML";
            }
        }

        public static void ModuleCatalogBackup()
        {
            if (System.IO.File.Exists(ModuleCatalogPath))
            {
                string backup = ModuleCatalogBackupPath + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + ModuleCatalogFileName;
                if (System.IO.File.Exists(backup)) return; //backup already done this second

                System.IO.File.Copy(ModuleCatalogPath, backup);
            }
        }
        public static string ModuleCatalogPath
        {
            get
            {
                return SettingsPath + ModuleCatalogFileName;
            }
        }

        public static string ModuleCatalogBackupPath
        {
            get
            {
                string path = SettingsPath + @"ModuleCatalogBackups\";
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public static string DevelopmentModuleCatalogPath
        {
            get
            {
                return SettingsPath + "DevModuleCatalog.XML";
            }
        }

        public static string LocalModuleDownloadCatalog
        {
            get
            {
                return ModulePath + @"LocalModuleDownloadCatalog.XML";
            }
        }

        public static string LastAutoUpdate
        {
            get
            {
                return SettingsPath + @"LastAutoUpdateTime.ini";
            }
        }
        public static string InstalledModulePackageCatalog
        {
            get
            {
                return SettingsPath + @"InstalledModulePackageCatalog.XML";
            }
        }


        public static string ModuleInstallLog
        {
            get
            {
                return LoggingPath + @"ModuleInstallLog.txt";
            }
        }
        public static string SeedInstallLog
        {
            get
            {
                return LoggingPath + @"SeedInstallLog.txt";
            }
        }
        public static string ModuleDeletePath
        {
            get
            {
                return ModulePath + @"ModulesToDelete.ini";
            }
        }

        public static string TransactionStorePath
        {
            get
            {
                return FormatTransactionStorePath(SettingsPath);
            }
        }
        public static string FormatTransactionStorePath(string s)
        {
            return s + "TransactionStoreSettings.XML";
        }
        #endregion

        public static string ModulePath
        {
            get
            {
                string path = SettingsPath + @"\Modules\";
                if (System.IO.Directory.Exists(path))
                    return path;
                else
                {
                    System.IO.Directory.CreateDirectory(path);
                    return path;
                }
            }
        }
        public static string DownloadPath
        {
            get
            {
                string path = SettingsPath + @"\Downloads\";
                if (System.IO.Directory.Exists(path))
                    return path;
                else
                {
                    System.IO.Directory.CreateDirectory(path);
                    return path;
                }
            }
        }

    }
}
