/*
 * Contract for data source setting files, stored per user, per group or globally and filtered by
 * setting type and subtype.
 */
using PriraVik.BusinessObjects;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IDataSourceSettingFileProvider
    {
        List<DatabaseDataSourceSettingFile> GetItemNames(int? User, List<int> Groups, bool returnGlobals);
        List<DatabaseDataSourceSettingFile> GetItemNames(string settingType, string subType, int? User, List<int> Groups, bool returnGlobals);
        List<DatabaseDataSourceSettingFile> GetItems(string settingType, string subType, int? User, List<int> Groups, bool returnGlobals);
        DatabaseDataSourceSettingFile GetItem(int id);

        int Insert(DatabaseDataSourceSettingFile toSave);
        
        void Delete(int ID);
        void Update(DatabaseDataSourceSettingFile toSave);

        /// <summary>
        /// Backup returns the SettingFileBackup list that Restore accepts, so the two form a round
        /// trip for one setting type and subtype.
        /// </summary>
        List<SettingFileBackup> Backup(string settingType, string subType);
        void Restore(List<SettingFileBackup> items);

        List<string> SettingsAttachedToProvider(int providerID);
    }
}
