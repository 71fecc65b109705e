using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;

namespace PriraVik.BusinessObjects
{
    public class ToolboxBackups
    {
        private string _folder;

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

        public ToolboxBackups(string path)
        {
            path = path.Trim();
            if (!path.EndsWith(@"\")) path += @"\";
            _folder = path;
        }

        public List<ToolboxBackupFile> Backups()
        {
            List<ToolboxBackupFile> backups = new List<ToolboxBackupFile>();
            if (System.IO.File.Exists(FilePath))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(FilePath))
                {
                    System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(backups.GetType());
                    backups = (List<ToolboxBackupFile>)xs.Deserialize(reader);
                }
            }
            foreach (ToolboxBackupFile f in backups.ToArray())
                if (!File.Exists(f.FilePath)) backups.Remove(f);

            List<ToolboxBackupFile> ret = backups.OrderBy(k => k.CreateDate).ToList();

            return ret;
        }

        public List<ToolboxBackupFile> Add(ToolboxBackupFile b)
        {
            List<ToolboxBackupFile> backups = Backups();
            backups.Add(b);
            save(backups);

            return backups;
        }

        private void save(List<ToolboxBackupFile> l)
        {
            if (System.IO.File.Exists(FilePath))
            {
                System.IO.File.Delete(FilePath);
            }
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(FilePath))
            {
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(l.GetType());
                xs.Serialize(writer, l);
            }
        }

        public List<ToolboxBackupFile> DeleteBackup(ToolboxBackupFile b)
        {
            List<ToolboxBackupFile> backups = Backups();
            if (backups.Count(k => k.FilePath == b.FilePath) > 0)
            {
                backups.RemoveAll(k => k.FilePath == b.FilePath);
                save(backups);
            }

            try
            {
                if (File.Exists(b.FilePath))
                {
                    File.Delete(b.FilePath);
                }
            }
            catch (Exception ex)
            { }
            return backups;
        }
    }
}
