/*
 * Runs raw SQL text against the database named by the saved connection settings and returns either
 * an affected-row count or a filled DataTable. The constructor reads the provider name and
 * connection string once. Each call then builds a fresh connection from them through Connection,
 * wraps it in a CustomSQLProviderEntities context for that one call, and disposes the context at
 * the end. Both query methods log a failure together with the SQL that caused it, let the context
 * dispose, and only then rethrow the exception to the caller.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Data;
using System.Data.Common;

namespace PriraVik.Desktop.SQLControlPanel
{    
    public class SQLProvider : ISQLConnection
    {
        //this is here as an example of how to store and use the injected services for evens, logs, and security
        //this constructor injection has to be registered in ModuleBootstrapper Initialize()
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private string _ConnectionString;        
        private string _Provider;
        
        /// <summary>
        /// Settings are read only here, so an instance keeps the values current when it was built.
        /// The bootstrapper registers this type without a lifetime manager, so each Resolve in the
        /// view model creates a new instance that picks up the settings as they are at that moment.
        /// </summary>
        public SQLProvider(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
		{
                _EventAggregator = eventaggregator;
				_Container = container;
				_Logger = logger;
				_SecurityRegistry = securityRegistry;

				//Always put new settings instance so settings can reload in the event of a setting change
				var settings = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
                settings.Load();

				_ConnectionString = settings.ConnectionString;
				_Provider = settings.Provider;
		}

        
        /// <summary>
        /// Each read returns a new, unopened connection: the factory is looked up by the provider
        /// invariant name in _Provider, and the stored connection string is applied before
        /// returning.
        /// </summary>
        private DbConnection Connection
        {
            get
            {
                var factory = DbProviderFactories.GetFactory(_Provider);
                var connection = factory.CreateConnection();
                connection.ConnectionString = _ConnectionString;
                return connection;

            }
        }

        #region ISQLConnection Members 
       
        /// <summary>
        /// Returns the count reported by ExecuteSqlCommand, for example 4 after a DELETE that
        /// removed four rows.
        /// </summary>
        public int RunNonQuery(string SQL)
        {            
            int ItemsAffected = 0;
            Exception exception = null;
            using (var c = new CustomSQLProviderEntities(Connection))
            {
                try 
                {
                        ItemsAffected = c.Database.ExecuteSqlCommand(SQL);                       
                }
                catch (Exception ex)
                {
                    // Holding the exception instead of throwing here lets the using block dispose
                    // the context before the exception is rethrown below.
                    exception = ex;
                    string erroMessage = "";
                    erroMessage = ex.Message;
                    LogMessage(erroMessage + "\n " + SQL);
                }
                c.SaveChanges();
            }

            if (exception != null)
            {
                throw exception;
            }
            return ItemsAffected;
        }

        public DataTable GetRows(string SQL)
        {
            DataTable mTable = new DataTable();
            Exception exception = null;
            using (var c = new CustomSQLProviderEntities(Connection))
            {
                try
                {
                    // Reads bypass the context's query API and use a plain command on its
                    // underlying connection, opening that connection first if needed.
                    DbConnection cnn = c.Database.Connection;
                    if (cnn.State != ConnectionState.Open)
                    {
                        cnn.Open();
                    }

                    using (DbCommand cmd = cnn.CreateCommand())
                    {

                        cmd.CommandText = SQL;
                        using (DbDataReader reader = cmd.ExecuteReader())
                        {

                            // DataTable.Load takes the columns and rows of the first result set; a
                            // query that matches nothing yields a table with columns and a
                            // Rows.Count of 0.
                            mTable.Load(reader);                            
                        }

                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                    string erroMessage = "";
                    erroMessage = ex.Message;
                    LogMessage(erroMessage + "\n " + SQL);
                }
                                
            }

            if (exception != null)
            {
                throw exception;
            }
            return mTable;
        }

        #endregion
        
        #region private methods

        /// <summary>
        /// Writes only when a logger was injected and reports logging as enabled; otherwise the
        /// message is dropped.
        /// </summary>
        void LogMessage(string s)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(s, 
                                "SQL Data Provider",
                                Priority.Highest,
                                0,
                                TraceEventType.Information);
            }

        }

        #endregion


    }
}
