using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.Import.TextFile.Models;
using Unity;

namespace PriraVik.Desktop.Import.TextFile
{
    /// <summary>
    /// The "Delimited Text File" data source: the ProviderSource XML is a TextFileSource, each of its
    /// files is a table, read through DelimitedFileImport. Read only.
    /// </summary>
    public class DelimitedTextFileConnection : IDataSource, IFileImportDataSource
    {
        private IUnityContainer _Container;
        private ProviderSource _Provider;
        private List<TextFile.Models.TextFile> _Files = new List<TextFile.Models.TextFile>();

        public DelimitedTextFileConnection(IUnityContainer container)
        {
            _Container = container;
        }

        public ProviderSource Provider
        {
            get { return _Provider; }
            set
            {
                _Provider = value;
                if (value == null) return;
                ProviderSource source = value;
                if ((value.XML == null || value.XML.Length == 0) && value.DatabaseID.HasValue)
                    source = _Container.Resolve<IProviderSourceProvider>().Get(value.DatabaseID.Value);
                using (StringReader reader = new StringReader(new string(source.XML)))
                {
                    _Files = ((TextFileSource)new XmlSerializer(typeof(TextFileSource)).Deserialize(reader)).Files;
                }
            }
        }

        public bool InsertAllowed { get { return false; } }
        public bool UpdateAllowed { get { return false; } }
        public bool ReadAllowed { get { return true; } }
        public bool ParameterizedLookupAllowed { get { return false; } }
        public bool ParameterizedWritebackAllowed { get { return false; } }

        public List<string> TableNames
        {
            get { return _Files.Select(k => k.SourceName).ToList(); }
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
        /// The rows of the primary table (the first file when none is named) whose columns hold one of
        /// the values asked for, up to MaxRows; columns are named Table⇒Column as the other file sources name them.
        /// </summary>
        public DataTable GetRecords(SelectionCriteria search)
        {
            string table = string.IsNullOrEmpty(search.PrimaryTable) ? TableNames.FirstOrDefault() : search.PrimaryTable;
            DataTable data = Load(table, null);
            // The filter names a column as it is published below, without spaces.
            foreach (SelectionValue value in search.Values.Where(k => k.Values.Count > 0))
            {
                DataColumn column = data.Columns.Cast<DataColumn>().FirstOrDefault(k => k.ColumnName.Replace(" ", "").Trim() == value.ColumName);
                if (column == null) continue;
                foreach (DataRow row in data.Rows.Cast<DataRow>().ToList())
                {
                    if (!value.Values.Contains(Convert.ToString(row[column]).Trim())) data.Rows.Remove(row);
                }
            }
            if (search.MaxRows.HasValue)
            {
                while (data.Rows.Count > search.MaxRows.Value) data.Rows.RemoveAt(data.Rows.Count - 1);
            }
            foreach (DataColumn column in data.Columns)
                column.ColumnName = table.Replace(" ", "") + "⇒" + column.ColumnName.Replace(" ", "").Trim();
            return data;
        }

        public DataTable GetRecords(string command)
        {
            throw new NotSupportedException("A delimited text file does not run commands.");
        }

        public void RunCommand(string commnad)
        {
            throw new NotSupportedException("A delimited text file does not run commands.");
        }

        public void Insert(Dictionary<string, object> insertItems)
        {
            throw new NotSupportedException("A delimited text file source is read only.");
        }

        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {
            throw new NotSupportedException("A delimited text file source is read only.");
        }

        public string FileFilter
        {
            get { return "Text Files (*.csv;*.txt)|*.csv;*.txt|All Files (*.*)|*.*"; }
        }

        public string DefaultFile
        {
            get { return _Files.Count > 0 ? _Files[0].FileName : ""; }
        }

        public void SetFile(string file)
        {
            if (file != null && file.Trim() != "" && _Files.Count > 0) _Files[0].FileName = file;
        }

        private DataTable Load(string table, int? maxRows)
        {
            TextFile.Models.TextFile settings = _Files.FirstOrDefault(k => k.SourceName == table);
            if (settings == null) throw new Exception("Unable to find the specified table in the settings.");
            if (!File.Exists(settings.FileName)) throw new FileNotFoundException("The file to read was not found: " + settings.FileName, settings.FileName);
            DelimitedFileImport import = new DelimitedFileImport() { FileSettings = settings, FileName = settings.FileName };
            return import.Load(maxRows);
        }
    }
}
