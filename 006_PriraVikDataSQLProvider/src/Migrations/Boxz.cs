/*
 * Entity Framework migration adding four nullable columns to dbo.Dimensions: Currency and
 * WeightType as text capped at 4 characters, and Weight and Amount as doubles.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class Boxz : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Dimensions", "Currency", c => c.String(maxLength: 4));
            AddColumn("dbo.Dimensions", "WeightType", c => c.String(maxLength: 4));
            AddColumn("dbo.Dimensions", "Weight", c => c.Double());
            AddColumn("dbo.Dimensions", "Amount", c => c.Double());
        }
        
        /// <summary>
        /// The drops run in a different order than the adds, but no column depends on another, so
        /// any order restores the prior schema.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.Dimensions", "WeightType");
            DropColumn("dbo.Dimensions", "Currency");
            DropColumn("dbo.Dimensions", "Amount");
            DropColumn("dbo.Dimensions", "Weight");
        }
    }
}
