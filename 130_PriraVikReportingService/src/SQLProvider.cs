/*
 * Runs raw SQL text against the configured database through a CustomSQLProviderEntities context,
 * either as a command returning an affected-row count or as a query loaded into a DataTable. The
 * connection string and provider are read once in the constructor, and each call builds a fresh
 * connection from them. Failures are logged together with the SQL text and rethrown once the
 * context has been disposed.
 */
using Infrastructure = PriraVik.Reporting.Service;
using System;
using System.Data;
using System.Data.Common;


using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;




using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Data.SQLProvider;



namespace PriraVik.Reporting.Service
{
    public class SQLProvider : ISQLConnection
    {
        
        #region Required properties for backbone functionality.
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        /// <summary>
        /// May be null; LogMessage checks it before logging.
        /// </summary>
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;


        #endregion

       


        public SQLProvider(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            DatabaseConnection SQLConfig = new DatabaseConnection();
            SQLConfig.Load();
            _ConnectionString = SQLConfig.ConnectionString;
            _Provider = SQLConfig.Provider;
        }


        private string _ConnectionString;
        private string _Provider;
        public System.Data.Common.DbConnection Connection
        {
            get
            {
                // Each access creates a new unopened connection; nothing is shared between calls.
                DbProviderFactory factory = DbProviderFactories.GetFactory(_Provider);
                var conn = factory.CreateConnection();
                conn.ConnectionString = _ConnectionString;
                    return conn;
            }
        }

        public int RunNonQuery(string SQL)
        {
            int ret = 0;
            Exception ex = null;

            using (Infrastructure.CustomSQLProviderEntities entity = new Infrastructure.CustomSQLProviderEntities(Connection))
            {
                try
                {
                    // Returns the affected-row count the provider reports for the command.
                    ret = entity.Database.ExecuteSqlCommand(SQL);
                }
                
                catch (Exception exc)
                {
                    // The exception is held and rethrown only after the using block, so the
                    // context is disposed first.
                    ex = exc;
                    var execMessage = "";
                    execMessage = exc.Message;
                    LogMessage(execMessage + "\n " + SQL);
                }
                entity.SaveChanges();
            }

            if (!(ex == null))
                throw ex;

            return ret;
        }

        public System.Data.DataTable GetRows(string SQL)
        {
            System.Data.DataTable ret = new System.Data.DataTable();
            Exception ex = null;

            using (Infrastructure.CustomSQLProviderEntities entity = new Infrastructure.CustomSQLProviderEntities(Connection))
            {

                try
                {
                    var conn = entity.Database.Connection;
                    // The context's connection may still be closed here, so it is opened before
                    // creating the command; an already open connection is reused.
                    if (!(conn.State == ConnectionState.Open))
                        conn.Open();
                    using (var cmd = conn.CreateCommand())
                    {
                        // custom sql here

                        cmd.CommandText = SQL;

                        using (var reader = cmd.ExecuteReader())
                        {
                            // Load builds columns from the reader's schema, so a query returning
                            // no rows still gives a table with those columns.
                            ret.Load(reader);
                        }
                    }
                }
                catch (Exception exc)
                {
                    ex = exc;
                    var execMessage = "";
                    execMessage = exc.Message;
                    LogMessage(execMessage + "\n " + SQL);
                }
            }

            if (!(ex == null))
                throw ex;

            return ret;
        }

        private void LogMessage(string s)
        {
            // Nothing is logged when there is no logger or logging is off, but callers still
            // rethrow the exception.
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(s, "SQL Data Provider", Priority.High, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }
    }
}
