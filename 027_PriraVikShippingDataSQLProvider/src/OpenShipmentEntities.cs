/*
 * Entity context for the open-shipment table, built either on a supplied connection or on one made
 * from the saved database settings.
 */
using PriraVik.Database.BaseDBContext;
using System;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Shipping.Data.SQLProvider
{
    public class OpenShipmentEntities : BaseContext<OpenShipmentEntities>
    {
        public DbSet<OpenShipmentItem> OpenShipments { get; set; }
        public OpenShipmentEntities(DbConnection con) : base(con, true)
        {
            // Each construction registers NoDatabaseInitializer for this context type with Entity
            // Framework. That initializer setting is global per context type, so the registration
            // applies to all instances.
            var init = new NoDatabaseInitializer<OpenShipmentEntities>();
            System.Data.Entity.Database.SetInitializer<OpenShipmentEntities>(init);
        }
        public OpenShipmentEntities() : base(Connection, true)
        {
            var init = new NoDatabaseInitializer<OpenShipmentEntities>();
            System.Data.Entity.Database.SetInitializer<OpenShipmentEntities>(init);

        }

        /// <summary>
        /// Loads the settings and builds an unopened connection through the provider factory; any
        /// failure is swallowed and null is returned instead.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    PriraVik.Client.Infrastructure.Settings.DatabaseConnection dbconnection = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
                    dbconnection.Load();
                    System.Data.Common.DbProviderFactory factory = System.Data.Common.DbProviderFactories.GetFactory(dbconnection.Provider);
                    DbConnection connection = factory.CreateConnection();
                    connection.ConnectionString = dbconnection.ConnectionString;
                    return connection;
                }
                catch (System.Exception Ex)
                {
                    return null;
                }
            }
        }
    }
}
