/*
 * Entity Framework context exposing Users and Groups sets, built over a database connection the
 * caller supplies rather than a connection string.
 */
using PriraVik.Database.BaseDBContext;


namespace PriraVik.Desktop.BackupRestore.Entities
{
    public class CustomSQLProviderEntities : BaseContext<CustomSQLProviderEntities>
    {
        public System.Data.Entity.DbSet<User> Users { get; set; }
        public System.Data.Entity.DbSet<Group> Groups { get; set; }

        public CustomSQLProviderEntities(System.Data.Common.DbConnection con)
            : base(con, true)
        {
        }
    }
}
