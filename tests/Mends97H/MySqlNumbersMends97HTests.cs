using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using MySql.Data.MySqlClient;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.Import.MySQL;
using Unity;
using Xunit;
using Settings = PriraVik.Desktop.Import.MySQL.Models.MySQLConnection;

namespace PriraVik.Tests.Mends97H
{
    /// <summary>074's MySQL source: numbers typed with the culture's decimal comma.</summary>
    public class MySqlNumbersMends97HTests
    {
        [Fact]
        public void ADecimalCommaIsWrittenAndSearchedAsTheSameNumber()
        {
            // .ci/run sets PRIRAVIK_TEST_MYSQL to its local server; unset, the test returns at once.
            string cs = Environment.GetEnvironmentVariable("PRIRAVIK_TEST_MYSQL");
            if (string.IsNullOrEmpty(cs)) return;

            using (var connection = new MySqlConnection(cs))
            using (var command = new MySqlCommand("DROP TABLE IF EXISTS Prices97H; CREATE TABLE Prices97H (ID int NOT NULL, Price decimal(10,2))", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }

            var server = new MySqlConnectionStringBuilder(cs);
            var settings = new Settings { DataSourceName = "Test", Description = "Test", TCPServer = server.Server, Port = server.Port.ToString(),
                UserID = server.UserID, Password = server.Password, Database = server.Database };
            var sb = new StringBuilder();
            using (var w = new StringWriter(sb)) new XmlSerializer(typeof(Settings)).Serialize(w, settings);
            var source = new MySQLConnection(new EventAggregator(), new UnityContainer(), null);
            source.Provider = new ProviderSource { Name = "Test", XML = sb.ToString().ToCharArray() };

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                source.Insert(new Dictionary<string, object> { { "Prices97H⇒ID", 1 }, { "Prices97H⇒Price", "1,5" } });
                source.Insert(new Dictionary<string, object> { { "Prices97H⇒ID", 2 }, { "Prices97H⇒Price", "1" } });
                Assert.Equal(1.5m, (decimal)source.GetRecords("SELECT Price FROM Prices97H WHERE ID = 1").Rows[0]["Price"]);

                var search = new SelectionCriteria { PrimaryTable = "Prices97H" };
                search.RequestedTables.Add(new Table { Name = "Prices97H" });
                search.Values.Add(new SelectionValue { DataSourceName = "Prices97H", ColumName = "Price", Values = new List<string> { "1,5" } });
                DataRow row = source.GetRecords(search).Rows.Cast<DataRow>().Single();
                Assert.Equal(1, Convert.ToInt32(row["Prices97H⇒ID"]));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
