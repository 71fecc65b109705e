/*
 * Defines the context for the user, group and role tables, with one DbSet for each of the eight
 * entity types. Every set works over the single connection given to the public constructor, which
 * passes it to BaseContext. The private Connection property can build a connection from saved
 * settings, but it returns null on failure instead of throwing.
 */
using PriraVik.Database.BaseDBContext;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// The DB context used for accessing the current user security models.  
    /// This is the core of PriraVik Haz Mat's user, role and group architecture.
    /// </summary>
    public class SecurityEntities : BaseContext<SecurityEntities>
    {
        public DbSet<ExternalGroupToInternalGroup>              ExternalGroupToInternalGroups       { get; set; }

        public DbSet<Group>                                     Groups                              { get; set; }

        public DbSet<GroupsRole>                                GroupsRoles                         { get; set; }

        public DbSet<Role>                                      Roles                               { get; set; }

        public DbSet<RolesSecuredItem>                          RolesSecuredItems                   { get; set; }

        public DbSet<UserGroup>                                 UserGroups                          { get; set; }

        public DbSet<User>                                      Users                               { get; set; }

        public DbSet<UsersRole>                                 UsersRoles                          { get; set; }


        /// <summary>
        /// This is the only constructor, so any code that creates the context must supply the
        /// connection.
        /// </summary>
        public SecurityEntities(System.Data.Common.DbConnection con) : base(con) { }

        /// <summary>
        /// Builds a connection from the saved provider name and connection string. Any failure in
        /// loading the settings, finding the provider factory or creating the connection is
        /// swallowed, and null is returned.
        /// </summary>
        private static System.Data.Common.DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection dbc = new DatabaseConnection();
                    dbc.Load();
                    // The provider name selects a registered DbProviderFactory, whose
                    // CreateConnection returns a connection that is not yet open.
                    System.Data.Common.DbProviderFactory dbf = System.Data.Common.DbProviderFactories.GetFactory(dbc.Provider);
                    System.Data.Common.DbConnection con = dbf.CreateConnection();
                    con.ConnectionString = dbc.ConnectionString;
                    return con;
                }
                catch (Exception) { }
                return null;
            }
        }

    }
}
