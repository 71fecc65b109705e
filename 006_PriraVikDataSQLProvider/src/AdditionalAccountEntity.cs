/*
 * Maps additional accounts, each linked to a sender and to two optional contact addresses, for
 * Entity Framework. The context over them either receives a connection or builds one from
 * operator-level database settings. Each constructor registers the same initializer for this
 * context type before the context is used.
 */
using System;
using System.Data.Common;
using System.Data.Entity;

using PriraVik.Client.Infrastructure.Settings;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    public class AdditionalAccountEntities : PriraVik.Database.BaseDBContext.BaseContext<AdditionalAccountEntities>
    {

        public DbSet<AdditionalAccount> AdditionalAccounts { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<ContactAddress> Addresses { get; set; }

        /// <summary>
        /// Takes the caller's connection. The provider below uses this form, so the settings are
        /// read once per provider rather than once per context.
        /// </summary>
        public AdditionalAccountEntities(DbConnection con)
            : base(con, true)
        {
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<AdditionalAccountEntities>());
        }

        /// <summary>
        /// The parameterless form reads the settings again on every construction, through the
        /// Connection property.
        /// </summary>
        public AdditionalAccountEntities()
            : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer(new NoDatabaseInitializer<AdditionalAccountEntities>());
        }

        /// <summary>
        /// Builds an unopened connection from the operator-level database settings. Any failure
        /// while loading settings or creating the provider is thrown with its cause.
        /// </summary>
        private static System.Data.Common.DbConnection Connection
        {
            get
            {
                try 
                {
                    DatabaseConnection c = new DatabaseConnection();
                    c.Load(SettingsImplementationLevel.Operator);
                    var providerFactory = DbProviderFactories.GetFactory(c.Provider);
                    var conn = providerFactory.CreateConnection();
                    conn.ConnectionString = c.ConnectionString;
                    return conn;
                }
                catch (Exception ex) 
                {
                    throw new InvalidOperationException("Unable to create the additional account database connection.", ex);
                }
            }
        }

    }


    public class AdditionalAccount : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }


        /// <summary>
        /// Names SenderID as the scalar key behind this navigation, so the two names must stay in
        /// step.
        /// </summary>
        [ForeignKey("SenderID")]
        public virtual Sender SenderRelationship { get; set; }

        /// <summary>
        /// Nullable, so an account may have no billing address row. The BillingAddress navigation
        /// below is keyed on this value.
        /// </summary>
        public int? BillingAddressID { get; set; }

        public int? ShippingAddressID { get; set; }

        public int SenderID { get; set; }


        [ForeignKey("BillingAddressID")]
        public virtual ContactAddress BillingAddress { get; set; }

        [ForeignKey("ShippingAddressID")]
        public virtual ContactAddress ShippingAddress { get; set; }


        [MaxLength(70)]
        public string AccountNumber { get; set; }

        [MaxLength(15)]
        public string AccountType { get; set; }

        public bool BillToAccount { get; set; }

        /// <summary>
        /// Derived from InjectionIndex and never set by callers. Null or any negative index gives
        /// false: -1 gives false and 0 gives true.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                return InjectionIndex.HasValue && InjectionIndex.Value > -1;
            }
        }

        public int? InjectionIndex { get; set; }
    }

}
