/*
 * Entity Framework 6 context over the address book tables: entries, their contact addresses,
 * users, groups and additional information rows. It opens either on a connection the caller passes
 * in, or on one built from saved DatabaseConnection settings. Both constructors register
 * NoDatabaseInitializer for this context type.
 */
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Database.BaseDBContext;
using System;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    public class AddressBookEntities : BaseContext<AddressBookEntities>
    {
        public DbSet<AddressBook> AddressBook { get; set; }
        public DbSet<ContactAddress> Addresses { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<AddressBookAdditionalInformation> AddressBookAdditionalInformation { get; set; }

        public AddressBookEntities(DbConnection con) : base(con, true)
        {
            // SetInitializer is a static, per-type setting; it replaces EF's default
            // create-if-missing initializer and is set again on each construction.
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<AddressBookEntities>());
        }

        /// <summary>
        /// Opens from the saved client settings; if loading those settings fails, the error is
        /// thrown with its cause.
        /// </summary>
        public AddressBookEntities() : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<AddressBookEntities>());
        }        
        /// <summary>
        /// Builds a new, unopened connection on every read. Load fills the settings, the Provider
        /// name picks the DbProviderFactory, and the factory's connection gets the stored
        /// connection string. Any failure is rethrown as InvalidOperationException, with the
        /// original as its inner exception.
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
                    throw new InvalidOperationException("Unable to create the address book database connection.", ex);
                }
            }
        }
    }
}
