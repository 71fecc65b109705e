/*
 * Installs and removes packaged core libraries on disk and keeps a repository catalog of the files
 * each library put there. Install scans the install folder for descriptors ending in FileEnding
 * and deserializes each into an InstallCoreLibraryItem. It removes any earlier copy of that
 * library through Uninstall(id, ref sb), extracts the named zip to a unique temp folder, copies
 * that tree into the core library folder with MoveDirectory, and records every copied path in a
 * new catalog entry. The parameterless Uninstall reads a serialized list of library/item pairs and
 * deletes the recorded files. Each operation collects its messages in a StringBuilder and passes
 * them to Log, which prepends them to a length-capped log file.
 */
using PriraVik.Client.Infrastructure.ModuleRepository;
using System;


using System.Text;
using System.Xml.Serialization;

using System.Collections.Generic;
using System.Linq;

using System.IO;


namespace PriraVik.Client.Infrastructure.Services
{
    public class CoreInstallOnStartup
    {
        /// <summary>
        /// Log file name: the constructor checks it for age, and Log writes it under
        /// Paths.LoggingPath.
        /// </summary>
        private const string CoreLogFile = "Core_InstallOnStartup.log";
        private const string del = "^||||^";
        //=======================================
        public const string FileEnding = "_CoreToInstall.XML";

