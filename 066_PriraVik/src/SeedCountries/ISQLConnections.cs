/*
 * Runs raw SQL non-query commands against the database named in the public DatabaseConnection
 * settings. The constructor loads the connection string and provider name once. Each RunNonQuery
 * builds a fresh connection from the provider factory, wraps it in a CustomSQLProviderEntities
 * context, executes the command through Entity Framework, and disposes the context. SQL errors are
 * logged, and the call then returns 0.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Data.Common;
using System.Data.Entity;

namespace SeedCountries
{
    public class DatabaseSQL : ISQLConnection
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;
        private string _ConnectionString;
        private string _Provider;

        /// <summary>
        /// Every read creates a new, unopened connection from the factory for the configured
        /// provider, so each command gets its own connection.
        /// </summary>
        DbConnection Connection
        {
            get
            {
                DbProviderFactory factory = DbProviderFactories.GetFactory(_Provider);

                DbConnection c = factory.CreateConnection();
                c.ConnectionString = _ConnectionString;


                return c;
            }
        }
        void LogMessage(string s)
        {
            if (_Logger != null)
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(s, "SQL Data Provider", Priority.Low, 0, TraceEventType.Information);
                }
        }

        public int RunNonQuery(string SQL)
        {
            // Forwards with an empty argument array, so the SQL passed here must not contain
            // {0}-style placeholders.
            return RunNonQuery(SQL, new object[] { });
        }

        public int RunNonQuery(string SQL, params object[] op)
        {
            
            int result = 0;
            Exception saveException = null;
            using (CustomSQLProviderEntities entity = new CustomSQLProviderEntities(Connection))
            {
                try
                {
                    // ExecuteSqlCommand turns {0}, {1} and so on into parameters taken from op,
                    // and a null op is replaced by an empty array. The returned count is what the
                    // database reports.
                    result = entity.Database.ExecuteSqlCommand(SQL, op ?? new object[] { });
                }
                catch (Exception e)
                {

                    // On failure result stays 0 and the error is logged together with the SQL text
                    // instead of being thrown.
                    saveException = e;
                    string s = "";
                    s = e.Message;
                    LogMessage(s + "\n " + SQL);
                }
                // SaveChanges runs whether or not the command failed, before the using block
                // disposes the context.
                entity.SaveChanges();
            }
            return result;
        }

        public DatabaseSQL(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // load settings
            DatabaseConnection db = new DatabaseConnection();
            // Settings are read only here, so a changed connection setting takes effect only in a
            // new instance.
            db.Load(SettingsImplementationLevel.Public, "");
            _ConnectionString = db.ConnectionString;
            _Provider = db.Provider;
        }
    }
    /// <summary>
    /// A context built over a caller-supplied connection; RunNonQuery uses only its Database
    /// member.
    /// </summary>
    public class CustomSQLProviderEntities : BaseContext<CustomSQLProviderEntities>
    {
        public DbSet<User> Fake { get; set; }
       
        public CustomSQLProviderEntities(DbConnection con)
            : base(con, true)
        {
        }
    }
    public interface ISQLConnection
    {
        int RunNonQuery(string SQL);
    }
}
