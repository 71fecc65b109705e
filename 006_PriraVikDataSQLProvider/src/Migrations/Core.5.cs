/*
 * Defines one Entity Framework code-first migration that builds a set of nine lookup and catalog
 * tables in the dbo schema and can remove them again. Up creates each table with an identity
 * integer primary key and fixed column types, lengths and nullability. Down drops the same nine
 * tables in the reverse of the order Up created them, so applying Up and then Down leaves none of
 * them behind. The migration runner calls these methods.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class Core : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Each CreateTable call takes a lambda whose anonymous-type properties become the column
        /// names, and PrimaryKey then picks one of those properties as the key. No foreign keys or
        /// indexes are declared here, so the tables are independent of one another.
        /// </summary>
        public override void Up()
        {
            // LKE_AccionRV is the only column in this table without a maxLength or nullability
            // argument, so it maps to an unlimited, nullable string column, while the three other
            // strings are required and capped at 150 or 45 characters.
            this.CreateTable(
                    "dbo.LKE_ElementoEscala",
                    c => new
                        {
                            ID = c.Int(nullable: false, identity: true),
                            LKE_Fecha = c.DateTime(nullable: false),
                            LKE_Automatico = c.String(nullable: false, maxLength: 150),
                            LKE_AccionRV = c.String(),
                            LKE_OBEMS = c.String(nullable: false, maxLength: 150),
                            LKE_Accion = c.String(nullable: false, maxLength: 45),
                            LKE_EMS = c.Int(),
                            LKE_Direccion = c.Int(),
                        })
                .PrimaryKey(t => t.ID);
            
            // The ID column is identity: true, so the database generates its values and inserts
            // must leave it out; LKE_MYCD4 is required, so every row needs a value.
            this.CreateTable(
                    "dbo.LKE_TabulacionEscala",
                    c => new
                        {
                            ID = c.Int(nullable: false, identity: true),
                            LKE_Fecha = c.DateTime(nullable: false),
                            LKE_Automatico = c.String(nullable: false, maxLength: 100),
                            LKE_MYCD4 = c.Int(nullable: false),
                        })
                .PrimaryKey(t => t.ID);
            
            // The key column here is AD_IdCodeBanco rather than ID, so code that reads this table
            // must use that name; cdKeyRefBanco and Chk_Default are nullable integers.
            this.CreateTable(
                    "dbo.LKE_InstitucionBancaria",
                    c => new
                        {
                            AD_IdCodeBanco = c.Int(nullable: false, identity: true),
                            AD_DescripcionBanco = c.String(nullable: false, maxLength: 200),
                            cdKeyRefBanco = c.Int(),
                            Chk_Default = c.Int(),
                        })
                .PrimaryKey(t => t.AD_IdCodeBanco);
            
            // TipoProcesoPago is required and holds at most two characters, so a three-character
            // value would be rejected when saved.
            this.CreateTable(
                    "dbo.LKE_TipoCuenta",
                    c => new
                        {
                            TC_IdCodeCuenta = c.Int(nullable: false, identity: true),
                            TC_DescCuenta = c.String(nullable: false, maxLength: 40),
                            cdTipoSAP = c.Int(nullable: false),
                            ChkDefault = c.Int(nullable: false),
                            ChkAddenda = c.Int(nullable: false),
                            TipoProcesoPago = c.String(nullable: false, maxLength: 2),
                            SubTipoProcesoPago = c.Int(),
                            RFC_Emisor = c.Int(),
                        })
                .PrimaryKey(t => t.TC_IdCodeCuenta);
            
            // Descripcion allows only 12 characters while Acron allows 15, so the description
            // column is the shorter of the two.
            this.CreateTable(
                    "dbo.LKE_Moneda",
                    c => new
                        {
                            LKE_IdCodeMoneda = c.Int(nullable: false, identity: true),
                            Descripcion = c.String(nullable: false, maxLength: 12),
                            Acron = c.String(nullable: false, maxLength: 15),
                            ChkDefault = c.Int(nullable: false),
                            cdKeyEvalCompSAP = c.Int(),
                            cdIsoMoneda = c.Int(),
                        })
                .PrimaryKey(t => t.LKE_IdCodeMoneda);
            
            // The 33 in the table name is part of the name as given and has no other effect here;
            // MetPago33_Acronym is declared as a nullable integer, not a string.
            this.CreateTable(
                    "dbo.LKE_MetodoPago33",
                    c => new
                        {
                            MetPago33_IdCode = c.Int(nullable: false, identity: true),
                            MetPago33_Ini = c.String(nullable: false, maxLength: 100),
                            MetPago33_Completa = c.String(nullable: false, maxLength: 50),
                            ChkDefault = c.Int(nullable: false),
                            cdKeyRefPago = c.Int(),
                            MetPago33_Acronym = c.Int(),
                        })
                .PrimaryKey(t => t.MetPago33_IdCode);
            
            // Unlike LKE_ElementoEscala, this table makes the accion field required with a
            // 50-character cap and stores OBEMS and EMS as required integers rather than strings.
            this.CreateTable(
                    "dbo.WL_ElementoEscala",
                    c => new
                        {
                            ID = c.Int(nullable: false, identity: true),
                            WL_AccionRV = c.String(nullable: false, maxLength: 50),
                            WL_Automatico = c.String(nullable: false, maxLength: 120),
                            WL_OBEMS = c.Int(nullable: false),
                            WL_EMS = c.Int(nullable: false),
                            WL_Direccion = c.Int(),
                            WL_Plan = c.Int(),
                        })
                .PrimaryKey(t => t.ID);
            
            // SU_Tarifa is a required double, and the code, serie and prefix columns are required
            // with caps of 5, 4 and 6 characters, while city, state and country may be null.
            this.CreateTable(
                    "dbo.LKE_Sucursal",
                    c => new
                        {
                            SU_IdCode = c.Int(nullable: false, identity: true),
                            SU_Clave = c.String(maxLength: 10),
                            SU_Descripcion = c.String(maxLength: 256),
                            SU_Tarifa = c.Double(nullable: false),
                            SU_CodigoPostal = c.String(nullable: false, maxLength: 5),
                            SU_Serie = c.String(nullable: false, maxLength: 4),
                            SU_Prefijo = c.String(nullable: false, maxLength: 6),
                            SU_Ciudad = c.String(maxLength: 51),
                            SU_Estado = c.String(maxLength: 50),
                            SU_Pais = c.String(maxLength: 25),
                            SU_Responsable = c.String(nullable: false, maxLength: 50),
                            SU_Region = c.Int(),
                            ChkDefault = c.Int(),
                        })
                .PrimaryKey(t => t.SU_IdCode);
            
            // MS_Texto is capped at 4000 characters, the largest fixed length a SQL Server
            // nvarchar column accepts; longer message text would fail on save.
            this.CreateTable(
                    "dbo.LKE_Mensaje",
                    c => new
                        {
                            MS_IdCode = c.Int(nullable: false, identity: true),
                            MS_Titulo = c.String(nullable: false, maxLength: 255),
                            MS_Texto = c.String(nullable: false, maxLength: 4000),
                            MS_Tipo = c.String(nullable: false, maxLength: 25),
                            MS_Orden = c.Int(),
                            ChkDefault = c.Int(),
                        })
                .PrimaryKey(t => t.MS_IdCode);
        }
        
        /// <summary>
        /// Dropping a table deletes all of its rows, so running Down loses every value stored in
        /// these catalogs.
        /// </summary>
        public override void Down()
        {
            // The drops run in the reverse of the order used by Up, starting with the last table
            // created.
            this.DropTable("dbo.LKE_Mensaje");
            this.DropTable("dbo.LKE_Sucursal");
            this.DropTable("dbo.WL_ElementoEscala");
            this.DropTable("dbo.LKE_MetodoPago33");
            this.DropTable("dbo.LKE_Moneda");
            this.DropTable("dbo.LKE_TipoCuenta");
            this.DropTable("dbo.LKE_InstitucionBancaria");
            this.DropTable("dbo.LKE_TabulacionEscala");
            this.DropTable("dbo.LKE_ElementoEscala");
        }
    }
}
