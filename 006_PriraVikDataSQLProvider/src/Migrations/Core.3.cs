/*
 * Builds the provider's initial database schema through Entity Framework 6 Code First migrations.
 * Up creates thirty-five tables, each keyed by an int identity column. Only thirteen reference
 * columns get a foreign key and an index; every other id column is a plain value that the database
 * never checks. Up runs when the migrator applies this migration, and Down runs when the database
 * is rolled back past it. Down undoes Up in three phases: it drops all foreign keys, then their
 * indexes, then every table, so no constraint is left to block a table drop.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Core : DbMigration
    {
        /// <summary>
        /// Each CreateTable passes the column builder c, and the SQL Server provider reads its
        /// options this way: nullable: false becomes NOT NULL; identity: true lets the database
        /// assign rising key values; maxLength sets the nvarchar width; a String without maxLength
        /// becomes nvarchar(max); Binary becomes varbinary(max). A defaultValue adds a column
        /// default, which only fills the column when an INSERT leaves it out. An explicit null
        /// still lands in a nullable column.
        /// </summary>
        public override void Up()
        {
            // AccessAreaIdFather is a required int with no foreign key. The database therefore
            // never checks that it names an existing area, and it cannot hold null, so even a
            // top-level area must store some int there.
            CreateTable(
                "dbo.AccessAreas",
                c => new
                    {
                        AccessAreaId = c.Int(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 90),
                        Description = c.String(nullable: false, maxLength: 90),
                        AccessAreaIdFather = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AccessAreaId);
            
            // Only ContactType and Active are required. Widths are enforced on insert, so a
            // 10-character Phone against the 9-character limit fails with a truncation error
            // instead of being cut short.
            CreateTable(
                "dbo.Contacts",
                c => new
                    {
                        ContactId = c.Int(nullable: false, identity: true),
                        ContactType = c.String(nullable: false, maxLength: 2),
                        Name = c.String(maxLength: 40),
                        Surname = c.String(maxLength: 40),
                        AddressLine1 = c.String(maxLength: 39),
                        AddressLine2 = c.String(maxLength: 39),
                        AddressLine3 = c.String(maxLength: 39),
                        CountryCode = c.String(maxLength: 2),
                        Province = c.String(maxLength: 15),
                        City = c.String(maxLength: 15),
                        Phone = c.String(maxLength: 9),
                        Email = c.String(maxLength: 130),
                        DocumentId = c.String(maxLength: 20),
                        ZipCode = c.String(maxLength: 10),
                        Fax = c.String(maxLength: 15),
                        Active = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ContactId);
            
            // ParentZoneId and BranchId allow null and have no constraint, so a non-null value is
            // stored whether or not a matching zone or branch exists.
            CreateTable(
                "dbo.Zones",
                c => new
                    {
                        ZoneId = c.Int(nullable: false, identity: true),
                        Description = c.String(nullable: false, maxLength: 200),
                        ParentZoneId = c.Int(),
                        BranchId = c.Int(),
                    })
                .PrimaryKey(t => t.ZoneId);
            
            // MessageType is a required int, and Text is optional with a limit of 150 characters.
            CreateTable(
                "dbo.Messages",
                c => new
                    {
                        MessageId = c.Int(nullable: false, identity: true),
                        Text = c.String(maxLength: 150),
                        MessageType = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.MessageId);
            
            // BranchPathways links branch and pathway ids without constraints or a unique key, so
            // the same pair can appear twice. The column named Order must be written as [Order] in
            // hand-written SQL because ORDER is a keyword.
            CreateTable(
                "dbo.BranchPathways",
                c => new
                    {
                        BranchPathwayId = c.Int(nullable: false, identity: true),
                        BranchId = c.Int(nullable: false),
                        PathwayId = c.Int(nullable: false),
                        Order = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.BranchPathwayId);
            
            // Groups holds just a required Description of up to 200 characters.
            CreateTable(
                "dbo.Groups",
                c => new
                    {
                        GroupId = c.Int(nullable: false, identity: true),
                        Description = c.String(nullable: false, maxLength: 200),
                    })
                .PrimaryKey(t => t.GroupId);
            
            // Query is nvarchar(4000), the widest fixed nvarchar SQL Server allows, so a longer
            // query text is rejected on insert. Name is required and Description is optional.
            CreateTable(
                "dbo.Reports",
                c => new
                    {
                        ReportId = c.Int(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 200),
                        Description = c.String(maxLength: 200),
                        Active = c.Boolean(nullable: false),
                        Query = c.String(maxLength: 4000),
                        Visible = c.Boolean(nullable: false),
                        Order = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ReportId);
            
            // GroupAccessAreas pairs a group with an access area at a given Level. Neither id is
            // constrained, and no unique key stops the same group and area being linked twice.
            CreateTable(
                "dbo.GroupAccessAreas",
                c => new
                    {
                        GroupAccessAreaId = c.Int(nullable: false, identity: true),
                        GroupId = c.Int(nullable: false),
                        AccessAreaId = c.Int(nullable: false),
                        Level = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.GroupAccessAreaId);
            
            // Nothing makes Login unique. GroupId is nullable with no foreign key, so a user may
            // have no group or a group id that matches no row.
            CreateTable(
                "dbo.Users",
                c => new
                    {
                        UserId = c.Int(nullable: false, identity: true),
                        Login = c.String(nullable: false, maxLength: 50),
                        FullName = c.String(maxLength: 200),
                        Name = c.String(nullable: false, maxLength: 50),
                        Surname = c.String(nullable: false, maxLength: 50),
                        Active = c.Boolean(nullable: false),
                        Email = c.String(maxLength: 300),
                        GroupId = c.Int(),
                    })
                .PrimaryKey(t => t.UserId);
            
            // Code is limited to 5 characters and Subsys to 2, and both are required.
            CreateTable(
                "dbo.AccessReasons",
                c => new
                    {
                        AccessReasonId = c.Int(nullable: false, identity: true),
                        Description = c.String(nullable: false, maxLength: 50),
                        Code = c.String(nullable: false, maxLength: 5),
                        Subsys = c.String(nullable: false, maxLength: 2),
                        Active = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.AccessReasonId);
            
            // UserId here is nvarchar(40), not the int key of Users, so joining Advisors to Users
            // needs a conversion. BranchId is likewise unconstrained.
            CreateTable(
                "dbo.Advisors",
                c => new
                    {
                        AdvisorId = c.Int(nullable: false, identity: true),
                        BranchId = c.Int(nullable: false),
                        BlindId = c.String(nullable: false, maxLength: 20),
                        UserId = c.String(nullable: false, maxLength: 40),
                    })
                .PrimaryKey(t => t.AdvisorId);
            
            // Level and State default to -1 when an insert omits them. IsAllowed2ReverseMove is
            // nullable with a default of true, so leaving it out stores true, while an explicit
            // null stays null. FingerPrintExpireDays has no default and must be supplied.
            CreateTable(
                "dbo.Authorizers",
                c => new
                    {
                        AuthorizerId = c.Int(nullable: false, identity: true),
                        DNI = c.String(nullable: false, maxLength: 20),
                        UserName = c.String(maxLength: 20),
                        Name = c.String(maxLength: 20),
                        LastName1 = c.String(maxLength: 20),
                        LastName2 = c.String(maxLength: 20),
                        Level = c.Int(nullable: false, defaultValue: -1),
                        AcceptReverseMovement = c.Boolean(nullable: false),
                        Phone = c.String(maxLength: 9),
                        Email = c.String(maxLength: 130),
                        State = c.Int(nullable: false, defaultValue: -1),
                        Workplace = c.String(maxLength: 500),
                        FingerPrintExpireDays = c.Int(nullable: false),
                        IsAllowed2ReverseMove = c.Boolean(defaultValue: true),
                    })
                .PrimaryKey(t => t.AuthorizerId);
            
            // The Country link is optional and has no cascade, so deleting a country that a
            // banknote still references is refused. The Currency link is required and cascades, so
            // deleting a currency deletes its banknotes. That delete still fails if any
            // OpDenominations or ValueDenominations row points at one of those banknotes, since
            // those links do not cascade. Index adds a nonclustered index on each foreign key
            // column for joins and for the cascade lookups.
            CreateTable(
                "dbo.Banknotes",
                c => new
                    {
                        BanknoteId = c.Int(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 50),
                        Description = c.String(nullable: false, maxLength: 200),
                        Country_CountryId = c.Int(defaultValue: null),
                        Currency_CurrencyId = c.Int(nullable: false),
                        Denomination = c.Int(nullable: false),
                        BanknoteImage = c.Binary(),
                        BanknoteBackImage = c.Binary(),
                        BanknoteManual = c.Boolean(nullable: false, defaultValue: false),
                        BanknoteType = c.Int(defaultValue: null),
                    })
                .PrimaryKey(t => t.BanknoteId)
                .ForeignKey("dbo.Countries", t => t.Country_CountryId)
                .ForeignKey("dbo.Currencies", t => t.Currency_CurrencyId, cascadeDelete: true)
                .Index(t => t.Country_CountryId)
                .Index(t => t.Currency_CurrencyId);
            
            // Euro is a required flag with no default, and Code allows up to 200 characters.
            CreateTable(
                "dbo.Countries",
                c => new
                    {
                        CountryId = c.Int(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 200),
                        Description = c.String(nullable: false, maxLength: 200),
                        Euro = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.CountryId);
            
            // isoCode2 and isoCode3 are capped at 2 and 3 characters. A three-letter code fits
            // isoCode3, but a shorter one is accepted as well, since only the maximum is enforced.
            // Balancable defaults to true.
            CreateTable(
                "dbo.Currencies",
                c => new
                    {
                        CurrencyId = c.Int(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 50),
                        Description = c.String(nullable: false, maxLength: 200),
                        isoCode2 = c.String(nullable: false, maxLength: 2),
                        isoCode3 = c.String(nullable: false, maxLength: 3),
                        EntityCode = c.String(maxLength: 3),
                        ShortDescFP = c.String(maxLength: 15),
                        Balancable = c.Boolean(nullable: false, defaultValue: true),
                    })
                .PrimaryKey(t => t.CurrencyId);
            
            // Dev_DeviceId is required but, unlike the column of the same name in
            // DeviceAccessAreas, it has no foreign key. Deleting a device therefore leaves these
            // rows in place.
            CreateTable(
                "dbo.Authentications",
                c => new
                    {
                        AuthenticationId = c.Int(nullable: false, identity: true),
                        BranchId = c.Int(nullable: false),
                        BlindId = c.String(nullable: false, maxLength: 20),
                        UserId = c.String(nullable: false, maxLength: 40),
                        Dev_DeviceId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AuthenticationId);
            
            // The Branch link is required and cascades. Deleting a branch deletes its devices, and
            // through DeviceAccessAreas' own cascade it also deletes those devices' access-area
            // links. Model is required nvarchar(max); DevType defaults to 1 and ValidatedUsers to
            // false.
            CreateTable(
                "dbo.Devices",
                c => new
                    {
                        DeviceId = c.Int(nullable: false, identity: true),
                        Branch_BranchId = c.Int(nullable: false),
                        Code = c.String(nullable: false, maxLength: 200),
                        Description = c.String(nullable: false, maxLength: 200),
                        Model = c.String(nullable: false),
                        DevType = c.Int(nullable: false, defaultValue: 1),
                        PrinterName = c.String(),
                        PrinterDriver = c.String(),
                        ValidatedUsers = c.Boolean(nullable: false, defaultValue: false),
                    })
                .PrimaryKey(t => t.DeviceId)
                .ForeignKey("dbo.Branches", t => t.Branch_BranchId, cascadeDelete: true)
                .Index(t => t.Branch_BranchId);
            
            // Two pathway references are stored as copied pairs: a 4-character CodPat and an int
            // CollPin, each repeated with a 1 suffix. None of them has a foreign key to Pathways,
            // so a change to a pathway is not reflected here. Tpv_TpvId defaults to 0 with no
            // constraint, and DecimalesBalance defaults to 0.
            CreateTable(
                "dbo.Branches",
                c => new
                    {
                        BranchId = c.Int(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 200),
                        Description = c.String(nullable: false, maxLength: 200),
                        Email = c.String(),
                        NormaBalance = c.Int(nullable: false),
                        DecimalesBalance = c.Int(nullable: false, defaultValue: 0),
                        Pathway_CodPat = c.String(nullable: false, maxLength: 4),
                        Pathway_CollPin = c.Int(nullable: false),
                        RootPathway_CodPat = c.String(nullable: false, maxLength: 4),
                        RootPathway_CollPin = c.Int(nullable: false),
                        Pathway_CodPat1 = c.String(nullable: false, maxLength: 4),
                        Pathway_CollPin1 = c.Int(nullable: false),
                        RootPathway_CodPat1 = c.String(nullable: false, maxLength: 4),
                        RootPathway_CollPin1 = c.Int(nullable: false),
                        Tpv_TpvId = c.Int(nullable: false, defaultValue: 0),
                        CenTra = c.Int(nullable: false),
                        SMSUrl = c.String(),
                        PrvMaxReporting = c.String(),
                        StatusPrvMaxReporting = c.Int(nullable: false),
                        Reconciled = c.Boolean(nullable: false, defaultValue: false),
                        SexiopeNotificationUrl = c.String(),
                        EquivalenceDigital = c.Int(nullable: false),
                        MachineId = c.String(),
                    })
                .PrimaryKey(t => t.BranchId);
            
            // CodPat and CollPin have the same width and type as the pairs copied onto Branches,
            // but no unique key stops two pathways sharing a pair. When omitted,
            // DepSecTimeoutDeadline defaults to 5, StatusTimeOutBag and CountUsersInBag to 0, and
            // the two flags to false. Iin_Id has no foreign key.
            CreateTable(
                "dbo.Pathways",
                c => new
                    {
                        PathwayId = c.Int(nullable: false, identity: true),
                        CodPat = c.String(nullable: false, maxLength: 4),
                        CollPin = c.Int(nullable: false),
                        Description = c.String(nullable: false, maxLength: 200),
                        TypeOrder = c.String(nullable: false, maxLength: 2),
                        TypeClasif = c.String(maxLength: 1, defaultValue: null),
                        StatusTimeOutBag = c.Int(nullable: false, defaultValue: 0),
                        DepSecTimeoutDeadline = c.Int(nullable: false, defaultValue: 5),
                        IsOrderWithPrint = c.Boolean(nullable: false, defaultValue: false),
                        CountUsersInBag = c.Int(nullable: false, defaultValue: 0),
                        ValidatedSecondaryAccount = c.Boolean(nullable: false, defaultValue: false),
                        Iin_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.PathwayId);
            
            // DeviceAccessAreas is a link table whose two foreign keys both cascade, so deleting
            // either the device or the access area removes the link row. Each side is indexed
            // separately, and nothing stops a duplicate pair.
            CreateTable(
                "dbo.DeviceAccessAreas",
                c => new
                    {
                        DeviceAccessAreaId = c.Int(nullable: false, identity: true),
                        Dev_DeviceId = c.Int(nullable: false),
                        AccessArea_AccessAreaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DeviceAccessAreaId)
                .ForeignKey("dbo.Devices", t => t.Dev_DeviceId, cascadeDelete: true)
                .ForeignKey("dbo.AccessAreas", t => t.AccessArea_AccessAreaId, cascadeDelete: true)
                .Index(t => t.Dev_DeviceId)
                .Index(t => t.AccessArea_AccessAreaId);
            
            // The ExceptionEntity link is required and cascades, so deleting an entity deletes its
            // heads and, through the next cascade, their items.
            CreateTable(
                "dbo.ExceptionHeads",
                c => new
                    {
                        ExceptionHeadId = c.Int(nullable: false, identity: true),
                        Code = c.String(nullable: false, maxLength: 40),
                        Description = c.String(nullable: false, maxLength: 100),
                        TypeApp = c.String(nullable: false, maxLength: 40),
                        Entity_ExceptionEntityId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ExceptionHeadId)
                .ForeignKey("dbo.ExceptionEntities", t => t.Entity_ExceptionEntityId, cascadeDelete: true)
                .Index(t => t.Entity_ExceptionEntityId);
            
            // ExceptionEntities holds only a required Description.
            CreateTable(
                "dbo.ExceptionEntities",
                c => new
                    {
                        ExceptionEntityId = c.Int(nullable: false, identity: true),
                        Description = c.String(nullable: false, maxLength: 100),
                    })
                .PrimaryKey(t => t.ExceptionEntityId);
            
            // ExceptionHead_ExceptionHeadId defaults to 1, so an insert that omits it attaches the
            // item to head 1 and fails the foreign key check if no head with id 1 exists.
            // BanknoteId here is a string of up to 200 characters, not an int link to Banknotes.
            // IdCurrency, IdTypeCash and IdTransport are unconstrained. AccesAreaDestiny is
            // required while AccesAreaOrigin is optional.
            CreateTable(
                "dbo.ExceptionItems",
                c => new
                    {
                        ExceptionItemId = c.Int(nullable: false, identity: true),
                        Order = c.Int(nullable: false),
                        Flow = c.String(nullable: false, maxLength: 10),
                        TypeOperative = c.String(nullable: false, maxLength: 50),
                        AccesAreaOrigin = c.String(maxLength: 2),
                        AccesAreaDestiny = c.String(nullable: false, maxLength: 2),
                        IdCurrency = c.Int(),
                        FlowControl = c.String(nullable: false, maxLength: 1),
                        IdTypeCash = c.Int(nullable: false),
                        IdTransport = c.Int(nullable: false),
                        Description = c.String(maxLength: 200),
                        ExceptionHead_ExceptionHeadId = c.Int(nullable: false, defaultValue: 1),
                        BanknoteId = c.String(maxLength: 200),
                        IsRMove = c.Boolean(defaultValue: false),
                    })
                .PrimaryKey(t => t.ExceptionItemId)
                .ForeignKey("dbo.ExceptionHeads", t => t.ExceptionHead_ExceptionHeadId, cascadeDelete: true)
                .Index(t => t.ExceptionHead_ExceptionHeadId);
            
            // The key is named LopdId. EntityFK and CodFK are plain strings of 4 and 6 characters
            // with no foreign key declared. Both photos are varbinary(max), and DateOfBirth is a
            // nullable datetime.
            CreateTable(
                "dbo.LopdRequests",
                c => new
                    {
                        LopdId = c.Int(nullable: false, identity: true),
                        Description = c.String(nullable: false, maxLength: 200),
                        EntityFK = c.String(nullable: false, maxLength: 4),
                        CodFK = c.String(nullable: false, maxLength: 6),
                        CollPin = c.Int(nullable: false),
                        DocCli = c.String(maxLength: 20),
                        Name = c.String(nullable: false, maxLength: 50),
                        LastName1 = c.String(nullable: false, maxLength: 50),
                        LastName2 = c.String(maxLength: 50),
                        IdPhotoFront = c.Binary(),
                        IdPhotoBack = c.Binary(),
                        DateOfBirth = c.DateTime(),
                        CountryOfBirth = c.String(maxLength: 50),
                        Nationality = c.String(maxLength: 50),
                        MarshalSignature = c.String(),
                    })
                .PrimaryKey(t => t.LopdId);
            
            // EntityFk_EntityFKId is required but has no foreign key to EntityFks, so the database
            // does not check it.
            CreateTable(
                "dbo.Iins",
                c => new
                    {
                        IinId = c.Int(nullable: false, identity: true),
                        Description = c.String(nullable: false, maxLength: 200),
                        EntityFk_EntityFKId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.IinId);
            
            // IinRelations points at Iins twice, through IinTo and IinGenerator, and both links
            // cascade, as does the Currency link. IinTo_IinId defaults to 1, so omitting it
            // targets Iin 1 and fails if that row is absent. Iin_IinId is nullable with neither a
            // foreign key nor an index.
            CreateTable(
                "dbo.IinRelations",
                c => new
                    {
                        IinRelationId = c.Int(nullable: false, identity: true),
                        ReceiptCash = c.Int(nullable: false),
                        ReceiptNoCash = c.Int(nullable: false),
                        PaymentCash = c.Int(nullable: false),
                        PaymentNoCash = c.Int(nullable: false),
                        TradeCash = c.Int(nullable: false),
                        CountryFK = c.Int(nullable: false),
                        Currency_CurrencyId = c.Int(nullable: false),
                        IinTo_IinId = c.Int(nullable: false, defaultValue: 1),
                        IinGenerator_IinId = c.Int(nullable: false),
                        Iin_IinId = c.Int(),
                    })
                .PrimaryKey(t => t.IinRelationId)
                .ForeignKey("dbo.Currencies", t => t.Currency_CurrencyId, cascadeDelete: true)
                .ForeignKey("dbo.Iins", t => t.IinTo_IinId, cascadeDelete: true)
                .ForeignKey("dbo.Iins", t => t.IinGenerator_IinId, cascadeDelete: true)
                .Index(t => t.Currency_CurrencyId)
                .Index(t => t.IinTo_IinId)
                .Index(t => t.IinGenerator_IinId);
            
            // EntityCode is 4 characters wide, the same width as LopdRequests.EntityFK, but no
            // constraint ties the two together.
            CreateTable(
                "dbo.EntityFks",
                c => new
                    {
                        EntityFKId = c.Int(nullable: false, identity: true),
                        EntityCode = c.String(nullable: false, maxLength: 4),
                        EntityDesc = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => t.EntityFKId);
            
            // Like Authorizers, Level and State default to -1. FingerPrint is nvarchar(max) and
            // DateFP is a nullable datetime. WCU_Id is required with no foreign key. The remaining
            // flags and counters have defaults, so an insert can leave them out.
            CreateTable(
                "dbo.NonSysAuths",
                c => new
                    {
                        NonSysAuthId = c.Int(nullable: false, identity: true),
                        NationalIdentityDocument = c.String(nullable: false, maxLength: 20),
                        UserName = c.String(nullable: false, maxLength: 30),
                        Surname = c.String(nullable: false, maxLength: 50),
                        Surname2 = c.String(nullable: false, maxLength: 50),
                        WCU_Id = c.Int(nullable: false),
                        Level = c.Int(nullable: false, defaultValue: -1),
                        FingerPrint = c.String(),
                        FPValidatedVirtual = c.Boolean(nullable: false, defaultValue: false),
                        DateFP = c.DateTime(),
                        State = c.Int(nullable: false, defaultValue: -1),
                        Phone = c.String(maxLength: 200),
                        Email = c.String(maxLength: 200),
                        Workplace = c.String(maxLength: 200),
                        AsignationType = c.Int(nullable: false, defaultValue: 0),
                        SupervisorPrintId = c.Int(nullable: false, defaultValue: 0),
                        IsAllowed2ReverseMove = c.Boolean(nullable: false, defaultValue: false),
                        LopdDataFromSourceArea = c.Boolean(nullable: false, defaultValue: true),
                        ManagesCustody = c.Boolean(nullable: false, defaultValue: false),
                    })
                .PrimaryKey(t => t.NonSysAuthId);
            
            // The table name is singular, and Down drops it under that exact name. The Address
            // link is optional with no cascade, so deleting an address that a row still references
            // is refused.
            CreateTable(
                "dbo.NonSysCustom",
                c => new
                    {
                        NonSysCustomId = c.Int(nullable: false, identity: true),
                        Description = c.String(nullable: false, maxLength: 200),
                        CaptaNotServ = c.Boolean(nullable: false, defaultValue: false),
                        ImportanceToDeposit = c.Int(nullable: false),
                        ChequeImportance = c.Int(nullable: false),
                        Address_AddressId = c.Int(),
                    })
                .PrimaryKey(t => t.NonSysCustomId)
                .ForeignKey("dbo.Addresses", t => t.Address_AddressId)
                .Index(t => t.Address_AddressId);
            
            // CodZipCode is required and capped at 5 characters. Coordinates are stored as
            // strings. Country and Company are required ints without constraints. EquityFentCash
            // is nullable and defaults to false.
            CreateTable(
                "dbo.Addresses",
                c => new
                    {
                        AddressId = c.Int(nullable: false, identity: true),
                        Side = c.String(maxLength: 2),
                        Address1 = c.String(nullable: false, maxLength: 200),
                        Address2 = c.String(maxLength: 200),
                        CityDS = c.String(nullable: false, maxLength: 200),
                        Town = c.String(maxLength: 200),
                        Region = c.String(maxLength: 200),
                        CodZipCode = c.String(nullable: false, maxLength: 5),
                        XCoord = c.String(maxLength: 200),
                        YCoord = c.String(maxLength: 200),
                        EquityFentCash = c.Boolean(defaultValue: false),
                        IIN = c.Int(),
                        Country = c.Int(nullable: false),
                        Company = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AddressId);
            
            // The Banknote link is optional with no cascade, which blocks deleting a referenced
            // banknote, including through the Currencies cascade. Quantity and TypeCash default to
            // 0. OpFK has no constraint.
            CreateTable(
                "dbo.OpDenominations",
                c => new
                    {
                        OpDenominationId = c.Int(nullable: false, identity: true),
                        OpFK = c.Int(nullable: false),
                        OpTypeCashDenom = c.String(nullable: false, maxLength: 50),
                        Quantity = c.Int(nullable: false, defaultValue: 0),
                        Value = c.Int(nullable: false),
                        Banknote_BanknoteId = c.Int(defaultValue: null),
                        TypeCash = c.Int(nullable: false, defaultValue: 0),
                    })
                .PrimaryKey(t => t.OpDenominationId)
                .ForeignKey("dbo.Banknotes", t => t.Banknote_BanknoteId)
                .Index(t => t.Banknote_BanknoteId);
            
            // TotalValue is a SQL float (C# double). It stores binary fractions, so 0.1 is held
            // only approximately and sums can drift by tiny amounts. The Banknote link is optional
            // and does not cascade.
            CreateTable(
                "dbo.ValueDenominations",
                c => new
                    {
                        ValueDenominationId = c.Int(nullable: false, identity: true),
                        Quantity = c.Int(nullable: false),
                        TotalValue = c.Double(nullable: false),
                        Banknote_BanknoteId = c.Int(),
                    })
                .PrimaryKey(t => t.ValueDenominationId)
                .ForeignKey("dbo.Banknotes", t => t.Banknote_BanknoteId)
                .Index(t => t.Banknote_BanknoteId);
            
            // Nothing makes Key unique, so two settings can share a key. Hand-written SQL must
            // bracket the column as [Key] because KEY is a reserved word. Value is required, up to
            // 1000 characters.
            CreateTable(
                "dbo.Settings",
                c => new
                    {
                        SettingId = c.Int(nullable: false, identity: true),
                        Key = c.String(nullable: false, maxLength: 50),
                        Value = c.String(nullable: false, maxLength: 1000),
                        Description = c.String(maxLength: 500),
                    })
                .PrimaryKey(t => t.SettingId);
            
            // These four columns share their names with columns on Branches (SMSUrl there), but no
            // key links the two tables.
            CreateTable(
                "dbo.TpvConfigs",
                c => new
                    {
                        TpvConfigId = c.Int(nullable: false, identity: true),
                        SmsUrl = c.String(),
                        SexiopeNotificationUrl = c.String(),
                        EquivalenceDigital = c.Int(nullable: false),
                        MachineId = c.String(),
                    })
                .PrimaryKey(t => t.TpvConfigId);
            
            // Tpv is a required int with no foreign key. ProblemType is nvarchar(max), and Key
            // must be bracketed in hand-written SQL.
            CreateTable(
                "dbo.TpvFaultAssistances",
                c => new
                    {
                        TpvFaultAssistanceId = c.Int(nullable: false, identity: true),
                        ProblemType = c.String(),
                        SubstitutionType = c.Int(nullable: false),
                        Comments = c.String(maxLength: 200),
                        Details = c.String(maxLength: 500),
                        Tpv = c.Int(nullable: false),
                        Key = c.String(maxLength: 200),
                    })
                .PrimaryKey(t => t.TpvFaultAssistanceId);
        }
        
        /// <summary>
        /// Down reverses Up and deletes all data in these tables. Foreign keys go first because SQL
        /// Server refuses to drop a table that a constraint still references. Indexes follow, then
        /// the tables themselves.
        /// </summary>
        public override void Down()
        {
            // Each key is found by dependent table, column and principal table. Entity Framework
            // builds the constraint name from these, so they must match the ForeignKey calls in Up
            // exactly.
            DropForeignKey("dbo.ValueDenominations", "Banknote_BanknoteId", "dbo.Banknotes");
            DropForeignKey("dbo.OpDenominations", "Banknote_BanknoteId", "dbo.Banknotes");
            // The dependent table is named with the singular NonSysCustom, matching its
            // CreateTable.
            DropForeignKey("dbo.NonSysCustom", "Address_AddressId", "dbo.Addresses");
            DropForeignKey("dbo.IinRelations", "IinGenerator_IinId", "dbo.Iins");
            DropForeignKey("dbo.IinRelations", "IinTo_IinId", "dbo.Iins");
            DropForeignKey("dbo.IinRelations", "Currency_CurrencyId", "dbo.Currencies");
            DropForeignKey("dbo.ExceptionItems", "ExceptionHead_ExceptionHeadId", "dbo.ExceptionHeads");
            DropForeignKey("dbo.ExceptionHeads", "Entity_ExceptionEntityId", "dbo.ExceptionEntities");
            DropForeignKey("dbo.DeviceAccessAreas", "AccessArea_AccessAreaId", "dbo.AccessAreas");
            DropForeignKey("dbo.DeviceAccessAreas", "Dev_DeviceId", "dbo.Devices");
            DropForeignKey("dbo.Devices", "Branch_BranchId", "dbo.Branches");
            DropForeignKey("dbo.Banknotes", "Currency_CurrencyId", "dbo.Currencies");
            DropForeignKey("dbo.Banknotes", "Country_CountryId", "dbo.Countries");
            // Indexes are found by their column list, from which Entity Framework derives the same
            // IX_ name it gave them in Up.
            DropIndex("dbo.ValueDenominations", new[] { "Banknote_BanknoteId" });
            DropIndex("dbo.OpDenominations", new[] { "Banknote_BanknoteId" });
            DropIndex("dbo.NonSysCustom", new[] { "Address_AddressId" });
            DropIndex("dbo.IinRelations", new[] { "IinGenerator_IinId" });
            DropIndex("dbo.IinRelations", new[] { "IinTo_IinId" });
            DropIndex("dbo.IinRelations", new[] { "Currency_CurrencyId" });
            DropIndex("dbo.ExceptionItems", new[] { "ExceptionHead_ExceptionHeadId" });
            DropIndex("dbo.ExceptionHeads", new[] { "Entity_ExceptionEntityId" });
            DropIndex("dbo.DeviceAccessAreas", new[] { "AccessArea_AccessAreaId" });
            DropIndex("dbo.DeviceAccessAreas", new[] { "Dev_DeviceId" });
            DropIndex("dbo.Devices", new[] { "Branch_BranchId" });
            DropIndex("dbo.Banknotes", new[] { "Currency_CurrencyId" });
            DropIndex("dbo.Banknotes", new[] { "Country_CountryId" });
            // With every foreign key already gone, the table drops no longer depend on each other,
            // so their order here is free.
            DropTable("dbo.TpvFaultAssistances");
            DropTable("dbo.TpvConfigs");
            DropTable("dbo.Settings");
            DropTable("dbo.ValueDenominations");
            DropTable("dbo.OpDenominations");
            DropTable("dbo.Addresses");
            DropTable("dbo.NonSysCustom");
            DropTable("dbo.NonSysAuths");
            DropTable("dbo.EntityFks");
            DropTable("dbo.IinRelations");
            DropTable("dbo.Iins");
            DropTable("dbo.LopdRequests");
            DropTable("dbo.ExceptionItems");
            DropTable("dbo.ExceptionEntities");
            DropTable("dbo.ExceptionHeads");
            DropTable("dbo.DeviceAccessAreas");
            DropTable("dbo.Pathways");
            // Branches can be dropped before Devices only because the Devices foreign key was
            // removed first.
            DropTable("dbo.Branches");
            DropTable("dbo.Devices");
            DropTable("dbo.Authentications");
            DropTable("dbo.Currencies");
            DropTable("dbo.Countries");
            // Banknotes is dropped after its principal tables Currencies and Countries, which
            // works because its two foreign keys went first.
            DropTable("dbo.Banknotes");
            DropTable("dbo.Authorizers");
            DropTable("dbo.Advisors");
            DropTable("dbo.AccessReasons");
            DropTable("dbo.Users");
            DropTable("dbo.GroupAccessAreas");
            DropTable("dbo.Reports");
            DropTable("dbo.Groups");
            DropTable("dbo.BranchPathways");
            DropTable("dbo.Messages");
            DropTable("dbo.Zones");
            DropTable("dbo.Contacts");
            DropTable("dbo.AccessAreas");
        }
    }
}
