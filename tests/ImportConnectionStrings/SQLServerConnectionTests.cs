using System.Data.Common;
using PriraVik.Desktop.Import.SQL.Models;
using Xunit;

namespace PriraVik.Tests.ImportConnectionStrings
{
    /// <summary>The SQL Server import's (140) connection string.</summary>
    public class SQLServerConnectionTests
    {
        [Fact]
        public void AnAttachFilePathAndPasswordWithSemicolonsAndEqualsSignsReachTheConnectionWhole()
        {
            var connection = new SQLServerConnection { DataSource = "srv", InitialCatalog = "db", IntegratedSecurity = "False", UserID = "user", AttachDBFilename = "/data/north;south.mdf", Password = "a=b;c" };

            var parsed = new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString };

            Assert.Equal("/data/north;south.mdf", parsed["AttachDBFilename"]);
            Assert.Equal("a=b;c", parsed["Password"]);
        }
    }
}
