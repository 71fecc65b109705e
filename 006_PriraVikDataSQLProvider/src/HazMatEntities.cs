using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Entity Framework context over the hazardous materials table.
    /// </summary>
    public class HazMatEntities : PriraVik.Database.BaseDBContext.BaseContext<HazMatEntities>
    {
        public DbSet<HazardousMaterial> HazardousMaterials { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        public HazMatEntities(DbConnection con) : base(con, true)
        {
        }
    }
}
