namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class WSGateway : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.WebServicesAccounts", "CustomGateway", c => c.String(maxLength: 500));
        }
        
        public override void Down()
        {
            DropColumn("dbo.WebServicesAccounts", "CustomGateway");
        }
    }
}
