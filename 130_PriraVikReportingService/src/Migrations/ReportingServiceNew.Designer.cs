using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace PriraVik.Reporting.Service.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class ReportingServiceNew : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ReportingServiceNew));
        
        string IMigrationMetadata.Id
        {
            get { return "202109301946244_ReportingServiceNew"; }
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
