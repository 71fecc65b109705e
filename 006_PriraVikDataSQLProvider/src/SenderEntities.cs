/*
 * Entity Framework context that exposes senders together with users, groups, addresses, FSMS
 * servers, additional sender information and additional accounts. As with SeedEntities, it runs
 * over either a connection the caller supplies or one built from the saved settings.
 */
using System;

using System.Data.Common;
using System.Data.Sql;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;




namespace PriraVik.Data.SQLProvider
{
    public class SenderEntities : BaseContext<SenderEntities>
    {
   
        #region "Constructor"
        /// <summary>
        /// Establish the connection to the database
        /// </summary>
        /// <param name="con">The database connection</param>
        public SenderEntities(DbConnection con) : base(con,true)
        {           
        }

        /// <summary>
        /// The settings-based connection throws on any load failure, before the base class is
        /// reached.
        /// </summary>
        public SenderEntities() : base(Connection,true)
        {            
        }

        
        #endregion

        #region "DataSets"      

        /// <summary>
        /// Sender rows reference ContactAddress and FSMSServer entries through foreign keys, so
        /// those sets live in the same context.
        /// </summary>
        public DbSet<Sender> Senders { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<ContactAddress> Addresses { get; set; }
        public DbSet<FSMSServer> FSMSServers { get; set; }
        public DbSet<SenderAdditionalInformation> SenderAdditionalInformation { get; set; }
        public DbSet<AdditionalAccount> AdditionalAccounts { get; set; }
        #endregion


        #region "Database Support"
        /// <summary>
        /// Loads the settings from storage on each call and builds an unopened connection through
        /// the registered provider factory. Any failure, such as an unknown provider name, is
        /// rethrown as InvalidOperationException carrying the original cause.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection s = new DatabaseConnection();
                    ((BaseSettingClass)s).Load();
                    DbProviderFactory f = DbProviderFactories.GetFactory(s.Provider);                
                    DbConnection c = f.CreateConnection();
                    c.ConnectionString = s.ConnectionString;                
                    return c;
                }
                catch (System.Exception ex)
                {
                   throw new InvalidOperationException("Unable to create the sender database connection.", ex);
                }
            }
        }
        #endregion

    }
}
