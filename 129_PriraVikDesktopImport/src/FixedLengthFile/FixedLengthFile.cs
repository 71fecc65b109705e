using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using Microsoft.Practices.Prism.Events;
using Unity;
using ExtensionMethods;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.ImportExportProviders;
using PriraVik.Desktop.Import.FixedLengthFile.Models;

namespace PriraVik.Desktop.Import.FixedLengthFile
{
    public class FixedLengthFile : IDataSource, IFileImportDataSource
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private List<FixedLengthFileSettings> _TextFiles;
        private PriraVik.BusinessObjects.ProviderSource _Provider;

        #region Initialization

        public FixedLengthFile(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _TextFiles = new List<FixedLengthFileSettings>();
        }

        #endregion Initialization

        #region globaloperations

        public bool FileNameNeeded { get { return true; } }

        public string FileFilter
        {
            get { return "txt files (*.txt)|*.txt|All files (*.*)|*.*"; }
        }

        public string DefaultFile
        {
            get
            {
                if (_TextFiles != null && _TextFiles.Count > 0)
                    return _TextFiles[0].FileName;
                else
                    return "";
            }
        }
        #endregion globaloperations

        #region tolog
        
        public static void ToLog(string message)
        {
            string log = "Import Provider Fixed Length File: " + message;
            PriraVik.Client.Infrastructure.ImportExportProviders.LogSQL.LogCommand(log);
        }

        #endregion tolog

        /// <summary>
        /// Sets the name of the file on the provider settings for functions to run against
        /// </summary>
        /// <param name="f">File Name to set the provider to.</param>
        public void SetFile(string f)
        {
            // Blank names are ignored. Only the first configured file's name is replaced.
            if (f == null || f.Trim() == "") return;
            if (_TextFiles != null && _TextFiles.Count > 0)
                _TextFiles[0].FileName = f;
            if (!File.Exists(f))
            {
                //Create the file
                string line = "";
                // The header line pads or cuts each field name to its width, so the header lines
                // up with data lines. This needs at least one configured file, or the indexer
                // throws.
                foreach(FixedLengthField l in _TextFiles[0].Fields)
                {
                    string fieldName = l.FieldName;
                    if (fieldName.Length > l.FieldLength) fieldName = fieldName.Substring(0, l.FieldLength);
                    while (fieldName.Length < l.FieldLength)
                    {
                        fieldName += " ";
                    }
                    line += fieldName;
                }
                //Create the file
                using (StreamWriter sw = new StreamWriter(f, true, Encoding.UTF8))
                {
                    sw.WriteLine(line);
                    sw.Flush();
                }
            }
        }

        #region IDatasource

        public bool InsertAllowed { get { return true; } }

        public bool ReadAllowed { get { return true; } }

        public bool UpdateAllowed { get { return false; } }

