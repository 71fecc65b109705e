/*
 * Updates the database schema by running Entity Framework migrations from the Configuration class
 * against the connection in the saved settings. Update is the entry point. UpdateItem turns on
 * automatic migrations, including ones that lose data, and runs the migrator. Any failure is shown
 * in a message box instead of being thrown.
 */
using System;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Data.Entity.Migrations;
using PriraVik.Client.Infrastructure.Settings;
using System.Windows;
using System.Data.Entity.Infrastructure;
using PriraVik.Pickups.Data.SQLProvider.Migrations;

namespace PriraVik.Pickups.Data.SQLProvider
{
    public class UpdateEntity : ICodeFirstMigrateable
    {
        public void Update()
        {
            // Each call builds a new Configuration, so the flag changes made in UpdateItem never
            // carry over to a later call.
            UpdateItem(new Configuration());
        }



        void UpdateItem(DbMigrationsConfiguration configuration)
        {
            try
            {

                var db = new DatabaseConnection();
                db.Load();

                configuration.AutomaticMigrationsEnabled = true;
                // Together these flags let the migrator apply model changes that have no explicit
                // migration, even when data would be lost. They are switched back off only after
                // Update succeeds.
                configuration.AutomaticMigrationDataLossAllowed = true;
                // The target comes from the saved settings, not from any connection configured on
                // the migrations configuration.
                configuration.TargetDatabase = new DbConnectionInfo(db.ConnectionString, db.Provider);
                var migrator = new DbMigrator(configuration);

                migrator.Update();
                configuration.AutomaticMigrationDataLossAllowed = false;
                configuration.AutomaticMigrationsEnabled = false;
            }
            catch (Exception ext)
            {

                String msg = ext.Message.ToString();
                String s = "Failure to update core SQL database. `Pickups Core`\n" + ext.Message;
                // Only before a fixed cutoff, and only for the error saying
                // DefaultShippingProfiles already exists, a note is placed in front of the
                // message.
                if (DateTime.Now < new DateTime(2015, 6, 5))
                {
                    if (ext.Message.Contains("There is already an object named 'DefaultShippingProfiles' in the database."))
                    {
                        s = "Pre-production database changes have loaded.  If you wish to not receive this error going forward please have Toolbox recreate your database from the migrations.\n\n" + s;
                    }
                }
                MessageBox.Show(s, "Database Failure");
            }

        }

    }
}
