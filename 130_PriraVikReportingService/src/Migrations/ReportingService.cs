/*
 * Entity Framework migration that creates the ReportingServiceUploads table in Up and drops it in
 * Down.
 */
namespace PriraVik.Reporting.Service.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ReportingService : DbMigration
    {
        public override void Up()
        {
            // ID is the identity primary key, and UniqueID, RequestID, Source and ShipDate are
            // required. Date fields are strings of up to 15 characters, except
            // UTCEntranceDateTime, which is a required DateTime. PieceCount is the only nullable
            // integer.
            CreateTable(
                "dbo.ReportingServiceUploads",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        UniqueID = c.String(nullable: false, maxLength: 50),
                        RequestID = c.String(nullable: false, maxLength: 70),
                        Source = c.String(nullable: false, maxLength: 40),
                        ShipDate = c.String(nullable: false, maxLength: 15),
                        SaveDate = c.String(maxLength: 15),
                        EnterpriseShipperID = c.String(maxLength: 50),
                        ProcessingType = c.Int(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                        Manifested = c.Boolean(nullable: false),
                        UTCEntranceDateTime = c.DateTime(nullable: false),
                        UTCShipDateTime = c.String(maxLength: 15),
                        PieceCount = c.Int(),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            // Dropping the table removes every stored upload row, so rolling back this migration
            // loses that data.
            DropTable("dbo.ReportingServiceUploads");
        }
    }
}
