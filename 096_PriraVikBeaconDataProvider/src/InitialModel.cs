/*
 * Creates the first three Beacon tables: the product index, the imported file headers and the
 * content rows that belong to each imported file. Up builds all three tables, and Down removes
 * them only after it drops the foreign key and index that tie the file data to its file.
 */
namespace PriraVik.Beacon.DataProvider
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialModel : DbMigration
    {
        public override void Up()
        {
            // Every product index column is non-null; ChargeableCode holds up to 10 characters,
            // the same length as Code in the chargeable code table, and Note holds up to 50.
            CreateTable(
                "dbo.BeaconProductIndexes",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        InsertDate = c.DateTime(nullable: false),
                        ChargeableCode = c.String(nullable: false, maxLength: 10),
                        Service = c.Int(nullable: false),
                        Command = c.Int(nullable: false),
                        IA = c.Boolean(nullable: false),
                        IE = c.Boolean(nullable: false),
                        IV = c.Boolean(nullable: false),
                        IG = c.Boolean(nullable: false),
                        Limited = c.Boolean(nullable: false),
                        CS = c.Boolean(nullable: false),
                        DS = c.Boolean(nullable: false),
                        PkgID = c.Int(nullable: false),
                        Informal = c.Boolean(nullable: false),
                        Required = c.Boolean(nullable: false),
                        SID = c.Int(nullable: false),
                        QC = c.Boolean(nullable: false),
                        Note = c.String(nullable: false, maxLength: 50),
                        OS = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // Each data row points at its file through ProcessedFileID. With cascadeDelete,
            // deleting a BeaconImportedFiles row also deletes its data rows, and the index serves
            // lookups by file. Data has no length limit.
            CreateTable(
                "dbo.BeaconImportedFileData",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ProcessedFileID = c.Int(nullable: false),
                        Data = c.String(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.BeaconImportedFiles", t => t.ProcessedFileID, cascadeDelete: true)
                .Index(t => t.ProcessedFileID);
            
            // FileName and OriginalFileName hold up to 400 characters; the date range, the upload
            // time, GroupID and UserID are all required.
            CreateTable(
                "dbo.BeaconImportedFiles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        FileName = c.String(nullable: false, maxLength: 400),
                        OriginalFileName = c.String(nullable: false, maxLength: 400),
                        DateType = c.Int(nullable: false),
                        StartDate = c.DateTime(nullable: false),
                        EndDate = c.DateTime(nullable: false),
                        UploadDate = c.DateTime(nullable: false),
                        GroupID = c.Int(nullable: false),
                        UserID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            // The foreign key and its index go first because BeaconImportedFiles cannot be dropped
            // while BeaconImportedFileData still references it.
            DropForeignKey("dbo.BeaconImportedFileData", "ProcessedFileID", "dbo.BeaconImportedFiles");
            DropIndex("dbo.BeaconImportedFileData", new[] { "ProcessedFileID" });
            DropTable("dbo.BeaconImportedFiles");
            DropTable("dbo.BeaconImportedFileData");
            DropTable("dbo.BeaconProductIndexes");
        }
    }
}
