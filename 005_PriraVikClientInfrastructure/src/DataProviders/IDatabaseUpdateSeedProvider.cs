using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    /// <summary>
    /// This provider keeps track of all the seed update that gets applied to the database
    /// </summary>
    public interface IDatabaseUpdateSeedProvider
    {
        /// <summary>
        /// Delete works either by record id or by seed name.
        /// </summary>
        void Delete(int id);
        void Delete(string SeedName);
        List<DatabaseUpdateItem> Get();
        DatabaseUpdateItem Get(int id);
        List<DatabaseUpdateItem> Get(string TableName);
        int Insert(DatabaseUpdateItem item);
        void Update(DatabaseUpdateItem item);

        /// <summary>
        /// Lets callers check whether a seed id is already recorded before applying it.
        /// </summary>
        bool SeedExists(string seedID);
    }
}
