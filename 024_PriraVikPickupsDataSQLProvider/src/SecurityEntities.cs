/*
 * Entity Framework context exposing the user, group, role and secured item tables. Both
 * constructors register NoDatabaseInitializer for this context type. The parameterless constructor
 * builds a new connection from the saved database settings on each construction and passes
 * contextOwnsConnection as true.
 */
using System;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Pickups.Data.SQLProvider
{
    public class SecurityEntities : PriraVik.Database.BaseDBContext.BaseContext<SecurityEntities>
    {
        public DbSet<ExternalGroupToInternalGroup> ExternalGroupToInternalGroups { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<GroupsRole> GroupsRoles { get; set; }
        public DbSet<Role> Roles { get; set; }
        public DbSet<RolesSecuredItem> RolesSecuredItems { get; set; }
        public DbSet<UserGroup> UserGroups { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<UsersRole> UsersRoles { get; set; }


        public SecurityEntities(DbConnection con)
            : base(con)
        {
            // SetInitializer is static per context type, so each construction registers it again
            // for every SecurityEntities instance.
            Database.SetInitializer<SecurityEntities>(new NoDatabaseInitializer<SecurityEntities>());
        }

        public SecurityEntities()
            : base(Connection, contextOwnsConnection: true)
        {
            Database.SetInitializer<SecurityEntities>(new NoDatabaseInitializer<SecurityEntities>());
        }

        /// <summary>
        /// Loads the provider name and connection string from the saved settings, gets that
        /// provider's factory from DbProviderFactories and creates a connection that is not yet
        /// open. Any exception inside is caught, and null is returned instead.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    var db = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
                    db.Load();

                    var dbFactory = DbProviderFactories.GetFactory(db.Provider);
                    var conn = dbFactory.CreateConnection();
                    conn.ConnectionString = db.ConnectionString;
                    return conn;
                }
                catch (Exception ext)
                {
                    return null;
                }
            }
        }

    }
}
