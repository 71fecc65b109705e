/*
 * Entity Framework context over the web-services tables: accounts, users, groups and addresses. It
 * can be built on a DbConnection supplied by the caller. By default it is built on a connection
 * created from the saved settings, where the provider name selects the ADO.NET factory. Both
 * constructors pass true to the base context and register NoDatabaseInitializer for
 * HazMatEntities.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    using System.Data.Entity.Infrastructure;
    using PriraVik.Database.BaseDBContext;
    using PriraVik.Client.Infrastructure.Settings;
    using System.Data.SqlClient;

    public class WebServicesEntities : BaseContext<WebServicesEntities>
    {
        public DbSet<WebServicesAccount> WebServiceAccounts { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<ContactAddress> Addresses { get; set; }

        public WebServicesEntities(DbConnection con)
            : base(con,true)
        {
            System.Data.Entity.Database.SetInitializer<HazMatEntities>(new NoDatabaseInitializer<HazMatEntities>());
        }

        /// <summary>
        /// The static Connection property is evaluated before the base constructor runs, so the
        /// settings are loaded on every parameterless construction.
        /// </summary>
        public WebServicesEntities()
            : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer<HazMatEntities>(new NoDatabaseInitializer<HazMatEntities>());
        }

        /// <summary>
        /// Builds a new connection on each access. It loads the settings, asks DbProviderFactories
        /// for the factory registered under the saved provider name, then creates an unopened
        /// connection carrying the saved connection string.
        /// </summary>
        private static System.Data.Common.DbConnection Connection
        {
            get
            {
                try
                {
                    var connectionstring = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
                    connectionstring.Load();

                    var provider = System.Data.Common.DbProviderFactories.GetFactory(connectionstring.Provider);
                    var actual = provider.CreateConnection();
                    actual.ConnectionString = connectionstring.ConnectionString;

                    return actual;
                }
                catch (Exception ex)
                {
                    // Any failure is wrapped so the cause stays in InnerException, for example
                    // GetFactory rejecting an unregistered provider name.
                    throw new InvalidOperationException("Unable to create the web services database connection.", ex);
                }
            }
        }
    }
}
