/*
 * Entity Framework context that exposes the FSMSFieldDescriptions table. It is built either from a
 * connection the caller supplies or, with no arguments, from a connection made from the
 * WebApp-level database settings.
 */
namespace SeedTransEditFields
{
    using System;
    using System.Data.Common;

    using PriraVik.Database.BaseDBContext;
    using PriraVik.Client.Infrastructure.Settings;

    public class AllEntities : BaseContext<AllEntities>
    {
        public System.Data.Entity.DbSet<FSMSFieldDescription> FSMSFieldDescriptions { get; set; }

        public AllEntities(DbConnection con) : base(con, true) { }

        public AllEntities() : base(Connection, true) { }

        /// <summary>
        /// Loads the WebApp settings, gets the provider factory by name and creates an unopened
        /// connection with the stored connection string. Any failure along the way returns null,
        /// and the parameterless constructor passes that null on to the base context.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection newsettings = new DatabaseConnection();
                    newsettings.Load( PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.WebApp );
                    DbProviderFactory fact = System.Data.Common.DbProviderFactories.GetFactory(newsettings.Provider);
                    DbConnection con = fact.CreateConnection();
                    con.ConnectionString = newsettings.ConnectionString;
                    return con;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
