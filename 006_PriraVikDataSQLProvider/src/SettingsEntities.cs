/*
 * Entity Framework context for the settings table, exposing SettingsItem rows as a set. It can be
 * built on a connection the caller supplies, which is how the settings provider uses it, or with
 * no arguments. With no arguments, the static Connection property loads the stored database
 * settings and builds an unopened connection through the provider factory they name. Both
 * constructors pass lazy loading on to the base context.
 */
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using PriraVik.BusinessObjects;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Data.SQLProvider
{
    public class SettingsEntities : BaseContext<SettingsEntities>
    {
        /// <summary>
        /// Used with a connection the caller has already built; the context itself reads no
        /// settings on this path.
        /// </summary>
        public SettingsEntities(DbConnection con)
            : base(con, enableLazyLoading: true)
        {
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<PriraVik.Data.SQLProvider.HazMatEntities>());
        }

        /// <summary>
        /// Each parameterless construction reads Connection, so the settings are loaded from
        /// storage again every time.
        /// </summary>
        public SettingsEntities()
            : base(Connection, enableLazyLoading: true)
        {
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<PriraVik.Data.SQLProvider.HazMatEntities>());
        }

        /// <summary>
        /// Each read loads the connection settings again and returns a new, unopened connection.
        /// Any failure is thrown with its cause.
        /// </summary>
        private static DbConnection Connection 
        { 
            get 
            {
                try
                {
                    DatabaseConnection _Settings = new DatabaseConnection();
                    _Settings.Load();

                    var provider = DbProviderFactories.GetFactory(_Settings.Provider);

                    var connection = provider.CreateConnection();
                    connection.ConnectionString = _Settings.ConnectionString;

                    return connection;

                }
                catch (Exception ex){
                    throw new InvalidOperationException("Unable to create the settings database connection.", ex);
                }
            } 
        }



        public DbSet<SettingsItem> SettingsItem { get; set; }
    }
}
