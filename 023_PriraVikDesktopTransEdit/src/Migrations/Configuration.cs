/*
 * Configures Entity Framework migrations for the AllEntities context with automatic migrations
 * turned off, so only explicit migration classes change the schema, and seeds no data.
 */
namespace PriraVik.Desktop.TransEdit.Migrations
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
