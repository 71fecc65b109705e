/*
 * Creates and removes the table holding shipping batch error rows, each linked to a group and a
 * user. Up defines the columns, an identity key, two foreign keys and indexes on them, and Down
 * undoes these steps in reverse.
 */
namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PELVAVIOBatchErrors : DbMigration
    {
        public override void Up()
        {
            // ID is an auto-incrementing key. CreatedDT, ActivationDate and ShipmentOpCoCode are
            // required, and the other columns, including the two nullable int IDs, accept null.
            // String lengths are capped, except WarehouseCode, which has no maxLength and so is
            // unbounded.
            CreateTable(
                "dbo.PELVAVIOShippingBatchErrors",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        CreatedDT = c.DateTime(nullable: false),
                        GroupID = c.String(maxLength: 40),
                        UserID = c.String(maxLength: 40),
                        ActivationDate = c.DateTime(nullable: false),
                        AWBNumber = c.String(maxLength: 12),
                        LocationInformation = c.String(maxLength: 40),
                        ConsigneeName = c.String(maxLength: 40),
                        ConsigneeAddress = c.String(maxLength: 40),
                        ConsigneeCity = c.String(maxLength: 30),
                        ConsigneeCountry = c.String(maxLength: 2),
                        ConsigneePostalCode = c.String(maxLength: 10),
                        OpcoCode = c.String(maxLength: 2),
                        WarehouseCode = c.String(),
                        ZoneCode = c.String(maxLength: 256),
                        ShipmentOpCoCode = c.Int(nullable: false),
                        ShipmentCountryID = c.Int(),
                        ShipmentCityID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
        }
        
        public override void Down()
        {
            // The foreign keys are dropped first, then the indexes on the same columns, and the
            // table last, so no constraint still refers to the table when it goes.
            DropForeignKey("dbo.PELVAVIOShippingBatchErrors", "UserID", "dbo.Users");
            DropForeignKey("dbo.PELVAVIOShippingBatchErrors", "GroupID", "dbo.Groups");
            DropIndex("dbo.PELVAVIOShippingBatchErrors", new[] { "GroupID" });
            DropIndex("dbo.PELVAVIOShippingBatchErrors", new[] { "UserID" });
            DropTable("dbo.PELVAVIOShippingBatchErrors");
        }
    }
}
