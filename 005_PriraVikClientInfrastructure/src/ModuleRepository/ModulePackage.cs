/*
 * Describes one published module package. It holds a version, an optional publish date, extra text
 * and a list of file names. PackageID and ModuleID start as new GUID strings for each instance.
 */
using System;
using System.Collections.Generic;
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class ModulePackage
    {
        public ModulePackage()
        {
            PackageID = System.Guid.NewGuid().ToString();
            Version = new ModuleVersion();
            PublishDate = null;
            ModuleID = System.Guid.NewGuid().ToString();
            AdditionalInformation = "";
            FileNames = new List<string>();
        }
        public string PackageID { get; set; }
        public string ModuleID { get; set; }
        public ModuleVersion Version { get; set; }
        /// <summary>
        /// Computed from Version on every read, so it always follows the current Version value.
        /// </summary>
        public string VersionText { get { return Version.ToString(); } }
        public DateTime? PublishDate { get; set; }
        public string AdditionalInformation { get; set; }
        public List<string> FileNames { get; set; }
    }
}
