namespace PriraVik.Shipping.Data.SQLProvider.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class ShipEnc : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ShipEnc));
        
        string IMigrationMetadata.Id
        {
            get { return "201602222006010_ShipEnc"; }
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
