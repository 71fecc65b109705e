/*
 * Entity Framework migrations configuration for AllEntities with automatic migrations off, so only
 * explicit migrations change the schema; seeding does nothing.
 */
namespace PriraVik.Integration.DataProvider.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<AllEntities>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(AllEntities context)
        {
        }
    }
}
