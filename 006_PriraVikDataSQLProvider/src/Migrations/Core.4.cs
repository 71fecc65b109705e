/*
 * Defines an Entity Framework code-first migration that builds ten tables for format definitions,
 * audit trails, currency conversion, companies and users, and removes them again. The migrations
 * runner calls Up to move the database forward to this step and Down to roll it back. Both methods
 * only queue schema operations through the DbMigration helpers, which the runner then turns into
 * SQL. No foreign keys or indexes are declared, so links between tables, such as audit detail rows
 * pointing at audit events, are kept only by the code that writes them.
 */
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System;

namespace PriraVik.Data.SQLProvider.Migrations
{
    public sealed partial class Core : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Columns declared without nullable: false accept nulls. String columns with no maxLength
        /// map to the provider's unbounded string type, which is nvarchar(max) on SQL Server. No
        /// column gets a default value, so an insert must supply every non-null column.
        /// </summary>
        public override void Up()
        {
            // FormatType is an identity column, so the database assigns it and inserts must leave
            // it out. OriginSysId is required, while DestSysId and ModuleOwnerShipId are optional.
            CreateTable(
                "FCTFormat",
                c => new
                {
                    FormatType = c.Int(nullable: false, identity: true),
                    FormatCode = c.String(nullable: false, maxLength: 20),
                    OriginSystem = c.String(maxLength: 15),
                    FormatDescription = c.String(maxLength: 20),
                    FormatCurrency = c.String(maxLength: 11),
                    OriginSysId = c.Int(nullable: false),
                    DestSysId = c.Int(),
                    ModuleOwnerShipId = c.Int(),
                })
                .PrimaryKey(t => t.FormatType);
            
            // The key is the pair of FormatId and FormatPatrameter. For example, FormatId "A1" can
            // hold many parameters, but each parameter only once. FormatId holds at most two
            // characters.
            CreateTable(
                "FCTFormatFields",
                c => new
                {
                    FormatId = c.String(nullable: false, maxLength: 2),
                    FormatPatrameter = c.String(nullable: false, maxLength: 100),
                    IsReference = c.Boolean(nullable: false),
                })
                .PrimaryKey(t => new { t.FormatId, t.FormatPatrameter });
            
            // The identity key is generated by the database. Every other column marked nullable:
            // false must be filled on insert, including the three double columns, because nothing
            // here supplies a default.
            CreateTable(
                "FCTFormatQFields",
                c => new
                {
                    FormatPrimeQFields = c.Int(nullable: false, identity: true),
                    FormatPrimeQFieldsDesc = c.String(nullable: false, maxLength: 50),
                    MatchField = c.String(nullable: false, maxLength: 451),
                    MatchFieldValue = c.Double(nullable: false),
                    MatchOperator = c.String(nullable: false, maxLength: 4000),
                    MatchConstant = c.Double(nullable: false),
                    MatchVar = c.String(nullable: false, maxLength: 4000),
                    MatchNullVar1 = c.Double(nullable: false),
                    MatchNullVar2 = c.String(nullable: false, maxLength: 4000),
                    Variable = c.String(nullable: false, maxLength: 4000),
                    FormatQualifer = c.String(maxLength: 4000),
                    ForeignKey = c.String(maxLength: 255),
                    UserField = c.String(maxLength: 255),
                    AccountCode = c.String(maxLength: 255),
                    BreakPointField = c.String(maxLength: 20),
                    DateCreated = c.DateTime(),
                    BreakPtSeqNo = c.Int(),
                    Count = c.Int(),
                })
                .PrimaryKey(t => t.FormatPrimeQFields);
            
            // SeqNo is an identity column, so each row gets a database-assigned sequence number.
            // Operator is required and limited to two characters.
            CreateTable(
                "FCTFormatQMatch",
                c => new
                {
                    SeqNo = c.Int(nullable: false, identity: true),
                    Operator = c.String(nullable: false, maxLength: 2),
                    Constant = c.String(maxLength: 75),
                    NumExpr = c.String(maxLength: 2),
                })
                .PrimaryKey(t => t.SeqNo);
            
            // This table uses the column name FormatPrimeQFields for its own identity key, so its
            // values are generated separately from those in FCTFormatQFields. FormatType is a
            // plain nullable int with no constraint tying it to FCTFormat.
            CreateTable(
                "FCTFormatQVars",
                c => new
                {
                    FormatPrimeQFields = c.Int(nullable: false, identity: true),
                    Variable = c.String(maxLength: 20),
                    FormatPrimeQFieldsDesc = c.String(nullable: false, maxLength: 50),
                    IsReference = c.Boolean(nullable: false),
                    Operator = c.String(maxLength: 2),
                    NumExpr = c.String(maxLength: 2),
                    FormatType = c.Int(),
                })
                .PrimaryKey(t => t.FormatPrimeQFields);
            
            // Holds one header row per audited event: who made the change, which table it touched
            // and when. EventId is assigned by the database.
            CreateTable(
                "UTTAuditTrail",
                c => new
                {
                    EventId = c.Int(nullable: false, identity: true),
                    Time = c.DateTime(nullable: false),
                    UserId = c.String(nullable: false, maxLength: 120),
                    TableName = c.String(nullable: false, maxLength: 120),
                })
                .PrimaryKey(t => t.EventId);
            
            // Holds one row per changed field, with old and new values of up to 500 characters
            // each. EventId is nullable and unconstrained, so a detail row can be stored without a
            // matching UTTAuditTrail row. PrimaryKey is an unbounded string column.
            CreateTable(
                "UTTAuditTrailDetail",
                c => new
                {
                    DetailId = c.Int(nullable: false, identity: true),
                    Time = c.DateTime(nullable: false),
                    FieldName = c.String(nullable: false, maxLength: 100),
                    OldValue = c.String(maxLength: 500),
                    NewValue = c.String(maxLength: 500),
                    PrimaryKey = c.String(),
                    ActionType = c.Int(nullable: false),
                    EventStatus = c.Int(),
                    EventId = c.Int(),
                })
                .PrimaryKey(t => t.DetailId);
            
            // The key is the ordered currency pair, so converting A to B and B to A are separate
            // rows. ConversionDate is not part of the key, which means each pair holds only one
            // rate. Recording a rate for a new date means updating the existing row, since a
            // second insert for the same pair would violate the key.
            CreateTable(
                "UTTCurrencyConversion",
                c => new
                {
                    FromCurrCode = c.String(nullable: false, maxLength: 2),
                    ToCurrCode = c.String(nullable: false, maxLength: 2),
                    ConversionDate = c.String(nullable: false, maxLength: 11),
                    ConversionRate = c.Double(nullable: false),
                    Remarks = c.String(maxLength: 255),
                    CreatedBy = c.String(maxLength: 255),
                    DateCreated = c.DateTime(),
                    UpdatedBy = c.String(maxLength: 255),
                    DateUpdated = c.DateTime(),
                    AuthorizedBy = c.String(maxLength: 255),
                    AuthorizedDate = c.DateTime(),
                    RecordStatus = c.Int(nullable: false),
                })
                .PrimaryKey(t => new { t.FromCurrCode, t.ToCurrCode });
            
            // CompID is not an identity column, so callers must supply a unique value. Nearly
            // every column is required, including all five user-defined fields; an empty string
            // satisfies the non-null rule.
            CreateTable(
                "UTTMultiCompany",
                c => new
                {
                    CompID = c.Int(nullable: false),
                    CompanyName = c.String(nullable: false, maxLength: 50),
                    CompanyAddress = c.String(nullable: false, maxLength: 451),
                    Country = c.Double(nullable: false),
                    HomeCurr = c.String(nullable: false, maxLength: 4000),
                    SecondCurr = c.Double(nullable: false),
                    ThirdCurr = c.String(nullable: false, maxLength: 4000),
                    FourthCurr = c.String(nullable: false, maxLength: 4000),
                    UsrDfnField1 = c.String(nullable: false, maxLength: 255),
                    UsrDfnField2 = c.String(nullable: false, maxLength: 255),
                    UsrDfnField3 = c.String(nullable: false, maxLength: 255),
                    UsrDfnField4 = c.String(nullable: false, maxLength: 4000),
                    UsrDfnField5 = c.String(nullable: false, maxLength: 4000),
                    Datecreated = c.DateTime(nullable: false),
                    CreatedBy = c.String(nullable: false, maxLength: 20),
                    UpdatedBy = c.String(nullable: false, maxLength: 20),
                    DateUpdated = c.DateTime(),
                    AuthorizedBy = c.String(maxLength: 255),
                    DateAuthorized = c.DateTime(),
                    RecordStatus = c.Int(nullable: false),
                    PayBankCode = c.String(nullable: false, maxLength: 10),
                })
                .PrimaryKey(t => t.CompID);
            
            // UserID is supplied by the caller rather than generated. The validity dates are
            // stored as required strings, not date types. ProfileImage is an optional, unbounded
            // binary column.
            CreateTable(
                "UTTUser",
                c => new
                {
                    UserID = c.Int(nullable: false),
                    UserName = c.String(nullable: false, maxLength: 50),
                    Password = c.String(nullable: false, maxLength: 451),
                    DefaultRole = c.String(nullable: false, maxLength: 4000),
                    ValidFromDate = c.String(nullable: false, maxLength: 4000),
                    ValidTillDate = c.String(nullable: false, maxLength: 4000),
                    BusinessUnitCode = c.String(nullable: false, maxLength: 4000),
                    DefaultLocale = c.String(nullable: false, maxLength: 4000),
                    ADPath = c.String(maxLength: 4000),
                    Email = c.String(maxLength: 255),
                    Remarks = c.String(nullable: false, maxLength: 255),
                    CreatedBy = c.String(maxLength: 255),
                    DateCreated = c.DateTime(),
                    UpdatedBy = c.String(maxLength: 255),
                    DateUpdated = c.DateTime(),
                    AuthorizedBy = c.String(maxLength: 255),
                    AuthorizedDate = c.DateTime(),
                    RecordStatus = c.Int(nullable: false),
                    DefaultDateFormat = c.String(nullable: false, maxLength: 20),
                    DateFormatId = c.Int(),
                    DefaultCompanyID = c.Int(),
                    ProfileImage = c.Binary(),
                    TypeOfSecurity = c.Int(nullable: false),
                })
                .PrimaryKey(t => t.UserID);
            
        }
        
        /// <summary>
        /// Removes exactly the ten tables that Up creates, together with all their rows.
        /// </summary>
        public override void Down()
        {
            // The tables are dropped in the reverse of their creation order, so the last table
            // created is the first one removed.
            DropTable("UTTUser");
            DropTable("UTTMultiCompany");
            DropTable("UTTCurrencyConversion");
            DropTable("UTTAuditTrailDetail");
            DropTable("UTTAuditTrail");
            DropTable("FCTFormatQVars");
            DropTable("FCTFormatQMatch");
            DropTable("FCTFormatQFields");
            DropTable("FCTFormatFields");
            // FCTFormat is dropped last, mirroring Up, where it is created first.
            DropTable("FCTFormat");
        }
    }
}
