/*
 * Holds the module catalog (modules, installed package groups and installed packages) and persists
 * it as XML at a file path that defaults to Paths.ModuleCatalogPath. Load reads through TryLoad,
 * which retries deserialization; it then copies the three lists into this instance and marks
 * modules whose file is absent. Save retries SaveCatalog, which copies the current file to a
 * timestamped backup, deletes the original and serializes this instance. On failure SaveCatalog
 * copies the backup back and rethrows. The public fields are what XmlSerializer writes; the
 * private path is not stored in the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Threading;


namespace PriraVik.Client.Infrastructure.Modules
{
    [Serializable]
    public class ModuleCatalog
    {
        public List<Module> Modules;

        public List<InstalledModule> InstalledPackageGroups;
        public List<InstalledPackage> InstalledPackages;

        private string _catalogPath = "";

        /// <summary>
        /// Used by XmlSerializer and by callers passing no argument; overload resolution picks this
        /// over the optional-parameter constructor, and both end at the same default path.
        /// </summary>
        public ModuleCatalog()
        {
            Modules = new List<Module>();
            InstalledPackageGroups = new List<InstalledModule>();
            InstalledPackages = new List<InstalledPackage>();
            _catalogPath = Paths.ModuleCatalogPath;
        }

        public ModuleCatalog(string catalogPath = "")
        {
            Modules = new List<Module>();
            InstalledPackageGroups = new List<InstalledModule>();
            InstalledPackages = new List<InstalledPackage>();
            _catalogPath = catalogPath;
            // A null or empty path falls back to the default, so passing "" behaves like the
            // parameterless constructor.
            if (_catalogPath == null || _catalogPath == "")
                _catalogPath = Paths.ModuleCatalogPath;
        }

        private ModuleCatalog TryLoad()
        {
            ModuleCatalog c = null;
            string exMessage = "Error loading module catalog after 5 attempts.  Please attempt loading the catalog at a later point.";
            
            // Returns null only when the file is absent; Load checks for the file itself, so null
            // there means the file disappeared between the two checks.
            if(!File.Exists(_catalogPath))
                return null;

            int n = 0;
            string s = "";

            // Makes up to five attempts and waits 300*n ms after failure n, so five failures wait
            // 300+600+900+1200+1500 = 4500 ms before the exception carrying the last error
            // message.
            while(n < 5)
            {
                n = n + 1;
                try
                {
                    XmlSerializer x = new XmlSerializer(this.GetType());
                    using(StreamReader r = new StreamReader(_catalogPath))
                    {
                        // The deserialized catalog is a separate instance with the default path;
                        // Load uses only its lists.
                        c = (ModuleCatalog)x.Deserialize(r);
                    }
                    return c;
                }
                catch(Exception ex)
                {
                    //file in use? Try next time couple of times
                    Thread.Sleep(300 * n);
                    s = ex.Message;
                }
            }
            throw new Exception(exMessage + " " + s);
        }

        /// <summary>
        /// Replaces all three lists with the loaded ones; does nothing if the file is absent.
        /// Missing is set here from whether each module's file exists.
        /// </summary>
        public void Load()
        {
            if(File.Exists(_catalogPath))
            {
                var cat = TryLoad();
                if(cat == null)
                {
                    throw new Exception("NULL module catalog.  Catalog may not exist.");
                }
                // The lists are replaced, not merged, so anything added to this instance before
                // Load is discarded.
                InstalledPackageGroups = cat.InstalledPackageGroups;
                InstalledPackages = cat.InstalledPackages;
                Modules = cat.Modules;
                //verify the file exists
                foreach (Module m in Modules)
                {
                    // Folder and FileName are joined with a backslash, so Folder C:\m with
                    // FileName a.dll is checked as C:\m\a.dll.
                    m.Missing = !File.Exists(m.Folder + "\\" + m.FileName);
                }
            }
        }

        private void CleanUpCatalogs()
        {
            try
            {
                string newPath = Paths.ModuleCatalogBackupPath;
                foreach (string r in Directory.GetFiles(Paths.ModuleCatalogFileName))
                {
                    if (r.Contains(Paths.ModuleCatalogFileName))
                    {
                    }
                }
            }
            catch (Exception)
            {
                //try not to fail, can lead to boot loop
            }
        }

        /// <summary>
        /// Each failure of SaveCatalog waits 300*n ms before the next try, for up to five tries;
        /// success pauses 100 ms and returns true. After five failures the last message is thrown,
        /// so false is returned only when that message was empty.
        /// </summary>
        public bool Save()
        {
            int n = 0;
            string s = "";
            while (n < 5)
            {
                n = n + 1;
                try
                {
                    SaveCatalog();
                    s = "";
                    System.Threading.Thread.Sleep(100);
                    return true;
                }
                catch(Exception ex)
                {
                    //file in use? Try next time couple of times
                    s = ex.Message;
                    Thread.Sleep(300 * n);
                    
                }
            }
            if (s.Length > 0) throw new Exception("Error saving moduel catalog: " + s);
            return false;
        }

        private bool SaveCatalog()
        {
            string backupFileName = "";
            try
            {
                //always backup before really really important
                backupFileName = BackupModuleCatalog();

                // The current file is removed before writing, with retries while it is in use; if
                // it cannot be removed, the exception reaches the catch below, which restores from
                // the backup.
                TryDeleteFile(_catalogPath);

                XmlSerializer x = new XmlSerializer(this.GetType());
                using (StreamWriter w = new StreamWriter(_catalogPath))
                {
                    x.Serialize(w, this);
                }
                FileIOSecurity.AdjustReadWriteFile(_catalogPath);
            }
            catch (Exception ex)
            {
                //gets caught up the chain, but want to restore the features if there was
                //an error
                string exMessage = "Error saving Toolbox application features after installing features. " + Environment.NewLine + "Error: " + ex.Message;

                // BackupModuleCatalog returns an empty string when there was no file or the copy
                // failed; File.Exists("") is false, so in that case no restore is attempted.
                if (File.Exists(backupFileName))
                {
                    try
                    {
                        // RestoreCatalog also deletes the backup, so a retry from Save starts with
                        // a fresh backup of the restored file.
                        RestoreCatalog(backupFileName);
                        exMessage = exMessage + Environment.NewLine + "Application features/module catalog has been restored.  Please restart the application and try again.";
                    }
                    catch (Exception bex)
                    {
                        exMessage += bex.Message;
                    }
                }
                else
                {
                    exMessage = exMessage + Environment.NewLine + "Unable to restore backup features catalog.  You may need to restore your settings manually.";
                }

                // The original exception is kept as the inner exception, and throwing it makes
                // Save count this as a failed try.
                throw new Exception(exMessage, ex);
            }
            //worked so remove the backup
            TryDeleteFile(backupFileName);
            return true;
        }

        /// <summary>
        /// Replaces the catalog with the backup copy: delete the current file, pause 200 ms, copy,
        /// pause again, then delete the backup. A missing backup and any error are rethrown wrapped
        /// in a restore message.
        /// </summary>
        private void RestoreCatalog(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    TryDeleteFile(_catalogPath);
                    System.Threading.Thread.Sleep(200);
                    File.Copy(fileName, _catalogPath);
                    System.Threading.Thread.Sleep(200);
                    //and remove the last backup
                    File.Delete(fileName);    
                }
                else
                {
                    throw new Exception("Module catalog to restore `" + fileName + "` does not exist.  Please verify that the correct catalog is being restored.");
                }
            }
            catch (Exception ex)
            {
                string exMessage = "Error restoring module catalog after installation failure.  Error: " + ex.Message;
                Exception tbEx = new Exception(exMessage, ex);
                throw tbEx;
            }
        }

        /// <summary>
        /// Makes up to five delete attempts, pausing 500 ms after each one that throws, and throws
        /// if the file still exists afterwards; a file that does not exist returns at once.
        /// </summary>
        private void TryDeleteFile(string file, int n = 5)
        {
            int cnt = 0;
            if (File.Exists(file))
            {
                while (cnt < 5  && File.Exists(file))
                {
                    cnt++;
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception)
                    {
                        //file in use.. wait and try again
                        System.Threading.Thread.Sleep(500);
                    }
                }
            }
            if (File.Exists(file))
            {
                throw new Exception("Unable to delete file after " + n.ToString() + " times.  Please verify that you have permission to remove the file and that the file is not in use by another process." + Environment.NewLine + "File: " + file + "not removed.");
            }
        }

        /// <summary>
        /// Makes a copy of the toolbox.exe.features module catalog
        /// first
        /// </summary>
        /// <returns>Returns a filename/path to the catalog copy</returns>
        private string BackupModuleCatalog()
        {
            //always backup before saving
            try
            {
                if (File.Exists(_catalogPath))
                {
                    // The name is a timestamp down to fractions of a second, then _save_backup_
                    // and the catalog file name, so backups sort by time. It is joined to
                    // ModuleCatalogBackupPath by plain concatenation, so that path has to end with
                    // a separator.
                    string fileName = DateTime.Now.ToString("yyyyMMdd_HHmmssfffff") + "_save_backup_" + Paths.ModuleCatalogFileName;
                    fileName = Paths.ModuleCatalogBackupPath + fileName;
                    File.Copy(_catalogPath, fileName);
                    return fileName;
                }
            }
            catch (Exception)
            {
                //bad things
            }
            // Any copy error is swallowed and reported as an empty name, which SaveCatalog treats
            // as no backup.
            return "";
        }

       

        private bool trySave()
        {
            //always backup before saving
            string copyFileName = "";
            try
            {
                if (File.Exists(_catalogPath))
                {
                    copyFileName = BackupModuleCatalog();
                    File.Delete(_catalogPath);
                }

                XmlSerializer x = new XmlSerializer(this.GetType());
                using (StreamWriter w = new StreamWriter(_catalogPath))
                {
                    x.Serialize(w, this);
                }
                FileIOSecurity.AdjustReadWriteFile(_catalogPath);
            }
            catch (Exception ex)
            {
                string s = ex.Message.ToString();
                return false;
            }
            return true;     
        } 
    } //end class
}