        /// <summary>
        /// This method is used to execute the joins between the various different text files.  All interaction with the 
        /// request path is passed through the System.Data.DataSet object.  This is to allow similar actions to exist between
        /// the different possible data sources.
        /// </summary>
        /// <param name="items">The DataSet object populated with the referenced DataTables as required for executing the joins.</param>
        /// <param name="TableName">The current table name being added to the DataSet object. </param>
        /// <param name="search">The search criteria object containing all the details for how to setup the joins.</param>
        private void GetJoins(ref System.Data.DataSet items, string TableName, SelectionCriteria search)
        {
            if (items == null) items = new DataSet();

            //Check if the DataSet already has the data from the request
            bool AddData = true;
            // A table already in the DataSet is not read again, and the recursion below stops on
            // tables that were visited.
            foreach (System.Data.DataTable dt in items.Tables) if (dt.TableName == TableName) AddData = false;
            if (AddData)
            { //Data doesnt alreay exist in the table so the request needs to be ran
                // Only the filters aimed at this table are passed on. The join's key filter is
                // placed first when its primary table is already loaded.
                List<SelectionValue> Values = search.Values.Where(k => k.DataSourceName == TableName).ToList();
                System.Data.DataTable LookupData;
                // At most one join may name this table as secondary. Zero joins just means an
                // unfiltered or self-filtered read.
                if (search.Joins.Count(k => k.Secondary.DataSourceName == TableName) == 1)
                {
                    var Join = search.Joins.Single(k => k.Secondary.DataSourceName == TableName);
                    if (items.Tables.Contains(Join.Primary.DataSourceName))
                    {
                        SelectionValue sel = new SelectionValue();
                        sel.ColumName = Join.Secondary.ColumName;
                        // The secondary table is narrowed to rows whose join column holds a value
                        // already present in the primary table, so it never loads unrelated rows.
                        sel.Values = GetDistinctValues(items.Tables[Join.Primary.DataSourceName], Join.Primary.ColumName);
                        sel.DataSourceName = Join.Secondary.DataSourceName;
                        Values.Insert(0, sel);
                    }
                }
                else if (search.Joins.Count(k => k.Secondary.DataSourceName == TableName) > 1)
                    throw new Exception("Provider does not support a table having more than one primary join.");

                LookupData = GetData(TableName, Values, search.MaxRows);
                LookupData.TableName = TableName;
                items.Tables.Add(LookupData);
            }

            //Check for secondary joins from the current table to join more tables.
            foreach (SelectionJoin join in search.Joins.Where(k => k.Secondary.DataSourceName == TableName))
            {
                // Recursion walks to each table that joins to this one. Every loaded table still
                // has to be present in 'items' before GetRecords runs its join loop.
                GetJoins(ref items, join.Primary.DataSourceName, search);
            }
        }

