namespace PriraVik.Reporting.Service.Migrations
{
    using System.Data.Entity.Migrations;
    
    internal sealed class Configuration : DbMigrationsConfiguration<AllEntities>
    {
        public Configuration()
        {
            // Schema changes are applied only through explicit migration classes like the ones in
            // this namespace.
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(AllEntities context)
        {
            //  This method will be called after migrating to the latest version.
        }
    }
}
