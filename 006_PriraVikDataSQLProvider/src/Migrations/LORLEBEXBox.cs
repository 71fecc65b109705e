/*
 * Adds a required LORLEBEXBoxEnabled flag to dbo.Senders and drops it on rollback, using
 * expression-bodied members for the same metadata the other migrations expose.
 */
namespace PriraVik.Data.SQLProvider.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed class LORLEBEXBox : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(LORLEBEXBox));

        string IMigrationMetadata.Id => "201701121739508_LORLEBEXBox";

        string IMigrationMetadata.Source => null;

        string IMigrationMetadata.Target => Resources.GetString("Target");

        /// <summary>
        /// The boolean is non-nullable, so every existing sender row holds a definite true or
        /// false.
        /// </summary>
        public override void Up() => AddColumn("dbo.Senders", "LORLEBEXBoxEnabled", c => c.Boolean(nullable: false));

        public override void Down() => DropColumn("dbo.Senders", "LORLEBEXBoxEnabled");
    }
}
