namespace PriraVik.Beacon.DataProvider.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class ScanApplyTime : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ScanApplyTime));

        string IMigrationMetadata.Id
        {
            get { return "202007101614370_ScanApplyTime"; }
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
