/*
 * Contract for backing up a LogicalMappingItem and restoring one, with or without a file name;
 * each restore returns the item it reads back.
 */
using PriraVik.Integration.Business.Models;

namespace PriraVik.Integration.Business.BackupRestore
{
    public interface ILogicalMappingBackup
    {
        void Backup(LogicalMappingItem m);

        void Backup(LogicalMappingItem m, string fileName);

        LogicalMappingItem Restore(string fileName);

        LogicalMappingItem Restore();
    }
}
