/*
 * Schema migration that adds the CustomScanDate column to dbo.BeaconPendingShipments, and drops it
 * again on rollback.
 */
namespace PriraVik.Beacon.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CustomScanDate : DbMigration
    {
        public override void Up()
        {
            // Backs the nullable DateTime? CustomScanDate property of the pending-shipment entity.
            AddColumn("dbo.BeaconPendingShipments", "CustomScanDate", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.BeaconPendingShipments", "CustomScanDate");
        }
    }
}
