namespace PriraVik.Beacon.DataProvider.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AppliedScans : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AppliedScans));

        string IMigrationMetadata.Id
        {
            get { return "201805111547027_AppliedScans"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
