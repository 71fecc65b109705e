/*
 * Holds the record for one installed core library item: a library name, sub folder, version, list
 * of file names, a retired flag and an install date that stays null until set.
 * InstallCoreLibraryItem adds a single FileName to the same record.
 */
using System;
using System.Collections.Generic;
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class CoreLibarayItem
    {
        public CoreLibarayItem()
        {
            InstallDate = null;
            Version = new ModuleVersion();
            LibraryName = "";
            // Each new instance gets its own LibraryGUID and ItemGUID, so two separately created
            // items share a LibraryGUID only if it is assigned after construction.
            LibraryGUID = Guid.NewGuid().ToString();
            SubFolder = "";
            ItemGUID = Guid.NewGuid().ToString();
            Files = new List<string>();
            Retired = false;
        }
        public DateTime? InstallDate { get; set; }
        public ModuleVersion Version { get; set; }
        public string LibraryName { get; set; }
        public string LibraryGUID { get; set; }
        public string SubFolder { get; set; }
        public string ItemGUID { get; set; }
        public List<string> Files { get; set; }
        public bool Retired { get; set; }
    }
    public class InstallCoreLibraryItem : CoreLibarayItem
    {
        public InstallCoreLibraryItem()
        {
            FileName = "";
        }
        public string FileName { get; set; }
    }
}
