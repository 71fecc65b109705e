/*
 * Static helpers for the startup checks: whether the user holds the Administrators role, whether a
 * folder accepts new files, whether a SID has full control of a folder, and which folder is the
 * data root. It can also record the running executable's path in the launcher path file, and
 * restart the process with the runas verb. No state is kept. Failures come back as false or as
 * message strings, except when IsDirectoryWritable is told to rethrow.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Policy;
using System.Security.Principal;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.ProductLauncher.Library;


namespace ToolboxLauncher
{
    #region Windows Elevate Application Class

    /// <summary>
    /// Static Utility class to facilitate Windows Elevation of the application
    /// Handles checking for Admin Access at process and runas restart of
    /// the current process
    /// </summary>
    [FileIOPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
    public static class Elevate
    {
        /// <summary>
        /// Checks if current process is Admin 
        /// </summary>
        /// <returns>True if Admin otherwise false</returns>
        public static Boolean IsAdmin()
        {
            // Under UAC, an administrator's unelevated token does not report the Administrator
            // role, so this returns true only for an elevated process.
            var wp = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());
            if ((wp.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator) == true))
                return true;

            return false;
        }


        /// <summary>
        /// Restart the application with Admin credentials
        /// </summary>
        private static void RunElevated(bool exitOnNoElevation = true)
        {
            var startInfo = new System.Diagnostics.ProcessStartInfo();
            // The runas verb asks the shell to start the executable elevated, which raises the UAC
            // prompt.
            startInfo.Verb = "runas";
            startInfo.FileName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;

            try
            {
                // On success the elevated copy runs alongside this process, which keeps running.
                // Declining the prompt throws Win32Exception: with exitOnNoElevation the process
                // ends with code 0, otherwise it continues unelevated.
                System.Diagnostics.Process.Start(startInfo);
            }
            catch (Win32Exception)
            {
                // UAC Error
                if (exitOnNoElevation)
                    Environment.Exit(0);
            }
        }

        /// <summary>
        /// Writes the launched application path to the Settings path CFG
        /// </summary>
        public static string WriteApplicationLauncherPath(string path)
        {
            // This path allows native code read the location of the launched application path.
            try
            {
                // An existing file is deleted first so the new content fully replaces it; the
                // content is always the running executable's full path.
                string settingsCFG = Paths.ApplicationLauncherPath;

                if (File.Exists(settingsCFG))
                    File.Delete(settingsCFG);

                File.WriteAllText(settingsCFG, Process.GetCurrentProcess().MainModule.FileName);
                // Success from AdjustReadWriteFile is the string "true" in any letter case and is
                // normalised to lower case. Any other string is passed back as the error, and
                // exceptions become their message, so callers compare with exactly "true".
                string sResult = PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(settingsCFG);
                if (sResult.ToLower() == "true")
                {
                    return "true";
                }
                else
                {
                    return sResult;
                }

            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
        
        /// <summary>
        /// Get the application data path from the Settings Path CFG file
        /// </summary>
        public static string ApplicationDataPath
        {
            // Resolves the folder the same way as App.ApplicationDataPath, but an empty file or
            // any exception falls back to the common application data folder.
            get
            {
                try
                {
                    if (File.Exists("SettingsPath.cfg"))
                    {
                        string p = File.ReadAllText("SettingsPath.cfg");

                        p = p.Replace("\n", "").Replace("\r", "").Trim();

                        if (p == "")
                        {
                            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                        }
                        else
                        {
                            if (!Directory.Exists(p))
                            {
                                Directory.CreateDirectory(p);
                                FileIOSecurity.AdjustReadWriteFolder(p);
                            }

                            return p;
                        }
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
        /// Confirms if the directory is Writable
        /// </summary>
        /// <param name="dirPath">Directory to test for writable</param>
        /// <param name="throwIfFails">throw exception if not writable</param>
        /// <returns>true, false if throw is false</returns>
        public static bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
        {
            try
            {
                // Creates a randomly named file with a one-byte buffer and DeleteOnClose; the
                // empty using block closes it at once, so the probe leaves nothing behind. Any
                // exception, including a missing folder, counts as not writable.
                using (var fs = File.Create(
                    Path.Combine(
                        dirPath,
                        Path.GetRandomFileName()
                    ),
                    1,
                    FileOptions.DeleteOnClose)
                )
                { }
                return true;
            }
            catch
            {
                if (throwIfFails)
                    throw;
                else
                    return false;
            }
        }

        /// <summary>
        /// Confirms that the sid has Full control of the requested Folder
        /// </summary>
        /// <param name="SID"></param>
        /// <param name="FolderToCheck"></param>
        /// <returns></returns>
        public static bool IsFullControl(string SID, string FolderToCheck)
        {
            try
            {
                // Reads explicit and inherited rules with identities as SID strings, such as
                // S-1-1-0. At least one rule must grant exactly FullControl to that SID, because
                // rights are compared for equality. Any exception gives false.
                return (new DirectoryInfo(FolderToCheck).GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier)).Cast<FileSystemAccessRule>().Count(s => s.FileSystemRights == FileSystemRights.FullControl && s.IdentityReference.Value == SID) >= 1);
            }
            catch (Exception )
            {
                return false;
            }
        }
    }

    #endregion
}
