namespace PriraVik.Desktop.File.Translator.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class FileTransOwner : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FileTransOwner));
        
        string IMigrationMetadata.Id
        {
            get { return "201605061255118_FileTransOwner"; }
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
