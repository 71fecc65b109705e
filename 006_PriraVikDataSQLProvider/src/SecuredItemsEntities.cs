namespace PriraVik.Data.SQLProvider
{
	using Database.BaseDBContext;
	using PriraVik.Client.Infrastructure.Settings;
	using System;

	/// <summary>
	/// The DB context used for getting and setting the current secured items
	/// </summary>
	public class SecuredItemsEntities : BaseContext<SecuredItemsEntities>
	{
		public System.Data.Entity.DbSet<SecuredDatabaseItem>			SecuredTableItems			{ get; set; }


        /// <summary>
        /// The true argument is passed through to BaseContext for a caller-supplied connection.
        /// </summary>
        public SecuredItemsEntities(System.Data.Common.DbConnection con) : base(con, true)
        {
            System.Data.Entity.Database.SetInitializer<SecuredItemsEntities>(new NoDatabaseInitializer<SecuredItemsEntities>());


        }

        /// <summary>
        /// The parameterless form builds its connection from the stored settings, via Connection
        /// below.
        /// </summary>
        public SecuredItemsEntities() : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer<SecuredItemsEntities>(new NoDatabaseInitializer<SecuredItemsEntities>());
        }


        /// <summary>
        /// Reads the saved provider name and connection string and returns an unopened connection,
        /// or throws with the cause if loading or the factory lookup fails.
        /// </summary>
        private static System.Data.Common.DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection dbc = new DatabaseConnection();
                    dbc.Load();
                    System.Data.Common.DbProviderFactory dbf = System.Data.Common.DbProviderFactories.GetFactory(dbc.Provider);
                    System.Data.Common.DbConnection con = dbf.CreateConnection();
                    con.ConnectionString = dbc.ConnectionString;
                    return con;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Unable to create the secured items database connection.", ex);
                }
            }


        }

    }
}
