/*
 * Entity Framework context that reads and writes data provider types and their verbs over a
 * connection the caller supplies; unlike AllEntities it has no parameterless constructor.
 */
namespace PriraVik.Desktop.Import.ODBCDatabase.Data
{
    using PriraVik.Database.BaseDBContext;
    using System.Data.Common;
    using System.Data.Entity;

    public class DataProviderEntities : BaseContext<DataProviderEntities>
    {
        public DbSet<DataProviderType> DataProviderTypes { get; set; }
        public DbSet<DataProviderTypeVerb> DataProviderTypeVerbs { get; set; }

        public DataProviderEntities(DbConnection con)
            : base(con, true)
        {
        }
    }

}
