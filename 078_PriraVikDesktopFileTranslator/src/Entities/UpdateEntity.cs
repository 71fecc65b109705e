/*
 * Brings the database schema up to date by running Entity Framework migrations from the
 * translator's migration configuration. The target is the connection string and provider loaded
 * from the saved database settings. Any failure is shown to the user in a message box instead of
 * being thrown to the caller.
 */
namespace PriraVik.Desktop.File.Translator.Entities
{
    public class UpdateEntity : PriraVik.Client.Infrastructure.DataProviders.ICodeFirstMigrateable
    {
        public void Update()
        {
            UpdateItem(new PriraVik.Desktop.File.Translator.Migrations.Configuration());
        }

        private void UpdateItem(System.Data.Entity.Migrations.DbMigrationsConfiguration configuration)
        {
            try
            {
                PriraVik.Client.Infrastructure.Settings.DatabaseConnection settings = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
                settings.Load();


                // Automatic migrations, including ones that may drop data, are switched on for
                // this run and switched off again after the migrator finishes.
                configuration.AutomaticMigrationsEnabled = true;
                configuration.AutomaticMigrationDataLossAllowed = true;
                configuration.TargetDatabase = new System.Data.Entity.Infrastructure.DbConnectionInfo(settings.ConnectionString, settings.Provider);
                var migrator = new System.Data.Entity.Migrations.DbMigrator(configuration);
                migrator.Update();
                configuration.AutomaticMigrationDataLossAllowed = false;
                configuration.AutomaticMigrationsEnabled = false;

            }
            catch (System.Exception ex)
            {
                string x = "Failure to update core SQL database. `File Translator`\n" + ex.Message;
                System.Windows.MessageBox.Show(x, "Database Failure");
            }
        }
    }
}
