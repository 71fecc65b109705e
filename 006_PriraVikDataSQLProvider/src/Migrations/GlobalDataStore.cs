/*
 * Entity Framework migration that creates the dbo.GlobalPersistedDataStores table on Up and drops
 * it on Down, so rolling back loses every row stored in it.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GlobalDataStore : DbMigration
    {
        public override void Up()
        {
            // ID is an identity primary key; DateTime and IPAddress are required, while Key,
            // UserName and Value may be null, and UserName has no length cap.
            CreateTable(
                "dbo.GlobalPersistedDataStores",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        DateTime = c.DateTime(nullable: false),
                        IPAddress = c.String(nullable: false, maxLength: 100),
                        Key = c.String(maxLength: 500),
                        UserName = c.String(),
                        Value = c.String(maxLength: 100),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.GlobalPersistedDataStores");
        }
    }
}
