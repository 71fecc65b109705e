/*
 * Adds an explicit Entity Framework migration that creates the FSMSFieldDescriptions table on Up
 * and drops it on Down. Its metadata gives a fixed migration Id and no source model, and reads the
 * target model snapshot from the resources embedded alongside this type.
 */
namespace PriraVik.Desktop.TransEdit.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    public sealed class TransEdit : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TransEdit));

        string IMigrationMetadata.Id
        {
            get { return "201504221438266_TransEdit"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            // The Target snapshot is looked up under the "Target" key of the resource set named
            // after this class.
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            // ID is a required string of at most 8 characters and the primary key; Description is
            // required, up to 100 characters.
            CreateTable(
                "dbo.FSMSFieldDescriptions",
                c => new
                    {
                        ID = c.String(nullable: false, maxLength: 8),
                        Description = c.String(nullable: false, maxLength: 100),
                    })
                .PrimaryKey(t => t.ID);
        }
        
        public override void Down()
        {
            DropTable("dbo.FSMSFieldDescriptions");
        }
    }
}
