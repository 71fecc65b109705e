/*
 * Raises the maximum length of dbo.UserProfileItems.Value from 80 to 255 characters and lowers it
 * back when rolled back.
 */
namespace PriraVik.Data.SQLProvider.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed class ProfileLength : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ProfileLength));
        
        string IMigrationMetadata.Id
        {
            get { return "201608241424423_ProfileLength"; }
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
            // A 100-character profile value can be stored after this change but exceeds the old
            // 80-character limit.
            AlterColumn("dbo.UserProfileItems", "Value", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            // On SQL Server this narrowing fails if any existing value is longer than 80
            // characters.
            AlterColumn("dbo.UserProfileItems", "Value", c => c.String(maxLength: 80));
        }
    }
}
