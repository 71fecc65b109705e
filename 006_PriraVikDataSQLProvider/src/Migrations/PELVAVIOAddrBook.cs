/*
 * Adds three optional PELVAVIO account and address fields to address books, and removes them again
 * on rollback.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PELVAVIOAddrBook : DbMigration
    {
        public override void Up()
        {
            // All three are nullable strings, so existing rows get null, and each value is capped
            // at 70, 40 or 30 characters.
            AddColumn("dbo.AddressBooks", "PELVAVIOAccountNumber", c => c.String(maxLength: 70));
            AddColumn("dbo.AddressBooks", "PELVAVIOAccountType", c => c.String(maxLength: 40));
            AddColumn("dbo.AddressBooks", "PELVAVIOAddressType", c => c.String(maxLength: 30));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse order of Up.
            DropColumn("dbo.AddressBooks", "PELVAVIOAddressType");
            DropColumn("dbo.AddressBooks", "PELVAVIOAccountType");
            DropColumn("dbo.AddressBooks", "PELVAVIOAccountNumber");
        }
    }
}
