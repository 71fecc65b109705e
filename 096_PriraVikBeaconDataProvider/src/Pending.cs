/*
 * Adds the BeaconPendingShipments table behind the PendingShipments set of AllEntities, which Down
 * removes again.
 */
using System;
using System.Data.Entity.Migrations;

namespace PriraVik.Beacon.DataProvider
{
    public partial class Pending : DbMigration
    {
        public override void Up()
        {
            // Each row holds a required tracking number of up to 15 characters and the time the
            // row was inserted.
            CreateTable(
                "dbo.BeaconPendingShipments",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        InsertDate = c.DateTime(nullable: false),
                        TrackingNumber = c.String(nullable: false, maxLength: 15),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.BeaconPendingShipments");
        }
    }
}
