/*
 * An Entity Framework code-first migration that adds a non-nullable integer InjectionIndex column
 * to six account-related tables and widens the string columns holding account numbers, tax IDs,
 * meter numbers and keys. Up applies the change and Down restores the earlier lengths and drops
 * the new columns. EF reads the three IMigrationMetadata members to identify the migration and to
 * compare the stored model snapshot with the current model.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed class EncryptedAccounts : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Keyed on this type, so it reads the resource file compiled alongside the migration,
        /// which carries the serialized model snapshot that Target returns.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(EncryptedAccounts));

        string IMigrationMetadata.Id
        {
            // EF orders migrations by this string and records it in the migration history table,
            // so editing it makes EF treat this as a different, unapplied migration.
            get { return "201602181759377_EncryptedAccounts"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            // The snapshot describes the model as it stands after Up, and EF uses it to decide
            // whether later model changes still need a migration.
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            // Each new column is non-nullable with no default given here; on SQL Server, EF
            // supplies the type's default, so rows that already exist get 0.
            AddColumn("dbo.AddressBooks", "InjectionIndex", c => c.Int(nullable: false));
            AddColumn("dbo.Brokers", "InjectionIndex", c => c.Int(nullable: false));
            AddColumn("dbo.IORItems", "InjectionIndex", c => c.Int(nullable: false));
            AddColumn("dbo.Senders", "InjectionIndex", c => c.Int(nullable: false));
            AddColumn("dbo.WebServicesAccounts", "InjectionIndex", c => c.Int(nullable: false));
            AddColumn("dbo.ThirdPartyAccounts", "InjectionIndex", c => c.Int(nullable: false));
            // Every AlterColumn in Up only raises maxLength (for example AccountNumber goes from
            // 11 to 50), so existing values always fit and no data is cut.
            AlterColumn("dbo.AddressBooks", "AccountNumber", c => c.String(maxLength: 50));
            AlterColumn("dbo.AddressBooks", "DutiesAndTaxesAccountNumber", c => c.String(maxLength: 50));
            AlterColumn("dbo.AddressBooks", "TaxID", c => c.String(maxLength: 70));
            AlterColumn("dbo.Brokers", "TaxID", c => c.String(maxLength: 70));
            AlterColumn("dbo.Brokers", "AccountNumber", c => c.String(maxLength: 50));
            AlterColumn("dbo.IORItems", "TaxID", c => c.String(maxLength: 70));
            AlterColumn("dbo.IORItems", "AccountNumber", c => c.String(maxLength: 50));
            AlterColumn("dbo.IORItems", "ThirdPartyAccountNumber", c => c.String(maxLength: 50));
            AlterColumn("dbo.Senders", "TaxID", c => c.String(maxLength: 70));
            // Senders uses 70 for AccountNumber, unlike the 50 used on the other tables, and the
            // four remaining Senders columns also go to 70.
            AlterColumn("dbo.Senders", "AccountNumber", c => c.String(maxLength: 70));
            AlterColumn("dbo.Senders", "LTLNumber", c => c.String(maxLength: 70));
            AlterColumn("dbo.Senders", "USPSMailerID", c => c.String(maxLength: 70));
            AlterColumn("dbo.Senders", "SPODGroupNumber", c => c.String(maxLength: 70));
            // Nullability is restated on every alter because AlterColumn redefines the whole
            // column, so omitting nullable: false here would make these columns nullable.
            AlterColumn("dbo.WebServicesAccounts", "AccountNumber", c => c.String(nullable: false, maxLength: 70));
            AlterColumn("dbo.WebServicesAccounts", "MeterNumber", c => c.String(nullable: false, maxLength: 70));
            // Key and password columns double from 60 to 120 characters, the largest width in this
            // migration.
            AlterColumn("dbo.WebServicesAccounts", "UserKey", c => c.String(nullable: false, maxLength: 120));
            AlterColumn("dbo.WebServicesAccounts", "UserPassword", c => c.String(nullable: false, maxLength: 120));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey1", c => c.String(maxLength: 120));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey2", c => c.String(maxLength: 120));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey3", c => c.String(maxLength: 120));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey4", c => c.String(maxLength: 120));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey5", c => c.String(maxLength: 120));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey6", c => c.String(maxLength: 120));
            AlterColumn("dbo.ThirdPartyAccounts", "Account", c => c.String(nullable: false, maxLength: 70));
        }
        
        public override void Down()
        {
            // Down runs the alters in the reverse order of Up and shrinks each column to its old
            // length (for example 70 back to 20), so rows holding longer values will make SQL
            // Server reject the alter, with a truncation error, before the drops are reached.
            AlterColumn("dbo.ThirdPartyAccounts", "Account", c => c.String(nullable: false, maxLength: 20));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey6", c => c.String(maxLength: 60));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey5", c => c.String(maxLength: 60));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey4", c => c.String(maxLength: 60));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey3", c => c.String(maxLength: 60));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey2", c => c.String(maxLength: 60));
            AlterColumn("dbo.WebServicesAccounts", "AdditionalKey1", c => c.String(maxLength: 60));
            AlterColumn("dbo.WebServicesAccounts", "UserPassword", c => c.String(nullable: false, maxLength: 60));
            AlterColumn("dbo.WebServicesAccounts", "UserKey", c => c.String(nullable: false, maxLength: 60));
            AlterColumn("dbo.WebServicesAccounts", "MeterNumber", c => c.String(nullable: false, maxLength: 12));
            AlterColumn("dbo.WebServicesAccounts", "AccountNumber", c => c.String(nullable: false, maxLength: 12));
            AlterColumn("dbo.Senders", "SPODGroupNumber", c => c.String(maxLength: 20));
            AlterColumn("dbo.Senders", "USPSMailerID", c => c.String(maxLength: 15));
            AlterColumn("dbo.Senders", "LTLNumber", c => c.String(maxLength: 11));
            AlterColumn("dbo.Senders", "AccountNumber", c => c.String(maxLength: 11));
            AlterColumn("dbo.Senders", "TaxID", c => c.String(maxLength: 20));
            AlterColumn("dbo.IORItems", "ThirdPartyAccountNumber", c => c.String(maxLength: 11));
            AlterColumn("dbo.IORItems", "AccountNumber", c => c.String(maxLength: 11));
            AlterColumn("dbo.IORItems", "TaxID", c => c.String(maxLength: 20));
            AlterColumn("dbo.Brokers", "AccountNumber", c => c.String(maxLength: 11));
            AlterColumn("dbo.Brokers", "TaxID", c => c.String(maxLength: 20));
            AlterColumn("dbo.AddressBooks", "TaxID", c => c.String(maxLength: 15));
            AlterColumn("dbo.AddressBooks", "DutiesAndTaxesAccountNumber", c => c.String(maxLength: 11));
            AlterColumn("dbo.AddressBooks", "AccountNumber", c => c.String(maxLength: 11));
            // Columns are dropped only after every alter has run, and dropping them discards every
            // stored InjectionIndex value, which a later Up will not restore.
            DropColumn("dbo.ThirdPartyAccounts", "InjectionIndex");
            DropColumn("dbo.WebServicesAccounts", "InjectionIndex");
            DropColumn("dbo.Senders", "InjectionIndex");
            DropColumn("dbo.IORItems", "InjectionIndex");
            DropColumn("dbo.Brokers", "InjectionIndex");
            DropColumn("dbo.AddressBooks", "InjectionIndex");
        }
    }
}
