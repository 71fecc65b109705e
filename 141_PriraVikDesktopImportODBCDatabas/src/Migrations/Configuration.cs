/*
 * Entity Framework migrations configuration for the AllEntities context, which is the context that
 * builds its own connection from the system settings.
 */
namespace PriraVik.Desktop.Import.ODBCDatabase.Migrations
{
    using PriraVik.Desktop.Import.ODBCDatabase.Data;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<AllEntities>
    {
        public Configuration()
        {
            // With automatic migrations off, schema changes reach the database only through
            // explicit code-based migrations.
            AutomaticMigrationsEnabled = false;
        }

        /// <summary>
        /// Seed runs after migrations are applied; it is empty, so no rows are inserted.
        /// </summary>
        protected override void Seed(AllEntities context)
        {
        }
    }
}
