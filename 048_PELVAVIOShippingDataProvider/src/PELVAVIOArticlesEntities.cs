/*
 * Entity Framework context over the article and commodity tables, built either on a connection the
 * caller supplies or on one created from the stored database connection settings. Both
 * constructors register NoDatabaseInitializer for this context type.
 */
using PriraVik.Data.SQLProvider;
using PriraVik.Database.BaseDBContext;
using System.Data.Common;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.Settings;

namespace PELVAVIO.Shipping.DataProvider
{
    ///<summary>
    /// The table entities for the Articles Table
    ///</summary>
    public class PELVAVIOArticlesEntities : BaseContext<PELVAVIOArticlesEntities>
    {
        ///<summary>
        ///The Articles table
        ///</summary>
        public DbSet<PELVAVIOArticle> PELVAVIOArticles { get; set; }


        ///<summary>
        ///Commodities List.
        ///</summary>
        public DbSet<Commodity> Commodities { get; set; }

        /// <summary>
        /// Each read loads the settings again and returns a new, unopened connection; any failure,
        /// such as a provider name that is not registered, is caught and gives null, which the
        /// parameterless constructor then passes to the base context.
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
        ///Constructor for the PELVAVIOArticlesEntities  
        ///</summary>
        ///<param name="con">The DbConnection object.</param>
        public PELVAVIOArticlesEntities(DbConnection con)
            : base(con, true)
        {
            // Database.SetInitializer applies to the context type, not this instance, and Entity
            // Framework runs initialization on first use, so registering it here puts it in place
            // before any query.
            Database.SetInitializer(new NoDatabaseInitializer<PELVAVIOArticlesEntities>());
        }

        ///<summary>
        ///Constructor for the PELVAVIOArticlesEntities  
        ///</summary>
        public PELVAVIOArticlesEntities()
            : base(Connection, true)
        {
            Database.SetInitializer(new NoDatabaseInitializer<PELVAVIOArticlesEntities>());
 }

    }
}
