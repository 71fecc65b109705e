/*
 * Contract for backing up integration mappings by ID and restoring them, optionally from a named
 * file; one overload also takes a profile name and returns int?.
 */
namespace PriraVik.Integration.Business.BackupRestore
{
    public interface IIntegrationMappingBackup
    {
        void Backup(int id);
        void Backup(int id, string fileName);
        void Restore(string fileName);
        void Restore();
        int? Restore(string fileName, string profileName);
    }
}
