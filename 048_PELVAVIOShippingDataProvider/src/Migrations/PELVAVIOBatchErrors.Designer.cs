namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class PELVAVIOBatchErrors : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PELVAVIOBatchErrors));
        
        string IMigrationMetadata.Id
        {
            get { return "201910291959517_PELVAVIOBatchErrors"; }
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
