/*
 * Brings the shipping database schema up to date with Entity Framework code-first migrations. It
 * uses the connection string and provider from the saved database connection settings. Failures
 * are shown in a message box and not rethrown, so Update returns normally either way.
 */
using System;
using System.Data.Entity.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Shipping.Data.SQLProvider
{
    public class UpdateEntity : ICodeFirstMigrateable
    {
        public void Update()
        {
            this.UpdateItem(new Migrations.Configuration());
        }

        private void UpdateItem(System.Data.Entity.Migrations.DbMigrationsConfiguration configuration)
        {
            try
            {
                PriraVik.Client.Infrastructure.Settings.DatabaseConnection dbc = new Client.Infrastructure.Settings.DatabaseConnection();

                dbc.Load();
                // Automatic migrations, including ones that drop data, are switched on for this
                // run. The flags are switched off again only after a successful Update; a failure
                // leaves them set on this configuration instance.
                configuration.AutomaticMigrationsEnabled = true;
                configuration.AutomaticMigrationDataLossAllowed = true;                

                configuration.TargetDatabase = new DbConnectionInfo(dbc.ConnectionString, dbc.Provider);
                var migrator = new System.Data.Entity.Migrations.DbMigrator(configuration);

                migrator.Update();
                configuration.AutomaticMigrationDataLossAllowed = false;

                configuration.AutomaticMigrationsEnabled = false;

            }
            catch (Exception ex)
            {
                string msg = ex.Message.ToString();
                string dbError = "Failure to update core SQL database. `Shipping Core`\n" + ex.Message;
                // Before a fixed cutoff time, a failure caused by an existing
                // DefaultShippingProfiles table gets an extra explanatory prefix.
                if (DateTime.Now < new DateTime(2015, 6, 5))
                {
                    if (ex.Message.Contains("There is already an object named 'DefaultShippingProfiles' in the database."))
                    {
                        dbError = "Pre-production database changes have loaded.  If you wish to not receive this error going forward please have Toolbox recreate your database from the migrations.\n\n" + dbError;
                    }
                }
                System.Windows.MessageBox.Show(dbError, "Database Failure");
            }
        }
    }
}
