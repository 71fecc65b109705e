/*
 * Defines an Entity Framework 6 code-first migration that creates six tables and can remove them
 * again. Up declares each table's columns, with type, length and nullability, and its primary key.
 * Four of the tables also get foreign keys to dbo.Users and dbo.Groups, with an index on each of
 * those columns. Down undoes this in reverse: foreign keys first, then indexes, then tables. The
 * migration references dbo.Users, dbo.Groups, dbo.ContactAddresses and dbo.Commodities but never
 * creates them, so those tables must already exist when Up runs.
 */
namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TNTMVP1 : DbMigration
    {
        /// <summary>
        /// Tables are created in a fixed sequence. None of the six references another of the six,
        /// so the sequence only needs to match the reverse drops in Down.
        /// </summary>
        public override void Up()
        {
            // ContactID is required and uses cascade delete, so deleting a dbo.ContactAddresses
            // row also deletes its addresses. UserID and GroupID are nullable and do not cascade
            // (ForeignKey defaults cascadeDelete to false), so an address can exist without an
            // owner.
            CreateTable(
                "dbo.PELVAVIOAddresses",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        AddressType = c.String(nullable: false, maxLength: 50),
                        CountryCode = c.String(maxLength: 700),
                        NoChange = c.Boolean(nullable: false),
                        Address = c.String(maxLength: 70),
                        ContactID = c.Int(nullable: false),
                        PostalCode = c.String(maxLength: 10),
                        StateProvCode = c.String(maxLength: 30),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                        UpdatedAt = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.ContactAddresses", t => t.ContactID, cascadeDelete: true)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.ContactID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
            // CommodityID is required and cascades from dbo.Commodities, so removing a commodity
            // removes its articles. BarCode is required and limited to 10 characters, so longer
            // values are rejected by the column.
            CreateTable(
                "dbo.PELVAVIOArticles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        BarCode = c.String(nullable: false, maxLength: 10),
                        WebLink = c.String(maxLength: 78),
                        Tag = c.String(maxLength: 78),
                        GroupTag = c.String(maxLength: 78),
                        PhotoBlob = c.String(maxLength: 4),
                        Exists = c.String(maxLength: 5),
                        CommodityID = c.Int(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Commodities", t => t.CommodityID, cascadeDelete: true)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.CommodityID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
            // The identity column Current is the primary key, so the database assigns it on
            // insert. The other five int columns are non-nullable and have no default, so every
            // insert must supply them. The table has no foreign keys or indexes, which is why Down
            // only drops it.
            CreateTable(
                "dbo.PELVAVIOConsignmentNumbers",
                c => new
                    {
                        Current = c.Int(nullable: false, identity: true),
                        Starting = c.Int(nullable: false),
                        Increment = c.Int(nullable: false),
                        Space = c.Int(nullable: false),
                        MasterID = c.Int(nullable: false),
                        Override = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Current);
            
            // Only the owner columns carry foreign keys; ActualDestID is a plain nullable int with
            // no constraint. HAWB has no maxLength, which gives an nvarchar(max) column on SQL
            // Server. The decimal(18,2) columns hold at most 16 digits before the point and 2
            // after. Both DateTime columns are non-nullable, so each insert must supply both.
            CreateTable(
                "dbo.PELVAVIOShipmentItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Status = c.String(maxLength: 70),
                        Branch = c.String(maxLength: 40),
                        BranchType = c.String(maxLength: 40),
                        Mode = c.String(maxLength: 40),
                        CreatorID = c.String(nullable: false, maxLength: 40),
                        BarCode = c.String(nullable: false, maxLength: 40),
                        HawbStatus = c.String(nullable: false, maxLength: 3),
                        Bag = c.String(maxLength: 15),
                        Consignment = c.String(maxLength: 40),
                        Reference = c.String(nullable: false, maxLength: 40),
                        Service = c.String(maxLength: 40),
                        OurService = c.String(maxLength: 40),
                        ReceiptTime = c.DateTime(nullable: false),
                        ReceiptTimeAddd = c.DateTime(nullable: false),
                        BagTime = c.String(nullable: false, maxLength: 120),
                        Weight = c.String(maxLength: 130),
                        VerifiedWeight = c.String(maxLength: 130),
                        Unit = c.String(nullable: false, maxLength: 40),
                        ActualDestID = c.Int(),
                        DeclaredValue = c.Decimal(precision: 18, scale: 2),
                        PricingArea = c.Int(),
                        InsuranceValue = c.Decimal(precision: 18, scale: 2),
                        HAWB = c.String(),
                        Class = c.String(maxLength: 20),
                        PieceIsolDoc = c.String(maxLength: 15),
                        ZoneID = c.Boolean(nullable: false),
                        Tag = c.String(maxLength: 50),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                        UpdatedAt = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
            // These columns share names with the ConsignmentNumbers columns, but here they are
            // strings rather than ints. GroupTag is required with no maxLength, giving a non-null
            // nvarchar(max) column.
            CreateTable(
                "dbo.PELVAVIOTemplates",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        MaterialCode = c.String(nullable: false, maxLength: 40),
                        ActualDestCode = c.String(maxLength: 40),
                        Current = c.String(maxLength: 40),
                        Increment = c.String(nullable: false, maxLength: 40),
                        Space = c.String(nullable: false, maxLength: 40),
                        MasterID = c.String(nullable: false, maxLength: 3),
                        Override = c.String(maxLength: 40),
                        GroupTag = c.String(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
            // The only constraint is the primary key on ID. Nothing here makes MachineID unique,
            // so the same value can be stored in more than one row.
            CreateTable(
                "dbo.PELVAVIOUniqueMachineIDs",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        MachineID = c.String(nullable: false, maxLength: 255),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        /// <summary>
        /// Reverses Up step by step and leaves the four referenced external tables untouched.
        /// </summary>
        public override void Down()
        {
            // These ten calls match the ten ForeignKey declarations in Up. Each constraint is
            // identified by its dependent table, its column and its principal table.
            DropForeignKey("dbo.PELVAVIOTemplates", "UserID", "dbo.Users");
            DropForeignKey("dbo.PELVAVIOTemplates", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.PELVAVIOShipmentItems", "UserID", "dbo.Users");
            DropForeignKey("dbo.PELVAVIOShipmentItems", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.PELVAVIOArticles", "UserID", "dbo.Users");
            DropForeignKey("dbo.PELVAVIOArticles", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.PELVAVIOArticles", "CommodityID", "dbo.Commodities");
            DropForeignKey("dbo.PELVAVIOAddresses", "UserID", "dbo.Users");
            DropForeignKey("dbo.PELVAVIOAddresses", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.PELVAVIOAddresses", "ContactID", "dbo.ContactAddresses");
            // Indexes are identified by their column arrays, from which EF derives the same
            // IX_<column> names that Up generated. Each index is dropped only after its foreign
            // key is already gone.
            DropIndex("dbo.PELVAVIOTemplates", new[] { "GroupID" });
            DropIndex("dbo.PELVAVIOTemplates", new[] { "UserID" });
            DropIndex("dbo.PELVAVIOShipmentItems", new[] { "GroupID" });
            DropIndex("dbo.PELVAVIOShipmentItems", new[] { "UserID" });
            DropIndex("dbo.PELVAVIOArticles", new[] { "GroupID" });
            DropIndex("dbo.PELVAVIOArticles", new[] { "UserID" });
            DropIndex("dbo.PELVAVIOArticles", new[] { "CommodityID" });
            DropIndex("dbo.PELVAVIOAddresses", new[] { "GroupID" });
            DropIndex("dbo.PELVAVIOAddresses", new[] { "UserID" });
            DropIndex("dbo.PELVAVIOAddresses", new[] { "ContactID" });
            // The tables are dropped in reverse creation order. Because no table among these six
            // references another, any order would succeed once the constraints above are removed.
            DropTable("dbo.PELVAVIOUniqueMachineIDs");
            DropTable("dbo.PELVAVIOTemplates");
            DropTable("dbo.PELVAVIOShipmentItems");
            DropTable("dbo.PELVAVIOConsignmentNumbers");
            DropTable("dbo.PELVAVIOArticles");
            DropTable("dbo.PELVAVIOAddresses");
        }
    }
}
