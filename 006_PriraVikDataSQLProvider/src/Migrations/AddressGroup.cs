/*
 * Adds address groups to the schema. One table holds each group's required address, optional city
 * and optional links to a user and a group, and a mapping table joins groups to address books
 * many-to-many. Up creates both tables with their keys and indexes, and Down removes them.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddressGroup : DbMigration
    {
        public override void Up()
        {
            // Each mapping row links one address group to one address book. Deleting either the
            // book or the group also deletes its mapping rows, through the cascading foreign keys.
            CreateTable(
                "dbo.AddressGroupMappings",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        AddressGroupID = c.Int(nullable: false),
                        AddressBookID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.AddressBooks", t => t.AddressBookID, cascadeDelete: true)
                .ForeignKey("dbo.AddressGroups", t => t.AddressGroupID, cascadeDelete: true)
                .Index(t => t.AddressGroupID)
                .Index(t => t.AddressBookID);
            
            // UserID and GroupID are nullable and their foreign keys do not cascade, so a group
            // may be tied to a user, a group, both or neither.
            CreateTable(
                "dbo.AddressGroups",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Address = c.String(nullable: false, maxLength: 60),
                        City = c.String(maxLength: 255),
                        UserID = c.Int(),
                        GroupID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
        }
        
        public override void Down()
        {
            // Foreign keys are dropped first because a table that a constraint still references
            // cannot be dropped. Once the mapping's key to AddressGroups is gone, AddressGroups
            // can be dropped before the mapping table.
            DropForeignKey("dbo.AddressGroupMappings", "AddressGroupID", "dbo.AddressGroups");
            DropForeignKey("dbo.AddressGroups", "UserID", "dbo.Users");
            DropForeignKey("dbo.AddressGroups", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.AddressGroupMappings", "AddressBookID", "dbo.AddressBooks");
            DropIndex("dbo.AddressGroups", new[] { "GroupID" });
            DropIndex("dbo.AddressGroups", new[] { "UserID" });
            DropIndex("dbo.AddressGroupMappings", new[] { "AddressBookID" });
            DropIndex("dbo.AddressGroupMappings", new[] { "AddressGroupID" });
            DropTable("dbo.AddressGroups");
            DropTable("dbo.AddressGroupMappings");
        }
    }
}
