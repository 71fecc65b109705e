using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ExportSource;
using PriraVik.DataHelper.ImportSource;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using Xunit;
using static PriraVik.Tests.DataHelper.ExportTests;

namespace PriraVik.Tests.DataHelper
{
    public class Parcel
    {
        public string Code { get; set; }
        public Parcel(string code) { Code = code; }
    }

    /// <summary>
    /// 043's exports, imports, templates and logic on plain input.
    /// </summary>
    public class DataHelperPlainInputTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "DataHelperPlainInput_" + Guid.NewGuid().ToString("N"));

        public DataHelperPlainInputTests() { Directory.CreateDirectory(_dir); }
        public void Dispose() { Directory.Delete(_dir, true); }

        [Fact]
        public void ExportsWriteRepeatedOutputNamesFillersAndColumnsWithoutMapping()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("City");
            table.Rows.Add("ann", "Oslo");
            var xml = new ExportFileSettings { ExportType = ExportFileType.XML };
            xml.Columns.Add(Column("Name", "Who"));
            xml.Columns.Add(new ExportColumn { FillerColumn = true });
            xml.Columns.Add(Column("City", "Who"));
            var fixedWidth = new ExportFileSettings { ExportType = ExportFileType.Fixed };
            fixedWidth.Columns.Add(Column("Name", "N", 4));
            fixedWidth.Columns.Add(new ExportColumn { Mapping = null, FixedWidth = 2 });
            string xmlFile = Path.Combine(_dir, "out.xml"), fixedFile = Path.Combine(_dir, "out.txt");

            new ExportObject().Export(table, xml, xmlFile, new List<CustomTranslation>());
            new ExportObject().Export(table, fixedWidth, fixedFile, new List<CustomTranslation>());

            var read = new DataSet();
            read.ReadXml(xmlFile);
            Assert.Equal("ann", read.Tables["Data"].Rows[0]["Who"]);
            Assert.Equal(new[] { "N     ", "ann   " }, File.ReadAllLines(fixedFile));
        }

        [Fact]
        public void DelimitedFileWithABlankLineLoads()
        {
            string file = Path.Combine(_dir, "in.txt");
            File.WriteAllText(file, "`Id`,`Name`\r\n`1`,`Ann`\r\n\r\n`2`,`Bob`\r\n");

            DataTable table = new DelimitedFileImport { FileName = file }.Load();

            Assert.Equal("Ann", table.Rows[0]["Name"]);
            Assert.Equal("Bob", table.Rows[table.Rows.Count - 1]["Name"]);
        }

        [Fact]
        public void SavedBatchTemplateLoadsWithItsScript()
        {
            var saved = new BatchTemplate { Name = "Daily", Script_ModifyMethod = "o = o;", Script_HelperMethods = "int One() { return 1; }", Script_Usings = new[] { "System.Text" }, Script_Language = ScriptLanguage.VBNet };
            string file = Path.Combine(_dir, "Daily" + BatchTemplate.FileEnding);
            saved.SaveFile(file);

            var loaded = new BatchTemplate();
            loaded.LoadFile(file);

            Assert.Equal(new[] { "Daily", "o = o;", "int One() { return 1; }" }, new[] { loaded.Name, loaded.Script_ModifyMethod, loaded.Script_HelperMethods });
            Assert.Equal(new[] { "System.Text" }, loaded.Script_Usings);
            Assert.Equal(ScriptLanguage.VBNet, loaded.Script_Language);
        }

        [Fact]
        public void ObjectsToTableTakesColumnsFromTheFirstItemAndLeavesANullItemBlank()
        {
            DataTable table = ObjectToDataTable.ObjectsToTable(new List<object> { new Parcel("A1"), null }, typeof(Parcel));

            Assert.Equal(new object[] { "A1", "" }, table.Rows.Cast<DataRow>().Select(r => r["Code"]));
        }

        [Theory]
        [InlineData("en-US", "1.5", "1.10", "light")]
        [InlineData("de-DE", "01.02.2020", "15.01.2020", "light")]
        public void GreaterThanComparesNumbersAsNumbersAndDatesAsDates(string culture, string limit, string value, string expected)
        {
            var mapping = new TranslationMapping();
            var statement = new LogicCombinedStatement();
            statement.Items.Add(new LogicItem { Column = new PriraVik.DataHelper.Translation.DataColumn { SourceColumnName = "Weight" }, ComparisonOperator = LogicComparisons.GreaterThan, ComparisonValue = limit });
            statement.TrueReturnDataColumn.Source.DefaultValue = "heavy";
            mapping.LogicItem.Statements.Add(statement);
            var failure = new ImportMapping();
            failure.Source.DefaultValue = "light";
            mapping.LogicItem.FailureReturnDataColumn = failure;
            var table = new DataTable();
            table.Columns.Add("Weight");
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                Assert.Equal(expected, mapping.GetValue(table.Rows.Add(value), null, null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }
    }
}
