using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Modules;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// This class is used to report what files were found in a compressed file when verifying a module.
    /// The following information is stored:
    ///  1. List of the files found
    ///  2. The module name, ID, AutoUpdate boolean, PublishDate, Version Number and RepositoryID
    ///     are only populated if the compression file is a valid application module.
    /// </summary>
    [Serializable]
    public class InstallCompressedFiles
    {
        public List<string> Files;
        public string ModuleName;
        public string ModuleID;
        public DateTime? PublishDate;
        public Boolean AutoUpdate;
        public ModuleVersion Version;
        public string RepositoryID;
        public InstallCompressedFiles()
        {
            // Defaults stand until a valid application module is recognised; each new instance
            // gets its own random ModuleID.
            Files = new List<string>();
            ModuleName = "Unknown Module";
            // A fresh GUID per instance, so two unrecognised files never share an ID.
            ModuleID = Guid.NewGuid().ToString();
            PublishDate = null;
            // Defaults to true; only a recognised module with its own setting should change it.
            AutoUpdate = true;
            RepositoryID = "";
            Version=new ModuleVersion();
        }
    }
}
