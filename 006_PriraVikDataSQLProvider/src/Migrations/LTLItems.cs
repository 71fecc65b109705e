/*
 * Entity Framework migration that adds the LTLItems table, where each row belongs to one user and
 * one group, and removes it again on rollback. Up defines the columns, primary key, foreign keys
 * and indexes in one chained call, and Down undoes them.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class LTLItems : DbMigration
    {
        /// <summary>
        /// Columns passed nullable: false must be set on every row. GroupTime, AccessorialCharge1,
        /// PackageTypeID, FreightWeight, QuantityShipped and IsPackage pass no nullable argument
        /// and are created as nullable.
        /// </summary>
        public override void Up()
        {
            // ID is an identity column, so the database assigns it on insert. The two indexes
            // cover the UserID and GroupID foreign key columns.
            CreateTable(
                "dbo.LTLItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        CreatedTime = c.DateTime(nullable: false),
                        CreatedBy = c.String(nullable: false, maxLength: 40),
                        UserID = c.Int(nullable: false),
                        GroupID = c.Int(nullable: false),
                        Quantity = c.Int(nullable: false),
                        GroupTime = c.Double(),
                        AccessorialCharge1 = c.String(maxLength: 4),
                        NMFCSubClass = c.String(nullable: false, maxLength: 2),
                        PackageCount = c.Int(nullable: false),
                        PackageTypeID = c.Int(),
                        Strapped = c.Boolean(nullable: false),
                        FreightClass = c.String(nullable: false, maxLength: 2),
                        FreightWeight = c.Double(),
                        Dimension = c.String(nullable: false, maxLength: 5),
                        NMFCClass = c.String(nullable: false, maxLength: 11),
                        ItemNumber = c.String(nullable: false, maxLength: 3),
                        ItemID = c.String(nullable: false, maxLength: 440),
                        Units = c.String(nullable: false, maxLength: 3),
                        QuantityShipped = c.Int(),
                        IsPackage = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
        }
        
        /// <summary>
        /// Removes the objects Up created in the reverse of the order they were added, ending with
        /// the table.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.LTLItems", "UserID", "dbo.Users");
            DropForeignKey("dbo.LTLItems", "GroupID", "dbo.Groups");
            DropIndex("dbo.LTLItems", new[] { "GroupID" });
            DropIndex("dbo.LTLItems", new[] { "UserID" });
            DropTable("dbo.LTLItems");
        }
    }
}
