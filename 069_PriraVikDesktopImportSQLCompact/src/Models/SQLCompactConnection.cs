using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Import.SQLCompact.Models
{
    /// <summary>
    /// The "SQL Compact" data source: reads and writes the tables of the .sdf file that the
    /// ProviderSource's SQLCEConnection XML names, through SQLCEHelper.
    /// </summary>
    public class SQLCompactConnection : IDataSource
    {
        private IUnityContainer _Container;
        private ILogger _Logger;
        private ProviderSource _Provider;
        private SQLCEConnection _connection;
        private List<string> _Tables;
        private Dictionary<string, List<DatabaseColumn>> _Columns = new Dictionary<string, List<DatabaseColumn>>();

        public SQLCompactConnection(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _Container = container;
            _Logger = logger;
        }

        public ProviderSource Provider
        {
            get { return _Provider; }
            set
            {
                _Provider = value;
                if (value == null) return;
                if (value.XML == null || value.XML.Length == 0)
                {
                    if (value.DatabaseID == null)
                        throw new Exception("Provider settings were not set and the database ID of the provider source is null.");
                    var isp = _Container.Resolve<IProviderSourceProvider>();
                    var s = isp.Get(value.DatabaseID.Value);
                    if (s == null) throw new Exception("DataSource provider could not be found in the database");
                    SetProvider(s);
                }
                else
                {
                    SetProvider(value);
                }
            }
        }

        private void SetProvider(ProviderSource s)
        {
            using (var reader = new StringReader(new string(s.XML)))
            using (var xml = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                _connection = (SQLCEConnection)new XmlSerializer(typeof(SQLCEConnection)).Deserialize(xml);
            }
            _Tables = null;
            _Columns.Clear();
        }

        private string ConnectionString
        {
            get
            {
                if (_connection == null)
                    throw new Exception("The database settings were not loaded.  Please verify the connection is configured correctly.");
                return _connection.ConnectionString;
            }
        }

        public bool InsertAllowed { get { return true; } }
        public bool UpdateAllowed { get { return true; } }
        public bool ReadAllowed { get { return true; } }
        public bool ParameterizedLookupAllowed { get { return true; } }
        public bool ParameterizedWritebackAllowed { get { return true; } }

        public List<string> TableNames
        {
            get
            {
                if (_Tables == null)
                    _Tables = SQLCEHelper.GetTables(ConnectionString).Select(t => t.Name).OrderBy(n => n).ToList();
                return _Tables.ToList();
            }
        }

        public List<string> ColumnNames(string TableName)
        {
            List<DatabaseColumn> columns;
            if (!_Columns.TryGetValue(TableName, out columns))
            {
                columns = SQLCEHelper.GetColumns(TableName, ConnectionString);
                _Columns[TableName] = columns;
            }
            return columns.Select(c => c.ColumnName).ToList();
        }

        public List<string> KeyNames(string TableName)
        {
            return ColumnNames(TableName);
        }

        private static string Quote(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// SELECT from the primary table (or the only requested one), LEFT OUTER JOINs for the
        /// joins, and each value as a parameter; several values of one column are OR'ed.
        /// </summary>
        public DataTable GetRecords(SelectionCriteria search)
        {
            if (search == null) throw new Exception("Database search criteria can not be empty or null");
            var primary = search.PrimaryTable;
            if (string.IsNullOrWhiteSpace(primary))
            {
                if (search.RequestedTables.Count != 1)
                    throw new Exception("Primary table can not be null or empty when more than one table is selected.");
                primary = search.RequestedTables[0].Name;
            }
            // Each column is named Table⇒Column, as the other sources name theirs and the lookup
            // splits them.
            var columns = new[] { primary }.Concat(search.Joins.Select(j => j.Primary.DataSourceName)).Distinct()
                .SelectMany(t => ColumnNames(t).Select(c => Quote(t) + "." + Quote(c) + " AS " + Quote(t + "⇒" + c)));
            var sql = "SELECT " + (search.MaxRows.HasValue ? "TOP (" + search.MaxRows.Value + ") " : "") + string.Join(", ", columns) + " FROM " + Quote(primary);
            foreach (var j in search.Joins)
                sql += " LEFT OUTER JOIN " + Quote(j.Primary.DataSourceName) + " ON " + Quote(j.Secondary.DataSourceName) + "." + Quote(j.Secondary.ColumName)
                    + " = " + Quote(j.Primary.DataSourceName) + "." + Quote(j.Primary.ColumName);
            var parameters = new List<SqlCeParameter>();
            var filters = new List<string>();
            foreach (var v in search.Values)
            {
                var ors = new List<string>();
                foreach (var value in v.Values)
                {
                    var name = "@p" + parameters.Count;
                    parameters.Add(new SqlCeParameter(name, value));
                    ors.Add(Quote(v.DataSourceName) + "." + Quote(v.ColumName) + " = " + name);
                }
                if (ors.Count > 0) filters.Add("(" + string.Join(" OR ", ors) + ")");
            }
            if (filters.Count > 0) sql += " WHERE " + string.Join(" AND ", filters);
            return Query(sql, parameters);
        }

        public DataTable GetRecords(string command)
        {
            Log("Running SQL: " + command);
            return SQLCEHelper.GetRecords(command, ConnectionString);
        }

        public void Insert(Dictionary<string, object> insertItems)
        {
            if (insertItems == null || insertItems.Count == 0) return;
            foreach (var table in GroupByTable(insertItems))
            {
                var parameters = table.Value.Select((kv, i) => new SqlCeParameter("@p" + i, kv.Value ?? DBNull.Value)).ToList();
                var sql = "INSERT INTO " + Quote(table.Key) + " (" + string.Join(", ", table.Value.Select(kv => Quote(kv.Key)))
                    + ") VALUES (" + string.Join(", ", parameters.Select(p => p.ParameterName)) + ")";
                Execute(sql, parameters);
            }
        }

        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {
            if (insertItems == null || insertItems.Count == 0) return;
            var keys = KeyColumns ?? new List<string>();
            foreach (var table in GroupByTable(insertItems))
            {
                var parameters = new List<SqlCeParameter>();
                var sets = new List<string>();
                var wheres = new List<string>();
                foreach (var kv in table.Value)
                {
                    var name = "@p" + parameters.Count;
                    parameters.Add(new SqlCeParameter(name, kv.Value ?? DBNull.Value));
                    if (keys.Contains(kv.Key) || keys.Contains(table.Key + "⇒" + kv.Key))
                        wheres.Add(Quote(kv.Key) + " = " + name);
                    else
                        sets.Add(Quote(kv.Key) + " = " + name);
                }
                if (sets.Count == 0 || wheres.Count == 0) continue;
                Execute("UPDATE " + Quote(table.Key) + " SET " + string.Join(", ", sets) + " WHERE " + string.Join(" AND ", wheres), parameters);
            }
        }

        public void RunCommand(string commnad)
        {
            Log("Custom Command: " + commnad);
            SQLCEHelper.RunNonQuery(commnad, ConnectionString);
        }

        /// <summary>
        /// Keys name "Table⇒Column"; a bare column belongs to the only table of the source.
        /// </summary>
        private Dictionary<string, List<KeyValuePair<string, object>>> GroupByTable(Dictionary<string, object> items)
        {
            var result = new Dictionary<string, List<KeyValuePair<string, object>>>();
            foreach (var kv in items)
            {
                var parts = kv.Key.Split('⇒');
                string table, column;
                if (parts.Length == 2) { table = parts[0]; column = parts[1]; }
                else
                {
                    if (TableNames.Count != 1)
                        throw new Exception("Column " + kv.Key + " does not name its table.");
                    table = TableNames[0]; column = kv.Key;
                }
                if (!result.ContainsKey(table)) result[table] = new List<KeyValuePair<string, object>>();
                result[table].Add(new KeyValuePair<string, object>(column, kv.Value));
            }
            return result;
        }

        private DataTable Query(string sql, List<SqlCeParameter> parameters)
        {
            Log("Running SQL: " + sql);
            using (var connection = new SqlCeConnection(ConnectionString))
            using (var command = new SqlCeCommand(sql, connection))
            {
                foreach (var p in parameters) command.Parameters.Add(p);
                connection.Open();
                var table = new DataTable();
                using (var reader = command.ExecuteReader())
                    table.Load(reader);
                return table;
            }
        }

        private void Execute(string sql, List<SqlCeParameter> parameters)
        {
            Log("Writeback: " + sql);
            using (var connection = new SqlCeConnection(ConnectionString))
            using (var command = new SqlCeCommand(sql, connection))
            {
                foreach (var p in parameters) command.Parameters.Add(p);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private void Log(string message)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
                _Logger.Log(message, ModuleName.Name, Priority.Medium, 1, TraceEventType.Verbose);
        }
    }
}
