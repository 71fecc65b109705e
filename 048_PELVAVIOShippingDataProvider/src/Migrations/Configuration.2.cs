/*
 * Migration settings for the AllEntities context with automatic migrations enabled. Seed is empty,
 * so no data is added after migrating.
 */
namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using PriraVik.Client.Infrastructure.Authentication;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<PELVAVIO.Shipping.DataProvider.AllEntities>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
        }

        protected override void Seed(PELVAVIO.Shipping.DataProvider.AllEntities context)
        {
        }
    }
}
