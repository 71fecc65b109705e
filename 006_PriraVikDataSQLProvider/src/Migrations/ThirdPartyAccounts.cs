namespace PriraVik.Data.SQLProvider.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ThirdPartyAccounts : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ThirdPartyAccounts));
        
        string IMigrationMetadata.Id
        {
            get { return "201811091647216_ThirdPartyAccounts"; }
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
            AddColumn("dbo.ThirdPartyAccounts", "ContactID", c => c.Int(nullable: true));
            CreateIndex("dbo.ThirdPartyAccounts", "ContactID");
            AddForeignKey("dbo.ThirdPartyAccounts", "ContactID", "dbo.ContactAddresses", "ID", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.ThirdPartyAccounts", "ContactID", "dbo.ContactAddresses");
            DropIndex("dbo.ThirdPartyAccounts", new[] { "ContactID" });
            DropColumn("dbo.ThirdPartyAccounts", "ContactID");
        }
    }
}
