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

namespace PriraVik.Tests.MySqlImport
{
    /// <summary>074's MySQL source: its connection settings, its reads and writes, and numbers typed with the culture's decimal comma.</summary>
    public class MySqlSourceTests
    {
        [Fact]
        public void TheConnectionStringCarriesTheChosenTimeoutsProtocolAndSslMode()
        {
            var settings = new Settings { TCPServer = "db", Port = "3306", ConnectionTimeout = "40", DefaultCommandTimeout = "90", KeepAlive = "5",
                MySqlSslMode = MySqlSslMode.Required, MySqlConnectionProtocol = MySqlConnectionProtocol.Unix, UnixServer = "/run/mysqld.sock" };

            var built = new MySqlConnectionStringBuilder(settings.GetConnectionString());
            Assert.Equal(40u, built.ConnectionTimeout);
            Assert.Equal(90u, built.DefaultCommandTimeout);
            Assert.Equal(5u, built.Keepalive);
            Assert.Equal(MySqlSslMode.Required, built.SslMode);
            Assert.Equal(MySqlConnectionProtocol.Unix, built.ConnectionProtocol);
            Assert.Equal("/run/mysqld.sock", built.Server);

            // The stored default keeps the connector's own SSL default.
            Assert.Equal(new MySqlConnectionStringBuilder().SslMode, new MySqlConnectionStringBuilder(new Settings { TCPServer = "db", Port = "3306" }.GetConnectionString()).SslMode);
        }

        private static void Run(string connectionString, string sql)
        {
            using (var connection = new MySqlConnection(connectionString))
            using (var command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>The MySQL source as the program sets it up from a stored provider.</summary>
        private static MySQLConnection Source(string cs)
        {
            var server = new MySqlConnectionStringBuilder(cs);
            var settings = new Settings { DataSourceName = "Test", Description = "Test", TCPServer = server.Server, Port = server.Port.ToString(),
                UserID = server.UserID, Password = server.Password, Database = server.Database };
            var sb = new StringBuilder();
            using (var w = new StringWriter(sb)) new XmlSerializer(typeof(Settings)).Serialize(w, settings);
            var source = new MySQLConnection(new EventAggregator(), new UnityContainer(), null);
            source.Provider = new ProviderSource { Name = "Test", XML = sb.ToString().ToCharArray() };
            return source;
        }

        [Fact]
        public void AnApostropheIsStoredAndSeveralValuesOfOneColumnStayInsideTheOtherFilters()
        {
            // .ci/run sets PRIRAVIK_TEST_MYSQL to its local server; unset, the test returns at once.
            string cs = Environment.GetEnvironmentVariable("PRIRAVIK_TEST_MYSQL");
            if (string.IsNullOrEmpty(cs)) return;

            Run(cs, "DROP TABLE IF EXISTS SourcePeople; CREATE TABLE SourcePeople (ID int NOT NULL, Name varchar(40))");

            MySQLConnection source = Source(cs);
            Assert.Contains("SourcePeople", source.TableNames);

            source.Insert(new Dictionary<string, object> { { "SourcePeople⇒ID", 1 }, { "SourcePeople⇒Name", "O'Neil" } });
            source.Insert(new Dictionary<string, object> { { "SourcePeople⇒ID", 2 }, { "SourcePeople⇒Name", "Bob" } });
            Assert.Equal("O'Neil", (string)source.GetRecords("SELECT Name FROM SourcePeople WHERE ID = 1").Rows[0]["Name"]);

            // Name is O'Neil or Bob, and ID is 2: only Bob.
            var search = new SelectionCriteria { PrimaryTable = "SourcePeople" };
            search.RequestedTables.Add(new Table { Name = "SourcePeople" });
            search.Values.Add(new SelectionValue { DataSourceName = "SourcePeople", ColumName = "Name", Values = new List<string> { "O'Neil", "Bob" } });
            search.Values.Add(new SelectionValue { DataSourceName = "SourcePeople", ColumName = "ID", Values = new List<string> { "2" } });
            DataRow row = source.GetRecords(search).Rows.Cast<DataRow>().Single();
            Assert.Equal("Bob", (string)row["SourcePeople⇒Name"]);
        }

        [Fact]
        public void ADecimalCommaIsWrittenAndSearchedAsTheSameNumber()
        {
            // .ci/run sets PRIRAVIK_TEST_MYSQL to its local server; unset, the test returns at once.
            string cs = Environment.GetEnvironmentVariable("PRIRAVIK_TEST_MYSQL");
            if (string.IsNullOrEmpty(cs)) return;

            using (var connection = new MySqlConnection(cs))
            using (var command = new MySqlCommand("DROP TABLE IF EXISTS SourcePrices; CREATE TABLE SourcePrices (ID int NOT NULL, Price decimal(10,2))", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }

            MySQLConnection source = Source(cs);

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                source.Insert(new Dictionary<string, object> { { "SourcePrices⇒ID", 1 }, { "SourcePrices⇒Price", "1,5" } });
                source.Insert(new Dictionary<string, object> { { "SourcePrices⇒ID", 2 }, { "SourcePrices⇒Price", "1" } });
                Assert.Equal(1.5m, (decimal)source.GetRecords("SELECT Price FROM SourcePrices WHERE ID = 1").Rows[0]["Price"]);

                var search = new SelectionCriteria { PrimaryTable = "SourcePrices" };
                search.RequestedTables.Add(new Table { Name = "SourcePrices" });
                search.Values.Add(new SelectionValue { DataSourceName = "SourcePrices", ColumName = "Price", Values = new List<string> { "1,5" } });
                DataRow row = source.GetRecords(search).Rows.Cast<DataRow>().Single();
                Assert.Equal(1, Convert.ToInt32(row["SourcePrices⇒ID"]));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
