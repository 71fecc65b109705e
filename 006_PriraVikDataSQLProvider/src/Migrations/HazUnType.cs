/*
 * Adds an optional UNNAType text column to dbo.HazardousMaterials when migrating up and drops it
 * when migrating down, registered under the Id below.
 */
namespace PriraVik.Data.SQLProvider.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed class HazUnType : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(HazUnType));
        
        string IMigrationMetadata.Id
        {
            get { return "201609091439212_HazUnType"; }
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
            // maxLength 2 caps the column at two characters, and with no nullable flag given the
            // column accepts null, which existing rows hold after the add.
            AddColumn("dbo.HazardousMaterials", "UNNAType", c => c.String(maxLength: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.HazardousMaterials", "UNNAType");
        }
    }
}
