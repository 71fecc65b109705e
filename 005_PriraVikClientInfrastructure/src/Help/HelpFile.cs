using System;

namespace PriraVik.Client.Infrastructure.Help
{
    /// <summary>
    /// One installed help file: the module it belongs to, where it was unpacked and which version.
    /// </summary>
    [Serializable]
    public class HelpFile
    {
        public HelpFile()
        {
            ModuleHelpFileID = "";
            ModuleName = "";
            FolderName = "";
            FileName = "";
            Version = new ModuleVersion();
        }

        public string ModuleHelpFileID { get; set; }
        public string ModuleName { get; set; }
        public string FolderName { get; set; }
        public string FileName { get; set; }
        public DateTime? PublishDate { get; set; }
        public ModuleVersion Version { get; set; }
    }
}
