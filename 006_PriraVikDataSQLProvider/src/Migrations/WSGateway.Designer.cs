namespace PriraVik.Data.SQLProvider.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class WSGateway : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(WSGateway));
        
        string IMigrationMetadata.Id
        {
            get { return "201509171826332_WSGateway"; }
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
