namespace PriraVik.Beacon.DataProvider.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class CustomScanDate : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CustomScanDate));

        string IMigrationMetadata.Id
        {
            get { return "202004161845552_CustomScanDate"; }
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
