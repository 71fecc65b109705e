/*
 * An Entity Framework 6 code-based migration that builds two tables, dbo.PickupItems and
 * dbo.PickupBatchErrors, each keyed by an identity ID and linked by foreign keys to dbo.Groups and
 * dbo.Users. Up first runs Down to queue drops of whichever of those tables are reported to exist,
 * then queues the two CreateTable operations, so the tables are rebuilt from scratch and any rows
 * already in them are lost. Down decides per table by reading TableExists on a newly built
 * provider object, and drops each table's foreign keys and indexes before the table itself. The
 * migration's id and target model come from the IMigrationMetadata members of the same partial
 * class.
 */
namespace PriraVik.Pickups.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PickupWithEnc : DbMigration
    {
        /// <summary>
        /// Up only queues schema operations on the DbMigration; the SQL is generated and run
        /// afterwards, so the order of calls here is the order of the resulting statements.
        /// </summary>
        public override void Up()
        {
            try
            {
                // Calling Down first puts drop operations ahead of the creates, so an existing
                // dbo.PickupItems or dbo.PickupBatchErrors is replaced rather than colliding with
                // CreateTable. Any exception thrown while Down builds its providers or checks
                // TableExists is caught and discarded, and creation goes ahead as if neither table
                // existed.
                Down();
            }
            catch(System.Exception e)
            {
            }

            // Columns given without maxLength, such as RollUpFlag or WarningMessage, map to
            // unbounded nvarchar(max) on SQL Server, and dates use datetime2 with 7
            // fractional-second digits. Weight is decimal(18,2), so it keeps two decimal places
            // and at most 16 digits before the point, e.g. 1234567890123456.78. EmployeeNumber and
            // StateCode are the only nullable integer columns. The GroupID and UserID indexes back
            // the two foreign keys.
            CreateTable(
                "dbo.PickupItems",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        PickupTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        AccountNumber = c.String(nullable: false, maxLength: 50),
                        AccountName = c.String(nullable: false, maxLength: 50),
                        AccountAddressLine1 = c.String(nullable: false, maxLength: 50),
                        AccountAddressLine2 = c.String(maxLength: 50),
                        AccountAddressLine3 = c.String(maxLength: 50),
                        AccountCity = c.String(nullable: false, maxLength: 50),
                        AccountState = c.String(nullable: false, maxLength: 50),
                        AccountPostalCode = c.String(nullable: false, maxLength: 50),
                        PickupDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        ConfirmationNumber = c.String(nullable: false, maxLength: 50),
                        Location = c.String(nullable: false, maxLength: 50),
                        CarrierCode = c.String(nullable: false, maxLength: 50),
                        RequestUser = c.String(nullable: false, maxLength: 50),
                        ContactType = c.String(nullable: false, maxLength: 50),
                        ContactTitle = c.String(nullable: false, maxLength: 40),
                        ContactName = c.String(maxLength: 50),
                        CompanyName = c.String(maxLength: 50),
                        Description = c.String(maxLength: 50),
                        PhoneNumber = c.String(maxLength: 20),
                        Email = c.String(maxLength: 50),
                        OrderNumber = c.String(maxLength: 50),
                        RelatedPRI = c.String(maxLength: 50),
                        Packages = c.Int(nullable: false),
                        Pieces = c.String(maxLength: 50),
                        RollUpFlag = c.String(),
                        Notes = c.String(maxLength: 200),
                        AddressLine1 = c.String(maxLength: 70),
                        AddressLine2 = c.String(maxLength: 70),
                        Floor = c.String(maxLength: 50),
                        Suite = c.String(maxLength: 50),
                        Building = c.String(maxLength: 50),
                        BuildingPart = c.String(),
                        BuildingPartDescription = c.String(),
                        RoomNumber = c.Int(nullable: false),
                        SecondaryInfo = c.String(),
                        City = c.String(nullable: false, maxLength: 50),
                        StateOrProvinceCode = c.String(nullable: false, maxLength: 50),
                        PostalCode = c.String(nullable: false, maxLength: 50),
                        CountryCode = c.String(nullable: false, maxLength: 2),
                        CountryName = c.String(maxLength: 50),
                        CompanyClose = c.String(maxLength: 70),
                        CompanyCloseTime = c.String(maxLength: 70),
                        WarehouseLocation = c.String(),
                        Weight = c.Decimal(nullable: false, precision: 18, scale: 2, storeType: "decimal"),
                        CreatedBy = c.String(maxLength: 50),
                        ModifyDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        ModifyBy = c.String(maxLength: 50),
                        DispatchDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Accessed = c.String(),
                        PhysicalPackaging = c.String(maxLength: 50),
                        PickupType = c.String(maxLength: 50),
                        PickupReferenceNotes = c.String(),
                        AccountCountryCode = c.String(nullable: false, maxLength: 50),
                        AccountCountryName = c.String(nullable: false, maxLength: 50),
                        WarningMessage = c.String(),
                        Status = c.Int(nullable: false),
                        CreatedUserFullName = c.String(nullable: false, maxLength: 150),
                        ModifyUserFullName = c.String(),
                        GroupID = c.Int(nullable: false),
                        EmployeeNumber = c.Int(),
                        StateCode = c.Int(),
                        ShipmentType = c.String(),
                        PickupTypeDescription = c.String(nullable: false, maxLength: 70),
                        RequestUserID = c.String(nullable: false, maxLength: 70),
                        GroupName = c.String(nullable: false, maxLength: 50),
                        UserID = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);
            
            // Holds captured exception details such as message, stack trace and inner message,
            // tied to a group and user like PickupItems. Message and StackTrace are capped at 4000
            // characters, UserID here is required and up to 256 characters, and EmployeeNumber,
            // GroupID and ReferenceNumber are all required.
            CreateTable(
                "dbo.PickupBatchErrors",
                c => new
                {
                    ID = c.Int(nullable: false, identity: true),
                    Date = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    UserName = c.String(nullable: false),
                    Computer = c.String(nullable: false),
                    Message = c.String(nullable: false, maxLength: 4000),
                    StackTrace = c.String(maxLength: 4000),
                    Source = c.String(),
                    TargetSite = c.String(),
                    Files = c.String(),
                    Type = c.String(),
                    MachineName = c.String(),
                    InnerErrorID = c.String(),
                    InnerMessage = c.String(),
                    GroupName = c.String(),
                    UserID = c.String(nullable: false, maxLength: 256),
                    EmployeeNumber = c.Int(nullable: false),
                    GroupID = c.Int(nullable: false),
                    ReferenceNumber = c.Int(nullable: false),
                })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Groups", t => t.GroupID)
                .ForeignKey("dbo.Users", t => t.UserID)
                .Index(t => t.GroupID)
                .Index(t => t.UserID);
        }
        
        /// <summary>
        /// Because Up also calls this, it must cope with tables that are absent; it queues drops
        /// only for tables whose provider reports TableExists as true.
        /// </summary>
        public override void Down()
        {
            // The providers are built with null arguments only to read TableExists; that check
            // runs when Down executes, before any queued operation reaches the database.
            var providerInstance = new PickupProvider(null, null);
            var batchProviderInstance = new Providers.BatchErrorsProvider(null);

            if (providerInstance.TableExists)
            {
                // The foreign keys to dbo.Users and dbo.Groups go first, then the two indexes, and
                // the table last, the reverse of how Up builds them.
                DropForeignKey("dbo.PickupItems", "UserID", "dbo.Users");
                DropForeignKey("dbo.PickupItems", "GroupID", "dbo.Groups");
                DropIndex("dbo.PickupItems", new[] { "GroupID" });
                DropIndex("dbo.PickupItems", new[] { "UserID" });
                DropTable("dbo.PickupItems");
            }
            
            // Checked on its own so either table can be dropped when the other one is missing.
            if (batchProviderInstance.TableExists)
            {
                // Same teardown order as for dbo.PickupItems: foreign keys, then indexes, then the
                // table.
                DropForeignKey("dbo.PickupBatchErrors", "UserID", "dbo.Users");
                DropForeignKey("dbo.PickupBatchErrors", "GroupID", "dbo.Groups");
                DropIndex("dbo.PickupBatchErrors", new[] { "GroupID" });
                DropIndex("dbo.PickupBatchErrors", new[] { "UserID" });
                DropTable("dbo.PickupBatchErrors");
            }
        }
    }
}
