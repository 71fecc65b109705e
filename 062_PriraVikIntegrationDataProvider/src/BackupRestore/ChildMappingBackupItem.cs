/*
 * Serializable pair of one child mapping and its provider source, the unit that ChildMappingBackup
 * writes and reads; both start null.
 */
namespace PriraVik.Integration.DataProvider.BackupRestore
{
    [System.Serializable]
    public class ChildMappingBackupItem
    {
        public PriraVik.Integration.Business.IntegrationChildMapping Mapping { get; set; }
        public PriraVik.BusinessObjects.ProviderSource DataSource { get; set; }

        public ChildMappingBackupItem()
        {
            Mapping = null;
            DataSource = null;
        }
    }
}
