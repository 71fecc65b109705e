namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Spatial;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TNTMVP1 : IMigrationMetadata
    {
        string IMigrationMetadata.Id
        {
            get { return "201907291801559_PELVAVIO MVP 1"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(TNTMVP1));
    }
}
