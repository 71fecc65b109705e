/*
 * Two Entity Framework code-first contexts are defined here, each over a hold record with the same
 * columns. One context maps the full record, including the shipment XML. The other maps a class
 * without that property, which its Table attribute pins to a table named HoldFileItems. Each
 * context can be built from a caller's DbConnection or from one made from loaded
 * DatabaseConnection settings. Each constructor installs a NoDatabaseInitializer, so EF never
 * creates or alters the existing schema.
 */
using System;
using System.Data.Common;
using System.Transactions;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration.Conventions;

using PriraVik.Database.BaseDBContext;
using PriraVik.Encryption;

using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Context that exposes users, groups and full hold rows, including the ntext ShipmentXML
    /// column.
    /// </summary>
    public class HoldFileEntities : BaseContext<HoldFileEntities>
    {
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<HoldFileItem> HoldFileItems { get; set; }

        // Constructors not normally declared in context
        public HoldFileEntities(System.Data.Common.DbConnection con) : base(con, true)
        {
            // With CodeFirst turn off creating and the schema as we already have it
            System.Data.Entity.Database.SetInitializer<HoldFileEntities>(new NoDatabaseInitializer<HoldFileEntities>());
        }

        /// <summary>
        /// The static Connection property is read before the base constructor runs. If settings or
        /// the provider fail, the base receives null instead of a connection.
        /// </summary>
        public HoldFileEntities() : base(Connection, true)
        {
            // With CodeFirst turn off creating and the schema as we already have it
            System.Data.Entity.Database.SetInitializer<HoldFileEntities>(new NoDatabaseInitializer<HoldFileEntities>());
        }

        // private worker
        private static DbConnection Connection
        {
            get
            {
                // Failures in any of these steps end in the catch below, including loading
                // settings, resolving the provider or creating the connection.
                try
                {
                    DatabaseConnection DBSettings = new DatabaseConnection();
                    DBSettings.Load();

                    // The provider invariant name must be registered with DbProviderFactories. An
                    // unknown name makes GetFactory throw, which is caught below.
                    DbProviderFactory factory = DbProviderFactories.GetFactory(DBSettings.Provider);

                    // Create a database connection
                    DbConnection Connection = factory.CreateConnection();
                    // The connection is created and given its string but is not opened here.
                    Connection.ConnectionString = DBSettings.ConnectionString;
                    return Connection;
                }
                catch (Exception)
                {
                    // The exception is discarded, so callers of the parameterless constructor get
                    // no error detail at this point.
                    return null;
                }
            }
        }
    }

    // Table for storing Holds in database
    public class HoldFileItem : BaseSecuredItem
    {
        /// <summary>
        /// Integer key, named ID, for each hold row.
        /// </summary>
        [Key]
        public int ID { get; set; }

        [MaxLength(40)]
        public string ShipmentID { get; set; }

        /// <summary>
        /// Required strings fail EF validation when empty as well as null. Address1, City and
        /// Country are set to empty by the constructor, so they need real values before
        /// SaveChanges.
        /// </summary>
        [Required]
        [MaxLength(40)]
        public string Address1 { get; set; }

        [Required]
        [MaxLength(40)]
        public string City { get; set; }

        [MaxLength(2)]
        public string State { get; set; }

        [MaxLength(15)]
        public string Zip { get; set; }

        [Required]
        [MaxLength(3)]
        public string Country { get; set; }

        [MaxLength(40)]
        public string Contact { get; set; }

        [MaxLength(40)]
        public string Company { get; set; }

        [MaxLength(40)]
        public string Reference { get; set; }

        [MaxLength(40)]
        public string PONumber { get; set; }

        [MaxLength(40)]
        public string InvoiceNumber { get; set; }

        [MaxLength(40)]
        public string TrackingNumber { get; set; }
        
        /// <summary>
        /// DateTime is a value type, so Required is always met. The constructor fills it with local
        /// time.
        /// </summary>
        [Required]
        public DateTime ProcessDate { get; set; }

        [Required]
        [MaxLength(130)]
        public string Service { get; set; }

        /// <summary>
        /// MaxLength with no argument allows the maximum size, and the column is typed as ntext to
        /// hold the whole shipment XML.
        /// </summary>
        [Required]
        [MaxLength()]
        [Column(TypeName="ntext")]
        public string ShipmentXML { get; set; }

        /// <summary>
        /// The constructor leaves this null, so it must be assigned before saving or validation
        /// rejects the row.
        /// </summary>
        [Required]
        [MaxLength(130)]
        public string UserName { get; set; }

        [MaxLength(130)]
        public string GroupName { get; set; }

        [MaxLength(40)]
        public string Address2 { get; set; }

        /// <summary>
        /// The constructor fills this with 32 hex characters, which fits within 40.
        /// </summary>
        [Required]
        [MaxLength(40)]
        public string HoldID { get; set; }

        /// <summary>
        /// The four-character limit holds the three-character default "XXX".
        /// </summary>
        [Required]
        [MaxLength(4)]
        public string ShipmentType { get; set; }

        [Required]
        public int Status { get; set; }

        [MaxLength(255)]
        public string Comment { get; set; }

        [MaxLength(40)]
        public string UniqueID { get; set; }

        /// <summary>
        /// Every string except UserName starts non-null. Status starts at 0 and Service starts as
        /// "Unknown".
        /// </summary>
        public HoldFileItem()
        {
            ShipmentID = "";
            InvoiceNumber = "";
            PONumber = "";
            Address1 = "";
            Address2 = "";
            GroupName = "";
            // A GUID string is 36 characters, and removing its 4 hyphens leaves 32, so each new
            // item gets a distinct compact HoldID.
            HoldID = Guid.NewGuid().ToString().Replace("-", "");
            ShipmentType = "XXX";
            Status = 0;
            City = "";
            State = "";
            Zip = "";
            Country = "";
            Contact = "";
            Company = "";
            Reference = "";
            TrackingNumber = "";
            // DateTime.Now is local time, so ProcessDate carries no time zone.
            ProcessDate = DateTime.Now;
            ShipmentXML = "";
            Service = "Unknown";
            Comment = "";
            UniqueID = "";
        }
    }

    /// <summary>
    /// This context has the same construction as HoldFileEntities. Its rows lack ShipmentXML, so
    /// queries through HoldFileNoXMLItems never read that column.
    /// </summary>
    public class HoldFileNoXMLEntities : BaseContext<HoldFileNoXMLEntities>
    {
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<HoldFileItemNoXML> HoldFileNoXMLItems { get; set; }

        // Constructors not normally declared in context
        public HoldFileNoXMLEntities(System.Data.Common.DbConnection con) : base(con, true)
        {
            // With CodeFirst turn off creating and the schema as we already have it
            System.Data.Entity.Database.SetInitializer<HoldFileNoXMLEntities>(new NoDatabaseInitializer<HoldFileNoXMLEntities>());
        }

        /// <summary>
        /// As in the other context, a null connection reaches the base when settings or the
        /// provider fail.
        /// </summary>
        public HoldFileNoXMLEntities() : base(Connection, true)
        {
            // With CodeFirst turn off creating and the schema as we already have it
            System.Data.Entity.Database.SetInitializer<HoldFileNoXMLEntities>(new NoDatabaseInitializer<HoldFileNoXMLEntities>());
        }

        // private worker
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection DBSettings = new DatabaseConnection();
                    DBSettings.Load();

                    // Resolution works the same way as in the first context. An unregistered
                    // provider name throws and is caught below.
                    DbProviderFactory factory = DbProviderFactories.GetFactory(DBSettings.Provider);

                    // Create a database connection
                    DbConnection Connection = factory.CreateConnection();
                    Connection.ConnectionString = DBSettings.ConnectionString;
                    return Connection;
                }
                catch (Exception)
                {
                    // Failure detail is dropped here too, and null is returned.
                    return null;
                }
            }
        }
    }

    // Table for storing Holds in database
    [Table("HoldFileItems")]
    public class HoldFileItemNoXML : BaseSecuredItem
    {
        /// <summary>
        /// Attributes mirror HoldFileItem field for field, minus ShipmentXML, so both classes
        /// describe the same columns.
        /// </summary>
        [Key]
        public int ID { get; set; }

        [MaxLength(40)]
        public string ShipmentID { get; set; }

        /// <summary>
        /// Empty strings fail Required here too. Address1, City and Country must be filled before
        /// saving.
        /// </summary>
        [Required]
        [MaxLength(40)]
        public string Address1 { get; set; }

        [Required]
        [MaxLength(40)]
        public string City { get; set; }

        [MaxLength(2)]
        public string State { get; set; }

        [MaxLength(15)]
        public string Zip { get; set; }

        [Required]
        [MaxLength(3)]
        public string Country { get; set; }

        [MaxLength(40)]
        public string Contact { get; set; }

        [MaxLength(40)]
        public string Company { get; set; }

        [MaxLength(40)]
        public string Reference { get; set; }

        [MaxLength(40)]
        public string PONumber { get; set; }

        [MaxLength(40)]
        public string InvoiceNumber { get; set; }

        [MaxLength(40)]
        public string TrackingNumber { get; set; }
        
        [Required]
        public DateTime ProcessDate { get; set; }

        [Required]
        [MaxLength(130)]
        public string Service { get; set; }

        /// <summary>
        /// UserName is not set by the constructor and must be assigned before SaveChanges.
        /// </summary>
        [Required]
        [MaxLength(130)]
        public string UserName { get; set; }

        [MaxLength(130)]
        public string GroupName { get; set; }

        [MaxLength(40)]
        public string Address2 { get; set; }

        [Required]
        [MaxLength(40)]
        public string HoldID { get; set; }

        [Required]
        [MaxLength(4)]
        public string ShipmentType { get; set; }

        [Required]
        public int Status { get; set; }

        [MaxLength(255)]
        public string Comment { get; set; }

        [MaxLength(40)]
        public string UniqueID { get; set; }

        /// <summary>
        /// Defaults match HoldFileItem's constructor, except that there is no ShipmentXML to
        /// initialise.
        /// </summary>
        public HoldFileItemNoXML ()
        {
            ShipmentID = "";
            InvoiceNumber = "";
            PONumber = "";
            Address1 = "";
            Address2 = "";
            GroupName = "";
            // This generates a fresh 32-character hex HoldID for each new instance.
            HoldID = Guid.NewGuid().ToString().Replace("-", "");
            ShipmentType = "XXX";
            Status = 0;
            City = "";
            State = "";
            Zip = "";
            Country = "";
            Contact = "";
            Company = "";
            Reference = "";
            TrackingNumber = "";
            ProcessDate = DateTime.Now;
            Service = "Unknown";
            Comment = "";
            UniqueID = "";
        }
    }
}
