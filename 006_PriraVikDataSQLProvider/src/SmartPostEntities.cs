/*
 * Entity Framework context for SmartPost hub rows, exposing them as the SmartPostHubs set. The hub
 * provider uses the constructor that takes a connection. The parameterless one loads the stored
 * database settings through the static Connection property and builds an unopened connection from
 * the provider factory they name. Both constructors enable lazy loading in the base context.
 */
using PriraVik.Database.BaseDBContext;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Data.Common;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;




namespace PriraVik.Data.SQLProvider
{
    public class SmartPostEntities : BaseContext<BrokerEntities>
    {
        public SmartPostEntities(DbConnection con)
            : base(con, enableLazyLoading: true)
        {                        
             // SetInitializer keeps one registration per context type, so running this on every
             // construction replaces the same entry with a NoDatabaseInitializer each time.
             System.Data.Entity.Database.SetInitializer<SmartPostEntities>(new NoDatabaseInitializer<SmartPostEntities>());
        }

        /// <summary>
        /// Reads Connection, so the settings are loaded again for each context built this way.
        /// </summary>
        public SmartPostEntities()
            : base(Connection, enableLazyLoading: true)
        {            
            System.Data.Entity.Database.SetInitializer<SmartPostEntities>(new NoDatabaseInitializer<SmartPostEntities>());
        }

        /// <summary>
        /// Same loading as the settings context: a new connection on each call, or an error on any
        /// failure.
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
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Unable to create the SmartPost hub database connection.", ex);
                }
            }
        }

        public DbSet<SmartPostHub> SmartPostHubs { get; set; }
    }
}
