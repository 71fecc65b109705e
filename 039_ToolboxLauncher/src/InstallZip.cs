/*
 * Performs a one-time install from a package archive in the working directory, guarded by a flag
 * file in the client folder under the data root. A populated existing folder is copied to a
 * timestamped backup, deleted and recreated, and its database files and connection settings are
 * restored. The archive is then extracted, the flag written, and a fixed install-path prefix in
 * several configuration files rewritten to the real folder. Errors are collected into the returned
 * string; the path fix-ups show their own message boxes instead. The instance fields pass the
 * computed folder from Install to the fix-ups, so those depend on Install having set it.
 */
using PriraVik.ProductLauncher.Library;
using Microsoft.Win32;
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Permissions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace ToolboxLauncher
{
    [FileIOPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
    public class InstallZip
    {
        /// <summary>
        /// Set true for the duration of Install and reset before it returns, including after a
        /// caught error.
        /// </summary>
        private bool _Installing = false;

        public bool Installing
        {
            get { return _Installing; }
            set { _Installing = value; }
        }

        /// <summary>
        /// Same file-based lookup as the other ApplicationDataPath properties. Here the emptiness
        /// test runs before line breaks are removed, and any exception falls back to the common
        /// application data folder.
        /// </summary>
        public static string ApplicationDataPath
        {
            get
            {
                try
                {
                    if (File.Exists("SettingsPath.cfg"))
                    {
                        string p = File.ReadAllText("SettingsPath.cfg");

                        if (p.Trim() == "")
                        {
                            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                        }

                        p = p.Replace("\n", "").Replace("\r", "").Trim();
                        if (!Directory.Exists(p))
                        {
                            Directory.CreateDirectory(p);
                            FileIOSecurity.AdjustReadWriteFolder(p);
                        }

                        return p;
                    }
                }
                catch
                {
                    return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                }

                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            }
        }

        /// <summary>
        /// Copies recursively without overwriting: CopyTo with false throws IOException when a
        /// target file exists, which aborts the whole copy. Each target folder it creates is opened
        /// for read/write.
        /// </summary>
        private void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // If the destination directory doesn't exist, create it. 
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
                FileIOSecurity.AdjustReadWriteFolder(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();

            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// A missing folder, or one with at most one file directly inside it, counts as empty;
        /// subfolders are not counted. Example: one file gives true, two files give false.
        /// </summary>
        private bool EmptyEnoughFolder(string folder)
        {
            if (Directory.Exists(folder))
            {
                string[] files = Directory.GetFiles(folder);
                if (files == null || files.Length < 2)
                {
                    return true;
                }
                else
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
        /// Set by Install to the client folder under the data root, ending with a backslash; the
        /// fix-ups substitute it for _toReplacePath.
        /// </summary>
        private string _installedPath = "";
        /// <summary>
        /// Prefix searched for in the extracted configuration files and replaced with the real
        /// install folder.
        /// </summary>
        private string _toReplacePath = "C:\\ProgramData\\PriraVik Client\\";
        /// <summary>
        /// Returns an empty string when the flag already exists or everything succeeded, otherwise
        /// the accumulated messages. Once the flag exists, later calls change nothing.
        /// </summary>
        public string Install()
        {
            string error = "";
            try
            {
                Installing = true;

                string AppDataFolder = ApplicationDataPath;
                string ZipFileName = @"FirstInstallZip.ZIP";

                _installedPath = AppDataFolder + @"\PriraVik Client\";

                // Carries a timestamp so each backup gets its own folder beside the install
                // folder.
                string OldPath = AppDataFolder + @"\PriraVik_Client_OLD" + DateTime.Now.ToString("yyyyMMdd_HHmms") + @"\";

                string InstallFlagFileName = _installedPath + "FATInstallFlag.cfg";

                // The flag sits inside the install folder, so moving that folder away also removes
                // the flag until a new one is written after extraction.
                if (!File.Exists(InstallFlagFileName))
                {
                    if (File.Exists(ZipFileName))
                    {
                        string insPath = "";
                        try
                        {
                            if (!Directory.Exists(_installedPath))
                            {
                                Directory.CreateDirectory(_installedPath);
                                FileIOSecurity.AdjustReadWriteFolder(_installedPath);
                            }

                            // Only a folder with two or more files is backed up; a folder with
                            // fewer is extracted into directly.
                            if (!EmptyEnoughFolder(_installedPath))
                            {
                                insPath = OldPath;

                                if (!Directory.Exists(insPath))
                                {
                                    Directory.CreateDirectory(insPath);
                                    FileIOSecurity.AdjustReadWriteFolder(insPath);
                                }

                                // We want to save the current configuration files and database files.  The way we do that is to MOVE the current installation
                                // files to a different folder.  Install the new files, and then COPY the likely changed configurations to the new location.

                                DirectoryCopy(_installedPath, insPath, true);
                                // The original is deleted only after the full copy succeeded. A
                                // copy failure leaves it in place and falls to the catch that
                                // reports the folder cannot be moved.
                                Directory.Delete(_installedPath, true);
                                // Brief pause after the recursive delete before the same path is
                                // recreated.
                                Thread.Sleep(100);

                                string TmpDBPath = _installedPath + @"Database\";

                                if (!Directory.Exists(_installedPath))
                                {
                                    Directory.CreateDirectory(_installedPath);
                                }
                                FileIOSecurity.AdjustReadWriteFolder(_installedPath);
                                if (!Directory.Exists(TmpDBPath))
                                {
                                    Directory.CreateDirectory(TmpDBPath);
                                    FileIOSecurity.AdjustReadWriteFolder(TmpDBPath);
                                }

                                // This note makes the result non-empty, so App shows it in an
                                // error box even when the rest of the install succeeds.
                                error = "PriraVik Toolbox has already been installed on this system and the existing installation folder was moved to `" + insPath + "`" + Environment.NewLine;

                                // Move the old database back to the new directories.
                                try
                                {
                                    string oldDBPath = insPath + @"Database\";

                                    if (Directory.Exists(oldDBPath))
                                    {
                                        foreach (var fl in Directory.GetFiles(oldDBPath))
                                        {
                                            string fn = Path.GetFileName(fl);

                                            // File.Copy does not overwrite here, so a name that
                                            // already exists throws, ends the restore and is
                                            // reported as a Database Move Error.
                                            System.IO.File.Copy(fl, TmpDBPath + fn);
                                        }

                                        // The connection settings are restored only when the old
                                        // Database folder exists, because this step sits inside
                                        // that branch.
                                        string OldConnectionSettings = insPath + "Settings_Database_Connection.xml";
                                        string NewConnectionSettings = _installedPath + "Settings_Database_Connection.xml";

                                        if (File.Exists(OldConnectionSettings))
                                        {
                                            File.Copy(OldConnectionSettings, NewConnectionSettings);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    error += "Database Move Error: ";
                                    FormatException(e, ref error);
                                    error += Environment.NewLine;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Replaces any earlier message; extraction is still attempted after
                            // this catch.
                            error = "Error: PriraVik Toolbox has already been installed on this system and the installation folder cannot be moved.  You may have to manually remove `" + _installedPath + "` and try again." + Environment.NewLine + Environment.NewLine;
                            FormatException(e, ref error);
                        }

                        // ExtractToDirectory throws if an entry already exists in the target. That
                        // error goes to the outer catch before the flag is written, so the next
                        // launch tries again.
                        ZipFile.ExtractToDirectory(ZipFileName, _installedPath);

                        Thread.Sleep(200);
                        // Only the flag's existence matters; its content is just a timestamp.
                        File.WriteAllText(InstallFlagFileName, System.DateTime.Now.ToString("yyyyddMM HH:mm:ss fffff"));

                        // Each fix-up catches its own errors and shows a message box, so a failure
                        // there never reaches the returned string.
                        FixCoreLibraryFile();
                        FixModuleCatalog();
                        FixShellLibraryFile();
                        FixShellInstalledPath();

                        ShellLaunchConfiguration sl = new ShellLaunchConfiguration();

                        sl.ApplicationLauncherVersion = 2;
                        sl.FirstInstall = true;
                    }
                    else
                    {
                        // Reported only while no flag exists, so every launch repeats it until the
                        // archive is present.
                        error += "Installer: " + ZipFileName + " is missing and can not be installed.";
                    }
                }
            }
            catch (Exception e)
            {
                error += "Error installing core Toolbox shell file." + Environment.NewLine;
                FormatException(e, ref error);
            }

            Installing = false;

            return error;
        }

        /// <summary>
        /// Collapses doubled backslashes first, because the prefix uses single ones and an escaped
        /// path like C:\\ProgramData\\… would not otherwise match. It then swaps the prefix for the
        /// install folder and rewrites the file.
        /// </summary>
        private void FixCoreLibraryFile()
        {
            try
            {
                string cl = Paths.CoreLibraryCatalogPath;
                if (File.Exists(cl))
                {
                    string s = File.ReadAllText(cl);

                    s = s.Replace(@"\\",@"\");
                    s = s.Replace(_toReplacePath, _installedPath);

                    File.Delete(cl);
                    File.WriteAllText(cl, s);
                }
            }
            catch (Exception e)
            {
                string error = "Error installing core libraries." + Environment.NewLine;
                FormatException(e, ref error);
                MessageBox.Show(error, "Install Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same two-step rewrite, applied to ShellInstallStatus.XML in the settings folder.
        /// </summary>
        private void FixShellInstalledPath()
        {
            try
            {
                string cl = Paths.SettingsPath + @"\ShellInstallStatus.XML";
                if (File.Exists(cl))
                {
                    string s = File.ReadAllText(cl);

                    s = s.Replace(@"\\", @"\");
                    s = s.Replace(_toReplacePath, _installedPath);

                    File.Delete(cl);
                    File.WriteAllText(cl, s);
                }
            }
            catch (Exception e)
            {
                string error = "Error installing core libraries." + Environment.NewLine;
                FormatException(e, ref error);
                MessageBox.Show(error, "Install Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same rewrite, applied to the shell and repository settings file.
        /// </summary>
        private void FixShellLibraryFile()
        {
            try
            {                
                string cl = Paths.ShellAndRepositorySetings;
                if (File.Exists(cl))
                {
                    string s = File.ReadAllText(cl);
                    s = s.Replace(@"\\", @"\");
                    s = s.Replace(_toReplacePath, _installedPath);
                    File.Delete(cl);
                    File.WriteAllText(cl, s);
                }
            }
            catch (Exception e)
            {
                string error = "Error installing shell repository settings." + Environment.NewLine;
                FormatException(e, ref error);
                MessageBox.Show(error, "Install Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same rewrite, applied to the module catalog.
        /// </summary>
        private void FixModuleCatalog()
        {
            // Update the shell catalog.
            try
            {
                string mc = Paths.ModuleCatalogPath;
                if (File.Exists(mc))
                {
                    string s = File.ReadAllText(mc);
                    s = s.Replace(@"\\", @"\");
                    s = s.Replace(_toReplacePath, _installedPath);
                    File.Delete(mc);
                    File.WriteAllText(mc, s);
                }
            }
            catch (Exception e)
            {
                string error = "Error installing module catalog." + Environment.NewLine;
                FormatException(e, ref error);
                MessageBox.Show(error, "Install Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Appends the message of the exception and of each inner exception, one per line,
        /// outermost first. A null string starts empty and a null exception adds nothing. Example:
        /// an IOException wrapping an UnauthorizedAccessException adds two lines.
        /// </summary>
        public static void FormatException(Exception e, ref string s)
        {
            if (s == null)
            {
                s = "";
            }
            if (e != null)
            {
                s += e.Message + "\n";
                if (e.InnerException != null)
                {
                    FormatException(e.InnerException, ref s);
                }
            }
        }
    }
}
