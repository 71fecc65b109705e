/*
 * Runs raw SQL statements against the configured database, either blocking or awaited, through a
 * LocationEntities context. The constructor reads the connection string and provider name once.
 * Each call then gets a new connection from the Connection property, passes it to a fresh context,
 * executes the statement, saves changes and returns the affected-row count. A failed statement is
 * logged together with its SQL text, then rethrown to the caller.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Data.Common;
using System.Threading.Tasks;

namespace PriraVik.Data.SQLProvider
{
    public class SQLProvider : IDatabaseSQLProvider
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _ConnectionString;
        private string _Provider;

        /// <summary>
        /// Settings are read only here, so changes to the stored connection after construction are
        /// not seen by this instance.
        /// </summary>
        public SQLProvider(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            DatabaseConnection dc = new DatabaseConnection();
            dc.Load();
            _ConnectionString = dc.ConnectionString;
            _Provider = dc.Provider;
        }

        /// <summary>
        /// Each read builds a new, unopened connection from the stored provider and connection
        /// string. An unregistered provider name makes GetFactory throw.
        /// </summary>
        private DbConnection Connection
        {
            get
            {
                DbProviderFactory dbProviderFactory = DbProviderFactories.GetFactory(_Provider);
                var conn = dbProviderFactory.CreateConnection();
                conn.ConnectionString = _ConnectionString;
                return conn;
            }
        }

        /// <summary>
        /// Returns the count reported by ExecuteSqlCommand; for example, an UPDATE touching 3 rows
        /// returns 3.
        /// </summary>
        public int RunNonQuery(string SQL)
        {
            int i = 0;
            using (var db = new LocationEntities(Connection))
            {
                try
                {
                    i = db.Database.ExecuteSqlCommand(SQL);
                }
                catch (Exception ex)
                {
                    string s = "";
                    s = ex.Message;
                    // The logged text is the error message, then a line break, then the statement,
                    // for example "Invalid object name 'X'.\n UPDATE X SET ...".
                    LogMessage(s + "\n " + SQL);
                    throw;
                }
                // Reached only after the statement succeeded, because the rethrow above skips it.
                db.SaveChanges();
            }

            return i;
        }

        public async Task<int> RunNonQueryAsync(string SQL)
        {
            // Same rule as RunNonQuery: failures are logged and rethrown.
            int i = 0;

            using (var db = new LocationEntities(Connection))
            {
                try
                {
                    // The using block keeps the context alive until the awaited command has
                    // finished.
                    i = await db.Database.ExecuteSqlCommandAsync(SQL);
                }
                catch (Exception ex)
                {
                    string s = "";
                    s = ex.Message;
                    LogMessage(s + "\n " + SQL);
                    throw;
                }
                db.SaveChanges();
            }
            return i;
        }
        private void LogMessage(
         string s)
        {
            // Without a logger or with logging off, failures are not logged.
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                // Every entry goes out with the same category and low priority.
                _Logger.Log(
                      s
                    , "Database SQL Statement"
                    , Priority.Low);
            }
        }
    }
}
