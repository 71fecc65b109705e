/*
 * Brings the configured database schema up to the latest Entity Framework code-first migration. It
 * reads the connection settings, points the migrations configuration at that database and runs a
 * DbMigrator. Any failure is shown to the user in a message box instead of being thrown, so the
 * caller carries on after it.
 */
namespace PriraVik.Integration.DataProvider
{
    using System;
    using System.Windows.Forms;
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Client.Infrastructure.Settings;
    using PriraVik.Integration.DataProvider.Migrations;
    using System.Data.Entity.Migrations;

    public class UpdateDatabase : ICodeFirstMigrateable
    {
        /// <summary>
        /// Updates this instance.
        /// </summary>
        public void Update()
        {
            try
            {
                {
               
                    // The configuration's target database is replaced, so the migrations run
                    // against the database named in the settings.
                    Configuration _Configuration = new Configuration();
        

                DatabaseConnection databaseConnection = new DatabaseConnection();
                databaseConnection.Load();
                ((DbMigrationsConfiguration)_Configuration).TargetDatabase = new System.Data.Entity.Infrastructure.DbConnectionInfo(databaseConnection.ConnectionString, databaseConnection.Provider);

                DbMigrator o = new DbMigrator(_Configuration);


                // Applies every pending migration, up to the latest one.
                o.Update();
                }
            }
            catch (Exception ex)
            {
                string message = "Failure to update core SQL database for `Integration Wizard Core`.\n" + ex.Message;

                // When the error says the IntegrationMappings table already exists and the clock
                // is before a fixed cutoff, advice to rebuild the database from the migrations is
                // put in front of the message.
                if (DateTime.Now < new DateTime(2015,06,05) && ex.Message.Contains("There is already an object named 'IntegrationMappings' in the database.")) { 
                    message = "Pre-production database changes have loaded.  If you wish to not receive this error going forward please have Toolbox recreate your database from the migrations.\n\n" + message; }

                MessageBox.Show(message, "Database Error");


            }
        }
    }
}
