/*
 * Describes one core library item as published online: file name, version, library name, sub
 * folder and a retired flag. LibraryUniqueID and ItemUniqueID start as new GUID strings per
 * instance, and PublishDate stays null until assigned.
 */
using System;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class OnlineCoreLibraryItem
    {
        public OnlineCoreLibraryItem()
        {
            Version = new ModuleVersion();
            PublishDate = null;
            LibraryName = "";
            LibraryUniqueID = Guid.NewGuid().ToString();
            ItemUniqueID = Guid.NewGuid().ToString();
            SubFolder = "";
            FileName = "";
            Retired = false;
        }
        public string FileName { get; set; }
        public ModuleVersion Version { get; set; }
        public DateTime? PublishDate { get; set; }
        public string LibraryName { get; set; }
        public string LibraryUniqueID { get; set; }
        public string ItemUniqueID { get; set; }
        public string SubFolder { get; set; }
        public bool Retired { get; set; }

    }
}
