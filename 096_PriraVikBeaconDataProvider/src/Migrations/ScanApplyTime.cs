/*
 * Schema migration that adds the ScanApplyTime column to dbo.BeaconProcessScanResults; Down drops
 * it, discarding any values stored in it.
 */
namespace PriraVik.Beacon.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ScanApplyTime : DbMigration
    {
        public override void Up()
        {
            // The 20-character limit matches MaxLength(20) on the entity's ScanApplyTime property.
            AddColumn("dbo.BeaconProcessScanResults", "ScanApplyTime", c => c.String(maxLength: 20));
        }
        
        public override void Down()
        {
            DropColumn("dbo.BeaconProcessScanResults", "ScanApplyTime");
        }
    }
}
