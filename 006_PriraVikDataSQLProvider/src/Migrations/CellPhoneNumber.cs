namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class CellPhoneNumber : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ContactAddresses", "CellPhoneNumber", c => c.String(maxLength: 16));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ContactAddresses", "CellPhoneNumber");
        }
    }
}
