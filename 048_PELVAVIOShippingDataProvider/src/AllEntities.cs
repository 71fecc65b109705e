using System.Data.Common;
using System.Data.Entity;
using PriraVik.Database.BaseDBContext;
using PriraVik.Client.Infrastructure.Settings;
using PELVAVIO.Shipping.DataProvider.Entities;

namespace PELVAVIO.Shipping.DataProvider
{
    ///<summary>
    /// The table entities for all shipping tables
    ///</summary>
    public class AllEntities : BaseContext<AllEntities>
    {
        ///<summary>
        ///The addresses
        ///</summary>
        public DbSet<PELVAVIOAddress> PELVAVIOAddresses { get; set; }

        ///<summary>
        ///The articles
        ///</summary>
        public DbSet<PELVAVIOArticle> PELVAVIOArticles { get; set; }

        ///<summary>
        ///The consignment numbers
        ///</summary>
        public DbSet<PELVAVIOConsignmentNumber> PELVAVIOConsignmentNumbers { get; set; }

        ///<summary>
        ///The templates
        ///</summary>
        public DbSet<PELVAVIOTemplate> PELVAVIOTemplates { get; set; }

        ///<summary>
        ///The shipments
        ///</summary>
        public DbSet<PELVAVIOShipmentItem> PELVAVIOShipmentItems { get; set; }

        ///<summary>
        ///The machine IDs
        ///</summary>
        public DbSet<PELVAVIOUniqueMachineID> PELVAVIOUniqueMachineIDs { get; set; }

        ///<summary>
        ///The shipping batch errors
        ///</summary>
        public DbSet<PELVAVIOShippingBatchError> ShippingBatchErrors { get; set; }

        /// <summary>
        /// Creates a new, unopened connection from the saved settings on every read. Any failure
        /// loading the settings, resolving the provider name through DbProviderFactories or
        /// assigning the connection string returns null instead of throwing. The parameterless
        /// constructor then hands that null to the base context.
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
        ///Constructor for the AllEntities
        ///</summary>
        ///<param name="con">The DbConnection object.</param>
        public AllEntities(DbConnection con)
            : base(con, true)
        {
        }

        ///<summary>
        ///Constructor for the AllEntities
        ///</summary>
        public AllEntities()
            : base(Connection, true)
        {
        }
    }
}
