using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Entity Framework context over the data source definitions.
    /// </summary>
    public class ProviderSourceEntities : PriraVik.Database.BaseDBContext.BaseContext<ProviderSourceEntities>
    {
        public DbSet<ProviderSource> ProviderSources { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        public ProviderSourceEntities(DbConnection con) : base(con, true)
        {
        }
    }
}
