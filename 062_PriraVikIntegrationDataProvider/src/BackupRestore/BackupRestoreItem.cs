/*
 * Serializable shapes for backing up a whole integration: BackupRestoreItem holds the parent
 * integration with its child mappings and event backups, and each BackupMapping pairs one child
 * mapping with its provider source.
 */
using System.Collections.Generic;

namespace PriraVik.Integration.DataProvider.BackupRestore
{
    [System.Serializable]
    public class BackupRestoreItem
    {
        public PriraVik.Integration.Business.Integration IntegrationParent { get; set; }
        public System.Collections.Generic.List<BackupMapping> Mappings { get; set; }
        public List<DataProvider.BackupRestore.EventBackupMapping> Events { get; set; }

        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them at once; the
        /// integration parent stays null until it is set.
        /// </summary>
        public BackupRestoreItem()
        {
            IntegrationParent = null;
            Mappings = new List<BackupMapping>();
            Events = new List<BackupRestore.EventBackupMapping>();
        }
    }

    [System.Serializable]
    public class BackupMapping
    {
        public PriraVik.Integration.Business.IntegrationChildMapping Mapping { get; set; }
        public PriraVik.BusinessObjects.ProviderSource DataSource { get; set; }

        public BackupMapping()
        {
            Mapping = null;
            DataSource = null;
        }
    }
}
