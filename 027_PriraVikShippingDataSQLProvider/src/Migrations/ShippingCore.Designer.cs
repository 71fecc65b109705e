namespace PriraVik.Shipping.Data.SQLProvider.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class ShippingCore : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ShippingCore));
        
        string IMigrationMetadata.Id
        {
            get { return "201504221408309_ShippingCore"; }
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