        //--------------------------------------------------
        public CoreInstallOnStartup()
        {
            var fileccheck = (Paths.SettingsPath + CoreLogFile);
            if (System.IO.File.Exists(Paths.SettingsPath + CoreLogFile))
            {
                // The cutoff is twelve hours before now, so a log created at 07:00 counts as old
                // after 19:00 that day. The name is then passed to tryDelete, whose messages go
                // into a local builder that is thrown away, and a start line is logged.
                if (System.IO.File.GetCreationTime(CoreLogFile) < DateTime.Now.AddHours(-12))
                {
                    StringBuilder sb = new StringBuilder();
                    tryDelete(CoreLogFile, ref sb);
                    Log("Core Install Started: " + DateTime.Now.ToString());
                }
            }
        }
        /// <summary>
        /// Removes every catalog entry whose LibraryGUID equals id. It deletes each recorded file
        /// through tryDelete, tries to remove the entry's subfolder, then drops the library from
        /// the repository and saves it. Messages go into the caller's sb. If nothing matches, no
        /// file is touched and sb is unchanged. Install calls this before copying a package, so the
        /// old files of that library are gone before the new ones arrive.
        /// </summary>
        public void Uninstall(string id, ref StringBuilder sb)
        {
            CoreLibraryRepository repo = new CoreLibraryRepository();
            if (repo.Items.Count(k => k.LibraryGUID == id) > 0)
            {
                var llist = repo.Items.Where(k => k.LibraryGUID == id).ToList<CoreLibarayItem>();
                foreach (CoreLibarayItem ret2 in llist)
                {
                    if (ret2.Files != null)
                    {
                        foreach (string file in ret2.Files)
                        {
                            sb.Append("\t\tUninstalling: " + file).Append(Environment.NewLine);
                            tryDelete(file, ref sb);
                        }
                    }
                    //-------------------------------------------
                    string folder = Paths.CoreLibraryPath;
                    // Only an entry with a non-blank SubFolder gets a folder removal, so the
                    // CoreLibraryPath root itself is never deleted here. The folder goes only when
                    // GetFiles and GetDirectories both come back empty, so a subfolder still
                    // holding a file whose delete failed stays.
                    if (ret2.SubFolder != null && ret2.SubFolder.Trim() != "")
                    {
                        folder = folder + ret2.SubFolder + "\\";
                        string[] items = Directory.GetFiles(folder);
                        string[] dirs = Directory.GetDirectories(folder);
                        if (items.Length == 0 && dirs.Length == 0)
                        {
                            try
                            {
                                sb.Append("\t\tRemoving folder: " + folder).Append(Environment.NewLine);
                                Directory.Delete(folder, true);
                            }
                            catch (Exception ex)
                            {
                                string s1 = "";
                                // FormatException joins the message of ex and all its inner
                                // exceptions into s1.
                                FormatException(ex, ref s1);
                                sb.Append("\t\t\tFolder Removal Error: " + s1).Append(Environment.NewLine);
                            }
                        }
                    }
                    //-------------------------------------------
                }
                // The catalog rows for id are removed and saved after the loop, whatever tryDelete
                // returned for the individual files.
                repo.RemoveLibrary(id);
                repo.Save();
                sb.Append("\t\t\tInstalled Catalog Updated").Append(Environment.NewLine);
            }
        }
        /// <summary>
        /// Same steps as the one-argument overload, but limited to entries matching both libraryID
        /// and itemID, so other items of the same library keep their files and catalog rows.
        /// </summary>
        public void Uninstall(string libraryID, string itemID, ref StringBuilder sb)
        {
            CoreLibraryRepository repo = new CoreLibraryRepository();
            if (repo.Items.Count(k => k.LibraryGUID == libraryID && k.ItemGUID == itemID) > 0)
            {
                var llist = repo.Items.Where(k => k.LibraryGUID == libraryID && k.ItemGUID == itemID).ToList<CoreLibarayItem>();
                foreach (CoreLibarayItem ret2 in llist)
                {
                    if (ret2.Files != null)
                    {
                        foreach (string file in ret2.Files)
                        {
                            sb.Append("\t\tUninstalling: " + file).Append(Environment.NewLine);
                            tryDelete(file, ref sb);
                        }
                    }
                    //-------------------------------------------
                    string folder = Paths.CoreLibraryPath;
                    if (ret2.SubFolder != null && ret2.SubFolder.Trim() != "")
                    {
                        folder = folder + ret2.SubFolder + "\\";
                        string[] items = Directory.GetFiles(folder);
                        string[] dirs = Directory.GetDirectories(folder);
                        if (items.Length == 0 && dirs.Length == 0)
                        {
                            try
                            {
                                sb.Append("\t\tRemoving folder: " + folder).Append(Environment.NewLine);
                                Directory.Delete(folder, true);
                            }
                            catch (Exception ex)
                            {
                                string s1 = "";
                                FormatException(ex, ref s1);
                                sb.Append("\t\t\tFolder Removal Error: " + s1).Append(Environment.NewLine);
                            }
                        }
                    }
                    //-------------------------------------------
                }
                // The two-argument RemoveLibrary drops only this library/item pair from the
                // catalog.
                repo.RemoveLibrary(libraryID, itemID);
                repo.Save();
                sb.Append("\t\t\tInstalled Catalog Updated").Append(Environment.NewLine);
            }
        }
        /// <summary>
        /// Processes pending removals. The file at Paths.UninstallCoreLibraryPath holds an
        /// XML-serialized List&lt;OnlineCoreLibraryItem&gt;. For each pair of LibraryUniqueID and
        /// ItemUniqueID found in the loaded catalog, the recorded files are deleted and an emptied
        /// subfolder is removed. An entry leaves the catalog only when every file was deleted or
        /// was already gone, so a locked file keeps the entry for a later run. Without the
        /// uninstall file the list stays empty and only an empty message is logged.
        /// </summary>
        public void Uninstall()
        {
            StringBuilder sb = new StringBuilder();
            List<OnlineCoreLibraryItem> betauninstall = new List<OnlineCoreLibraryItem>();
            //==========================================
            // Get the contents of the savefile
            //==========================================
            if (System.IO.File.Exists(Paths.UninstallCoreLibraryPath))
            {
                using (StreamReader l_stream = new StreamReader(Paths.UninstallCoreLibraryPath))
                {
                    // The serializer is built from the list's runtime type, so the file's root
                    // must be a serialized List<OnlineCoreLibraryItem>.
                    var l_serial = new XmlSerializer(betauninstall.GetType());
                    betauninstall = (List<OnlineCoreLibraryItem>)l_serial.Deserialize(l_stream);
                }
            }
            //======================================
            // The repository where we track the files that need to be deleted
            //======================================
            CoreLibraryRepository repoLib = new CoreLibraryRepository();
            // The catalog is loaded here, before the queries below read Items.
            repoLib.Load();

            foreach (var ret in betauninstall)
            {
                if (repoLib.Items.Count(k => k.ItemGUID == ret.ItemUniqueID && k.LibraryGUID == ret.LibraryUniqueID) > 0)
                {
                    var llist = repoLib.Items.Where(k => k.ItemGUID == ret.ItemUniqueID
                            && k.LibraryGUID == ret.LibraryUniqueID).ToList<CoreLibarayItem>();
                    foreach (CoreLibarayItem ret2 in llist)
                    {
                        // Collects the tryDelete results for this entry; a single false blocks the
                        // catalog removal below.
                        bool error = false;
                        foreach (string file in ret2.Files)
                        {
                            bool ret3 = tryDelete(file, ref sb);
                            if (!ret3)
                                error = true;
                        }

                        // The path is built without a trailing separator. tryDeleteFolder removes
                        // it only if it is empty and not the library root.
                        if (ret2.SubFolder != null && ret2.SubFolder.Length > 0)
                        {
                            string fff = Paths.CoreLibraryPath + ret2.SubFolder;
                            tryDeleteFolder(fff);
                        }

                        if (error)
                        {
                            sb.Append("Error removing library: " + ret2.LibraryGUID + " `" + ret2.LibraryName + "`").Append(Environment.NewLine);
                        }
                        else
                        {
                            // llist is a separate list made by ToList, so removing from
                            // repoLib.Items here does not disturb the loop. Saving after each
                            // removal persists every success at once.
                            repoLib.Items.Remove(ret2);
                            repoLib.Save();
                            sb.Append("Removed from library: " + ret2.LibraryGUID + " `" + ret2.LibraryName + "`").Append(Environment.NewLine);
                        }
                    }

                }
            }

            Log(sb.ToString());

        }
        /// <summary>
        /// Deletes a directory only when it exists and holds no files or subdirectories, and
        /// returns true only in that case. Null, the core library root and any path shorter than 10
        /// characters (such as a bare drive root) are refused. Any exception, such as access
        /// denied, is swallowed and yields false.
        /// </summary>
        private bool tryDeleteFolder(string path)
        {
            if (path == null)
                return false;
            if (path == Paths.CoreLibraryPath)
                return false;
            if (path.Length < 10)
                return false;

            try
            {
                if (System.IO.Directory.Exists(path))
                {
                    string[] files = Directory.GetFiles(path);
                    string[] dirs = Directory.GetDirectories(path);
                    if (files != null && dirs != null)
                    {
                        if (files.Length == 0 && dirs.Length == 0)
                        {
                            System.IO.Directory.Delete(path);
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            { }

            return false;
        }
        /// <summary>
        /// Returns true when the file is absent or was deleted, and false when File.Delete throws.
        /// Unlike tryDelete it writes no log text.
        /// </summary>
        private bool tryDeleteFile(string file)
        {
            bool ret = false;
            try
            {
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                }
                return true;
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }


        /// <summary>
        /// Handles each descriptor in Paths.CoreLibraryInstallPath on its own, with its own log
        /// builder and try/catch. A corrupt descriptor or failed extraction is logged as a General
        /// Error and the loop goes on to the next. After a success the descriptor and its zip are
        /// deleted, so the package is not installed again on the next start. After a failure both
        /// stay in place.
        /// </summary>
        public void Install()
        {
            StringBuilder sb = new StringBuilder();


            string[] files = System.IO.Directory.GetFiles(Paths.CoreLibraryInstallPath, "*" + FileEnding);
            foreach (string f in files)
            {
                //------------------------------------------------
                // Log
                //------------------------------------------------
                StringBuilder log = new StringBuilder();

                //------------------------------------------------
                // The temp folder to unzip to.
                //------------------------------------------------
                string tempfolder = Paths.ModulePath + "GarbageTempModule_" + DateTime.Now.ToString("MMddyyyhhmmssfffff_" + Guid.NewGuid().ToString());

                // The temp folder name joins a timestamp and a new GUID, so two packages in one
                // run never extract into the same folder under the module path.
                try
                {
                    InstallCoreLibraryItem icli = null;
                    using (StreamReader l_stream = new StreamReader(f))
                    {
                        log.Append("Reading: " + f).Append(Environment.NewLine);
                        var l_serial = new XmlSerializer(typeof(InstallCoreLibraryItem));
                        // The descriptor must deserialize as InstallCoreLibraryItem; its FileName
                        // names the zip that is extracted below.
                        icli = (InstallCoreLibraryItem)l_serial.Deserialize(l_stream);
                    }


                    if (icli != null)
                    {
                        //----------------------------------------------
                        // Remove the library if already installed!
                        //----------------------------------------------
                        Uninstall(icli.LibraryGUID, ref log);
                        //-----------------------------------------------

                        log.Append("Installing " + icli.LibraryName + " " + icli.LibraryGUID + " version: " + icli.Version).Append(Environment.NewLine);

                        //---------------------------
                        string loadfolder = Paths.CoreLibraryPath;
                        // A non-blank SubFolder gives the library its own folder, for example
                        // "Reports" gives CoreLibraryPath + "Reports\". This is the same rule
                        // Uninstall uses to find the folder again. A blank SubFolder puts the
                        // files in the root.
                        if (icli.SubFolder != null && icli.SubFolder.Trim() != "")
                            loadfolder = loadfolder + icli.SubFolder + "\\";

                        if (!Directory.Exists(loadfolder))
                        {
                            Directory.CreateDirectory(loadfolder);
                            log.Append("\tCreated folder: " + loadfolder).Append(Environment.NewLine);
                        }

                        //------------------------------------------------------------------


                        System.IO.Compression.ZipFile.ExtractToDirectory(icli.FileName, tempfolder);

                        // Receives the destination path of every copied file, including those in
                        // nested folders. It becomes the entry's Files list, which Uninstall later
                        // deletes.
                        var fileListings = new List<string>();
                        // If MoveDirectory rethrows a copy error, control jumps to the catch
                        // below, so no catalog entry is written and neither package file is
                        // deleted.
                        MoveDirectory(tempfolder, loadfolder, ref fileListings, ref log);

                        //=================================================
                        CoreLibraryRepository corerepo = new CoreLibraryRepository();

                        //-------------------------------------------------
                        // If an id is already in the repo Remove it.
                        //-------------------------------------------------
                        corerepo.RemoveLibrary(icli.LibraryGUID);

                        //=================================================
                        // Add Repo Entry.
                        //=================================================
                        CoreLibarayItem libraryItem = new CoreLibarayItem
                        {
                            InstallDate = DateTime.Now,
                            ItemGUID = icli.ItemGUID,
                            LibraryGUID = icli.LibraryGUID,
                            LibraryName = icli.LibraryName,
                            SubFolder = icli.SubFolder,
                            Version = icli.Version,
                            Files = fileListings
                        };
                        // RemoveLibrary just above ensures the catalog holds no other entry for
                        // this library id before the new one is added and saved.
                        corerepo.Add(libraryItem);
                        corerepo.Save();

                        //=================================================
                        // Log it
                        //=================================================
                        log.Append("\tAdded new core library: " + libraryItem.LibraryName + "  " + libraryItem.LibraryGUID + "  " + libraryItem.Version).Append(Environment.NewLine);

                        //--------------------------------------------------
                        // Clean up
                        //==================================================
                        tryDelete(f, ref log);
                        // The descriptor is deleted first. If only the zip delete fails, the
                        // descriptor is already gone, so the package is not picked up again.
                        tryDelete(icli.FileName, ref log);
                    }
                }
                catch (Exception et)
                {
                    string s = "";
                    FormatException(et, ref s);
                    log.Append("\tGeneral Error: " + s).Append(Environment.NewLine);
                }

                // Each descriptor's log is written on its own, and Log prepends, so the last
                // package processed appears at the top of the file.
                Log(log.ToString());
            }
        }
        /// <summary>
        /// Recursively copies the tree under directory into dest, overwriting existing files,
        /// adding each destination path to files and logging to sb. The zip metadata files
        /// package.config, [Content_Types].xml and the two ZIP*Properties.xml files are skipped. A
        /// missing source directory returns with no change. Files are copied rather than moved, so
        /// the source tree stays. The first failed copy is logged and rethrown, which stops that
        /// package's install.
        /// </summary>
        private void MoveDirectory(string directory, string dest, ref List<string> files, ref StringBuilder sb)
        {
            //=========================================
            // Ignore Files
            //=========================================
            string ZipDirectoryProperties = "ZIPDirectoryProperties.xml";
            string ZipFileProperties = "ZIPFileProperties.xml";
            string ZipMainProperties = "[Content_Types].xml";
            //-------------------------------------
            if (System.IO.Directory.Exists(directory) == false)
                return;

            if (System.IO.Directory.Exists(dest) == false)
            {
                sb.Append("Creating Directory(" + dest + ")").Append(Environment.NewLine);
                Directory.CreateDirectory(dest);
                sb.Append("Directory Created").Append(Environment.NewLine);
            }
            else
            {
                sb.Append("Directory Exists: ").Append(dest).Append(Environment.NewLine);
            }

            string[] filenames = System.IO.Directory.GetFiles(directory);
            foreach (string fn0 in filenames)
            {
                string filename = System.IO.Path.GetFileName(fn0);

                //==============================
                // Ignore Files
                //==============================
                if ((filename != "package.config") && (filename != ZipDirectoryProperties) && (filename != ZipMainProperties) && (filename != ZipFileProperties))
                {
                    // dest often already ends in a separator (Install's subfolder path and every
                    // recursive sd do), so s2 then holds a doubled one. That exact string is what
                    // gets recorded in files.
                    string s2 = dest + "\\" + filename;
                    // The old file is deleted before the overwriting copy; if that delete fails,
                    // the copy may still fail, and the error is logged and rethrown.
                    tryDelete(s2, ref sb);
                    try
                    {
                        System.IO.File.Copy(fn0, s2, true);
                        files.Add(s2);
                        sb.Append("\t\tInstalled File: " + fn0 + " into " + s2).Append(Environment.NewLine);
                        FileIOSecurity.AdjustReadWriteFile(s2);
                    }
                    catch (Exception e)
                    {
                        string s1 = "";
                        FormatException(e, ref s1);
                        sb.Append("\t\tFile install Error: " + fn0 + " into " + s2 + " --->").Append(Environment.NewLine);
                        sb.Append("---------------------- ERROR ----------------------").Append(Environment.NewLine);
                        sb.Append(s1).Append(Environment.NewLine);
                        sb.Append("---------------------------------------------------").Append(Environment.NewLine);
                        // A bare throw keeps the original stack trace and hands the error to
                        // Install's per-package catch.
                        throw;
                    }
                }
            }

            string[] dnames = System.IO.Directory.GetDirectories(directory);
            foreach (string fn in dnames)
            {
                string fnn = fn.Replace(@"\\", "\\");
                if (fnn.EndsWith("\\"))
                    fnn = fn.Substring(fn.Length - 1);


                // The last separator marks where the subfolder's own name starts, and fd keeps
                // that separator. For a source ending in \tmp\lib and a dest D, sd becomes D + "\"
                // + "\lib" + "\".
                int l = fnn.LastIndexOf("\\");
                string fd = fnn.Substring(l);
                string sd = dest + "\\" + fd + "\\";

                // This line goes straight to the log file through Log rather than into sb, so it
                // is written before the package's own block and ends up below it.
                Log("\t\tMoving Sub Folder: " + fn + " into " + sd);
                MoveDirectory(fn, sd, ref files, ref sb);
            }
        }
        /// <summary>
        /// Appends the message of e and of each inner exception to s, one per line; a null s starts
        /// empty. An outer "Copy failed" wrapping "Access denied" gives "Copy failed\nAccess
        /// denied\n".
        /// </summary>
        private void FormatException(Exception e, ref string s)
        {
            if (s == null)
                s = "";

            s = s + e.Message + "\n";
            if (e.InnerException != null)
                FormatException(e.InnerException, ref s);
        }

        /// <summary>
        /// Deletes file if it exists and records the outcome in sb. It returns true when the file
        /// was deleted or was never there, and false when File.Delete threw, in which case the
        /// message chain is logged.
        /// </summary>
        private bool tryDelete(string file, ref StringBuilder sb)
        {
            bool ret = false;
            if (System.IO.File.Exists(file))
            {
                try
                {
                    System.IO.File.Delete(file);
                    sb.Append("\tDeleted: " + file).Append(Environment.NewLine);
                    ret = true;
                }
                catch (Exception ex)
                {
                    string s = "";
                    FormatException(ex, ref s);
                    sb.Append("\tErroring deleting: " + file + ": " + s).Append(Environment.NewLine);
                }
            }
            else
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Prepends s to the log file so the newest text is on top. The old lines are read, the
        /// file is deleted, then s is written followed by old lines. Any failure is swallowed, so
        /// logging cannot break an install or uninstall.
        /// </summary>
        private void Log(string s)
        {
            try
            {
                // Known install-folder prefixes are replaced with "..\" to shorten log lines. Both
                // patterns contain a doubled separator, so they only match paths written that way.
                s = s.Replace("C:\\ProgramData\\PriraVik Client\\\\Modules\\", "..\\");
                s = s.Replace("C:\\ProgramData\\PriraVik Client\\CoreLibrary\\\\", "..\\");

                string logfile = Paths.LoggingPath + CoreLogFile;

                string[] x = new string[] { };
                if (System.IO.File.Exists(logfile))
                {
                    x = System.IO.File.ReadAllLines(logfile);
                }

                StringBuilder sb = new StringBuilder();
                tryDelete(logfile, ref sb);
                // Append mode here writes to a new file, because the old one was just deleted.
                using (StreamWriter w = new StreamWriter(logfile, true))
                {
                    w.WriteLine(s);
                    int x1 = 0;
                    foreach (string s1 in x)
                    {
                        x1++;
                        // x1 is incremented before this test, so at most 299 old lines are kept. A
                        // multi-line entry counts each of its lines toward that limit on later
                        // calls.
                        if (x1 < 300)
                            w.WriteLine(s1);
                    }
                }
                FileIOSecurity.AdjustReadWriteFile(logfile);
            }
            catch (Exception)
            {

            }
        }

    }
}
