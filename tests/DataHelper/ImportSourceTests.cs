using System;
using System.Data;
using System.IO;
using PriraVik.DataHelper.ImportSource;
using Xunit;

namespace PriraVik.Tests.DataHelper
{
    /// <summary>
    /// The file import sources, reading files the tests write.
    /// </summary>
    public class ImportSourceTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "DataHelperImport_" + Guid.NewGuid().ToString("N"));

        public ImportSourceTests() { Directory.CreateDirectory(_dir); }
        public void Dispose() { Directory.Delete(_dir, true); }

        string Write(string text)
        {
            string file = Path.Combine(_dir, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void DelimitedFileLoadsQualifiedColumnsAndRows()
        {
            var import = new DelimitedFileImport { FileName = Write("`Id`,`Name`\r\n`1`,`Ann Lee`\r\n`2`,` Bob `\r\n") };

            DataTable table = import.Load();

            Assert.Equal(new[] { "Id", "Name" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName });
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("Ann Lee", table.Rows[0]["Name"]);
            Assert.Equal("Bob", table.Rows[1]["Name"]);
        }

        [Fact]
        public void DelimitedFileFindsRowsByColumnNameOrIndexAndStopsAtMaxRows()
        {
            var import = new DelimitedFileImport
            {
                FileSettings = new DelimitedFileSettings { ColumnHeaders = true, Delimiter = "TAB", Qualifier = "" },
                FileName = Write("Id\tCity\r\n1\tOslo\r\n2\tRome\r\n3\toslo\r\n")
            };

            Assert.Equal(2, import.LoadRows("OSLO", "city").Rows.Count);
            Assert.Equal("2", import.LoadRows("Rome", "col1").Rows[0]["Id"]);
            Assert.Single(import.Load(1).Rows);
        }

        [Fact]
        public void DelimitedFileRenamesRepeatedHeadersAndAddsColumnsForLongerRows()
        {
            var import = new DelimitedFileImport
            {
                FileSettings = new DelimitedFileSettings { ColumnHeaders = true, Delimiter = ",", Qualifier = "" },
                FileName = Write("A,A\r\n1,2,3\r\n")
            };

            DataTable table = import.Load();

            Assert.Equal(new[] { "A", "A2", "Column2" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName, table.Columns[2].ColumnName });
            Assert.Equal("3", table.Rows[0][2]);
        }

        [Fact]
        public void DelimitedFileRefusesAnEmptyFileAndOtherSettings()
        {
            var import = new DelimitedFileImport { FileName = Write("") };

            Exception e = Assert.Throws<Exception>(() => import.Load());
            Assert.StartsWith("Error loading text file", e.Message);
            Assert.Throws<Exception>(() => import.FileSettings = new FixedLengthFileSettings());
        }

        static FixedLengthFileSettings Widths(bool headers, params int[] widths)
        {
            var settings = new FixedLengthFileSettings { ColumnHeaders = headers };
            for (int i = 0; i < widths.Length; i++)
            {
                settings.Fields.Add(new FixedLengthField { FieldName = "F" + i, FieldLength = widths[i] });
            }
            return settings;
        }

        [Fact]
        public void FixedLengthFileCutsEachLineIntoTheFieldWidths()
        {
            var import = new FixedLengthImport { FileSettings = Widths(false, 3, 5), FileName = Write("ABCDEFGH\r\nXY\r\n") };

            DataTable table = import.Load();

            Assert.Equal(new[] { "F0", "F1" }, import.ColumnNames);
            Assert.Equal("ABC", table.Rows[0]["F0"]);
            Assert.Equal("DEFGH", table.Rows[0]["F1"]);
            Assert.Equal("XY", table.Rows[1]["F0"]);
            Assert.Equal("", table.Rows[1]["F1"]);
        }

        [Fact]
        public void FixedLengthFileTakesHeadersFromTheFirstLineAndSearchesAColumn()
        {
            var import = new FixedLengthImport { FileSettings = Widths(true, 4, 4), FileName = Write("Id  Code\r\n1   AA  \r\n2   bb  \r\n3   aa  \r\n") };

            DataTable table = import.LoadRows("aa", "Code");

            Assert.Equal("Code", table.Columns[1].ColumnName);
            Assert.Equal(new object[] { "1", "3" }, new[] { table.Rows[0]["Id"], table.Rows[1]["Id"] });
        }

        [Fact]
        public void FixedLengthLineByLineReportsEachRowUntilAHandlerStops()
        {
            var import = new FixedLengthImport { FileSettings = Widths(false, 2), FileName = Write("aa\r\nbb\r\ncc\r\n") };
            var seen = new System.Collections.Generic.List<string>();
            import.RowRead += (s, e) => { seen.Add(e.RowIndex + ":" + e.Row[0]); e.ContinueReading = e.RowIndex < 2; };

            import.LoadByLine();

            Assert.Equal(new[] { "1:aa", "2:bb" }, seen);
            Assert.Throws<Exception>(() => import.FileSettings = new DelimitedFileSettings());
        }
    }
}
