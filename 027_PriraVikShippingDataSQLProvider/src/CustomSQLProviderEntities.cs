using System.Data.Common;
using System.Data.Entity;
using PriraVik.Database.BaseDBContext;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Context for raw SQL run through Database.ExecuteSqlCommand, built on a connection the
    /// caller supplies.
    /// </summary>
    public class CustomSQLProviderEntities : BaseContext<CustomSQLProviderEntities>
    {
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        public CustomSQLProviderEntities(DbConnection con) : base(con, true)
        {
            System.Data.Entity.Database.SetInitializer<CustomSQLProviderEntities>(new NoDatabaseInitializer<CustomSQLProviderEntities>());
        }
    }
}
