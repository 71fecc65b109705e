/*
 * Holds the migration settings for AllEntities. Automatic migrations stay off here, and
 * UpdateEntity turns them on only while it runs the migrator.
 */
namespace PriraVik.Beacon.DataProvider.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<PriraVik.Beacon.DataProvider.AllEntities>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(PriraVik.Beacon.DataProvider.AllEntities context)
        {
        }
    }
}
