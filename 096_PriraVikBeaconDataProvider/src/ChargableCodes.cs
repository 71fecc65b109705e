/*
 * Defines the migration that adds the BeaconChargeableCodes table behind the ChargeableCodes set
 * of AllEntities; Up creates it and Down drops it again.
 */
using System;
using System.Data.Entity.Migrations;

namespace PriraVik.Beacon.DataProvider
{
    public partial class ChargableCodes : DbMigration
    {
        public override void Up()
        {
            // Code is capped at 10 characters and Description at 50, every column is non-null, and
            // ID is an identity primary key.
            CreateTable(
                "dbo.BeaconChargeableCodes",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        InsertDate = c.DateTime(nullable: false),
                        Code = c.String(nullable: false, maxLength: 10),
                        Description = c.String(nullable: false, maxLength: 50),
                        IsOnline = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.BeaconChargeableCodes");
        }
    }
}
