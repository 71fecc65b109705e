/*
 * Entity Framework context over the FSMSFieldDescriptions table. One constructor takes a
 * connection supplied by the caller. The other builds a connection from the saved database
 * settings through the provider factory named in those settings. Both constructors pass true to
 * the shared base context.
 */
using PriraVik.Desktop.TransEdit.DataProviders;
using PriraVik.Desktop.TransEdit.Models;
using System;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;
using System.Data.Entity;
using System.Data.SqlClient;

namespace PriraVik.Desktop.TransEdit
{
    public class AllEntities : PriraVik.Database.BaseDBContext.BaseContext<AllEntities>
    {
        public DbSet<FSMSFieldDescription> FSMSFieldDescriptions { get; set; }

        public AllEntities(System.Data.Common.DbConnection con) : base(con, true) { }

        /// <summary>
        /// The connection comes from the static Connection property below, so it is null whenever
        /// the settings or the provider could not be loaded.
        /// </summary>
        public AllEntities() : base(Connection, true) { }

        private static System.Data.Common.DbConnection Connection
        {
            get
            {

                try
                {
                    PriraVik.Client.Infrastructure.Settings.DatabaseConnection ds = new Client.Infrastructure.Settings.DatabaseConnection();
                    ds.Load();
                    // The provider string loaded from the settings picks the factory, and that
                    // factory sets the type of connection that is created.
                    var providerFactory = System.Data.Common.DbProviderFactories.GetFactory(ds.Provider);
                    var connection = providerFactory.CreateConnection();
                    connection.ConnectionString = ds.ConnectionString;
                    return connection;

                }
                catch (Exception)
                {
                    // Any failure while loading the settings, resolving the factory or creating
                    // the connection ends up here as null instead of an exception.
                    return null;
                }
            }
        }
    }
}
