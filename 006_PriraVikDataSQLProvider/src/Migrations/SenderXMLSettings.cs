/*
 * Entity Framework migration adding a nullable, unbounded text column to dbo.Senders; Down drops
 * it along with any stored values.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class SenderXMLSettings : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Senders", "CustomXMLSettings", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Senders", "CustomXMLSettings");
        }
    }
}
