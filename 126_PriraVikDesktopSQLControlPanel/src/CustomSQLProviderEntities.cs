using PriraVik.Database.BaseDBContext;
using System.Data.Common;
using System.Data.Entity;


namespace PriraVik.Desktop.SQLControlPanel
{
    /// <summary>
    /// This context is only used in the context of this module
    /// </summary>
    public class CustomSQLProviderEntities : BaseContext<CustomSQLProviderEntities>
    {        
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        
        /// <summary>
        /// SQLProvider builds one of these per call around a new connection and disposes it when
        /// that call ends.
        /// </summary>
        public CustomSQLProviderEntities(DbConnection con)
            : base(con, true)
        {
        }
    }
}
