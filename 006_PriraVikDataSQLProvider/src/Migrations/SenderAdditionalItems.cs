/*
 * Entity Framework migration that adds the dbo.SenderAdditionalInformations table, holding key and
 * value pairs per sender and form type, and drops three columns from dbo.Senders. Down undoes
 * these steps in the opposite order.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SenderAdditionalItems : DbMigration
    {
        public override void Up()
        {
            // Deleting a sender cascades to its rows here, yet SenderID is nullable, so a row can
            // exist with no sender at all.
            CreateTable(
                "dbo.SenderAdditionalInformations",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        SenderID = c.Int(),
                        FormType = c.Int(nullable: false),
                        KeyValue = c.String(nullable: false, maxLength: 90),
                        Value = c.String(nullable: false, maxLength: 500),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Senders", t => t.SenderID, cascadeDelete: true)
                .Index(t => t.SenderID);
            
            // Dropping these columns discards their data, so Down brings the columns back but not
            // the values they held.
            DropColumn("dbo.Senders", "BrazilianResident");
            DropColumn("dbo.Senders", "USPSMailerID");
            DropColumn("dbo.Senders", "LORLEBEXBoxEnabled");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Senders", "LORLEBEXBoxEnabled", c => c.Boolean(nullable: false));
            AddColumn("dbo.Senders", "USPSMailerID", c => c.String(maxLength: 70));
            AddColumn("dbo.Senders", "BrazilianResident", c => c.Boolean(nullable: false));
            // The foreign key, then the index, then the table are removed, reversing the order in
            // which Up created them.
            DropForeignKey("dbo.SenderAdditionalInformations", "SenderID", "dbo.Senders");
            DropIndex("dbo.SenderAdditionalInformations", new[] { "SenderID" });
            DropTable("dbo.SenderAdditionalInformations");
        }
    }
}
