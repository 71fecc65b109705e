/*
 * Adds an optional CODTrackingNumber string column, at most 30 characters, to dbo.ShipmentItems;
 * Down removes it, discarding any stored values.
 */
namespace PriraVik.Shipping.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CODTrackNo : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ShipmentItems", "CODTrackingNumber", c => c.String(maxLength: 30));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ShipmentItems", "CODTrackingNumber");
        }
    }
}
