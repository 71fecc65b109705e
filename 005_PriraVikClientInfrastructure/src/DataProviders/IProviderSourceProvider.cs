/*
 * Contract for ProviderSource records, listed with owner scoping and optionally by setting type,
 * fetched by id, and written through an int-returning insert and an update.
 */
using PriraVik.BusinessObjects;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IProviderSourceProvider
    {
        void Delete(int ID);
        ProviderSource Get(int id);
        List<ProviderSource> GetItemNames(int? User, List<int> Groups, bool returnGlobals);
        List<ProviderSource> GetItemNames(string settingType, int? User, List<int> Groups, bool returnGlobals);
        int Insert(ProviderSource source);
        void Update(ProviderSource source);
    }
}
