/*
 * Records that a core library item was retired, by library name, library GUID and item GUID, all
 * empty by default. RetiredDate is not nullable and defaults to the local time at construction.
 */
using System;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class RetiredCoreLibraryItem
    {
        public RetiredCoreLibraryItem()
        {
            LibraryName = "";
            LibraryGUID = "";
            ItemGUID = "";
            RetiredDate = DateTime.Now;
        }
        public string LibraryName { get; set; }
        public string LibraryGUID { get; set; }
        public string ItemGUID { get; set; }
        public DateTime RetiredDate { get; set; }

    }
}
