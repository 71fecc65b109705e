namespace PriraVik.Beacon.DataProvider.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    /// <summary>
    /// Represents EntityFramework Data Migrations.
    /// </summary>
    internal sealed class Configuration : DbMigrationsConfiguration<AllEntities>
    {
        /// <summary>
        /// Initializes a new instance of the migration Configuration class.
        /// </summary>
        public Configuration()
        {
            // With this false, every model change needs its own migration class, such as
            // AppliedScans, CustomScanDate or ScanApplyTime, before the schema changes.
            AutomaticMigrationsEnabled = false;
        }

        /// <summary>
        /// Sets up migrations seed data.
        /// </summary>
        /// <param name="context">The AllEntities dbContext.</param>
        protected override void Seed(AllEntities context)
        {
        }
    }
}
