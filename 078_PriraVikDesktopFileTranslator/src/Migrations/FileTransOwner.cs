/*
 * Migration that adds a required Owner column of at most 50 characters to dbo.FileTranslations in
 * Up, and drops that column again in Down.
 */
namespace PriraVik.Desktop.File.Translator.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FileTransOwner : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.FileTranslations", "Owner", c => c.String(nullable: false, maxLength: 50));
        }
        
        public override void Down()
        {
            DropColumn("dbo.FileTranslations", "Owner");
        }
    }
}
