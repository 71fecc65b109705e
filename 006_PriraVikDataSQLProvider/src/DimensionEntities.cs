/*
 * An Entity Framework context exposing Dimension, User and Group sets. It is built either on a
 * connection the caller supplies or on one created from the saved database connection settings.
 * Both constructors set NoDatabaseInitializer as the initializer for this context type.
 */
namespace PriraVik.Data.SQLProvider
{
    using System;
    using System.Data.Common;
    using Database.BaseDBContext;
    using Client.Infrastructure.Settings;

    public class DimensionEntities : BaseContext<DimensionEntities>
    {
        public System.Data.Entity.DbSet<Dimension> Dimensions { get; set; }
        public System.Data.Entity.DbSet<User> Users { get; set; }
        public System.Data.Entity.DbSet<Group> Groups { get; set; }

        public DimensionEntities(DbConnection con) : base(con, true)
        {
            // Database.SetInitializer is a static setting per context type, so each construction
            // replaces the same global value.
            System.Data.Entity.Database.SetInitializer<DimensionEntities>(new NoDatabaseInitializer<DimensionEntities>());
        }

        public DimensionEntities() : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer<DimensionEntities>(new NoDatabaseInitializer<DimensionEntities>());
        }

        private static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection dc = new DatabaseConnection();
                    dc.Load(); //Load Databaseconnection first since we need it to load the provider and connection
                    // dc.Provider is used as a provider invariant name; GetFactory throws when
                    // that provider is not registered, and the catch below wraps that failure.
                    DbProviderFactory dpf = DbProviderFactories.GetFactory(dc.Provider);
                    DbConnection con = dpf.CreateConnection();
                    con.ConnectionString = dc.ConnectionString;
                    // The connection is returned unopened, and Entity Framework opens it when it
                    // needs it.
                    return con;
                }
                catch (Exception ex)
                {
                    // Any failure in loading settings or creating the connection surfaces as
                    // InvalidOperationException, with the original kept as InnerException.
                    throw new InvalidOperationException("Unable to create the dimension database connection.", ex);
                }
            }
        }
    }
}
