using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using PriraVik.DataHelper.ExportSource;
using PriraVik.DataHelper.Translation;
using Xunit;

namespace PriraVik.Tests.DataHelper
{
    /// <summary>
    /// The exports, each writing a file that the test reads back.
    /// </summary>
    public class ExportTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "DataHelperExport_" + Guid.NewGuid().ToString("N"));

        public ExportTests() { Directory.CreateDirectory(_dir); }
        public void Dispose() { Directory.Delete(_dir, true); }

        static DataTable People()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("City");
            table.Rows.Add(" ann ", "Oslo");
            table.Rows.Add("bob", "Rome");
            return table;
        }

        internal static ExportColumn Column(string source, string output, int? width = null)
        {
            var column = new ExportColumn { FixedWidth = width };
            column.Mapping.OutputColumnName = output;
            column.Mapping.MappedColumn.SourceColumnName = source;
            return column;
        }

        [Fact]
        public void DelimitedExportWritesHeaderAndQualifiedValuesAndReportsEachRow()
        {
            var settings = new ExportFileSettings { ExportType = ExportFileType.Delimited };
            settings.DelimitedFile.Delimiter = "|";
            settings.Columns.Add(Column("Name", "Customer"));
            settings.Columns.Add(new ExportColumn { FillerColumn = true });
            settings.Columns.Add(Column("City", "Town"));
            string file = Path.Combine(_dir, "out.txt");
            var rows = new List<int>();
            var export = new ExportObject();
            export.RowExported += (s, e) => rows.Add(e.RowIndex);

            export.Export(People(), settings, file, new List<CustomTranslation>());

            Assert.Equal(new[] { "'Customer'|''|'Town'", "'ann'|''|'Oslo'", "'bob'|''|'Rome'" }, File.ReadAllLines(file));
            Assert.Equal(new[] { 0, 1 }, rows);
        }

        [Fact]
        public void FixedExportPadsAndCutsToEachWidth()
        {
            var settings = new ExportFileSettings { ExportType = ExportFileType.Fixed, ColumnHeaders = false };
            settings.Columns.Add(Column("Name", "N", 2));
            settings.Columns.Add(Column("City", "C", 6));
            settings.Columns.Add(Column("City", "none"));
            string file = Path.Combine(_dir, "out.txt");

            new ExportObject().Export(People(), settings, file, new List<CustomTranslation>());

            Assert.Equal(new[] { "anOslo  ", "boRome  " }, File.ReadAllLines(file));
        }

        [Fact]
        public void ExcelExportFillsACopyOfTheTemplate()
        {
            var settings = new ExportFileSettings { ExportType = ExportFileType.Excel, ExportAllFieldsNoTranslations = true };
            settings.ExcelTemplateFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Template.xlsx");
            string file = Path.Combine(_dir, "out.xlsx");

            new ExportObject().Export(People(), settings, file, new List<CustomTranslation>());

            using (SpreadsheetDocument xl = SpreadsheetDocument.Open(file, false))
            {
                var cells = xl.WorkbookPart.WorksheetParts.Last().Worksheet.Descendants<Cell>().ToList();
                Assert.Equal(new[] { "A1", "B1", "A2", "B2", "A3", "B3" }, cells.Select(c => c.CellReference.Value));
                Assert.Equal(new[] { "Name", "City", "ann", "Oslo", "bob", "Rome" }, cells.Select(c => c.InnerText));
            }
        }

        [Fact]
        public void ExcelExportWithoutATemplateFails()
        {
            var settings = new ExportFileSettings { ExportType = ExportFileType.Excel, ExcelTemplateFile = Path.Combine(_dir, "missing.xlsx") };

            Exception e = Assert.Throws<Exception>(() => new ExportObject().Export(People(), settings, Path.Combine(_dir, "out.xlsx"), null));
            Assert.Contains("Template.xlsx", e.Message);
        }

        [Fact]
        public void XmlExportWritesOneDataElementPerRow()
        {
            var settings = new ExportFileSettings { ExportType = ExportFileType.XML };
            settings.Columns.Add(Column("City", "Town"));
            string file = Path.Combine(_dir, "out.xml");

            new ExportObject().Export(People(), settings, file, new List<CustomTranslation>());

            var read = new DataSet();
            read.ReadXml(file);
            Assert.Equal(new object[] { "Oslo", "Rome" }, read.Tables["Data"].Rows.Cast<DataRow>().Select(r => r["Town"]));
        }

        [Fact]
        public void HtmlExportOfAllFieldsWritesTheirHeadersAndATableRowPerSourceRow()
        {
            var settings = new ExportFileSettings { ExportType = ExportFileType.HTML, ExportAllFieldsNoTranslations = true };
            string file = Path.Combine(_dir, "out.html");

            new ExportObject().Export(People(), settings, file, new List<CustomTranslation>());

            string html = File.ReadAllText(file);
            Assert.Contains("<td class='xl26'>  Name  </td>\r<td class='xl26'>  City  </td>", html);
            Assert.Contains("<td>bob</td>\r<td>Rome</td>", html);
            Assert.EndsWith("</html>", html.TrimEnd());
        }
    }
}
