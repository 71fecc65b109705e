/*
 * Contract for setting files stored per user, per group or globally and filtered by setting type
 * and subtype, plus singleton files.
 */
using PriraVik.BusinessObjects;
using System.Collections.Generic;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface ISettingFileProvider
    {
        List<DatabaseSettingFile> GetItemNames(int? User, List<int> Groups, bool returnGlobals);
        List<DatabaseSettingFile> GetItemNames(string settingType, string subType, int? User, List<int> Groups, bool returnGlobals);
        List<DatabaseSettingFile> GetItems(string settingType, string subType, int? User, List<int> Groups, bool returnGlobals);
        DatabaseSettingFile GetItem(int id);

        int Insert(DatabaseSettingFile toSave);
        
        void Delete(int ID);
        void Update(DatabaseSettingFile toSave);

        /// <summary>
        /// Backup produces the list that Restore takes back.
        /// </summary>
        List<SettingFileBackup> Backup(string settingType, string subType);
        void Restore(List<SettingFileBackup> items);

        int SaveSingletonFile(SingletonDatabaseSettingFile toSave);
        /// <summary>
        /// The caller picks T, and the file is identified by a SingletonDatabaseFile value.
        /// </summary>
        T GetSingletonFile<T>(SingletonDatabaseFile fileInfo);
    }
}
