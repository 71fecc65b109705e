using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using PriraVik.Database.BaseDBContext;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Narrow context for brokers and the users, groups and addresses they reference.
    /// </summary>
    public class BrokerEntities : BaseContext<BrokerEntities>
    {
        public DbSet<Broker> Broker { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        /// <summary>
        /// This must be named the same as the type name of the 
        /// address addin class for the containment relationship.
        /// </summary>
        public DbSet<ContactAddress> Addresses { get; set; }

        /// <summary>
        /// The context takes ownership of the supplied connection and disposes it with itself.
        /// </summary>
        public BrokerEntities(DbConnection con)
            : base(con, true)
        {
            // Set in every constructor so this context never creates or migrates the database;
            // schema changes are left to the full context.
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<BrokerEntities>());
        }

        // required for the database initializer
        public BrokerEntities()
            : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<BrokerEntities>());
        }

        /// <summary>
        /// Same connection logic as the full context: a new connection from saved default settings,
        /// or an error if they cannot be read.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    var con = new Client.Infrastructure.Settings.DatabaseConnection();
                    con.Load(Client.Infrastructure.Settings.SettingsImplementationLevel.Default, "");

                    var factory = DbProviderFactories.GetFactory(con.Provider);
                    var conCon = factory.CreateConnection();

                    conCon.ConnectionString = con.ConnectionString;

                    return conCon;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Unable to create the broker database connection.", ex);
                }
            }
        }
    }
}
