using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// What a backup or restore provider is asked to do: the folder to write to or read from, the
    /// job whose status dialog shows the progress, the user or group whose data is meant, the
    /// level, and whether a restore appends or overwrites.
    /// </summary>
    public class BackupRestoreInformation
    {
        public BackupRestoreInformation()
        {
            FolderPath = "";
            JobID = "";
        }

        public string FolderPath { get; set; }
        public string JobID { get; set; }
        public int? SecurityID { get; set; }
        public RestoreLevel Level { get; set; }
        public RestoreAppendOverwriteType RestoreType { get; set; }

        public BackupRestoreInformation Clone()
        {
            return (BackupRestoreInformation)MemberwiseClone();
        }
    }

    /// <summary>
    /// Outcome of a backup or restore: Error with its Message, and whether the program must
    /// restart to take the restored data.
    /// </summary>
    public class BackupRestoreStatus
    {
        public BackupRestoreStatus()
        {
            Message = "";
        }

        public bool Error { get; set; }
        public string Message { get; set; }
        public bool RestartRequired { get; set; }
    }
}

namespace PriraVik.Client.Infrastructure
{
    using System.Collections.Generic;
    using PriraVik.Client.Infrastructure.Services;

    /// <summary>
    /// A kind of saved settings file a module adds to the backup: where it lies (BasePath,
    /// FileName, Extension), its settings type and sub type, and the provider that backs it up.
    /// </summary>
    public class BackupFields
    {
        public BackupFields()
        {
            ProviderEnabled = true;
        }

        public BackupFields(string name, string fileName, string extension, string basePath) : this()
        {
            Name = name;
            FileName = fileName;
            Extension = extension;
            BasePath = basePath;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public string BasePath { get; set; }
        public string FileName { get; set; }
        public string Extension { get; set; }
        public string SettingType { get; set; }
        public string SettingSubType { get; set; }
        public Type ItemBackupRestoreProvider { get; set; }
        public bool ProviderEnabled { get; set; }

        public BackupFields CloneObject()
        {
            return (BackupFields)MemberwiseClone();
        }
    }

    /// <summary>
    /// A module that takes part in backup and restore, with the files it adds.
    /// </summary>
    public class BackupRestoreItem
    {
        public BackupRestoreItem()
        {
            ModuleName = "";
            Fields = new List<BackupFields>();
        }

        public string ModuleName { get; set; }
        public List<BackupFields> Fields { get; set; }

        /// <summary>
        /// A copy with copies of its fields, so a caller's changes leave this item as it is.
        /// </summary>
        public BackupRestoreItem CloneObject()
        {
            return new BackupRestoreItem { ModuleName = ModuleName, Fields = Fields == null ? null : Fields.ConvertAll(f => f.CloneObject()) };
        }
    }
}
