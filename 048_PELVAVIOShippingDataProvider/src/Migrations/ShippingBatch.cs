/*
 * Adds a Reference string column of up to 40 characters to the shipping batch errors table.
 * Rolling back drops it, losing any stored values.
 */
namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ShippingBatch : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.PELVAVIOShippingBatchErrors", "Reference", c => c.String(maxLength: 40));
        }
        
        public override void Down()
        {
            DropColumn("dbo.PELVAVIOShippingBatchErrors", "Reference");
        }
    }
}
