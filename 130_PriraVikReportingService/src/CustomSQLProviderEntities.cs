/*
 * Entity Framework context exposing Group and User tables over a connection the caller supplies;
 * it has no parameterless constructor, so a connection must always be given.
 */
using PriraVik.Database.BaseDBContext;
using System.Data.Entity;

namespace PriraVik.Reporting.Service
{
    public class CustomSQLProviderEntities : BaseContext<CustomSQLProviderEntities>
    {
        public System.Data.Entity.DbSet<Group> Groups { get; set; }        
        public System.Data.Entity.DbSet<User> Users { get; set; }

        public CustomSQLProviderEntities(System.Data.Common.DbConnection con)
            : base(con, true)
        {

        }
    }
}
