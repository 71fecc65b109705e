/*
 * Manages the state file ShellInstallStatus.XML in the settings folder and uses it to swap in a
 * new shell and to rewrite the probing paths in the client's .exe.config. Every property reads the
 * file afresh through LoadStatus, and most setters write it back through SaveStatus only when the
 * value changes, so no state is cached between calls. ConfigureShell is the entry point. It always
 * rewrites the probe paths first. If the status requests a new shell from an existing folder, it
 * deletes the files recorded from the previous install, copies in the new ones and clears the
 * request. It then rewrites the probe paths again if the status asks for it. Activity goes to a
 * log file that restarts after eight hours.
 */
using System;
using PriraVik.ProductLauncher.Library;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace PriraVik.Client.Infrastructure
{   /*
    * This class to be used when the launcher is installed to overwrite these core files.
    */
    public class ShellLaunchConfiguration
    {
        private string _shellLaunchLog = Paths.LoggingPath + "ShellLaunchInstall.log";

        // These are to be written by the ApplicationLauncher and read by ShellLaunch.

        #region Launcher

        public void ConfigureShell()
        {
            // This rewrite runs before the status is read. A failure, such as a config with no
            // privatePath attribute, is shown to the user, and ConfigureShell continues.
            try { AdjustProbePath(); }
            catch (Exception e) { 
                string s = "";
                FormatException(e, ref s);
                MessageBox.Show(s);
            }

            ShellInstallStatus sis = LoadStatus();

            // These items will be overwritten at the time of update in the end
            if (sis.InstallNewShell)
            {
                // A new-shell request whose folder is missing stays set, so it is checked again on
                // the next run.
                if (sis.InstallNewShellPath != null && Directory.Exists(sis.InstallNewShellPath))
                {
                    // Uninstall must run before CopyShell, because CopyShell replaces
                    // CurrentShellFiles with the newly copied paths.
                    UninstallCurrentShell();
                    CopyShell(sis.InstallNewShellPath);

                    // Each assignment is a separate load-modify-save of the status file; clearing
                    // the path also makes NewInstallShellPath return "".
                    NewInstall = false;
                    NewInstallShellPath = "";
                }
            }

            // AdjustFileProbes comes from the status loaded before the install, and the flag is
            // not cleared here.
            if (sis.AdjustFileProbes)
            { AdjustProbePath();  }
        }


        /// <summary>
        /// Rewrites the client's .exe.config.  Writes the file path to the configures the shell directories
        /// for dependancies on PriraVik.ProductLauncher.Library.dll and others it needs.
        /// </summary>
        private void AdjustProbePath()
        {
            // folders receives CoreLibraryPath and every subdirectory below it, depth first, with
            // each parent listed before its children.
            List<string> folders = new List<string>();
            getFolders(Paths.CoreLibraryPath, ref folders);

            String probes = "";

            // SQLCompact goes first because probes is still empty at this point; each folder is
            // then appended followed by ';'. With one subfolder Lib and no SQLCompact, probes
            // becomes core\;core\Lib;.
            string SQLCE40 = Paths.CoreLibraryPath + @"SQLCompact\";
            if (Directory.Exists(SQLCE40))
            {
                probes = SQLCE40 + ";" + probes;
            }

            foreach (string f in folders)
            {
                if (f != null && Directory.Exists(f))
                {
                    probes = probes + f + ";";
                }
            }

            // application name
            string shellLaunchConfig = "PriraVik.Desktop.Client.exe.config";
            string configPath = Paths.CoreLibraryPath + shellLaunchConfig;


            // A missing config file is skipped with no exception and no write.
            if (File.Exists(configPath))
            {
                XmlDocument doc = new XmlDocument();
                // A null XmlResolver keeps Load from fetching any external DTD or entity the file
                // refers to.
                doc.XmlResolver = null;
                doc.Load(configPath);

                bool success = false;

                // Walks configuration/runtime, then each assemblyBinding child, each probing
                // element under it and its privatePath attribute. Matching is by node Name, and
                // every privatePath found is overwritten with the same probes string.
                XmlNodeList nodes = doc.SelectNodes("configuration/runtime");
                if (nodes.Count > 0)
                {
                    for (int j = 0; j < nodes.Count; j++)
                    {
                        XmlNode n = nodes.Item(j);
                        if (n.HasChildNodes)
                        {
                            XmlNodeList nList = n.ChildNodes;
                            for (int i = 0; i < nList.Count; i++ )
                            {
                                XmlNode c = nList.Item(i);
                                if (c.Name == "assemblyBinding" && c.HasChildNodes)
                                {
                                    XmlNodeList annL = c.ChildNodes;
                                    for (int k = 0; k < annL.Count; k++)
                                    {
                                        if (annL.Item(k).Name == "probing")
                                        {
                                            XmlNode an = annL.Item(k);
                                            XmlAttributeCollection atts = an.Attributes;
                                            for (int q = 0; q < atts.Count; q++)
                                            {
                                                XmlNode aN = an.Attributes.Item(q);
                                                if (aN.Name == "privatePath")
                                                {
                                                    aN.Value = probes;
                                                    success = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The file is saved only when at least one privatePath was replaced; otherwise the
                // exception goes to ConfigureShell, which shows it.
                if (success)
                {
                    doc.Save(configPath);
                    PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(configPath);
                }
                else
                {
                    throw new Exception(configPath + " does contian the probing directory in the app.config which is required.");
                }
            }
        }

        /// <summary>
        /// A null list is replaced through ref so the caller sees the new list; the Contains check
        /// skips a folder that is already listed, and a path that does not exist adds nothing.
        /// </summary>
        private void getFolders(string folder, ref List<string> folders)
        {
            if (folders == null)
                folders = new List<string>();

            if (Directory.Exists(folder))
            {
                if (!folders.Contains(folder))
                    folders.Add(folder);

                foreach (string x in Directory.GetDirectories(folder))
                    getFolders(x, ref folders);
            }
        }

        /// <summary>
        /// Reads the desired install path from disk.
        /// This should have been written to disk by the application or new shell loader and read by the ProductLauncher and the Shell.
        /// </summary>
        /// <returns></returns>
        private ShellInstallStatus LoadStatus()
        {
            // These defaults are returned whenever the file is missing or unreadable, so every
            // flag reads false and ConfigureShell does nothing beyond the first probe rewrite.
            ShellInstallStatus isS = new ShellInstallStatus();

            string path = Paths.SettingsPath + ShellInstallStatus.FileName;
            try
            {
                if (File.Exists(path))
                {
                    using (StreamReader reader = new StreamReader(path))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ShellInstallStatus));
                        isS = (ShellInstallStatus)serializer.Deserialize(reader);
                    }
                }
            }
            catch (Exception e)
            {
                string f = "";
                FormatException(e, ref f);
                Log("Shell status load error: " + f);
                string text = "Error loading shell launch configuration file:" + path + "\n" + f;
                MessageBox.Show(text, "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return isS;
        }

        private void SaveStatus(ShellInstallStatus s)
        {
            string path = Paths.SettingsPath + ShellInstallStatus.FileName;
            // The loop stops as soon as the file is gone; at most six pauses happen, which is 6 ×
            // 200 = 1200 ms of waiting.
            int c = 0;

            // Try 7 times to delete this file, waiting 200ms every time after the first
            // We have to push out deleting the configuration file because the launcher cannot
            // write it if the ProuctLauncher.exe is still running.
            while (File.Exists(path) && c < 7)
            {
                TryDelete(path);
                if (c > 0)
                {
                    Thread.Sleep(200);
                }
                c++;
            }

            try
            {
                // If the file still exists, StreamWriter overwrites it; a write failure is shown
                // in a message box and is not rethrown.
                using (StreamWriter writer = new StreamWriter(path))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ShellInstallStatus));
                    serializer.Serialize(writer, s);
                }
                FileIOSecurity.AdjustReadWriteFile(path);
                Log("Saved Shell Install Status");
            }
            catch (Exception e)
            {
                string f = "";
                FormatException(e, ref f);
                string text = "Error saving shell launch configuration file:" + path + "\n" + f;
                MessageBox.Show(text, "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each get or set reads the whole status file, and this setter saves even when the value
        /// is unchanged.
        /// </summary>
        public int ApplicationLauncherVersion
        {
            get
            {
                ShellInstallStatus config = LoadStatus();
                return config.ApplicationLauncherVersion;
            }
            set
            {
                ShellInstallStatus config = LoadStatus();
                config.ApplicationLauncherVersion = value;
                SaveStatus(config);
            }
        }

        public bool FirstInstall
        {
            get
            {
                ShellInstallStatus config = LoadStatus();
                return config.FirstTimeInstall;
            }
            set
            {
                ShellInstallStatus sis = LoadStatus();
                // An unchanged value returns early, so the status file is not deleted and
                // rewritten; NewInstall and UpdateProbePath follow the same rule.
                if (sis.FirstTimeInstall == value)
                    return;

                sis.FirstTimeInstall = value;
                SaveStatus(sis);
            }
        }

        public bool NewInstall
        {
            get
            {
                ShellInstallStatus config = LoadStatus();
                return config.InstallNewShell;
            }
            set
            {
                ShellInstallStatus sis = LoadStatus();
                if (sis.InstallNewShell == value)
                    return;

                sis.InstallNewShell = value;
                SaveStatus(sis);
            }
        }

        /// <summary>
        /// Determines if we need to write our __ProbePath (private folders for library dll's)
        /// We need to overwrite this file every time the launcher installs new dll's for the Shell.
        /// ProductLauncher will wrte TRUE to this object when new .dll's are installed on disk.
        /// ShellLaunch.exe will read this flag and decide if it should run or not.
        /// </summary>
        public bool UpdateProbePath
        {
            get
            {
                ShellInstallStatus config = LoadStatus();
                return config.AdjustFileProbes;
            }
            set
            {
                ShellInstallStatus sis = LoadStatus();
                if (sis.AdjustFileProbes == value)
                    return;

                sis.AdjustFileProbes = value;
                SaveStatus(sis);
            }
        }

        /// <summary>
        /// These files, if indicated by the InstallNewShell will be overwritten by files identified in the installing
        /// directory.
        /// </summary>
        public List<string> CurrentShellFiles
        {
            get
            {
                ShellInstallStatus config = LoadStatus();
                // A status whose list is null yields an empty list, so callers never receive null.
                if (config.ShellFilesInstalled != null)
                    return config.ShellFilesInstalled;
                else
                    return new List<string>();
            }
            set
            {
                ShellInstallStatus d = LoadStatus();

                // Null is stored as an empty list so the getter and UninstallCurrentShell can
                // always enumerate it.
                if (value == null)
                    d.ShellFilesInstalled = new List<string>();
                else
                    d.ShellFilesInstalled = value;

                SaveStatus(d);
            }
        }

        /// <summary>
        /// Source directory of the new files for the shell to be installed
        /// </summary>
        public string NewInstallShellPath
        {
            get
            {
                // Returns "" unless a new shell is requested and its folder exists; a stored path
                // whose folder has been deleted reads as "".
                ShellInstallStatus config = LoadStatus();
                // If this install is marked as new and if the directory exists
                if (config.InstallNewShell
                    && config.InstallNewShellPath != null
                    && Directory.Exists(config.InstallNewShellPath))
                {
                    return config.InstallNewShellPath;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ShellInstallStatus sis = LoadStatus();
                // ignore settings that are already set
                if (sis.InstallNewShellPath == value)
                    return;

                // The setter stores the path even when InstallNewShell is false; only the getter
                // checks that flag.
                sis.InstallNewShellPath = value;
                SaveStatus(sis);
            }
        }

        #endregion Launcher

        #region Shell

        /// <summary>
        /// This method will copy the new shell into the Root installing directory
        /// </summary>
        /// <param name="path">Directory containing the shell to be installed</param>
        private void CopyShell(string path)
        {
            // A missing source folder makes this method do nothing.
            if (Directory.Exists(path))
            {
                Log("Installing new shell from: " + path);

                List<string> loc = new List<string>();

                // Only files directly inside the folder are copied, flat into CoreLibraryPath;
                // subfolders are not copied and are removed along with the source folder below.
                foreach (string f in Directory.GetFiles(path))
                {
                    string file = Path.GetFileName(f);
                    string destF = Paths.CoreLibraryPath + file;

                    if (File.Exists(destF))
                        TryDelete(destF);

                    // This relies on the delete above, because File.Copy without the overwrite
                    // flag throws when the destination exists; that exception propagates out of
                    // ConfigureShell.
                    File.Copy(f, destF);
                    FileIOSecurity.AdjustReadWriteFile(destF);

                    // Recording each copied path lets the next UninstallCurrentShell remove
                    // exactly these files.
                    loc.Add(destF);
                }

                // Remove the files from the installing directory
                CurrentShellFiles = loc;
                try
                {
                    Directory.Delete(path, true);
                }
                catch (Exception) { }
            }
        }

        private void UninstallCurrentShell()
        {
            // CurrentShellFiles is read once when the loop starts, so saving an empty list inside
            // the loop does not change what is enumerated.
            foreach (var l in CurrentShellFiles)
            {
                if (File.Exists(l))
                {
                    TryDelete(l);
                }

                CurrentShellFiles = new List<string>();
            }
        }

        private void Log(string s)
        {
            try
            {
                // A log created more than eight hours ago is deleted before appending. TryDelete
                // calls Log itself, but the file is gone by then, so the nested call just starts a
                // new log.
                if (File.Exists(_shellLaunchLog))
                {
                    // delete the log when it was created more than 8 hours ago
                    if (File.GetCreationTime(_shellLaunchLog) < DateTime.Now.AddHours(-8))
                    {
                        TryDelete(_shellLaunchLog);
                    }
                }

                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(_shellLaunchLog, true))
                {
                    // The timestamp is appended after the trimmed message rather than placed
                    // before it.
                    s = s.Trim() + DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss") + "   ";
                    writer.WriteLine(s);
                }
                FileIOSecurity.AdjustReadWriteFile(_shellLaunchLog);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true when the file is gone, including when it never existed; returns false only
        /// when File.Delete throws.
        /// </summary>
        private bool TryDelete(string file)
        {
            if (File.Exists(file))
            {
                try
                {
                    File.Delete(file);
                    Log("Deleted: " + file);
                    return true;
                }
                catch (Exception r)
                {
                    string f = "";
                    FormatException(r, ref f);
                    f = "Error deleting file: " + file + f;
                    Log(f);
                    return false;
                }
            }
            else
            {
                Log("Deleted failed: " + file + " file does not exist.");
                return true;
            }
        }

        /// <summary>
        /// Appends the message of e and then of each inner exception, one per line; an outer "A"
        /// wrapping "B" gives "A\nB".
        /// </summary>
        private void FormatException(Exception e, ref string s)
        {
            if (s == null)
                s = "";

            s = s + e.Message;
            if (e.InnerException != null)
            {
                s = s + "\n";
                FormatException(e.InnerException, ref s);
            }
        }
        #endregion Shell
    }

    /// <summary>
    ///     This is written to disk by the Application,
    ///     read by ProductLauncher.
    ///     InstallNewShell may be set by the Application.
    ///     InstallNewShell may be changed by ProductLauncher if new dll's are being moved into place.
    /// </summary>
    [Serializable]
    public class ShellInstallStatus
    {
        /// <summary>
        /// Combined with Paths.SettingsPath to form the status file path used by both LoadStatus
        /// and SaveStatus.
        /// </summary>
        public const string FileName = "ShellInstallStatus.XML";

        /// <summary>
        /// These values are what LoadStatus returns when the file is missing, and they also fill
        /// any element absent from the XML.
        /// </summary>
        public ShellInstallStatus()
        {
            InstallNewShell = false;
            InstallNewShellPath = "";
            AdjustFileProbes = false;
            ApplicationLauncherVersion = 0;
            ShellFilesInstalled = new List<string>();
            FirstTimeInstall = false;
        }

        public bool InstallNewShell { get; set; }

        /// <summary>
        /// String path of the directory with the filesto install for the new shell 
        /// </summary>
        public string InstallNewShellPath { get; set; }

        /// <summary>
        /// Whether the probing paths of the shell configuration need to be rewritten.
        /// </summary>
        public bool AdjustFileProbes { get; set; }

        public int ApplicationLauncherVersion { get; set; }

        /// <summary>
        /// This is the complete list of files we write into the LaunchCore directory
        /// </summary>
        public List<string> ShellFilesInstalled { get; set; }

        public bool FirstTimeInstall { get; set; }
    }
}
