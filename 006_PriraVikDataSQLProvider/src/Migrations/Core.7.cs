/*
 * Entity Framework migration that builds three tables in the Core schema: batteries, charger types
 * and device models. A battery can point to a charger type through a nullable foreign key, which
 * also gets an index. Up creates the tables and that relation. Down undoes them, removing the
 * relation before dropping the tables.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class Core : DbMigration
    {
        public override void Up()
        {
            // CHARGR_CODE is nullable, so a battery row may have no charger type; the index on it
            // backs joins and lookups through that foreign key.
            CreateTable(
                "Core.MS_BATTERIES",
                c => new
                    {
                        CODE = c.Int(nullable: false, identity: true),
                        DESCRIPTION = c.String(nullable: false, maxLength: 50),
                        BATTERYTYPE = c.String(nullable: false, maxLength: 20),
                        NEEDSCHANGE = c.Boolean(nullable: false),
                        NUMCODE = c.Int(),
                        CHARGR_CODE = c.Int(),
                    })
                .PrimaryKey(t => t.CODE)
                .ForeignKey("Core.MS_CHARGER_TYPES", t => t.CHARGR_CODE)
                .Index(t => t.CHARGR_CODE);
            // CODE is the identity key that MS_BATTERIES.CHARGR_CODE references, so rows here must
            // outlive batteries that point to them.
            CreateTable(
                "Core.MS_CHARGER_TYPES",
                c => new
                    {
                        CODE = c.Int(nullable: false, identity: true),
                        DESCRIPTION = c.String(nullable: false, maxLength: 50),
                        CODELCU33 = c.String(nullable: false, maxLength: 2),
                        SERIAL = c.String(maxLength: 80),
                        OVERVOLTAGEMAX = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.CODE);
            // MS_MODEL stands alone with no foreign keys; IS_DIGITAL is a required integer while
            // IS_RFID may be null.
            CreateTable(
                "Core.MS_MODEL",
                c => new
                    {
                        CODE = c.Int(nullable: false, identity: true),
                        CODE2 = c.String(nullable: false, maxLength: 12),
                        RADIOSERIAL2 = c.String(nullable: false, maxLength: 12),
                        DESCRIPTION = c.String(nullable: false, maxLength: 60),
                        MODEL = c.String(nullable: false, maxLength: 60),
                        MANUFACTURER = c.String(maxLength: 60),
                        MODEL2 = c.String(maxLength: 60),
                        MODEL3 = c.String(maxLength: 60),
                        MODEL4 = c.String(maxLength: 60),
                        MODEL5 = c.String(maxLength: 60),
                        MODEL6 = c.String(maxLength: 60),
                        SYSTEM_CREATE_DATE = c.DateTime(),
                        HW_VERSION = c.String(maxLength: 10),
                        NEED_PIN_CODE = c.Boolean(nullable: false),
                        IS_DIGITAL = c.Int(nullable: false),
                        IS_RFID = c.Int(),
                        FUNC_CODE = c.Int(),
                    })
                .PrimaryKey(t => t.CODE);
            
        }
        
        public override void Down()
        {
            // The foreign key goes first, because MS_CHARGER_TYPES cannot be dropped while
            // MS_BATTERIES still references it.
            DropForeignKey("Core.MS_BATTERIES", "CHARGR_CODE", "Core.MS_CHARGER_TYPES");
            DropIndex("Core.MS_BATTERIES", new[] { "CHARGR_CODE" });
            // MS_MODEL has no relations, so its place in the drop order does not matter.
            DropTable("Core.MS_MODEL");
            DropTable("Core.MS_CHARGER_TYPES");
            DropTable("Core.MS_BATTERIES");
        }
    }
}
