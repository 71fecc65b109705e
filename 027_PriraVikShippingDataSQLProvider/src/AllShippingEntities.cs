/*
 * Entity Framework context that exposes the shipping tables: shipments, open shipments, hold
 * files, batch errors, port mappings, users and groups. It can be built on a connection the caller
 * supplies, or on one created from the stored database settings.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Data.Common;
using System.Data.Entity;
using PriraVik.Database.BaseDBContext;

namespace PriraVik.Shipping.Data.SQLProvider
{
    public class AllShippingEntities : BaseContext<AllShippingEntities>
    {
        
		public DbSet<ShipmentItem> Shipments { get; set; }
        public DbSet<IPDShipment> IPDShipments { get; set; }
        public DbSet<OpenShipmentItem> OpenShipments { get; set; }
        public DbSet<OpenShipIndexItem> OpenShipIndexItems { get; set; }
        public DbSet<HoldFileItem> HoldFileItems { get; set; }
        public DbSet<ShippingBatchError> ShippingBatchErrors { get; set; }
        public DbSet<PortMapping> PortMappings { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public AllShippingEntities(DbConnection con) : base(con, true)
        {
        }
        public AllShippingEntities() : base(Connection, true)
        {

        }
        /// <summary>
        /// Load must run before Provider and ConnectionString are read. The provider name picks the
        /// factory, which creates the connection, and the settings' connection string is then
        /// applied. Any exception here yields null, and the parameterless constructor passes that
        /// null on to the base.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection connection = new DatabaseConnection();
                    connection.Load();
                    DbProviderFactory factory = DbProviderFactories.GetFactory(connection.Provider);
                    DbConnection conn = factory.CreateConnection();
                    conn.ConnectionString = connection.ConnectionString;
                    return conn;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
