/*
 * Implements a SQL Server data source that the import framework reaches through IDataSource.
 * Assigning Provider either deserializes the source's XML connection settings or first loads the
 * source by its database ID. It then resets the table and column caches, builds a query builder
 * over the connection and primes the table list. Reads, inserts and updates are turned into SQL by
 * that builder, which also fills the shared column cache, and reads rename result columns to the
 * form table⇒column. Any SQL run that fails is logged and rethrown as a new Exception.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.Prism.Events;
using System;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Linq;
using Unity;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using PriraVik.Desktop.Import.SQL.Models;
namespace PriraVik.Desktop.Import.SQL
{
    public class SQLConnection : IDataSource
    {
        #region ATTRIBUTES
        /// <summary>
        /// Deserialized connection settings, null until a provider is set; TableNames and
        /// ColumnNames throw while it is null, and the methods that run SQL read its
        /// ConnectionString.
        /// </summary>
        private Models.SQLServerConnection _connection;
        private SQLServerQueryBuilder _builder;

        /// <summary>
        /// Column cache passed by ref to the query builder, which fills it; GetRecords also uses it
        /// to qualify result column names, and it is replaced whenever a provider is set.
        /// </summary>
        private Dictionary<string, List<DatabaseColumn>> _Columns; // key is table name
        /// <summary>
        /// Table cache keyed by table name, filled lazily by TableNames and replaced when a
        /// provider is set.
        /// </summary>
        private Dictionary<string, DatabaseTable> _Tables;

        /// <summary>
        /// Set to the current time on each table list, column list or record read and when a
        /// provider is set; it starts at a fixed early value.
        /// </summary>
        private DateTime _LastAccessTime = new DateTime(1900, 1, 1);

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private ProviderSource _Provider;
        #endregion

        #region PROPERTIES
        public ProviderSource Provider
        {
            get
            {
                return _Provider;
            }
            // The value is stored before it is checked, so it stays assigned even when loading the
            // settings throws. Without XML settings the source is looked up by DatabaseID, and
            // with neither an exception is raised. A null value changes nothing else, so the
            // connection and caches keep their previous state.
            set
            {
                _Provider = value;
                if (value == null) return;
                if (value.XML == null || value.XML.Length == 0)
                {
                    if (value.DatabaseID != null)
                    {
                        SetProvider((int)value.DatabaseID);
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
        /// The first access loads tables from the server, sorts them by name and caches them,
        /// skipping duplicate names; later calls return the cached keys without querying again. The
        /// first call's result comes from the sorted list itself, so it can hold a duplicate that
        /// the cache dropped.
        /// </summary>
        public List<string> TableNames
        {
            get
            {
                if (_connection == null)
                {
                    throw new Exception("The database settings were not loaded.  Please verify the connection is configured correctly.");
                }
                _LastAccessTime = System.DateTime.Now;

                if (_Tables == null) _Tables = new Dictionary<string, DatabaseTable>();
                if (_Tables.Count > 0)
                {
                    return _Tables.Select(k => k.Key).ToList<string>();
                }
                else
                {
                    List<DatabaseTable> tables = SQLServerHelper.GetTables(_connection.ConnectionString);
                    tables = tables.OrderBy(k => k.Name).ToList<DatabaseTable>();
                    foreach (DatabaseTable t in tables)
                    {
                        if (!_Tables.ContainsKey(t.Name)) _Tables.Add(t.Name, t);
                    }
                    return tables.Select(k => k.Name).ToList<string>();
                }
            }
        }

        /// <summary>
        /// All five capability flags are constant true.
        /// </summary>
        public bool ParameterizedLookupAllowed { get { return true; } }

        public bool ParameterizedWritebackAllowed { get { return true; } }

        public bool UpdateAllowed { get { return true; } }
        public bool InsertAllowed { get { return true; } }

        public bool ReadAllowed { get { return true; } }


        #endregion

        #region CONSTRUCTORS
        public SQLConnection(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _Columns = new Dictionary<string, List<DatabaseColumn>>();
            _Tables = new Dictionary<string, DatabaseTable>();
        }
        ~SQLConnection()
        {

        }
        #endregion

        #region METHODS
        /// <summary>
        /// Writes only when a logger was injected and reports logging enabled; entries are tagged
        /// with the module identifier.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Verbose, int id = 1)
        {
            if (_Logger != null)
            {
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(message, SQLImportProviderModule.MODULEIDENTIFIER, p, id, e);
                }
            }
        }
        /// <summary>
        /// Delegates to the query builder, which reads or fills the shared column cache through the
        /// ref argument; the guard stops calls made before a provider is set.
        /// </summary>
        public List<string> ColumnNames(string TableName)
        {
            if (_connection == null)
            {
                throw new Exception("The database settings were not loaded.  Please verify the connection is configured correctly.");
            }
            _LastAccessTime = System.DateTime.Now;
            if (_Columns == null) _Columns = new Dictionary<string, List<DatabaseColumn>>();

            List<string> results = new List<string>();
            results = _builder.GetColumnNames(TableName, ref _Columns);
            return results.ToList<string>();
        }


        /// <summary>
        /// Resolves a result column name that matched no cached column. If its last character is a
        /// digit, the rest is matched against cached columns of all tables, and the digit (0 to 9)
        /// picks among the table⇒column candidates in cache enumeration order. Example: with Orders
        /// and then Customers both caching Name, "Name1" gives index 1 and returns
        /// "Customers⇒Name". Names shorter than two characters, names not ending in a digit and
        /// indexes past the candidates come back unchanged.
        /// </summary>
        private string GetColumnNames(string s)
        {
            List<string> possible = new List<string>();
            string val = "";
            if (s.Length < 2) return s;
            val = s.Substring(0, s.Length - 1);
            int index = 0;
            if (int.TryParse(s.Substring(s.Length - 1), out index))
            {
                foreach (KeyValuePair<string, List<DatabaseColumn>> k in _Columns)
                {
                    foreach (DatabaseColumn d in k.Value)
                    {
                        if (d.ColumnName == val) possible.Add(k.Key + "⇒" + d.ColumnName);
                    }
                }
                if (possible.Count <= index) return s;
                return possible[index];
            }
            else
            {
                return s;
            }
        }

        /// <summary>
        /// Every column of the table is offered as a possible key.
        /// </summary>
        public List<string> KeyNames(string TableName)
        {
            return ColumnNames(TableName);
        }

        /// <summary>
        /// Runs the builder's SELECT, then renames each result column to table⇒column using the
        /// column cache. After a rename, later comparisons see the qualified name, so the first
        /// table in cache order with a matching column decides the prefix. Columns with no match go
        /// through GetColumnNames.
        /// </summary>
        public DataTable GetRecords(SelectionCriteria search)
        {
            DataTable t = GetRecords(_builder.BuildSelectQuery(search, ref _Columns));
            bool found; 
            foreach(DataColumn c in t.Columns) {
                found = false;
                foreach (KeyValuePair<string, List<DatabaseColumn>> k in _Columns)
                {
                    foreach (DatabaseColumn d in k.Value)
                    {
                        if (d.ColumnName == c.ColumnName)
                        {
                            c.ColumnName = k.Key+"⇒"+d.ColumnName;
                            found = true;
                        }
                    }
                }
                if (!found) c.ColumnName = GetColumnNames(c.ColumnName);
            }
            return t;
        }

        /// <summary>
        /// Runs raw SQL and returns the table; a failure is logged and rethrown with the SQL text
        /// appended and the original exception kept as the inner exception.
        /// </summary>
        public DataTable GetRecords(string sql)
        {
            DataTable dt = new DataTable();
            LogItem("Running SQL: " + sql, Priority.Medium, TraceEventType.Verbose, 55);
            _LastAccessTime = System.DateTime.Now;
            try
            {
                dt = SQLServerHelper.GetRecords(sql,_connection.ConnectionString);     
            }
            catch (Exception Ex)
            {
                LogItem("Error Running SQL\n" + Ex.Message, Priority.Medium, TraceEventType.Verbose, 55);
                throw new Exception("Integration lookup error: " + Ex.Message.ToString() + "\n" + sql, Ex);
            }
            LogItem("Rows Returned: " + dt.Rows.Count, Priority.Medium, TraceEventType.Verbose, 1);
            return dt;
        }
        /// <summary>
        /// A null dictionary is ignored. The rethrown exception carries only the original message,
        /// with no inner exception.
        /// </summary>
        public void Insert(Dictionary<string, object> insertItems)
        {
            if (insertItems == null) return;
            string sql = _builder.BuildInsertQuery(insertItems, ref _Columns);
            LogItem("Intg Writeback: " + sql, Priority.Medium, TraceEventType.Verbose, 1);
            try
            {
                SQLServerHelper.RunNonQuery(sql, _connection.ConnectionString);
            }
            catch (Exception Ex)
            {
                LogItem("Error inserting into database: " + Ex.Message, Priority.High, TraceEventType.Error, 1);
                throw new Exception("Integration Database update error: " + Ex.Message.ToString());
            }
        }

        /// <summary>
        /// KeyColumns tell the builder which columns identify the rows to change; since
        /// UpdateAllowed is always true, only a null dictionary skips the update.
        /// </summary>
        public void Update(Dictionary<string, object> insertItems,List<String> KeyColumns)
        {
            if (UpdateAllowed == false || insertItems == null) return;
            string sql = _builder.BuildUpdateQuery(insertItems, KeyColumns, ref _Columns);
            LogItem("Intg Writeback: " + sql, Priority.Medium, TraceEventType.Verbose, 1);
            try
            {
                SQLServerHelper.RunNonQuery(sql, _connection.ConnectionString);               
            }
            catch (Exception Ex)
            {
                LogItem("Error inserting into database: " + Ex.Message, Priority.High, TraceEventType.Error, 1);
                throw new Exception("Integration Database update error: " + Ex.Message.ToString());
            }
        }
        /// <summary>
        /// Runs caller-supplied SQL as given, without the query builder, logging it first.
        /// </summary>
        public void RunCommand(string sql)
        {
            LogItem("Intg Custom Command: " + sql, Priority.Medium, TraceEventType.Verbose, 1);         
            try
            {
                SQLServerHelper.RunNonQuery(sql, _connection.ConnectionString);
            }
            catch (Exception Ex)
            {
                LogItem("Error Custom Command: " + Ex.Message, Priority.High, TraceEventType.Error, 1);
                throw new Exception("Integration Database update error: " + Ex.Message.ToString());
            }
        }
        /// <summary>
        /// Resolves the provider-source store from the container and loads the source by ID; each
        /// missing piece raises an exception before the connection or caches change.
        /// </summary>
        private void SetProvider(int databaseID)
        {
            if (_Container == null) throw new Exception("IUnityContainer was not populated.");
            IProviderSourceProvider isp = _Container.Resolve<IProviderSourceProvider>();
            if (isp == null) throw new Exception("Unable to resolve the providers database");
            ProviderSource s = isp.Get(databaseID);
            if (s == null) throw new Exception("DataSource provider could not be found in the database");
            SetProvider(s);
        }
        private void SetProvider(ProviderSource s)
        {
            if (s == null) return;
            // XML is a character array; DTDs are prohibited and no resolver is set, so no external
            // entities are fetched while deserializing.
            using (StringReader reader = new StringReader(new string(s.XML)))
            using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                var serializer = new XmlSerializer(typeof(SQLServerConnection));
                _connection = (SQLServerConnection)serializer.Deserialize(xmlReader);
                // Caches from an earlier connection are discarded because they describe a
                // different database.
                _Columns = new Dictionary<string, List<DatabaseColumn>>();
                _Tables = new Dictionary<string, DatabaseTable>();
                _LastAccessTime = System.DateTime.Now;
                _builder = new SQLServerQueryBuilder();
                _builder.Connection = _connection;
                // Reading TableNames fills the table cache at once, so an unreachable server fails
                // here rather than on first use.
                var list = TableNames;
            }
        }
        #endregion
    }
}
