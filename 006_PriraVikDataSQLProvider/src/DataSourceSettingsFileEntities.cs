using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Entity Framework context over the data sources' settings files.
    /// </summary>
    public class DataSourceSettingsFileEntities : PriraVik.Database.BaseDBContext.BaseContext<DataSourceSettingsFileEntities>
    {
        public DbSet<DataSourceSettingsFile> DataSourceSettingsFiles { get; set; }
        public DbSet<ProviderSource> ProviderSources { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        public DataSourceSettingsFileEntities(DbConnection con) : base(con, true)
        {
        }
    }
}
