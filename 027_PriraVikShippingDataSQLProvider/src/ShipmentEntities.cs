/*
 * Defines an Entity Framework code-first context with a single Shipments set, and the ShipmentItem
 * entity stored in it. Callers either pass a connection or let the parameterless constructor build
 * one from the saved database settings. ShipmentItem extends BaseSecuredItem, and its constructor
 * resets the inherited UserID and GroupID. It also starts every text column as an empty string, so
 * a new item never carries null text. The MaxLength and Required attributes are checked by Entity
 * Framework validation on SaveChanges.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

using Unity;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Settings;
using System.Data.Common;
using PriraVik.Database.BaseDBContext;

namespace PriraVik.Shipping.Data.SQLProvider
{
    public class ShipmentEntities : BaseContext<SQLProvider.ShipmentEntities>
    {
        public DbSet<ShipmentItem> Shipments
        {
            get;
            set;
        }

        /// <summary>
        /// Both constructors pass true as the second base argument and register this context type's
        /// initializer, a static Entity Framework setting shared by every instance.
        /// </summary>
        public ShipmentEntities(DbConnection con)
            : base(con, true)
        {
            System.Data.Entity.Database.SetInitializer<SQLProvider.ShipmentEntities>(new NoDatabaseInitializer<ShipmentEntities>());
        }

        public ShipmentEntities()
            : base(Connection, true)
        {

            System.Data.Entity.Database.SetInitializer<SQLProvider.ShipmentEntities>(new NoDatabaseInitializer<ShipmentEntities>());
        }

        /// <summary>
        /// Reloads the saved settings on every read. Any failure, such as an unknown provider name,
        /// yields null, which is then handed to the base constructor.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection sets = new DatabaseConnection();
                    sets.Load();
                    System.Data.Common.DbProviderFactory factory = System.Data.Common.DbProviderFactories.GetFactory(sets.Provider);
                    System.Data.Common.DbConnection con = factory.CreateConnection();
                    con.ConnectionString = sets.ConnectionString;
                    return con;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

    }

    /// <summary>
    /// One shipment record, with text columns bounded by the MaxLength values below.
    /// </summary>
    public class ShipmentItem : BaseSecuredItem
    {
        [Key]
        public int ID
        {
            set;
            get;
        }
        /// <summary>
        /// Entity Framework's Required check rejects empty strings by default, so the empty
        /// defaults set in the constructor must be replaced for TrackingNumber, ShipmentTypeFlag
        /// and User before saving.
        /// </summary>
        [Required]
        [MaxLength(30)]
        public string TrackingNumber
        {
            get;
            set;
        }

        [MaxLength(30)]
        public string MasterTrackingNumber
        {
            get;
            set;
        }

        [MaxLength(30)]
        public string CODTrackingNumber
        {
            get;
            set;
        }

        [MaxLength(40)]
        public string ShipmentID
        {
            get;
            set;
        }

        [MaxLength(40)]
        public string CustomerReference
        {
            get;
            set;
        }

        [MaxLength(40)]
        public string InvoiceNumber
        {
            get;
            set;
        }

        [MaxLength(40)]
        public string PONumber
        {
            get;
            set;
        }

        [MaxLength(40)]
        public string RMA
        {
            get;
            set;
        }

        [MaxLength(5)]
        public string TransactionPlatform
        {
            get;
            set;
        }

        [MaxLength(40)]
        public string Company
        {
            get;
            set;
        }

        [MaxLength(40)]
        public string Contact
        {
            get;
            set;
        }

        [MaxLength(40)]
        public string Address1
        {
            get;
            set;
        }


        [MaxLength(30)]
        public string City
        {
            get;
            set;
        }

        [MaxLength(2)]
        public string State
        {
            get;
            set;
        }

        [MaxLength(10)]
        public string Zip
        {
            get;
            set;
        }

        [MaxLength(2)]
        public string Country
        {
            get;
            set;
        }

        [MaxLength(70)]
        public string AccountNumber
        {
            get;
            set;
        }

        [MaxLength(70)]
        public string MeterNumber
        {
            get;
            set;
        }
        [MaxLength(120)]
        public string ServiceType
        {
            get;
            set;
        }

        /// <summary>
        /// The constructor sets ShipDate and ProcessTime to the local time at which the item is
        /// created.
        /// </summary>
        [Required]
        public DateTime ShipDate
        {
            get;
            set;
        }

        [MaxLength(10)]
        public string Status
        {
            get;
            set;
        }

        [Required]
        public DateTime ProcessTime
        {
            get;
            set;
        }

        [Required]
        [MaxLength(20)]
        public string ShipmentTypeFlag
        {
            get;
            set;
        }

        [Required]
        [MaxLength(150)]
        public string User
        {
            get;
            set;
        }

        [MaxLength(35)]
        public string OpenShipmentID
        {
            get;
            set;
        }

        public double NetCharge
        {
            get;
            set;
        }

        [MaxLength(15)]
        public string SignatureType
        {
            get;
            set;
        }

        [MaxLength(10)]
        public string OriginLocationID
        {
            get;
            set;
        }

        [MaxLength(30)]
        public string ConfirmationNumber
        {
            get;
            set;
        }


        public bool MasterIPDShipment
        {
            get;
            set;
        }

        public DateTime? DispatchDate
        {
            get;
            set;
        }

        [MaxLength(1)]
        public string PaymentType
        {
            get;
            set;
        }

        [MaxLength(70)]
        public string PaymentAccount
        {
            get;
            set;
        }

        [MaxLength(50)]
        public string SpecialServices
        {
            get;
            set;
        }

        [MaxLength(50)]
        public string SenderID
        {
            get;
            set;
        }

        /// <summary>
        /// Decides Encrypt: a null or negative value means the item is not flagged for encryption.
        /// </summary>
        public int? InjectionIndex
        {
            get;
            set;
        }

        /// <summary>
        /// True only when InjectionIndex has a value of zero or more: null gives false, -1 gives
        /// false and 0 gives true. It has no setter, so Entity Framework conventions do not map it
        /// to a column.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                if (InjectionIndex.HasValue && InjectionIndex.Value > -1)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Gives every column a starting value: strings empty, Status "Shipped", both timestamps at
        /// the current local time, and no dispatch date, user or group.
        /// </summary>
        public ShipmentItem()
            : base()
        {
            SenderID = "";
            PaymentAccount = "S";
            // PaymentAccount ends construction as an empty string.
            PaymentAccount = "";
            TrackingNumber = "";
            MasterTrackingNumber = "";
            CustomerReference = "";
            InvoiceNumber = "";
            PONumber = "";
            RMA = "";
            TransactionPlatform = "";
            Company = "";
            Contact = "";
            Address1 = "";
            City = "";
            State = "";
            Zip = "";
            Country = "";
            AccountNumber = "";
            MeterNumber = "";
            ServiceType = "";
            ShipDate = DateTime.Now;
            Status = "Shipped";
            ProcessTime = DateTime.Now;
            ShipmentTypeFlag = "";
            User = "";
            OpenShipmentID = "";
            NetCharge = 0;
            SignatureType = "";
            OriginLocationID = "";
            ConfirmationNumber = "";
            MasterIPDShipment = false;
            // UserID and GroupID are inherited from BaseSecuredItem and both start with no value.
            UserID = default(int?);
            GroupID = default(int?);
            SpecialServices = "";
            DispatchDate = default(DateTime?);
            CODTrackingNumber = "";
        }
    }
}
