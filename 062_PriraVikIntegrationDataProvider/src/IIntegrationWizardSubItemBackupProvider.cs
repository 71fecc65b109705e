/*
 * Lets event sub-item providers export sub-items for backup and re-create them under a new event.
 */
using PriraVik.Integration.DataProvider.Backup;
using System.Collections.Generic;

namespace PriraVik.Integration.DataProvider
{
    public interface IIntegrationWizardSubItemBackupProvider
    {
        List<SubItemBackup> GetEventBackupItems(int id);

        int RestoreItem(SubItemBackup item, int eventID);
    }
}
