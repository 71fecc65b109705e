/*
 * Brings the import provider's database schema up to date with Entity Framework Code First
 * migrations, run against the database named in the client's saved connection settings. The
 * settings are loaded, the migration configuration is pointed at them with automatic migrations
 * on, and a DbMigrator applies any pending changes. Failures are shown to the user in a message
 * box and not rethrown, so callers of Update never receive an exception.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using System;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Windows;


namespace PriraVik.Desktop.Import.ODBCDatabase.Data
{
    /// <summary>
    /// Utility class to handle migrating the core database.
    /// </summary>
    public class UpdateDatabase : ICodeFirstMigrateable
    {
        /// <summary>
        /// Migrates the core database settings.
        /// </summary>
        public void Update()
        {
            try
            {

                Migrations.Configuration migrationConfiguration = new Migrations.Configuration();

                //Get the connection string for the configured database
                PriraVik.Client.Infrastructure.Settings.DatabaseConnection connectionString = new Client.Infrastructure.Settings.DatabaseConnection();
                connectionString.Load();

                // Lets the migrator apply model changes that have no explicit migration class,
                // rather than failing on them.
                migrationConfiguration.AutomaticMigrationsEnabled = true;

                // Overrides the connection the migrator would otherwise take from configuration,
                // so the migration runs against the configured database.
                migrationConfiguration.TargetDatabase =
                    new DbConnectionInfo(connectionString.ConnectionString, connectionString.Provider);
                DbMigrator migrator = new DbMigrator(migrationConfiguration);


                //Perform the migration
                migrator.Update();

                migrationConfiguration.AutomaticMigrationsEnabled = false;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();;
                string message = "Failure to update core SQL database for `ODBC Import/Export Provider`.\n" + ex.Message;

                // When the failure reports that an AddressBooks object already exists, and it
                // happens before a fixed cutoff time, extra guidance is put ahead of the message.
                if (DateTime.Now < new DateTime(2015, 6, 5) && ex.Message.Contains("There is already an object named 'AddressBooks' in the database."))
                {
                    message = "Pre-production database changes have loaded.  If you wish to not receive this error going forward please have Toolbox recreate your database from the migrations.\n\n" + message;
                }

                System.Windows.MessageBox.Show(message, "Database Failure");
                
            }




        }
    }
}
