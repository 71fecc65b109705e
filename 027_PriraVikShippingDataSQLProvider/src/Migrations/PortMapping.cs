/*
 * Creates the dbo.PortMappings table, keyed by an identity ID, whose rows hold a consignee country
 * code, an origin port and other shipping fields; Down drops the whole table with its rows.
 */
namespace PriraVik.Shipping.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PortMapping : DbMigration
    {
        public override void Up()
        {
            // Only ID, CreateDate, ConsigneeCountryCode and OriginPort are required, and every
            // other column accepts null; string lengths are capped, so OriginPort and
            // OriginStation allow at most 4 characters.
            CreateTable(
                "dbo.PortMappings",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        CreateDate = c.DateTime(nullable: false),
                        ConsigneeCountryCode = c.String(nullable: false, maxLength: 15),
                        OriginPort = c.String(nullable: false, maxLength: 4),
                        OriginStation = c.String(maxLength: 4),
                        OperatingCompany = c.String(maxLength: 40),
                        InternationalControlledExport = c.String(maxLength: 10),
                        SedReportAs = c.String(maxLength: 10),
                        ItnNumber = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.PortMappings");
        }
    }
}
