/*
 * Runs the TransEdit Entity Framework code-first migrations against the database named in the
 * saved settings, with automatic migrations enabled for the run. A failure is reported to the user
 * in a message box instead of being thrown to the caller.
 */
using System;
using System.Linq;
using PriraVik.Desktop.TransEdit.Migrations;
using System.Data.Entity.Migrations;
using System.Windows;
using PriraVik.Client.Infrastructure.Settings;
using System.Data.Entity.Infrastructure;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Desktop.TransEdit
{
    public class UpdateDatabase : ICodeFirstMigrateable
    {
        public void Update()
        {
            try
            {
                Configuration config = new Configuration();
                DatabaseConnection dc = new DatabaseConnection();
                dc.Load();
                config.AutomaticMigrationsEnabled = true;
                // Points the migrator at the database from the saved settings rather than at the
                // configuration's default connection.
                config.TargetDatabase = new DbConnectionInfo(dc.ConnectionString, dc.Provider);
                DbMigrator initialMigrator = new DbMigrator(config);
                initialMigrator.Update();
                // Only reached when the update succeeds. It turns automatic migrations back off on
                // this configuration object.
                config.AutomaticMigrationsEnabled = false;
            }
            catch(Exception e)
            {
                string message = e.Message.ToString();

                string returnMessage = "Failure to update core SQL database for `TransEdit`.\n" + e.Message;

                // A fixed cutoff limits when the extra hint about an existing
                // FSMSFieldDescriptions table is added. After the cutoff, only the base failure
                // message is shown.
                if (DateTime.Now < new DateTime(2015, 06, 05))
                {
                    if (e.Message.Contains("There is already an object named 'FSMSFieldDescriptions' in the database."))
                    {
                        returnMessage = "Pre-production database changes have loaded.  If you wish to not receive this error going forward please have Toolbox recreate your database from the migrations.\n\n" + returnMessage;
                    }
                }

                

                MessageBox.Show(returnMessage, "Database Failure");
            }

        }

    }
}
