/*
 * Describes one help file published online for a module. It holds file names, version, module name
 * and ID, and a nullable publish date. HelpFileUniqueID starts as a new GUID string per instance.
 */
using System;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class OnlineHelpItem
    {
        public OnlineHelpItem()
        {
            Version = new ModuleVersion();
            PublishDate = null;
            ModuleName = "";
            HelpFileUniqueID = Guid.NewGuid().ToString();
            ModuleID = "";
            FileName = "";
            HelpFileName = "";
        }
        public string FileName { get; set; }
        public ModuleVersion Version { get; set; }
        public DateTime? PublishDate { get; set; }
        public string ModuleName { get; set; }
        public string HelpFileUniqueID { get; set; }
        public string ModuleID { get; set; }
        public string HelpFileName { get; set; }

    }
}
