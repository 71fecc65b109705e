/*
 * Builds the schema for integrations, their column mappings and a two-level log of wizard events,
 * and removes it again. Up creates four tables that reference each other and three tables it does
 * not create: dbo.ProviderSources, dbo.Groups and dbo.Users. Those three must already exist when
 * Up runs. Down undoes only the four tables created here.
 */
namespace PriraVik.Integration.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class LinkCore : DbMigration
    {
        /// <summary>
        /// Every new table has an identity primary key ID and a required Added timestamp, and each
        /// foreign key column gets its own index.
        /// </summary>
        public override void Up()
        {
            // Deleting an integration cascades to its mappings. Deleting a referenced provider
            // source does not cascade, so it fails while mappings still point at it. IntegrationID
            // is nullable, so a mapping need not belong to any integration. IsDeleted and
            // IsMappingAvailable are required one-character strings.
            CreateTable(
                "dbo.IntegrationMappings",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Added = c.DateTime(nullable: false),
                        IsDeleted = c.String(nullable: false, maxLength: 1),
                        IsMappingAvailable = c.String(nullable: false, maxLength: 1),
                        MappingName = c.String(maxLength: 400),
                        MappingType = c.String(nullable: false, maxLength: 50),
                        SourceColumnName = c.String(nullable: false, maxLength: 400),
                        SourceColumnType = c.String(nullable: false, maxLength: 150),
                        SourceSchemaName = c.String(),
                        SourceTableName = c.String(),
                        DestinationColumnName = c.String(),
                        IntegrationID = c.Int(),
                        DataSourceID = c.Int(nullable: false),
                        Keywords = c.String(maxLength: 40),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.ProviderSources", t => t.DataSourceID)
                .ForeignKey("dbo.Integrations", t => t.IntegrationID, cascadeDelete: true)
                .Index(t => t.DataSourceID)
                .Index(t => t.IntegrationID);
            
            // Integrations is the parent for mappings and wizard events. GroupID and UserID are
            // optional and do not cascade, so a group or user that an integration still references
            // cannot be deleted. CheckoutStatus is an optional one-character string.
            CreateTable(
                "dbo.Integrations",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Added = c.DateTime(nullable: false),
                        Name = c.String(nullable: false, maxLength: 140),
                        GroupID = c.Int(),
                        CheckoutStatus = c.String(maxLength: 1),
                        UserID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.UserID)
                .Index(t => t.GroupID);
            
            // IntegrationID is required here, and the cascade means removing an integration also
            // removes its events.
            CreateTable(
                "dbo.IntegrationWizardEvents",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Added = c.DateTime(nullable: false),
                        Name = c.String(maxLength: 400),
                        Comment = c.String(maxLength: 100),
                        IntegrationID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Integrations", t => t.IntegrationID, cascadeDelete: true)
                .Index(t => t.IntegrationID);
            
            // The cascade on EventID completes a chain, so deleting one integration removes its
            // events and then their sub items. CommentID has no foreign key or index, so the
            // database does not check it.
            CreateTable(
                "dbo.IntegrationWizardEventSubItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Added = c.DateTime(nullable: false),
                        Name = c.String(),
                        DTProfile = c.String(maxLength: 400),
                        DTWizardProperty = c.Int(nullable: false),
                        DTMetaRegistry = c.Int(nullable: false),
                        DTProfileDataTypeName = c.String(maxLength: 200),
                        DTProfileDataTypeUQID = c.String(maxLength: 90),
                        EventID = c.Int(nullable: false),
                        CommentID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.IntegrationWizardEvents", t => t.EventID, cascadeDelete: true)
                .Index(t => t.EventID);
            
        }
        
        /// <summary>
        /// Reverses Up in three phases: foreign keys, then indexes, then tables.
        /// </summary>
        public override void Down()
        {
            // The foreign keys are removed first, so no remaining constraint blocks the index and
            // table drops that follow.
            DropForeignKey("dbo.IntegrationWizardEventSubItems", "EventID", "dbo.IntegrationWizardEvents");
            DropForeignKey("dbo.IntegrationWizardEvents", "IntegrationID", "dbo.Integrations");
            DropForeignKey("dbo.IntegrationMappings", "IntegrationID", "dbo.Integrations");
            DropForeignKey("dbo.Integrations", "UserID", "dbo.Users");
            DropForeignKey("dbo.Integrations", "GroupID", "dbo.Groups");
            DropForeignKey("dbo.IntegrationMappings", "DataSourceID", "dbo.ProviderSources");
            // Only the indexes Up created on foreign key columns are dropped. The primary keys go
            // with their tables.
            DropIndex("dbo.IntegrationWizardEventSubItems", new[] { "EventID" });
            DropIndex("dbo.IntegrationWizardEvents", new[] { "IntegrationID" });
            DropIndex("dbo.Integrations", new[] { "GroupID" });
            DropIndex("dbo.Integrations", new[] { "UserID" });
            DropIndex("dbo.IntegrationMappings", new[] { "IntegrationID" });
            DropIndex("dbo.IntegrationMappings", new[] { "DataSourceID" });
            // Tables are dropped from child to parent: sub items, then events, then integrations.
            // The three referenced tables are left in place.
            DropTable("dbo.IntegrationWizardEventSubItems");
            DropTable("dbo.IntegrationWizardEvents");
            DropTable("dbo.Integrations");
            DropTable("dbo.IntegrationMappings");
        }
    }
}
