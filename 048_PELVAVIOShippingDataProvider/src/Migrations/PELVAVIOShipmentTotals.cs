/*
 * Adds optional weight and volume totals to the shipment items table, each a decimal with 18
 * digits, 2 of them after the point. Down removes them in reverse order.
 */
namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PELVAVIOShipmentTotals : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.PELVAVIOShipmentItems", "TotalArticleWeight", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.PELVAVIOShipmentItems", "TotalVolume", c => c.Decimal(precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.PELVAVIOShipmentItems", "TotalVolume");
            DropColumn("dbo.PELVAVIOShipmentItems", "TotalArticleWeight");
        }
    }
}
