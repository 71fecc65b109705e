using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.Import.FixedLengthFile.Models;
using Unity;
using Xunit;

namespace PriraVik.Tests.FixedLengthFiles
{
    /// <summary>129 fixed length files: the sample load and a file written through the data source.</summary>
    public class FixedLengthImportTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fixed-length_" + Guid.NewGuid().ToString("N"));

        public FixedLengthImportTests() { Directory.CreateDirectory(_dir); }
        public void Dispose() { Directory.Delete(_dir, true); }

        private static List<FixedLengthField> Fields()
        {
            return new List<FixedLengthField> { new FixedLengthField { FieldName = "Id", FieldLength = 3 }, new FixedLengthField { FieldName = "Item", FieldLength = 10 } };
        }

        [Fact]
        public void LoadKeepsTheFirstDataRow()
        {
            string file = Path.Combine(_dir, "orders.txt");
            File.WriteAllText(file, "001Widget    \r\n002Gadget    \r\n");
            var import = new FixedLengthImport { FileSettings = new FixedLengthFileSettings { ColumnHeaders = false, Fields = Fields() }, FileName = file };

            DataTable table = import.Load(100);

            Assert.Equal(new object[] { "001", "002" }, table.Rows.Cast<DataRow>().Select(r => r["Id"]));
        }

        [Fact]
        public void ARowWrittenToANewFileIsReadBackWithoutTheHeaderLine()
        {
            string file = Path.Combine(_dir, "out.txt");
            var sources = new FixedFileSources { Files = new List<FixedLengthFileSettings> { new FixedLengthFileSettings { SourceName = "Orders", FileName = file, Fields = Fields() } } };
            var sb = new StringBuilder();
            using (var w = new StringWriter(sb)) new XmlSerializer(typeof(FixedFileSources)).Serialize(w, sources);
            var c = new UnityContainer();
            var source = new PriraVik.Desktop.Import.FixedLengthFile.FixedLengthFile(new EventAggregator(), c, new EnterpriseLibraryLoggerAdapter()) { Provider = new ProviderSource { Name = "Test", XML = sb.ToString().ToCharArray() } };

            source.SetFile(file);
            source.Insert(new Dictionary<string, object> { { "Orders⇒Id", "001" }, { "Orders⇒Item", "Widget" } });
            var search = new SelectionCriteria { PrimaryTable = "Orders" };
            search.RequestedTables.Add(new Table { Name = "Orders" });
            DataTable rows = source.GetRecords(search);

            Assert.Equal(new object[] { "001" }, rows.Rows.Cast<DataRow>().Select(r => r["Orders⇒Id"]));
        }
    }
}
