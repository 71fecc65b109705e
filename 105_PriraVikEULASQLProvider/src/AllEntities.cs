/*
 * Entity Framework context that exposes EULA acceptance rows through one set. A caller can pass in
 * its own DbConnection. Otherwise the parameterless constructor builds one from the saved
 * DatabaseConnection settings, and the provider name in those settings selects the ADO.NET
 * factory.
 */
using System;
using System.Data.Entity;
using PriraVik.EULA.SQLProvider.Entities;
using PriraVik.Database.BaseDBContext;
using System.Data.SqlClient;
using System.Data.Common;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.EULA.SQLProvider
{
    public class AllEntities : BaseContext <AllEntities>
    {
        public AllEntities(DbConnection con)
            : base(con, true)
        {

        }

        public AllEntities()
            : base(AllEntities.Connection, true)
        {

        }
        /// <summary>
        /// Any failure while loading the settings or resolving the provider factory returns null
        /// instead of throwing, so the parameterless constructor then hands null to the base.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection settings = new DatabaseConnection();
                    settings.Load();
                    System.Data.Common.DbProviderFactory factory = System.Data.Common.DbProviderFactories.GetFactory(settings.Provider);
                    DbConnection connection = factory.CreateConnection();
                    connection.ConnectionString = settings.ConnectionString;
                    return connection;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
         

        public DbSet<EULAAcceptance> EULAs { get; set; }
	}
}
