using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Entity Framework context over the global persisted data store.
    /// </summary>
    public class GlobalPersistedDataStoreEntities : PriraVik.Database.BaseDBContext.BaseContext<GlobalPersistedDataStoreEntities>
    {
        public DbSet<GlobalPersistedDataStore> GlobalPersistedDataStores { get; set; }

        public GlobalPersistedDataStoreEntities(DbConnection con) : base(con, true)
        {
        }
    }
}
