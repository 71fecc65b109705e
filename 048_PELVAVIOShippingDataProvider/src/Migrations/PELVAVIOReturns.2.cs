/*
 * Schema change that adds ShipmentType (up to 10 characters) and ValidationError (up to 256)
 * string columns to the shipment items table. Down drops them in reverse order.
 */
namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PELVAVIOReturns : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.PELVAVIOShipmentItems", "ShipmentType", c => c.String(maxLength: 10));
            AddColumn("dbo.PELVAVIOShipmentItems", "ValidationError", c => c.String(maxLength: 256));
        }
        
        public override void Down()
        {
            DropColumn("dbo.PELVAVIOShipmentItems", "ValidationError");
            DropColumn("dbo.PELVAVIOShipmentItems", "ShipmentType");
        }
    }
}
