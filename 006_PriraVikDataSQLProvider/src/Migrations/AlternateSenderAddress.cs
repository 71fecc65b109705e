/*
 * An Entity Framework migration that adds an optional alternate contact link and an enable flag to
 * Senders, and widens fixed-length character columns from 50 to 70 and two WebServicesAccounts
 * columns from 120 to 200. Down undoes Up step by step in reverse order.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AlternateSenderAddress : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Senders", "AlternateContactID", c => c.Int());
            // The false default lets this non-nullable column be added to a Senders table that
            // already holds rows.
            AddColumn("dbo.Senders", "AlternateAddressEnabled", c => c.Boolean(nullable: false, defaultValue: false));
            // Fixed-length and non-Unicode map to char(70), so shorter values are stored padded
            // with trailing spaces.
            AlterColumn("dbo.AddressBooks", "AccountNumber", c => c.String(maxLength: 70, fixedLength: true, unicode: false));
            AlterColumn("dbo.AddressBooks", "TaxID", c => c.String(maxLength: 70, fixedLength: true, unicode: false));
            AlterColumn("dbo.Brokers", "TaxID", c => c.String(maxLength: 70, fixedLength: true, unicode: false));
            AlterColumn("dbo.Brokers", "AccountNumber", c => c.String(maxLength: 70, fixedLength: true, unicode: false));
            AlterColumn("dbo.IORItems", "TaxID", c => c.String(maxLength: 70, fixedLength: true, unicode: false));
            AlterColumn("dbo.IORItems", "AccountNumber", c => c.String(maxLength: 70, fixedLength: true, unicode: false));
            AlterColumn("dbo.IORItems", "ThirdPartyAccountNumber", c => c.String(maxLength: 70, fixedLength: true, unicode: false));
            AlterColumn("dbo.WebServicesAccounts", "UserKey", c => c.String(nullable: false, maxLength: 200, unicode: false));
            AlterColumn("dbo.WebServicesAccounts", "UserPassword", c => c.String(nullable: false, maxLength: 200, unicode: false));
            // AlternateContactID is nullable, so a sender with no alternate contact still
            // satisfies the foreign key added next.
            CreateIndex("dbo.Senders", "AlternateContactID");
            AddForeignKey("dbo.Senders", "AlternateContactID", "dbo.ContactAddresses", "ID");
        }
        
        public override void Down()
        {
            // The foreign key and its index are removed first, because the column they depend on
            // is dropped at the end.
            DropForeignKey("dbo.Senders", "AlternateContactID", "dbo.ContactAddresses");
            DropIndex("dbo.Senders", new[] { "AlternateContactID" });
            // Narrowing reverses the Up widening, so any value saved longer than 120 or 50
            // characters since then will not fit.
            AlterColumn("dbo.WebServicesAccounts", "UserPassword", c => c.String(nullable: false, maxLength: 120, unicode: false));
            AlterColumn("dbo.WebServicesAccounts", "UserKey", c => c.String(nullable: false, maxLength: 120, unicode: false));
            AlterColumn("dbo.IORItems", "ThirdPartyAccountNumber", c => c.String(maxLength: 50, fixedLength: true, unicode: false));
            AlterColumn("dbo.IORItems", "AccountNumber", c => c.String(maxLength: 50, fixedLength: true, unicode: false));
            AlterColumn("dbo.IORItems", "TaxID", c => c.String(maxLength: 50, fixedLength: true, unicode: false));
            AlterColumn("dbo.Brokers", "AccountNumber", c => c.String(maxLength: 50, fixedLength: true, unicode: false));
            AlterColumn("dbo.Brokers", "TaxID", c => c.String(maxLength: 50, fixedLength: true, unicode: false));
            AlterColumn("dbo.AddressBooks", "TaxID", c => c.String(maxLength: 50, fixedLength: true, unicode: false));
            AlterColumn("dbo.AddressBooks", "AccountNumber", c => c.String(maxLength: 50, fixedLength: true, unicode: false));
            // Columns are dropped last, once nothing references AlternateContactID.
            DropColumn("dbo.Senders", "AlternateAddressEnabled");
            DropColumn("dbo.Senders", "AlternateContactID");
        }
    }
}
