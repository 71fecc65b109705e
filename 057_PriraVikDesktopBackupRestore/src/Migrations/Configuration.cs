/*
 * Migrations setup for the AllEntities context: automatic migrations are off, so schema changes
 * come only from explicit migration classes, and Seed adds no data.
 */
using System.Data.Entity;
using System.Data.SqlClient;
using PriraVik.DesktopAccess.EntityModel;
using PriraVik.DesktopAccess.Enums;
using PriraVik.DesktopAccess.Utilties;

namespace PriraVik.Desktop.BackupRestore.Migrations
{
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
