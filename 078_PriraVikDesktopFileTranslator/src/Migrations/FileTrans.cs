namespace PriraVik.Desktop.File.Translator.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class FileTrans : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FileTrans));
        
        string IMigrationMetadata.Id
        {
            get { return "201603222044491_FileTrans"; }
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
            CreateTable(
                "dbo.FileTranslations",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ModifyDate = c.DateTime(nullable: false),
                        Name = c.String(nullable: false, maxLength: 50),
                        Description = c.String(nullable: false, maxLength: 255),
                        ImportDataSourceType = c.String(nullable: false, maxLength: 1),
                        ExportDataSourceType = c.String(nullable: false, maxLength: 1),
                        ImportID = c.Int(nullable: false),
                        ExportID = c.Int(nullable: false),
                        AppendDate = c.Boolean(nullable: false),
                        GroupID = c.Int(),
                        UserID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.FileTranslations", "UserID", "dbo.Users");
            DropForeignKey("dbo.FileTranslations", "GroupID", "dbo.Groups");
            DropIndex("dbo.FileTranslations", new[] { "GroupID" });
            DropIndex("dbo.FileTranslations", new[] { "UserID" });
            DropTable("dbo.FileTranslations");
        }
    }
}
