/*
 * Schema migration that adds the AppliedScans column to dbo.BeaconProcessScanResults, with Down
 * undoing exactly what Up does.
 */
namespace PriraVik.Beacon.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AppliedScans : DbMigration
    {
        public override void Up()
        {
            // The 200-character limit matches the MaxLength on the entity's AppliedScans property.
            AddColumn("dbo.BeaconProcessScanResults", "AppliedScans", c => c.String(maxLength: 200));
        }
        
        public override void Down()
        {
            DropColumn("dbo.BeaconProcessScanResults", "AppliedScans");
        }
    }
}
