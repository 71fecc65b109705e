/*
 * Keeps a list of help-file entries stored as XML at a fixed catalog path. Add and Delete each
 * reload that file, change the in-memory list by ModuleHelpFileID and then write the whole list
 * back, so entries saved elsewhere since the last call are kept. Open also reloads first, then
 * starts the file named by the matching entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Help;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public class HelpFileCatalog
    {
        /// <summary>
        /// Can become null only through the Catalog setter; Save puts an empty list in its place
        /// before writing.
        /// </summary>
        private List<HelpFile> _Catalog;
        public List<HelpFile> Catalog
        {
            get { return _Catalog; }
            set { _Catalog = value; }
        }

        public HelpFileCatalog()
        {
            Catalog = new List<HelpFile>();
        }

        /// <summary>
        /// Rewrites the whole catalog file from the current list; any I/O or serialization error is
        /// rethrown wrapped, with the inner message appended.
        /// </summary>
        public void Save()
        {
            try
            {
                string saveFile = PriraVik.Client.Infrastructure.Paths.HelpCatalogPath;
                if (File.Exists(saveFile))
                {
                    File.Delete(saveFile);
                }

                if (_Catalog == null)
                {
                    Catalog = new List<HelpFile>();
                }

                using (StreamWriter writer = new StreamWriter(saveFile))
                {
                    XmlSerializer serializer = new XmlSerializer(Catalog.GetType());
                    serializer.Serialize(writer, Catalog);
                }
                // Runs after the writer is disposed, so the file is closed when its permissions
                // are changed.
                FileIOSecurity.AdjustReadWriteFile(saveFile);
            }
            catch (Exception ex)
            {
                throw new Exception("Error saving help catalog.\n" + ex.Message, ex);
            }

        }

        public void Load()
        {
            // The list is reset first, so a missing file gives an empty catalog instead of keeping
            // earlier entries; a file that exists but can't be read throws.
            Catalog = new List<HelpFile>();
            string loadFile = PriraVik.Client.Infrastructure.Paths.HelpCatalogPath;
            if (File.Exists(loadFile))
            {
                try
                {
                    using (StreamReader reader = new StreamReader(loadFile))
                    {
                        // With DTDs prohibited and no resolver, a catalog file that contains a DTD
                        // fails to deserialize and surfaces as the wrapped error below.
                        XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                        using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                        {
                            XmlSerializer serializer = new XmlSerializer(Catalog.GetType());
                            Catalog = (List<HelpFile>)serializer.Deserialize(xmlReader);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Error opening help catalog.\n" + ex.Message, ex);
                }
            }
        }

        public void Delete(HelpFile file)
        {
            Load();
            // Removes every entry with this ID, not just the first.
            Catalog.RemoveAll(k => k.ModuleHelpFileID == file.ModuleHelpFileID);
            
            // Doubled backslashes are collapsed on both sides before an exact string comparison,
            // so the folder is not deleted when it is the shared help root.
            if (file.FolderName.Replace("\\\\", "\\") != PriraVik.Client.Infrastructure.Paths.HelpPath.Replace("\\\\", "\\")) 
                if (Directory.Exists(file.FolderName))
                {
                    // A folder that can't be removed is ignored and the catalog is still saved
                    // without the entry.
                    try { Directory.Delete(file.FolderName, true); }
                    catch (Exception) { }
                }

            Save();

        }

        public void Add(HelpFile file)
        {
            Load();
            // Removing by ID first makes Add replace: adding ID "A" twice leaves one "A" entry,
            // the later one, at the end of the list.
            Catalog.RemoveAll(k => k.ModuleHelpFileID == file.ModuleHelpFileID);
            Catalog.Add(file);
            Save();
        }

        public bool Open (string moduleID)
        {
            Load();
            if (Catalog.Count(k => k.ModuleHelpFileID == moduleID) > 0)
            {
                HelpFile file = Catalog.First(k => k.ModuleHelpFileID == moduleID);
                // Plain concatenation, so FolderName must end with a separator, e.g. "C:\Help\" +
                // "m.chm".
                string helpFile = file.FolderName + file.FileName;
                if (File.Exists(helpFile))
                {
                    Process.Start(helpFile);
                    return true;
                }
                // False here means an entry exists but its file is absent; the return below means
                // no entry has that ID.
                return false;
            }
            return false;

        }


    }
}
