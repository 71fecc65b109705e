using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using MySql.Data.MySqlClient;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.Import.MySQL;
using Unity;
using Xunit;
using Settings = PriraVik.Desktop.Import.MySQL.Models.MySQLConnection;

namespace PriraVik.Tests.MySqlImport
{
    /// <summary>The MySQL data source (074) over the MariaDB server that .ci/run starts.</summary>
    public class MySqlImportTests
    {
        private static void Run(string connectionString, string sql, params object[] values)
        {
            using (var connection = new MySqlConnection(connectionString))
            using (var command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void MySqlSourceReadsAndWritesATableThroughItsSavedSettings()
        {
            // .ci/run sets PRIRAVIK_TEST_MYSQL to its local server. Unset (a run without .ci/run), the test
            // returns at once and passes; set, an unreachable server fails it.
            string cs = Environment.GetEnvironmentVariable("PRIRAVIK_TEST_MYSQL");
            if (string.IsNullOrEmpty(cs)) return;

            Run(cs, "DROP TABLE IF EXISTS Customers074; CREATE TABLE Customers074 (ID int NOT NULL, Name varchar(40))");
            Run(cs, "INSERT INTO Customers074 (ID, Name) VALUES (@p0, @p1), (@p2, @p3)", 1, "Ann", 2, "Bob");

            // What the setup popup saves: its settings model as the XML of a ProviderSource.
            var server = new MySqlConnectionStringBuilder(cs);
            var settings = new Settings { DataSourceName = "Test", Description = "Test", TCPServer = server.Server, Port = server.Port.ToString(),
                UserID = server.UserID, Password = server.Password, Database = server.Database };
            Assert.Equal("", settings.Validate());
            var sb = new StringBuilder();
            using (var w = new StringWriter(sb)) new XmlSerializer(typeof(Settings)).Serialize(w, settings);
            var source = new MySQLConnection(new EventAggregator(), new UnityContainer(), null);
            source.Provider = new ProviderSource { Name = "Test", XML = sb.ToString().ToCharArray() };

            Assert.Contains("Customers074", source.TableNames);
            Assert.Equal(new List<string> { "ID", "Name" }, source.ColumnNames("Customers074"));
            var search = new SelectionCriteria { PrimaryTable = "Customers074" };
            search.RequestedTables.Add(new Table { Name = "Customers074" });
            search.Values.Add(new SelectionValue { DataSourceName = "Customers074", ColumName = "Name", Values = new List<string> { "Bob" } });
            DataRow row = source.GetRecords(search).Rows.Cast<DataRow>().Single();
            Assert.Equal(2, Convert.ToInt32(row["Customers074⇒ID"]));

            source.Insert(new Dictionary<string, object> { { "Customers074⇒ID", 3 }, { "Customers074⇒Name", "Cy" } });
            source.Update(new Dictionary<string, object> { { "Customers074⇒ID", 1 }, { "Customers074⇒Name", "Anne" } }, new List<string> { "Customers074⇒ID" });
            DataTable all = source.GetRecords("SELECT ID, Name FROM Customers074 ORDER BY ID");
            Assert.Equal(new[] { "Anne", "Bob", "Cy" }, all.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
        }
    }
}
