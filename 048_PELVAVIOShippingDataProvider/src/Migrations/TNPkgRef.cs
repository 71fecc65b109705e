/*
 * Adds a PackageRefs string column of up to 2500 characters to the shipment items table, and drops
 * it on rollback.
 */
namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TNPkgRef : DbMigration
    {
        public override void Up()
        {
            try
            {
                AddColumn("dbo.PELVAVIOShipmentItems", "PackageRefs", c => c.String(maxLength: 2500));                
            }
            catch (Exception ex)
            {
                // Shows the exception to the user, then rethrows it wrapped so the migration stops
                // here.
                System.Windows.MessageBox.Show($"TNPkgRef Migration failure: { ex.Message}", "Toolbox Database Error");
                throw new Exception("Unable to update Toolbox database. ", ex);
            }
        }
        
        public override void Down()
        {
            DropColumn("dbo.PELVAVIOShipmentItems", "PackageRefs");
        }
    }
}
