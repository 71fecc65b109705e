/*
 * Brings the configured database up to the latest AllEntities model by running the Entity
 * Framework migrator with the Configuration migration settings. Update calls UpdateItem and
 * swallows anything it throws. UpdateItem reads the global connection settings, loosens the
 * migration rules, runs the migrator and then restores those rules, and it shows a message box
 * when something fails.
 */
using PriraVik.Beacon.DataProvider.Migrations;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Windows.Forms;

namespace PriraVik.Beacon.DataProvider
{
    /// <summary>
    /// Provide the data update section.
    /// </summary>
    public class UpdateEntity : ICodeFirstMigrateable
    {
        /// <summary>
        /// Updates this instance.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateItem(new Configuration());
            }
            catch (Exception ex)
            {
                string Message = "";

                Message = ex.Message.ToString();
            }
        }


        /// <summary>
        /// Updates the item.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        private void UpdateItem(System.Data.Entity.Migrations.DbMigrationsConfiguration configuration)
        {
            try
            {
                ///Use the DatabaseConnect class to provide the connection string to the database.
                BaseSettingClass config = new DatabaseConnection();
                config.Load(SettingsImplementationLevel.Global, "");

                
                // Allowing automatic and data-losing migrations lets the migrator bring the schema
                // to the current model even where no explicit migration covers a change, including
                // changes that drop columns or tables.
                configuration.AutomaticMigrationsEnabled = true;
                configuration.AutomaticMigrationDataLossAllowed = true;

                // Points the migrator at the connection string and provider from the global
                // settings, the same source AllEntities uses for its default connection.
                configuration.TargetDatabase = new DbConnectionInfo(((DatabaseConnection)config).ConnectionString, ((DatabaseConnection)config).Provider);

                var migrator = new DbMigrator(configuration);

                ///Update the database to the latest model.
                string[] pendingMigrations = new string[] { };
                pendingMigrations = migrator.GetDatabaseMigrations().ToArray();
                migrator.Update();

                configuration.AutomaticMigrationDataLossAllowed = false;
                configuration.AutomaticMigrationsEnabled = false;
            }
            catch (Exception ex)
            {
                string header = ex.Message.ToString();

                string Message = "Failure to update core SQL database for `Toolbox Shell`.\n" + ex.Message;

                // The extra explanation is added only before a fixed cutoff date, and only when
                // the failure reports that an object named AddressBooks already exists.
                if (DateTime.Now < new DateTime(2015, 6, 5))
                {
                    ///Explain errors associated with the database being imported by the old service
                    if (ex.Message.Contains("There is already an object named 'AddressBooks' in the database."))
                    {
                        Message = "Pre-production database changes have loaded.  If you wish to not receive this error going forward please have Toolbox recreate your database from the migrations.\n\n" + Message;
                    }
                }

                // The failure is shown in a dialog and not rethrown, so the caller carries on as
                // if the update had finished.
                MessageBox.Show(Message, "Database Failure");
            }
        }
    }
}
