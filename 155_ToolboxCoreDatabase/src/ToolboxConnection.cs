/*
 * Acts as a data source that reads from and writes to a relational database, using a provider name
 * and connection string loaded from master settings and building SQL text by string concatenation.
 * Reads go through GetRecords, which builds a SELECT from SelectionCriteria, runs it through
 * GetRows and renames result columns to "Table⇒Column" using the column cache _Columns. GetColumns
 * fills that cache, and a table must be cached before its columns can be typed for criteria,
 * inserts or updates; the callers here load missing tables on demand through ColumnNames. Writes
 * take dictionaries keyed by "Table⇒Column" and turn each value into a literal with the format
 * helpers, according to the cached column type. The statement then runs through RunNonQuery. Each
 * database call builds a new connection from the Connection property inside its own entity
 * context.
 */
using System.Collections.Generic;
using System;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataSource;
using Microsoft.Win32;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Timers;
using PriraVik.Client.Infrastructure;
using ToolboxCoreDatabase.Models;
using System.Data.Entity.Infrastructure;
using Microsoft.Practices.Prism.Events;
using System.Data.Entity;
using System.Linq;
using System.Globalization;

namespace ToolboxCoreDatabase
{
    /// <summary>
    /// State is kept per instance: the two dictionaries act as schema caches that later reads and
    /// writes depend on, so the same instance should serve related calls.
    /// </summary>
    public class ToolboxConnection: IDataSource
    {
        /// <summary>
        /// Set to the current time whenever GetColumns or GetRecords(SelectionCriteria) is about to
        /// query the database.
        /// </summary>
        DateTime _LastAccessTime = new DateTime(1900,1,1);
        string _ConnectionString;       
        string _ProviderName;
        /// <summary>
        /// Column metadata cache keyed by the table name exactly as passed to GetColumns, with
        /// columns in the order the schema reports them; GetColumns replaces the whole entry on
        /// each call.
        /// </summary>
        Dictionary<string, List<DatabaseColumn>> _Columns;
        /// <summary>
        /// Tables present here get bracketed names from FormatTableName and FormatTableColumn;
        /// Insert adds any table it writes to that is missing, marking it with _CustomTable.
        /// </summary>
        Dictionary<string, DatabaseTable> _Tables;
        System.Timers.Timer _Timer;
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;        
        ILogger _Logger;

        /// <summary>
        /// These enclosers wrap the literals produced by the format helpers and by some GetRecords
        /// criteria; an empty encloser leaves the literal bare, as with numbers and booleans.
        /// </summary>
        string StringEncloser = "'";
        string BoolEncloser = "";
        string DateEncloser = "'";
        string NumericEncloser = "";
        /// <summary>
        /// Minute precision: seconds are dropped both in formatDate output and in the date criteria
        /// of GetRecords; formatDate falls back to DateTime.ToString() when this is blank.
        /// </summary>
        string DateFormat = "yyyy-MM-dd HH:mm";
        /// <summary>
        /// Written by formatBoolField for true and false values in Insert and Update.
        /// </summary>
        string BoolTrueValue = "1";
        string BoolFalseValue = "0";
        /// <summary>
        /// Marker stored in DatabaseTable.Type for tables that Insert registers; Insert writes such
        /// tables' column list as plain "table.column".
        /// </summary>
        string _CustomTable = "Custom_Table_Name";

        /// <summary>
        /// Each read builds a new, unopened connection from the factory registered under
        /// _ProviderName; GetFactory throws if that provider is not registered.
        /// </summary>
        private System.Data.Common.DbConnection Connection { 
            get{
                DbProviderFactory factory = DbProviderFactories.GetFactory(_ProviderName);
                var connection = factory.CreateConnection();
                connection.ConnectionString = _ConnectionString;
                return connection;

            }
        }

        /// <summary>
        /// Returns the affected row count from ExecuteSqlCommand; a failure is logged together with
        /// the SQL text and then rethrown once the context has been disposed.
        /// </summary>
        public int RunNonQuery(string SQL)
        {
            int result = 0;
            Exception rowException = null;
            using (CustomSQLProviderEntities db = new CustomSQLProviderEntities(Connection))
                {
                try
                {
                    result = db.Database.ExecuteSqlCommand(SQL);                                                          
                }
                catch (Exception exc)
                {
                    rowException = exc;
                    string message = "";
                    message = exc.Message;
                    LogMessage(message+"\n "+SQL);
                }
                // Runs after both success and failure of the command, while the context is still
                // open.
                db.SaveChanges();
            }

            // The rethrow happens outside the using block so that the context is disposed before
            // the exception leaves the method.
            if (rowException != null)
            {
                throw rowException;
            }
            return result;
        }

