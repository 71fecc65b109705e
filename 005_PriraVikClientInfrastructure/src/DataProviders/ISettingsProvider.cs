/*
 * Contract for setting items grouped by module and SettingsImplementationLevel and tied to an
 * association id.
 */
using PriraVik.Client.Infrastructure.Settings;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface ISettingsProvider
    {

        SettingItem[] GetItem(string moduleName, SettingsImplementationLevel sType, string AssociationId = "");

        int AddUpdate(SettingItem item);

        void Delete(int id);
        void DeleteAssociation(string association, SettingsImplementationLevel sType);
        void DeleteSettingKey(string key);

        /// <summary>
        /// Saves a whole list for one level and association at once, while AddUpdate handles a
        /// single item.
        /// </summary>
        void SaveAll(List<SettingItem> items, SettingsImplementationLevel level, string AssociationId);
    }
}
