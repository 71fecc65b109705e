/*
 * Implements a MySQL data source that reads rows by building SELECT statements from selection
 * criteria and writes rows back with INSERT and UPDATE statements assembled as text. Setting
 * Provider must come first: it deserializes the connection settings and fills the table cache, and
 * the members that reach the database throw or fail without that connection. ColumnNames caches
 * each table's column list in _Columns, and lookups, inserts and updates read column types from
 * that cache to decide how each value is written. Mapping keys take the form table⇒column
 * throughout, and result columns from lookups are renamed to that form so callers can match them
 * to mappings. All database access goes through MySQLHelper with the connection string from the
 * loaded settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.Import.MySQL.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.BusinessObjects;
using System.Data;

namespace PriraVik.Desktop.Import.MySQL
{
    /// <summary>
    /// Holds per-instance caches of table metadata and column lists, so one instance serves one
    /// configured connection; the table cache is only filled, never cleared, and column lists are
    /// replaced per table.
    /// </summary>
    public class MySQLConnection : IDataSource
    {
        #region Variables

        /// <summary>
        /// Column lists keyed by table name exactly as callers pass it; ColumnNames fills and
        /// replaces entries, and the filter builder, Insert, Update and the result-column renaming
        /// read them.
        /// </summary>
        Dictionary<string, List<DatabaseColumn>> _Columns = null;

        /// <summary>
        /// Tables reported by the server, keyed by name; TableNames fills it once, FormatTableName
        /// and FormatTableColumn use it to decide quoting and the schema prefix, and Insert uses it
        /// to reject unknown tables.
        /// </summary>
        Dictionary<string, Models.DatabaseTable> _Tables = null;

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger = null;
        ProviderSource _Provider = null;
        /// <summary>
        /// Deserialized connection settings; null until Provider is set with usable XML or a
        /// database ID.
        /// </summary>
        Models.MySQLConnection _connection = null;
        
        /// <summary>
        /// Quote characters placed around literals in generated SQL; numbers get none, so 5 is
        /// written as 5 and abc as 'abc'.
        /// </summary>
        private string StringEncloser = "'";
        private string DateEncloser = "'";
        private string NumericEncloser = "";

        private DateTime _LastAccessTime = new DateTime(1900, 1, 1);

        #endregion

        #region Creator
        public MySQLConnection(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _Columns = new Dictionary<string, List<DatabaseColumn>>();
            _Tables = new Dictionary<string, Models.DatabaseTable>();
        }

        ~MySQLConnection() { }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Known tables are backtick-quoted and, when schema is true and the table has a non-blank
        /// schema, prefixed with it: table orders in schema sales gives `sales`.`orders`, or
        /// `orders` with schema false. A name not in _Tables is returned as is, without quotes.
        /// </summary>
        private string FormatTableName(string table, bool schema = true)
        {
            if ((_Tables != null) && (_Tables.ContainsKey(table)))
            {
                // ContainsKey above guarantees exactly one match, since dictionary keys are
                // unique.
                var t = _Tables.Single(k => k.Key == table);

                string quote = "`";
                string endquote = "`";
                string output = "";

                if ((t.Value.Schema != null) && (t.Value.Schema.Trim() != ""))
                {
                    if (schema)
                    {
                        output += quote + t.Value.Schema.Trim() + endquote + ".";
                    }
                }

                output += quote + table + endquote;
                return output;
            }

            return table;
        }

        /// <summary>
        /// Builds a qualified column reference and always includes a non-blank schema: schema
        /// sales, table orders and column id give `sales`.`orders`.`id`. The column name is
        /// trimmed, the table name is not.
        /// </summary>
        private string FormatTableColumn(string table, string column)
        {
            if ((_Tables != null) && (_Tables.ContainsKey(table)))
            {
                var t = _Tables.Single(k => k.Key == table);

                string quote = "`";
                string endquote = "`";
                string output = "";

                if ((t.Value.Schema != null) && (t.Value.Schema.Trim() != ""))
                {
                    output += quote + t.Value.Schema.Trim() + endquote + ".";
                }

                output += quote + table + endquote + ".";
                output += quote + column.Trim() + endquote;
                return output;
            }

            return table;
        }

        /// <summary>
        /// Escapes characters that would end or alter a quoted MySQL literal, using the MySQL
        /// client helper; null becomes an empty string.
        /// </summary>
        private string EscapeValue(string value)
        {
            if (value == null) { return ""; }

            return global::MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Fetches a table's column list from the server, stores it in _Columns and returns the
        /// names in the order received. Throws when Provider has not loaded settings.
        /// </summary>
        public List<string> ColumnNames(string TableName)
        {
            if (this._connection == null)
            {
                throw new Exception("The database settings were not loaded.  Please verify the connection is configured correctly.");
            }

            _LastAccessTime = DateTime.Now;

            List<DatabaseColumn> Columns = new List<DatabaseColumn>();

            // The schema-qualified name is tried first; any failure triggers a second try with the
            // bare table name, and an error from that second try propagates to the caller.
            try
            {
                var secureTable = FormatTableName(TableName, true);
                Columns = MySQLHelper.GetColumns(secureTable, _connection.ConnectionString);
            }
            catch (Exception ex)
            {
                var secureTable = FormatTableName(TableName, false);
                Columns = MySQLHelper.GetColumns(secureTable, _connection.ConnectionString);
            }
            // Removing first keeps Add from throwing on a repeat call, so each call refreshes the
            // cache for that table.
            if (_Columns.ContainsKey(TableName))
            {
                _Columns.Remove(TableName);
            }
            _Columns.Add(TableName, Columns);
            return Columns.Select(k => k.ColumnName).ToList();
        }

        /// <summary>
        /// Builds one SELECT * over the primary table, LEFT OUTER JOINs each joined table, and
        /// turns each SelectionValue into an OR group, ANDing the groups. For name values a and b
        /// plus an active value 1, the WHERE part reads ((name='a' OR name='b') AND ((active=1))),
        /// with qualified column names. The result's columns are then renamed to table⇒column form.
        /// </summary>
        public DataTable GetRecords(SelectionCriteria search)
        {
            DataTable results = new DataTable();

            // Column lists for every requested table are loaded up front because the filter code
            // below looks up column types only in _Columns.
            foreach (Table s in search.RequestedTables)
            {
                if (!_Columns.ContainsKey(s.Name))
                {
                    ColumnNames(s.Name);
                }
            }

            //09/17/2018 - Added to detect zero length tablenames list
            if (TableNames.Count == 0)
            {
                throw new Exception("No table mappings exist in the file settings.  Please load settings or select a new data source.");
            }

            // Make sure required parameters were set
            if (search == null) throw new Exception("Database search criteria can not be empty or null");
            // With no primary table given, a single requested table becomes the primary one; more
            // than one requested table throws.
            string primaryTable = search.PrimaryTable;
            if ((search.PrimaryTable == null) || (search.PrimaryTable.Trim() == ""))
            {
                if (search.RequestedTables.Count > 1)
                {
                    throw new Exception("Primary table can not be null or empty when more than one table is selected.");
                }
                // The loop leaves the name of the one requested table in primaryTable.
                foreach (Table t in search.RequestedTables)
                {
                    primaryTable = t.Name;
                }
            }

            // Build Select Query
            string sql = "SELECT * FROM " + FormatTableName(primaryTable, true);

            // fieldlist is not used yet, but will be for large tables
            string fieldlist = "";
            foreach (Table t in search.RequestedTables)
            {
                fieldlist += FormatTableName(t.Name, true) + ",";
            }

            string joins = "";
            if (search.Joins.Count > 0)
            {
                // Each join attaches the Primary side's table and matches Secondary.column =
                // Primary.column, so the Secondary table has to be the FROM table or joined
                // earlier for the SQL to resolve.
                foreach (SelectionJoin j in search.Joins)
                {
                    string lName = FormatTableColumn(j.Secondary.DataSourceName, j.Secondary.ColumName);
                    string rName = FormatTableColumn(j.Primary.DataSourceName, j.Primary.ColumName);
                    string tblName = FormatTableName(j.Primary.DataSourceName, true);

                    string joinSQL = " LEFT OUTER JOIN " + tblName + " ON " + lName + " = " + rName;
                    joins += joinSQL;
                }
            }

            sql += joins;

            string filters = @"";

            foreach (SelectionValue search_Item in search.Values)
            {
                // A filter column must belong to a table whose columns are cached, normally one of
                // the requested tables; otherwise the lookup stops with an exception before any
                // SQL runs.
                if (!_Columns.ContainsKey(search_Item.DataSourceName))
                {
                    throw new Exception(search_Item.DataSourceName + " does not exist in our column/table collection.  Can not perform lookup.");
                }
                var columns = _Columns.Single(k => k.Key == search_Item.DataSourceName).Value;

                if (columns.Count(k => k.ColumnName == search_Item.ColumName) < 1)
                {
                    throw new Exception(search_Item.ColumName + " column does not exist in our lookup collection or the database.");
                }

                // The cached column's DataType decides the literal form: strings and chars are
                // quoted, DateTimes become a day range, booleans become 1 or 0, and every other
                // type is treated as numeric.
                var colType = columns.FirstOrDefault(k => k.ColumnName == search_Item.ColumName);
                string subFilters = "";
                var cname = FormatTableColumn(search_Item.DataSourceName, search_Item.ColumName);
                // handle string columns
                if ((colType.DataType == typeof(String)) || (colType.DataType == typeof(char)))
                {               
                    foreach (string s in search_Item.Values)
                    {
                        string subFilter = "";
                        // StringEncloser closes the literal opened by the hard-coded quote;
                        // escaping keeps any quote inside the value from ending the literal early.
                        subFilter += cname + @"='" + EscapeValue(s) + StringEncloser;
                        // Values within one SelectionValue are ORed: each new term is preceded by
                        // OR, so two values give a OR b.
                        if (subFilters.Length > 0) { subFilters = subFilters.Trim() + @" OR "; }
                        subFilters += subFilter;
                    }
                }
                else if (colType.DataType == typeof(DateTime))
                {
                    // A value that fails to parse as a date is skipped without error and adds no
                    // term to the OR group.
                    foreach (string s in search_Item.Values)
                    {
                        string subFilter = "";

                        DateTime convertedDate;
                        if (DateTime.TryParse(s, out convertedDate))
                        {
                            string de = this.DateEncloser;
                            DateTime minDate = convertedDate.AddDays(-1);
                            // A value on day D matches the whole calendar day: greater than D-1
                            // 23:59:59 and up to D 23:59:59. The time part of the input is
                            // ignored. Both bounds are written as yyyy-MM-dd HH:mm:ss, whatever
                            // the culture.
                            DateTime dateMax = new DateTime(minDate.Year, minDate.Month, minDate.Day, 23, 59, 59);
                            DateTime datenow = new DateTime(convertedDate.Year, convertedDate.Month, convertedDate.Day, 23, 59, 59);
                            subFilter = "(" + cname + ">" + de + dateMax.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + de + " AND " + cname + @" <= " + de + datenow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + de + ")";

                            if (subFilters.Length > 0) { subFilters = subFilters.Trim() + @" OR "; }
                            subFilters += subFilter;
                        }
                    }
                }
                else if (colType.DataType == typeof(bool))
                {
                    foreach (string s in search_Item.Values)
                    {
                        string subFilter = "";
                        string fValue = "";

                        // Only TRUE or YES (any case) or "1" search for 1. Every other value
                        // searches for 0.
                        if ((s.ToUpper() == "TRUE") || (s.ToUpper() == "YES") || (s.Trim() == "1"))
                        {
                            fValue = "1";
                        }
                        else
                        {
                            fValue = "0";
                        }

                        // Each value becomes (col=1) or (col=0), compared as a number.
                        subFilter = "(" + cname + "=" + fValue + ")";
                        if (subFilters.Length > 0) { subFilters = subFilters.Trim() + @" OR "; }
                        subFilters += subFilter;
                    }
                }
                else
                {
                    foreach (string s in search_Item.Values)
                    {
                        string subFilter = "";
                        // NumericEncloser is empty, so parsed numbers go in unquoted; the else
                        // branch switches to the string quote.
                        string qtChar = this.NumericEncloser.Trim();
                        string fValue = s;
                        decimal numericValue;
                        // Text that parses as a decimal under the current culture is written in
                        // invariant form (no group separators, a dot for decimals). A numeric-typed
                        // column searched with non-numeric text is compared as a quoted, escaped
                        // string.
                        if (decimal.TryParse(s, out numericValue)) { fValue = numericValue.ToString(CultureInfo.InvariantCulture); }
                        else { qtChar = StringEncloser; }

                        // Under an en-US culture, 1,234.50 parses and is written as (col=1234.50),
                        // while abc is written as (col='abc').
                        subFilter = "(" + cname + "=" + qtChar + EscapeValue(fValue) + qtChar + ")";
                        if (subFilters.Length > 0) { subFilters = subFilters.Trim() + @" OR "; }
                        subFilters += subFilter;
                    }
                }

                // Groups from different SelectionValues are joined with AND, and each non-empty
                // group is wrapped in parentheses.
                if (filters.Length > 0) { filters = filters.Trim() + @" AND "; }
                filters += (subFilters.Length > 0) ? "(" + subFilters + ")" : subFilters;
            }

            // Without any filter the query returns every row of the joined tables.
            if (filters.Length > 0) { sql = sql.Trim() + @" WHERE (" + filters + ")"; }
            sql += ";";


            LogItem("Running SQL: " + sql, id: 55);

            // Search Database
            this._LastAccessTime = DateTime.Now;
            // Failures are logged and rethrown with the SQL text appended, keeping the original
            // exception as the inner exception.
            try
            {
                results = MySQLHelper.GetRecords(sql, _connection.ConnectionString);
            }
            catch (Exception ex)
            {
                LogItem("Error Running SQL\n" + ex.Message + "", id: 55);
                throw new Exception("Integration lookup error: " + ex.Message.ToString() + "\n" + sql, ex);
            }

            LogItem("Rows Returned: " + results.Rows.Count.ToString());

            // We only return the first row found at this time
            foreach (DataColumn c in results.Columns)
            {
                // A result column whose name equals a cached column name is renamed table⇒column.
                // After the first rename the new name no longer equals a plain column name, so the
                // first table in _Columns enumeration order that has the column wins.
                bool columnNameUsed = false;

                foreach (var k in _Columns)
                {
                    foreach (var j in k.Value)
                    {
                        if (j.ColumnName == c.ColumnName)
                        {
                            c.ColumnName = k.Key + "⇒" + j.ColumnName;
                            columnNameUsed = true;
                        }
                    }
                }
                // Names left unmatched, such as a name ending in a digit, are tried against
                // GetColumnNames.
                if (!columnNameUsed)
                {
                    c.ColumnName = this.GetColumnNames(c.ColumnName);
                }
            }

            return results;
        }

        /// <summary>
        /// Treats the last character as a zero-based index when it is a digit: the rest of the name
        /// is looked up in every cached table, and the match at that index comes back as
        /// table⇒column. With id cached for orders then customers in _Columns enumeration order,
        /// id1 gives customers⇒id, while id5 or a name without a trailing digit comes back
        /// unchanged. Only one digit is read, so id12 searches for id1 at index 2.
        /// </summary>
        private string GetColumnNames(string s)
        {
            List<string> ColumnList = new List<string>();
            string seekField = "";

            if (s.Length < 2) { return s; }
            seekField = s.Substring(0, s.Length - 1);

            int index = 0;
            if (int.TryParse(s.Substring(s.Length - 1), out index))
            {
                foreach (var k in _Columns)
                {
                    foreach (var j in k.Value)
                    {
                        if (j.ColumnName == seekField)
                        {
                            ColumnList.Add(k.Key + "⇒" + j.ColumnName);
                        }
                    }
                }
                if (ColumnList.Count <= index)
                {
                    return s;
                }
                else
                {
                    return ColumnList[index];
                }
            }
            return s;
        }

        #region Private Methods

        /// <summary>
        /// Writes to the logger only when one was injected and its logging is enabled, under the
        /// source name Import Provider MySQL; id 55 marks SQL text and errors from lookups.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Normal, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if ((_Logger != null) && (this._Logger.LoggingEnabled()))
            {
                this._Logger.Log(message, "Import Provider MySQL", p, id, e);
            }
        }

        #endregion

        #endregion

        #region Add/Update Record Methods

        // Adds or inserts an individual record to the database.
        public void Insert(Dictionary<string, object> insertItems)
        {
            // A null dictionary does nothing. Each key must be table⇒column with both parts
            // non-empty; a key such as orders⇒ or one without the arrow throws before anything is
            // written.
            if (insertItems == null) { return; }

            // Create list of tables in use
            List<string> Tables = new List<string>();
            // Tables are collected in first-seen order, and each gets its own INSERT statement.
            foreach (KeyValuePair<string, object> insertItem in insertItems)
            {
                string[] splitHeader = insertItem.Key.Split(new string[] { "⇒" }, StringSplitOptions.RemoveEmptyEntries);
                if (splitHeader.Length != 2)
                {
                    throw new Exception(insertItem.Key + " is a malformed mapping field.");
                }

                if (!Tables.Contains(splitHeader[0]))
                {
                    Tables.Add(splitHeader[0]);
                }
            }

            // Execute Inserts
            string sql;
            string fieldQuery;
            string valueQuery;
            object Value;

            foreach (string tbl in Tables)
            {
                sql = "";

                // The table must be known from TableNames, which setting Provider fills; unknown
                // names throw.
                if (_Tables.Count(k => k.Key == tbl) < 1)
                {
                    throw new Exception("Writeback table `" + tbl + "` does not exist.");
                }

                var dataTable = _Tables.FirstOrDefault(k => k.Key == tbl);

                // Column metadata is fetched on demand so the types needed for formatting are
                // available.
                if (_Columns.Count(k => k.Key == tbl) < 1)
                {
                    ColumnNames(tbl);
                }

                List<DatabaseColumn> Columns = _Columns.FirstOrDefault(k => k.Key == tbl).Value;

                fieldQuery = "";
                valueQuery = "";

                // We could probably add a stored procedure for tables that didn't accept default values, for now we are going to
                // send the columns and values from the mappings file.

                foreach (DatabaseColumn c in Columns)
                {
                    // Check insertItems for value based on table and column name
                    string colMap = tbl + "⇒" + c.ColumnName;
                    // Only columns that exist in the table and have a mapping key are written, in
                    // the table's column order; mapping keys for columns the table lacks are
                    // ignored.
                    if (insertItems.ContainsKey(colMap))
                    {
                        // Every entry starts with a comma; Substring(1) below removes the first
                        // one.
                        fieldQuery += ",";
                        valueQuery += ",";

                        fieldQuery += FormatTableColumn(tbl, c.ColumnName);

                        Value = insertItems.Single(u => u.Key == colMap).Value;

                        // Blank or null booleans store false, blank strings and chars store '',
                        // and blank numbers store 0; dates go straight to formatDate, which
                        // supplies its own default.
                        if ((c.DataType == typeof(System.Boolean)) || (c.DataType == typeof(System.Boolean)))
                        {
                            if ((Value == null) || (Value.ToString().Trim() == ""))
                            {
                                valueQuery += formatBoolField(false);
                            }
                            else
                            {
                                valueQuery += formatBoolField(Value);
                            }
                        }
                        else if ((c.DataType == typeof(System.DateTime)))
                        {
                            valueQuery += formatDate(Value);
                        }
                        else if ((c.DataType == typeof(System.String)))
                        {
                            if ((Value == null) || (Value.ToString().Trim() == ""))
                            {
                                valueQuery += formatString("");
                            }
                            else
                            {
                                // Strings longer than the column Size are cut to fit before
                                // escaping.
                                valueQuery += formatString(Value, c.Size);
                            }
                        }
                        else if ((c.DataType == typeof(System.Char)))
                        {
                            if ((Value == null) || (Value.ToString().Trim() == ""))
                            {
                                valueQuery += formatString("");
                            }
                            else
                            {
                                valueQuery += formatString(Value, c.Size);
                            }
                        }
                        else
                        {
                            if ((Value == null) || (Value.ToString().Trim() == ""))
                            {
                                valueQuery += formatNumber(0);
                            }
                            else
                            {
                                valueQuery += formatNumber(Value);
                            }
                        }
                    }
                }

                // The field list and the value list stay aligned because both grow inside the same
                // loop.
                sql = @"Insert INTO " + FormatTableName(tbl, true) + "(" + fieldQuery.Substring(1) + ") VALUES (" + valueQuery.Substring(1) + @")";


                LogItem("Intg Writeback: " + sql);
                // Insert into database
                try
                {
                    MySQLHelper.RunNonQuery(sql, _connection.ConnectionString);
                }
                catch (Exception ex)
                {
                    LogItem("Error inserting into database: " + ex.Message, Priority.High, TraceEventType.Error);
                    // The rethrown exception carries only the message; the SQL itself went to the
                    // log above.
                    throw new Exception("Integration Database update error: " + ex.Message.ToString());
                }
            }
        }

        /// <summary>
        /// The value is cut to the column Size first, and then escaped. So "O'Neil" is stored as
        /// O'Neil. null gives ''.
        /// </summary>
        private string formatString(object d, int? length = null)
        {
            if (d == null) { return StringEncloser + StringEncloser; }

            string fString = d.ToString();

            if ((length.HasValue) && (fString.Length > length.Value))
            {
                fString = fString.Substring(0, length.Value);
            }

            return (StringEncloser + EscapeValue(fString) + StringEncloser);
        }

        /// <summary>
        /// Text that parses as a decimal under the current culture is written without quotes in
        /// invariant form (no group separators, a dot for decimals). Anything else is quoted and
        /// escaped as a string.
        /// </summary>
        private string formatNumber(object d)
        {
            if (d == null) return "0";

            string value = d.ToString();
            decimal numericValue;
            if (!decimal.TryParse(value, out numericValue))
            {
                return StringEncloser + EscapeValue(value) + StringEncloser;
            }

            return numericValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Accepts a string, DateTime or nullable DateTime; null and other types give 1900-01-01
        /// 00:00:00, and a string that fails to parse gives DateTime.MinValue because TryParse
        /// resets its output. The result is enclosed with DateEncloser.
        /// </summary>
        private string formatDate(object d)
        {
            DateTime val = new DateTime(1900, 1, 1);
            if (d is string)
            {
                DateTime.TryParse(d.ToString(), out val);
            }
            else if (d is DateTime)
            {
                val = (DateTime)d;
            }
            else if (d is DateTime?)
            {
                if (((DateTime?)d).HasValue)
                {
                    val = ((DateTime?)d).Value;
                }
            }

            return this.DateEncloser + val.ToString("yyyy-MM-dd HH:mm:ss") + DateEncloser;
        }

        /// <summary>
        /// Returns the SQL literal true or false. True comes from a bool true, an int above 0, or a
        /// string that trims and upper-cases to TRUE, T, Y, YES or 1; every other type, such as
        /// long or decimal, gives false.
        /// </summary>
        private string formatBoolField(object value)
        {
            bool fVal = false;

            if (value is bool)
            {
                if ((bool)value == true)
                {
                    fVal = true;
                }
            }
            else if (value is string)
            {
                string toStr = value.ToString().ToUpper().Trim();

                if (
                    (toStr == "TRUE") ||
                    (toStr == "T") ||
                    (toStr == "Y") ||
                    (toStr == "YES") ||
                    (toStr == "1"))
                {
                    fVal = true;
                }
            }
            else if (value is int)
            {
                if ((int)value > 0)
                {
                    fVal = true;
                }
            }

            // For security, if the value is false, the default in the mappings file should be false.  We don't do it here for that reason
            // as well.

            if (fVal)
            {
                return "true";
            }
            return "false";
        } 

        #endregion

        #region Other

        /// <summary>
        /// Offers every column of the table as a candidate key and, as a side effect, refreshes
        /// that table's cached column list.
        /// </summary>
        public List<string> KeyNames(string TableName)
        {
            return ColumnNames(TableName);
        }

        #endregion

        #region Properties

        /// <summary>
        /// A source with XML settings is deserialized directly; without XML the stored source is
        /// loaded by DatabaseID and its XML is used, and a null ID throws. The getter returns the
        /// value that was set, not the one loaded from the database. Setting null only clears the
        /// property and leaves earlier settings and caches in place.
        /// </summary>
        public PriraVik.BusinessObjects.ProviderSource Provider
        {
            get
            {
                return this._Provider;
            }
            set
            {
                this._Provider = value;
                if (value == null)
                {
                    return;
                }
                // An empty XML array counts as missing settings.
                if ((value.XML == null) || (value.XML.Length == 0))
                {
                    if (value.DatabaseID != null)
                    {
                        SetProvider(value.DatabaseID.Value);
                        return;
                    }
                    else
                    {
                        throw new Exception("Provider settings were not set and the database ID of the provider source is null.");
                    }
                }
                else
                {
                    SetProvider(value);
                }
            }
        }

        /// <summary>
        /// Resolves the provider store from the Unity container and loads the source by ID; a
        /// missing container, store or record throws.
        /// </summary>
        private void SetProvider(int databaseID)
        {
            if (_Container == null)
            {
                throw new Exception("IUnityContainer was not populated.");
            }
            IProviderSourceProvider providerSourceDatabase = _Container.Resolve<IProviderSourceProvider>();

            if (providerSourceDatabase == null)
            {
                throw new Exception("Unable to resolve the providers database");
            }

            ProviderSource databaseProvider = providerSourceDatabase.Get(databaseID);
            if (databaseProvider == null)
            {
                throw new Exception("DataSource provider could not be found in the database");
            }

            SetProvider(databaseProvider);
        }

        private void SetProvider(ProviderSource s)
        {
            if (s == null)
                return;

            // XML is a character array turned into a string for the serializer, and it has to
            // describe a Models.MySQLConnection.
            using (StringReader sr = new StringReader(new string(s.XML)))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Models.MySQLConnection));
                _connection = ((Models.MySQLConnection)xmlSerializer.Deserialize(sr));

                _LastAccessTime = DateTime.Now;
                // Reading TableNames here contacts the server and fills the table cache right
                // after the settings load.
                var x = TableNames;
            }
        }

        /// <summary>
        /// These capability flags are constant and always report true.
        /// </summary>
        public Boolean ParameterizedLookupAllowed
        {
            get { return true; }
        }

        public Boolean ParameterizedWritebackAllowed
        {
            get { return true; }
        }

        /// <summary>
        /// Queries the server only while _Tables is empty; afterwards it returns the cached keys,
        /// so tables created later are not seen by this instance. When several entries share a
        /// name, only the first is cached.
        /// </summary>
        public List<string> TableNames
        {
            get
            {
                if (this._connection == null)
                {
                    throw new Exception("The database settings were not loaded.  Please verify the connection is configured correctly.");
                }

                this._LastAccessTime = DateTime.Now;

                if (this._Tables == null)
                {
                    this._Tables = new Dictionary<string, Models.DatabaseTable>();
                }

                if (this._Tables.Count > 0)
                {
                    return _Tables.Select(k => k.Key).ToList();
                }

                List<Models.DatabaseTable> tables = MySQLHelper.GetTables(_connection.ConnectionString);

                tables.OrderBy(k => k.Name);

                foreach (Models.DatabaseTable t in tables)
                {
                    if (!this._Tables.ContainsKey(t.Name))
                    {
                        this._Tables.Add(t.Name, t);
                    }
                }

                return tables.Select(k => k.Name).ToList();
            }
        }

        #endregion

        #region Updates

        /// <summary>
        /// Builds one UPDATE for a single table: every mapped column goes into SET, and each mapped
        /// column also listed in KeyColumns as table⇒column adds the same column=value text to
        /// WHERE. With integer columns, orders⇒id=7 and orders⇒qty=2 and key orders⇒id give UPDATE
        /// `orders` SET `orders`.`id`=7,`orders`.`qty`=2 WHERE (`orders`.`id`=7).
        /// </summary>
        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {
            if (!this.UpdateAllowed )
            {
                return;
            }

            if (insertItems == null) { return; }

            // Create list of tables in use
            List<string> Tables = new List<string>();
            foreach (KeyValuePair<string, object> insertItem in insertItems)
            {
                string[] splitHeader = insertItem.Key.Split(new string[] { "⇒" }, StringSplitOptions.RemoveEmptyEntries);
                if (splitHeader.Length != 2)
                {
                    throw new Exception(insertItem.Key + " is a malformed mapping field.");
                }

                if (!Tables.Contains(splitHeader[0]))
                {
                    Tables.Add(splitHeader[0]);
                }
            }
            // Mappings that span two tables are rejected, and an empty dictionary reaches the
            // zero-table check and throws.
            if (Tables.Count > 1)
            {
                throw new Exception("ODBC Update cannot update multiple tables.  Create multiple update mappings to perform multiple table update.");
            }
            if (Tables.Count == 0)
            {
                throw new Exception("ODBC Update failed because 0 tables where mapped.");
            }

            // Execute Inserts
            string sql = @"UPDATE " + FormatTableName(Tables[0], true) + " SET ";
            string fieldQuery = "";
            string whereQuery = "";

            var dataTable = _Tables.FirstOrDefault(k => k.Key == Tables[0]);

            // Column metadata is fetched on demand, as in Insert, so the value formatting below
            // has types.
            if (_Columns.Count(k => k.Key == Tables[0]) < 1)
            {
                ColumnNames(Tables[0]);
            }

            List<DatabaseColumn> Columns = _Columns.FirstOrDefault(k => k.Key == Tables[0]).Value;
            object Value;

            foreach (DatabaseColumn c in Columns)
            {
                string colMap = Tables[0] + "⇒" + c.ColumnName;
                if (insertItems.ContainsKey(colMap))
                {
                    // The leading comma is removed by Substring(1) when the statement is
                    // assembled.
                    fieldQuery += ",";
                    string valStr = "";
                    valStr = valStr + FormatTableColumn(Tables[0], c.ColumnName) + "=";

                    Value = insertItems.Single(p => p.Key == colMap).Value;

                    if ((c.DataType == typeof(System.Boolean)) || (c.DataType == typeof(System.Boolean)))
                    {
                        if ((Value == null) || (Value.ToString().Trim() == ""))
                        {
                            valStr += formatBoolField(false);
                        }
                        else
                        {
                            valStr += formatBoolField(Value);
                        }
                    }
                    else if ((c.DataType == typeof(System.DateTime)))
                    {
                        valStr += formatDate(Value);
                    }
                    else if ((c.DataType == typeof(System.String)))
                    {
                        if ((Value == null) || (Value.ToString().Trim() == ""))
                        {
                            valStr += formatString("");
                        }
                        else
                        {
                            valStr += formatString(Value, c.Size);
                        }
                    }
                    else if ((c.DataType == typeof(System.Char)))
                    {
                        if ((Value == null) || (Value.ToString().Trim() == ""))
                        {
                            valStr += formatString("");
                        }
                        else
                        {
                            valStr += formatString(Value, c.Size);
                        }
                    }
                    else
                    {
                        if ((Value == null) || (Value.ToString().Trim() == ""))
                        {
                            valStr += formatNumber(0);
                        }
                        else
                        {
                            valStr += formatNumber(Value);
                        }
                    }

                    fieldQuery += valStr;

                    // Key values go into WHERE exactly as formatted for SET, so a key column has
                    // to be mapped to take part in the match.
                    if (KeyColumns.Contains(colMap))
                    {
                        whereQuery += " AND ";
                        whereQuery = whereQuery + "(" + valStr + ")";
                    }
                }
            }

            // whereQuery starts with " AND "; trimming gives "AND (...)", Substring(3) drops the
            // AND, and the last Trim leaves "(a=1) AND (b=2)" for two keys.
            sql += fieldQuery.Substring(1) + " WHERE " + whereQuery.Trim().Substring(3).Trim();

            LogItem("Intg Writeback: " + sql);
            // Insert into database
            try
            {
                MySQLHelper.RunNonQuery(sql, _connection.ConnectionString);
            }
            catch (Exception ex)
            {
                LogItem("Error inserting into database: " + ex.Message, Priority.High, TraceEventType.Error);
                throw new Exception("Integration Database update error: " + ex.Message.ToString());
            }
        }

        #endregion

        #region Properties

        public Boolean UpdateAllowed
        {
            get { return true; }
        }

        public Boolean InsertAllowed
        {
            get { return true; }
        }

        public Boolean ReadAllowed
        {
            get { return true; }
        }

        #endregion

        #region Custom Searches

        /// <summary>
        /// Runs caller-supplied SQL as is, with no table checks and no column renaming; Provider
        /// must have been set so a connection string exists.
        /// </summary>
        public DataTable GetRecords(string sql)
        {
            DataTable results = new DataTable();

            LogItem("Running SQL: " + sql, id: 55);

            // Search Database
            this._LastAccessTime = DateTime.Now;
            try
            {
                results = MySQLHelper.GetRecords(sql, _connection.ConnectionString);
            }
            catch (Exception ex)
            {
                LogItem("Error Running SQL\n" + ex.Message + "", id: 55);
                throw new Exception("Integration lookup error: " + ex.Message.ToString() + "\n" + sql, ex);
            }

            LogItem("Rows Returned: " + results.Rows.Count.ToString());

            return results;
        }

        /// <summary>
        /// This source needs no file, so the file name flag is false and the filter and default
        /// file are empty.
        /// </summary>
        public Boolean FileNameNeeded
        {
            get
            {
                return false;
            }
        }

        public string FileFilter
        {
            get
            {
                return "";
            }
        }

        public string DefaultFile
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Executes caller-supplied SQL that returns no rows; errors are logged at high priority
        /// and rethrown with the message only.
        /// </summary>
        public void RunCommand(string sql)
        {
            LogItem("Intg Custom Command: " + sql);
            
            // Insert into database
            try
            {
                MySQLHelper.RunNonQuery(sql, _connection.ConnectionString);
            }
            catch (Exception ex)
            {
                LogItem("Error Custom Command: " + ex.Message, Priority.High, TraceEventType.Error);
                throw new Exception("Integration Database update error: " + ex.Message.ToString());
            }
        }

        #endregion

    }
}