        /// <summary>
        /// Runs arbitrary SQL, loads every returned row into a DataTable and then renames its
        /// columns to the "Table⇒Column" form used by the write methods.
        /// </summary>
        public DataTable GetRows(string SQL)
        {
            System.Data.DataTable dt = new DataTable();
            Exception rowException = null;
            using (CustomSQLProviderEntities db = new CustomSQLProviderEntities(Connection))
                {

                try
                {

                    
                    System.Data.Common.DbConnection conn = db.Database.Connection;
                    // The connection from the Connection property starts closed, and a raw command
                    // needs it open, so it is opened here.
                    if (conn.State != System.Data.ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (System.Data.Common.DbCommand command = conn.CreateCommand())
                    {
                        command.CommandText = SQL;

                        // Run the sql command and read query results into a DataTable
                        using (var result = command.ExecuteReader())
                        {
                            dt.Load(result);
                        }
                    }
                }
                catch (Exception exc)
                {
                    rowException = exc;
                    string message = "";
                    message = exc.Message;
                    LogMessage(message+"\n "+SQL);
                }
            }

            // Any rows loaded before a failure are discarded; the caller only receives the logged
            // exception.
            if (rowException != null)
            {
                throw rowException;
            }

            // A result column whose name matches a cached column becomes "Table⇒Column"; for
            // example ID, cached under Groups, becomes "Groups⇒ID". After the rename the name no
            // longer equals the plain column name, so the first table in _Columns enumeration
            // order that has the column wins. Names with no match go to GetColumnNames, which
            // handles numbered duplicates.
            foreach (DataColumn dc in dt.Columns)
            {
                bool columnMatched = false;
                foreach (KeyValuePair<string, List<DatabaseColumn>> kvp in _Columns)
                {
                    foreach (DatabaseColumn DC in kvp.Value)
                    {
                        if (DC.ColumnName == dc.ColumnName)
                        {
                            dc.ColumnName = kvp.Key + "⇒" + DC.ColumnName;
                            columnMatched = true;
                        }
                    }

                }
                if (columnMatched == false)
                {
                    dc.ColumnName = GetColumnNames(dc.ColumnName);
                }
            }

            return dt;
        }

        /// <summary>
        /// Writes only when a logger exists and reports logging enabled, at low priority under the
        /// "SQL Data Provider" source.
        /// </summary>
        private void LogMessage(string s)
        {
            if (_Logger != null)
            {
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(s, "SQL Data Provider", Priority.Low, 0, TraceEventType.Information);
                }
            }
                    
        }

        /// <summary>
        /// A registered table name is bracketed, so Groups becomes "[Groups]"; an unregistered name
        /// is returned unchanged and untrimmed.
        /// </summary>
        private string FormatTableName(string table)
        {
            if (_Tables != null)
            {
                if (_Tables.ContainsKey(table))
                {
                    KeyValuePair<string, DatabaseTable> tbl = _Tables.Single(x => x.Key == table);
                        const string colEncloserStart = "[";
                        const string colEncloserEnd = "]";
                        string query = "";
                        query += colEncloserStart + table + colEncloserEnd;
                        return query;
                }                
            }            
            return table;
        }

        public bool ParameterizedLookupAllowed
        {
            get
            {
                return true;
            }
        }

        public bool ParameterizedWritebackAllowed
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// For a registered table, ("Groups", " Name ") gives "[Groups].[Name]", trimming only the
        /// column; for an unregistered one it gives "Groups.Name", with both parts trimmed.
        /// </summary>
        private string FormatTableColumn(string table, string column)
        {
            if (_Tables != null)
            {
                if (_Tables.ContainsKey(table))
                {
                    KeyValuePair<string, DatabaseTable> tbl = _Tables.Single(x => x.Key == table);
                        const string colEncloserStart = "[";
                        const string colEncloserEnd = "]";
                        string query = "";
                        query += colEncloserStart + table + colEncloserEnd + ".";
                        query += colEncloserStart + column.Trim() + colEncloserEnd;
                        return query;
                }                
            }           
            return table.Trim()+"."+ column.Trim();
        }

        /// <summary>
        /// Returns a list of all the column names in a given table
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public List<string> ColumnNames(string TableName)
        {
            // Every call goes through GetColumns, so the schema is read again and the cache
            // refreshed; names are sorted with the default string comparer, not in schema order.
            List<DatabaseColumn> cols = GetColumns(TableName);
            List<string> Results = cols.Select(x => x.ColumnName).ToList();
            Results.Sort();
            return Results;
        }

