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
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PELVAVIO.Import.FlatFile.Models;
using PELVAVIO.Import.FlatFile.Services;
using PELVAVIO.Import.FlatFile.ViewModels;
using Unity;

namespace PELVAVIO.Import.FlatFile
{
    /// <summary>
    /// The "PELVAVIO Flat File Import" data source. The schema file is a DataSet XML with a "File" table
    /// (the columns of FileInfo) and a "Field" table (the columns of FieldInfo). Each file of the drop
    /// folder named in the schema is read line by line: a line belongs to the records of a file entry
    /// when it starts with that entry's RecID, and each field of that FileName and RecID is cut from the
    /// line at TextPosition (counted from 1) for Length characters into the table TableName.
    /// A saved source's loaded data is kept in ITNTFileLoadDetails until its files change.
    /// </summary>
    public class PELVAVIOFlatFileProvider : IDataSource, IFileImportDataSource
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private ProviderSource _Provider;
        private ProviderSettings _Settings = new ProviderSettings();
        private string _File = "";
        private DataSet _DataSet;
        private const string sep = "⇒";

        public PELVAVIOFlatFileProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
        }

        public ProviderSource Provider
        {
            get { return _Provider; }
            set
            {
                _Provider = value;
                _DataSet = null;
                if (value == null) return;
                ProviderSource source = value;
                if ((value.XML == null || value.XML.Length == 0) && value.DatabaseID.HasValue)
                    source = _Container.Resolve<IProviderSourceProvider>().Get(value.DatabaseID.Value);
                using (StringReader reader = new StringReader(new string(source.XML)))
                {
                    _Settings = (ProviderSettings)new XmlSerializer(typeof(ProviderSettings)).Deserialize(reader);
                }
            }
        }

        /// <summary>The files and fields the schema file describes.</summary>
        public static void ReadSchema(string schemaFile, out List<FileInfo> files, out List<FieldInfo> fields)
        {
            DataSet schema = new DataSet();
            schema.ReadXml(schemaFile);
            if (!schema.Tables.Contains("File") || !schema.Tables.Contains("Field"))
                throw new Exception("The schema file " + schemaFile + " must hold File and Field entries.");
            files = schema.Tables["File"].Rows.Cast<DataRow>().Select(r => new FileInfo(
                ToInt(r, "ImportFileID"), Text(r, "DataType"), Text(r, "FileName"), Text(r, "RecID"), ToInt(r, "ImportSchemaID"))).ToList();
            fields = schema.Tables["Field"].Rows.Cast<DataRow>().Select(r => new FieldInfo(
                Text(r, "FieldName"), ToInt(r, "ColumnId"), ToInt(r, "TextPosition"), ToInt(r, "Length"),
                ToInt(r, "TableIndex"), Text(r, "TableName"), Text(r, "FileName"), Text(r, "RecID"))).ToList();
        }

        private static string Text(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? Convert.ToString(row[column]) : "";
        }

        private static int ToInt(DataRow row, string column)
        {
            int value;
            return int.TryParse(Text(row, column), out value) ? value : 0;
        }

        /// <summary>
        /// Every table of the schema filled from the drop folder (or the one file set through SetFile).
        /// </summary>
        public DataSet GetDataSet()
        {
            ITNTFileLoadDetails cache = _Container.Resolve<ITNTFileLoadDetails>();
            int id = _Provider != null && _Provider.DatabaseID.HasValue && string.IsNullOrEmpty(_File) ? _Provider.DatabaseID.Value : -1;
            List<string> paths = InputFiles();
            DateTime changed = paths.Count == 0 ? DateTime.MinValue : paths.Max(p => File.GetLastWriteTime(p));
            if (id >= 0 && cache.FileDataExist(id) && cache.LastLoadTime(id) >= changed)
                return cache.Get(id).DataSet;

            List<FileInfo> files;
            List<FieldInfo> fields;
            ReadSchema(_Settings.SchemaFile, out files, out fields);
            DataSet data = new DataSet();
            foreach (FieldInfo field in fields.OrderBy(k => k.TableIndex).ThenBy(k => k.ColumnId))
            {
                DataTable table = data.Tables.Contains(field.TableName) ? data.Tables[field.TableName] : data.Tables.Add(field.TableName);
                if (!table.Columns.Contains(field.FieldName)) table.Columns.Add(field.FieldName);
            }
            Encoding encoding = _Settings.InputFileType == Constants.ANSI ? Encoding.GetEncoding(1252) : Encoding.UTF8;
            foreach (string path in paths)
            {
                string name = Path.GetFileName(path);
                // A file set through SetFile may carry any name, so every file entry of the schema applies to it.
                List<FileInfo> entries = string.IsNullOrEmpty(_File) ? files.Where(k => string.Equals(Path.GetFileName(k.FileName), name, StringComparison.OrdinalIgnoreCase)).ToList() : files;
                foreach (string line in File.ReadAllLines(path, encoding))
                {
                    FileInfo entry = entries.Where(k => line.StartsWith(k.RecID ?? "")).OrderByDescending(k => (k.RecID ?? "").Length).FirstOrDefault();
                    if (entry == null) continue;
                    foreach (IGrouping<string, FieldInfo> tableFields in fields.Where(k => k.FileName == entry.FileName && k.RecID == entry.RecID).GroupBy(k => k.TableName))
                    {
                        DataRow row = data.Tables[tableFields.Key].NewRow();
                        foreach (FieldInfo field in tableFields)
                        {
                            int start = Math.Max(field.TextPosition - 1, 0);
                            if (start < line.Length)
                                row[field.FieldName] = line.Substring(start, Math.Min(field.Length, line.Length - start)).Trim();
                        }
                        data.Tables[tableFields.Key].Rows.Add(row);
                    }
                }
            }
            FlatFilePopupViewModel.ToLog("Loaded " + paths.Count + " file(s) with schema " + _Settings.SchemaFile);
            cache.Set(new PELVAVIOFileDataSource() { DatabaseID = id, DataSet = data, LastLoadTime = DateTime.Now, CompletedFirstRead = true });
            return data;
        }

        private List<string> InputFiles()
        {
            if (!string.IsNullOrEmpty(_File)) return File.Exists(_File) ? new List<string>() { _File } : new List<string>();
            if (string.IsNullOrEmpty(_Settings.DropFolder) || !Directory.Exists(_Settings.DropFolder)) return new List<string>();
            return Directory.GetFiles(_Settings.DropFolder).OrderBy(k => k).ToList();
        }

        private DataSet Data
        {
            get { return _DataSet ?? (_DataSet = GetDataSet()); }
        }

        public bool InsertAllowed { get { return false; } }
        public bool UpdateAllowed { get { return false; } }
        public bool ReadAllowed { get { return true; } }
        public bool ParameterizedLookupAllowed { get { return false; } }
        public bool ParameterizedWritebackAllowed { get { return false; } }

        public List<string> TableNames
        {
            get { return Data.Tables.Cast<DataTable>().Select(k => k.TableName).ToList(); }
        }

        public List<string> ColumnNames(string TableName)
        {
            return Data.Tables[TableName].Columns.Cast<DataColumn>().Select(k => k.ColumnName).ToList();
        }

        public List<string> KeyNames(string TableName)
        {
            return new List<string>();
        }

        /// <summary>
        /// The rows of the primary table whose columns hold one of the values asked for, up to MaxRows,
        /// with columns named Table⇒Column.
        /// </summary>
        public DataTable GetRecords(SelectionCriteria search)
        {
            string name = string.IsNullOrEmpty(search.PrimaryTable) ? TableNames.First() : search.PrimaryTable;
            DataTable table = Data.Tables[name].Copy();
            foreach (SelectionValue value in search.Values.Where(k => k.Values.Count > 0 && table.Columns.Contains(k.ColumName)))
            {
                foreach (DataRow row in table.Rows.Cast<DataRow>().ToList())
                {
                    if (!value.Values.Contains(Convert.ToString(row[value.ColumName]))) table.Rows.Remove(row);
                }
            }
            if (search.MaxRows.HasValue)
            {
                while (table.Rows.Count > search.MaxRows.Value) table.Rows.RemoveAt(table.Rows.Count - 1);
            }
            foreach (DataColumn column in table.Columns) column.ColumnName = name + sep + column.ColumnName;
            return table;
        }

        public DataTable GetRecords(string command)
        {
            throw new NotSupportedException();
        }

        public void RunCommand(string commnad)
        {
            throw new NotSupportedException();
        }

        public void Insert(Dictionary<string, object> insertItems)
        {
            throw new NotSupportedException();
        }

        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {
            throw new NotSupportedException();
        }

        public string FileFilter
        {
            get { return "All files (*.*)|*.*"; }
        }

        public string DefaultFile
        {
            get { return ""; }
        }

        /// <summary>Reads this one file in place of the drop folder.</summary>
        public void SetFile(string file)
        {
            if (string.IsNullOrWhiteSpace(file)) return;
            _File = file;
            _DataSet = null;
        }
    }
}
