// The catalog of the agreements installed on this machine, which the
// module installer (064) adds to and saves, and the EULA screens (009, 018, 085) load.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    /// <summary>
    /// The installed agreements, kept as EULACatalog.XML in the EULA folder beside their files.
    /// </summary>
    public class EULACatalog
    {
        private const string FileName = "EULACatalog.XML";

        public EULACatalog()
        {
            Eulas = new List<EulaItem>();
        }

        public List<EulaItem> Eulas { get; set; }

        private static string FilePath
        {
            get { return Path.Combine(Paths.EULAPath, FileName); }
        }

        /// <summary>
        /// A missing catalog leaves the list empty.
        /// </summary>
        public void Load()
        {
            Eulas = new List<EulaItem>();
            if (File.Exists(FilePath))
            {
                using (var reader = new StreamReader(FilePath))
                {
                    Eulas = (List<EulaItem>)new XmlSerializer(typeof(List<EulaItem>)).Deserialize(reader) ?? new List<EulaItem>();
                }
            }
        }

        /// <summary>
        /// An agreement installed again replaces the entry with the same unique ID.
        /// </summary>
        public void Add(EulaItem item)
        {
            Eulas.RemoveAll(k => k.UniqueEULAID == item.UniqueEULAID);
            Eulas.Add(item);
        }

        public void Save()
        {
            using (var writer = new StreamWriter(FilePath))
            {
                new XmlSerializer(typeof(List<EulaItem>)).Serialize(writer, Eulas.ToList());
            }
            FileIOSecurity.AdjustReadWriteFile(FilePath);
        }
    }
}
