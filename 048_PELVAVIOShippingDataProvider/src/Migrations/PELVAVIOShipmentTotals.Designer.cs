namespace PELVAVIO.Shipping.DataProvider.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class PELVAVIOShipmentTotals : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PELVAVIOShipmentTotals));
        
        string IMigrationMetadata.Id
        {
            get { return "202001062236534_PELVAVIOShipmentTotals"; }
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
