/*
 * Generic Entity Framework 6 DbContext base whose constructors all switch off database
 * initialization for TContext, so no create or migrate step runs against the database. Connections
 * come either from an existing DbConnection or are built from a provider invariant name plus a
 * connection string.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;




namespace PriraVik.Database.BaseDBContext
{
  public class BaseContext<TContext> : DbContext
    where TContext : DbContext
  {
    protected BaseContext()
    {
      Initialize();
    }

    public BaseContext(DbConnection con) : base(con, true)
    {
      Initialize();
    }


    /// <summary>
    /// 006's SmartPostEntities and SettingsEntities pass enableLazyLoading by name.
    /// </summary>
    public BaseContext(DbConnection con, bool contextOwnsConnection = true, bool enableLazyLoading = true) : base(con, contextOwnsConnection)
    {
      Initialize();
      Configuration.LazyLoadingEnabled = enableLazyLoading;
    }


    public BaseContext(string provider, string connectionString) : base(GetConnection(provider, connectionString), true)
    {
      Initialize();
    }


    private void Initialize()
      {
      // Passing null removes the initializer registered for the TContext type; the setting is
      // global per type, so repeating it on each construction is harmless.
      System.Data.Entity.Database.SetInitializer<TContext>(null);
    }


    private static DbConnection GetConnection(string Provider, string ConnectionString)
    {
      DbConnection conn = DbProviderFactories.GetFactory(Provider).CreateConnection();
      conn.ConnectionString = ConnectionString;
      return conn;
    }


  }
}
