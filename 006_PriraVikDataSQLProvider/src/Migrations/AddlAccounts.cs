/*
 * Defines an Entity Framework 6 code-based migration that creates the dbo.AdditionalAccounts
 * table, links it to addresses, groups, senders and users, and removes it again. The migrator
 * reads Id to order it and Target for the stored model snapshot, then calls Up to apply it or Down
 * to revert it.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed class AddlAccounts : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Looks up resources named after this type's full name; the "Target" entry there supplies
        /// the model snapshot.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddlAccounts));
        
        string IMigrationMetadata.Id
        {
            // The leading timestamp orders this migration against others recorded in the migration
            // history.
            get { return "201808131356584_AddlAccounts"; }
        }

        string IMigrationMetadata.Source
        {
            // No source model snapshot is supplied; only the target one is read from resources.
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            // SenderID is required and cascades, so deleting a sender removes its additional
            // accounts; the other four keys are nullable and do not cascade. Billing and shipping
            // addresses both point at dbo.ContactAddresses.
            CreateTable(
                "dbo.AdditionalAccounts",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        BillingAddressID = c.Int(),
                        ShippingAddressID = c.Int(),
                        SenderID = c.Int(nullable: false),
                        ShipAccount = c.String(maxLength: 70),
                        BillAccount = c.String(maxLength: 15),
                        ThreadMode = c.Boolean(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                        DisplayOrder = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.ContactAddresses", t => t.BillingAddressID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Senders", t => t.SenderID, cascadeDelete: true)
                .ForeignKey("dbo.ContactAddresses", t => t.ShippingAddressID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.BillingAddressID)
                .Index(t => t.ShippingAddressID)
                .Index(t => t.SenderID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
        }
        
        public override void Down()
        {
            // Constraints are dropped first, then their indexes, then the table, undoing what Up
            // created.
            DropForeignKey("dbo.AdditionalAccounts", "UserID", "dbo.Users");
            DropForeignKey("dbo.AdditionalAccounts", "ShippingAddressID", "dbo.ContactAddresses");
            DropForeignKey("dbo.AdditionalAccounts", "SenderID", "dbo.Senders");
            DropForeignKey("dbo.AdditionalAccounts", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.AdditionalAccounts", "BillingAddressID", "dbo.ContactAddresses");
            DropIndex("dbo.AdditionalAccounts", new[] { "GroupID" });
            DropIndex("dbo.AdditionalAccounts", new[] { "UserID" });
            DropIndex("dbo.AdditionalAccounts", new[] { "SenderID" });
            DropIndex("dbo.AdditionalAccounts", new[] { "ShippingAddressID" });
            DropIndex("dbo.AdditionalAccounts", new[] { "BillingAddressID" });
            DropTable("dbo.AdditionalAccounts");
        }
    }
}
