/*
 * Configures Entity Framework migrations for the AllEntities context; schema changes need explicit
 * migrations, and no seed data is added.
 */
namespace PriraVik.Pickups.Data.SQLProvider.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<AllEntities>
    {
        public Configuration()
        {
            // Otherwise model changes would alter the schema without a migration class.
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(AllEntities context)
        {
        }
    }
}
