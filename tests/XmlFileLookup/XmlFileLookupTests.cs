using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.ImportExport.XMLFile;
using PriraVik.Desktop.ImportExport.XMLFile.Containers;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace PriraVik.Tests.XmlFileLookup
{
    /// <summary>Lookups through the XML file data source: repeated calls, several values on one table, and a filter on the joined table.</summary>
    public class XmlFileLookupTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "xml-lookup_" + Guid.NewGuid().ToString("N"));
        private readonly UnityContainer _c = new UnityContainer();
        private readonly XMLFileProvider _source;

        public XmlFileLookupTests()
        {
            Directory.CreateDirectory(_dir);
            _c.RegisterInstance<IEventAggregator>(new EventAggregator());
            _c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            _c.RegisterInstance<IApplicationCommands>(null);
            _c.RegisterType<ISubBatchContainer, SubBatchContainer>(new ContainerControlledLifetimeManager());
            string xml = Write("in.xml",
                "<shop><order id=\"7\" city=\"Oslo\" customer=\"1\"/><order id=\"8\" city=\"Oslo\" customer=\"2\"/><order id=\"9\" city=\"Bergen\" customer=\"1\"/>" +
                "<customer id=\"1\" name=\"Smith\"/><customer id=\"2\" name=\"Doe\"/></shop>");
            string xslt = Write("map.xslt",
                "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
                "<xsl:template match=\"/\"><Data>" +
                "<xsl:for-each select=\"shop/order\"><Order><Id><xsl:value-of select=\"@id\"/></Id><City><xsl:value-of select=\"@city\"/></City><Customer><xsl:value-of select=\"@customer\"/></Customer></Order></xsl:for-each>" +
                "<xsl:for-each select=\"shop/customer\"><Customer><CustId><xsl:value-of select=\"@id\"/></CustId><Name><xsl:value-of select=\"@name\"/></Name></Customer></xsl:for-each>" +
                "</Data></xsl:template></xsl:stylesheet>");
            var settings = new PriraVik.Desktop.ImportExport.XMLFile.Models.ProviderSettings { XMLFile = xml, SchemaFile = xslt };
            var sb = new StringBuilder();
            using (var w = new StringWriter(sb)) new XmlSerializer(settings.GetType()).Serialize(w, settings);
            _source = new XMLFileProvider(_c.Resolve<IEventAggregator>(), _c, _c.Resolve<ILogger>())
            {
                Provider = new ProviderSource { Name = "Test", XML = sb.ToString().ToCharArray() }
            };
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static SelectionCriteria Search(string table, params string[] columnValues)
        {
            var s = new SelectionCriteria { PrimaryTable = table };
            s.RequestedTables.Add(new Table { Name = table });
            for (int i = 0; i < columnValues.Length; i += 2)
                s.Values.Add(new SelectionValue { DataSourceName = table, ColumName = columnValues[i], Values = new List<string> { columnValues[i + 1] } });
            return s;
        }

        private static string[] Ids(DataTable rows)
        {
            return rows.Rows.Cast<DataRow>().Select(r => (string)r["Order⇒Id"]).ToArray();
        }

        [Fact]
        public void ASecondLookupOnTheSameSourceFindsTheSameRows()
        {
            Assert.Equal(new[] { "7", "8" }, Ids(_source.GetRecords(Search("Order", "City", "Oslo"))));

            Assert.Equal(new[] { "7", "8" }, Ids(_source.GetRecords(Search("Order", "City", "Oslo"))));
        }

        [Fact]
        public void TwoValuesOnOneTableAreBothApplied()
        {
            DataTable rows = _source.GetRecords(Search("Order", "City", "Oslo", "Customer", "1"));

            Assert.Equal(new[] { "7" }, Ids(rows));
        }

        [Fact]
        public void AValueOnTheJoinedTableFiltersTheJoinedRows()
        {
            var search = Search("Order");
            search.RequestedTables.Add(new Table { Name = "Customer" });
            search.Joins.Add(new SelectionJoin
            {
                Primary = new DataSourceColumn { DataSourceName = "Order", ColumName = "Customer" },
                Secondary = new DataSourceColumn { DataSourceName = "Customer", ColumName = "CustId" }
            });
            search.Values.Add(new SelectionValue { DataSourceName = "Customer", ColumName = "Name", Values = new List<string> { "Smith" } });

            DataTable rows = _source.GetRecords(search);

            Assert.Equal(new[] { "7", "9" }, Ids(rows));
            Assert.All(rows.Rows.Cast<DataRow>(), r => Assert.Equal("Smith", r["Customer⇒Name"]));
        }
    }
}
