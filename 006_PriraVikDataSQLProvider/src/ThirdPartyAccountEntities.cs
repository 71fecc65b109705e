/*
 * Provides an Entity Framework context over third-party accounts, users, groups and contact
 * addresses. A caller may hand in its own connection, or use the parameterless constructor, which
 * builds one from the saved database settings through the static Connection property. Both
 * constructors pass true to the base context. Both also register the initializer for
 * HazMatEntities. Database.SetInitializer is static and per context type, so each construction
 * replaces that same registration again.
 */
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;
using System;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    public class ThirdPartyAccountEntities : BaseContext<ThirdPartyAccountEntities>
    {
        public DbSet<ThirdPartyAccount> ThirdPartyAccounts { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<ContactAddress> Addresses { get; set; }
        public ThirdPartyAccountEntities(DbConnection con) : base(con, true)
        {
            System.Data.Entity.Database.SetInitializer<HazMatEntities>(new NoDatabaseInitializer<HazMatEntities>());
        }
        /// <summary>
        /// The static Connection property is evaluated before the base constructor runs, so a
        /// settings failure surfaces here as InvalidOperationException.
        /// </summary>
        public ThirdPartyAccountEntities() : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer<HazMatEntities>(new NoDatabaseInitializer<HazMatEntities>());
        }

        /// <summary>
        /// Any failure while loading settings or creating the connection is thrown with its cause.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    // Settings are loaded again on every access, not cached.
                    DatabaseConnection dc = new DatabaseConnection();
                    dc.Load();
                    DbProviderFactory dbProviderFactory = DbProviderFactories.GetFactory(dc.Provider);
                    var conn = dbProviderFactory.CreateConnection();
                    conn.ConnectionString = dc.ConnectionString;
                    return conn;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Unable to create the third party account database connection.", ex);
                }
            }
        }
    }
}
