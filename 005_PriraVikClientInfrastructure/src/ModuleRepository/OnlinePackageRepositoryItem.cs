/*
 * Describes one downloadable package inside a package group, with folder, file, name, version and
 * identifier strings. FormattedName joins the name and version for display.
 */
using System;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public class OnlinePackageRepositoryItem
    {
        public OnlinePackageRepositoryItem()
        {
            FolderName = "";
            PackageID = "";
            Version = new ModuleVersion();
            Name = "";
            FileName = "";
            UpdateID = "";
        }
        public string FolderName { get; set; }
        public string PackageID { get; set; }
        public string Name { get; set; }
        public ModuleVersion Version { get; set; }
        public string FileName { get; set; }
        public string UpdateID { get; set; }

        public string FormattedName
        {
            get
            {
                // Example: Name Reports and a version whose ToString gives 2.1 produce Reports
                // ver. 2.1.
                return Name + " ver. " + Version.ToString();
            }
        }
    }
}
