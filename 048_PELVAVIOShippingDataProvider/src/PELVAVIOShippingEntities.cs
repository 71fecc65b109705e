/*
 * Entity Framework context for full shipment rows, ShipmentXML column included, opened on a given
 * connection or on one built from the stored connection settings. Both constructors register
 * NoDatabaseInitializer for this context type.
 */
namespace PELVAVIO.Shipping.DataProvider
{
    using System.Data.Common;
    using System.Data.Entity;
    using PriraVik.Database.BaseDBContext;
    using PriraVik.Client.Infrastructure.Settings;
    using PriraVik.Data.SQLProvider;
    ///<summary>
    /// The table entities for the Shipping Item Table
    ///</summary>
    public class PELVAVIOShippingEntities : BaseContext<PELVAVIOShippingEntities>
    {        
        ///<summary>
        ///The shipments
        ///</summary>
        public DbSet<PELVAVIOShipmentItem> PELVAVIOShipmentItems { get; set; }

        /// <summary>
        /// A new connection is created on each read from freshly loaded settings; any exception
        /// during loading, provider lookup or creation is caught and null is returned in its place.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    var ConnectionSetting = new DatabaseConnection();
                    ConnectionSetting.Load();
                    var providerFactory = DbProviderFactories.GetFactory(ConnectionSetting.Provider);
                    var con = providerFactory.CreateConnection();
                    con.ConnectionString = ConnectionSetting.ConnectionString;
                    return con;
                }
                catch (System.Exception)
                {
                    return null;
                }
            }
        }

        ///<summary>
        ///Constructor for the PELVAVIOShippingEntities  
        ///</summary>
        ///<param name="con">The DbConnection object.</param>
        public PELVAVIOShippingEntities(DbConnection con)
            : base(con, true)
        {
            Database.SetInitializer(new NoDatabaseInitializer<PELVAVIOShippingEntities>());
        }

        ///<summary>
        ///Constructor for the PELVAVIOShippingEntities  
        ///</summary>
        public PELVAVIOShippingEntities()
            : base(Connection, true)
        {
            // Repeats the other constructor's registration, so the initializer is in place
            // whichever constructor builds the first instance.
            Database.SetInitializer(new NoDatabaseInitializer<PELVAVIOShippingEntities>());
        }

    }
}
