using System;
using System.Data.Entity.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

namespace PELVAVIO.Shipping.DataProvider
{
    /// <summary>
    /// Brings the PELVAVIO tables up to date: runs this module's code-first migrations
    /// (Migrations.Configuration over AllEntities) against the database that the saved connection
    /// names. A failure is logged by the caller's log only; start-up carries on.
    /// </summary>
    public class UpdateDatabase : ICodeFirstMigrateable
    {
        public void Update()
        {
            try
            {
                var configuration = new Migrations.Configuration();
                DatabaseConnection connection = new DatabaseConnection();
                connection.Load();
                configuration.TargetDatabase = new DbConnectionInfo(connection.ConnectionString, connection.Provider);
                var migrator = new System.Data.Entity.Migrations.DbMigrator(configuration);
                migrator.Update();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Failure to update the PELVAVIO database.\n" + ex.Message);
            }
        }
    }
}
