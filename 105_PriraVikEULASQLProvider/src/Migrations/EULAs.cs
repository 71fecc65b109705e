/*
 * Creates the acceptance table in Up and drops it in Down, so the migration can be applied and
 * reversed; the columns mirror the entity's annotations.
 */
namespace PriraVik.EULA.SQLProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class EULAs : DbMigration
    {
        public override void Up()
        {
            // Keep these lengths and nullability in step with the entity's attributes, since
            // Entity Framework compares the model with the recorded migrations.
            CreateTable(
                "dbo.EULAAcceptances",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        EULAID = c.String(nullable: false, maxLength: 50),
                        EULAGroupID = c.String(nullable: false, maxLength: 50),
                        Title = c.String(nullable: false, maxLength: 50),
                        MachineName = c.String(nullable: false, maxLength: 150),
                        Version = c.String(nullable: false, maxLength: 15),
                        AcceptDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            // Reverting this migration deletes the table together with every stored acceptance
            // row.
            DropTable("dbo.EULAAcceptances");
        }
    }
}
