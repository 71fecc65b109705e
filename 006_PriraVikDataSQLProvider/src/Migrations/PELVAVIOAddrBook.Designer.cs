namespace PriraVik.Data.SQLProvider.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class PELVAVIOAddrBook : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PELVAVIOAddrBook));
        
        string IMigrationMetadata.Id
        {
            get { return "201911042117268_PELVAVIOAddrBook"; }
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