        /// <summary>
        /// Get Columns of a given table and associate it with the TableName in our dictionary
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public List<DatabaseColumn> GetColumns(string TableName)
        {
            List<DatabaseColumn> colCollection = new List<DatabaseColumn>();

            // GetColumns records the access time before touching the database.
            _LastAccessTime = DateTime.Now;
            string SQLTableName = FormatTableName(TableName);

            // "WHERE 1=0" matches no rows, so the reader carries only the result schema, which is
            // all this method needs.
            string SQL = "select * FROM " + SQLTableName + " WHERE 1=0";
            DataTable dtCols = new DataTable();
            Exception rowException = null;
            using (CustomSQLProviderEntities db = new CustomSQLProviderEntities(Connection))
                {

                try
                {
                    System.Data.Common.DbConnection conn = db.Database.Connection;
                    if (conn.State != System.Data.ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (System.Data.Common.DbCommand command = conn.CreateCommand())
                    {
                        command.CommandText = SQL;

                        // Run the sql command and read the schema of the results into a DataTable
                        using (var result = command.ExecuteReader())
                        {
                            // GetSchemaTable returns one row per result column, with ColumnName,
                            // DataType and ColumnSize among its fields.
                            dtCols = result.GetSchemaTable();
                        }
                    }


                                                    
                }
                catch (Exception exc)
                {
                    rowException = exc;
                    string message = "";
                    message = exc.Message;
                    LogMessage(message + "\n " + SQL);
                }
            }
            // This loop also runs after a failure; dtCols is then still the empty table, so
            // nothing is added, and the exception below is thrown before the cache is touched,
            // leaving any earlier entry in place.
            foreach (DataRow R in dtCols.Rows)
            {
                DatabaseColumn DC = new DatabaseColumn();
                DC.ColumnName = R["ColumnName"].ToString();
                DC.DataType = R.Field<Type>("DataType");
                DC.Size =  R.Field<int>("ColumnSize");
                colCollection.Add(DC);

            }

            if (rowException != null)
            {
                throw rowException;
            }

            // The cache key is the raw TableName argument, so callers must later look up the table
            // with exactly the same spelling.
            if (_Columns.ContainsKey(TableName))
            {
                _Columns.Remove(TableName);
            }
            _Columns.Add(TableName, colCollection);

            return colCollection;



        }
        /// <summary>
        /// Get records will return the datatable that results from the SQLString of the command argument
        /// </summary>
        /// <param name="command">Valid SQL string that conforms to the file type of this Data Provider</param>
        /// <returns>Returns a datatable that represents the results of the SQL Command</returns>
        public DataTable GetRecords(string command)
        {

            // Passes straight to GetRows, so the returned columns are renamed in the same way.
            return GetRows(command);

        }

        /// <summary>
        /// GetRecords will return a datatable based on the given search criteria.
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public DataTable GetRecords(SelectionCriteria search)
        {
            // Builds a SELECT from the requested tables, joins, value filters and row limit, runs
            // it through GetRows and returns the renamed result. Unknown tables or columns in the
            // filters throw before any query runs.
            DataTable dt = new DataTable();


                // Ensures every requested table has cached column types before the filters are
                // typed; a schema read failure here propagates unwrapped.
                foreach (Table T in search.RequestedTables)
                {
                    if (!_Columns.ContainsKey(T.Name))
                    {
                        this.ColumnNames(T.Name);
                    }
                }


                if (TableNames.Count==0)
                {
                 throw new Exception("No table mappings exist in the file settings.  Please load settings or select a new data source.");
                }
                if (search == null)
                {
                    throw new Exception("Database search criteria can not be empty or null");
                }
                // A blank primary table is allowed only when at most one table is requested, and
                // this loop then takes that single table's name.
                string primaryTable = search.PrimaryTable;
                if ((search.PrimaryTable == null) || (search.PrimaryTable.Trim() == ""))
                {
                    //some tables don't need primary incase we are asking for one table.
                    if (search.RequestedTables.Count > 1)
                    {
                        throw new Exception("Primary table can not be null or empty when more than one table is selected.");  
                    }
                    foreach (Table T in search.RequestedTables)
                    {
                        primaryTable = T.Name;
                    }
                }


                bool bInitialPass = false;
                bInitialPass = true;
                // One "(" is written per join and each join closes one. With two joins the text
                // becomes "SELECT * FROM (([P] LEFT OUTER JOIN ... ON ...) LEFT OUTER JOIN ... ON
                // ...)", the nested form that some engines require for multiple outer joins.
                string sql = "SELECT * FROM ";

                for (int x = 1; x <= search.Joins.Count; x++)
                {
                    sql = sql + "(";
                }
                sql = sql + FormatTableName(primaryTable);

                string joinQuery = "";
                if (bInitialPass == true)
                {
                    string queryTables = "";
                    foreach (Table T in search.RequestedTables)
                    {
                        queryTables += FormatTableName(T.Name) + ",";
                    }

                    if (search.Joins.Count > 0)
                    {
                        foreach (SelectionJoin S in search.Joins)
                        {
                            string SecondaryJoinCol = FormatTableColumn(S.Secondary.DataSourceName, S.Secondary.ColumName);
                            string PrimaryJoinCol = FormatTableColumn(S.Primary.DataSourceName, S.Primary.ColumName);

                            string SecondaryJoinTable = FormatTableName(S.Primary.DataSourceName);

                            // Each join adds "LEFT OUTER JOIN <table of the join's Primary side>
                            // ON <Secondary column> = <Primary column>" followed by the closing
                            // parenthesis.
                            string Join = " LEFT OUTER JOIN " + SecondaryJoinTable + " ON " + SecondaryJoinCol + " = " + PrimaryJoinCol;
                            joinQuery = joinQuery + Join + ")";
                        }
                    }

                }
                else
                {
                    string queryTables = "";
                    foreach (Table T in search.RequestedTables)
                    {
                        if (T.Name != search.PrimaryTable)
                        {
                            queryTables += FormatTableName(T.Name) + ",";
                        }

                    }

                    if (queryTables.Length > 0)
                    {
                        sql = sql + "," + queryTables.Substring(0, queryTables.Length - 1).Trim() + " ";
                    }

                    if (search.Joins.Count > 0)
                    {
                        foreach (SelectionJoin S in search.Joins)
                        {
                            string SecondaryJoinCol = FormatTableColumn(S.Secondary.DataSourceName, S.Secondary.ColumName);
                            string PrimaryJoinCol = FormatTableColumn(S.Primary.DataSourceName, S.Primary.ColumName);

                            string PrimaryJoinTable = FormatTableName(S.Primary.DataSourceName);

                            string Join = SecondaryJoinCol + " = " + PrimaryJoinCol;
                            if (joinQuery.Length > 0)
                            {
                                joinQuery = joinQuery + " AND " + Join;
                            }
                            else
                            {
                                joinQuery = Join;
                            }
                        }
                        joinQuery = " WHERE " + joinQuery;
                    }



                }

                sql += joinQuery;


                // Values inside one SelectionValue are joined with OR, and separate
                // SelectionValues are joined with AND; the literal syntax depends on the cached
                // type of the target column.
                string criteria = "";
                foreach (SelectionValue kval in search.Values)
                {
                    //find our column type
                    if (!_Columns.ContainsKey(kval.DataSourceName))
                    {
                        throw new Exception(kval.DataSourceName + " does not exist in our column/table collection.  Can not perform lookup.");
                    }

                    // Both the table and the column must already be in _Columns, which limits
                    // filters to tables loaded earlier; otherwise an exception names the missing
                    // item.
                    List<DatabaseColumn> columns = _Columns.Single(x => x.Key == kval.DataSourceName).Value;

                    if (columns.Count(k => k.ColumnName == kval.ColumName) < 1)
                    {
                        throw new Exception(kval.ColumName + " column does not exist in our lookup collection or the database.");
                    }

                    DatabaseColumn kvType = columns.FirstOrDefault(k => k.ColumnName == kval.ColumName);

                    string kvCriteria = "";

                    string colString = FormatTableColumn(kval.DataSourceName, kval.ColumName);
                    // Strings and chars become quoted literals with apostrophes doubled, and null
                    // counts as empty, so O'Neil gives col='O''Neil'.
                    if (kvType.DataType == typeof(String) || kvType.DataType == typeof(char))
                    {
                        foreach (string s in kval.Values)
                        {
                            string tmpStr = "";
                            tmpStr = tmpStr + colString + "=" + StringEncloser + (s ?? "").Replace("'", "''") + StringEncloser;
                            if (kvCriteria.Length > 0)
                            {
                                kvCriteria = kvCriteria.Trim() + " OR ";
                            }
                            kvCriteria += tmpStr;
                        }
                    }
                    else if (kvType.DataType == typeof(DateTime))
                    {
                        foreach (string s in kval.Values)
                        {
                            string tmpStr = "";
                            DateTime test = new DateTime();
                            // A parsed value covering day D gives (col > 'D-1 23:59' AND col <= 'D
                            // 23:59'), ignoring the value's own time of day; values that do not
                            // parse are skipped without error.
                            if (DateTime.TryParse(s, out test))
                            {
                                string d = "";
                                string e = "";
                                d = DateEncloser;
                                e = DateFormat;
                                DateTime start = test.AddDays(-1);
                                DateTime end = new DateTime(start.Year, start.Month, start.Day, 23, 59, 59);
                                DateTime startOfTest = new DateTime(test.Year, test.Month, test.Day, 23, 59, 59);
                                tmpStr = "(" + colString + ">" + d + end.ToString(e) + d + " AND " + colString + " <= " + d + startOfTest.ToString(e) + d + ")";

                                if (kvCriteria.Length > 0)
                                {
                                    kvCriteria = kvCriteria.Trim() + " OR ";
                                }
                                kvCriteria += tmpStr;
                            }

                        }
                    }
                    else if (kvType.DataType == typeof(bool))
                    {
                        foreach (string s in kval.Values)
                        {
                            string d = "";
                            string tmpStr = "";
                            string tmpVal = "";
                            d = BoolEncloser.Trim();
                            // TRUE or YES in any letter case becomes 1 and every other value
                            // becomes 0.
                            if (s.ToUpper() == "TRUE" || s.ToUpper() == "YES")
                            {
                                tmpVal = "1";
                            }
                            else
                            {
                                tmpVal = "0";
                            }

                            tmpStr = "(" + colString + "=" + d + tmpVal + d + ")";
                            if (kvCriteria.Length > 0)
                            {
                                kvCriteria = kvCriteria.Trim() + " OR ";
                            }
                            kvCriteria += tmpStr;
                        }
                    }
                    else
                    {

                        foreach (string s in kval.Values)
                        {
                            string tmpStr = "";
                            string d = "";
                            d = NumericEncloser.Trim();
                            // Other types are treated as numbers through ToNumericLiteral, which
                            // throws for text that is not numeric.
                            tmpStr = "(" + colString + "=" + d + ToNumericLiteral(s) + d + ")";
                            if (kvCriteria.Length > 0)
                            {
                                kvCriteria = kvCriteria.Trim() + " OR ";
                            }
                            kvCriteria += tmpStr;

                        }
                    }

                    if (criteria.Length > 0)
                    {
                        criteria = criteria.Trim() + " AND ";
                    }
                    criteria += kvCriteria;

                }

                // If the SQL already contains " WHERE ", the filter group is ANDed onto it;
                // otherwise a new WHERE clause is started. The whole group is wrapped in
                // parentheses.
                if (criteria.Length > 0)
                {
                    if (sql.ToUpper().Contains(" WHERE "))
                    {
                        sql = sql.Trim() + " AND (" + criteria + ")";
                    }
                    else
                    {
                        sql = sql.Trim() + " WHERE (" + criteria + ")";
                    }
                }
                // The leading SELECT is replaced, so with MaxRows 50 the text "SELECT * FROM ..."
                // becomes "SELECT TOP 50 * FROM ...".
                if (search.MaxRows.HasValue)
                {
                    if (sql.ToUpper().StartsWith("SELECT"))
                    {
                        sql = "SELECT TOP " + search.MaxRows.Value.ToString() + " " + sql.Substring(6).Trim();

                    }
                }
                sql += ";";
                LogItem("Running SQL: " + sql, Priority.Low, TraceEventType.Information, 55);
                _LastAccessTime = DateTime.Now;
                try
                {
                    dt = GetRows(sql);
                }
                catch (Exception exc)
                {
                    LogItem("Error Running SQL\n" + exc.Message, Priority.Low, TraceEventType.Information, 55);
                    // The wrapper exception carries the failing SQL in its message and keeps the
                    // original as its inner exception.
                    throw new Exception("Integration lookup error: " + exc.Message.ToString()+"\n"+sql, exc);

                }
                // Logged at low priority with the default event id.
                LogItem("Rows Returned: " + dt.Rows.Count);

                foreach (DataColumn dc in dt.Columns)
                {
                    bool columnMatched = false;
                    foreach (KeyValuePair<string, List<DatabaseColumn>> kvp in _Columns)
                    {
                        foreach (DatabaseColumn DC in kvp.Value)
                        {
                            if (DC.ColumnName == dc.ColumnName)
                            {
                                dc.ColumnName = kvp.Key + "⇒" + DC.ColumnName;
                                columnMatched = true;
                            }
                        }

                    }
                    if (columnMatched==false)
                    {
                        dc.ColumnName = GetColumnNames(dc.ColumnName);
                    }
                }
                return dt;
            

        }

        private void AddWhere(ref string SQL)
        {
            if (SQL.ToUpper().Contains("WHERE"))
            {
                SQL = SQL + " AND ";
            }
            else
            {
                SQL = SQL + " WHERE ";
            }
        }

        /// <summary>
        /// Resolves numbered duplicates: "ID1" strips the last character to "ID" and collects every
        /// cached "Table⇒ID" in _Columns enumeration order. If AddressBooks and Groups both have
        /// ID, index 1 gives "Groups⇒ID". Only the final character counts as the index, so "ID12"
        /// looks up "ID1" at index 2.
        /// </summary>
        private string GetColumnNames(string s)
        {
            List<string> columnNames = new List<string>();

            string tmp = "";
            // Names shorter than two characters have no base name left once the index is stripped,
            // so they are returned unchanged.
            if (s.Length < 2)
            {
                return s;
            }

            tmp = s.Substring(0, s.Length - 1);
            int iColIndex = 0;
            if (int.TryParse(s.Substring(s.Length - 1), out iColIndex))
            {
                foreach (KeyValuePair<string, List<DatabaseColumn>> kvp in _Columns)
                {
                    foreach (DatabaseColumn DC in kvp.Value)
                    {
                        if (DC.ColumnName == tmp)
                        {
                           columnNames.Add(kvp.Key + "⇒" + DC.ColumnName);
                        }
                    }

                }
                // An index past the collected matches, such as "ID3" with two matching tables,
                // leaves the name unchanged.
                if (columnNames.Count<=iColIndex)
                {
                    return s;
                }
                else
                {
                    return columnNames[iColIndex];

                }
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// LogItem will write a logger message based on the configured settings in the application settings.
        /// </summary>
        /// <param name="message">The message to log.</param>
        /// <param name="p">Log Priority level of the message.</param>
        /// <param name="e">Log event type of the message.</param>
        /// <param name="id">Log id of the message.</param>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {

            // Unlike LogMessage, this uses a different source label, and the caller chooses the
            // priority, event type and id.
            if (_Logger != null)
            {
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(message, "Import Provider Toolbox Database", p, id, e);
                }
            }


        }

        /// <summary>
        /// Insert will create an insert query for a list of values mapped from navigator.
        /// </summary>
        /// <param name="insertItems">A dictionary of column names and their associated mapped values</param>
        public void Insert(Dictionary<string, object> insertItems)
        {
            // A null dictionary is a no-op rather than an error.
            if (insertItems == null)
            {
                return;
            }

            List<string> Tables = new List<string>();
            foreach (KeyValuePair<string, object> kvp in insertItems)
            {
                // "Groups⇒Name" splits into ["Groups","Name"]; a key with no arrow, with two
                // arrows or with an empty side such as "Groups⇒" does not give exactly two parts
                // and throws.
                string[] mapping = kvp.Key.Split(new string[] { "⇒" }, StringSplitOptions.RemoveEmptyEntries);
                if (mapping.Length != 2)
                {
                    throw new Exception(kvp.Key + " is a malformed mapping field.");
                }
                if (!Tables.Contains(mapping[0]))
                {
                    Tables.Add(mapping[0]);
                }
            }


            string colInsert = "";
            string colValues = "";
            // Each distinct table, in first-seen key order, gets its own INSERT statement, run
            // separately.
            foreach (string tbl in Tables)
            {
                colInsert = "";
                colValues = "";
                //for each table we need to grab the columns
                if (_Tables.Count(x => x.Key == tbl) < 1)
                {
                    _Tables.Add(tbl, new DatabaseTable() { Name = tbl, Catalog = "", Schema = "",Type=_CustomTable });
                }
                DatabaseTable dTbl = _Tables.FirstOrDefault(x => x.Key == tbl).Value;
                
                // Loads the schema only when the table is not yet cached, so an existing cache
                // entry is trusted as is.
                if (_Columns.Count(x => x.Key == tbl) < 1)
                {
                    this.ColumnNames(tbl);

                }

                List<DatabaseColumn> columns = _Columns.FirstOrDefault(x => x.Key == tbl).Value;

                // Columns are walked in cached schema order, so the column list follows the table
                // and not the dictionary; keys naming columns the schema lacks are ignored.
                foreach (DatabaseColumn clm in columns)
                {
                    string colMap = tbl + "⇒" + clm.ColumnName;
                    if (insertItems.ContainsKey(colMap))
                    {
                        //we found our mapped column in our columns list
                        colInsert += ",";
                        colValues += ",";
                        // Tables marked custom get an unbracketed "table.column" in the column
                        // list; other tables go through FormatTableColumn.
                        if (dTbl.Type== _CustomTable)
                        {
                            colInsert += tbl + "." + clm.ColumnName;
                        }
                        else 
                        {
                            colInsert += FormatTableColumn(tbl, clm.ColumnName);

                        }
                        

                        object mappedVal = insertItems.Single(u => u.Key == colMap).Value;

                        // The cached column type decides the literal: booleans and strings with no
                        // value become 0 and '', numbers with no value become 0, and dates go
                        // through formatDate whatever the value.
                        if (clm.DataType == typeof(bool) || clm.DataType == typeof(System.Boolean))
                        {
                            if (mappedVal == null || mappedVal.ToString().Trim() == "")
                            {
                                colValues += formatBoolField(false);
                            }
                            else
                            {
                                colValues += formatBoolField(mappedVal);
                            }

                        }
                        else if (clm.DataType == typeof(DateTime))
                        {
                            colValues += formatDate(mappedVal);
                        }
                        else if (clm.DataType == typeof(String)) // System.String
                        {
                            if (mappedVal == null || mappedVal.ToString().Trim() == "")
                            {
                                colValues += formatString("");
                            }
                            else
                            {
                                // The value is cut to the column's schema size before quoting, so
                                // text never exceeds ColumnSize characters.
                                colValues += formatString(mappedVal, clm.Size);
                            }


                        }
                        else if (clm.DataType == typeof(char))
                        {
                            if (mappedVal == null || mappedVal.ToString().Trim() == "")
                            {
                                colValues += formatString("");
                            }
                            else
                            {
                                colValues += formatString(mappedVal, clm.Size);
                            }
                        }
                        else
                        {
                            if (mappedVal == null || mappedVal.ToString().Trim() == "")
                            {
                                colValues += formatNumber(0);
                            }
                            else
                            {
                                colValues += formatNumber( mappedVal);
                            }


                        }

                    }
                }


                string SQLTable = FormatTableName(tbl);
                string insertSQL = "";
                if (dTbl.Type== _CustomTable)
                {
                    // Substring(1) drops the leading comma that each column and value added before
                    // itself.
                    insertSQL = "Insert INTO " + SQLTable + " (" + colInsert.Substring(1) + ") VALUES (" + colValues.Substring(1) + ")";

                }
                else
                {
                                          
                        insertSQL = "Insert INTO " + SQLTable + " (" + colInsert.Substring(1) + ") VALUES (" + colValues.Substring(1) + ")";

                   
                    
                }
                insertSQL += ";";
                // Logged at high priority with event id 45 before execution.
                LogItem("Intg Writeback: " + insertSQL, Priority.High, TraceEventType.Information, 45);

                try
                {
                    this.RunNonQuery(insertSQL);;
                }

                catch (Exception exc)
                {
                    // The rethrown exception carries only the message, not the original as an
                    // inner exception; tables after the failing one are not inserted.
                    LogItem("Error inserting into database: " + exc.Message, Priority.High, TraceEventType.Error);
                    throw new Exception("Integration Database update error: " + exc.Message.ToString());
                }
            }

        }

        /// <summary>
        /// Truncates first and escapes afterwards: with length 5, O'Reilly becomes O'Rei and then
        /// 'O''Rei'. A null value gives an empty quoted literal.
        /// </summary>
        private string formatString(object d, int? length = null )
        {
            if (d == null)
            {
                return StringEncloser+""+StringEncloser;
            }
            string result = d.ToString();            
            if (length != null)
            {
                if (result.Length > length.Value)
                {
                    result = result.Substring(0, length.Value);
                }
                 
            }
            result = result.Replace("'", "''");
            return StringEncloser + result + StringEncloser;

        }

        /// <summary>
        /// A null value is written as 0; anything else must pass ToNumericLiteral or the call
        /// throws.
        /// </summary>
        private string formatNumber(object d)
        {
            if (d == null)
            {
                return NumericEncloser + "0"+ NumericEncloser;

            }

            string result = ToNumericLiteral(d);
            return NumericEncloser + result + NumericEncloser;

        }

        /// <summary>
        /// Uses the invariant culture on both sides, so " 12.50 " gives 12.50 and "1e3" gives 1000.
        /// Thousands separators are not allowed by NumberStyles.Float, so "1,000" throws.
        /// </summary>
        private string ToNumericLiteral(object value)
        {
            decimal number;
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (text == null || !decimal.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                throw new Exception("'" + text + "' is not a valid numeric value.");
            }
            return number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Strings are parsed with the current culture. On failure TryParse sets newDate to
        /// DateTime.MinValue, while non-date, non-string values keep the initial default.
        /// </summary>
        private string formatDate(object d)
        {
            DateTime newDate = new DateTime(1900,1,1);
            if (d is string)
            {
                DateTime.TryParse(d.ToString(), out newDate);
            }
            else if (d is DateTime)
            {
               newDate = (DateTime)d;
            }
            else if (d is DateTime?)
            {
                DateTime? nDate = d as DateTime?;
                if (nDate != null)
                {
                    newDate = nDate.Value;
                }
            }
            string result = "";
            if (DateFormat == null || DateFormat.Trim()=="")
            {
                result = DateEncloser + newDate.ToString() + DateEncloser;
            }
            else
            {
                result = DateEncloser + newDate.ToString(this.DateFormat) + DateEncloser;
            }
            return result;
        }

        /// <summary>
        /// Only bool true, the strings TRUE, T, Y, YES or 1 (trimmed, any letter case) and an int
        /// above zero count as true. Every other value, including other numeric types, writes
        /// BoolFalseValue.
        /// </summary>
        private string formatBoolField(object value)
        {
            bool result = false;
            if (value is bool)
            {
                if ((bool)value == true)
                {
                    result = true;
                }

            }
            else if (value is string)
            {
                string test = value.ToString().ToUpper().Trim();
                if (test == "TRUE" || test == "T" || test == "Y" || test == "YES" || test == "1")
                {
                    result = true;
                }
            }
            else if (value is int)
            {
                if ((int)value > 0)
                {
                    result=true;
                }
            }
            if (result == true)
            {

                return BoolEncloser + BoolTrueValue + BoolEncloser;

            }
            else 
            {
                return BoolEncloser + this.BoolFalseValue + BoolEncloser;

            }
            
        }

        /// <summary>
        /// KeyNames should return a list of all columns in a given table.
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns>Returns a list of columns in the given table name.</returns>
        public List<string> KeyNames(string TableName)
        {
            // Identical to ColumnNames, so it also re-reads the table schema on each call.
            return ColumnNames(TableName);
        }

        /// <summary>
        /// Connection details come from the master column-mapping settings, are read once here and
        /// then reused by the Connection property for every call; both caches start empty.
        /// </summary>
        public ToolboxConnection(IEventAggregator eventAggregator, IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger )
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            
            _Logger = logger;
            _Columns = new Dictionary<string, List<DatabaseColumn>>();
            _Tables = new Dictionary<string, DatabaseTable>();


            PriraVik.Client.Infrastructure.Settings.DatabaseConnection cmConnectionInfo = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
            //We can only retrieve our connection information from the master settings. 
            //This is not a setting that should be pulled from our file.
            cmConnectionInfo.Load(SettingsImplementationLevel.MasterColumnMappings, "");
            _ConnectionString = cmConnectionInfo.ConnectionString;
            _ProviderName = cmConnectionInfo.Provider;

         
        }


        PriraVik.BusinessObjects.ProviderSource _Provider;
        /// <summary>
        /// The value is stored before it is checked, so it stays assigned even when the setter
        /// throws. A provider with empty XML must supply a DatabaseID, which is resolved through
        /// the container.
        /// </summary>
        public PriraVik.BusinessObjects.ProviderSource Provider
        {
            get { return _Provider; }
            set
            {
                _Provider = value;
                if (value == null)
                {
                    return;
                }
                if ((value.XML == null) || (value.XML.Length == 0))
                {
                    if (value.DatabaseID != null)
                    {
                        this.SetProvider(value.DatabaseID.Value);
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
        /// Resolves the provider-source store from the Unity container and loads the entry by id,
        /// throwing a distinct error if the container, the store or the entry is missing.
        /// </summary>
        private void SetProvider(int databaseID)
        {
            if (_Container == null)
            {
                throw new Exception("IUnityContainer was not populated.");
            }
            IProviderSourceProvider provider = _Container.Resolve<IProviderSourceProvider>();
            if (provider == null)
            {
                throw new Exception("Unable to resolve the providers database");
            }
            ProviderSource source = provider.Get(databaseID);
            if (source == null)
            {
                throw new Exception("DataSource provider could not be found in the database");
            }
            SetProvider(source);
        }

        private void SetProvider(PriraVik.BusinessObjects.ProviderSource s)
        {
       

            

        }
        /// <summary>
        /// No file is needed, since the connection comes from settings, so the file-related members
        /// return false or empty strings.
        /// </summary>
        public bool FileNameNeeded
        {
            get { return false; }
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
        /// A fixed list of 25 names, built fresh and sorted on each read rather than read from the
        /// database.
        /// </summary>
        public List<string> TableNames
        {
            get {
                List<string> t = new List<string>();
                t.Add("AddressBooks");
                t.Add("AddressBookAdditionalInformations");
                t.Add("ContactAddresses");
                t.Add("Groups");
                t.Add("LTLItems");
                t.Add("HoldFileItems");
                t.Add("Brokers");
                t.Add("IPDShipments");
                t.Add("Cities");
                t.Add("OpenShipIndexItems");
                t.Add("Countries");
                t.Add("OpenShipmentItems");
                t.Add("States");
                t.Add("Commodities");
                t.Add("ShipmentItems");
                t.Add("Dimensions");
                t.Add("FSMSServers");
                t.Add("HazardousMaterials");
                t.Add("Images");
                t.Add("IORItems");
                t.Add("ReferenceItems");
                t.Add("PickupItems");
                t.Add("Senders");
                t.Add("SmartPostHubs");
                t.Add("WebServicesAccounts");
                t.Sort();
                return t; 
            }
        }

        /// <summary>
        /// RunCommand will run a custom SQL string that is independent of our load and unload takeout settings.
        /// </summary>
        /// <param name="sql"></param>
        public void RunCommand(string sql)
        {
            // Logs the SQL, runs it as a non-query and rethrows any failure as a new exception
            // that keeps only the message.
            LogItem("Intg Custom Command: " + sql);

            try
            {
                this.RunNonQuery(sql);
            }

            catch (Exception exc)
            {
                LogItem("Error Custom Command: " + exc.Message, Priority.High, TraceEventType.Error);
                throw new Exception("Integration Database update error: " + exc.Message.ToString());
            }
        }

        /// <summary>
        /// Update will run an update query for a list of values mapped from navigator.
        /// </summary>
        /// <param name="insertItems">A dictionary of column names and their associated mapped values</param>
        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {

            // UpdateAllowed returns false in this class, so the method returns here without
            // building or running anything.
            if (this.UpdateAllowed == false)
            {
                return;
            }

            if (insertItems == null)
            {
                return;
            }

            // Keys are parsed as in Insert, and malformed keys throw.
            List<string> Tables = new List<string>();
            foreach (KeyValuePair<string, object> kvp in insertItems)
            {
                string[] mapping = kvp.Key.Split(new string[] { "⇒" }, StringSplitOptions.RemoveEmptyEntries);
                if (mapping.Length != 2)
                {
                    throw new Exception(kvp.Key + " is a malformed mapping field.");
                }
                if (!Tables.Contains(mapping[0]))
                {
                    Tables.Add(mapping[0]);
                }
            }


            // An UPDATE may target exactly one table, so zero or several mapped tables throw
            // before any SQL is built.
            if (Tables.Count > 1)
            {
                //we can't update multiple tables in one query... we will need to thread our query run if
                //a user wants to do this.
                throw new Exception("ODBC Update cannot update multiple tables.  Create multiple update mappings to perform multiple table update.");
            }
            if (Tables.Count == 0)
            {
                throw new Exception("ODBC Update failed because 0 tables where mapped.");
            }

            string colInsert = "";
            string InsertQuery = "";
            InsertQuery = "UPDATE " + FormatTableName(Tables[0]) + " SET ";

            string SQL = "";


            DatabaseTable dTbl = _Tables.FirstOrDefault(x => x.Key == Tables[0]).Value;
            if (_Columns.Count(x => x.Key == Tables[0]) < 1)
            {
                this.ColumnNames(Tables[0]);

            }

            List<DatabaseColumn> columns = _Columns.FirstOrDefault(x => x.Key == Tables[0]).Value;

            string whereClause = "";

            // Mapped columns are visited in cached schema order; key columns go into the WHERE
            // clause and all others into SET, with literals formatted exactly as in Insert.
            foreach (DatabaseColumn clm in columns)
            {
                string colMap = Tables[0] + "⇒" + clm.ColumnName;
                if (insertItems.ContainsKey(colMap))
                {
                    //we found our mapped column in our columns list
                    string colCriteria = "";

                    colCriteria = colCriteria + FormatTableColumn(Tables[0], clm.ColumnName) + "=";

                    object mappedVal = insertItems.Single(p => p.Key == colMap).Value;

                    if (clm.DataType == typeof(bool) || clm.DataType == typeof(System.Boolean))
                    {
                        if (mappedVal == null || mappedVal.ToString().Trim() == "")
                        {
                            colCriteria += formatBoolField(false);
                        }
                        else
                        {
                            colCriteria += formatBoolField(mappedVal);
                        }

                    }
                    else if (clm.DataType == typeof(DateTime))
                    {
                        colCriteria += formatDate(mappedVal);
                    }
                    else if (clm.DataType == typeof(String)) // System.String
                    {
                        if (mappedVal == null || mappedVal.ToString().Trim() == "")
                        {
                            colCriteria += formatString("");
                        }
                        else
                        {
                            colCriteria += formatString(mappedVal, clm.Size);
                        }


                    }
                    else if (clm.DataType == typeof(char))
                    {
                        if (mappedVal == null || mappedVal.ToString().Trim() == "")
                        {
                            colCriteria += formatString("");
                        }
                        else
                        {
                            colCriteria += formatString(mappedVal, clm.Size);
                        }
                    }
                    else
                    {
                        if (mappedVal == null || mappedVal.ToString().Trim() == "")
                        {
                            colCriteria += formatNumber(0);
                        }
                        else
                        {
                            colCriteria += formatNumber(mappedVal);
                        }


                    }

                    // KeyColumns must hold the full "Table⇒Column" key for a column to count as a
                    // key.
                    if (KeyColumns.Contains(colMap))
                    {
                        whereClause += " AND ";
                        whereClause = whereClause + "(" + colCriteria+")";

                    }
                    else
                    {
                        colInsert += ",";
                        colInsert += colCriteria;
                    }

                }
            }

            {
                // Key criteria are each prefixed with " AND ", so " AND (a=1) AND (b=2)" is
                // trimmed and stripped of its first three letters to give "(a=1) AND (b=2)".
                SQL = InsertQuery + colInsert.Substring(1) + " WHERE " + whereClause.Trim().Substring(3).Trim();
                SQL += ";";
                LogItem("Intg Writeback: " + SQL);

                try
                {
                    this.RunNonQuery(SQL);
                }
                catch (Exception exc)
                {
                    LogItem("Error inserting into database: " + exc.Message, Priority.High, TraceEventType.Error);
                    throw new Exception("Integration Database update error: " + exc.Message.ToString());
                }
            }

        }

        /// <summary>
        /// UpdateAllowed returns true or false to inform the data manager if this data source can update data to its source.
        /// </summary>
        public bool UpdateAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// InsertAllowed returns true or false to inform the data manager if this data source can insert data into its source.
        /// </summary>
        public bool InsertAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// ReadAllowed returns true or false to inform the data manager if this data source can read data from its source.
        /// </summary>
        public bool ReadAllowed
        {
            get { return true; }
        }
    }

}
