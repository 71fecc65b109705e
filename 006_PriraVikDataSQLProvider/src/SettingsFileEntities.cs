using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Entity Framework context over the settings files.
    /// </summary>
    public class SettingsFileEntities : PriraVik.Database.BaseDBContext.BaseContext<SettingsFileEntities>
    {
        public DbSet<SettingsFile> SettingsFiles { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        public SettingsFileEntities(DbConnection con) : base(con, true)
        {
        }
    }
}
