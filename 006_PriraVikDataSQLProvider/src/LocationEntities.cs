using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;
using System;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Context for the country, state and city reference data; its initializer never creates the
    /// schema.
    /// </summary>
    public class LocationEntities : BaseContext<LocationEntities>
    {
        public DbSet<Country> Countries { get; set; }
        public DbSet<State> States { get; set; }
        public DbSet<City> Cities { get; set; }

        public LocationEntities(DbConnection con) : base(con, true)
        {
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<LocationEntities>());
        }

        /// <summary>
        /// Reads the connection from saved settings; a settings or provider failure is thrown with
        /// its cause.
        /// </summary>
        public LocationEntities() : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<LocationEntities>());
        }

        /// <summary>
        /// Same lookup as the address book context: a new, unopened connection each time, and an
        /// error on any failure.
        /// </summary>
        static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection dbc = new DatabaseConnection();
                    dbc.Load();

                    DbProviderFactory dbFactory
                       = DbProviderFactories.GetFactory(dbc.Provider);

                    DbConnection retVal
                          = dbFactory.CreateConnection();
                    retVal.ConnectionString = dbc.ConnectionString;
                    return retVal;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Unable to create the location database connection.", ex);
                }
            }
        }
    }
}
