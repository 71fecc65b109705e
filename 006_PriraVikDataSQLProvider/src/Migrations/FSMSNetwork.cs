/*
 * Adds network login and polling settings to the dbo.FSMSServers table as an Entity Framework
 * code-first migration, and removes them again on rollback. The migrations runner identifies it by
 * the Id string and uses the model snapshot stored under the Target resource as the state after
 * Up.
 */
namespace PriraVik.Data.SQLProvider.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed class FSMSNetwork : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Reads the resources embedded for this class; only the Target entry is looked up.
        /// </summary>
        private readonly ResourceManager Resources = new ResourceManager(typeof(FSMSNetwork));
        
        string IMigrationMetadata.Id
        {
            get { return "201606061844132_FSMSNetwork"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("dbo.FSMSServers", "UserName", c => c.String(maxLength: 120));
            AddColumn("dbo.FSMSServers", "UserPassword", c => c.String(maxLength: 300));
            // Unlike UserName, UserPassword and InjectionIndex, the two polling columns are
            // declared non-nullable, so existing server rows cannot hold null in them.
            AddColumn("dbo.FSMSServers", "NetworkPollingInterval", c => c.Int(nullable: false));
            AddColumn("dbo.FSMSServers", "NetworkPollingType", c => c.Int(nullable: false));
            AddColumn("dbo.FSMSServers", "InjectionIndex", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("dbo.FSMSServers", "InjectionIndex");
            DropColumn("dbo.FSMSServers", "NetworkPollingType");
            DropColumn("dbo.FSMSServers", "NetworkPollingInterval");
            DropColumn("dbo.FSMSServers", "UserPassword");
            DropColumn("dbo.FSMSServers", "UserName");
        }
    }
}
