/*
 * Entity Framework migration that creates the tables holding data provider types and the verbs
 * that belong to each provider. Up creates the provider table first and then the verbs table,
 * which points to it through a cascading foreign key with an index on ProviderID. Down undoes
 * these steps in reverse order so that no constraint still refers to a table being dropped. The
 * matching partial class supplies the migration Id and reports a null source model.
 */
using System;
using System.Data.Entity.Migrations;

namespace PriraVik.Desktop.Import.ODBCDatabase.Migrations
{
    ///<summary>
    ///     The odbc import providers.
    ///</summary>
    public sealed partial class ODBCImportProvider : DbMigration
    {
        /// <summary>
        ///     The up.
        /// </summary>
        public override void Up()
        {
            // The provider table is created first because the verbs table below declares a foreign
            // key to it. ID is an identity column, so the database assigns it. String columns
            // given a maxLength get that bound, while TableList and PackageName have none.
            CreateTable(
                "dbo.DataProviderTypes",
                c => new
                         {
                             ID = c.Int(nullable: false, identity: true),
                             EntryDate = c.DateTime(nullable: false),
                             Name = c.String(nullable: false, maxLength: 40),
                             ConnectionString = c.String(nullable: false, maxLength: 50),
                             TableList = c.String(nullable: false),
                             OwnerName = c.String(nullable: false, maxLength: 50),
                             PackageName = c.String(nullable: false),
                             MappingPrefix = c.String(maxLength: 20),
                             ProcessSPPrefix = c.String(maxLength: 20),
                             ProcessTableSourcePrefix = c.String(maxLength: 6),
                             ProcessTablePrefix = c.String(maxLength: 6),
                             DataTableSourcePrefix = c.String(maxLength: 6),
                             DataRecordsPrefix = c.String(maxLength: 6),
                             WorkQuerySource = c.String(maxLength: 6),
                             WorkQueryDestination = c.String(maxLength: 6),
                             CustomDeleteRunning = c.Boolean(nullable: false),
                             StopWhenError = c.Boolean(nullable: false),
                             SystemMessages = c.Boolean(nullable: false),
                             Verbose = c.Boolean(nullable: false),
                             ExecutionTimeout = c.String(maxLength: 6)
                         }
                )
                .PrimaryKey(t => t.ID);

            // The true passed to ForeignKey turns on cascade delete, so deleting a provider type
            // also deletes all of its verbs rows. The index on ProviderID is the one Down removes
            // by that column name.
            CreateTable(
                "dbo.DataProviderTypeVerbs",
                c => new
                         {
                             ID = c.Int(nullable: false, identity: true),
                             ProviderID = c.Int(nullable: false),
                             StatementType = c.String(nullable: false, maxLength: 50),
                             TSql = c.String(maxLength: 100),
                             BeforeExecute = c.Boolean(nullable: false),
                             AfterExecute = c.Boolean(nullable: false),
                             DataRecord = c.Boolean(nullable: false),
                             Ignore = c.Boolean(nullable: false),
                             RuleExpression = c.Int(nullable: false),
                             Description = c.String(maxLength: 100)
                         }
                )
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.DataProviderTypes", t => t.ProviderID, true)
                .Index(t => t.ProviderID);
        }

        /// <summary>
        ///     The down.
        /// </summary>
        public override void Down()
        {
            // The foreign key goes first, because a table that another table still references
            // cannot be dropped.
            DropForeignKey("dbo.DataProviderTypeVerbs", "ProviderID", "dbo.DataProviderTypes");
            DropIndex("dbo.DataProviderTypeVerbs", new[] {"ProviderID"});
            DropTable("dbo.DataProviderTypeVerbs");
            // The provider table is dropped last, once the only table referencing it is gone.
            DropTable("dbo.DataProviderTypes");
        }
    }
}
