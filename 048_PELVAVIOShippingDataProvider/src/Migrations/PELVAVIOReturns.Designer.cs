namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class PELVAVIOReturns : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PELVAVIOReturns));
        
        string IMigrationMetadata.Id
        {
            get { return "202006231653595_PELVAVIOReturns"; }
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
