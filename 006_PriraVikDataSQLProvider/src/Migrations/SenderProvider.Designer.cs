namespace PriraVik.Data.SQLProvider.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class SenderProvider : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SenderProvider));
        
        string IMigrationMetadata.Id
        {
            get { return "201510261939264_SenderProvider"; }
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
