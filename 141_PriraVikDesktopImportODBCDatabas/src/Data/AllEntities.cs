namespace PriraVik.Desktop.Import.ODBCDatabase.Data
{
    using PriraVik.Client.Infrastructure.Settings;
    using PriraVik.Database.BaseDBContext;
    using System;
    using System.Data.Common;
    using System.Data.Entity;

    public class AllEntities : BaseContext<AllEntities>
    {
        public DbSet<DataProviderType> DataProviderTypes { get; set; }
        public DbSet<DataProviderTypeVerb> DataProviderTypeVerbs { get; set; }

        public AllEntities(DbConnection con)
            : base(con, true)
        {
        }

        public AllEntities()
            : base(Connection, true)
        {
        }
        /// <summary>
        /// Builds a connection from the saved system setting and its provider name. Any failure,
        /// such as an unloadable setting or an unknown provider name, makes this return null, and
        /// that null is what the base context receives.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                //  The system connection setting is what the base context gets its connection from,
                //  so a DbConnection is built here in the same manner that the system does it.
                try
                {
                    DatabaseConnection DBConnection = new DatabaseConnection();
                    DBConnection.Load();
                    DbProviderFactory dbProviderFactory = System.Data.Common.DbProviderFactories.GetFactory(DBConnection.Provider);
                    DbConnection conn = dbProviderFactory.CreateConnection();
                    conn.ConnectionString = DBConnection.ConnectionString;
                    return conn;
                }
                catch (Exception)
                {
                    return null;
                }

            }
        }
    }
}
