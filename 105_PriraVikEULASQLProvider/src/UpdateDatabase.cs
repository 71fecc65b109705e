/*
 * Brings the EULA database schema up to date. It loads the saved connection settings, points the
 * migrations configuration at that database with automatic migrations turned on, and runs
 * DbMigrator.Update to apply pending changes.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using System.Data.Entity.Migrations;
using PriraVik.Client.Infrastructure.Settings;
using System.Data.Entity.Infrastructure;

namespace PriraVik.EULA.SQLProvider
{
    public class UpdateDatabase : ICodeFirstMigrateable
    {
        public void Update()
        {
            var configuration = new Migrations.Configuration();
            DatabaseConnection settings = new DatabaseConnection();
            settings.Load();

            configuration.AutomaticMigrationsEnabled = true;
            configuration.TargetDatabase = new DbConnectionInfo(settings.ConnectionString, settings.Provider);
            DbMigrator migrator = new DbMigrator(configuration);
            migrator.Update();
            configuration.AutomaticMigrationsEnabled = false;
        }

    }
}
