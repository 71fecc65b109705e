/*
 * Sets up Code First migrations for the AllEntities context with automatic migrations off, so the
 * schema changes only through explicit migration classes, and Seed adds no data.
 */
namespace PriraVik.EULA.SQLProvider.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using PriraVik.EULA.SQLProvider;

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
