using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace PriraVik.Data.SQLProvider.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class Core : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Core));
        
        string IMigrationMetadata.Id
        {
            get { return "201801230003191_Core"; }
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
