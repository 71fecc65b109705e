/*
 * Migration that narrows Source to 15 characters and changes ProcessingType from a required int to
 * an optional string of up to 15; Down restores both columns.
 */
namespace PriraVik.Reporting.Service.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ReportingServiceNew : DbMigration
    {
        public override void Up()
        {
            // Rows whose Source is longer than 15 characters must be shortened before this change
            // can apply.
            AlterColumn("dbo.ReportingServiceUploads", "Source", c => c.String(nullable: false, maxLength: 15));
            AlterColumn("dbo.ReportingServiceUploads", "ProcessingType", c => c.String(maxLength: 15));
        }
        
        public override void Down()
        {
            // Reverting needs every ProcessingType value to be present and numeric.
            AlterColumn("dbo.ReportingServiceUploads", "ProcessingType", c => c.Int(nullable: false));
            AlterColumn("dbo.ReportingServiceUploads", "Source", c => c.String(nullable: false, maxLength: 40));
        }
    }
}
