namespace PriraVik.Beacon.DataProvider.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class BeaconV3 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(BeaconV3));
        
        string IMigrationMetadata.Id
        {
            get { return "201704141703180_BeaconV3"; }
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
