using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Modules
{
    /// <summary>
    /// A package group installed in the module catalog: the module, the packages installed for
    /// it, the repository it came from, and whether it updates itself.
    /// </summary>
    [Serializable]
    public class InstalledModule
    {
        public InstalledModule()
        {
            PackageIDs = new List<string>();
            Version = new ModuleVersion();
            Enabled = true;
        }

        public string ID { get; set; }
        public string ModuleID { get; set; }
        public string ModuleName { get; set; }
        public string RepositoryID { get; set; }
        public List<string> PackageIDs { get; set; }
        public ModuleVersion Version { get; set; }
        public DateTime? PublishDate { get; set; }
        public DateTime InstallDate { get; set; }
        public bool AutoUpdate { get; set; }
        public bool Enabled { get; set; }
        public int InstalledCount { get; set; }
    }

    /// <summary>
    /// A package installed in the module catalog: its file, folder, version and the package
    /// group it belongs to.
    /// </summary>
    [Serializable]
    public class InstalledPackage
    {
        public InstalledPackage()
        {
            Version = new ModuleVersion();
        }

        public string ID { get; set; }
        public string PackageID { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public string Folder { get; set; }
        public string RepositoryID { get; set; }
        public string InstallationPackageGroupID { get; set; }
        public bool SettingsModule { get; set; }
        public ModuleVersion Version { get; set; }
        public DateTime? PublishDate { get; set; }
        public DateTime InstallDate { get; set; }
        /// <summary>
        /// Published for a repository package; Integration or Development for one that 064's
        /// module manager registered from a build folder.
        /// </summary>
        public InstalledModuleType PackageType { get; set; }
    }
}
