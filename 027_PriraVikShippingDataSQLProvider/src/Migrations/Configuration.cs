/*
 * Settings for migrating the AllShippingEntities database, under which schema changes come only
 * from explicit migration classes.
 */
namespace PriraVik.Shipping.Data.SQLProvider.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<PriraVik.Shipping.Data.SQLProvider.AllShippingEntities>
    {
        public Configuration()
        {
            // Model changes that have no matching migration class are not applied automatically.
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(PriraVik.Shipping.Data.SQLProvider.AllShippingEntities context)
        {
        }
    }
}
