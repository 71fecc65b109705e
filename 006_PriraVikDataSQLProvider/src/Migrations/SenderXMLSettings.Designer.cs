namespace PriraVik.Data.SQLProvider.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class SenderXMLSettings : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SenderXMLSettings));
        
        string IMigrationMetadata.Id
        {
            get { return "201510271507148_SenderXMLSettings"; }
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
