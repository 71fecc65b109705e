/*
 * Entity Framework migration linking dbo.Senders to FSMSServers and WebServicesAccounts through
 * two new nullable int columns, each indexed and given a foreign key to that table's ID;
 * TransactionBrokerSettingsID gets neither.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class SenderProvider : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Senders", "FSMSID", c => c.Int());
            AddColumn("dbo.Senders", "WebServID", c => c.Int());
            AddColumn("dbo.Senders", "TransactionBrokerSettingsID", c => c.Int());
            CreateIndex("dbo.Senders", "FSMSID");
            CreateIndex("dbo.Senders", "WebServID");
            AddForeignKey("dbo.Senders", "FSMSID", "dbo.FSMSServers", "ID");
            AddForeignKey("dbo.Senders", "WebServID", "dbo.WebServicesAccounts", "ID");
        }
        
        /// <summary>
        /// Drops the foreign keys first, then the indexes, then the columns, because a column still
        /// used by a constraint or index cannot be dropped.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.Senders", "WebServID", "dbo.WebServicesAccounts");
            DropForeignKey("dbo.Senders", "FSMSID", "dbo.FSMSServers");
            DropIndex("dbo.Senders", new[] { "WebServID" });
            DropIndex("dbo.Senders", new[] { "FSMSID" });
            DropColumn("dbo.Senders", "TransactionBrokerSettingsID");
            DropColumn("dbo.Senders", "WebServID");
            DropColumn("dbo.Senders", "FSMSID");
        }
    }
}
