using System;
using System.Collections.Generic;
using System.Linq;
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class OnlineModule
    {
        public OnlineModule()
        {
            CoreModule = false;
            ModuleID = Guid.NewGuid().ToString();
            Description = "";
            ModuleName = "";
            ImageID = "";
            Versions = new List<OnlinePackageGroup>();
            PriraVikRestricted = false;
            DevelopmentRestricted = false;
            DatabaseTemplateModule = false;
            InstallWizardVisible = false;
            Hidden = false;
            // Defaults to false here, while OnlinePackageGroup defaults its own
            // ThreeDigitProductCode to true.
            ThreeDigitProductCode = false;
            ProductCodeCheckDigit = "";
            ModuleUniqueSecurityGUID = "";
            RepositoryID = "";
        }
        public bool CoreModule { get; set; }
        public bool DatabaseTemplateModule { get; set; }
        public bool PriraVikRestricted { get; set; }
        public bool DevelopmentRestricted { get; set; }
        public string ModuleID { get; set; }
        public string ImageID { get; set; }
        public string Description { get; set; }
        public string ModuleName { get; set; }
        public List<OnlinePackageGroup> Versions { get; set; }
        public bool InstallWizardVisible { get; set; }
        public bool Hidden { get; set; }
        public bool ThreeDigitProductCode { get; set; }
        public string ProductCodeCheckDigit { get; set; }
        public string ModuleUniqueSecurityGUID { get; set; }
        public string RepositoryID { get; set; }

        /// <summary>
        /// Formats the newest group's publish date as two-digit month, two-digit day and four-digit
        /// year separated by dots, and returns an empty string when that group has no date. The
        /// list is sorted twice, once for the check and once for the value.
        /// </summary>
        public string LatestPublishDate
        {
            get
            {
                if (Versions == null || Versions.Count == 0)
                    return "";
                else if (Versions.OrderByDescending(k => k.Version).First().PublishDate.HasValue)
                    return Versions.OrderByDescending(k => k.Version).First().PublishDate.Value.ToString("MM.dd.yyyy");
                else return "";
            }
        }
        /// <summary>
        /// For an empty or null list a new ModuleVersion(0, 0, 0, 0) is returned, so callers always
        /// get a version object to compare.
        /// </summary>
        public ModuleVersion LatestVersionNumber
        {
            get
            {
                if (Versions == null || Versions.Count == 0)
                    return new ModuleVersion(0, 0, 0, 0);
                else
                    return Versions.OrderByDescending(k => k.Version).First().Version;
            }
        }
        /// <summary>
        /// Picks the same group as LatestVersionNumber but returns its ModuleVersion.ToString text,
        /// and an empty string rather than version zero when there are no groups.
        /// </summary>
        public string LatestVersion
        {
            get
            {
                if (Versions == null || Versions.Count == 0)
                    return "";
                else
                    return Versions.OrderByDescending(k => k.Version).First().Version.ToString();
            }
        }

    }
}
