/*
 * Sets up Entity Framework 6 migrations for the AllEntities context and leaves the seed step
 * empty.
 */
namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<AllEntities>
    {
        public Configuration()
        {
            // Lets model changes reach the database without a matching migration class.
            AutomaticMigrationsEnabled = true;
        }

        protected override void Seed(PELVAVIO.Shipping.DataProvider.AllEntities context)
        {

        }
    }
}
