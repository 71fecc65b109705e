/*
 * Entity Framework migration that adds a nullable string column Visible to dbo.Integrations on
 * upgrade and drops it on downgrade.
 */
namespace PriraVik.Integration.DataProvider.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Resources;

    public sealed class ProfileEnabled : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        /// <summary>
        /// Reads this migration's embedded resources; only Target uses it.
        /// </summary>
        private readonly ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(ProfileEnabled));

        public override void Up()
        {
            AddColumn("dbo.Integrations", "Visible", c => c.String(nullable: true));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Integrations", "Visible");
        }

        /// <summary>
        /// Id names this migration in Entity Framework's migration history; Source is null, and
        /// Target is read from the Target resource string.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201707171637005_ProfileEnabled"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
