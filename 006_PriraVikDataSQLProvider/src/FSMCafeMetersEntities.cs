using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Entity Framework context over the ship manager cafe accounts and their addresses.
    /// </summary>
    public class FSMCafeMetersEntities : PriraVik.Database.BaseDBContext.BaseContext<FSMCafeMetersEntities>
    {
        public DbSet<PriraVikShipmanagerSoftwareMeter> FSMCafeMeters { get; set; }
        public DbSet<ContactAddress> Addresses { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        public FSMCafeMetersEntities(DbConnection con) : base(con, true)
        {
        }
    }
}
