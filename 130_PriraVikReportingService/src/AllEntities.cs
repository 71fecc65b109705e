/*
 * Entity Framework context exposing the ReportingServiceUpload table. It can be built over a
 * connection the caller gives, or over one created from the database settings loaded at class
 * level, using the provider factory named in those settings.
 */
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Data.Common;
using System.Data.Entity;
using PriraVik.Client.Infrastructure;
using PriraVik.Database.BaseDBContext;


namespace PriraVik.Reporting.Service
{
    public class AllEntities : BaseContext<AllEntities>
    {
        public DbSet<ReportingServiceUpload> ReportingServiceUpload { get; set; }

        public AllEntities(DbConnection con) : base(con, true)
        {
             
        }

        public AllEntities() : base(Connection, true)
        {

        }

        /// <summary>
        /// Builds a new, closed connection on each read. Any exception while loading the settings
        /// or creating the connection yields null instead, and that null is what the parameterless
        /// constructor passes to the base.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection dbSetting = new DatabaseConnection();
                    dbSetting.Load(SettingsImplementationLevel.Class);

                    var factory = System.Data.Common.DbProviderFactories.GetFactory(dbSetting.Provider);
                    var connection = factory.CreateConnection();
                    connection.ConnectionString = dbSetting.ConnectionString;

                    return connection;
                }
                catch (Exception )
                {
                    return null;
                }
              
            }
        }

    }
}
