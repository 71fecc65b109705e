/*
 * Keeps an XML index of toolbox backup files in one folder. Backups reads the index, drops entries
 * whose files no longer exist and sorts the rest by CreateDate. Add and DeleteBackup start from
 * that list, change it and write it back through save. A plain read never rewrites the index, so
 * the file can still hold entries whose backup files are gone.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

namespace PriraVik.BusinessObjects
{
    public class ToolboxBackups
    {
       private string _folder = "";

        #region [ Properties ]

        private string fileName
        {
            get
            {
                return "ToolboxBackupFiles.XML";
            }
        }

       public string FilePath
       {
           get
           {
               return _folder + fileName;
           }
       }

        #endregion

        #region [ Interface ]
       
        /// <summary>
        /// A null path throws on Trim. The trailing backslash lets FilePath join folder and file
        /// name directly, so ' C:\Data ' becomes 'C:\Data\ToolboxBackupFiles.XML'.
        /// </summary>
        public ToolboxBackups(string path)
        {
            path = path.Trim();
            if (!path.EndsWith("\\")) path += "\\";
            _folder = path;
        }
        public List<ToolboxBackupFile> Backups()
        {
            List<ToolboxBackupFile> Items = new List<ToolboxBackupFile>();

            if (File.Exists(FilePath))
            {
                using (StreamReader reader = new StreamReader(FilePath))
                {
                    XmlSerializer s = new XmlSerializer(Items.GetType());
                    Items = (List<ToolboxBackupFile>)s.Deserialize(reader);
                }
            }

            // Loops over an array copy because removing from the list being enumerated would
            // throw.
            foreach (ToolboxBackupFile file in Items.ToArray())
                if (!File.Exists(file.FilePath))
                    Items.Remove(file);

            List<ToolboxBackupFile> sortedItems = Items.OrderBy(k => k.CreateDate).ToList();
            return sortedItems;
        }
        /// <summary>
        /// The new item is appended after sorting, so the returned list is not in date order.
        /// </summary>
        public List<ToolboxBackupFile> Add(ToolboxBackupFile b)
        {
            List<ToolboxBackupFile> Items = Backups();
            Items.Add(b);
            save(Items);
            return Items;
        }

        private void save(List<ToolboxBackupFile> l)
        {
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }

            using (StreamWriter writer = new StreamWriter(FilePath))
            {
                XmlSerializer s = new XmlSerializer(l.GetType());
                s.Serialize(writer, l);
            }
        }

        /// <summary>
        /// Entries match on FilePath, and save runs only if one matched. The disk delete below
        /// ignores any failure.
        /// </summary>
        public List<ToolboxBackupFile> DeleteBackup(ToolboxBackupFile b)
        {
            List<ToolboxBackupFile> Items = Backups();
            if (Items.Count(k => k.FilePath == b.FilePath) > 0)
            {
                Items.RemoveAll(k => k.FilePath == b.FilePath);
                save(Items);
            }
            try
            {
                if (File.Exists(b.FilePath))
                {
                    File.Delete(b.FilePath);
                }
            }
            catch (Exception) { }

            return Items;
            
        }



        #endregion
        
    }
}
