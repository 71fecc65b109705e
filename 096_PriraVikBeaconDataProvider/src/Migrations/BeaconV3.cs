/*
 * Defines an Entity Framework schema step that adds the seven Beacon tables in Up and removes them
 * in Down. Three of the tables are chained by cascading foreign keys: imported files own their
 * parsed data rows, and each data row owns its scan results, so deleting one file row removes
 * everything beneath it. The other four tables stand alone. Down undoes Up by removing the links
 * and indexes before the tables.
 */
namespace PriraVik.Beacon.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class BeaconV3 : DbMigration
    {
        /// <summary>
        /// Every table gets an int identity ID as its primary key, so the database assigns row keys
        /// and callers never supply them.
        /// </summary>
        public override void Up()
        {
            // Lookup of airbill type codes, both columns required. Code is a string here capped at
            // 4000 characters, unlike the int Code in the chargeable-code table.
            CreateTable(
                "dbo.BeaconAirbillTypeCodes",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        InsertDate = c.DateTime(nullable: false),
                        Description = c.String(nullable: false, maxLength: 40),
                        Code = c.String(nullable: false, maxLength: 4000),
                    })
                .PrimaryKey(t => t.ID);
            
            // Lookup of product index values with no required columns besides ID and InsertDate.
            // Any combination of the key fields may be null, and no uniqueness is enforced.
            CreateTable(
                "dbo.BeaconProductIndexes",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        InsertDate = c.DateTime(nullable: false),
                        ManagementMode = c.String(maxLength: 20),
                        SearchKey = c.String(maxLength: 40),
                        MultiCode = c.String(maxLength: 10),
                        FormID = c.String(maxLength: 10),
                        ServiceBase = c.String(maxLength: 10),
                        PackageType = c.String(maxLength: 10),
                        HandlingKey = c.String(maxLength: 10),
                        ProductIndex = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.ID);
            
            // Chargeable code lookup whose Code is a required int. Imported rows hold their
            // CharageableCode as a string of up to 50 characters with no foreign key to this
            // table.
            CreateTable(
                "dbo.BeaconChargeableCodes",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        InsertDate = c.DateTime(nullable: false),
                        Description = c.String(nullable: false, maxLength: 40),
                        Code = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // One row per parsed record of an imported file. TrackingNumber, ProductIndex, FileID,
            // BarcodeCount, the two unit-local DateTimes and the four double dimensions are
            // required. The cascading FileID link means deleting a BeaconImportedFiles row deletes
            // all of its data rows, and the index on FileID supports that lookup.
            CreateTable(
                "dbo.BeaconImportedFileDatas",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        TrackingNumber = c.String(nullable: false, maxLength: 30),
                        ProductIndex = c.String(nullable: false, maxLength: 15),
                        FileID = c.Int(nullable: false),
                        BarcodeCount = c.Int(nullable: false),
                        InterfaceSoftwareVersion = c.String(maxLength: 25),
                        SerialRecordNumber = c.String(maxLength: 15),
                        UnitLocalTime = c.DateTime(nullable: false),
                        UnitLocalDate = c.DateTime(nullable: false),
                        ApplicationData = c.String(maxLength: 15),
                        Barcode = c.String(maxLength: 70),
                        Length = c.Double(nullable: false),
                        Width = c.Double(nullable: false),
                        Height = c.Double(nullable: false),
                        Weight = c.Double(nullable: false),
                        FormID = c.String(maxLength: 8),
                        ScansRequested = c.String(maxLength: 15),
                        LocationID = c.String(maxLength: 5),
                        Comment = c.String(maxLength: 255),
                        AirBillType = c.String(maxLength: 2),
                        DeliveryRouteNumber = c.String(maxLength: 15),
                        DeliveryDayCode = c.String(maxLength: 15),
                        PickupStopType = c.String(maxLength: 15),
                        PickupRouteNumber = c.String(maxLength: 15),
                        DestinationCityName = c.String(maxLength: 40),
                        DestinationLocationCode = c.String(maxLength: 15),
                        TrackingCountryCode = c.String(maxLength: 3),
                        PackageType = c.String(maxLength: 15),
                        BaseServiceCode = c.String(maxLength: 10),
                        CharageableCode = c.String(maxLength: 50),
                        CosmosDispatchNumber = c.String(maxLength: 15),
                        DimUnits = c.String(maxLength: 1),
                        WeightUnits = c.String(maxLength: 1),
                        SIPRoute = c.String(maxLength: 15),
                        SOPRoute = c.String(maxLength: 15),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.BeaconImportedFiles", t => t.FileID, cascadeDelete: true)
                .Index(t => t.FileID);
            
            // Parent table for imported data rows. Only FilePath (up to 400 characters) and
            // ImportDate are stored, and FilePath is not declared unique.
            CreateTable(
                "dbo.BeaconImportedFiles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        FilePath = c.String(nullable: false, maxLength: 400),
                        ImportDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // Standalone queue of shipments with a Processed flag and no foreign keys. RecordID is
            // a required string of up to 60 characters, not the int ID of an imported data row.
            CreateTable(
                "dbo.BeaconPendingShipments",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ImportDate = c.DateTime(nullable: false),
                        Barcode = c.String(maxLength: 100),
                        DimUnits = c.String(nullable: false, maxLength: 1),
                        WeightUnits = c.String(nullable: false, maxLength: 1),
                        ImportedBy = c.String(nullable: false, maxLength: 15),
                        Weight = c.Double(nullable: false),
                        Length = c.Double(nullable: false),
                        Width = c.Double(nullable: false),
                        Height = c.Double(nullable: false),
                        ProductIndex = c.String(maxLength: 20),
                        TrackingNumber = c.String(maxLength: 30),
                        ApplicationData = c.String(maxLength: 12),
                        FormID = c.String(maxLength: 12),
                        AirBillTypeCode = c.String(maxLength: 12),
                        Processed = c.Boolean(nullable: false),
                        RecordID = c.String(nullable: false, maxLength: 60),
                    })
                .PrimaryKey(t => t.ID);
            
            // Results attached to an imported data row through the int RecordID, which cascades
            // from BeaconImportedFileDatas. Deleting a file therefore cascades two levels, down to
            // its scan results. FileID is stored here without a foreign key. NotificationFields
            // has no length cap, so SQL Server maps it to nvarchar(max).
            CreateTable(
                "dbo.BeaconProcessScanResults",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        FileID = c.Int(nullable: false),
                        InsertDate = c.DateTime(nullable: false),
                        RecordID = c.Int(nullable: false),
                        SeverityType = c.String(maxLength: 2),
                        Code = c.String(maxLength: 10),
                        Message = c.String(maxLength: 200),
                        LocalizedMessage = c.String(maxLength: 200),
                        Source = c.String(maxLength: 15),
                        NotificationFields = c.String(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.BeaconImportedFileDatas", t => t.RecordID, cascadeDelete: true)
                .Index(t => t.RecordID);
            
        }
        
        /// <summary>
        /// Reverses Up in dependency order: constraints first, then indexes, then tables.
        /// </summary>
        public override void Down()
        {
            // Both foreign keys are removed before any table is dropped, because SQL Server
            // refuses to drop a table that a foreign key constraint still references.
            DropForeignKey("dbo.BeaconProcessScanResults", "RecordID", "dbo.BeaconImportedFileDatas");
            DropForeignKey("dbo.BeaconImportedFileDatas", "FileID", "dbo.BeaconImportedFiles");
            // Removes the two indexes that Up created alongside the foreign keys.
            DropIndex("dbo.BeaconProcessScanResults", new[] { "RecordID" });
            DropIndex("dbo.BeaconImportedFileDatas", new[] { "FileID" });
            // Scan results go first since they are the deepest child in the cascade chain. With
            // the constraints already gone, the remaining drop order carries no dependency.
            DropTable("dbo.BeaconProcessScanResults");
            DropTable("dbo.BeaconPendingShipments");
            DropTable("dbo.BeaconImportedFiles");
            DropTable("dbo.BeaconImportedFileDatas");
            DropTable("dbo.BeaconChargeableCodes");
            DropTable("dbo.BeaconProductIndexes");
            // Last drop, which leaves the database with none of the tables that Up created.
            DropTable("dbo.BeaconAirbillTypeCodes");
        }
    }
}
