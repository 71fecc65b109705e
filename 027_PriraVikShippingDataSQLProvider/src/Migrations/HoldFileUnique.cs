/*
 * Adds an optional UniqueID string column, at most 40 characters, to dbo.HoldFileItems; Down drops
 * it and the values it held.
 */
namespace PriraVik.Shipping.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class HoldFileUnique : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.HoldFileItems", "UniqueID", c => c.String(maxLength: 40));
        }
        
        public override void Down()
        {
            DropColumn("dbo.HoldFileItems", "UniqueID");
        }
    }
}
