/*
 * Entity Framework migration that adds a nullable integer FSMS2ID column to dbo.Senders, indexes
 * it, and links it by foreign key to dbo.FSMSServers.ID; Down undoes these steps in reverse order.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class FSMSID2 : DbMigration
    {
        public override void Up()
        {
            // The column is nullable, so existing Senders rows remain valid with no FSMSServers
            // reference.
            AddColumn("dbo.Senders", "FSMS2ID", c => c.Int());
            CreateIndex("dbo.Senders", "FSMS2ID");
            AddForeignKey("dbo.Senders", "FSMS2ID", "dbo.FSMSServers", "ID");
        }
        
        public override void Down()
        {
            // The foreign key is dropped first because the column cannot be removed while the
            // constraint still references it.
            DropForeignKey("dbo.Senders", "FSMS2ID", "dbo.FSMSServers");
            DropIndex("dbo.Senders", new[] { "FSMS2ID" });
            DropColumn("dbo.Senders", "FSMS2ID");
        }
    }
}
