/*
 * Defines an Entity Framework context over the IOR, user, group and address sets, plus the IORItem
 * entity stored in the IOR set. A context is built either from a connection the caller passes in
 * or from one created on demand from the user-level database settings, using the provider factory
 * those settings name. IORItem's attributes set the key, required column and maximum lengths, and
 * its Encrypt flag is computed from InjectionIndex.
 */
using System;
using PriraVik.Database.BaseDBContext;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Settings;
namespace PriraVik.Data.SQLProvider
{
    public class IOREntities : BaseContext<IOREntities>
    {
        public DbSet<IORItem> IOR { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        public DbSet<ContactAddress> Addresses { get; set; }
      
        /// <summary>
        /// Uses the given connection as it is; nothing here opens it or checks its provider.
        /// </summary>
        public IOREntities(DbConnection con)
            : base(con, true)
        {
            System.Data.Entity.Database.SetInitializer<BrokerEntities>(new NoDatabaseInitializer<BrokerEntities>());
        }

        /// <summary>
        /// Reads the static Connection property on every construction, so each context gets a newly
        /// created connection built from the settings saved at that moment.
        /// </summary>
        public IOREntities()
            : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer<BrokerEntities>(new NoDatabaseInitializer<BrokerEntities>());
        }

        /// <summary>
        /// Builds a fresh connection from the user-level settings. Any failure is thrown with its
        /// cause.
        /// </summary>
        static DbConnection Connection
        {

            get
            {
                try
                {
                    DatabaseConnection c = new DatabaseConnection();
                    c.Load(SettingsImplementationLevel.User);
                    DbProviderFactory _fact = DbProviderFactories.GetFactory(c.Provider);
                    DbConnection con = _fact.CreateConnection();
                    con.ConnectionString = c.ConnectionString;
                    return con;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Unable to create the IOR database connection.", ex);
                }
            }
        }
    }
    public class IORItem : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }
        [MaxLength(40)]
        [Required]
        public string BusinessCode { get; set; }

      

        [MaxLength(40)]
        public string BrokerName { get; set; }
        [MaxLength(15)]
        public string BrokerPhoneNumber { get; set; }
        [MaxLength(70)]
        public string TaxID { get; set; }
        [MaxLength(70)]
        public string AccountNumber { get; set; }
        [MaxLength(70)]
        public string ThirdPartyAccountNumber { get; set; }
        /// <summary>
        /// Non-nullable key column for Address, linked through the ForeignKey attribute below.
        /// </summary>
        public int ContactID { get; set; }
        [ForeignKey("ContactID")]
        public ContactAddress Address { get; set; }

        public bool Encrypt
        {
            get
            {
                // True only for a non-negative index: null or -1 gives false, 0 gives true.
                if (InjectionIndex.HasValue && InjectionIndex.Value > -1) return true;
                return false;
            }
        }
        public int? InjectionIndex { get; set; }
    }
}
