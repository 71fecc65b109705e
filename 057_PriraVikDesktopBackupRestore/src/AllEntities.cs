/*
 * Defines an Entity Framework context over Users and Groups, built on the project's base context.
 * One constructor takes a connection supplied by the caller, and the parameterless one leaves
 * setup to the base class. A private static property can also build a connection from the settings
 * saved at local machine level, picking the provider factory by its invariant name.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database;
using PriraVik.Database.BaseDBContext;
using System;
using System.Data.Common;


namespace PriraVik.Desktop.BackupRestore
{
    public class AllEntities : PriraVik.Database.BaseDBContext.BaseContext<AllEntities>
    {
        public System.Data.Entity.DbSet<PriraVik.Database.BaseDBContext.User> Users { get; set; }
        public System.Data.Entity.DbSet<PriraVik.Database.BaseDBContext.Group> Groups { get; set; }

        public AllEntities(System.Data.Common.DbConnection con) : base(con, true)
        {}

        public AllEntities() 
        {
        }

        /// <summary>
        /// Each read builds a new connection that has not been opened, so the caller must open and
        /// dispose it. Callers must also handle null, because any exception while loading settings,
        /// finding the factory or setting the connection string is swallowed.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    var db = new DatabaseConnection();
                    db.Load(SettingsImplementationLevel.LocalMachine, "");
                    var provider = DbProviderFactories.GetFactory(db.Provider);
                    var con = provider.CreateConnection();
                    con.ConnectionString = db.ConnectionString;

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
