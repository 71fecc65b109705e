using System;
using System.IO;
using System.Linq;
using System.Data.SqlServerCe;
using PriraVik.DatabaseCopy.Business.Models;
using PriraVik.DatabaseCopy.Data;
using PriraVik.DatabaseCopy.Data.Enums;
using Xunit;

namespace PriraVik.Tests.DataProviders
{
    public class DatabaseCopyDataTests
    {
        [Fact]
        public void SqlCeSourceListsItsTablesWithoutIgnoredOnesAndMarksTheSelectedOnes()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf");
            new SqlCeEngine("Data Source=" + file).CreateDatabase();
            using (var connection = new SqlCeConnection("Data Source=" + file))
            {
                connection.Open();
                foreach (string table in new[] { "Shipments", "Senders", "__MigrationHistory" })
                    using (var command = new SqlCeCommand("CREATE TABLE " + table + " (ID int IDENTITY(1,1) PRIMARY KEY, Name nvarchar(40))", connection))
                        command.ExecuteNonQuery();
            }
            var model = new DatabaseCopyModel();
            model.SourceDatabase.ServerName = file;
            model.SelectedTables.Add(new TableInfo("Senders") { DeleteRows = true });

            int count = new MSSQLCe().GetTables(model, ServerDirectionType.Source, out TableInfo[] tables, out Exception error);

            Assert.Null(error);
            Assert.Equal(2, count);
            Assert.Equal(new[] { "Senders", "Shipments" }, tables.Select(t => t.Name).OrderBy(n => n));
            TableInfo senders = tables.Single(t => t.Name == "Senders");
            Assert.True(senders.Selected);
            Assert.True(senders.DeleteRows);
            Assert.False(tables.Single(t => t.Name == "Shipments").Selected);
        }

        [Fact]
        public void MissingSqlCeFileIsReportedAsInvalid()
        {
            bool valid = new MSSQLCe().IsDatabaseInfoValid(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf"), "", out string error);

            Assert.False(valid);
            Assert.NotEqual("", error);
        }
    }
}
