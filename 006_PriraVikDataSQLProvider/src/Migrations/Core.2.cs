/*
 * Defines an Entity Framework 6 code-based migration that builds an administrative table registry
 * and a set of geopolitical reference tables, and can remove them again. Up queues CreateTable
 * operations for seven live tables. Each live table is followed by a history twin with an hst
 * prefix. Up also declares three cascading foreign keys: Countries to Regions, States to Countries
 * and Districts to States. Down undoes that work, removing constraints and indexes before any
 * table. Up and Down must stay mirror images when columns, keys or indexes change, so that a
 * downgrade leaves nothing behind.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    /// <summary>
    /// Add Geopolitical tables
    /// </summary>
    public sealed partial class Core : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Creates fourteen tables: seven live tables and, after each one, a history table with
        /// mostly the same columns plus hstID, an identity key, and ActionType, a required code of
        /// up to three characters. Because the history key is hstID and ID there is an ordinary
        /// integer, one live row can have any number of history rows. Live cty tables declare ID
        /// without identity, so every insert must supply it; only adm.Tables generates its own. A
        /// c.String() with no maxLength maps to nvarchar(max) on SQL Server. Each of the three
        /// foreign keys also gets an index on its column.
        /// </summary>
        public override void Up()
        {
            //
            // Tables
            //
            CreateTable(
                "adm.Tables",
                c => new
                {
                    ID = c.Int(nullable: false, identity: true),
                    TableName = c.String(nullable: false, maxLength: 50),
                    TableKey = c.String(maxLength: 10),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    IsSystem = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.ID);

            //
            // Table hstTables
            //
            CreateTable(
                "adm.hstTables",
                c => new
                {
                    hstID = c.Int(nullable: false, identity: true),
                    ActionType = c.String(nullable: false, maxLength: 3),
                    ID = c.Int(nullable: false),
                    TableName = c.String(nullable: false, maxLength: 50),
                    TableKey = c.String(maxLength: 10),
                    IndexKeys = c.String(maxLength: 10),
                    OtherKeys = c.String(maxLength: 10),
                    DescFields = c.String(maxLength: 30),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Reserved1 = c.String(maxLength: 15),
                    Reserved2 = c.String(maxLength: 15),
                    Reserved3 = c.String(maxLength: 15),
                    StartDate = c.String(maxLength: 11),
                    EndDate = c.String(maxLength: 11),
                    ClientNumber = c.String(),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.hstID);

            //
            // Table cty.CountryCodes
            //
            CreateTable(
                "cty.CountryCodes",
                c => new
                {
                    ID = c.Int(nullable: false),
                    CountryCode = c.String(maxLength: 5),
                    CodeType = c.String(maxLength: 5),
                    Country = c.Int(nullable: false),
                    Description = c.String(maxLength: 50),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Reserved1 = c.String(maxLength: 15),
                    Reserved2 = c.String(maxLength: 15),
                    Reserved3 = c.String(maxLength: 15),
                    StartDate = c.String(maxLength: 11),
                    EndDate = c.String(maxLength: 11),
                    ClientNumber = c.String(),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.ID);

            //
            // Table hstCountryCodes
            //
            CreateTable(
                "cty.hstCountryCodes",
                c => new
                {
                    hstID = c.Int(nullable: false, identity: true),
                    ActionType = c.String(nullable: false, maxLength: 3),
                    ID = c.Int(nullable: false),
                    CountryCode = c.String(maxLength: 5),
                    CodeType = c.String(maxLength: 5),
                    Country = c.Int(nullable: false),
                    Description = c.String(maxLength: 50),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Reserved1 = c.String(maxLength: 15),
                    Reserved2 = c.String(maxLength: 15),
                    Reserved3 = c.String(maxLength: 15),
                    StartDate = c.String(maxLength: 11),
                    EndDate = c.String(maxLength: 11),
                    ClientNumber = c.String(),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.hstID);

            //
            // Table cty.Countries
            //
            CreateTable(
                "cty.Countries",
                c => new
                {
                    ID = c.Int(nullable: false),
                    UniqueCountryCode = c.String(maxLength: 5),
                    CountryName = c.String(maxLength: 50),
                    Postcode = c.String(maxLength: 30),
                    IsDenied = c.Int(nullable: false),
                    AuxField1 = c.String(maxLength: 30),
                    AuxField2 = c.String(maxLength: 30),
                    IdCountryGroup = c.String(maxLength: 10),
                    UnitSystem = c.String(maxLength: 3),
                    DefaultCurrency = c.String(maxLength: 3),
                    CountryOld = c.String(maxLength: 10),
                    DSType = c.String(maxLength: 1),
                    Region = c.Int(nullable: false),
                    DefaultSTC = c.String(),
                    RowVersion = c.String(maxLength: 15),
                    AddInfo = c.String(maxLength: 11),
                    Benefts = c.String(),
                    ClientNumber = c.String(),
                    Reserved1 = c.String(maxLength: 15),
                    Reserved2 = c.String(maxLength: 15),
                    Reserved3 = c.String(maxLength: 15),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.ID)
                .ForeignKey("cty.Regions", t => t.Region, cascadeDelete: true)
                .Index(t => t.Region);
            
            //
            // Table hstCountries
            //
            CreateTable(
                "cty.hstCountries",
                c => new
                {
                    hstID = c.Int(nullable: false, identity: true),
                    ActionType = c.String(nullable: false, maxLength: 3),
                    ID = c.Int(nullable: false),
                    UniqueCountryCode = c.String(maxLength: 5),
                    CountryName = c.String(maxLength: 50),
                    Postcode = c.String(maxLength: 30),
                    IsDenied = c.Int(nullable: false),
                    AuxField1 = c.String(maxLength: 30),
                    AuxField2 = c.String(maxLength: 30),
                    IdCountryGroup = c.String(maxLength: 10),
                    UnitSystem = c.String(maxLength: 3),
                    DefaultCurrency = c.String(maxLength: 3),
                    CountryOld = c.String(maxLength: 10),
                    DSType = c.String(maxLength: 1),
                    Region = c.Int(nullable: false),
                    DefaultSTC = c.String(),
                    RowVersion = c.String(maxLength: 15),
                    AddInfo = c.String(maxLength: 11),
                    Benefts = c.String(),
                    ClientNumber = c.String(),
                    Reserved1 = c.String(maxLength: 15),
                    Reserved2 = c.String(maxLength: 15),
                    Reserved3 = c.String(maxLength: 15),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.hstID);
            
            //
            // Table cty.CurrencyExchanges
            //
            CreateTable(
                "cty.CurrencyExchanges",
                c => new
                {
                    ID = c.Int(nullable: false),
                    DocType = c.Int(nullable: false),
                    DocTypeVariant = c.String(nullable: false, maxLength: 10),
                    DocValidInsuranceFrom = c.String(maxLength: 11),
                    DocValidInsuranceTo = c.String(maxLength: 11),
                    DocValidCodFrom = c.String(maxLength: 11),
                    DocValidCodTo = c.String(maxLength: 11),
                    BaseCurrency = c.String(maxLength: 3),
                    ToCurrency = c.String(maxLength: 3),
                    Purpose = c.String(maxLength: 10),
                    Rate = c.String(maxLength: 15),
                    Condition = c.String(maxLength: 10),
                    Provider = c.String(maxLength: 30),
                    Description = c.String(maxLength: 30),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Reserved1 = c.String(maxLength: 20),
                    Reserved2 = c.String(maxLength: 20),
                    Reserved3 = c.String(maxLength: 20),
                    DocValidFrom = c.String(maxLength: 11),
                    DocValidTo = c.String(maxLength: 11),
                    ClientNumber = c.String(),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.ID);

            //
            // Table hstCurrencyExchanges
            //
            CreateTable(
                "cty.hstCurrencyExchanges",
                c => new
                {
                    hstID = c.Int(nullable: false, identity: true),
                    ActionType = c.String(nullable: false, maxLength: 3),
                    ID = c.Int(nullable: false),
                    DocType = c.Int(nullable: false),
                    DocTypeVariant = c.String(maxLength: 10),
                    DocValidInsuranceFrom = c.String(maxLength: 11),
                    DocValidInsuranceTo = c.String(maxLength: 11),
                    DocValidCodFrom = c.String(maxLength: 11),
                    DocValidCodTo = c.String(maxLength: 11),
                    BaseCurrency = c.String(maxLength: 3),
                    ToCurrency = c.String(maxLength: 3),
                    Purpose = c.String(maxLength: 10),
                    Rate = c.String(maxLength: 15),
                    Condition = c.String(maxLength: 10),
                    Provider = c.String(maxLength: 30),
                    Description = c.String(maxLength: 30),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Reserved1 = c.String(maxLength: 20),
                    Reserved2 = c.String(maxLength: 20),
                    Reserved3 = c.String(maxLength: 20),
                    DocValidFrom = c.String(maxLength: 11),
                    DocValidTo = c.String(maxLength: 11),
                    ClientNumber = c.String(),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.hstID);

            //
            // Table cty.Districts
            //
            CreateTable(
                "cty.Districts",
                c => new
                {
                    ID = c.Int(nullable: false),
                    IdDistrict = c.String(maxLength: 20),
                    Name = c.String(maxLength: 30),
                    State = c.Int(nullable: false),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Reserved1 = c.String(maxLength: 15),
                    Reserved2 = c.String(maxLength: 15),
                    Reserved3 = c.String(maxLength: 15),
                    ClientNumber = c.String(),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.ID)
                .ForeignKey("cty.States", t => t.State, cascadeDelete: true)
                .Index(t => t.State);

            //
            // Table hstDistricts
            //
            CreateTable(
                "cty.hstDistricts",
                c => new
                {
                    hstID = c.Int(nullable: false, identity: true),
                    ActionType = c.String(nullable: false, maxLength: 3),
                    ID = c.Int(nullable: false),
                    IdDistrict = c.String(maxLength: 20),
                    Name = c.String(maxLength: 30),
                    State = c.Int(nullable: false),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Reserved1 = c.String(maxLength: 15),
                    Reserved2 = c.String(maxLength: 15),
                    Reserved3 = c.String(maxLength: 15),
                    ClientNumber = c.String(),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.hstID);

            //
            // Table cty.Regions
            //
            CreateTable(
                "cty.Regions",
                c => new
                {
                    ID = c.Int(nullable: false),
                    IdRegion = c.String(maxLength: 30),
                    Name = c.String(maxLength: 30),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Reserved1 = c.String(maxLength: 15),
                    Reserved2 = c.String(maxLength: 15),
                    Reserved3 = c.String(maxLength: 15),
                    ClientNumber = c.String(),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.ID);

            //
            // Table hstRegions
            //
            CreateTable(
                "cty.hstRegions",
                c => new
                {
                    hstID = c.Int(nullable: false, identity: true),
                    ActionType = c.String(nullable: false, maxLength: 3),
                    ID = c.Int(nullable: false),
                    IdRegion = c.String(maxLength: 30),
                    Name = c.String(maxLength: 30),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Reserved1 = c.String(maxLength: 15),
                    Reserved2 = c.String(maxLength: 15),
                    Reserved3 = c.String(maxLength: 15),
                    ClientNumber = c.String(),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.hstID);

            //
            // Table cty.States
            //
            CreateTable(
                "cty.States",
                c => new
                {
                    ID = c.Int(nullable: false),
                    IdState = c.String(maxLength: 10),
                    Name = c.String(maxLength: 40),
                    UniqueCountryCode = c.Int(nullable: false),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Reserved1 = c.String(maxLength: 15),
                    Reserved2 = c.String(maxLength: 15),
                    Reserved3 = c.String(maxLength: 15),
                    ClientNumber = c.String(),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => t.ID)
                .ForeignKey("cty.Countries", t => t.UniqueCountryCode, cascadeDelete: true)
                .Index(t => t.UniqueCountryCode);

            //
            // Table hstStates
            //
            CreateTable(
                "cty.hstStates",
                c => new
                {
                    hstID = c.Int(nullable: false, identity: true),
                    ActionType = c.String(nullable: false, maxLength: 3),
                    ID = c.Int(nullable: false),
                    IdState = c.String(maxLength: 10),
                    Name = c.String(maxLength: 40),
                    UniqueCountryCode = c.Int(nullable: false),
                    LastActionDateTime = c.String(maxLength: 11),
                    CreatedDateTime = c.String(maxLength: 11),
                    Creator = c.String(maxLength: 130),
                    ModificationDateTime = c.String(maxLength: 20),
                    Modifier = c.String(maxLength: 10),
                    Signature = c.String(maxLength: 130),
                    CheckSum = c.String(maxLength: 20),
                    RcStatus = c.String(maxLength: 10),
                    Deleted = c.Boolean(nullable: false),
                    RowVersion = c.String(maxLength: 15),
                    Reserved1 = c.String(maxLength: 15),
                    Reserved2 = c.String(maxLength: 15),
                    Reserved3 = c.String(maxLength: 15),
                    ClientNumber = c.String(),
                    Additional = c.String(maxLength: 2),
                    ErrorFile = c.String(maxLength: 50),
                    CreatedBusinessProcess = c.Int(nullable: false),
                    LastProcess = c.Int(),
                    StatusProcess = c.Int(),
                })
                .PrimaryKey(t => new { t.hstID, t.ID });
        }
        
        /// <summary>
        /// Reverses Up in three phases: foreign keys, then their indexes, then tables. These calls
        /// pass table and column names rather than constraint names, and Entity Framework derives
        /// the names by its default conventions. They only find the objects because Up created them
        /// without explicit names. If a key or index in Up is ever given a custom name, the same
        /// name has to be passed here. Running Down discards every row in these tables, history
        /// included, because nothing here copies data out first.
        /// </summary>
        public override void Down()
        {
            // Runs the base class's Down before any drop in this method. Operations are recorded
            // in the order they are called, so anything the base adds is placed ahead of the
            // constraint removals below.
            base.Down();

            // Removes the link from Countries.Region to Regions. Up declared it with
            // cascadeDelete, so while it exists, deleting a Region row also deletes its Countries.
            // For example, deleting Region 3 removes every country whose Region is 3, and then,
            // through the next two keys, their States and those States' Districts.
            DropForeignKey("cty.Countries", "Region", "cty.Regions");
            // Drops the Districts-to-States key. Its convention name is
            // FK_cty.Districts_cty.States_State, built from the dependent table, the principal
            // table and the column. If the database held a differently named constraint, the
            // generated DROP CONSTRAINT would fail and stop the downgrade.
            DropForeignKey("cty.Districts", "State", "cty.States");
            // Drops the States-to-Countries key, the last of the three. Its column,
            // States.UniqueCountryCode, is an integer that points at Countries.ID, the principal's
            // primary key. It does not point at the five-character string column of the same name
            // in Countries. Once this key is gone, no constraint remains among these tables.
            DropForeignKey("cty.States", "UniqueCountryCode", "cty.Countries");
            // Index names also come from convention: here IX_UniqueCountryCode, built from the
            // column list, matching the Index call on cty.States in Up. Up created this index
            // together with the foreign key just dropped.
            DropIndex("cty.States", new[] { "UniqueCountryCode" });
            // Removes IX_State on cty.Districts. Index names are scoped to their table, so the
            // same convention name on another table does not collide; the table argument decides
            // which one is dropped.
            DropIndex("cty.Districts", new[] { "State" });
            // Removes IX_Region on cty.Countries, the last of the three indexes created in Up. The
            // columns are passed as an array because a multi-column index would be named by
            // joining its columns with underscores. The array must therefore list them in the
            // order Up used.
            DropIndex("cty.Countries", new[] { "Region" });
            // History tables carry no foreign keys, so hstStates can be dropped at any point in
            // this phase. Its primary key is the pair hstID and ID, unlike the other history
            // tables, which are keyed on hstID alone. Because hstID is an identity, the pair stays
            // unique even when the same ID repeats.
            DropTable("cty.hstStates");
            // cty.States holds IdState of up to ten characters and Name of up to forty, plus the
            // shared audit, reserved and process columns. Its dependants in cty.Districts lost
            // their constraint above, so this drop is not blocked even though cty.Districts still
            // exists.
            DropTable("cty.States");
            // hstRegions mirrors cty.Regions column for column and adds only hstID and ActionType.
            // Dropping it discards the whole change trail of regions; no other table references
            // it.
            DropTable("cty.hstRegions");
            // cty.Regions has IdRegion and Name of up to thirty characters each and no outgoing
            // keys. Countries referred to it, which is why the Countries key had to be removed
            // before a SQL Server drop of this table could succeed.
            DropTable("cty.Regions");
            // hstDistricts keeps the same columns as cty.Districts, including the integer State.
            // In history that value is plain data with no constraint, so history rows can name
            // States that no longer exist.
            DropTable("cty.hstDistricts");
            // cty.Districts stores IdDistrict of up to twenty characters and Name of up to thirty.
            // Its State column referenced cty.States until the second DropForeignKey above.
            DropTable("cty.Districts");
            // hstCurrencyExchanges differs from its live table in one column: DocTypeVariant is
            // nullable here, while cty.CurrencyExchanges requires it. History rows can therefore
            // hold null where live rows cannot.
            DropTable("cty.hstCurrencyExchanges");
            // cty.CurrencyExchanges has no foreign keys. Rate is a string column of up to fifteen
            // characters, so any arithmetic on it needs a conversion in code. The validity bounds,
            // such as DocValidFrom and DocValidTo, are strings capped at eleven characters, and
            // its reserved fields allow twenty characters rather than fifteen.
            DropTable("cty.CurrencyExchanges");
            // hstCountries, like cty.Countries, has no Deleted column; this is the only live and
            // history pair without one. Its Region value is kept as a plain integer with no
            // constraint.
            DropTable("cty.hstCountries");
            // cty.Countries is dropped after cty.States, which referenced it, though the third
            // DropForeignKey above already cleared that reference. IsDenied is a required integer,
            // and UnitSystem and DefaultCurrency are capped at three characters.
            DropTable("cty.Countries");
            // hstCountryCodes matches cty.CountryCodes column for column, apart from hstID and
            // ActionType.
            DropTable("cty.hstCountryCodes");
            // cty.CountryCodes holds CountryCode and CodeType of up to five characters each and an
            // integer Country. No constraint ties Country to cty.Countries, so dropping these two
            // tables does not depend on the Countries pair.
            DropTable("cty.CountryCodes");
            // adm.hstTables is not a plain mirror of adm.Tables. It adds IndexKeys, OtherKeys,
            // DescFields, the three reserved fields, StartDate, EndDate and ClientNumber, and it
            // has no IsSystem column.
            DropTable("adm.hstTables");
            // adm.Tables is dropped last. It is the only live table in this migration whose ID is
            // an identity column, and its TableName is required with up to fifty characters.
            // Nothing references it, so its position in this sequence is free.
            DropTable("adm.Tables");
        }
    }
}
