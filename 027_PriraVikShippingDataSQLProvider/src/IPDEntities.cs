/*
 * Exposes shipment rows through an Entity Framework context, built either from a caller-supplied
 * DbConnection or from connection settings loaded when the parameterless constructor runs. Both
 * constructors register NoDatabaseInitializer for this context type before use. IPDShipment maps
 * one row keyed by tracking number, with length limits on its text columns, and derives Encrypt
 * from InjectionIndex.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Database.BaseDBContext;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Encryption;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// In Depth connector to compare the data.
    /// </summary>
    public class IPDEntities : BaseContext<IPDEntities>
    {
		/// <summary>
		/// Set of shipments that are queried and saved through this context.
		/// </summary>
		public DbSet<IPDShipment> IPDShipments { get; set; }

        /// <summary>
        /// Establishes a "database connection" to all the database tables from the database
        /// </summary>
        /// <param name="con">A sqlconnect object through which we connect the tables to SQL Server</param>
        public IPDEntities(DbConnection con):base(con, true)
		{
            //Added this Line to remove any configuration initializer conflicts
            System.Data.Entity.Database.SetInitializer<IPDEntities>(new NoDatabaseInitializer<IPDEntities>());
		}

        /// <summary>
        /// Initializes the database context object using the stored database connection settings
        /// </summary>
        public IPDEntities()
            :base(Connection, true)
        {
            // This is the same registration as in the other constructor; the setting is kept per
            // context type, so registering again only replaces it with an equivalent one.
            System.Data.Entity.Database.SetInitializer<IPDEntities>(new NoDatabaseInitializer<IPDEntities>());
        }
        /// <summary>
        /// Builds a new, unopened connection on each read, using the provider name and connection
        /// string held in the stored DatabaseConnection settings. Any failure while loading or
        /// creating it yields null, and that null is what reaches the base constructor.
        /// </summary>
        private static DbConnection Connection
        {
            get
            {
                try
                {
                    DatabaseConnection obj = new DatabaseConnection();
                    obj.Load(default(SettingsImplementationLevel), "");
                    // GetFactory throws if no ADO.NET provider is registered under this invariant
                    // name; the catch below turns that into null.
                    DbProviderFactory provider = DbProviderFactories.GetFactory(obj.Provider);
                    DbConnection conn = provider.CreateConnection();
                    conn.ConnectionString = obj.ConnectionString;
                    return conn;
                }
                catch (Exception)
                {
                   return null;
                }
            }
        }

    }

	public class IPDShipment
	{

		#region Properties
		/// <summary>
		/// The tracking number is the primary key, so it must be present and no longer than 40
		/// characters.
		/// </summary>
		[Key]
		[Required]
		[MaxLength(40)]
		public string TrackingNumber { get; set; }

		public DateTime ProcessTime { get; set; }

		public DateTime ShipDate { get; set; }

		[MaxLength(50)]
		public string CommoditySummary { get; set; }

		[MaxLength(3)]
		public string CountryCode { get; set; }

		[MaxLength(5)]
		public string CurrencyType { get; set; }

		public Double CustomsAmount { get; set; }

		[MaxLength(15)]
		public string DutyTaxesPaymentType { get; set; }

		[MaxLength(70)]
		public string DutyTaxesAccountNumber { get; set; }

		[MaxLength(70)]
		public string AccountNumber { get; set; }

		[MaxLength(30)]
		public string PackageType { get; set; }

		[MaxLength(15)]
		public string SEDFillingType { get; set; }

		[MaxLength(35)]
		public string AESFTRNumber { get; set; }

		[MaxLength(39)]
		public string InvoiceNumber { get; set; }

		[MaxLength(15)]
		public string IORFacilityCode { get; set; }

		[MaxLength(20)]
		public string PaymentType { get; set; }

		[MaxLength(70)]
		public string PaymentAccountNumber { get; set; }

		public Boolean PortRoutingUsed { get; set; }

		[MaxLength(55)]
		public string PurposeOfShipment { get; set; }

		[MaxLength(60)]
		public string TermsOfSale { get; set; }

		public Boolean TotalCustomsValueUsed { get; set; }

		[MaxLength(3)]
		public string WeightType { get; set; }

		[MaxLength(10)]
		public string Status { get; set; }

        [MaxLength(45)]
        public string ServiceType { get; set; }

        [MaxLength(39)]
        public string Reference { get; set; }
        /// <summary>
        /// Null or negative values mean there is no index.
        /// </summary>
        public int? InjectionIndex { get; set; }
        /// <summary>
        /// Has no setter, so Entity Framework Code First does not map it to a column.
        /// </summary>
        public Boolean Encrypt
        {
            get
            {
                // For example, null gives false, -1 gives false, and 0 or any larger value gives
                // true.
                if ((this.InjectionIndex != null) && (this.InjectionIndex > -1 ))
                    return true;
                return false;
            }
        }
    }
		#endregion
}
