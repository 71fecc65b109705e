using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Beacon.DataProvider
{
    /// <summary>
    /// Entities for database control
    /// </summary>
    public class AllEntities : PriraVik.Database.BaseDBContext.BaseContext<AllEntities>
    {
        /// <summary>
        /// Gets or sets the product index entries.
        /// </summary>
        public DbSet<Entities.BeaconProductIndex> BeaconProductIndex { get; set; }

        /// <summary>
        /// Gets or sets the chargeable codes.
        /// </summary>
        /// <value>
        /// The chargeable codes.
        /// </value>
        public DbSet<Entities.BeaconChargeableCode> ChargeableCodes { get; set; }

        /// <summary>
        /// Gets or sets the processed files.
        /// </summary>
        /// <value>
        /// The processed files.
        /// </value>
        public DbSet<Entities.BeaconImportedFile> ProcessedFiles { get; set; }

        /// <summary>
        /// Gets or sets the file data.
        /// </summary>
        /// <value>
        /// The file data.
        /// </value>
        public DbSet<Entities.BeaconImportedFileData> FileData { get; set; }

        /// <summary>
        /// Gets or sets the scan results.
        /// </summary>
        /// <value>
        /// The scan results.
        /// </value>
        public DbSet<Entities.BeaconProcessScanResults> ScanResults { get; set; }

        /// <summary>
        /// Gets or sets the air bill types.
        /// </summary>
        /// <value>
        /// The air bill types.
        /// </value>
        public DbSet<Entities.BeaconAirbillTypeCode> AirBillTypes { get; set; }

        /// <summary>
        /// Gets or sets the pending shipments.
        /// </summary>
        /// <value>
        /// The pending shipments.
        /// </value>
        public DbSet<Entities.BeaconPendingShipment> PendingShipments { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AllEntities"/> class.
        /// </summary>
        /// <param name="con">The database connection information.</param>
        public AllEntities(DbConnection con) : base(con, true) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AllEntities"/> class.
        /// </summary>
        public AllEntities() : base(Connection, true) { }

        /// <summary>
        /// Gets the connection for making a database connection.
        /// </summary>
        /// <returns>The database connection, or null when it can not be created.</returns>
        private static DbConnection Connection
        {
            // Builds a new, unopened connection from the global database settings on every read.
            // The parameterless constructor hands this connection to the base context.
            get
            {
                ///Use the DatabaseConnect class to provide the connection string to the database
                try
                {
                    BaseSettingClass config = new DatabaseConnection();
                    // Provider and ConnectionString are read only after the global settings have
                    // been loaded.
                    config.Load(SettingsImplementationLevel.Global, "");
                    // The provider invariant name from the settings selects the ADO.NET factory,
                    // so the database type follows the settings.
                    var instance = System.Data.Common.DbProviderFactories.GetFactory(((DatabaseConnection)config).Provider);
                    var conn = instance.CreateConnection();

                    conn.ConnectionString = ((DatabaseConnection)config).ConnectionString;

                    return conn;
                }
                catch (Exception)
                {

                    // Any failure, such as missing settings or an unknown provider, yields null.
                    // The base context then receives null in place of a connection.
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// Plain class with the same columns and length limits as the BeaconProcessScanResults table.
    /// It is not exposed as a set on this context.
    /// </summary>
    public class ScannedItem
    {
        [Key]
        [Required]
        public int ID { get; set; }
        [Required]
        public DateTime InsertDate { get; set; }
        [MaxLength(3)]
        public string PickupStopType { get; set; }
        [MaxLength(15)]
        public string PickupRouteNumber { get; set; }
        [MaxLength(40)]
        public string DestCityName { get; set; }
        [MaxLength(15)]
        public string DestLocationCode { get; set; }
        [MaxLength(2)]
        public string TrackingCountryCode { get; set; }
        [MaxLength(4)]
        public string PackageType { get; set; }
        [MaxLength(5)]
        public string BaseServiceCode { get; set; }
        /// <summary>
        /// The spelling matches the CharageableCode column in the scan results table. Keep the two
        /// alike.
        /// </summary>
        [MaxLength(10)]
        public string CharageableCode { get; set; }
        [MaxLength(15)]
        public string CosmosDispatchNumber { get; set; }
        [MaxLength(40)]
        public string Comment { get; set; }
        [MaxLength(15)]
        public string ScanningLocationID { get; set; }
        [MaxLength(15)]
        public string DeliveryRouteNumber { get; set; }
        [MaxLength(15)]
        public string DeliveryDayCode { get; set; }
        [MaxLength(15)]
        public string EmployeeID { get; set; }
        [MaxLength(15)]
        public string TrackingDate { get; set; }
        [MaxLength(15)]
        public string TrackingTime { get; set; }
        /// <summary>
        /// The flag columns are non-nullable in the table, so these are plain bools that default to
        /// false.
        /// </summary>
        public bool SIP { get; set; }
        public bool SOP { get; set; }
        public bool VAN { get; set; }
        public bool COMM { get; set; }
        public bool REX82 { get; set; }
        public bool REX83 { get; set; }
        public bool PUP { get; set; }
    }
}
