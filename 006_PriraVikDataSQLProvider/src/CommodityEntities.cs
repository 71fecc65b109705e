/*
 * Entity Framework context over the commodity, user and group tables. Each constructor registers
 * NoDatabaseInitializer for this context type before use. The parameterless one runs against a
 * connection freshly built from the saved shared settings. The other takes a connection supplied
 * by the caller, which is how the commodity provider uses it.
 */
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace PriraVik.Data.SQLProvider
{
    public class CommodityEntities : PriraVik.Database.BaseDBContext.BaseContext<CommodityEntities>
    {

        public DbSet<Commodity> Commodities { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        public CommodityEntities(DbConnection con)
            : base(con, true)
        {
            // SetInitializer applies to the whole context type in the process, so each
            // construction registers it again with the same result.
            System.Data.Entity.Database.SetInitializer<CommodityEntities>(new NoDatabaseInitializer<CommodityEntities>());
        }
        public CommodityEntities()
            : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer<CommodityEntities>(new NoDatabaseInitializer<CommodityEntities>());
        }

        /// <summary>
        /// Builds a new connection from the saved shared settings on every read. Any failure while
        /// loading the settings or creating the connection is thrown with its cause.
        /// </summary>
        static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection sharedConnectionInfo = new DatabaseConnection();
                    sharedConnectionInfo.Load();
                    // The saved provider name picks the ADO.NET factory, so the connection type
                    // matches whatever database the settings name.
                    DbProviderFactory factory = DbProviderFactories.GetFactory(sharedConnectionInfo.Provider);
                    DbConnection conn = factory.CreateConnection();
                    conn.ConnectionString = sharedConnectionInfo.ConnectionString;
                    return conn;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Unable to create the commodity database connection.", ex);
                }
            }
        }
    }
}
