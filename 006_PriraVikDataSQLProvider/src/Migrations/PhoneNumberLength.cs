/*
 * Widens two phone-style text columns, dbo.ContactAddresses.PhoneNumber and
 * dbo.Brokers.PagerNumber, from 15 to 25 characters, and narrows them back on rollback.
 */
namespace PriraVik.Data.SQLProvider.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed class PhoneNumberLength : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PhoneNumberLength));
        
        string IMigrationMetadata.Id
        {
            get { return "201611021708481_PhoneNumberLength"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            // A 20-character number would be rejected by the old 15-character limit but fits
            // within 25.
            AlterColumn("dbo.ContactAddresses", "PhoneNumber", c => c.String(maxLength: 25));
            AlterColumn("dbo.Brokers", "PagerNumber", c => c.String(maxLength: 25));
        }
        
        public override void Down()
        {
            // Narrowing back to 15 fails on SQL Server if any stored value is longer than 15
            // characters, so whether Down succeeds depends on the data.
            AlterColumn("dbo.Brokers", "PagerNumber", c => c.String(maxLength: 15));
            AlterColumn("dbo.ContactAddresses", "PhoneNumber", c => c.String(maxLength: 15));
        }
    }
}
