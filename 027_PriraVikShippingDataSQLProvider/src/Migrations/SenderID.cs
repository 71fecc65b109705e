/*
 * Adds an optional SenderID string column, at most 50 characters, to dbo.ShipmentItems; Down drops
 * it along with its values.
 */
namespace PriraVik.Shipping.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SenderID : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ShipmentItems", "SenderID", c => c.String(maxLength: 50));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ShipmentItems", "SenderID");
        }
    }
}
