/*
 * Entity Framework context over the seed-tracking table, where each row records one applied seed.
 * It can be built on a connection the caller supplies or on one made from the saved
 * DatabaseConnection settings. The parameterless constructor loads those settings afresh each time
 * it runs.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;
using System.Data.Common;
using System.Data.Entity;
using System.Xml.Serialization;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Context whose only set maps SeedItem rows; SeedProvider opens one of these for each call and
    /// disposes it when the call ends.
    /// </summary>
    public class SeedEntities : BaseContext<SeedEntities>
    {

        #region "Constructor"
        /// <summary>
        /// Establish the connection to the database
        /// </summary>
        /// <param name="con">The database connection</param>
        public SeedEntities(DbConnection con) : base(con,true)
        {
            System.Data.Entity.Database.SetInitializer<HazMatEntities>(new NoDatabaseInitializer<HazMatEntities>());
        }

        public SeedEntities(): base(Connection,true)
        {
            System.Data.Entity.Database.SetInitializer<HazMatEntities>(new NoDatabaseInitializer<HazMatEntities>());
        }
        #endregion

        #region "DataSets"
        /// <summary>
        /// Named DatabaseUpdates but holds SeedItem rows; SeedProvider queries, adds and removes
        /// through this set.
        /// </summary>
        public DbSet<SeedItem> DatabaseUpdates { get; set; }
        #endregion

        #region "Database Support"
        /// <summary>
        /// Builds a connection from the saved DatabaseConnection settings. Any failure is thrown
        /// with its cause.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    // Settings are read from storage on every access, so a change to the saved
                    // provider or connection string takes effect for the next context built this
                    // way.
                    DatabaseConnection s = new DatabaseConnection();
                    ((BaseSettingClass)s).Load();
                    DbProviderFactory f = DbProviderFactories.GetFactory(s.Provider);                
                    DbConnection c = f.CreateConnection();
                    c.ConnectionString = s.ConnectionString;                
                    return c;                
                }
                catch (System.Exception ex)
                {
                    throw new System.InvalidOperationException("Unable to create the seed database connection.", ex);
                }
            }
        }
        #endregion
    }
}
