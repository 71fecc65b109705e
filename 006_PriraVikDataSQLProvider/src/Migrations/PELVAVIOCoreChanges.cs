/*
 * Extends contact addresses with two more address lines, and extends dimensions with a code, a
 * volume and its units. Down drops these columns in reverse order on rollback.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PELVAVIOCoreChanges : DbMigration
    {
        public override void Up()
        {
            // Every added column is nullable, so existing rows get null, and Address3 and Address4
            // each hold at most 39 characters.
            AddColumn("dbo.ContactAddresses", "Address3", c => c.String(maxLength: 39));
            AddColumn("dbo.ContactAddresses", "Address4", c => c.String(maxLength: 39));
            AddColumn("dbo.Dimensions", "Code", c => c.String(maxLength: 10));
            // Volume is a nullable double, and VolumeUnits keeps its unit as text of up to 12
            // characters.
            AddColumn("dbo.Dimensions", "Volume", c => c.Double());
            AddColumn("dbo.Dimensions", "VolumeUnits", c => c.String(maxLength: 12));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Dimensions", "VolumeUnits");
            DropColumn("dbo.Dimensions", "Volume");
            DropColumn("dbo.Dimensions", "Code");
            DropColumn("dbo.ContactAddresses", "Address4");
            DropColumn("dbo.ContactAddresses", "Address3");
        }
    }
}
