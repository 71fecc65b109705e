/*
 * Exposes a spreadsheet reached through OleDb as a data source that can be read, inserted into and
 * updated by building SQL text. Settings arrive through the Provider property, whose XML is
 * deserialized into an ExcelConnection; this must happen before TableNames or ColumnNames are
 * used, because both throw without it. Sheet names are cached in _Tables and per-sheet column
 * lists in _Columns. The SQL builders use these caches to quote names and to pick a literal format
 * from each column's data type. Criteria-based reads rename result columns to the table⇒column
 * form that Insert and Update expect as keys, and every statement runs through OleDbHelper with
 * the loaded connection string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Import.ExcelOLEDB.Models
{
    /// <summary>
    /// Implements both the general data-source contract and the file-import one; the file-import
    /// members let a caller point the same loaded settings at a different file.
    /// </summary>
    public class ExcelOleDbConnection : IDataSource, IFileImportDataSource
    {
        #region IFileImportDatasource
        public bool FileNameNeeded
        {
            get { return true; }
        }

        public string FileFilter
        {
            // Pairs of description and pattern separated by '|', in the form file dialogs use for
            // filters, with the xlsx entry first.
            get { return "Excel 2007+ (*.xlsx)|*.xlsx|Excel 97-2003(*.xls)|*.xls|All files (*.*)|*.*"; }
        }

        public string DefaultFile
        {
            // Reads through to the loaded settings, so it only has a value once Provider has been
            // set.
            get { return _connection.FileName; }
        }

        public void SetFile(string f)
        {
            // Null, empty or whitespace-only paths are ignored and leave the current file and
            // caches untouched; with no settings loaded the call also does nothing.
            if (f == null || f.Trim() == "") return;
            if (_connection != null)
            {
                _connection.FileName = f;
                // Clearing both caches makes TableNames and ColumnNames query the new file on next
                // use, instead of serving sheet and column lists from the previous one.
                _Tables.Clear();
                _Columns.Clear();
            }
        }
        #endregion

        #region IntegrationDataSource interface


        /// <summary>
        /// Quotes a cached sheet name in square brackets, prefixed by its bracketed schema when one
        /// is set and schema is true; e.g. Sheet1$ with schema S gives [S].[Sheet1$], and with
        /// schema false gives [Sheet1$]. Names not in _Tables come back unchanged and go into the
        /// SQL as raw text.
        /// </summary>
        private string FormatTableName(string table ,bool schema = true)
        {
            if (_Tables != null && _Tables.ContainsKey(table))
            {
                var tbl = _Tables.Single(k => k.Key == table);
                string cap1 = "[", cap2 = "]";
                string sql = "";
                if (tbl.Value.Schema != null && tbl.Value.Schema.Trim() != "" && schema == true) sql += cap1 + tbl.Value.Schema.Trim() + cap2 + ".";
                sql += cap1 + table + cap2;
                return sql;
            }
            else
            {
                return table;
            }
        }

        public bool ParameterizedLookupAllowed
        {
            get { return true; }
        }

        public bool ParameterizedWritebackAllowed
        {
            get { return true; }
        }

        /// <summary>
        /// Wraps the trimmed column name in backticks, e.g. ' Amount ' becomes `Amount`; the table
        /// only decides whether quoting applies, and no table prefix is added to the column.
        /// </summary>
        private string FormatTableColumn(string table,string column)
        {
            if (_Tables != null && _Tables.ContainsKey(table))
            {
                var tbl = _Tables.Single(k => k.Key == table);
                string cap1 = "`", cap2 = "`";
                string sql = "";
                sql += cap1 + column.Trim() + cap2;
                return sql;
            }
            else
            {
                return table;
            }
        }

        /// <summary>
        /// Reads a sheet's column list, caches it under the name exactly as passed, and returns
        /// only the names.
        /// </summary>
        public List<string> ColumnNames(string TableName)
        {
            if (_connection == null) throw new Exception("The database settings were not loaded.  Please verify the connection is configured correctly.");
            _LastAccessTime = DateTime.Now;
            List<DatabaseColumn> columns = new List<DatabaseColumn>();
            string tablename;
            // The schema-qualified name is tried first; if OleDbHelper throws, the lookup is
            // retried with the bare bracketed name, and an error from that second attempt reaches
            // the caller.
            try
            {
                tablename = FormatTableName(TableName);
                columns = OleDbHelper.GetColumns(tablename, _connection.ConnectionString);
            }
            catch (Exception ex)
            {
                tablename = FormatTableName(TableName, false);
                columns = OleDbHelper.GetColumns(tablename, _connection.ConnectionString);
            }

            // Any earlier entry is replaced, so calling this refreshes a cached list rather than
            // failing on a duplicate dictionary key.
            if (_Columns.ContainsKey(TableName))
            {
                _Columns.Remove(TableName);
            }
            _Columns.Add(TableName,columns); 
            
            List<String> strcolumns = columns.ToList().Select(k => k.ColumnName).ToList();
            return strcolumns;
        }

        /// <summary>
        /// Runs caller-supplied SQL as is; a failure is logged and rethrown with the command text
        /// appended and the original kept as the inner exception.
        /// </summary>
        public DataTable GetRecords(string command)
        {
            DataTable table = new DataTable();
            LogItem("Running SQL: " + command, Priority.Medium, TraceEventType.Unspecified, 55);
            _LastAccessTime = DateTime.Now;
            try
            {
                table = OleDbHelper.GetRecords(command, _connection.ConnectionString);
            }
            catch (Exception ex)
            {
                LogItem("Error Running SQL\n" + ex.Message, Priority.Medium, TraceEventType.Unspecified, 55);
                throw new Exception("Integration lookup error: " + ex.Message.ToString() + "\n" + command, ex);
            }
            LogItem("Rows Returned: " + table.Rows.Count, Priority.Medium, TraceEventType.Unspecified);

            return table;
        }

        /// <summary>
        /// Builds a SELECT from the criteria. It adds an optional TOP limit, one LEFT OUTER JOIN
        /// per join, and a WHERE clause. Within one SelectionValue the values are OR-ed; separate
        /// SelectionValue entries are AND-ed. Result columns are then renamed to table⇒column keys.
        /// </summary>
        public DataTable GetRecords(SelectionCriteria search)
        {
            DataTable table = new DataTable();
            // Column lists must be cached before the WHERE clause is built, because each value is
            // checked against _Columns and formatted by its column's data type; tables already
            // cached are not read again.
            foreach (Table t in search.RequestedTables)
            {
                if (_Columns.ContainsKey(t.Name) == true) continue;
                var ColNames = ColumnNames(t.Name);
            }
            
            // Reading TableNames also fills the sheet cache that FormatTableName relies on, and
            // throws if no settings are loaded.
            if (TableNames.Count == 0) throw new Exception("No table mappings exist in the file settings.  Please load settings or select a new data source.");
            if (search == null) throw new Exception("Database search criteria can not be empty or null");
            if (search.PrimaryTable == null || search.PrimaryTable.Trim() == "") throw new Exception("No table has been select. Please add at least one table");
            string cmdtext = "";

            // A positive MaxRows adds a TOP clause, e.g. 50 gives SELECT TOP 50 * FROM [Sheet1$];
            // zero or less returns every row.
            if (search.MaxRows > 0 && search.MaxRows != null)
            {
                cmdtext = "SELECT TOP " + search.MaxRows + " * FROM " + FormatTableName(search.PrimaryTable,true);
            }
            else
            {
                cmdtext = "SELECT * FROM " + FormatTableName(search.PrimaryTable,true);
            }

            string joins = "";
            if (search.Joins.Count > 0)
            {
                // Each join adds the Primary side's sheet and equates the Secondary column with
                // the Primary column. With Primary Orders$.CustId and Secondary Customers$.Id this
                // appends LEFT OUTER JOIN [Orders$] ON `Id` = `CustId`.
                foreach (SelectionJoin j in search.Joins)
                {
                    string joinPrimary = FormatTableColumn(j.Secondary.DataSourceName, j.Secondary.ColumName);
                    string joinSecond = FormatTableColumn(j.Primary.DataSourceName, j.Primary.ColumName);
                    string joinTable = FormatTableName(j.Primary.DataSourceName);
                    var sqljoin = " LEFT OUTER JOIN " + joinTable + " ON " + joinPrimary + " = " + joinSecond;
                    joins += sqljoin;
                }
            }
            cmdtext += joins; 

            string sql = "";
            //build where clause
            foreach (SelectionValue value in search.Values)
            {
                // A value whose table was not loaded, or whose column is absent from that table's
                // cached list, stops the build with an exception before any SQL runs.
                if (_Columns.ContainsKey(value.DataSourceName) == false)
                    throw new Exception(value.DataSourceName + " does not exist in our column/table collection.  Can not perform lookup.");
                var DBTable = _Columns.Single(k => k.Key == value.DataSourceName).Value;
                if (DBTable.Where(k => k.ColumnName == value.ColumName).Count() < 1) throw new Exception(value.ColumName + " column does not exist in our lookup collection or the database.");
                var DBColumn = DBTable.Where(k => k.ColumnName == value.ColumName).FirstOrDefault();
                string innerexp = ""; //return set
                var columnname = FormatTableColumn(value.DataSourceName, value.ColumName);
                //Switch between various column data types
                if (DBColumn.DataType == typeof(string) || DBColumn.DataType == typeof(char))
                {
                    //build string expression
                    foreach (string v in value.Values)
                    {
                        string val = v; //value as string
                        string exp = "";
                        // Single quotes are doubled, so O'Neil becomes `Name`='O''Neil'; two
                        // values give `Name`='A' OR `Name`='B'.
                        exp = "" + columnname + "='" + (val == null ? val : val.Replace("'", "''")) + "'"; //build expression
                        if (innerexp.Length > 0) innerexp = innerexp.Trim() + " OR ";
                        innerexp += exp; //add custom expression to return set
                    }
                }
                else if (DBColumn.DataType == typeof(DateTime))
                {
                    //build date time expression
                    foreach (string v in value.Values)
                    {
                        string val = v; //value as string
                        DateTime result;
                        string exp = "";
                        // A value that does not parse as a date is skipped without error.
                        if (DateTime.TryParse(val, out result))
                        {
                            string cap = "#";
                            // The "HH" pattern is a 24-hour clock, so 23:59:59 is written as is and
                            // the boundaries fall at midnight.
                            string df = "MM/dd/yyyy HH:mm:ss";
                            // The range covers the whole calendar day of the parsed value. It
                            // starts just after 23:59:59 on the previous day and ends at 23:59:59
                            // on the same day inclusive, so any time on that date matches; the #
                            // signs delimit date literals.
                            var bottom = result.AddDays(-1);
                            var bottomdate = new DateTime(bottom.Year, bottom.Month, bottom.Day, 23, 59, 59);
                            var topdate = new DateTime(result.Year, result.Month, result.Day, 23, 59, 59);
                            exp = "(" + columnname + ">" + cap + bottomdate.ToString(df) + cap + " AND " + columnname + " <= " + cap + topdate.ToString(df) + cap + ")";
                            if (innerexp.Length > 0) innerexp = innerexp.Trim() + " OR ";
                            innerexp += exp; //add custom expression to return set
                        }
                    }
                }
                else if (DBColumn.DataType == typeof(bool))
                {
                    //build boolean expression
                    foreach (string v in value.Values)
                    {
                        string val = v; //value as string
                        string cap = "";
                        string exp = "";
                        string dfactive = ""; //default value
                        // Only TRUE or YES, in any case, map to 1; every other text, including 1
                        // or Y, maps to 0.
                        if (val.ToUpper() == "TRUE" || val.ToUpper() == "YES") dfactive = "1";
                        else dfactive = "0";
                        exp = "(" + columnname + "=" + cap + dfactive + cap + ")"; //build expression
                        if (innerexp.Length > 0) innerexp = innerexp.Trim() + " OR ";
                        innerexp += exp; //add custom expression to return set
                    }
                }
                else //numeric expression
                {
                    foreach (string v in value.Values)
                    {
                        string val = v; //value as string
                        string exp = "";
                        string cap = "";
                        // Numbers are written in invariant form, e.g. 1e3 becomes 1000; text that
                        // is not a number throws FormatException out of the build.
                        exp = "(" + columnname + "=" + cap + FormatNumericLiteral(val) + cap + ")";
                        if (innerexp.Length > 0) innerexp = innerexp.Trim() + " OR ";
                        innerexp += exp; //add custom expression to return set
                    }
                }
                // Each value group is joined to the groups before it with AND; the combined text
                // gets one pair of parentheses when the WHERE is appended.
                if (sql.Length > 0) sql = sql.Trim() + " AND ";
                sql += innerexp;
            }
            if (sql.Length > 0)
            {
                cmdtext = cmdtext.Trim() + " WHERE (" + sql + ")";
            }
            cmdtext = cmdtext + ";";
            LogItem("Running SQL: " + cmdtext, Priority.Medium, TraceEventType.Unspecified, 55);
            _LastAccessTime = DateTime.Now;
            try
            {
                // A failure is logged and rethrown with the generated SQL appended, so the message
                // shows exactly what was sent.
                table = OleDbHelper.GetRecords(cmdtext, _connection.ConnectionString);
            }
            catch (Exception ex)
            {
                LogItem("Error Running SQL\n" + ex.Message, Priority.Medium, TraceEventType.Unspecified, 55);
                throw new Exception("Integration lookup error: " + ex.Message.ToString() + "\n" + cmdtext, ex);
            }
            LogItem("Rows Returned: " + table.Rows.Count, Priority.Medium, TraceEventType.Unspecified);
            //create export columns
            foreach(DataColumn tcol in table.Columns) {
                bool meta = false;
                foreach (var dcol in _Columns) {
                    foreach (var dbcol in dcol.Value) {
                        DatabaseColumn column = dbcol;
                        if (column.ColumnName == tcol.ColumnName) {
                            tcol.ColumnName = dcol.Key + "⇒" + column.ColumnName;
                            meta = true;
                        }
                    }
                }
                if (!meta) {
                    tcol.ColumnName = GetColumnNames(tcol.ColumnName);
                }
            }
            return table;
        }

        /// <summary>
        /// Maps a result name that ends in a digit back to a cached column. The last character is
        /// dropped and used as a zero-based index into every table⇒column entry with the remaining
        /// name, in cache order. Id1 with Id cached for tables A and B gives B⇒Id. If the index is
        /// past the matches, or the last character is not a digit, the slash-stripped name is
        /// returned.
        /// </summary>
        private String GetColumnNames(string s) { //strip forward slashes
            s = s.Replace("/", ""); //get rid of forward slash
            //map column names to excel columns
            List<String> tables = new List<string>();
            string column = "";
            // Names shorter than two characters cannot hold both a name and an index digit.
            if (s.Length < 2) return s;
            else {
                column = s.Substring(0, s.Length - 1) ;
                int num = 0;
                if (int.TryParse(s.Substring(s.Length - 1),out num)) {
                    foreach (var dcol in _Columns) {
                        foreach (var dbcol in dcol.Value) {
                            DatabaseColumn columnname = dbcol;
                            if (columnname.ColumnName == column) {
                                tables.Add(dcol.Key + "⇒" + columnname.ColumnName);
                            }
                        }
                    }
                    if (tables.Count <= num) return s;
                    else return tables[num];
                } else {
                    return s;
                }
            }
        }


        /// <summary>
        /// Writes only when a logger was injected and reports logging enabled; every entry carries
        /// the same provider category.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Unspecified, int id = 1)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(message, "Import Provider Excel OLEDB", p, id, e);
            }
        }

        /// <summary>
        /// Writes one row per sheet named in the keys, which must have the form table⇒column; each
        /// value becomes an SQL literal chosen by the target column's cached data type.
        /// </summary>
        public void Insert(Dictionary<string, object> insertItems)
        {
            if (insertItems == null) return;
            List<String> tables = new List<string>();
            string[] data;
            foreach (var item in insertItems)
            {
                //get list of tables
                data = item.Key.Split(new string[] { "⇒" }, StringSplitOptions.RemoveEmptyEntries);
                if (data.Length != 2)
                {
                    throw new Exception(item.Key + " is a malformed mapping field.");
                }
                if (!tables.Contains(data[0])) tables.Add(data[0]);
            }
            string colclause = "";
            string inclause = "";
            foreach (var tbl in tables)
            {
                colclause = "";
                inclause = "";
                // Only sheets already in _Tables can be written; TableNames fills that cache when
                // settings are loaded.
                if (_Tables.Where(k => k.Key == tbl).Count() < 1) throw new Exception("Writeback table `" + tbl + "` does not exist.");
                var table = _Tables.FirstOrDefault(k => k.Key == tbl);
                // Columns are loaded on demand so the type-driven formatting below has data for
                // this sheet.
                if (_Columns.Where(k => k.Key == tbl).Count() < 1) //columns list does not exist
                {
                    ColumnNames(tbl); //create columns
                }
                var columns = _Columns.Where(k => k.Key == tbl).FirstOrDefault().Value;
                // Iterating the cached columns rather than the keys makes the column order follow
                // the sheet, and keys naming a column the sheet lacks are left out without error.
                foreach (var col in columns)
                {
                    string colMap = tbl + "⇒" + col.ColumnName;
                    if (insertItems.ContainsKey(colMap))
                    {
                        // Every entry is preceded by a comma; the leading one is removed with
                        // Substring(1) when the statement is assembled.
                        colclause += ",";
                        inclause += "," ;
                        //set column name
                        colclause += FormatTableColumn(tbl, col.ColumnName);
                        var value = insertItems.Single(u => u.Key == colMap).Value;
                        //set column value
                        if (col.DataType == typeof(bool)|| col.DataType == typeof(bool))
                        {
                            //boolean
                            if (value == null || value.ToString().Trim() == "") inclause += formatBoolField(false);
                            else inclause += formatBoolField(value);
                        }
                        else if (col.DataType == typeof(DateTime))
                        {
                            //date time
                            inclause += formatDate(value); 
                        }
                        else if (col.DataType == typeof(string))
                        {
                            // Blank or null text is stored as an empty string literal; other text
                            // is cut to the column Size before quoting.
                            if (value == null || value.ToString().Trim() == "") inclause += formatString("");
                            else inclause += formatString(value,col.Size);
                        }
                        else if (col.DataType == typeof(char))
                        {
                            if (value == null || value.ToString().Trim() == "") inclause += formatString("");
                            else inclause += formatString(value, col.Size);
                        }
                        else
                        {
                            // Blank or null numeric values are written as 0 rather than NULL.
                            if (value == null || value.ToString().Trim() == "") inclause += formatNumber(0);
                            else { 
                                inclause += formatNumber(value);
                            }
                        }
                    }
                }

                // Two mapped columns give, for example, Insert INTO [Sheet1$](`Id`,`Name`) VALUES
                // (5,'x'); each sheet gets its own statement, run one after another.
                string insert = "Insert INTO " + FormatTableName(tbl) + "(" + colclause.Substring(1) + ") VALUES (" + inclause.Substring(1) + ")";
                
                LogItem("Intg Writeback: " + insert, Priority.High, TraceEventType.Unspecified, 45);

                //run the update
                try
                {
                    // An error is logged at high priority and rethrown carrying only its message
                    // text.
                    OleDbHelper.RunNonQuery(insert, _connection.ConnectionString);
                }
                catch (Exception ex)
                {
                    LogItem("Error inserting into database: " + ex.Message, Priority.High, TraceEventType.Error);
                    throw new Exception("Integration Database update error: " + ex.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Truncation happens before quote doubling, so with length 5 the value O'Reilly becomes
        /// O'Rei and is written as 'O''Rei'; a null length leaves the text whole.
        /// </summary>
        private string formatString(object d, int? length = null)
        {
            if (d == null) return "''";
            else
            {
                string _str = d.ToString();
                if (length != null)
                    if (_str.Length > length.Value) _str = _str.Substring(0, length.Value);
                return "'" + _str.Replace("'", "''") + "'";
            }
        }
        private string formatNumber(object d)
        {
            if (d == null) return "0";
            else
            {
                return FormatNumericLiteral(d);
            }
        }
        /// <summary>
        /// Produces an invariant-culture numeric literal. Decimal parsing is tried first and keeps
        /// the written scale: 1.50 stays 1.50, and 1e3 becomes 1000. Values outside the decimal
        /// range, such as 1e30, fall back to a round-trip double (1E+30), and booleans give True or
        /// False. NaN, infinities, empty text and text such as 1,5 throw FormatException.
        /// </summary>
        private static string FormatNumericLiteral(object d)
        {
            if (d is bool) return (bool)d ? "True" : "False";
            string text = Convert.ToString(d, CultureInfo.InvariantCulture);
            text = text == null ? "" : text.Trim();
            decimal dec;
            if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out dec)) return dec.ToString(CultureInfo.InvariantCulture);
            double dbl;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out dbl) && !double.IsNaN(dbl) && !double.IsInfinity(dbl)) return dbl.ToString("R", CultureInfo.InvariantCulture);
            throw new FormatException("'" + text + "' is not a valid numeric value.");
        }
        /// <summary>
        /// Turns a value into a #MM/dd/yyyy HH:mm:ss# literal. Strings are parsed with the current
        /// culture and DateTime values are used directly; anything else, including null, gives
        /// 1900-01-01.
        /// </summary>
        private string formatDate(object d)
        {
            DateTime dt = new DateTime(1900, 1, 1);
            if (d is string)
            {
                // A string that fails to parse leaves dt at DateTime.MinValue rather than the 1900
                // default, because TryParse always assigns its out parameter.
                DateTime.TryParse(d.ToString(), out dt);
            }
            else if (d is DateTime)
            {
                dt = (DateTime)d;
            }
            else if (d is DateTime?)
            {
                DateTime? _d = (DateTime?)d;
                if (_d.HasValue) dt = _d.Value;
            }
            string field = "";
            // This condition is always false, so the fixed 24-hour pattern below is always
            // used.
            if ("MM/dd/yyyy HH:mm:ss".Trim() == "") field = "#" + dt.ToString() + "#";
            else
            {
                field = "#" + dt.ToString("MM/dd/yyyy HH:mm:ss") + "#";
            }
            return field; //add hash ## for Access
        }
        /// <summary>
        /// Treats a true bool, the trimmed string tokens TRUE, T, Y, YES or 1 in any case, or an
        /// int above zero as true; every other value or type, including long or double, gives
        /// false, and the literal is lowercase.
        /// </summary>
        private string formatBoolField(object value)
        {
            bool _data = false;
            if (value is bool)
            {
                if ((bool)value == true)
                {
                    _data = true;
                }
            }
            else if (value is string)
            {
                string _val = value.ToString().ToUpper().Trim();
                if (_val == "TRUE" || _val == "T" || _val == "Y" || _val == "YES" || _val == "1") _data = true;
            }
            else if (value is int)
            {
                if ((int)value > 0) _data = true; else _data = false;
            }
            if (_data) return "true";
            return "false";
        }

        /// <summary>
        /// Every column of the table is offered as a key candidate, and the call refreshes the
        /// column cache as ColumnNames does.
        /// </summary>
        public List<string> KeyNames(string TableName)
        {
            return (ColumnNames(TableName));
        }
        #endregion
        DateTime _LastAccessTime = new DateTime(1900,1,1);
        /// <summary>
        /// Stores the dependencies and creates empty caches; no settings are loaded until Provider
        /// is assigned.
        /// </summary>
        public ExcelOleDbConnection(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _Columns = new Dictionary<string, List<DatabaseColumn>>();
            _Tables = new Dictionary<string, DatabaseTable>();
        }

        /// <summary>
        /// Column cache keyed by table name as passed to ColumnNames; the SQL builders read types
        /// and sizes from it.
        /// </summary>
        Dictionary<string, List<DatabaseColumn>> _Columns;
        /// <summary>
        /// Sheet cache keyed by name, filled by TableNames and cleared by SetFile.
        /// </summary>
        Dictionary<string, DatabaseTable> _Tables;
        /// <summary>
        /// Deserialized settings; null until Provider is set.
        /// </summary>
        ExcelConnection _connection;

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;


        private ProviderSource _Provider;
        /// <summary>
        /// Assigning a source loads its settings immediately: inline XML is deserialized directly,
        /// otherwise the source is fetched by DatabaseID and its XML used. Assigning null stores
        /// null and keeps the settings already loaded.
        /// </summary>
        public ProviderSource Provider
        {
            get { return _Provider; }
            set { _Provider = value;
                if (value == null) return;
                if (value.XML == null || value.XML.Length == 0)
                {
                    if (value.DatabaseID.HasValue) SetProvider(value.DatabaseID.Value);
                    else throw new Exception("Provider settings were not set and the database ID of the provider source is null.");
                }
                else
                {
                    SetProvider(value);
                } 
            }
        }
        /// <summary>
        /// Resolves the source store from the Unity container and loads the stored source's
        /// settings; each missing piece raises its own exception.
        /// </summary>
        private void SetProvider(int databaseID)
        {
            if(_Container== null) throw new Exception("IUnityContainer was not populated.");
            IProviderSourceProvider sourceProvider = _Container.Resolve<IProviderSourceProvider>();
            if (sourceProvider == null) throw new Exception("Unable to resolve the providers database");
            ProviderSource source = sourceProvider.Get(databaseID);
            if (source == null) throw new Exception("DataSource provider could not be found in the database");
            SetProvider(source);
        }

        /// <summary>
        /// Deserializes the source's character array as an ExcelConnection, then reads TableNames
        /// so the sheet list is cached and connection problems surface at assignment time; a null
        /// source does nothing.
        /// </summary>
        private void SetProvider(ProviderSource s)
        {            
            if (s != null)
            {
                using (StringReader textReader = new StringReader(new string(s.XML)))
                {
                    XmlSerializer xmlser = new XmlSerializer(typeof(ExcelConnection));
                    _connection = (ExcelConnection)xmlser.Deserialize(textReader);
                    _LastAccessTime = DateTime.Now;
                    List<String> tablenames = TableNames;
                }
            }
        }

        public List<string> TableNames
        {
            get
            {
                if (_connection == null) throw new Exception("The database settings were not loaded.  Please verify the connection is configured correctly.");
                _LastAccessTime = DateTime.Now;
                if (_Tables == null) _Tables = new Dictionary<string, DatabaseTable>();
                List<string> list;
                // The table list is cached after the first read; changing the file through
                // SetFile clears the cache so the new sheet names are read.
                if (_Tables.Count > 0) list = _Tables.Select(k => k.Key).ToList();
                else 
                {
                    List<DatabaseTable> _comtables = new List<DatabaseTable>();
                    // Sheets come from OleDbHelper.GetTables on the current connection string;
                    // each DatabaseTable carries the Schema that FormatTableName uses.
                    _comtables = OleDbHelper.GetTables(_connection.ConnectionString);
                    foreach (DatabaseTable k in _comtables)
                    {
                        // A sheet name reported more than once is cached only once.
                        if (!_Tables.ContainsKey(k.Name))
                        {
                            _Tables.Add(k.Name, k);
                        }
                    }
                    list = _comtables.Select(k => k.Name).ToList();
                }
                
               
                return list;
            }
        }

        /// <summary>
        /// Runs arbitrary non-query SQL against the current file; errors are logged and rethrown
        /// with the message only.
        /// </summary>
        public void RunCommand(string sql)
        {
            LogItem("Intg Custom Command: " + sql, Priority.Medium, TraceEventType.Unspecified);
            try
            {
                OleDbHelper.RunNonQuery(sql, _connection.ConnectionString);
            }
            catch (Exception ex)
            {
                LogItem("Error Custom Command: " + ex.Message, Priority.High, TraceEventType.Error);
                throw new Exception("Integration Database update error: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Builds one UPDATE for a single sheet. Every mapped column goes into SET, and each mapped
        /// column whose key is also in KeyColumns is repeated as an equality in WHERE. Keys S⇒Id=5
        /// and S⇒Name=x with KeyColumns [S⇒Id] give UPDATE [S] SET `Id`=5,`Name`='x' WHERE
        /// (`Id`=5).
        /// </summary>
        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {
            if (!UpdateAllowed) return;
            if (insertItems == null) return;
            List<String> Tables = new List<string>();
            string[] data;
            foreach (var item in insertItems)
            {
                //get list of tables
                data = item.Key.Split(new string[] { "⇒" }, StringSplitOptions.RemoveEmptyEntries);
                if (data.Length != 2)
                {
                    throw new Exception(item.Key + " is a malformed mapping field.");
                }
                if (!Tables.Contains(data[0])) Tables.Add(data[0]);
            }
            // Keys that span several sheets are rejected, and an empty dictionary gives zero
            // tables and is rejected as well.
            if (Tables.Count > 1)
            {
                throw new Exception("OleDb Update cannot update multiple tables.  Create multiple update mappings to perform multiple table update.");
            }
            if (Tables.Count == 0)
            {
                throw new Exception("OleDb Update failed because 0 tables where mapped.");
            }


            string commandFirstPart = "UPDATE " + FormatTableName(Tables[0]) + " SET ";
            string commandInner = "";
            var table = _Tables.FirstOrDefault(k => k.Key == Tables[0]);
            if (_Columns.Where(k => k.Key == Tables[0]).Count() < 1) //columns list does not exist
            {
                ColumnNames(Tables[0]); //create columns
            }
            var columns = _Columns.Where(k => k.Key == Tables[0]).FirstOrDefault().Value;
            string whereclause = "";
            // Values are formatted exactly as in Insert, so each column's literal form is the same
            // for both kinds of writeback.
            foreach (var col in columns)
            {
                string colMap = Tables[0] + "⇒" + col.ColumnName;
                if (insertItems.ContainsKey(colMap))
                {
                    commandInner += ",";
                    string sqlrow = "";
                    //set column name
                    sqlrow += FormatTableColumn(Tables[0], col.ColumnName) + "=";
                    var value = insertItems.Single(u => u.Key == colMap).Value;
                    //set column value
                    if (col.DataType == typeof(bool) || col.DataType == typeof(bool))
                    {
                        //boolean
                        if (value == null || value.ToString().Trim() == "") sqlrow += formatBoolField(false);
                        else sqlrow += formatBoolField(value);
                    }
                    else if (col.DataType == typeof(DateTime))
                    {
                        //date time
                        sqlrow += formatDate(value);
                    }
                    else if (col.DataType == typeof(string))
                    {
                        if (value == null || value.ToString().Trim() == "") sqlrow += formatString("");
                        else sqlrow += formatString(value,col.Size);
                    }
                    else if (col.DataType == typeof(char))
                    {
                        if (value == null || value.ToString().Trim() == "") sqlrow += formatString("");
                        else sqlrow += formatString(value, col.Size);
                    }
                    else
                    {
                        if (value == null || value.ToString().Trim() == "") sqlrow += formatNumber(0);
                        else
                        {
                            sqlrow += formatNumber(value);
                        }
                    }
                    commandInner += sqlrow;
                    // KeyColumns entries must use the same table⇒column form, and a key column
                    // absent from insertItems never reaches the WHERE clause.
                    if (KeyColumns.Contains(colMap)) {
                        whereclause += " AND ";
                        whereclause += "(" + sqlrow + ")";
                    }
                }
            }

            // The WHERE text starts as ' AND (...)'; trimming it and dropping the first three
            // characters removes that leading AND.
            string updatecom = commandFirstPart + commandInner.Substring(1) + " WHERE " + whereclause.Trim().Substring(3).Trim();
            LogItem("Intg Writeback: " + updatecom, Priority.Medium, TraceEventType.Unspecified, 1);

            //run the update
            try
            {
                OleDbHelper.RunNonQuery(updatecom, _connection.ConnectionString);
            }
            catch (Exception ex)
            {
                LogItem("Error inserting into database: " + ex.Message, Priority.High, TraceEventType.Error);
                throw new Exception("Integration Database update error: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Insert, update and read are always enabled; Update still checks this flag before doing
        /// any work.
        /// </summary>
        public bool UpdateAllowed
        {
            get { return true; }
        }

        public bool InsertAllowed
        {
            get { return true; }
        }

        public bool ReadAllowed
        {
            get { return true; }
        }
    }
}
