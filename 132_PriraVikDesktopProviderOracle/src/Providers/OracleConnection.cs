using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Desktop.Provider.Oracle.Container;
using PriraVik.Desktop.Provider.Oracle.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Provider.Oracle.Providers
{
    // https://docs.oracle.com/database/121/ODPNT/toc.htm

    public class OracleConnection : IDataSource
    {
        private IEventAggregator _EventAggregator; 
        /// <summary>
        /// Resolves the provider-source lookup and the shared Oracle connection container.
        /// </summary>
        private IUnityContainer _Container;
        /// <summary>
        /// May be null; LogItem checks it before every write.
        /// </summary>
        private ILogger _Logger;
        private DateTime _LastAccessTime = new DateTime(1900, 1, 1);
        public OracleConnection(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger) {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            // Both caches compare keys ignoring case, so "hr.emp" and "HR.EMP" reach the same
            // entry through ContainsKey or the indexer.
            _Columns = new Dictionary<string, List<DatabaseColumn>>(StringComparer.InvariantCultureIgnoreCase);
            _Tables = new Dictionary<string, DatabaseTable>(StringComparer.InvariantCultureIgnoreCase);
        }
        ~OracleConnection()
        {
        }
        public string Owner { get; set; }
        /// <summary>
        /// The capability flags return fixed values and do not depend on the loaded settings.
        /// </summary>
        public bool InsertAllowed { get { return true; } }
        public bool ParameterizedLookupAllowed { get { return true; } }
        public bool ParameterizedWritebackAllowed { get { return true; } }
        /// <summary>
        /// The single quote encloses string and date literals. formatString removes it from values,
        /// while formatNumber and the WHERE builder double it.
        /// </summary>
        private string StringEncloser = "'";
        private string DateEncloser = "'";
        /// <summary>
        /// Empty, so numeric literals are written bare; GetRecords trims it before use.
        /// </summary>
        private string NumericEncloser = "";
        /// <summary>
        /// Takes the place of the dot between owner and table inside mapping keys and renamed
        /// result columns. For example, "HR" + OwnerTableRenameCharacter + "EMP" is turned back
        /// into "HR.EMP" whenever a key becomes a SQL table name.
        /// </summary>
        private string OwnerTableRenameCharacter = "\u2022";
        /// <summary>
        /// -1 means no database ID is known yet. It also decides whether the table cache file is
        /// deleted after it is written.
        /// </summary>
        private int _ProviderID = -1;

        private ProviderSource _Provider;
        public ProviderSource Provider
        {
            get
            {
                return _Provider;
            }
            set
            {
                // Stored before any loading, so the getter returns the value even if loading below
                // throws.
                _Provider = value;
                if (value == null) return;
                // With no serialized settings, the settings must come from the stored provider
                // record found by DatabaseID; without an ID there is nothing to load.
                if ((value.XML == null || value.XML.Length ==0) ) {
                    if (value.DatabaseID != null) SetProvider(value.DatabaseID.Value);
                    else throw new Exception("Provider settings were not set and the database ID of the provider source is null.");

                }
                else SetProvider(value);
            }
        }
        /// <summary>
        /// Deserializes the settings into _connection and, in container mode, makes sure one open
        /// connection is registered for this database ID.
        /// </summary>
        private void SetProvider(ProviderSource s)
        {
            if (s!=null)
            {
                // The settings are held as characters and turned into a string for XmlSerializer.
                using (StringReader str = new StringReader(new string(s.XML)))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(ConnectionModel));
                  
                    _connection = (ConnectionModel)xml.Deserialize(str);
                    _LastAccessTime = DateTime.Now;
                    IOracleConnectionContainer con = _Container.Resolve<IOracleConnectionContainer>();
                    // DatabaseID must have a value here; reading Value on an empty nullable throws
                    // InvalidOperationException.
                    var key = s.DatabaseID.Value.ToString();
                    if (_connection.UseContainers)
                    {
                        // Only the first load for an ID opens and registers a connection. Later
                        // loads reuse the registration, and ActiveConnection then recovers the ID
                        // from the helper.
                        if (!con.ConnectionExists(key))
                        {
                            // Opened immediately, so bad connection settings fail while Provider
                            // is being assigned rather than on the first query.
                            global::Oracle.ManagedDataAccess.Client.OracleConnection connection = new global::Oracle.ManagedDataAccess.Client.OracleConnection(_connection.ConnectionString);
                            connection.Open();
                            con.Add(key, connection);
                            _ProviderID = s.DatabaseID.Value;
                            // Publishes the ID through the helper's static field, which every
                            // instance shares.
                            Oracle.ConnectionHelper.OracleConnectionHelper.DataBaseID = key;
                        }
                    }
                    // Reading TableNames fills _Tables from the cache file or the database right
                    // after the settings load; the empty block only discards the result.
                    if (TableNames != null) { }
                } 
            }
        }
        /// <summary>
        /// Fetches the stored provider record by ID and loads it through the overload above; each
        /// missing dependency or record throws.
        /// </summary>
        private void SetProvider(int databaseID)
        {
            if (_Container == null) throw new Exception("IUnityContainer was not populated.");
            // first load the database for access to the file path
            var provider = _Container.Resolve<IProviderSourceProvider>();
            if (provider == null) throw new Exception("Unable to resolve the providers database");
            var provSource = provider.Get(databaseID);
            if (provSource == null) throw new Exception("DataSource provider could not be found in the database");
            _ProviderID = databaseID;
            // Shared through the helper so ActiveConnection in any instance can recover the ID.
            Oracle.ConnectionHelper.OracleConnectionHelper.DataBaseID = _ProviderID.ToString();
            SetProvider(provSource);
         }

        public bool ReadAllowed
        { get { return true; } }
        /// <summary>
        /// Override TableNames
        /// </summary>
        public List<string> TableNames
        {
            get
            {
                // Provider must have been assigned and deserialized before tables can be listed.
                if (_connection == null)
                {
                    throw new Exception("The database settings were not loaded.  Please verify the connection is configured correctly.");

                }
                _LastAccessTime = DateTime.Now;
                if (_Tables == null) _Tables = new Dictionary<string, DatabaseTable>();
                // After the first load, names come from the cache keys, so tables added to the
                // database later are not listed by this instance.
                if (_Tables.Count > 0) return _Tables.Select(k => k.Key).ToList();

                // Names returned here are already owner-prefixed, for example "HR.EMP", and that
                // form is the cache key.
                var tables = GetTables(_connection.ConnectionString);
                // add tables to our collection, the tables with owner prefixed are correctly formed in the collection
                foreach (var row in tables)
                    if (!_Tables.ContainsKey(row.Name)) _Tables.Add(row.Name, row);
                
                // The first call returns names in GetTables order; later calls return them in
                // dictionary order.
                return tables.Select(k => k.Name).ToList();
            }
        }
        private Dictionary<string, DatabaseTable> _Tables;
        /// <summary>
        /// Get tables from the Oracle datasource
        /// </summary>
        /// <param name="connectionString">connection string</param>
        /// <returns>list of selected tables</returns>
        private List<DatabaseTable> GetTables(string connectionString)
        {
            var table = new DataTable();
            Exception ex = null;
            var records = new List<DatabaseTable>();
            // Cache file per database, for example ID 7 gives "TABLES-7.cfg" under the helper's
            // path.
            var file = Oracle.ConnectionHelper.OracleConnectionHelper.Path + "TABLES-"+_ProviderID + ".cfg";
            // Field separator for the cache file; it must match between the reader and the writer
            // below.
            var separator = "~|~";
            // try to validate table are correct
            try
            {
                if (File.Exists(file))
                {
                    // A cache file counts as fresh when it was created within the last 24 hours;
                    // an older one is deleted and rebuilt from the database.
                    if (File.GetCreationTime(file) >= DateTime.Now.AddDays(-1))
                    {
                        var lines = File.ReadAllLines(file);
                        foreach (var l in lines)
                        {
                            // Each line needs four fields in the order Catalog, Name, Schema,
                            // Type. A short line throws IndexOutOfRangeException, which is caught
                            // below, and then the query runs.
                            var rl = l.Split(new[] { separator }, StringSplitOptions.None);
                            records.Add(new DatabaseTable() { Catalog = rl[0], Name = rl[1], Schema = rl[2], Type = rl[3] });
                        }
                        Oracle.ConnectionHelper.OracleConnectionHelper.ToLog("GetTables: From File.");
                        return records;
                    }
                    else File.Delete(file);
                }

            }
            catch (Exception wex)
            {
                // Read failures are only logged, so the method falls back to querying ALL_TABLES.
                Oracle.ConnectionHelper.OracleConnectionHelper.ToLog("GetTables: " + wex.Message);
            }
            try
            {
                // Lists the tables of the configured owner. Quotes in the owner name are doubled,
                // so O'X becomes 'O''X', and a null owner is compared as an empty string.
                var command = "Select OWNER, TABLE_NAME, TABLESPACE_NAME From ALL_TABLES WHERE OWNER = '" + (_connection.CatalogOwner ?? "").Replace("'", "''") + "' Order by TABLE_NAME";
                table = PriraVik.Desktop.Provider.Oracle.ConnectionHelper.OracleConnectionHelper.GetOracleRecords(command,this.ActiveConnection);
            }
            catch (Exception fex) { ex = fex; }
            // Query failures reach the caller unchanged, and no cache file is written.
            if (ex != null) throw ex;
            if (table != null)
            {
                // Overwrites any existing cache file for this database.
                StreamWriter writer = new StreamWriter(file);
                try
                {
                    foreach (DataRow row in table.Rows)
                    {
                        var r = new DatabaseTable();
                        r.Type = "Table";
                        bool HasTableName = false;
                        bool HasOwner = false;
                        // The tablespace name is kept in Catalog.
                        if (table.Columns.Contains("TABLESPACE_NAME") && row["TABLESPACE_NAME"] != null)
                        {
                            r.Catalog = row.Field<string>("TABLESPACE_NAME");

                        }
                        if (table.Columns.Contains("TABLE_NAME") && row["TABLE_NAME"] != null)
                        {
                            r.Name = row.Field<string>("TABLE_NAME");
                            HasTableName = true;
                        }
                        if (table.Columns.Contains("OWNER") && row["OWNER"] != null)
                        {
                            r.Schema = row.Field<string>("OWNER");
                            HasOwner = true;
                        }
                        if (HasOwner)
                        {
                            if (HasTableName)
                            { // if the table has an OWNER prefix this to the table
                                // Owner HR and table EMP give "HR.EMP", the name used in every
                                // later lookup and statement.
                                r.Name = r.Schema + "." + r.Name;
                            }
                        }

                        records.Add(r);
                        // Written in the same four-field layout the reader splits.
                        writer.WriteLine(r.Catalog + separator + r.Name + separator + r.Schema + separator + r.Type);
                    }
                }
                finally
                {
                    writer.Dispose();
                }

            }
            PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(file);
            // With no provider ID the file name holds -1 and belongs to no database, so the file
            // is removed after use.
            if (_ProviderID == -1)
                File.Delete(file);
            // Fresh results are sorted by the prefixed name; results read from the cache file are
            // returned in file order.
            return records.OrderBy(k => k.Name).ToList();

        }

        public bool UpdateAllowed { get { return true; } }
        /// <summary>
        /// Keyed by table name. DataType and Size in each entry decide how a value is quoted,
        /// truncated or converted.
        /// </summary>
        private Dictionary<string, List<DatabaseColumn>> _Columns; // we use db columns instead of just strings so we have access to data types
        /// <summary>
        /// Get column names 
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public List<string> ColumnNames(string TableName)
        {
            var columns = new List<DatabaseColumn>();
            // Always queries the database, even when the table is cached, and replaces the cache
            // entry, so calling this refreshes the metadata.
            columns = Oracle.ConnectionHelper.OracleConnectionHelper.GetColumnNames(TableName,this.ActiveConnection);
            if (_Columns.ContainsKey(TableName))
                _Columns.Remove(TableName);
            _Columns.Add(TableName, columns);

            return columns.Select(k => k.ColumnName).ToList();
        }
        /// <summary>
        /// Add to database log
        /// </summary>
        /// <param name="message">Log message</param>
        /// <param name="p">Priority</param>
        /// <param name="e">Event Type</param>
        /// <param name="id">Event TYpe ID</param>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Error, int id = 1)
        {
            // Writes only when a logger exists and reports logging as enabled. Callers that pass
            // no extras get Medium priority, the Error event type and ID 1.
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(message, "Import Provider Oracle", p, id, e);
            }
        }
        /// <summary>
        /// Run a SQL Command, Used in Preview
        /// </summary>
        /// <param name="command">SQL command</param>
        /// <returns></returns>
        public DataTable GetRecords(string command)
        {
            var table = new DataTable();
            try
            {
                // The command text is run exactly as given.
                table = PriraVik.Desktop.Provider.Oracle.ConnectionHelper.OracleConnectionHelper.GetOracleRecords(command, this.ActiveConnection);
            }
            catch (Exception e)
            {
                LogItem("Error Running SQL\n" + e.Message, Priority.Medium, TraceEventType.Error, 55);
                // Appends the failing SQL to the message and keeps the original exception as the
                // inner one.
                throw new Exception("Integration lookup error: " + e.Message.ToString() + "\n" + command, e);
            }
            LogItem("Rows Returned: " + table.Rows.Count);
            return table;
        }
        /// <summary>
        /// Gets data for a specific search criteria
        /// </summary>
        /// <param name="search">database search criteria</param>
        /// <returns></returns>
        public DataTable GetRecords(SelectionCriteria search)
        {

            var table = new DataTable();
            // Preloads the metadata so the WHERE builder below knows each column's DataType.
            foreach (var tbl in search.RequestedTables) // preload the column names of the tables so we can determine how to format the date
            {
                if (!_Columns.ContainsKey(tbl.Name)) ColumnNames(tbl.Name);
            }
            // Reading TableNames also loads the table cache on first use.
            if ((TableNames.Count == 0)) throw new Exception("No table mappings exist in the file settings.  Please load settings or select a new data source.");
            if (search == null) throw new Exception("Database search criteria can not be empty or null");
            String primaryTable = search.PrimaryTable;
            if (search.PrimaryTable == null || search.PrimaryTable.Trim() == "")
            {
                // When the primary table is blank, exactly one requested table is required; the
                // loop takes its name.
                if (search.RequestedTables.Count > 1) throw new Exception("Primary table can not be null or empty when more than one table is selected.");
                foreach (var tbl in search.RequestedTables) primaryTable = tbl.Name;
            }
            // Selects every column, so result names come from the database and are remapped after
            // the query.
            String command = "SELECT * FROM " + primaryTable;
            // now were going to join the selected tables
            String Joins = "";
            if (search.Joins.Count > 0)
            {
                foreach (SelectionJoin join in search.Joins)
                {
                    // Each join adds the primary side's table and compares qualified names.
                    // Primary HR.DEPT/ID with Secondary HR.EMP/DEPT_ID gives " LEFT OUTER JOIN
                    // HR.DEPT ON HR.EMP.DEPT_ID = HR.DEPT.ID".
                    string secondary = join.Secondary.DataSourceName + "." + join.Secondary.ColumName;
                    string primary = join.Primary.DataSourceName + "." + join.Primary.ColumName;
                    string joinTable = join.Primary.DataSourceName;
                    string tx = @" LEFT OUTER JOIN " + joinTable + " ON " + secondary + " = " + primary;
                    Joins += tx;
                }
            }
            command += Joins;
            // now were going to add the where values
            string where = "";
            foreach (SelectionValue v in search.Values)
            {
                // The source name may carry the rename character; it is turned back into a dot to
                // find the cached table, and an unknown table throws instead of being queried.
                if (!_Columns.ContainsKey(v.DataSourceName.Replace(this.OwnerTableRenameCharacter,"."))) throw new Exception(v.DataSourceName + " does not exist in our column/table collection.  Can not perform lookup.");
                // The ContainsKey check above guarantees exactly one matching entry for Single.
                var cols = _Columns.Where(k => k.Key.ToUpper() == v.DataSourceName.ToUpper().Replace(this.OwnerTableRenameCharacter, ".")).Single().Value;
                // Column names are compared ignoring case; a missing column throws.
                if (cols.Count(k => k.ColumnName.ToUpper() == v.ColumName.ToUpper()) < 1) throw new Exception(v.ColumName + " column does not exist in our lookup collection or the database.");
                var cl = cols.Where(k => k.ColumnName.ToUpper() == v.ColumName.ToUpper()).FirstOrDefault();
                // we need the data type of the column so we are going to have to cast the value
                // cast the value based on data type
                var w = "";
                // Fully qualified column, for example "HR.EMP.NAME".
                var fc = v.DataSourceName.Replace(this.OwnerTableRenameCharacter, ".") + "." + v.ColumName;
                // String and Char columns are compared as quoted text.
                if (cl.DataType == typeof(String) || (cl.DataType == typeof(Char))) // oracle doesnt have a char datatype
                {
                    foreach (string value in v.Values)
                    {
                        var wi = "";
                        // O'Neil gives HR.EMP.NAME='O''Neil'.
                        wi = wi + fc + "='" + (value ?? "").Replace("'", "''") + StringEncloser;
                        // Several values for one column are joined with OR.
                        if (w.Length > 0) w = w.Trim() + " OR ";
                        w += wi;
                    }
                }
                else if (cl.DataType == typeof(DateTime)) 
                {
                    foreach (string value in v.Values)
                    {
                        var wi = "";
                        DateTime i;
                        // Values that do not parse as dates are skipped without error.
                        if (DateTime.TryParse(value, out i))
                        {
                            var n = DateEncloser;
                            // A value on day D matches the interval after 23:59:59 of D-1 up to
                            // and including 23:59:59 of D. The bounds are printed with
                            // DateTime.ToString in the current culture inside quotes.
                            var e = i.AddDays(-1);
                            var start = new DateTime(e.Year, e.Month, e.Day, 23, 59, 59);
                            var end = new DateTime(i.Year, i.Month, i.Day, 23, 59, 59);
                            wi = "(" + fc + ">" + n + start.ToString() + n + " AND " + fc + " <= " + n + end.ToString() + n + ")";
                            if (w.Length > 0) w = w.Trim() + " OR ";
                            w += wi;
                        }
                    }
                }
                else if (cl.DataType == typeof(Boolean))
                {
                    foreach (string value in v.Values)
                    {
                        var wi = "";
                        var cvalue = "";
                        // Only TRUE or YES, in any case, become 1; anything else, including "1" or
                        // "Y", becomes 0.
                        if (value.ToUpper() == "TRUE" || value.ToUpper() == "YES") { cvalue = "1"; }
                        else cvalue = "0";
                        wi = "(" + fc + "=" + cvalue + ")";
                        if (w.Length > 0) w = w.Trim() + " OR ";
                        w += wi;
                    }
                }
                else
                {
                    foreach (string value in v.Values)
                    {
                        var wi = "";
                        var n = NumericEncloser.Trim();
                        // formatNumber leaves text that parses as an invariant number bare and
                        // quotes anything else.
                        wi = "(" + fc + "=" + n + formatNumber(value) + n + ")";
                        if (w.Length > 0) w = w.Trim() + " OR ";
                        w += wi;
                    }
                }
                // Conditions for different columns are joined with AND.
                if (where.Length > 0) where = where.Trim() + " AND ";
                where += w;
            } // foreach

            if (where.Length > 0)
            {
                // The whole condition list is wrapped in one pair of parentheses.
                command = command.Trim() + " WHERE (" + where + ")";
            }
            // add the max rows selected for the query
            if (search.MaxRows != null)
            {
                if (where.Length == 0)
                {
                    // MaxRows 100 adds " Where ROWNUM <= 100" with no other filter, or " AND
                    // ROWNUM <= 100" after the WHERE clause.
                    command = command + " Where ROWNUM <= " + search.MaxRows.Value.ToString();
                }
                else
                    command = command + " AND ROWNUM <= " + search.MaxRows.Value.ToString();
            }
            // Logged with the Error event type and ID 55 before the query runs.
            LogItem("Running SQL: " + command, Priority.Medium, TraceEventType.Error, 55);
            _LastAccessTime = DateTime.Now;
            try
            {
                table = PriraVik.Desktop.Provider.Oracle.ConnectionHelper.OracleConnectionHelper.GetOracleRecords(command, this.ActiveConnection);
            }
            catch (Exception e)
            {
                LogItem("Error Running SQL\n" + e.Message, Priority.Medium, TraceEventType.Error, 55);
                throw new Exception("Integration lookup error: " + e.Message.ToString() + "\n" + command, e);
            }
            LogItem("Rows Returned: " + table.Rows.Count);
            // ok done, but now were going to map the column names back to the tables
            foreach (DataColumn c in table.Columns)
            {
                var isset = false;
                foreach (var key in _Columns)
                {
                    foreach (var k in key.Value)
                    {
                        if (k.ColumnName == c.ColumnName)
                        {
                            c.ColumnName = key.Key.Replace(".", this.OwnerTableRenameCharacter)+ "\u21d2" + k.ColumnName;
                            isset = true;
                        }
                    }
                }
                // if the column isnt identified may have invalid characters in the name
                if (!isset)
                {
                    // Columns that matched nothing may be numbered duplicates; GetColumnNames
                    // resolves those.
                    c.ColumnName = GetColumnNames(c.ColumnName);

                }
            }
            return table;
        }
        /// <summary>
        /// Breaks up the column and reorganizes so select statements form without regard to / in column names.
        /// </summary>
        /// <param name="s">Column Names</param>
        /// <returns></returns>
        private string GetColumnNames(string s)
        {
            // Resolves a result name whose last character is a digit. It strips the digit and uses
            // it as an index into the cached tables that have the base column.
            var cname = new List<string>();
            var scolumnname = "";
            // Names shorter than two characters are returned unchanged.
            if (s.Length < 2) return s;
            scolumnname = s.Substring(0, s.Length - 1);
            // if the last character is numeric it may have been column name placeholders
            var check = 0;
            // "NAME1" gives base "NAME" and index 1. A name not ending in a digit is returned
            // unchanged.
            if (int.TryParse(s.Substring(s.Length - 1),out check))
            {
                foreach(var key in _Columns)
                {
                    foreach (var k in key.Value)
                    {
                        if (k.ColumnName == scolumnname)
                        {
                            // Matches are collected in dictionary order, with the key kept as
                            // stored, dot included.
                            cname.Add(key.Key + "\u21d2" + k.ColumnName);
                         
                        }
                    }
                }
                if (cname.Count <= check) return s;
                else return cname[check];
            }
            else return s;
        }
        /// <summary>
        /// Turn the table/column information into TABLE.COLUMN for single columns, if no table is selected turn into (TABLE).COLUMN
        /// </summary>
        /// <param name="table">Table Name</param>
        /// <param name="column">Column Name</param>
        /// <returns>Formatted table.column</returns>
        private string FormatTableColumn(string table, string column)
        {
            // For a cached table with a schema, ("HR.EMP", "ID") gives "(HR.EMP.ID)". A table not
            // in the cache returns just the table name.
            if (_Tables != null && _Tables.ContainsKey(table))
            {
                var tables = _Tables.Where(k => k.Key.ToUpper() == table.ToUpper()).Single();
                var bl = "(";
                var bl2 = ")";
                var tfound = "";
                if (tables.Value.Schema != null && tables.Value.Schema.Trim() != "")
                {
                    tfound = tfound + bl + table + ".";
                }
                tfound = tfound + column.Trim() + bl2;
                return tfound;
            }
            return table;
        }
        /// <summary>
        ///  Update selected rows with new value
        /// </summary>
        /// <param name="insertItems">MAPPING => VALUES</param>
        /// <param name="KeyColumns">Selection Keys</param>
        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {
            // UpdateAllowed is always true, so this guard never returns.
            if (!this.UpdateAllowed) return;
            // A null map does nothing rather than throwing.
            if (insertItems == null) return;
            // first were going to need to create a list of the tables were going to insert into
            // if any of the tables dont exist were going to throw exceptions
            List<string> Tables = new List<string>();
            foreach (KeyValuePair<string, object> k in insertItems)
            {
                string[] keys = k.Key.Split(new string[] { "\u21d2" }, StringSplitOptions.RemoveEmptyEntries);
                if (keys.Length != 2) { throw new Exception(k.Key + " is a malformed mapping field."); }
                var tbl = keys[0].Replace(OwnerTableRenameCharacter, ".");
                if (!Tables.Contains(tbl)) Tables.Add(tbl);
            }
            // One UPDATE statement covers a single table, so mappings from several tables are
            // rejected.
            if (Tables.Count > 1) throw new Exception("ODBC Update cannot update multiple tables.  Create multiple update mappings to perform multiple table update.");
            if (Tables.Count == 0) throw new Exception("ODBC Update failed because 0 tables where mapped.");
            var command = "UPDATE " + Tables[0] + " SET ";
            var scSet = "";
            // Loads column metadata when it is not cached. This lookup compares the key exactly,
            // including case.
            if (_Columns.Count(k => k.Key == Tables[0]) < 1) ColumnNames(Tables[0]);
            var column = _Columns.FirstOrDefault(k => k.Key == Tables[0]).Value;
            var where = "";
            // Walks the table's metadata, so only mapped columns that exist are written, in
            // metadata order.
            foreach (var c in column)
            {
                // Rebuilds the mapping key from the table and column to find the value for this
                // column.
                string colMap = Tables[0].Replace(".", this.OwnerTableRenameCharacter) + "\u21d2" + c.ColumnName;
                if (insertItems.ContainsKey(colMap))
                {
                    // Every piece starts with a comma that is removed when the statement is built.
                    // At least one mapped column is needed, otherwise Substring(1) throws.
                    scSet = scSet + ",";
                    var str = "";
                    str = str + (this.FormatTableColumn(Tables[0], c.ColumnName) + "=");
                    var value = insertItems.Single(p => p.Key == colMap).Value;
                    // A null or blank boolean is written as 0.
                    if (c.DataType == typeof(Boolean) || c.DataType == typeof(Boolean))
                    {
                        if (value == null || value.ToString().Trim()=="") str = str + this.formatBoolField(false);
                        else str = str + this.formatBoolField(value);
                    }
                    else if (c.DataType == typeof(DateTime))
                    {
                        // formatDate falls back to its default date for values it cannot read.
                        str = str + this.formatDate(value);
                    }
                    else if (c.DataType == typeof(String))
                    {
                        // Blank text becomes an empty literal; other text is cut to the column
                        // Size.
                        if (value == null || value.ToString().Trim() == "") str = str + this.formatString("");
                        else str = str + this.formatString(value, c.Size);
                    }
                    else if (c.DataType == typeof(Char))
                    {
                        if (value == null || value.ToString().Trim() == "") str = str + this.formatString("");
                        else str = str + this.formatString(value, c.Size);
                    }
                    else
                    {
                        // A null or blank numeric value is written as 0.
                        if (value == null || value.ToString().Trim() == "") str = str + this.formatNumber(0);
                        else str = str + this.formatNumber(value);
                    }
                    scSet = scSet + str;
                    // Key columns reuse the whole "column=value" text, so rows are matched on the
                    // value being written. Key ID=5 gives SET (HR.EMP.ID)=5 and WHERE
                    // ((HR.EMP.ID)=5). The leading " AND " is trimmed and cut off when the
                    // statement is built, which needs at least one mapped key column.
                    if (KeyColumns.Contains(colMap))
                    {
                        where += " AND ";
                        where = where + "(" + str + ")";
                    }
                }

                
            }
            // create the command and run
            var cmd = command + scSet.Substring(1) + " WHERE " + where.Trim().Substring(3).Trim();
            
            // The full statement is logged before it runs.
            this.LogItem("Intg Writeback: " + cmd);
            try
            {
                Oracle.ConnectionHelper.OracleConnectionHelper.RunNonQuery(cmd,this.ActiveConnection);
            }
            catch (Exception e)
            {
                this.LogItem("Error inserting into database: " + e.Message, Priority.High, TraceEventType.Critical, 1);
                // The message carries the database error text without the SQL.
                throw new Exception("Integration Database update error: " + e.Message.ToString());
            }
        }
        /// <summary>
        /// Return the oracle connection
        /// </summary>
        private global::Oracle.ManagedDataAccess.Client.OracleConnection ActiveConnection
        {
            // Returns an open connection. In container mode with a known ID, one connection per
            // database is shared; otherwise every access opens a new one.
            get {
                global::Oracle.ManagedDataAccess.Client.OracleConnection c;
                if (_connection.UseContainers)
                {
                    // Recovers the ID that SetProvider or another instance stored in the helper's
                    // static field.
                    if (_ProviderID == -1)
                    {
                        if (!string.IsNullOrEmpty(Oracle.ConnectionHelper.OracleConnectionHelper.DataBaseID)) _ProviderID = int.Parse(Oracle.ConnectionHelper.OracleConnectionHelper.DataBaseID);
                    }
                    if (_ProviderID > -1)
                    {
                        IOracleConnectionContainer con = _Container.Resolve<IOracleConnectionContainer>();
                        var key = _ProviderID.ToString();
                        // Reuses the registered connection for this database ID.
                        if (con.ConnectionExists(key))
                        {
                            c = con.GetConnection(key);
                            Oracle.ConnectionHelper.OracleConnectionHelper.ToLog("Reused connection " + _ProviderID.ToString());

                        }
                        else
                        {
                            // Opens and registers a connection so later callers with the same ID
                            // reuse it.
                            c = new global::Oracle.ManagedDataAccess.Client.OracleConnection();
                            c.ConnectionString = _connection.ConnectionString;
                            c.Open();
                            con.Add(key, c);
                            Oracle.ConnectionHelper.OracleConnectionHelper.ToLog("Created connection " + _ProviderID.ToString());
                        }
                    }
                    else
                    {
                        // Container mode without any ID opens a fresh, unregistered connection on
                        // each access.
                        c = new global::Oracle.ManagedDataAccess.Client.OracleConnection();
                        c.ConnectionString = _connection.ConnectionString;
                        c.Open();
                        Oracle.ConnectionHelper.OracleConnectionHelper.ToLog("Created connection No provider ID");
                    }
                    return c;
                }
                else
                {
                    // Without containers, each query or statement opens its own connection through
                    // this getter.
                    c = new global::Oracle.ManagedDataAccess.Client.OracleConnection();
                    c.ConnectionString = _connection.ConnectionString;
                    c.Open();
                    Oracle.ConnectionHelper.OracleConnectionHelper.ToLog("Created Connection");
                    return c;
                }
                 

            }
        }
        /// <summary>
        ///  Insert values into tables
        /// </summary>
        /// <param name="insertItems">MAPPING => VALUE</param>
        public void Insert(Dictionary<string, object> insertItems)
        {
            // A null map does nothing.
            if (insertItems == null) return;
            // Loads _Tables so the existence check below has data.
            var na = TableNames;
            // first were going to need to create a list of the tables were going to insert into
            // if any of the tables dont exist were going to throw exceptions
            List<string> Tables = new List<string>();
            foreach (KeyValuePair<string, object> k in insertItems)
            {
                string[] keys = k.Key.Split(new string[] { "\u21d2" }, StringSplitOptions.RemoveEmptyEntries);
                if (keys.Length != 2) { throw new Exception(k.Key + " is a malformed mapping field."); }
                var tbl = keys[0].Replace(OwnerTableRenameCharacter, ".");
                if (!Tables.Contains(tbl)) Tables.Add(tbl);
            }
            // now loop and create commands
            foreach (string tbl in Tables)
            {
                // The table must be in the cache, compared exactly, including case; otherwise it
                // throws before any SQL is built.
                if (_Tables.Count(k => k.Key == tbl) < 1) throw new Exception("Writeback table `" + tbl + "` does not exist.");
                // Column metadata is found ignoring case and loaded when missing.
                if (_Columns.Count(k => k.Key.ToUpper() == tbl.ToUpper()) < 1) ColumnNames(tbl);
                var columns = _Columns.FirstOrDefault(k => tbl.ToUpper() == k.Key.ToUpper());
                var column = columns.Value;
                var ColumnsClause = "";
                var ValuesClause = "";
                foreach (var c in column)
                {
                    string colMap = tbl.Replace(".", this.OwnerTableRenameCharacter) + "\u21d2" + c.ColumnName;
                    if (insertItems.ContainsKey(colMap))
                    {
                        // Both clauses gather leading commas that are removed when the statement
                        // is built, so at least one mapped column is needed per table.
                        ColumnsClause = ColumnsClause + ",";
                        ValuesClause = ValuesClause + ",";
                        ColumnsClause = ColumnsClause + (c.ColumnName);
                        var value = insertItems.Single(p => p.Key == colMap).Value;
                        if (c.DataType == typeof(Boolean) || c.DataType == typeof(Boolean))
                        {
                            // A null or blank boolean is written as the literal 0.
                            if (value == null || value.ToString().Trim()=="")  ValuesClause = ValuesClause + 0;
                            else ValuesClause = ValuesClause + this.formatBoolField(value);
                        }
                        else if (c.DataType == typeof(DateTime))
                        {
                            ValuesClause = ValuesClause + this.formatDate(value);
                        }
                        else if (c.DataType == typeof(String))
                        {
                            // Blank text becomes an empty literal; other text is cut to the column
                            // Size.
                            if (value == null || value.ToString().Trim() == "")ValuesClause = ValuesClause + this.formatString("");
                            else ValuesClause = ValuesClause + this.formatString(value, c.Size);
                        }
                        else if (c.DataType == typeof(Char))
                        {
                            if (value == null || value.ToString().Trim() == "")ValuesClause = ValuesClause + this.formatString("");
                            else ValuesClause = ValuesClause + this.formatString(value, c.Size);
                        }
                        else
                        {
                            if (value == null || value.ToString().Trim() == "") ValuesClause = ValuesClause + this.formatNumber(0);
                            else ValuesClause = ValuesClause + this.formatNumber(value);
                        }
                    }
                }
                // build the statement
                var cmd = "Insert INTO " + tbl + "(" + ColumnsClause.Substring(1) + ") VALUES (" + ValuesClause.Substring(1) + ")";
                // Each table gets its own INSERT, run one at a time, so a failure on a later table
                // stops the loop after earlier tables were already written.
                this.LogItem("Intg Writeback: " + cmd);
                try
                {
                    Oracle.ConnectionHelper.OracleConnectionHelper.RunNonQuery(cmd,this.ActiveConnection);
                }
                catch (Exception e)
                {
                    this.LogItem("Error inserting into database: " + e.Message, Priority.High, TraceEventType.Critical, 1);
                    throw new Exception("Integration Database update error: " + e.Message.ToString());
                }
            }

        }
        /// <summary>
        /// Returns the column names for the table name
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public List<string> KeyNames(string TableName)
        {
            // Returns every column, not only key columns, and also refreshes the column cache.
            return this.ColumnNames(TableName);
        }
        /// <summary>
        /// Runs the oracle command in the database, hook for test ui
        /// </summary>
        /// <param name="command"></param>
        public void RunCommand(string command)
        {
            // The command text is run exactly as given.
            Oracle.ConnectionHelper.OracleConnectionHelper.RunNonQuery(command, this.ActiveConnection);
        }
        /// <summary>
        /// Set only by SetProvider and null until Provider is assigned.
        /// </summary>
        private ConnectionModel _connection; // variable that holds out connection settings
        /// <summary>
        /// Converts a value to 1 or 0. A bool, one of the strings TRUE/T/Y/YES/1 in any case, or an
        /// int above zero gives 1; every other value or type gives 0.
        /// </summary>
        private int formatBoolField(object value)
        {
            int fvalue = 0;
            if (value is bool)
            { if ((bool)value == true) fvalue = 1; }
            else if (value is string)
            {
                var cvalue = value.ToString().ToUpper().Trim();
                if (cvalue == "TRUE" || cvalue == "T" || cvalue == "Y" || cvalue == "YES" || cvalue == "1") fvalue = 1;
            }
            else if (value is int)
            {
                if ((int)value > 0) fvalue = 1;
            }
            return fvalue;
        }
        /// <summary>
        /// Quotes a value as text. With a length, the text is cut first and then every single quote
        /// is removed: "O'Brien" with length 5 gives 'OBri'. Null gives an empty literal.
        /// </summary>
        private string formatString(object d, int? length=null)
        {
            if (d == null) return this.StringEncloser + this.StringEncloser;
            var val = d.ToString();
            if (length.HasValue)
            {
                if (val.Length > length.Value)
                {
                    val = val.Substring(0, length.Value);
                }
            }
            return this.StringEncloser + val.Replace(this.StringEncloser, "") + this.StringEncloser;
        }
        /// <summary>
        /// Text that parses as an invariant decimal is returned as written, so "12.5" stays 12.5.
        /// "1,000" does not parse with NumberStyles.Float and becomes '1,000', with quotes doubled
        /// inside. Null gives "0".
        /// </summary>
        private string formatNumber(object d)
        {
            if (d == null) return "0";
            var val = d.ToString();
            decimal number;
            if (decimal.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return val;
            return this.StringEncloser + val.Replace(this.StringEncloser, this.StringEncloser + this.StringEncloser) + this.StringEncloser;
        }
        /// <summary>
        /// Builds an Oracle To_Date call from a string, a DateTime or a nullable DateTime. The time
        /// of day is dropped, and unreadable or other values keep the initial default date.
        /// </summary>
        private string formatDate(object d)
        {
            DateTime i = new DateTime(1900, 1, 1);
            if (d is string)
            {
                DateTime.TryParse(d.ToString(), out i);
            }
            else if (d is DateTime)
            {
                i = (DateTime)d;
            }
            else if (d is DateTime?)
            {
                var vi = (DateTime?)d;
                if (vi.HasValue)
                    i = vi.Value;
            }
            // The day/month/year format string and the Oracle mask must stay in the same order.
            return "To_Date('" + i.ToString("dd/MM/yyyy") + "', 'DD/MM/YYYY')";
        }
    }
}
