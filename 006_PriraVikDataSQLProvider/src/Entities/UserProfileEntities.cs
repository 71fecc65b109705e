/*
 * Entity Framework context exposing user profiles, their items and default profiles as three sets.
 * It can be given a ready connection, or build one itself. In the latter case it loads the saved
 * DatabaseConnection settings, looks up the provider factory by the stored provider name, and
 * applies the stored connection string. Any failure on that path surfaces as an
 * InvalidOperationException that wraps the cause.
 */
using System;
using System.Data.Common;
using System.Data.Entity;

using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Data.SQLProvider.UserProfile;

namespace PriraVik.Data.SQLProvider.Entities
{
    public class UserProfileEntities : PriraVik.Database.BaseDBContext.BaseContext<UserProfileEntities>
    {
        public DbSet<PriraVik.Data.SQLProvider.UserProfile.UserProfile> UserProfiles { get; set; }

        public DbSet<PriraVik.Data.SQLProvider.UserProfile.UserProfileItem> UserProfileItems { get; set; }

        public DbSet<PriraVik.Data.SQLProvider.UserProfile.DefaultUserProfile> DefaultUserProfiles { get; set; }

        public UserProfileEntities(DbConnection con)
            : base(con, true)
        {
        }

        /// <summary>
        /// Uses the connection built from the saved DatabaseConnection settings.
        /// </summary>
        public UserProfileEntities()
            : base(Connection, true)
        {
        }

        /// <summary>
        /// Any failure while loading settings, finding the provider factory or setting the
        /// connection string is thrown with its cause.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    // Settings are read anew on every use of this property, so each parameterless
                    // construction gets its own new connection object.
                    DatabaseConnection settings = new DatabaseConnection();
                    settings.Load();

                    // Provider must name a registered ADO.NET provider; an unknown name makes
                    // GetFactory throw, and the catch below wraps that error.
                    var factory = DbProviderFactories.GetFactory(settings.Provider);
                    DbConnection conx = factory.CreateConnection();
                    conx.ConnectionString = settings.ConnectionString;
                    return conx;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Unable to create the user profile database connection.", ex);
                }
            }
        }
    }
}
