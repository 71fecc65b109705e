using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    /// <summary>
    /// The core libraries installed beside the shell, kept in CoreLibraryCatalog.XML in the core
    /// library folder. A new repository reads the catalog; Save writes it back.
    /// </summary>
    public class CoreLibraryRepository : ICoreLibraryRepository
    {
        public CoreLibraryRepository()
        {
            Items = new List<CoreLibarayItem>();
            Load();
        }

        public List<CoreLibarayItem> Items { get; private set; }

        public void Load()
        {
            Items = new List<CoreLibarayItem>();
            if (!File.Exists(Paths.CoreLibraryCatalogPath)) return;
            var serializer = new XmlSerializer(typeof(List<CoreLibarayItem>));
            using (var reader = new StreamReader(Paths.CoreLibraryCatalogPath))
            {
                Items = (List<CoreLibarayItem>)serializer.Deserialize(reader);
            }
        }

        public void Save()
        {
            var serializer = new XmlSerializer(typeof(List<CoreLibarayItem>));
            using (var writer = new StreamWriter(Paths.CoreLibraryCatalogPath, false))
            {
                serializer.Serialize(writer, Items);
            }
            FileIOSecurity.AdjustReadWriteFile(Paths.CoreLibraryCatalogPath);
        }

        public void Add(CoreLibarayItem item)
        {
            Items.Add(item);
        }

        /// <summary>
        /// Removes every item of the library.
        /// </summary>
        public void RemoveLibrary(string libraryGUID)
        {
            Items.RemoveAll(k => k.LibraryGUID == libraryGUID);
        }

        /// <summary>
        /// Removes one item of the library.
        /// </summary>
        public void RemoveLibrary(string libraryGUID, string itemGUID)
        {
            Items.RemoveAll(k => k.LibraryGUID == libraryGUID && k.ItemGUID == itemGUID);
        }
    }
}
