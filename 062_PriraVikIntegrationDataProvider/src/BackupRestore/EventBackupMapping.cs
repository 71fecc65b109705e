/*
 * Serializable backup of one event: a description plus its sub items, initialised as an empty
 * string and an empty list rather than null.
 */
using System.Collections.Generic;
using PriraVik.Integration.DataProvider.Backup;

namespace PriraVik.Integration.DataProvider.BackupRestore
{
    [System.Serializable]
    public class EventBackupMapping
    {
        public List<SubItemBackup> Items { get; set; }
        public string Description { get; set; }
        public EventBackupMapping()
        {
            Items = new List<SubItemBackup>();
            Description = "";
        }
    }
}
