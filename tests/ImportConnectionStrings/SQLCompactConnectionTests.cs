using System.Data.Common;
using PriraVik.Desktop.Import.SQLCompact.Models;
using Xunit;

namespace PriraVik.Tests.ImportConnectionStrings
{
    /// <summary>The SQL Compact import's (069) connection string.</summary>
    public class SQLCompactConnectionTests
    {
        [Fact]
        public void AFilePathAndPasswordWithSemicolonsAndEqualsSignsReachTheConnectionWhole()
        {
            var connection = new SQLCEConnection { DataSourceName = "/data/north;south.sdf", Password = "a=b;c" };

            var parsed = new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString };

            Assert.Equal("/data/north;south.sdf", parsed["Data Source"]);
            Assert.Equal("a=b;c", parsed["Password"]);
        }
    }
}