        public List<string> GetDistinctValues(System.Data.DataTable dt, string columnName)
        {
            List<string> retValue = new List<string>();
            if (dt.Columns.Contains(columnName))
            {
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    // An empty cell in a DataTable holds DBNull, not null, so it is kept as an
                    // empty string value.
                    if (row[columnName] != null)
                    {
                        string value = row[columnName].ToString().Trim();
                        // Keeps first-seen order with duplicates removed. The linear Contains
                        // makes this quadratic for large tables.
                        if (!retValue.Contains(value)) retValue.Add(value);
                    }
                }
            }
            return retValue;
        }

        private string[] GetData(string strIn, List<FixedLengthField> fields)
        {
            List<string> retVal = new List<string>();
            int start = 0;
            foreach (FixedLengthField l in fields)
            {
                string value = "";
                try
                {
                    // A short last line is read to its end and no exception is raised. When
                    // 'start' is already past the line length, Substring throws, the catch
                    // swallows it, and the field stays an empty string.
                    if (start + l.FieldLength > strIn.Length)
                    {
                        value = strIn.Substring(start);
                    }
                    else
                    {
                        value = strIn.Substring(start, l.FieldLength);
                    }

                }
                catch(Exception)
                {
                }
                // 'start' advances by the full configured width whether or not the line was long
                // enough, so fields keep their positions. Widths 3, 5 and 4 give offsets 0, 3 and
                // 8.
                start += l.FieldLength;
                // Stray CR and LF characters are removed from each field, plus surrounding
                // whitespace, so padding never reaches comparisons or output.
                string trimmed = value.Trim().Replace("\n", "").Replace("\r", "");
                retVal.Add(trimmed);
            }
            return retVal.ToArray();
        }

        /// <summary>
        /// Gets the records for the specified text file. If the same file is instantiated for more than one table mapping, 
        /// the text files will be different.  Text file names are only unique for the first table mapping.  This will parse
        /// the file based on the passed in settings for the table so it is possible to rectify this limitation.
        /// </summary>
        /// <param name="TableName">The table name to get the records for.</param>
        /// <param name="values">A list of selection values to filter the rows on.</param>
        /// <returns>A System.Data.DataTable containing the row data.</returns>
        private DataTable GetData(string TableName, List<SelectionValue> values, int? MaxRows = null)
        {
            if (_TextFiles.Count(k => k.SourceName == TableName) < 1) throw new Exception("Unable to find the specified table in the settings.");
            if (values == null) values = new List<SelectionValue>();
            FixedLengthFileSettings table = _TextFiles.Single(k => k.SourceName == TableName);
            string fileName = table.FileName;
            Dictionary<int, List<string>> columnFilters = new Dictionary<int, List<string>>();
            DataTable dt = new DataTable();


            if (!File.Exists(fileName))
            {
                //Add the column names
                foreach (FixedLengthField l in table.Fields)
                {
                    if (!dt.Columns.Contains(l.FieldName)) dt.Columns.Add(l.FieldName);
                }
                return dt;
            }
            Stream text = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            try
            {
                // ANSI files are first converted to a UTF-8 stream so the reader below can always
                // decode as UTF-8.
                if (table.EncodingType == "ANSI")
                {
                    text = text.ConvertANSIStreamToUTF8();
                    ToLog(String.Format("File {0} converted from ANSI to UTF-8", fileName));
                }
                using (StreamReader sr = new StreamReader(text, Encoding.UTF8))
                {
                    // An empty existing file is an error here. A missing file instead returns an
                    // empty table with the configured columns.
                    if (sr.EndOfStream)
                    {
                        Exception ex = new Exception("Error loading text file: file returned an End Of Stream before any reading could occur.");
                        throw ex;
                    }

                    int maxColumns = 0;

                    //Create a list collection to bypass the limitation that a datatable must have unique column name
                    List<string> columnNames = new List<string>();
                    //Add the column names
                    foreach (FixedLengthField l in table.Fields) columnNames.Add(l.FieldName);

                    //Check for WHERE clauses in the search.  if values are present 
                    //then the recordset needs to be filtered on the index of the supplied
                    //column.
                    if (values.Count > 0)
                    {
                        foreach (SelectionValue sel in values.Where(k => k.DataSourceName == TableName))
                        {
                            // Filters match configured field names first. Otherwise "colN" or a
                            // bare number names a zero-based field index, so "col2" and "2" both
                            // filter the third field.
                            int index = columnNames.IndexOf(sel.ColumName);
                            if (index < 0)
                            {
                                // -2 stays when the name neither matches a field nor parses, and
                                // the filter is then dropped without error.
                                int index2 = -2;
                                if (sel.ColumName.ToLower().StartsWith("col"))
                                {
                                    string substr = sel.ColumName.Substring(3);
                                    if (int.TryParse(substr, out index2))
                                    {
                                        // Two selection values resolving to the same index make
                                        // Dictionary.Add throw, and the catch below reports it as
                                        // a file loading error.
                                        if (index2 > -1) columnFilters.Add(index2, sel.Values);
                                    }

                                }
                                else if (int.TryParse(sel.ColumName, out index2))
                                {
                                    if (index2 > -1) columnFilters.Add(index2, sel.Values);
                                }
                            }
                            else
                            {
                                columnFilters.Add(index, sel.Values);
                            }
                        }

                    }

                    List<string[]> rows = new List<string[]>();

                    //Get which settings are applicable to the requested table.
                    FixedLengthFileSettings settings = _TextFiles.Single(k => k.SourceName == TableName);

                    int currentRow = 0;
                    bool loop = true;
                    string header = HeaderLine(settings.Fields);
                    bool firstLine = true;
                    // Non-short-circuit '&' evaluates both sides, with no side effect here. 'loop'
                    // becomes false once MaxRows lines have been parsed, so reading stops early.
                    while (!sr.EndOfStream & loop)
                    {
                        string line = sr.ReadLine();
                        // The field-name line that SetFile writes at the top of a new file is not data.
                        bool isHeader = firstLine && line == header;
                        firstLine = false;
                        if (line != null && line.Trim() != "" && !isHeader)
                        {
                            string[] data = GetData(line, settings.Fields);
                            if (data != null)
                            {
                                if (columnFilters.Count > 0)
                                {
                                    bool include = true;
                                    foreach (KeyValuePair<int, List<string>> filter in columnFilters)
                                    {
                                        if (include)
                                        {
                                            // A row whose field array is shorter than the filter
                                            // index is always excluded.
                                            if (data.Length > filter.Key)
                                            {
                                                // Matching ignores case and surrounding whitespace
                                                // on both sides. A value list with no entries
                                                // excludes every row.
                                                string dataValue = data[filter.Key].ToUpper().Trim();
                                                bool isMatch = false;
                                                foreach (string s in filter.Value)
                                                {
                                                    string v = s.ToUpper().Trim();
                                                    if (v == dataValue) isMatch = true;
                                                }
                                                if (!isMatch) include = false;
                                            }
                                            else
                                            {
                                                include = false;
                                            }
                                        }
                                    }
                                    if (include) rows.Add(data.ToArray());
                                }
                                else
                                {
                                    rows.Add(data.ToArray());
                                }
                                // The counter runs for every parsed non-blank line, filtered out
                                // or not, so MaxRows caps lines read, not rows returned. With
                                // MaxRows 10 and a filter matching 2 of the first 10 lines, only 2
                                // rows come back.
                                currentRow++;
                                if (MaxRows.HasValue && currentRow >= MaxRows.Value) loop = false;
                            }
                        }


                    }

                    sr.Close();
                    sr.Dispose();

                    //Correct the column names
                    List<DuplicateColumns> currentColumns = new List<DuplicateColumns>();
                    // Repeated field names get a numeric suffix so DataTable column names stay
                    // unique: "Amt", "Amt", "Amt" become "Amt", "Amt2", "Amt3". Column positions
                    // therefore still line up with the parsed fields.
                    foreach (string s in columnNames)
                    {
                        if (currentColumns.Count(k => k.ColumnName == s) > 0)
                        {
                            string newName = "col";
                            foreach (DuplicateColumns col in currentColumns)
                            {
                                if (col.ColumnName == s)
                                {
                                    col.Count = col.Count + 1;
                                    newName = col.ColumnName + col.Count.ToString();
                                }
                            }
                            dt.Columns.Add(newName);
                        }
                        else
                        {
                            dt.Columns.Add(s);
                            currentColumns.Add(new DuplicateColumns(s));
                        }

                    }

                    //Make up for poor column headers
                    int colIndex = dt.Columns.Count;
                    if (colIndex == 0) colIndex = 1;
                    // 'maxColumns' is never raised above 0, so this loop adds no columns.
                    while (dt.Columns.Count < maxColumns)
                    {
                        dt.Columns.Add("Column" + colIndex.ToString());
                        colIndex++;
                    }

                    //Add the rows to the table.
                    foreach (string[] row in rows)
                    {
                        // Rows are added before ShouldAddRow sees them, because it takes a
                        // DataRow. Rejected rows are then removed again.
                        var newRow = dt.Rows.Add(row);
                        if (!settings.ShouldAddRow(newRow)) dt.Rows.Remove(newRow);
                    }
                }

            }
            catch (Exception er)
            {
                // Every failure while reading, filtering or building the table is rewrapped with a
                // "Error loading text file" prefix, and the inner exception is not kept.
                Exception ex = new Exception("Error loading text file: " + er.Message.ToString());
                throw ex;
            }

            // Reached only on success. This closes the source stream again after the StreamReader
            // has already disposed it, or closes the converted stream.
            if (text != null)
            {
                text.Close();
                text.Dispose();
                text = null;
            }
            return dt;


        }

        /// <summary>
        /// This function is used to get all the records based on a specified criteria.  The search criteria contains
        /// a list of tables to return, a list of column values to join on, and a list of column values to filter
        /// the result set on. The column values to filter on should exist in the result set but may not need to 
        /// be returned in the results set. This allows for returning just the results that are requested.  The system
        /// will handle the detail behind making sure it does not retrieve too much data so the client will 
        /// not have to.  The resulting DataTable will come back in the format TableName⇒ColumnName where the
        /// column name will show up once for each table that is joined to the current table.
        /// </summary>
        /// <param name="search">The criteria to search on.</param>
        /// <returns>DataTable</returns>
        public DataTable GetRecords(SelectionCriteria search)
        {
            DataSet dt = new DataSet();
            DataTable NewDataTable = new DataTable();
            // Only the first configured file is checked. When it is missing, only the column
            // headers of the primary table are returned, in the "Table⇒Column" form.
            if (!File.Exists(DefaultFile))
            {
                List<string> columnNames = ColumnNames(search.PrimaryTable);
                foreach (string colName in columnNames)
                {
                    NewDataTable.Columns.Add(search.PrimaryTable + "⇒" + colName);
                }

                return NewDataTable;
            }
            if (search.Joins.Count > 1)
            {
                throw new Exception("More than one text file join is not supported at this time.  If this is needed please contact your integration advisor to request the feature.");
            }

            if (search.RequestedTables.Count > 2)
            {
                throw new Exception("At this time only 2 text files are supported. If this is needed please contact your integration advisor to request the feature.");
            }

            if (TableNames.Count == 0) throw new Exception("No table mappings exist in the file settings.  Please load settings or select a new data source.");
            if (search == null) throw new Exception("Database search criteria can not be empty or null");
            if ((search.PrimaryTable == null || search.PrimaryTable.Trim() == "") && search.RequestedTables.Count > 1) throw new Exception("Primary table can not be null or empty when more than one table is selected.");

            String run = search.PrimaryTable;
            // With one table requested, the primary table may be left blank and the first
            // requested table is used.
            if (run == null || run.Trim() == "") run = search.RequestedTables[0].Name;

            //Get the joins from the primary table
            GetJoins(ref dt, run, search);

            //Add the expected columns to the DataTable
            DataTable final = new DataTable();
            // Columns of the primary table come first, then those of the other tables, with spaces
            // removed from both the table and column names. This matches the order in which row
            // values are concatenated below.
            foreach (DataColumn c in dt.Tables[run].Columns)
            {
                string cleanTable = CleanTableName(run);
                string NewColumn = cleanTable + "⇒" + c.ColumnName.Replace(" ", "").Trim();
                final.Columns.Add(new DataColumn() { DataType = c.DataType, ColumnName = NewColumn });
            }
            foreach (DataTable dtt in dt.Tables)
            {
                if (dtt.TableName != run)
                {
                    string cleanTable = CleanTableName(dtt.TableName);
                    foreach (DataColumn c in dtt.Columns)
                    {
                        string NewColumn = cleanTable + "⇒" + c.ColumnName.Replace(" ", "").Trim();
                        final.Columns.Add(new DataColumn() { DataType = c.DataType, ColumnName = NewColumn });
                    }
                }
            }


            foreach (DataRow r in dt.Tables[run].Rows)
            {
                List<object> RowData = new List<object>();
                RowData.AddRange(r.ItemArray);
                List<object[]> RetValue = new List<object[]>();
                if (search.Joins.Count > 0)
                {
                    SelectionJoin Join = search.Joins[0];
                    string Secondary = "";
                    string Primary = "";
                    // The primary table's row is matched using the join's Secondary column name,
                    // and the joined table using its Primary column name. The join walks in the
                    // opposite direction from GetJoins.
                    if (r[Join.Secondary.ColumName] != null) Secondary = r[Join.Secondary.ColumName].ToString().Trim();
                    foreach (DataRow r2 in dt.Tables[Join.Primary.DataSourceName].Rows)
                    {
                        Primary = "";
                        if (r2[Join.Primary.ColumName] != null) Primary = r2[Join.Primary.ColumName].ToString().Trim();
                        // Blank keys never join. Each matching joined row gives one output row, so
                        // one primary row with 3 matches yields 3 rows.
                        if (Primary == Secondary && Primary != "")
                        {
                            RetValue.Add(r2.ItemArray);
                        }
                    }
                }
                // Primary rows with no match are still kept, as in a left join, and the joined
                // columns are left empty.
                if (RetValue.Count == 0)
                {
                    final.Rows.Add(RowData.ToArray());
                }
                else
                {
                    foreach (object[] obj in RetValue)
                    {
                        List<object> newObject = new List<object>();
                        newObject.AddRange(RowData.ToArray());
                        newObject.AddRange(obj);
                        final.Rows.Add(newObject.ToArray());
                    }
                }
            }

            return final;
        }

        private string CleanTableName(string Table)
        {
            return Table.Replace(" ", "");
        }

        private string HeaderLine(IEnumerable<FixedLengthField> fields)
        {
            string line = "";
            foreach (FixedLengthField l in fields)
            {
                string fieldName = l.FieldName;
                if (fieldName.Length > l.FieldLength) fieldName = fieldName.Substring(0, l.FieldLength);
                line += fieldName.PadRight(l.FieldLength);
            }
            return line;
        }

        /// <summary>
        /// Appends a fixed length line to the text file of each table referenced in the insert items.
        /// </summary>
        /// <param name="insertItems">A Dictionary object containing the TableName⇒ColumnName and Value pairs</param>
        public void Insert(Dictionary<String, object> insertItems)
        {
            if (insertItems == null) return;

            //Get the tables affected by the insert method
            //Get a list of tables in the insert function
            List<string> uniqueTables = new List<string>();
            foreach (KeyValuePair<String, object> kpv in insertItems)
            {
                var splitstring = kpv.Key.Split(new string[] { "⇒" }, StringSplitOptions.RemoveEmptyEntries);
                if (splitstring.Length != 2)
                {
                    throw new Exception(kpv.Key + " is a malformed mapping field.");
                }
                if (!uniqueTables.Contains(splitstring[0])) uniqueTables.Add(splitstring[0]);
            }

            foreach (string tbl in uniqueTables)
            {
                // Table names are compared with spaces removed, which matches the "Table⇒Column"
                // keys that GetRecords produces.
                if (_TextFiles.Count(k => CleanTableName(k.SourceName) == tbl) < 1) throw new Exception(tbl + " does not exist in the datasource. Please verify the mapping is correct.");

                FixedLengthFileSettings table = _TextFiles.Single(k => CleanTableName(k.SourceName) == tbl);
                StringBuilder sb = new StringBuilder();
                foreach (FixedLengthField l in table.Fields)
                {
                    StringBuilder colValue = new StringBuilder();
                    string colName = tbl.Trim() + "⇒" + l.FieldName.Trim().Replace(" ", "");
                    // Keys are compared exactly, including case. A configured field missing from
                    // the dictionary is written as all spaces.
                    if (insertItems.Count(k => k.Key == colName) > 0)
                    {
                        var val = insertItems.FirstOrDefault(k => k.Key == colName);
                        if (val.Value != null)
                            colValue.Append(val.Value.ToString().Trim());
                    }
                    // Values are trimmed, then cut or right-padded to exactly FieldLength. With
                    // width 5, "AB" becomes "AB   " and "ABCDEFG" becomes "ABCDE".
                    if (colValue.Length > l.FieldLength) sb.Append(colValue.ToString().Substring(0, l.FieldLength));
                    else
                    {
                        while (colValue.Length < l.FieldLength) colValue.Append(" ");
                        sb.Append(colValue);
                    }
                }

                // The file is opened to append. A file created by SetFile already holds a header
                // line that uses the same widths.
                using (StreamWriter sw = new StreamWriter(table.FileName, true, Encoding.UTF8))
                {
                        sw.WriteLine(sb);
                }
            }
        }
        #endregion iDatasource

        #region global functions

        public PriraVik.BusinessObjects.ProviderSource Provider
        {
            get { return _Provider; }
            set
            {
                _Provider = value;
                if (value == null) return;
                // Settings XML embedded in the source takes precedence. The container lookup by
                // DatabaseID is used only when no XML is given.
                if (value.XML == null || value.XML.Length == 0)
                {
                    if (value.DatabaseID != null)
                        SetProvider(value.DatabaseID.Value);
                    else
                        throw new Exception("Provider settings were not set and the database ID of the provider source is null.");
                }
                else
                {
                    SetProvider(value);
                }
            }
        }

        public void SetProvider(int databaseID)
        {
            if (_Container == null) throw new Exception("IUnityContainer was not populated.");

            var sp = _Container.Resolve<IProviderSourceProvider>();

            if (sp == null) throw new Exception("Unable to resolve the providers database");

            PriraVik.BusinessObjects.ProviderSource source = sp.Get(databaseID);
            if (source == null) throw new Exception("DataSource provider could not be found in the database");
            SetProvider(source);
        }

        public void SetProvider(PriraVik.BusinessObjects.ProviderSource s)
        {
            // Previous settings are always discarded, even when 's' is null.
            _TextFiles = new List<FixedLengthFileSettings>();
            if (s != null)
            {
                using (StringReader sr = new StringReader(new string(s.XML)))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(FixedFileSources));
                    FixedFileSources settings = (FixedFileSources)serializer.Deserialize(sr);
                    foreach (FixedLengthFileSettings setting in settings.Files) _TextFiles.Add(setting);
                }

            }


        }

        /// <summary>
        /// Returns a value indicating the datasource's support for parameterized command calls to enable users to call GenerateLookup and GenerateWriteback.
        /// </summary>
        public bool ParameterizedLookupAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// Returns a value indicating whether the datasource supports writeback.
        /// </summary>
        public bool ParameterizedWritebackAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// This function returns the sorted field names configured for the specified fixed length file.
        /// </summary>
        /// <param name="TableName">The table source to query for column names</param>
        /// <returns>List<String></returns>
        /// <remarks>
        /// For this particular data provider all RequestedTables will end up being a text file.  Text file names are the key and should be unique.  A table collection should be present that 
        /// can map text file names to logical names for use by the processing engine.
        /// </remarks>
        public List<String> ColumnNames(string TableName)
        {
            //Get a list of tables on the file
            TableName = TableName.ToUpper().Trim();
            List<String> retVal = new List<string>();
            if (_TextFiles == null || _TextFiles.Count == 0) throw new Exception("Text File sources are not loaded.  The collection of saved text files is empty or null.");
            if (_TextFiles.Count(k => k.SourceName.ToUpper() == TableName) < 1) throw new Exception("The specified table could not be found in the collection of allowed tables.");
            var table = _TextFiles.FirstOrDefault(k => k.SourceName.ToUpper() == TableName);
            // A file configured with a header flag is rejected here, because fixed-length fields
            // are positional.
            if (table.ColumnHeaders)
            {
                throw new Exception("Column headers are not supported by fixed length files.");
            }
            foreach (FixedLengthField l in table.Fields)
            {
                retVal.Add(l.FieldName);
            }
            // The names are sorted alphabetically and not in file order, so the list index does
            // not match the field position.
            retVal.Sort();
            return retVal;
        }

        public List<String> KeyNames(string TableName)
        {
            return ColumnNames(TableName);
        }

        /// <summary>
        /// This function gets the list of tables on the file configuration which is equivalent to each file configuration being 
        /// it's own table.
        /// </summary>
        public List<String> TableNames
        {
            get
            {
                List<string> retVal = new List<string>();
                if (_TextFiles == null) return retVal;
                foreach (FixedLengthFileSettings setting in _TextFiles)
                {
                    retVal.Add(setting.SourceName);
                }
                return retVal;
            }
        }

        /// <summary>
        /// This function will update a text file by searching for the key columns and replacing it with the data
        /// that is in the insertItems collection.  This function is NOT supported.  
        /// </summary>
        /// <param name="insertItems">The collection of data to insert.</param>
        /// <param name="KeyColumns">The key columns to search against to update the data.</param>
        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {
            throw new Exception("Update not supported by text file provider.  Insert only is supported.");
        }

        public DataTable GetRecords(string command)
        {
            throw new NotSupportedException("Command based record retrieval is not supported by the fixed length file provider.");
        }

        /// <summary>
        /// Running commands is not supported by this provider.
        /// </summary>
        /// <param name="commnad">The command to run.</param>
        public void RunCommand(string commnad)
        {
            throw new NotSupportedException("Running commands is not supported by the fixed length file provider.");
        }
        #endregion global functions

    }
}
