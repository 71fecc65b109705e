namespace PriraVik.Data.SQLProvider.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class Boxz : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Boxz));
        
        string IMigrationMetadata.Id
        {
            get { return "201510071924542_Boxz"; }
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
