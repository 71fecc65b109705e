using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Import.FlatFile;
using PELVAVIO.Import.FlatFile.Services;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.Import.FixedLengthFile.Models;
using PriraVik.Desktop.Import.TextFile;
using PriraVik.Desktop.Import.TextFile.Models;
using PriraVik.Desktop.ImportExport.XMLFile;
using PriraVik.Desktop.ImportExport.XMLFile.Containers;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace PriraVik.Tests.DataSources
{
    /// <summary>The import data sources, each reading a file the test writes, through its saved ProviderSource.</summary>
    public class DataSourceTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ds_" + Guid.NewGuid().ToString("N"));
        private readonly UnityContainer _c = new UnityContainer();

        public DataSourceTests()
        {
            Directory.CreateDirectory(_dir);
            _c.RegisterInstance<IEventAggregator>(new EventAggregator());
            _c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            _c.RegisterInstance<IApplicationCommands>(null);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static ProviderSource Source<T>(T settings)
        {
            var sb = new StringBuilder();
            using (var w = new StringWriter(sb)) new XmlSerializer(typeof(T)).Serialize(w, settings);
            return new ProviderSource { Name = "Test", XML = sb.ToString().ToCharArray() };
        }

        private static SelectionCriteria Search(string table, string column = null, string value = null)
        {
            var s = new SelectionCriteria { PrimaryTable = table };
            s.RequestedTables.Add(new Table { Name = table });
            if (column != null) s.Values.Add(new SelectionValue { DataSourceName = table, ColumName = column, Values = new List<string> { value } });
            return s;
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void DelimitedTextFile_ReadsQualifiedColumnsAndFilters()
        {
            string file = Write("customers.csv", "Id,Name,City\n1,\"Smith, John\",Oslo\n2,\"Doe, Jane\",Bergen\n");
            var settings = new TextFileSource();
            settings.Files.Add(new PriraVik.Desktop.Import.TextFile.Models.TextFile { SourceName = "Customers", FileName = file, Delimiter = ",", Qualifier = "\"", ColumnHeaders = true });
            var source = new DelimitedTextFileConnection(_c) { Provider = Source(settings) };

            Assert.Equal(new[] { "Customers" }, source.TableNames);
            Assert.Equal(new[] { "Id", "Name", "City" }, source.ColumnNames("Customers"));
            DataTable rows = source.GetRecords(Search("Customers", "Id", "2"));
            Assert.Single(rows.Rows);
            // A delimiter inside the qualifier becomes a space (FileClean), so the value stays one column.
            Assert.Equal("Doe  Jane", rows.Rows[0]["Customers⇒Name"]);
        }

        [Fact]
        public void FixedWidthFile_CutsFieldsAndAppliesTheFieldFilter()
        {
            string file = Write("orders.txt", "001Widget    NO\n002Gadget    SE\n003Sprocket  NO\n");
            var settings = new FixedLengthFileSettings { SourceName = "Orders", FileName = file };
            settings.Fields = new List<FixedLengthField>
            {
                new FixedLengthField { FieldName = "Id", FieldLength = 3 },
                new FixedLengthField { FieldName = "Item", FieldLength = 10 },
                new FixedLengthField { FieldName = "Country", FieldLength = 2, FilterValue = "no" },
            };
            var sources = new FixedFileSources { Files = new List<FixedLengthFileSettings> { settings } };
            var source = new PriraVik.Desktop.Import.FixedLengthFile.FixedLengthFile(_c.Resolve<IEventAggregator>(), _c, _c.Resolve<ILogger>()) { Provider = Source(sources) };

            DataTable rows = source.GetRecords(Search("Orders"));
            Assert.Equal(new[] { "001", "003" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["Orders⇒Id"]));
            Assert.Equal("Sprocket", rows.Rows[1]["Orders⇒Item"]);
        }

        [Fact]
        public void XmlFile_IsTransformedByItsXsltIntoTables()
        {
            string xml = Write("in.xml", "<orders><order id=\"7\"><item>Widget</item></order><order id=\"8\"><item>Gadget</item></order></orders>");
            string xslt = Write("map.xslt",
                "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
                "<xsl:template match=\"/\"><Data><xsl:for-each select=\"orders/order\"><Order><Id><xsl:value-of select=\"@id\"/></Id>" +
                "<Item><xsl:value-of select=\"item\"/></Item></Order></xsl:for-each></Data></xsl:template></xsl:stylesheet>");
            _c.RegisterType<ISubBatchContainer, SubBatchContainer>(new ContainerControlledLifetimeManager());
            var settings = new PriraVik.Desktop.ImportExport.XMLFile.Models.ProviderSettings { XMLFile = xml, SchemaFile = xslt };
            var source = new XMLFileProvider(_c.Resolve<IEventAggregator>(), _c, _c.Resolve<ILogger>()) { Provider = Source(settings) };

            Assert.Equal(new[] { "Order" }, source.TableNames);
            DataTable rows = source.GetRecords(Search("Order"));
            Assert.Equal(new[] { "Widget", "Gadget" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["Order⇒Item"]));
        }

        [Fact]
        public void PelvavioFlatFile_SplitsRecordsByRecIdIntoTheSchemaTables()
        {
            string drop = Path.Combine(_dir, "drop");
            Directory.CreateDirectory(drop);
            File.WriteAllText(Path.Combine(drop, "con.txt"), "H0001ACME      \nD0001WIDGET  05\nD0001GADGET  12\n");
            string schema = Write("schema.xml",
                "<Schema>" +
                "<File><ImportFileID>1</ImportFileID><DataType>Consignment</DataType><FileName>con.txt</FileName><RecID>H</RecID></File>" +
                "<File><ImportFileID>2</ImportFileID><DataType>Item</DataType><FileName>con.txt</FileName><RecID>D</RecID></File>" +
                Field("ConNo", 2, 4, "Header", "H") + Field("Sender", 6, 10, "Header", "H") +
                Field("ConNo", 2, 4, "Detail", "D") + Field("Item", 6, 8, "Detail", "D") + Field("Qty", 14, 2, "Detail", "D") +
                "</Schema>");
            _c.RegisterType<ITNTFileLoadDetails, PELVAVIOFileLoadDetails>(new ContainerControlledLifetimeManager());
            var settings = new global::PELVAVIO.Import.FlatFile.Models.ProviderSettings { SchemaFile = schema, DropFolder = drop };
            var source = new PELVAVIOFlatFileProvider(_c.Resolve<IEventAggregator>(), _c, _c.Resolve<ILogger>()) { Provider = Source(settings) };

            Assert.Equal(new[] { "Header", "Detail" }, source.TableNames);
            Assert.Equal("ACME", source.GetRecords(Search("Header")).Rows[0]["Header⇒Sender"]);
            DataTable items = source.GetRecords(Search("Detail", "Item", "GADGET"));
            Assert.Equal("12", Assert.Single(items.Rows.Cast<DataRow>())["Detail⇒Qty"]);
        }

        private static string Field(string name, int position, int length, string table, string recId)
        {
            return string.Format("<Field><FieldName>{0}</FieldName><TextPosition>{1}</TextPosition><Length>{2}</Length><TableName>{3}</TableName><FileName>con.txt</FileName><RecID>{4}</RecID></Field>",
                name, position, length, table, recId);
        }

        private class ColumnsView : PriraVik.Desktop.Import.TextFile.Views.IEditColumnsPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void CustomColumnLayoutDeletesTheSelectedColumn()
        {
            var popup = new PriraVik.Desktop.Import.TextFile.ViewModels.EditColumnsPopupViewModel(new ColumnsView(), _c.Resolve<IEventAggregator>(), _c, _c.Resolve<ILogger>(), null);
            foreach (string name in new[] { "Id", "Name", "City" })
                popup.CustomFields.Add(new PriraVik.Desktop.Import.TextFile.ViewModels.Field { Name = name });
            popup.SelectedField = popup.CustomFields[1];

            // Delete gets the grid's selected column.
            popup.DeleteCommand.Execute(popup.SelectedField);

            Assert.Equal(new[] { "Id", "City" }, popup.CustomFields.Select(k => k.Name));
        }
    }
}
