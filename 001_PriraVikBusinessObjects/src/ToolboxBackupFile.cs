/*
 * Serializable entry for a backup file with its path, name and creation time; CreateDate starts at
 * DateTime.MinValue.
 */
using System;
using to=PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    [Serializable]
    public class ToolboxBackupFile
    {
        public string FilePath { get; set; }

        public string Name { get; set; }

        public DateTime CreateDate { get; set; }

        public ToolboxBackupFile()
        {
            FilePath = "";
            Name = "";
            CreateDate = new DateTime(1,1,1);
        }
    }
}
