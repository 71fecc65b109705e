/*
 * Combines the integration tables (users, groups, provider sources, integrations, mappings, wizard
 * events and their sub-items) into one Entity Framework context. The context either uses a
 * connection the caller hands in or, through the parameterless constructor, builds one from the
 * stored database connection settings. In the second case it picks the ADO.NET provider factory by
 * the configured provider name. Both paths pass true to the base context.
 */
using System;
using System.Data.Common;
using PriraVik.Database.BaseDBContext;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Integration.DataProvider.Data;

namespace PriraVik.Integration.DataProvider
{
    public class AllEntities : BaseContext<AllEntities>
    {
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<ProviderSource> ProviderSources { get; set; }
        public DbSet<Integration> Integrations { get; set; }
        public DbSet<IntegrationMapping> IntegrationMappings { get; set; }
        public DbSet<IntegrationWizardEventSubItem> IntegrationWizardEventSubItems { get; set; }
        public DbSet<IntegrationWizardEvent> IntegrationWizardEvents { get; set; }
        public AllEntities(DbConnection con) : base(con, true) { }

        /// <summary>
        /// The parameterless constructor reads the Connection property on every construction, so
        /// each context gets a new connection object built from the settings loaded at that moment.
        /// </summary>
        public AllEntities() : base(Connection, true) { }

        /// <summary>
        /// Loads DatabaseConnection settings, asks DbProviderFactories for the factory registered
        /// under the settings' provider name, creates an unopened connection and assigns the stored
        /// connection string; any exception along this path yields null instead.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection connSetting = new DatabaseConnection();
                    connSetting.Load();
                    DbConnection con = DbProviderFactories.GetFactory(connSetting.Provider).CreateConnection();
                    con.ConnectionString = connSetting.ConnectionString;
                    return con;
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
        }
    }
}
