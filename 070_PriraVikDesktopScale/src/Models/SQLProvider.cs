/*
 * Runs raw SQL against the database named in the global connection settings, either as a statement
 * returning an affected-row count or as a query loaded into a DataTable. The constructor reads the
 * provider name and connection string once. Each call then builds a fresh connection through the
 * matching ADO.NET provider factory and wraps it in a short-lived Entity Framework context.
 * Failures are logged together with the SQL text, and the exception is rethrown only after the
 * context has been disposed.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;
using Unity;
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Desktop.Scale.Models
{
    /// <summary>
    /// Entity Framework context built on a caller-supplied connection, exposing the Users and
    /// Groups sets.
    /// </summary>
    public class CustomSQLProviderEntities : BaseContext<CustomSQLProviderEntities>
    {

        public CustomSQLProviderEntities(DbConnection con) : base(con, true)
        { }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

    }
    public class SQLProvider
    {
        private IUnityContainer _Container;
        private ILogger _Logger;
        private string _ConnectionString;
        private string _Provider;

        /// <summary>
        /// Settings are loaded at Global level with an empty name, so every instance points at the
        /// same database.
        /// </summary>
        public SQLProvider(IUnityContainer container, ILogger logger)
        {
            _Container = container;
            _Logger = logger;
            DatabaseConnection dbcon = new DatabaseConnection();
            dbcon.Load(SettingsImplementationLevel.Global, "");
            _ConnectionString = dbcon.ConnectionString;
            _Provider = dbcon.Provider;
        }

        /// <summary>
        /// Each read returns a new, unopened connection, so no two calls share connection state.
        /// </summary>
        private DbConnection Connection
        {
            get
            {
                var connection = DbProviderFactories.GetFactory(_Provider).CreateConnection();
                connection.ConnectionString = _ConnectionString;
                return connection;
            }
        }

        /// <summary>
        /// Runs a non-query SQL statement against the underlying database.
        /// </summary>
        /// <param name="SQL">The SQL statement to run.</param>
        /// <returns>The number of rows effected by the SQL statement</returns>
        public int RunNonQuery(string SQL)
        {
            // The exception is held rather than thrown inside the using block, so the context is
            // disposed before the caller sees the error.
            int ret = 0;
            Exception Exp = null;
            using (var _context = new CustomSQLProviderEntities(Connection))
            {
                try
                {
                    // An empty parameter array means the SQL text is run exactly as passed, with
                    // no placeholders filled.
                    object[] parameterValues = new object[0];
                    ret = _context.Database.ExecuteSqlCommand(SQL, parameterValues);
                }
                catch (Exception exp)
                {
                    Exp = exp;
                    string err = "";
                    err = exp.Message;
                    LogMessage(err + "\n " + SQL);
                }
                // SaveChanges runs whether or not the command failed, before the stored exception
                // is rethrown.
                _context.SaveChanges();
            }
            if (Exp != null)
            {
                throw Exp;
            }
            return ret;
        }

        public DataTable GetRows(string SQL)
        {
            DataTable ret = new DataTable();
            Exception Exp = null;

            using (var _context = new CustomSQLProviderEntities(Connection))
            {
                try
                {
                    DbConnection connection = _context.Database.Connection;
                    // The context's connection starts out closed, so it is opened here before the
                    // raw command is created.
                    if (connection.State != ConnectionState.Open)
                        connection.Open();
                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = SQL;
                        using (var r = cmd.ExecuteReader())
                        {
                            // Load reads every result row and builds the columns from the reader's
                            // schema; a query with no rows yields an empty table.
                            ret.Load(r);
                        }
                    }
                }
                catch (Exception exp)
                {
                    Exp = exp;
                    string err = "";
                    err = exp.Message;
                    LogMessage(err + "\n " + SQL);
                }
            }
            if (Exp != null)
            {
                throw Exp;
            }

            return ret;
        }

        /// <summary>
        /// Messages are dropped when no logger was supplied or logging is turned off.
        /// </summary>
        private void LogMessage(string s)
        {
            if ((_Logger != null) && (_Logger.LoggingEnabled()))
            {
                _Logger.Log(s, "SQL Data Provider", Priority.Medium, 0, TraceEventType.Error);
            }
        }

    }
}
