/*
 * Adds ShipmentType and ValidationError string columns to the shipment items table, and drops them
 * again on rollback. Each AddColumn runs in its own try block. An exception from either one shows
 * a message box naming this migration, then is rethrown wrapped, so a failure in the first add
 * skips the second.
 */
namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PELVAVIOReturns : DbMigration
    {
        public override void Up()
        {
            try
            {
                // Limited to 10 characters.
                AddColumn("dbo.PELVAVIOShipmentItems", "ShipmentType", c => c.String(maxLength: 10));                
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show($"PELVAVIOReturns Migration failure: { ex.Message}", "Toolbox Database Error");
                throw new Exception("Unable to update Toolbox database. ", ex);
            }

            try
            {                
                AddColumn("dbo.PELVAVIOShipmentItems", "ValidationError", c => c.String(maxLength: 256));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show($"PELVAVIOReturns Migration failure: { ex.Message}", "Toolbox Database Error");
                throw new Exception("Unable to update Toolbox database. ", ex);
            }
        }
        
        /// <summary>
        /// Drops the columns in the reverse order of Up, so ValidationError goes first.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.PELVAVIOShipmentItems", "ValidationError");
            DropColumn("dbo.PELVAVIOShipmentItems", "ShipmentType");
        }
    }
}
