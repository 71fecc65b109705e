/*
 * Maps PELVAVIO address rows and their linked contact addresses through an Entity Framework
 * context. The context's connection comes either from the caller or from the saved database
 * connection settings.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Database.BaseDBContext;
using PriraVik.Languages;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Common;
using PriraVik.Data.SQLProvider;
namespace PELVAVIO.Shipping.DataProvider
{
    /// <summary>
    /// This is the Entity Framework context over the PELVAVIO address rows and their linked contact
    /// addresses.
    /// </summary>
    public class PELVAVIOAddressesEntities: BaseContext<PELVAVIOAddressesEntities>
    {


        public DbSet<PELVAVIOAddress> PELVAVIOAddresses { get; set; }
        public DbSet<ContactAddress> Addresses { get; set; }

        /// <summary>
        /// Uses the caller's connection, and the initializer is set again on each construction
        /// before the context is used.
        /// </summary>
        public PELVAVIOAddressesEntities(DbConnection con)
            : base(con, true)
        {
            System.Data.Entity.Database.SetInitializer<PELVAVIOAddressesEntities>(new NoDatabaseInitializer<PELVAVIOAddressesEntities>());
        }

        /// <summary>
        /// Builds its connection from the saved settings through the Connection property; when that
        /// fails, the base constructor receives null.
        /// </summary>
        public PELVAVIOAddressesEntities()
            : base(Connection, true)
        {
            System.Data.Entity.Database.SetInitializer<PELVAVIOAddressesEntities>(new NoDatabaseInitializer<PELVAVIOAddressesEntities>());
        }
        private static DbConnection Connection
        {
            get
            {
                // Loads the settings, asks the provider factory named in them for a connection and
                // sets its connection string. The connection is returned unopened, and any
                // exception is swallowed and turned into null.
                try
                {
                    var s = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
                    s.Load();
                    DbProviderFactory dbFactory = DbProviderFactories.GetFactory(s.Provider);
                    DbConnection con = dbFactory.CreateConnection();
                    con.ConnectionString = s.ConnectionString;
                    return con;
                }
                catch (Exception)
                {
                    return null;
                }
            }

        }

    }
    public class PELVAVIOAddress : BaseSecuredItem 
    {
        [Key]
        public int ID { get; set; }

        [Required]
        [MaxLength(50)]
        public string AddressID { get; set; }

        [MaxLength(700)]
        public string AccountNumber { get; set; }

        public bool VerificationCompleted { get; set; }

        [MaxLength(70)]
        public string TaxID { get; set; }

        public int ContactID { get; set; }

        /// <summary>
        /// Links Address to the contact row whose key is stored in ContactID.
        /// </summary>
        [ForeignKey("ContactID")]
        public ContactAddress Address { get; set; }

        [MaxLength(10)]
        public string AddressType { get; set; }

        [MaxLength(30)]
        public string AccountType { get; set; }
        
        /// <summary>
        /// True only when InjectionIndex has a value of zero or more: 0 gives true, while null or
        /// -1 give false.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                if (InjectionIndex.HasValue && InjectionIndex.Value > -1)
                    return true;
                else
                    return false;
            }
        }
        public int? InjectionIndex { get; set; }

    }

}
