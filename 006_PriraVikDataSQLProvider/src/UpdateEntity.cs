/*
 * Brings the SQL database schema up to date with Entity Framework code-first migrations, aimed at
 * the connection string and provider loaded from settings. Update creates the migrations
 * Configuration and hands it to UpdateItem. UpdateItem enables automatic migrations, including
 * changes that lose data, then builds a DbMigrator and applies pending migrations. Failures inside
 * UpdateItem are shown to the user in a message box. Anything escaping it is caught in Update and
 * not rethrown.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using System;
using System.Linq;

namespace PriraVik.Data.SQLProvider
{
    public class UpdateEntity : ICodeFirstMigrateable
    {
        /// <summary>
        /// Execute migrate on database
        /// </summary>
        public void Update()
        {
            try
            {
                this.UpdateItem(new PriraVik.Data.SQLProvider.Migrations.Configuration());
            }
            catch (Exception ex)
            {
                string body = "";
                body = ex.Message.ToString();
            }
        }

        /// <summary>
        /// Core Update Execute
        /// </summary>
        /// <param name="configuration"></param>
        private void UpdateItem(System.Data.Entity.Migrations.DbMigrationsConfiguration configuration)
        {
            string expandedMessage = "";
            try
            {
                // The migrator is built after the target database is set to the connection
                // loaded from settings.
                var connection = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
                // The connection must be loaded before TargetDatabase is set, because the
                // DbMigrator reads the target from the configuration when it is constructed.
                connection.Load();

                // Automatic migrations let model changes be applied without a matching explicit
                // migration. Allowing data loss stops the migrator from refusing changes that drop
                // columns or tables.
                configuration.AutomaticMigrationsEnabled = true;
                configuration.AutomaticMigrationDataLossAllowed = true;
                configuration.TargetDatabase =
                    new System.Data.Entity.Infrastructure.DbConnectionInfo(connection.ConnectionString, connection.Provider);
                var dbMigarte = new System.Data.Entity.Migrations.DbMigrator(configuration);

                var received = new string[] { };
                received = dbMigarte.GetDatabaseMigrations().ToArray();

                // Applies every pending migration to the target database, up to the latest one.
                dbMigarte.Update();

                // These flags are turned back off only when Update succeeds. If it throws, control
                // jumps to the catch and they stay enabled on this configuration object.
                configuration.AutomaticMigrationDataLossAllowed = false;
                configuration.AutomaticMigrationsEnabled = false;

            }
            catch (Exception ex)
            {

                string body = ex.Message.ToString();
                string subject = "Failure to update core SQL database for `Toolbox Shell`.\n" + ex.Message;

                if (DateTime.Now < (new DateTime(2015, 6, 5)))
                {
                    // The recreate-database hint is prepended only when the failure message names
                    // the existing 'AddressBooks' object.
                    if (ex.Message.Contains("There is already an object named 'AddressBooks' in the database."))
                    {
                        subject = "Pre-production database changes have loaded.  If you wish to not receive this error going forward please have Toolbox recreate your database from the migrations.\n\n" + subject;
                    }
                }

                // The message box is the only report of the failure. The exception is not
                // rethrown, so callers carry on as though the update had finished.
                System.Windows.MessageBox.Show(subject, "Database Failure");
            }
        }
    }
}
