/*
 * Defines the first schema migration for the shipping store. Up builds nine tables: shipment
 * records, held and failed batch rows, saved profiles, and open-shipment data. Down removes them
 * again in reverse dependency order. Several tables point at dbo.Users and dbo.Groups, which are
 * neither created nor dropped here, so those tables must already exist when Up runs, and they
 * remain after Down. Down drops each constraint, index and table that Up adds, so the two methods
 * have to be edited together.
 */
namespace PriraVik.Shipping.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ShippingCore : DbMigration
    {
        /// <summary>
        /// Each CreateTable call queues a table, plus the foreign keys and indexes chained onto it.
        /// Columns declared without nullable: false allow NULL, and String columns without
        /// maxLength have no length bound.
        /// </summary>
        public override void Up()
        {
            // Profile defaults hang off a profile through a required ProfileID with cascade
            // delete, so deleting a profile also deletes its default entries. The index on
            // ProfileID backs lookups by profile.
            CreateTable(
                "dbo.DefaultShippingProfiles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        LastUpdate = c.DateTime(nullable: false),
                        Name = c.String(nullable: false, maxLength: 100),
                        ProfileID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Profiles", t => t.ProfileID, cascadeDelete: true)
                .Index(t => t.ProfileID);
            
            // A profile's owner is held in two nullable keys, UserID and GroupID, and nothing here
            // requires exactly one of them to be set. Neither key cascades, so deleting a user or
            // group that still owns profiles is rejected by the constraint until those rows are
            // removed or re-pointed.
            CreateTable(
                "dbo.Profiles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 200),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
            // Held file rows use the same optional UserID/GroupID ownership as profiles, again
            // without cascade. Weight is required but has no maxLength, so it is an unbounded
            // string column. The many other required string columns make inserts fail when any of
            // them is null.
            CreateTable(
                "dbo.HoldFileItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ShipmentDate = c.String(maxLength: 40),
                        ReferenceNumber = c.String(nullable: false, maxLength: 40),
                        ContactCompany = c.String(nullable: false, maxLength: 40),
                        Country = c.String(maxLength: 2),
                        State = c.String(maxLength: 15),
                        ZipCode = c.String(nullable: false, maxLength: 3),
                        ContactName = c.String(maxLength: 40),
                        Attention = c.String(maxLength: 40),
                        Address1 = c.String(maxLength: 40),
                        Address2 = c.String(maxLength: 40),
                        City = c.String(maxLength: 40),
                        Phone = c.String(maxLength: 40),
                        OriginDate = c.DateTime(nullable: false),
                        PickupLocation = c.String(nullable: false, maxLength: 130),
                        Weight = c.String(nullable: false),
                        DeliveryLocation = c.String(nullable: false, maxLength: 130),
                        Instructions = c.String(maxLength: 130),
                        FreightClass = c.String(maxLength: 40),
                        NMFC = c.String(nullable: false, maxLength: 40),
                        CommodityCount = c.String(nullable: false, maxLength: 4),
                        Description = c.Int(nullable: false),
                        Dimension = c.String(maxLength: 255),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
            // This table has no identity column: the caller-supplied TrackingNumber (up to 40
            // characters) is the primary key. Inserting a tracking number that already exists
            // therefore fails. The table has no foreign keys, so these rows are not tied to a user
            // or group.
            CreateTable(
                "dbo.IPDShipments",
                c => new
                    {
                        TrackingNumber = c.String(nullable: false, maxLength: 40),
                        CreationDate = c.DateTime(nullable: false),
                        ModificationDate = c.DateTime(nullable: false),
                        Email = c.String(maxLength: 50),
                        Country = c.String(maxLength: 3),
                        PostalCode = c.String(maxLength: 5),
                        Weight = c.Double(nullable: false),
                        ShipDate = c.String(maxLength: 15),
                        ShipMethod = c.String(maxLength: 12),
                        PackageType = c.String(maxLength: 12),
                        COD = c.String(maxLength: 30),
                        CodValue = c.String(maxLength: 15),
                        ContactName = c.String(maxLength: 35),
                        DeclaredValue = c.String(maxLength: 39),
                        InvoiceNumber = c.String(maxLength: 15),
                        Account = c.String(maxLength: 20),
                        RefNo = c.String(maxLength: 12),
                        SaturdayInstruction = c.Boolean(nullable: false),
                        GroundToTracking = c.String(maxLength: 55),
                        DangerousGoods = c.String(maxLength: 60),
                        DropLocation = c.Boolean(nullable: false),
                        Comments = c.String(maxLength: 3),
                        ServiceID = c.String(maxLength: 10),
                        ContactCompany = c.String(maxLength: 45),
                        STC = c.String(maxLength: 39),
                    })
                .PrimaryKey(t => t.TrackingNumber);
            
            // A standalone list of names with update times, with no relations to any other table.
            CreateTable(
                "dbo.OpenShipIndexItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 200),
                        LastUpdate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // Open shipments are keyed by a caller-supplied TrackingNumber of up to 30 characters,
            // so each tracking number can appear at most once. Data has no maxLength and can hold
            // an unbounded payload. UserName is stored as plain text, not as a key into dbo.Users.
            CreateTable(
                "dbo.OpenShipmentItems",
                c => new
                    {
                        TrackingNumber = c.String(nullable: false, maxLength: 30),
                        UserName = c.String(nullable: false, maxLength: 45),
                        Data = c.String(),
                        LastUpdate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.TrackingNumber);
            
            // Profile items are owned by a profile through a required ProfileID with cascade
            // delete, matching DefaultShippingProfiles. Both Country and ReferenceNumber must be
            // present.
            CreateTable(
                "dbo.ProfileItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ReferenceNumber = c.String(nullable: false, maxLength: 50),
                        Country = c.String(nullable: false, maxLength: 2),
                        Email = c.String(maxLength: 80),
                        ProfileID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Profiles", t => t.ProfileID, cascadeDelete: true)
                .Index(t => t.ProfileID);
            
            // Shipment rows carry an identity ID, and ReferenceNumber is not unique here, so the
            // same reference can be stored more than once. TrkActDateTime is the only nullable
            // date, while ShipmentDate and CreationDate are required. Ownership uses the same
            // nullable UserID/GroupID pair and indexes as the other owned tables.
            CreateTable(
                "dbo.ShipmentItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ReferenceNumber = c.String(nullable: false, maxLength: 30),
                        ContactCompany = c.String(maxLength: 30),
                        ContactName = c.String(maxLength: 40),
                        Phone = c.String(maxLength: 40),
                        AddressLine1 = c.String(maxLength: 40),
                        AddressLine2 = c.String(maxLength: 40),
                        City = c.String(maxLength: 40),
                        State = c.String(maxLength: 5),
                        RefNo = c.String(maxLength: 40),
                        Description = c.String(maxLength: 40),
                        Attention = c.String(maxLength: 40),
                        Telephone = c.String(maxLength: 30),
                        ReturnType = c.String(maxLength: 2),
                        ZipCode = c.String(maxLength: 10),
                        Country = c.String(maxLength: 2),
                        Weight = c.String(maxLength: 12),
                        PackageType = c.String(maxLength: 12),
                        Comments = c.String(maxLength: 120),
                        CreationDate = c.DateTime(nullable: false),
                        UserString = c.String(maxLength: 10),
                        ShipmentDate = c.DateTime(nullable: false),
                        ServiceType = c.String(nullable: false, maxLength: 20),
                        PartialRateResult = c.String(nullable: false, maxLength: 150),
                        Email = c.String(maxLength: 35),
                        CodeAmount = c.Double(nullable: false),
                        UCCRate = c.String(maxLength: 15),
                        OutboundModem = c.String(maxLength: 10),
                        ContactDepartment = c.String(maxLength: 30),
                        Saturday = c.Boolean(nullable: false),
                        TrkActDateTime = c.DateTime(),
                        Route = c.String(maxLength: 1),
                        PBA = c.String(maxLength: 11),
                        InvoiceNumber = c.String(maxLength: 50),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
            // Batch error rows keep the address fields alongside ErrorCode and an unbounded
            // ErrorMessage. ReferenceNumber allows up to 256 characters, more than the reference
            // columns in the other tables, so it can hold longer values.
            CreateTable(
                "dbo.ShippingBatchErrors",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ShipDate = c.DateTime(nullable: false),
                        ContactCompany = c.String(maxLength: 40),
                        ContactName = c.String(maxLength: 40),
                        CreationDate = c.DateTime(nullable: false),
                        Phone = c.String(maxLength: 12),
                        AddressLine1 = c.String(maxLength: 40),
                        AddressLine2 = c.String(maxLength: 40),
                        City = c.String(maxLength: 40),
                        State = c.String(maxLength: 30),
                        Country = c.String(maxLength: 2),
                        ZipCode = c.String(maxLength: 10),
                        ReturnType = c.String(maxLength: 2),
                        ErrorMessage = c.String(),
                        ReferenceNumber = c.String(maxLength: 256),
                        ErrorCode = c.Int(nullable: false),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
        }
        
        /// <summary>
        /// Down undoes Up in three phases: it drops every foreign key, then every index, then every
        /// table. With all constraints gone first, the later table drops do not depend on which
        /// table references which.
        /// </summary>
        public override void Down()
        {
            // Passing the table, column and principal table lets EF rebuild the default constraint
            // name it generated in Up. Renaming a column or a key in Up therefore requires the
            // matching change here.
            DropForeignKey("dbo.ShippingBatchErrors", "UserID", "dbo.Users");
            DropForeignKey("dbo.ShippingBatchErrors", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.ShipmentItems", "UserID", "dbo.Users");
            DropForeignKey("dbo.ShipmentItems", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.ProfileItems", "ProfileID", "dbo.Profiles");
            DropForeignKey("dbo.HoldFileItems", "UserID", "dbo.Users");
            DropForeignKey("dbo.HoldFileItems", "GroupID", "dbo.Groups");
            // The two ProfileID keys from DefaultShippingProfiles and ProfileItems are removed
            // before the keys from Profiles itself. After that, no constraint points at Profiles.
            DropForeignKey("dbo.DefaultShippingProfiles", "ProfileID", "dbo.Profiles");
            DropForeignKey("dbo.Profiles", "UserID", "dbo.Users");
            DropForeignKey("dbo.Profiles", "GroupID", "dbo.Groups");
            // DropIndex with a column array rebuilds EF's default index name from the column, so
            // ["GroupID"] targets the index that Up's Index(t => t.GroupID) created on this table.
            DropIndex("dbo.ShippingBatchErrors", new[] { "GroupID" });
            DropIndex("dbo.ShippingBatchErrors", new[] { "UserID" });
            DropIndex("dbo.ShipmentItems", new[] { "GroupID" });
            DropIndex("dbo.ShipmentItems", new[] { "UserID" });
            DropIndex("dbo.ProfileItems", new[] { "ProfileID" });
            DropIndex("dbo.HoldFileItems", new[] { "GroupID" });
            DropIndex("dbo.HoldFileItems", new[] { "UserID" });
            DropIndex("dbo.Profiles", new[] { "GroupID" });
            DropIndex("dbo.Profiles", new[] { "UserID" });
            DropIndex("dbo.DefaultShippingProfiles", new[] { "ProfileID" });
            // Tables are dropped only after the foreign-key and index drops above.
            // OpenShipmentItems, OpenShipIndexItems and IPDShipments never had constraints, so
            // they simply go in this list.
            DropTable("dbo.ShippingBatchErrors");
            DropTable("dbo.ShipmentItems");
            DropTable("dbo.ProfileItems");
            DropTable("dbo.OpenShipmentItems");
            DropTable("dbo.OpenShipIndexItems");
            DropTable("dbo.IPDShipments");
            DropTable("dbo.HoldFileItems");
            // Profiles can be dropped ahead of DefaultShippingProfiles because both of that
            // table's references to Profiles were already removed.
            DropTable("dbo.Profiles");
            DropTable("dbo.DefaultShippingProfiles");
        }
    }
}
