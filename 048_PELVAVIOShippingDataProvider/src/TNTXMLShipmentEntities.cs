/*
 * Entity Framework context over the TNTXMLShipment table, built on a given connection or on one
 * created from the stored connection settings. Unlike the shipment and article contexts, neither
 * constructor here registers a database initializer.
 */
using PriraVik.Data.SQLProvider;

namespace PELVAVIO.Shipping.DataProvider
{
    using System.Data.Common;
    using System.Data.Entity;
    using PriraVik.Database.BaseDBContext;
    using PriraVik.Client.Infrastructure.Settings;

    ///<summary>
    /// The table entities for the XML Shipment Table
    ///</summary>
    public class TNTXMLShipmentEntities : BaseContext<TNTXMLShipmentEntities>
    {
        ///<summary>
        ///The shipments
        ///</summary>
        public DbSet<TNTXMLShipment> TNTXMLShipments { get; set; }

        /// <summary>
        /// Loads the settings and creates a fresh, unopened connection on every read; any exception
        /// gives null, which the parameterless constructor passes to the base context unchanged.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    var connectionSetting = new DatabaseConnection();
                    connectionSetting.Load();
                    var providerFactory = DbProviderFactories.GetFactory(connectionSetting.Provider);
                    var con = providerFactory.CreateConnection();
                    con.ConnectionString = connectionSetting.ConnectionString;
                    return con;
                }
                catch (System.Exception)
                {
                    return null;
                }
            }
        }

        ///<summary>
        ///Constructor for the TNTXMLShipmentEntities  
        ///</summary>
        ///<param name="con">The DbConnection object.</param>
        public TNTXMLShipmentEntities(DbConnection con)
            : base(con, true)
        {
        }

        ///<summary>
        ///Constructor for the TNTXMLShipmentEntities  
        ///</summary>
        public TNTXMLShipmentEntities()
            : base(Connection, true)
        {

        }
    }
}
