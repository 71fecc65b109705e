using System.Data.Common;
using System.Data.Entity;
using PriraVik.Database.BaseDBContext;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Context over the port mapping table, built on a connection the caller supplies.
    /// </summary>
    public class PortMappingEntities : BaseContext<PortMappingEntities>
    {
        public DbSet<PortMapping> PortMappings { get; set; }

        public PortMappingEntities(DbConnection con) : base(con, true)
        {
            System.Data.Entity.Database.SetInitializer<PortMappingEntities>(new NoDatabaseInitializer<PortMappingEntities>());
        }
    }
}
