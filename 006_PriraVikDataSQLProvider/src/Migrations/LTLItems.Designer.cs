namespace PriraVik.Data.SQLProvider.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class LTLItems : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(LTLItems));
        
        string IMigrationMetadata.Id
        {
            get { return "201511041758331_LTLItems"; }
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
