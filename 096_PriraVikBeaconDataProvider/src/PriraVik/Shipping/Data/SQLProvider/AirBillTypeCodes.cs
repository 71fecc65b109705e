/*
 * Adds the BeaconAirbillTypeCodes table that AirbillTypeCodeProvider reads and writes; Down drops
 * it.
 */
using PriraVik.Beacon.DataProvider;
using System;
using System.Data.Entity.Migrations;

namespace PriraVik.Shipping.Data.SQLProvider
{
    using System.Data.Entity.Migrations;
    
    public partial class AirBillTypeCodes : DbMigration
    {
        public override void Up()
        {
            // The table has no unique index on Code, so it allows duplicate codes.
            // AirbillTypeCodeProvider.Insert checks for an existing code before it adds one.
            // Description has no length limit.
            CreateTable(
                "dbo.BeaconAirbillTypeCodes",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        InsertDate = c.DateTime(nullable: false),
                        Code = c.String(nullable: false, maxLength: 10),
                        Description = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.BeaconAirbillTypeCodes");
        }
    }
}
