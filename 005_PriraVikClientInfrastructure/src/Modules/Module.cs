/*
 * Serializable record for one entry of the module catalog: where its file lives, how Prism should
 * initialize it, its package identifiers, its version and its publish date.
 */
using System;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.DataProviders;
using Microsoft.Practices.Prism.Modularity;
using Unity;

namespace PriraVik.Client.Infrastructure.Modules
{
    [Serializable]
    public class Module
    {
        public Module()
        {
            this.Enabled = true;
            this.AssemblyName = "";
            this.InitMode = InitializationMode.WhenAvailable;
            this.ModuleName = "";
            this.Dependency = "";
            this.Missing = false;
            this.Folder = "";
            this.FileName = "";
            RequiredShellVersion = 0;
            this.PackageInstallationGroupID = "";
            this.PackageGroupID = "";
            this.PackageID = "";
            // The empty assignment above is overwritten, so every new Module gets a fresh GUID as
            // its PackageID; XmlSerializer runs this constructor first, so a stored PackageID
            // replaces it on load.
            this.PackageID = System.Guid.NewGuid().ToString();
            this.ModuleVersion = new ModuleVersion();
            this.PublishDate = null;
            SettingsModule = false;
            this.InstalledCount = 0;
            this.RepositoryID = "";
        }

        public string RepositoryID { get; set; }

        /// <summary>
        /// ModuleCatalog.Load overwrites this from whether the file at Folder plus FileName exists.
        /// </summary>
        public bool Missing { get; set; }

        public string AssemblyName { get; set; }

        public string Folder { get; set; }

        public bool Enabled { get; set; }

        public string FileName { get; set; }

        public InitializationMode InitMode { get; set; }

        public string ModuleName { get; set; }

        public string Dependency { get; set; }

        public bool SettingsModule { get; set; }

        public int InstalledCount { get; set; }

        /// <summary>
        /// String view over ModuleVersion: reading formats ModuleVersion, and assigning a non-null
        /// string replaces it with a newly parsed ModuleVersion; assigning null leaves the current
        /// version in place.
        /// </summary>
        [Obsolete]
        public string Version
        {
            get
            {
                return ModuleVersion.ToString();
            }
            set
            {
                if (value != null)
                    this.ModuleVersion = new ModuleVersion(value);
            }
        }

        public int RequiredShellVersion { get; set; }

        public string PackageInstallationGroupID { get; set; }

        public string PackageGroupID { get; set; }

        public string PackageID { get; set; }

        /// <summary>
        /// Module version broken into subcomponents
        /// </summary>
        public ModuleVersion ModuleVersion { get; set; }

        /// <summary>
        /// Module Publishing date if the info was available
        /// </summary>
        public Nullable<DateTime> PublishDate { get; set; }

 
    }
}
