// What the engine and the mapping editor call to read a "simple"
// (basic) data source: a delimited or Excel file described by a mapping's SimpleImportFile. The
// provider it hands out is SimpleFileDataSource, which reads the file through the DataHelper
// importers; the bootstrapper registers it with the data source providers so that the engine's
// LoadData finds it.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.DataHelper.ImportSource;
using PriraVik.Integration.Business;
using DataHelperExcelVersion = PriraVik.DataHelper.ImportSource.ExcelVersion;
using ImportFileType = PriraVik.Integration.Business.ImportFileType;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public static class GenerateBasicProviders
    {
        /// <summary>The data source that reads Excel files for a basic mapping (OpenXML, through DataHelper).</summary>
        public static Type Excel_Provider_Type { get { return typeof(SimpleFileDataSource); } }

        /// <summary>The data source as the data source providers list it.</summary>
        public static BusinessObjects.DataSource DataSource
        {
            get { return new BusinessObjects.DataSource() { Name = "Link Simple File", ProviderType = typeof(SimpleFileDataSource) }; }
        }

        /// <summary>
        /// A provider source for the file, named sourceName: the one table a simple source offers
        /// (a delimited file) or, for Excel, the source name the mapping gave it.
        /// </summary>
        public static ProviderSource GetBasicProvider(SimpleImportFile file, string sourceName)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(SimpleImportFile)).Serialize(writer, file ?? new SimpleImportFile());
                return new ProviderSource()
                {
                    Name = sourceName,
                    ProviderName = "Link Simple File",
                    ProviderType = typeof(SimpleFileDataSource).FullName,
                    XML = writer.ToString().ToCharArray()
                };
            }
        }
    }

    /// <summary>
    /// Reads the file a SimpleImportFile names (or the one set through SetFile). Read only.
    /// </summary>
    public class SimpleFileDataSource : IDataSource, IFileImportDataSource
    {
        private ProviderSource _Provider;
        private SimpleImportFile _Settings = new SimpleImportFile();
        private string _File = "";

        public ProviderSource Provider
        {
            get { return _Provider; }
            set
            {
                _Provider = value;
                using (StringReader reader = new StringReader(new string(value.XML)))
                {
                    _Settings = (SimpleImportFile)new XmlSerializer(typeof(SimpleImportFile)).Deserialize(reader);
                }
                _File = _Settings.DefaultFileName ?? "";
            }
        }

        public bool InsertAllowed { get { return false; } }
        public bool UpdateAllowed { get { return false; } }
        public bool ReadAllowed { get { return true; } }
        public bool ParameterizedLookupAllowed { get { return false; } }
        public bool ParameterizedWritebackAllowed { get { return false; } }

        private bool Excel { get { return _Settings.FileType == ImportFileType.Excel; } }

        /// <summary>The worksheets of an Excel file, else the one source name.</summary>
        public List<string> TableNames
        {
            get
            {
                if (Excel) { return ExcelHelper.GetWorkSheetNames(_File, (DataHelperExcelVersion)(int)_Settings.ExcelVersion).ToList(); }
                return new List<string>() { _Provider == null ? "" : _Provider.Name };
            }
        }

        public List<string> ColumnNames(string TableName)
        {
            return Load(TableName, 1).Columns.Cast<DataColumn>().Select(k => k.ColumnName).ToList();
        }

        public List<string> KeyNames(string TableName)
        {
            return new List<string>();
        }

        /// <summary>
        /// The rows of the primary table (the worksheet of an Excel file) whose columns hold one of
        /// the values asked for, up to MaxRows; columns are named Table⇒Column, the table read
        /// ("SimpleSource" in the engine and the editor's text files, the worksheet the editor's
        /// Excel sample replaces with "SimpleSource"), as the mapping editor names them.
        /// </summary>
        public DataTable GetRecords(SelectionCriteria search)
        {
            DataTable table = Load(search.PrimaryTable, null);
            foreach (SelectionValue value in search.Values.Where(k => k.Values.Count > 0 && table.Columns.Contains(k.ColumName)))
            {
                foreach (DataRow row in table.Rows.Cast<DataRow>().ToList())
                {
                    if (!value.Values.Contains(Convert.ToString(row[value.ColumName]))) { table.Rows.Remove(row); }
                }
            }
            if (search.MaxRows.HasValue)
            {
                while (table.Rows.Count > search.MaxRows.Value) { table.Rows.RemoveAt(table.Rows.Count - 1); }
            }
            string source = string.IsNullOrEmpty(search.PrimaryTable) && _Provider != null ? _Provider.Name : search.PrimaryTable;
            foreach (DataColumn column in table.Columns) { column.ColumnName = source + "⇒" + column.ColumnName; }
            return table;
        }

        public DataTable GetRecords(string command)
        {
            throw new NotSupportedException("A simple file source does not run commands.");
        }

        public void RunCommand(string commnad)
        {
            throw new NotSupportedException("A simple file source does not run commands.");
        }

        public void Insert(Dictionary<string, object> insertItems)
        {
            throw new NotSupportedException("A simple file source is read only.");
        }

        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {
            throw new NotSupportedException("A simple file source is read only.");
        }

        public string FileFilter
        {
            get
            {
                return Excel ? "Excel Files (*.xlsx;*.xls)|*.xlsx;*.xls|All Files (*.*)|*.*"
                             : "Text Files (*.csv;*.txt)|*.csv;*.txt|All Files (*.*)|*.*";
            }
        }

        public string DefaultFile { get { return _Settings.DefaultFileName; } }

        public void SetFile(string file)
        {
            _File = file;
        }

        private DataTable Load(string table, int? maxRows)
        {
            if (!File.Exists(_File)) { throw new FileNotFoundException("The file to read was not found: " + _File, _File); }
            if (Excel)
            {
                string sheet = string.IsNullOrEmpty(table) || (_Provider != null && table == _Provider.Name) ? _Settings.WorkSheetName : table;
                ExcelFileSettings excel = new ExcelFileSettings()
                {
                    WorkSheetName = sheet,
                    Version = (DataHelperExcelVersion)(int)_Settings.ExcelVersion,
                    ColumnHeaders = _Settings.ColumnHeaders
                };
                return new ExcelFileImport() { FileSettings = excel, FileName = _File }.Load(maxRows);
            }
            string delimiter = _Settings.Delimiter ?? ",";
            if (delimiter.ToUpper() == "TAB" || delimiter.ToUpper() == "\\T") { delimiter = "\t"; }
            DelimitedFileSettings settings = new DelimitedFileSettings()
            {
                Delimiter = delimiter,
                Qualifier = _Settings.Qualifier ?? "",
                ColumnHeaders = _Settings.ColumnHeaders
            };
            return new DelimitedFileImport() { FileSettings = settings, FileName = _File }.Load(maxRows);
        }
    }
}
