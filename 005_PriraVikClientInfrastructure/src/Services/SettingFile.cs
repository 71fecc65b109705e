using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// A saved settings file (an object serialized to XML): in the database (DatabaseID) or on
    /// disk (PhysicalFile, FileName), of an object type and sub type, and whose it is (UserLevel
    /// with UserOrGroupID).
    /// </summary>
    public class SettingFile
    {
        public enum SaveLevel
        {
            user,
            group,
            local,
            global,
            // The names the screens compare saved files with: the store labels each file with one
            // of the four levels above, and these are those levels. A global file is the one
            // applied to every client (the broker's Applied_Global, the shell's Client), and the
            // translation lists search with Application and System as others do with global.
            User = user,
            Group = group,
            Global = global,
            Application = global,
            Applied_Global = global,
            Client = global,
            System = global,
            LocalComputer = local,
            LocalUser = 4,
        }

        public SettingFile()
        {
            Name = "";
            FileName = "";
            FileExtension = "XML";
            GroupingName = "";
            ObjectType = "";
            ObjectSubType = "";
            Owner = "";
        }

        public int? DatabaseID { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; }
        public string GroupingName { get; set; }
        public bool PhysicalFile { get; set; }
        public string ObjectType { get; set; }
        public string ObjectSubType { get; set; }
        public SaveLevel UserLevel { get; set; }
        public int? UserOrGroupID { get; set; }
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public string Owner { get; set; }
        public DateTime? ModifyDate { get; set; }
        public DateTime? CreateDate { get; set; }
    }

    /// <summary>
    /// What the settings file store saves: the object and the extra types its XML needs, its
    /// name, settings type and sub type, and who it belongs to.
    /// </summary>
    public class SaveFileSettings
    {
        public object ItemToSave { get; set; }
        public Type[] ExtraTypes { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string SettingType { get; set; }
        public string SettingSubType { get; set; }
        public SettingFileType FileTypeAccessLevel { get; set; }
        public int? UserOrGroupID { get; set; }
        public int? DatabaseID { get; set; }
    }

    /// <summary>
    /// Which saved settings files to list: of a settings type and sub type, the user's and the
    /// groups', and the global and local ones when asked.
    /// </summary>
    public class GetSavedSettingsFiles
    {
        public GetSavedSettingsFiles()
        {
            Groups = new List<int>();
        }

        public string SettingType { get; set; }
        public string SettingSubType { get; set; }
        public int? UserID { get; set; }
        public List<int> Groups { get; set; }
        public bool SearchGlobal { get; set; }
        public bool SearchLocal { get; set; }
    }
}
