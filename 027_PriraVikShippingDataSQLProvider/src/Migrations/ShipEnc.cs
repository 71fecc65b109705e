/*
 * EF6 code-based migration that adds a required integer InjectionIndex column to IPDShipments and
 * ShipmentItems and widens six account and meter string columns to 70 characters. Down undoes each
 * step in reverse order, restoring the earlier lengths and dropping the new columns.
 */
namespace PriraVik.Shipping.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ShipEnc : DbMigration
    {
        public override void Up()
        {
            // Declared nullable: false, so rows already in the table must also receive a value
            // when the column is added.
            AddColumn("dbo.IPDShipments", "InjectionIndex", c => c.Int(nullable: false));
            AddColumn("dbo.ShipmentItems", "InjectionIndex", c => c.Int(nullable: false));
            AlterColumn("dbo.IPDShipments", "DutyTaxesAccountNumber", c => c.String(maxLength: 70));
            AlterColumn("dbo.IPDShipments", "AccountNumber", c => c.String(maxLength: 70));
            AlterColumn("dbo.IPDShipments", "PaymentAccountNumber", c => c.String(maxLength: 70));
            AlterColumn("dbo.ShipmentItems", "AccountNumber", c => c.String(maxLength: 70));
            AlterColumn("dbo.ShipmentItems", "MeterNumber", c => c.String(maxLength: 70));
            AlterColumn("dbo.ShipmentItems", "PaymentAccount", c => c.String(maxLength: 70));
        }
        
        public override void Down()
        {
            // Narrowing back to 11 or 12 characters fails if any stored value is longer than the
            // restored limit.
            AlterColumn("dbo.ShipmentItems", "PaymentAccount", c => c.String(maxLength: 11));
            AlterColumn("dbo.ShipmentItems", "MeterNumber", c => c.String(maxLength: 12));
            AlterColumn("dbo.ShipmentItems", "AccountNumber", c => c.String(maxLength: 12));
            AlterColumn("dbo.IPDShipments", "PaymentAccountNumber", c => c.String(maxLength: 12));
            AlterColumn("dbo.IPDShipments", "AccountNumber", c => c.String(maxLength: 12));
            AlterColumn("dbo.IPDShipments", "DutyTaxesAccountNumber", c => c.String(maxLength: 12));
            // Drops run last, mirroring Up, where the adds ran first.
            DropColumn("dbo.ShipmentItems", "InjectionIndex");
            DropColumn("dbo.IPDShipments", "InjectionIndex");
        }
    }
}
