/*
 * Groups the packages published together under one version, with its own GUID, an optional parent
 * group ID, a publish date and feature-change text. PackageNames builds a display list from each
 * package's FormattedName.
 */
using System;
using System.Collections.Generic;
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class OnlinePackageGroup
    {
        public OnlinePackageGroup()
        {
            Version = new ModuleVersion();
            ParentGroupID = "";
            PackageGroupID = Guid.NewGuid().ToString();
            Packages = new List<OnlinePackageRepositoryItem>();
            PublishDate = null;
            FeatureChanges = "";
            // Defaults to true here, unlike OnlineModule, whose flag of the same name starts
            // false.
            ThreeDigitProductCode = true;
            ProductCodeCheckDigit = "";
            ModuleUniqueSecurityGUID = "";
        }
        public ModuleVersion Version { get; set; }
        public string ParentGroupID { get; set; }
        public string PackageGroupID { get; set; }
        public List<OnlinePackageRepositoryItem> Packages { get; set; }
        public DateTime? PublishDate { get; set; }
        public string FeatureChanges { get; set; }
        public bool ThreeDigitProductCode { get; set; }
        public string ProductCodeCheckDigit { get; set; }
        public string ModuleUniqueSecurityGUID { get; set; }

        /// <summary>
        /// Each package adds one line ending in a newline, so two packages give two lines plus a
        /// trailing newline. A null or empty Packages list gives an empty string.
        /// </summary>
        public string PackageNames
        {
            get
            {
                string Names = "";
                if (Packages != null)
                {
                    foreach (var Package in Packages)
                        Names += Package.FormattedName + "\n";
                }
                return Names;
            }
        }
    }
}
