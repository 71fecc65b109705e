using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.Help
{
    /// <summary>
    /// The installed help files, kept as XML at Paths.HelpCatalogPath.
    /// </summary>
    public class HelpFileCatalog
    {
        public List<HelpFile> Catalog { get; set; }

        public HelpFileCatalog()
        {
            Catalog = new List<HelpFile>();
        }

        /// <summary>
        /// Reads the catalog; a missing file gives an empty catalog.
        /// </summary>
        public void Load()
        {
            Catalog = new List<HelpFile>();
            if (File.Exists(Paths.HelpCatalogPath))
                using (var reader = new StreamReader(Paths.HelpCatalogPath))
                    Catalog = (List<HelpFile>)new XmlSerializer(typeof(List<HelpFile>)).Deserialize(reader);
        }

        public void Save()
        {
            using (var writer = new StreamWriter(Paths.HelpCatalogPath))
                new XmlSerializer(typeof(List<HelpFile>)).Serialize(writer, Catalog);
            FileIOSecurity.AdjustReadWriteFile(Paths.HelpCatalogPath);
        }

        /// <summary>
        /// Adds the file to the saved catalog, replacing an entry with the same ID.
        /// </summary>
        public void Add(HelpFile file)
        {
            Load();
            Catalog.RemoveAll(k => k.ModuleHelpFileID == file.ModuleHelpFileID);
            Catalog.Add(file);
            Save();
        }

        /// <summary>
        /// Opens the module's help file with its program; false when it is not catalogued or not on disk.
        /// </summary>
        public bool Open(string moduleHelpFileID)
        {
            Load();
            var file = Catalog.FirstOrDefault(k => k.ModuleHelpFileID == moduleHelpFileID);
            if (file == null || !File.Exists(file.FolderName + file.FileName))
                return false;
            Process.Start(file.FolderName + file.FileName);
            return true;
        }
    }
}
