/*
 * Adds per-country postal code settings to dbo.Countries, a format string of at most 20 characters
 * and an integer length, both nullable, and removes them again in Down.
 */
namespace PriraVik.Data.SQLProvider.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed class PostalAware : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PostalAware));
        
        string IMigrationMetadata.Id
        {
            get { return "201604261517412_PostalAware"; }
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
            AddColumn("dbo.Countries", "PostalCodeFormat", c => c.String(maxLength: 20));
            // c.Int() without nullable: false leaves the column nullable, so existing countries
            // have no length until one is set.
            AddColumn("dbo.Countries", "PostalCodeLength", c => c.Int());
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order in which Up added them.
            DropColumn("dbo.Countries", "PostalCodeLength");
            DropColumn("dbo.Countries", "PostalCodeFormat");
        }
    }
}
