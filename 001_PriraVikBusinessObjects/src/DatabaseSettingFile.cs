using System;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A settings file stored in the database: an object serialized as XML, found by its setting
    /// type, sub type, name and owner.
    /// </summary>
    [Serializable]
    public class DatabaseSettingFile
    {
        public int? DatabaseID { get; set; }

        public int? UserID { get; set; }

        public int? GroupID { get; set; }

        public string Name { get; set; }

        public string SettingType { get; set; }

        public string SettingSubType { get; set; }

        public string XML { get; set; }

        public DateTime CreateDate { get; set; }

        public DatabaseSettingFile()
        {
            Name = "";
            SettingType = "";
            SettingSubType = "";
            XML = "";
            CreateDate = DateTime.Now;
        }
    }

    /// <summary>
    /// A settings file that belongs to a data source (ProviderSource) when DataSourceID is set.
    /// </summary>
    [Serializable]
    public class DatabaseDataSourceSettingFile : DatabaseSettingFile
    {
        public int? DataSourceID { get; set; }
    }

    /// <summary>
    /// Finds the one settings file kept for a type: its file name and sub type, for a user, a
    /// group or (with neither) for everyone.
    /// </summary>
    public class SingletonDatabaseFile
    {
        public string FileName { get; set; }

        public string SettingSubType { get; set; }

        public int? UserID { get; set; }

        public int? GroupID { get; set; }

        public SingletonDatabaseFile()
        {
            FileName = "";
            SettingSubType = "";
        }
    }

    /// <summary>
    /// The one settings file kept for a type, with the object to save in it as XML.
    /// </summary>
    public class SingletonDatabaseSettingFile : SingletonDatabaseFile
    {
        public string SettingType { get; set; }

        public object ObjectToSerialize { get; set; }

        public SingletonDatabaseSettingFile()
        {
            SettingType = "";
        }
    }
}
