/*
 * Exposes an ODBC database as a data source that lists tables and columns, runs lookups and writes
 * records back, building every SQL statement as text from the loaded provider's quoting and
 * formatting rules. A provider is applied first, through the Provider setter or SetDSNConnection;
 * this deserializes or builds the connection settings, opens or reuses an OdbcConnection, and
 * fills the table cache. ColumnNames fills a per-table column cache that GetRecords, Insert and
 * Update read to pick a value format per column type. Mapped fields travel as "Table⇒Column" keys;
 * results are renamed to that form and writes are split by it. Every access stamps a last-access
 * time, which a timer handler uses to close idle connections.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Timers;
using System.Xml;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Data;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.ODBCDatabase
{
    /// <summary>
    /// Holds two connection objects: _connection is the deserialized settings, including the
    /// provider's SQL dialect rules, and _Connection is the live ODBC connection the queries run
    /// on. Methods other than SetProvider and SetDSNConnection need both set.
    /// </summary>
    public class ODBCConnectionStringConnection : IDataSource
    {
        /// <summary>
        /// Column metadata cached per table name, filled by ColumnNames and consulted for
        /// type-specific formatting and for renaming result columns.
        /// </summary>
        private Dictionary<string, List<DatabaseColumn>> _Columns;
        /// <summary>
        /// Table metadata keyed by table name; its Schema and Type values drive name qualification
        /// and the custom-table path in Insert.
        /// </summary>
        private Dictionary<string, DatabaseTable> _Tables;
        private OdbcConnection _Connection;
        private Timer _Timer;
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private ProviderSource _Provider;
        private ODBCConnection _connection;
        /// <summary>
        /// Starts more than 100 days in the past, so the idle timer does nothing until some method
        /// stamps a real access time.
        /// </summary>
        private DateTime _LastAccessTime = new DateTime(1900, 1, 1);
        /// <summary>
        /// Type marker for tables that Insert adds to the cache itself, without finding them in the
        /// database's table list.
        /// </summary>
        private string _CustomTable = "Custom_Table_Name";

        /// <summary>
        /// Quotes a table name using the provider's qualifier, turning "[" into "[...]" and "("
        /// into "(...)" and otherwise using the same character on both sides. With qualifier "[",
        /// schema "dbo" and schema=true, "Orders" becomes "[dbo].[Orders]". Tables missing from the
        /// cache come back unchanged.
        /// </summary>
        private string FormatTableName(string table, bool schema)
        {
            if (_Tables != null && _Tables.ContainsKey(table))
            {
                var t = _Tables.Single(k => k.Key == table);
                var LeftQuote = _connection.Provider.TableQualifier.Trim();
                var RightQuote = _connection.Provider.TableQualifier.Trim();

                if (LeftQuote == "[")
                {
                    RightQuote = "]";
                }
                if (LeftQuote == "(")
                {
                    RightQuote = ")";
                }

                var fullName = "";
                // The schema prefix needs both a stored schema and the caller's flag; otherwise
                // only the quoted table name is produced.
                if (!string.IsNullOrEmpty(t.Value.Schema))
                    if (schema)
                        fullName += LeftQuote + t.Value.Schema.Trim() + RightQuote + ".";

                fullName += LeftQuote + table + RightQuote;
                return fullName;
            }
            return table;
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
        /// Builds a column reference for SQL text. For a cached table the schema is added only when
        /// the provider needs both table and schema names on fields, and the table only when table
        /// names are needed. With "[", schema "dbo" and both flags on, Orders.Id becomes
        /// "[dbo].[Orders].[Id]". An unknown table gives the plain, unquoted "table.column".
        /// </summary>
        private string FormatTableColumn(string table, string column)
        {
            if (_Tables != null && _Tables.ContainsKey(table))
            {
                var t = _Tables.Single(k => k.Key == table);
                var LeftQuote = _connection.Provider.TableQualifier.Trim();
                var RightQuote = _connection.Provider.TableQualifier.Trim();

                if (LeftQuote == "[")
                {
                    RightQuote = "]";
                }
                if (LeftQuote == "(")
                {
                    RightQuote = ")";
                }

                var fullName = "";

                if (!string.IsNullOrEmpty(t.Value.Schema))
                    if (_connection.Provider.TableNameRequiredOnFields && _connection.Provider.SchemaNameRequiredOnFields)
                        fullName += LeftQuote + t.Value.Schema.Trim() + RightQuote + ".";

                if (_connection.Provider.TableNameRequiredOnFields)
                    fullName += LeftQuote + table + RightQuote + ".";

                fullName += LeftQuote + column.Trim() + RightQuote;
                return fullName;
            }
            
            return table.Trim() + "." + column.Trim();
        }

        /// <summary>
        /// Creates the provider settings folder on demand; if creating it fails the error is
        /// swallowed and the path is still returned.
        /// </summary>
        public string Path
        {
            get
            {
                var path = Paths.SettingsPath + "\\ODBCProviderSettings\\";
                try
                {
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                }
                catch (System.Exception)
                {

                }
                return path;
            }
        }

        #region IDataSource

        /// <summary>
        /// Loads the columns for a table, replaces the cached entry for that table, and returns the
        /// names sorted. Throws when no settings were loaded.
        /// </summary>
        public List<string> ColumnNames(string TableName)
        {
            List<DatabaseColumn> _columns=new List<DatabaseColumn>();
            if (_connection == null)
            {
                throw new Exception("The database settings were not loaded.  Please verify the connection is configured correctly.");
            }
            _LastAccessTime = DateTime.Now;
            // Tries three spellings of the table name in turn: quoted with schema (if the provider
            // needs it), quoted without schema, then the raw name. Only an error from the last try
            // reaches the caller.
            try
            {
                var tname = FormatTableName(TableName, _connection.Provider.SchemaNameRequiredOnFields);
                _columns = ODBCHelper.GetColumns(tname, _Connection).ToList();
            }
            catch (System.Exception)
            {
                try
                {
                    var tname = FormatTableName(TableName, false);
                    _columns = ODBCHelper.GetColumns(tname, _Connection).ToList();
                }
                catch (System.Exception)
                {
                    _columns = ODBCHelper.GetColumns(TableName, _Connection).ToList();
                }
            }

            // Remove-then-add overwrites the cached list, so a repeat call refreshes the metadata
            // rather than failing on a duplicate key.
            if (_Columns.ContainsKey(TableName))
            {
                _Columns.Remove(TableName);
                _Columns.Add(TableName, _columns);
            }
            else
            {
                _Columns.Add(TableName, _columns);
            }
            var cols = _columns.Select(k => k.ColumnName).ToList();
            cols.Sort();
            return cols;
        }

        /// <summary>
        /// Runs a caller-supplied SQL statement exactly as given, with logging; a failure is
        /// rethrown with the statement appended to the message.
        /// </summary>
        public DataTable GetRecords(string command)
        {
            var dt = new DataTable();
            LogItem("Running SQL: " + command, Priority.Medium, TraceEventType.Verbose, 55);
            
            _LastAccessTime = DateTime.Now;
            try
            {
                dt = ODBCHelper.GetRecords(command, _Connection);
            }
            catch (System.Exception ex)
            {

                LogItem("Error Running SQL\n" + ex.Message, Priority.Medium, TraceEventType.Verbose, 55);
                throw new System.Exception("Integration lookup error: " + ex.Message.ToString() + "\n" + command, ex);
            }
            LogItem("Rows Returned: " + dt.Rows.Count, Priority.Medium, TraceEventType.Verbose);
            return dt;
        }
       
        /// <summary>
        /// Builds a SELECT from selection criteria: the primary table, one LEFT OUTER JOIN per
        /// join, and a WHERE that ORs the alternatives within each field and ANDs the fields. It
        /// then adds a row limit in the driver's dialect, runs it, and renames result columns to
        /// "Table⇒Column".
        /// </summary>
        public DataTable GetRecords(SelectionCriteria search)
        {
            var dt = new DataTable();

            // Column metadata has to be cached for every requested table first, because the
            // criteria loop below looks up each field's type there.
            foreach (var tbl in search.RequestedTables)
            {
                if (!_Columns.ContainsKey(tbl.Name))
                    ColumnNames(tbl.Name);
            }

            if (TableNames.Count == 0)
            {
                throw new System.Exception("No table mappings exist in the file settings.  Please load settings or select a new data source.");
            }
            if (search == null)
            {
                throw new Exception("Database search criteria can not be empty or null");
            }

            // With no primary table named, a single requested table becomes the primary; more than
            // one table throws, and with none the primary stays empty.
            var primaryTable = search.PrimaryTable;
            if (search.PrimaryTable == null || search.PrimaryTable.Trim() == "")
            {
                if (search.RequestedTables.Count > 1)
                {
                    throw new System.Exception("Primary table can not be null or empty when more than one table is selected.");
                }
                foreach (var tbl in search.RequestedTables)
                {
                    primaryTable = tbl.Name;
                }
            }

            var addTables = true;

            var SQL = "SELECT * FROM ";
            // Adds one opening parenthesis per join, and each join below closes one. With two
            // joins the text is "SELECT * FROM ((A LEFT OUTER JOIN B ON ...) LEFT OUTER JOIN C ON
            // ...)".
            for (var i = 1; i <= search.Joins.Count; i++)
            {
                SQL += "(";
            }

            SQL += FormatTableName(primaryTable, _connection.Provider.SchemaNameRequiredOnFields);

            // Table names are forced onto column references while the query is built, so columns
            // stay unambiguous across joined tables. The finally block restores the provider's own
            // setting, even when building throws.
            var tableNameRequired = _connection.Provider.TableNameRequiredOnFields;
            _connection.Provider.TableNameRequiredOnFields = true;
            try
            {

            var Joining = "";

            if (addTables)
            {
                var tables = "";
                foreach (var tbl in search.RequestedTables)
                {
                    tables += FormatTableName(tbl.Name, _connection.Provider.SchemaNameRequiredOnFields) + ",";
                }

                if (search.Joins.Count > 0)
                {
                    foreach (var join in search.Joins)
                    {
                        // The join ties the secondary side's column to the primary side's column
                        // and joins in the table named on the primary side.
                        var pcol = FormatTableColumn(join.Secondary.DataSourceName, join.Secondary.ColumName);
                        var scol = FormatTableColumn(join.Primary.DataSourceName, join.Primary.ColumName);
                        var tblname = FormatTableName(join.Primary.DataSourceName, _connection.Provider.SchemaNameRequiredOnFields);
                        var joinString = " LEFT OUTER JOIN " + tblname + " ON " + pcol + " = " + scol;
                        Joining += joinString + ")";
                    }
                }
            }
            else
            {
                var tables = "";
                foreach (var tbl in search.RequestedTables)
                {
                    if (tbl.Name != search.PrimaryTable)
                    {
                        tables += FormatTableName(tbl.Name, _connection.Provider.SchemaNameRequiredOnFields) + ",";
                    }
                }
                if (tables.Length > 0)
                {
                    SQL += "," + tables.Substring(0, tables.Length - 1).Trim() + " ";
                }

                if (search.Joins.Count > 0)
                {
                    foreach (var join in search.Joins)
                    {
                        var pcol = FormatTableColumn(join.Secondary.DataSourceName, join.Secondary.ColumName);
                        var scol = FormatTableColumn(join.Primary.DataSourceName, join.Primary.ColumName);
                        var tblname = FormatTableName(join.Primary.DataSourceName, _connection.Provider.SchemaNameRequiredOnFields);
                        var joinString = pcol + " = " + scol;
                        if (Joining.Length > 0)
                        {
                            Joining += " AND " + joinString;
                        }
                        else
                        {
                            Joining = joinString;
                        }
                    }
                    Joining = " WHERE " + Joining;
                }
            }
            SQL += Joining;
            var Criteria = "";

            // Each search value must name a cached table and one of its columns, or the lookup
            // throws before any SQL runs.
            foreach (var v in search.Values)
            {
                if (!_Columns.ContainsKey(v.DataSourceName))
                    throw new Exception(v.DataSourceName + " does not exist in our column/table collection.  Can not perform lookup.");
                var columns = _Columns.Single(k => k.Key == v.DataSourceName).Value;

                if (columns.Count(k => k.ColumnName == v.ColumName) < 1)
                    throw new Exception(v.ColumName + " column does not exist in our lookup collection or the database.");

                var dtype = columns.FirstOrDefault(k => k.ColumnName == v.ColumName);
                var c = "";
                var cname = FormatTableColumn(v.DataSourceName, v.ColumName);
                // String and char columns compare against each value wrapped in the provider's
                // string encloser; an encloser inside the value is doubled by EscapeValue.
                if (dtype.DataType == typeof(string) || dtype.DataType == typeof(char))
                {
                    foreach (string val in v.Values)
                    {
                        var o = "";
                        o += cname + "=" + _connection.Provider.StringEncloser + EscapeValue(val, _connection.Provider.StringEncloser) + _connection.Provider.StringEncloser;
                        if (c.Length > 0)
                        {
                            c = c.Trim() + " OR ";
                        }
                        c += o;
                    }
                }
                else if (dtype.DataType == typeof(DateTime))
                {
                    var val = "";
                    foreach (string d in v.Values)
                    {
                        DateTime date;
                        val = "";
                        // A date matches the whole day: above 23:59:59 of the previous day and up
                        // to 23:59:59 of the day itself. Values that do not parse as dates are
                        // skipped.
                        if (DateTime.TryParse(d, out date))
                        {
                            var DateEncloser = _connection.Provider.DateEncloser;
                            var DateFormat = _connection.Provider.DateFormat;
                            var addDate = date.AddDays(-1);
                            var lastMinute = new DateTime(addDate.Year, addDate.Month, addDate.Day, 23, 59, 59);
                            var currentMinute = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);
                            val += "(" + cname + ">" + DateEncloser + lastMinute.ToString(DateFormat) + DateEncloser + " AND " + cname + " <= " + DateEncloser + currentMinute.ToString(DateFormat) + DateEncloser + ")";

                            if (c.Length > 0)
                            {
                                c = c.Trim() + " OR ";
                            }
                            c += val;
                        }
                    }
                }
                else if (dtype.DataType == typeof(bool))
                {
                    foreach (string val in v.Values)
                    {
                        var BoolEncloser = _connection.Provider.BoolEncloser.Trim();
                        var o = "";
                        string s = "";

                        // Only "TRUE" or "YES", in any case, match as 1; every other text matches
                        // as 0.
                        if (val.ToUpper() == "TRUE" || val.ToUpper() == "YES")
                            s = "1";
                        else
                            s = "0";

                        o = "(" + cname + "=" + BoolEncloser + s + BoolEncloser + ")";
                        if (c.Length > 0)
                        {
                            c = c.Trim() + " OR ";
                        }
                        c += o;
                    }
                }
                else
                {
                    // The remaining types are treated as numbers; with a blank numeric encloser
                    // EscapeNumber throws on a value that is not a finite number.
                    foreach (string val in v.Values)
                    {
                        var o = "";
                        string a;
                        string b;
                        a = _connection.Provider.NumericEncloser.Trim();
                        b = _connection.Provider.NumericEncloser.Trim();

                        o = "(" + cname + "=" + a + EscapeNumber(val, a) + b + ")";
                        if (c.Length > 0)
                        {
                            c = c.Trim() + " OR ";
                        }
                        c += o;
                    }
                }

                if (Criteria.Length > 0)
                {
                    Criteria = Criteria.Trim() + " AND ";
                }
                Criteria += c;
            }
            if (Criteria.Length > 0)
            {
                // Criteria are appended with AND when the statement already contains " WHERE ",
                // otherwise with a new WHERE clause.
                if (SQL.ToUpper().Contains(" WHERE "))
                {
                    SQL = SQL.Trim() + " AND (" + Criteria + ")";
                }
                else
                {
                    SQL = SQL.Trim() + " WHERE (" + Criteria + ")";
                }
            }
            }
            finally
            {
                _connection.Provider.TableNameRequiredOnFields = tableNameRequired;
            }
            // The row limit depends on the driver name: Oracle gets a ROWNUM condition, SQL Server
            // a TOP after SELECT, and MySQL or PostgreSQL a trailing LIMIT. Other drivers get no
            // limit.
            if (search.MaxRows != null)
            {
                if (_connection.Provider.Driver.ToLower().Contains("oracle"))
                {
                    AddWhere(ref SQL);
                    SQL += "(ROWNUM <= " + search.MaxRows.Value.ToString() + ")";
                }
                else if (_connection.Provider.Driver.ToLower().Contains("sql server"))
                {
                    if (SQL.ToUpper().StartsWith("SELECT"))
                    {
                        // Substring(6) removes the leading "SELECT", so 10 rows turns "SELECT *
                        // FROM T" into "SELECT TOP 10 * FROM T".
                        SQL = "SELECT TOP " + search.MaxRows.Value.ToString() + " " + SQL.Substring(6).Trim();
                    }
                }
                else if (_connection.Provider.Driver.ToLower().Contains("mysql") || _connection.Provider.Driver.ToLower().Contains("postgresql"))
                {
                    SQL += " LIMIT " + search.MaxRows.Value.ToString();
                }
            }
            if (_connection.Provider.SemiColonOnEnd)
                SQL += ";";
            LogItem("Running SQL: " + SQL, Priority.Medium, TraceEventType.Verbose, 55);
            _LastAccessTime = DateTime.Now;
            try
            {
                dt = ODBCHelper.GetRecords(SQL, _Connection);
            }
            catch (System.Exception ex)
            {

                LogItem("Error Running SQL\n" + ex.Message, Priority.Medium, TraceEventType.Verbose, 55);

                throw new System.Exception("Integration lookup error: " + ex.Message.ToString() + "\n" + SQL, ex);
            }
            LogItem("Rows Returned: " + dt.Rows.Count, Priority.Medium, TraceEventType.Verbose);
            // A result column is renamed to "Table⇒Column" for the first cached column of a
            // requested table with the same name. Later matches fail because the name has already
            // changed, so one table wins when several tables share the column.
            foreach(System.Data.DataColumn c in dt.Columns)
            {
                var added = false;
                foreach(var tbl in _Columns.Where(k => k.Key == search.PrimaryTable || search.RequestedTables.Any(r => r.Name == k.Key)))
                {
                    foreach(var tcol in tbl.Value)
                    {
                        if (tcol.ColumnName == c.ColumnName)
                        {
                            c.ColumnName = tbl.Key + "⇒" + tcol.ColumnName;
                            added = true;
                        }
                    }
                }
                if(!added)
                {
                    // Columns matching no cached name go to GetColumnNames, which treats a
                    // trailing digit as an index among tables sharing the base name.
                    c.ColumnName = GetColumnNames(c.ColumnName, search);
                }
            }
            return dt;
        }

        /// <summary>
        /// Adds " AND " when the statement contains WHERE anywhere, in any case, and " WHERE "
        /// otherwise, so the caller can append one more condition.
        /// </summary>
        private void AddWhere(ref string SQL)
        {
            if (SQL.ToUpper().Contains("WHERE"))
            {
                SQL += " AND ";
            }
            else
            {
                SQL += " WHERE ";
            }
        }

        /// <summary>
        /// Resolves a result column whose name ends in one digit. The digit picks, from zero, which
        /// requested table's column with the rest of the name to use. For "Name1" with Name in two
        /// tables, the second entry gives "Table⇒Name". A name shorter than two characters, a
        /// non-digit ending or an index out of range returns the name unchanged.
        /// </summary>
        private string GetColumnNames(string s, SelectionCriteria search)
        {
            var list = new List<string>();
            var c = "";
            if (s.Length < 2)
                return s;
            c = s.Substring(0, s.Length - 1);
            var i = 0;
            if (int.TryParse(s.Substring(s.Length - 1), out i))
            {
                foreach(var t in _Columns.Where(k => k.Key == search.PrimaryTable || search.RequestedTables.Any(r => r.Name == k.Key)))
                {
                    foreach(var d in t.Value)
                    {
                        if(d.ColumnName == c)
                        {
                            var addcolnames = _connection.Provider.TableNameRequiredOnFields;
                            list.Add(t.Key + "⇒" + d.ColumnName);
                        }
                    }
                }
                if (list.Count <= i)
                    return s;
                return list[i];
            }
            return s;
        }

        /// <summary>
        /// Writes to the logger under the "Import Provider ODBC" source, and does nothing when no
        /// logger was given or logging is disabled.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Verbose, int id = 1)
        {
            if (_Logger != null)
            {
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(message, "Import Provider ODBC", p, id, e);
                }
            }
        }

        /// <summary>
        /// Inserts one row per table named in the "Table⇒Column" keys. A key without exactly one
        /// separator throws before anything is written. Keys that match no column of their table
        /// are ignored.
        /// </summary>
        public void Insert(Dictionary<string, object> insertItems)
        {
            if (insertItems == null)
                return;

            var tables = new List<string>();
            foreach (var c in insertItems)
            {
                var s = c.Key.Split(new[] { "⇒" }, StringSplitOptions.RemoveEmptyEntries);
                if (s.Length != 2)
                {
                    throw new System.Exception(c.Key + " is a malformed mapping field.");
                }
                if (!tables.Contains(s[0]))
                {
                    tables.Add(s[0]);
                }
            }

            foreach (var tbl in tables)
            {
                var collist = "";
                var values = "";
                var tb = new KeyValuePair<string, DatabaseTable>();

                // A table missing from the cache is added with an empty schema and the
                // custom-table marker, so it can be written even when the database listing did not
                // report it.
                if (_Tables.Count(k => k.Key == tbl) < 1)
                {
                    _Tables.Add(tbl, new DatabaseTable { Name = tbl, Catalog = "", Schema = "", Type=_CustomTable });
                }

                tb = _Tables.FirstOrDefault(k => k.Key == tbl);
                if (_Columns.Count(k => k.Key == tbl) < 1)
                {
                    ColumnNames(tbl);
                }

                var cols = _Columns.FirstOrDefault(k => k.Key == tbl).Value;
                foreach (var column in cols)
                {
                    var colMap = tbl + "⇒" + column.ColumnName;
                    if (insertItems.ContainsKey(colMap))
                    {
                        collist += ",";
                        values += ",";
                        // Custom tables use a plain, unquoted "table.column" reference; discovered
                        // tables get the provider's quoting.
                        if (tb.Value.Type == _CustomTable)
                        {
                            collist += tbl + "." + column.ColumnName;
                        }
                        else
                        {
                            collist += FormatTableColumn(tbl, column.ColumnName);
                        }
                        var value = insertItems.Single(u => u.Key == colMap).Value;
                        // The value text depends on the column type. Empty bools become false,
                        // empty strings become an empty quoted string, and empty numbers become 0.
                        // Strings are cut to the column size. Dates go through formatDate, which
                        // has its own default.
                        if (column.DataType == typeof(bool) || column.DataType == typeof(Boolean))
                        {
                            if(value == null || value.ToString().Trim() == "")
                            {
                                values += formatBoolField(false);
                            }
                            else
                            {
                                values += formatBoolField(value);
                            }
                        }
                        else if (column.DataType == typeof(DateTime))
                            values += formatDate(value);
                        else if (column.DataType == typeof(string))
                        {
                            if(value == null || value.ToString().Trim() == "")
                            {
                                values += formatString("");
                            }
                            else
                            {
                                values += formatString(value, column.Size);
                            }
                        }
                        else if (column.DataType == typeof(char))
                        {
                            if(value == null || value.ToString().Trim() == "")
                            {
                                values += formatString("");
                            }
                            else
                            {
                                values += formatString(value, column.Size);
                            }
                            
                        }
                        else
                        {
                            if(value == null || value.ToString().Trim() == "")
                            {
                                values += formatNumber(0);
                            }
                            else
                            {
                                values += formatNumber(value);
                            }
                            
                        }

                    }
                }
                // The table is always schema-qualified here, when a schema is known.
                var tableName = FormatTableName(tbl,true);

                string sql = "";
                if (tb.Value.Type == _CustomTable)
                {
                    sql = "Insert INTO " + tableName + " (" + collist.Substring(1) + ") VALUES (" + values.Substring(1) + ")";
                }
                else
                {
                    sql = "Insert INTO " + tableName + " (" + collist.Substring(1) + ") VALUES (" + values.Substring(1) + ")";
                }
                if (_connection.Provider.SemiColonOnEnd)
                    sql += ";";
                LogItem("Intg Writeback: " + sql, Priority.High, TraceEventType.Verbose, 45);
                try
                {
                    // Each table's insert runs as its own statement. A failure stops the loop and
                    // leaves earlier tables' rows inserted.
                    ODBCHelper.RunNonQuery(sql, _Connection);
                }
                catch (System.Exception ex)
                {
                    LogItem("Error inserting into database: " + ex.Message, Priority.High, TraceEventType.Error, 1);
                    throw new System.Exception("Integration Database update error: " + ex.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Doubles every occurrence of the encloser, so with "'" the text O'Brien becomes O''Brien.
        /// Empty text or an empty encloser returns the text unchanged.
        /// </summary>
        private string EscapeValue(string text, string encloser)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(encloser))
                return text;
            return text.Replace(encloser, encloser + encloser);
        }

        /// <summary>
        /// When no numeric encloser is set, the value goes into SQL bare, so it must parse as an
        /// invariant-culture floating number and be neither NaN nor infinite, or this throws. The
        /// trimmed text is returned. With an encloser, the value is escaped like a string.
        /// </summary>
        private string EscapeNumber(string text, string encloser)
        {
            if (string.IsNullOrWhiteSpace(encloser))
            {
                double number;
                if (text == null || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) || double.IsNaN(number) || double.IsInfinity(number))
                    throw new Exception("'" + text + "' is not a valid numeric value.");
                return text.Trim();
            }
            return EscapeValue(text, encloser);
        }

        /// <summary>
        /// Encloses text for SQL and truncates it to the column size first. With size 5, "Hello
        /// world" becomes 'Hello' when the encloser is a single quote. Null gives two enclosers.
        /// </summary>
        private string formatString(object d, int? length = null)
        {
            if (d == null)
            {
                return _connection.Provider.StringEncloser + _connection.Provider.StringEncloser;
            }
            var text = d.ToString();
            if (length != null)
            {
                if (text.Length > length)
                    text = text.Substring(0, length.Value);
            }
            return _connection.Provider.StringEncloser + EscapeValue(text, _connection.Provider.StringEncloser) + _connection.Provider.StringEncloser;
        }

        /// <summary>
        /// A null value becomes an enclosed 0; anything else is converted to text and validated or
        /// escaped by EscapeNumber.
        /// </summary>
        private string formatNumber(object d)
        {
            if (d == null)
            {
                return _connection.Provider.NumericEncloser + "0" + _connection.Provider.NumericEncloser;
            }
            return _connection.Provider.NumericEncloser + EscapeNumber(d.ToString(), _connection.Provider.NumericEncloser) + _connection.Provider.NumericEncloser;
        }

        /// <summary>
        /// Accepts a string, DateTime or nullable DateTime. Unparseable strings, null and other
        /// types fall back to the initial default date.
        /// </summary>
        private string formatDate(object d)
        {
            DateTime date = new DateTime(1900, 1, 1);
            if (d is string)
            {
                if (!DateTime.TryParse(d.ToString(), out date))
                    date = new DateTime(1900, 1, 1);
            }
            else if (d is DateTime)
            {
                date = (DateTime)d;
            }
            else if (d is DateTime?)
            {
                var dt = (DateTime?)d;
                if (dt.HasValue)
                {
                    date = dt.Value;
                }
            }
            string val = "";

            // With no date format the current culture's default text is used. The special value
            // ORC_CODE_FORMAT produces an Oracle to_date call instead and ignores the date
            // encloser.
            if (_connection.Provider.DateFormat == null || _connection.Provider.DateFormat.Trim() == "")
            {
                val = _connection.Provider.DateEncloser + date.ToString() + _connection.Provider.DateEncloser;
            }
            else
            {
                if (_connection.Provider.DateFormat == "ORC_CODE_FORMAT")
                {
                    return "to_date('" + date.ToString("yyyy/MM/dd:HH:mm:ss") + "','yyyy/mm/dd:HH24:mi:ss')";
                }
                else
                {
                    val = _connection.Provider.DateEncloser + date.ToString(_connection.Provider.DateFormat) + _connection.Provider.DateEncloser;
                }
            }
            return val;
        }

        /// <summary>
        /// True comes from bool true, an int above zero, or the strings TRUE, T, Y, YES and 1 in
        /// any case. All other values give false, written as the provider's configured false value
        /// inside its bool encloser.
        /// </summary>
        private string formatBoolField(object value)
        {
            var isTrue = false;
            if (value is bool)
            {
                if ((bool)value)
                {
                    isTrue = true;
                }
            }
            else if (value is string)
            {
                var s = value.ToString().ToUpper().Trim();
                if (s == "TRUE" || s == "T" || s == "Y" || s == "YES" || s == "1")
                {
                    isTrue = true;
                }
            }
            else if (value is int)
            {
                if ((int)value > 0)
                {
                    isTrue = true;
                }
            }
            if (isTrue)
            {
                return _connection.Provider.BoolEncloser + _connection.Provider.TrueValue + _connection.Provider.BoolEncloser;
            }
            return _connection.Provider.BoolEncloser + _connection.Provider.FalseValue + _connection.Provider.BoolEncloser;
        }

        /// <summary>
        /// Returns every column of the table, the same list as ColumnNames, rather than only key
        /// columns.
        /// </summary>
        public List<string> KeyNames(string TableName)
        {
            return ColumnNames(TableName);
        }

        #endregion //IDataSource

        /// <summary>
        /// Only creates the caches and the one-minute timer handler; no connection exists until a
        /// provider is applied.
        /// </summary>
        public ODBCConnectionStringConnection(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _Columns = new Dictionary<string, List<DatabaseColumn>>();
            _Tables = new Dictionary<string, DatabaseTable>();
            _Timer = new Timer(60 * 1000);
            _Timer.Elapsed += _Timer_Elapsed;
        }

        /// <summary>
        /// Closes the live connection after more than 30 minutes without access. It skips when
        /// there is no connection, when nothing has touched it since the initial value, or when it
        /// is already closed or broken.
        /// </summary>
        private void _Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_Connection == null)
                return;
            if (_LastAccessTime < DateTime.Now.AddDays(-100))
                return;
            if (_Connection.State == ConnectionState.Broken || _Connection.State == ConnectionState.Closed)
                return;
            var idle = (DateTime.Now - _LastAccessTime).TotalMinutes;
            if (idle > 30)
                _Connection.Close();
        }

        #region Implementation of IDataSource

        /// <summary>
        /// Stores the source and then loads its settings. Inline XML is deserialized directly;
        /// without XML the settings are fetched by database ID, and a missing ID throws. A null
        /// value clears the field and loads nothing.
        /// </summary>
        public ProviderSource Provider
        {
            get
            {
                return _Provider;
            }
            set
            {
                _Provider = value;
                if (value == null)
                    return;
                if (value.XML == null || value.XML.Length == 0)
                {
                    if (value.DatabaseID != null)
                    {
                        SetProvider(value.DatabaseID.Value);
                    }
                    else
                        throw new Exception("Provider settings were not set and the database ID of the provider source is null.");
                }
                else
                {
                    SetProvider(value);
                }
            }
        }

        /// <summary>
        /// Looks up the stored provider source through the container's provider source service and
        /// applies it like one carrying its own XML. Each missing piece throws its own error.
        /// </summary>
        private void SetProvider(int databaseID)
        {
            if (_Container == null)
                throw new Exception("IUnityContainer was not populated.");
            var ps = _Container.Resolve<IProviderSourceProvider>();
            if (ps == null)
                throw new Exception("Unable to resolve the providers database");
            ProviderSource p = ps.Get(databaseID);
            if (p == null)
                throw new Exception("DataSource provider could not be found in the database");
            SetProvider(p);
        }

        /// <summary>
        /// Sets the ODBC Provider properties via the xml string.  If a provider guid is assigned then it will overwrite the properties of the ODBC provider.
        /// </summary>
        private void SetProvider(ProviderSource s)
        {
            if (s != null)
            {
                using (var rdr = new System.IO.StringReader(new string(s.XML)))
                {
                    var serializer = new XmlSerializer(typeof(ODBCConnection));
                    using (var xml = XmlReader.Create(rdr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        _connection = (ODBCConnection)serializer.Deserialize(xml);
                    }
                    ODBCHelper.DatabaseConnectionID = s.DatabaseID.ToString();
                    // Persistent connections are shared through the container's connection store
                    // under the database ID: an existing one is reused, otherwise a new one is
                    // opened and registered. With ID "-1" no connection is assigned here.
                    if (_connection.PersistConnection)
                    {
                        var dcid = ODBCHelper.DatabaseConnectionID;
                        if (dcid != "-1")
                        {
                            var c = _Container.Resolve<IConnectionContainer>();
                            if (c.ConnectionExists(ODBCHelper.DatabaseConnectionID))
                            {
                                _Connection = c.GetConnection(dcid);

                                ODBCHelper.ToLog("Reused Connection " + dcid);
                            }
                            else
                            {
                                _Connection = new OdbcConnection(_connection.ConnectionString);
                                _Connection.Open();
                                c.Add(dcid, _Connection);
                                ODBCHelper.ToLog("Created connection " + dcid);
                            }
                        }
                    }
                    else
                    {
                        _Connection = new OdbcConnection(_connection.ConnectionString);
                        _Connection.Open();
                        ODBCHelper.ToLog("New Connection, not persisting.");
                        _LastAccessTime = DateTime.Now;
                    }
                    // Reading TableNames loads the table cache now, so name formatting works for
                    // later calls.
                    var tbls = TableNames;
                }

                // A provider GUID swaps in the provider's stored definition after the tables are
                // loaded. Any failure is swallowed and the settings from the XML stay.
                if (_connection.Provider != null)
                {
                    if (_connection.Provider.ProviderGUID != null)
                    {
                        try
                        {
                            var sp = _Container.Resolve<IDataProviderProvider>();
                            _connection.Provider = sp.Get(_connection.Provider.ProviderGUID);
                        }
                        catch (System.Exception)
                        {

                            
                        }
                    }
                }


            }
        }

        /// <summary>
        /// Builds connection settings from a DSN, user name and password; the password verb is the
        /// one marked Encrypt. A null argument leaves the current state unchanged.
        /// </summary>
        public void SetDSNConnection(Models.ODBCDSNConnection c)
        {
            if (c == null)
            {
                return;
            }
            _connection = new ODBCConnection();
            _connection.Verbs.Add(new DataProviderVerb { Verb = "Pwd", Encrypt = true, SelectedValue = new string(c.Password) });
            _connection.Verbs.Add(new DataProviderVerb { Verb = "Uid", SelectedValue = c.UserName });
            _connection.Verbs.Add(new DataProviderVerb { Verb = "DSN", SelectedValue = c.DSNName });
            _connection.Provider = c.Provider;
            _connection.CustomSchemaName = c.SchemaName;


            if (c.Provider != null)
            {
                if (c.Provider.ProviderGUID != null)
                {
                    try
                    {
                        var sp = _Container.Resolve<IDataProviderProvider>();
                        _connection.Provider = sp.Get(c.Provider.ProviderGUID);
                    }
                    catch (System.Exception)
                    {


                    }
                }
            }

            // Uses the database ID left in ODBCHelper by the last SetProvider call to decide
            // whether a shared connection can be reused or registered.
            if (c.PersistConnection)
            {
                var dcid = ODBCHelper.DatabaseConnectionID;
                if (dcid != "-1")
                {
                    var conns = _Container.Resolve<IConnectionContainer>();
                    if (conns.ConnectionExists(ODBCHelper.DatabaseConnectionID))
                    {
                        _Connection = conns.GetConnection(dcid);
                    }
                    else
                    {
                        _Connection = new OdbcConnection(_connection.ConnectionString);
                        _Connection.Open();
                        conns.Add(dcid, _Connection);
                    }
                }
            }
            else
            {
                _Connection = new OdbcConnection(_connection.ConnectionString);
                _LastAccessTime = DateTime.Now;
                _Connection.Open();
            }

            // Loads the table cache right away, as SetProvider does.
            var tables = TableNames;
        }
        #endregion //Implementation of IDataSource

        #region IDataSource

        public bool FileNameNeeded
        {
            get
            {
                return false;
            }
        }

        public string FileFilter
        {
            get { return ""; }
        }

        public string DefaultFile
        {
            get { return ""; }
        }

        /// <summary>
        /// Gets the table names from the SQL DataSource and returns them as a list.
        /// </summary>
        public List<string> TableNames
        {
            get
            {
                if (_connection == null)
                {
                    throw new Exception("The database settings were not loaded.  Please verify the connection is configured correctly.");
                }
                _LastAccessTime = DateTime.Now;
                if (_Tables == null)
                {
                    _Tables = new Dictionary<string, DatabaseTable>();
                }
                if (_Tables.Count > 0)
                {
                    return _Tables.Select(k => k.Key).ToList();
                }
                var tbls = ODBCHelper.GetTables(_Connection);
                var queryMyLinqQuery = from order in tbls
                                       orderby order.Name ascending
                                       select order;
                // A table listed twice under the same name keeps its first entry. Tables with no
                // schema take the connection's custom schema name, when one is set.
                foreach (var tmpT in tbls)
                {
                    if (_Tables.ContainsKey(tmpT.Name) == false)
                    {
                        if (string.IsNullOrEmpty(tmpT.Schema))
                        {
                            if (!string.IsNullOrEmpty(_connection.CustomSchemaName))
                            {
                                tmpT.Schema = _connection.CustomSchemaName;
                            }
                        }
                        _Tables.Add(tmpT.Name, tmpT);
                    }
                }
                var n = tbls.Select(k => k.Name).ToList();
                n.Sort();
                return n;
            }
        }

        #endregion //IDataSource

        /// <summary>
        /// Runs a caller-supplied statement without results; errors are logged and rethrown with
        /// the database message only.
        /// </summary>
        public void RunCommand(string sql)
        {
            LogItem("Intg Custom Command: " + sql, Priority.Medium);
            try
            {
                ODBCHelper.RunNonQuery(sql, _Connection);
            }
            catch (System.Exception ex)
            {
                LogItem("Error Custom Command: " + ex.Message, Priority.High, TraceEventType.Error);
                throw new System.Exception("Integration Database update error: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Updates one table: mapped columns listed in KeyColumns become ANDed WHERE conditions and
        /// the rest become SET assignments, all formatted by column type as in Insert. KeyColumns
        /// entries must use the same "Table⇒Column" form as the mapping keys.
        /// </summary>
        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {
            if (!UpdateAllowed)
                return;
            if (insertItems == null)
                return;

            var Tables = new List<string>();
            foreach (var c in insertItems)
            {
                var s = c.Key.Split(new[] { "⇒" }, StringSplitOptions.RemoveEmptyEntries);
                if (s.Length != 2)
                {
                    throw new Exception(c.Key + " is a malformed mapping field.");
                }
                if (!Tables.Contains(s[0]))
                {
                    Tables.Add(s[0]);
                }
            }
            // Keys naming more than one table, or none, throw before any SQL is built.
            if (Tables.Count > 1)
            {
                throw new Exception("ODBC Update cannot update multiple tables.  Create multiple update mappings to perform multiple table update.");
            }
            else if (Tables.Count == 0)
            {
                throw new Exception("ODBC Update failed because 0 tables where mapped.");
            }
            var sql = "";
            sql = "UPDATE " + FormatTableName(Tables[0], _connection.Provider.SchemaNameRequiredOnFields) + " SET ";

            var collist = "";
            var wherelist = "";

            var tb = _Tables.FirstOrDefault(k => k.Key == Tables[0]);
            if (_Columns.Count(k => k.Key == Tables[0]) < 1)
            {
                ColumnNames(Tables[0]);
            }

            var cols = _Columns.FirstOrDefault(k => k.Key == Tables[0]).Value;
            var left = "";
            foreach (var column in cols)
            {
                var colMap = Tables[0] + "⇒" + column.ColumnName;
                if (insertItems.ContainsKey(colMap))
                {
                    left = "";
                    left += FormatTableColumn(Tables[0], column.ColumnName) + "=";
                    var value = insertItems.Single(u => u.Key == colMap).Value;
                    if (column.DataType == typeof(bool) || column.DataType == typeof(Boolean))
                    {
                        if(value == null || value.ToString().Trim() == "")
                        {
                            left += formatBoolField(false);
                        }
                        else
                        {
                            left += formatBoolField(value);
                        }
                    }
                    else if (column.DataType == typeof(DateTime))
                        left += formatDate(value);
                    else if (column.DataType == typeof(string))
                    {
                        if(value == null || value.ToString().Trim() == "")
                        {
                            left += formatString("");
                        }
                        else
                        {
                            left += formatString(value, column.Size);
                        }
                    }
                    else if (column.DataType == typeof(char))
                    {
                        if(value == null || value.ToString().Trim() == "")
                        {
                            left += formatString("");
                        }
                        else
                        {
                            left += formatString(value, column.Size);
                        }
                        
                    }
                    else
                    {
                        if(value == null || value.ToString().Trim() == "")
                        {
                            left += formatNumber(0);
                        }
                        else
                        {
                            left += formatNumber(value);
                        }
                        
                    }
                    // A key column's formatted "column=value" goes into the WHERE list instead of
                    // the SET list, so its value identifies the row rather than changing it.
                    if (KeyColumns.Contains(colMap))
                    {
                        wherelist += " AND ";
                        wherelist += "(" + left + ")";
                    }
                    else
                    {
                        collist += ",";
                        collist += left;
                    }
                }
            }

            // collist starts with a comma and wherelist with " AND ", so Substring(1) and
            // Substring(3) after Trim remove those leading separators. For example " AND (Id=1)
            // AND (Code='A')" becomes "(Id=1) AND (Code='A')".
            sql += collist.Substring(1) + " WHERE " + wherelist.Trim().Substring(3).Trim();
            if (_connection.Provider.SemiColonOnEnd)
                sql += ";";
            LogItem("Intg Writeback: " + sql, Priority.Medium, TraceEventType.Verbose);
            try
            {
                ODBCHelper.RunNonQuery(sql, _Connection);
            }
            catch (System.Exception ex)
            {
                LogItem("Error inserting into database: " + ex.Message, Priority.High, TraceEventType.Error, 1);
                throw new System.Exception("Integration Database update error: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Always true, so the check at the start of Update never skips.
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
