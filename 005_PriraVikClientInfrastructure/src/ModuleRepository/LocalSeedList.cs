/*
 * Keeps a list of SeedRepositoryItem records in an XML file under Paths.DatabaseSEEDPath, written
 * and read with XmlSerializer. Add loads the whole list, collapses doubled backslashes in every
 * path and drops any entry with the new item's path. It then appends the new item and saves, so
 * that path appears exactly once afterwards. Save writes the file, pauses, then calls
 * FileIOSecurity.AdjustReadWriteFile on it.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public static class LocalSeedList
    {
       

        public static string FileName { get {
                return Paths.DatabaseSEEDPath + "\\SeedCatalog.XML";
            } }
        public static void Save(List<SeedRepositoryItem> Seeds)
        {
            // A null list is saved as an empty list instead of failing.
            if (Seeds == null)
                Seeds = new List<SeedRepositoryItem>();
            using (StreamWriter Writer = new StreamWriter(FileName))
            {
                XmlSerializer xmlser = new XmlSerializer(Seeds.GetType());
                xmlser.Serialize(Writer, Seeds);
            }
            Thread.Sleep(200);
            FileIOSecurity.AdjustReadWriteFile(FileName);
        }

        public static List<SeedRepositoryItem> Load(string file="")
        {
            List<SeedRepositoryItem> ret = new List<SeedRepositoryItem>();
            // An empty argument means the default catalog file; a file that does not exist yields
            // an empty list rather than an exception.
            if (file == "")
                file = FileName;
            if (File.Exists(file))
            {
                using (StreamReader Reader = new StreamReader(file))
                {
                    XmlSerializer xmlser = new XmlSerializer(ret.GetType());
                    ret = (List<SeedRepositoryItem>)xmlser.Deserialize(Reader);

                }
            }
            return ret;
        }

        public static void Add(SeedRepositoryItem item)
        {
            List<SeedRepositoryItem> Items = Load();
            foreach (var Item in Items)
                Item.Path = Item.Path.Replace("\\\\", "\\");
            item.Path = item.Path.Replace("\\\\", "\\");
            Items.RemoveAll(k => k.Path == item.Path);
            Items.Add(item);
            Save(Items);

        }

    }
}
