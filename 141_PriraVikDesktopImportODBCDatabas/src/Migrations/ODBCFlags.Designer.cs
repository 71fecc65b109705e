using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace PriraVik.Desktop.Import.ODBCDatabase.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class ODBCFlags : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ODBCFlags));

        string IMigrationMetadata.Id
        {
            get { return "201601121816313_ODBCFlags"; }
        }

        string IMigrationMetadata.Source
        {
            get { return Resources.GetString("Source"); }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
