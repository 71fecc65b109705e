/*
 * Adds the BeaconProcessScanResults table behind the ScanResults set of AllEntities, one row per
 * processed scan with its route, destination, service and tracking fields plus a set of flags.
 * Down drops the table again.
 */
using System;
using System.Data.Entity.Migrations;

namespace PriraVik.Beacon.DataProvider
{
    public partial class ScanInformation : DbMigration
    {
        public override void Up()
        {
            // The text columns are nullable and use the same length caps as the MaxLength
            // attributes on ScannedItem, for example 2 characters for TrackingCountryCode and 3
            // for PickupStopType. TrackingDate and TrackingTime are stored as text of up to 15
            // characters. The seven flag columns, from SIP to PUP, are required booleans.
            CreateTable(
                "dbo.BeaconProcessScanResults",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        InsertDate = c.DateTime(nullable: false),
                        PickupStopType = c.String(maxLength: 3),
                        PickupRouteNumber = c.String(maxLength: 15),
                        DestCityName = c.String(maxLength: 40),
                        DestLocationCode = c.String(maxLength: 15),
                        TrackingCountryCode = c.String(maxLength: 2),
                        PackageType = c.String(maxLength: 4),
                        BaseServiceCode = c.String(maxLength: 5),
                        CharageableCode = c.String(maxLength: 10),
                        CosmosDispatchNumber = c.String(maxLength: 15),
                        Comment = c.String(maxLength: 40),
                        ScanningLocationID = c.String(maxLength: 15),
                        DeliveryRouteNumber = c.String(maxLength: 15),
                        DeliveryDayCode = c.String(maxLength: 15),
                        EmployeeID = c.String(maxLength: 15),
                        TrackingDate = c.String(maxLength: 15),
                        TrackingTime = c.String(maxLength: 15),
                        SIP = c.Boolean(nullable: false),
                        SOP = c.Boolean(nullable: false),
                        VAN = c.Boolean(nullable: false),
                        COMM = c.Boolean(nullable: false),
                        REX82 = c.Boolean(nullable: false),
                        REX83 = c.Boolean(nullable: false),
                        PUP = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.BeaconProcessScanResults");
        }
    }
}
