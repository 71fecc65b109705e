/*
 * Serializable record of one stored setting file: id, insert time, name, type and subtype, the
 * setting body as XML text, and an optional owning user or group.
 */
using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    [Serializable()]
    public class DatabaseSettingFileBackup
    {


        public int ID { get; set; }


        public DateTime InsertDate { get; set; }


        public string Name { get; set; }


        public string SettingType { get; set; }


        public string SubType { get; set; }


        public string XML { get; set; }


        public int? UserID { get; set; }


        public int? GroupID { get; set; }

        /// <summary>
        /// Owner ids start null, the same as the int? default.
        /// </summary>
        public DatabaseSettingFileBackup()
        {
            UserID = null;
            GroupID = null;
        }

    }

}
