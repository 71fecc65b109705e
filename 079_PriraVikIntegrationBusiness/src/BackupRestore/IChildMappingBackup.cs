/*
 * Contract for backing up a child mapping by ID and restoring it under a parent ID, with or
 * without an explicit file name.
 */
using PriraVik.Integration.Business.Models;

namespace PriraVik.Integration.Business.BackupRestore
{
    public interface IChildMappingBackup
    {
        void Backup(int id, string fileName);

        void Restore(int parentID, string fileName);

        void Backup(int id);

        void Restore(int parentID);
    }
}
