/*
 * Entity Framework context over the reference, user and group tables. It is built either on a
 * connection the caller passes in or on one made from the saved connection settings. Both
 * constructors register NoDatabaseInitializer for HazMatEntities before the context is used.
 */
using PriraVik.Client.Infrastructure.Settings;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    public class ReferenceEntities : PriraVik.Database.BaseDBContext.BaseContext<ReferenceEntities>
    {
        /// <summary>
        /// The table that ReferenceProvider queries, adds to and removes from.
        /// </summary>
        public DbSet<ReferenceItem> References { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public ReferenceEntities(DbConnection con) : base(con,true)
        {
            System.Data.Entity.Database.SetInitializer<HazMatEntities>(new NoDatabaseInitializer<HazMatEntities>());

        }
        /// <summary>
        /// Calls the static Connection getter, which reloads the saved settings each time a context
        /// is created this way.
        /// </summary>
        public ReferenceEntities() : base(Connection,true)
        {
            System.Data.Entity.Database.SetInitializer<HazMatEntities>(new NoDatabaseInitializer<HazMatEntities>());
        }

        /// <summary>
        /// Builds a fresh connection from the saved connection settings on every call; any failure
        /// while loading settings or resolving the provider is thrown with its cause.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {

                try
                {
                    DatabaseConnection con = new DatabaseConnection();
                    con.Load();
                    // The provider name from settings picks the ADO.NET factory; an unregistered
                    // name throws here and is wrapped below with the original as its inner
                    // exception.
                    DbProviderFactory factory = DbProviderFactories.GetFactory(con.Provider);
                    DbConnection connection = factory.CreateConnection();
                    connection.ConnectionString = con.ConnectionString;

                    return connection;
                }
                catch (System.Exception ex)
                {
                    throw new System.InvalidOperationException("Unable to create the reference database connection.", ex);
                }
            }

        }

    }

}
