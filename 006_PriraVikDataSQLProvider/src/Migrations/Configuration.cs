/*
 * Sets up Entity Framework 6 migrations for AllEntities, requiring hand-written migrations and
 * adding no seed data after updates.
 */
namespace PriraVik.Data.SQLProvider.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<AllEntities>
    {
        public Configuration()
        {
            // Schema changes must come from explicit migration classes.
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(AllEntities context)
        {
        }
    }
}
