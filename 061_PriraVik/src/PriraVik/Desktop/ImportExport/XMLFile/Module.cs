/*
 * Plugs an XML-file data source into the host application and answers table, column and record
 * lookups from it. ModuleBootstrapper does its work when Initialize is called. It registers the
 * popup views, view models and XMLFileProvider with Unity, makes the sub-batch container one
 * shared instance, and adds an "XML File Import" entry to the data source provider service.
 * XMLFileProvider needs its settings through Provider before any load, since loading reads the
 * schema and XML file names from them. The DataSet is then loaded lazily on the first lookup, or
 * by SetFile, and cached in _DataSet. GetRecords prefixes columns with their table name, joins up
 * to two tables, applies equality filters and caps the row count.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ImportExport.XMLFile.Containers;
using PriraVik.Desktop.ImportExport.XMLFile.Models;
using PriraVik.Desktop.ImportExport.XMLFile.ViewModels;
using PriraVik.Desktop.ImportExport.XMLFile.Views;
using Extensions;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Data.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using System.Data.Linq.Mapping;
namespace PriraVik.Desktop.ImportExport.XMLFile
{
    /// <summary>
    /// Prism module class whose constructor arguments come from the container; Initialize is the
    /// only entry point that does any registration.
    /// </summary>
    [Module(ModuleName = "XML File Provider")]
    public class ModuleBootstrapper : IBaseModule
    {

        /// <summary>
        /// Kept from construction so Initialize can both add type registrations to it and resolve
        /// the provider service from it.
        /// </summary>
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        ILogger _logger;
        /// <summary>
        /// Receives the module's secured item when RegisterModuleSecurity runs.
        /// </summary>
        ISecuritySecuredItemRegistry _securityRegistry;

        public ModuleBootstrapper(IUnityContainer container,
           IRegionManager regionManager,
           IApplicationMenuRegistry menuRegistry,
           ILogger logger,
           ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }


        public string ModuleUniqueGUID
        {
            // Fixed string rather than a generated value, so the host sees the same identifier on
            // every run.
            get { return "XMLFile-db14-4a6e-902c-1923ab313254"; }
        }

        public void RegisterModuleSecurity()
        {
            List<SecuredItem> items = new List<SecuredItem>();
            // One module-level secured item is built from the menu name and key held in the
            // module's Security model.
            items.Add(BaseSecurityItem.CreateModule(PriraVik.Desktop.ImportExport.XMLFile.Models.Security.Menu.Name, PriraVik.Desktop.ImportExport.XMLFile.Models.Security.Menu.Key));

            _securityRegistry.RegisterSecureItem(items);
        }

        // Top image for the left hand nav menu in the main application
        public BitmapFrame MenuDisplayImage
        {
            get
            {
                string code = Assembly.GetExecutingAssembly().FullName;
                string file = "Views/Images/Icon.png";
                return BitmapFrame.Create(new Uri("pack://application:,,,/" + code + ";component/" + file, UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary> This name is the left nav menu option label</summary>
        public string ModuleDisplayName
        {
            get
            {
                return "XML File Provider";
            }
        }

        /// <summary> This is a setting that is required for the logging to initialize. </summary>
        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }

        public string[] LogNames
        {
            get
            {
                // A single log name, the same text as ModuleDisplayName.
                return new string[] { "XML File Provider" };
            }
        }

        /// <summary>Register Services and ViewModels for the IUnityContainer and block requestor from "constructing" them.</summary>
        protected void RegisterViewsAndServices()
        {
            // Plain RegisterType gives a new instance on each Resolve; only ISubBatchContainer
            // below is given a container-controlled lifetime.
            _container.RegisterType<IXMLPopupViewModel, XMLFilePopupViewModel>();
            _container.RegisterType<IXMLFilePopupView, XMLFilePopupView>();

            _container.RegisterType<IDisplayDataTablePopupViewModel, DisplayDataTablePopupViewModel>();
            _container.RegisterType<IDisplayDataTablePopupView, DisplayDataTablePopupView>();
            _container.RegisterType<IDataSource, XMLFileProvider>();
            // Container-controlled lifetime makes every Resolve return the same instance, so the
            // batch and default file names written by SetFile or GetDataSet are seen by every
            // other resolver.
            _container.RegisterType<ISubBatchContainer, SubBatchContainer>(new ContainerControlledLifetimeManager());

            // Adds this provider to the host's list of data sources, pairing the popup view model
            // type with XMLFileProvider under the name "XML File Import".
            IDataSourceProviderService sc = _container.Resolve<IDataSourceProviderService>();
            DataSource d = new DataSource();
            d.ConnectionManagerType = typeof(XMLFilePopupViewModel);
            d.Name = "XML File Import";
            d.ProviderType = typeof(XMLFileProvider);
            sc.DataSourceProviders.Add(d);

            RegisterBackup();

            // Register secured items
            RegisterModuleSecurity();
        }

        private void RegisterBackup()
        {
        }

        /// <summary>
        /// Initialize the module
        /// </summary>
        public void Initialize()
        {
            // All registration happens here, so none of the types above can be resolved before
            // Prism initializes the module.
            RegisterViewsAndServices();
        }
    }


    /// <summary>
    /// Read-only data source backed by an XML file and a schema file: the capability flags report
    /// only reads, and the write and command methods throw NotSupportedException.
    /// </summary>
    public class XMLFileProvider : IDataSource, IFileImportDataSource
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IApplicationCommands _Commands;
        /// <summary>
        /// Cached data; null until the first lookup or SetFile, and GetRecords renames its columns
        /// in place, so those renames persist between calls.
        /// </summary>
        DataSet _DataSet;
        /// <summary>
        /// Deserialized settings; null until Provider is set with XML or a database ID, and
        /// GetDataSet and SetFile dereference it.
        /// </summary>
        ProviderSettings _Settings;
        ProviderSource _Provider;
        /// <summary>
        /// Placed between table and column names when GetRecords prefixes columns, e.g. column Id
        /// of table Orders becomes Orders⇒Id.
        /// </summary>
        string sep = "⇒";
        public XMLFileProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            // Resolved once here and used for notification-area messages and message boxes.
            _Commands = _Container.Resolve<IApplicationCommands>();
        }

        /// <summary>Full formed Provider data (or string XML with provider information).</summary> 
        public ProviderSource Provider
        {
            set
            {
                // The value is stored before loading settings. Non-empty XML is deserialized
                // directly; otherwise the DatabaseID fetches the stored source; with neither it
                // throws. Setting null only clears _Provider and leaves any earlier _Settings in
                // place.
                _Provider = value;
                // is there an XML string present
                if (value != null)
                {
                    if (value.XML != null && value.XML.Length > 0)
                    {
                        SetProvider(value);
                    }
                    else if (value.DatabaseID.HasValue)
                    {
                        SetProvider(value.DatabaseID.Value);
                    }
                    else
                        throw new Exception("Provider settings were not set and the database ID of the provider source is null.");
                }
            }
            get { return _Provider; }
        }

        /// <summary>Load the query information from the XML against our DataSource Provider Object</summary>
        public void SetProvider(int databaseID)
        {
            if (_Container == null)
            {
                throw new Exception("IUnityContainer was not populated.");
            }

            // Resolved on each call; a null result and a missing record both end in an exception.
            IProviderSourceProvider iProvider = _Container.Resolve<IProviderSourceProvider>();
            if (iProvider == null)
            {
                throw new Exception("Unable to resolve the providers database");
            }
            else
            {
                var dbProviderSource = iProvider.Get(databaseID);
                if (dbProviderSource != null)
                {
                    // The fetched record is deserialized through the other overload, while
                    // _Provider keeps the object that was given to the setter.
                    SetProvider(dbProviderSource);
                }
                else
                    throw new Exception("DataSource provider could not be found in the database");
            }
        }

        /// <summary> Deserialize the settings XML. No "Save" required, it is "Live." Since it points to data objects. </summary>
        public void SetProvider(ProviderSource s)
        {
            if (s != null)
            {
                // XmlSerializer.Deserialize throws InvalidOperationException on malformed XML, and
                // _Settings is only replaced after a successful read.
                using (System.IO.StringReader stringReader = new System.IO.StringReader(new string(s.XML)))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ProviderSettings));
                    ProviderSettings stuff = (ProviderSettings)serializer.Deserialize(stringReader);
                    _Settings = stuff;
                }
            }
        }

        /// <summary>Property to return the project table names used in a dropdown.</summary>
        public List<string> TableNames
        {
            get
            {
                // Lazy load: the first call reads the file through GetDataSet, and later calls
                // reuse the cache.
                if (_DataSet == null)
                    _DataSet = GetDataSet();

                ToLog("Getting table names");
                List<string> names = new List<string>();
                string s = "";
                try
                {
                    foreach (DataTable dt in _DataSet.Tables)
                    {
                        // s is built only for the log line below.
                        s += dt + ",";
                        names.Add(dt.TableName);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the names gathered so far are still returned, and the user sees a
                    // notification instead of an exception.
                    ToLog("Error loading tables: " + ex.Message);
                    _Commands.NotificationAreaMessage("Error loading tables: " + ex.Message);
                }
                ToLog("Tables names found are " + s.TrimEnd(','));
                return names;
            }
        }

        /// <summary> Utility function to writ to the Logger. Use is that simple.</summary>
        private void ToLog(string v)
        {
            Helper.ToLog(v);
        }

        // Helper function to assist the conversion of the XML to the DataSet
        private DataSet GetDataSet()
        {
            // Reads _Settings, so Provider must have been set before the first lookup.
            ToLog("Getting the dataset from the schema file " + _Settings.SchemaFile);
            Helper d = new Helper();
            // We inject the subBatchContainer. As a resolution. This will need to be run in Client for TestDataSet.
            ISubBatchContainer s = _Container.Resolve<ISubBatchContainer>();
            // A BatchFileName already in the shared container, for example one set by SetFile,
            // takes precedence. Only when it is empty is it seeded from the settings' XMLFile,
            // which also becomes the default name.
            if (String.IsNullOrEmpty(s.BatchFileName))
            {
                s.BatchFileName = _Settings.XMLFile;
                s.DefaultFileName = _Settings.XMLFile;
            }
            // The schema file name is trimmed; the XML file name is passed as stored.
            return d.XMLToTable(s.BatchFileName, _Settings.SchemaFile.Trim());
        }

        /// <summary>Property to return the column names used in a dropdown.</summary>
        public List<string> ColumnNames(string TableName)
        {
            ToLog("Getting Column Names");
            List<string> names = new List<string>();
            try
            {
                if (_DataSet == null)
                    _DataSet = GetDataSet();
                // An unknown table name makes Tables[name] return null and the Columns access
                // throw inside the try, so the caller gets an empty list plus a notification.
                names = _DataSet.Tables[TableName].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();
            }
            catch (Exception ex)
            {
                ToLog("Error loading tables: " + ex.Message);
                _Commands.NotificationAreaMessage("Error loading tables: " + ex.Message);
            }
            ToLog("Column Names captured.");
            return names;
        }

        /// <summary>Property to return the key column names used in a dropdown.</summary>
        public List<string> KeyNames(string TableName)
        {
            // Keys are drawn from the same list as columns, so any column can be offered as a key.
            return ColumnNames( TableName );
        }

        /// <summary>Lookup a table</summary>
        public DataTable GetRecords(SelectionCriteria search)
        {
            // Validates the request, renames the requested tables' columns to Table⇒Column, then
            // builds the result from the primary table alone (no joins) or a two-table join (one
            // or two joins), filters it and caps the row count.
            ToLog("GetRecords with Selection Criteria");
            string primaryTable = search.PrimaryTable; // First table
            List<Table> tables = search.RequestedTables; // Tables listed in criteria
            List<SelectionJoin> joins = search.Joins; // mapping of joins
            List<SelectionValue> values = search.Values; // datasource tables and values
            List<KeyValuePair<string, string>> filter = new List<KeyValuePair<string, string>>();
            bool maxRow = false;
            int maxRowCount = 0;

            // A null MaxRows means no limit; any value turns limiting on, so MaxRows 0 returns no
            // rows.
            if (search.MaxRows != null)
            {
                maxRowCount = search.MaxRows ?? 0;
                maxRow = true;
                ToLog(String.Format("Results limited to {0} records", maxRowCount.ToString()));
            }

            foreach (SelectionValue value in values)
            {
                string itemName = value.ColumName;
                string itemTable = value.DataSourceName;
                // Only the first entry of each Values list is used, and single quotes are doubled
                // for DataTable.Select syntax: column Name with value O'Neil gives Name =
                // 'O''Neil'. The column is not yet table-prefixed; that happens when the filter is
                // applied.
                string itemValueJoin = itemName + " = '" + (value.Values[0] + "").Replace("'", "''") + "'";

                // Several values may name the same table; their filters are combined with AND.
                filter.Add(new KeyValuePair<string, string>(itemTable, itemValueJoin));
            }
            
            // Checked before any renaming; the returned clone has the primary table's columns and
            // no rows.
            if(search.RequestedTables.Count>2)
            {
                ToLog("More than 2 tables selected to Join.");
                _Commands.DisplayMessage("Joins", "No more than 2 Tables allowed.");

                if (_DataSet == null)
                    _DataSet = GetDataSet();
                DataTable emptyTable = _DataSet.Tables[search.PrimaryTable].Clone();
                return emptyTable;
            }

            if (_DataSet == null)
                _DataSet = GetDataSet();

            DataSet ds = _DataSet;
            DataTable joinedTable = new DataTable();

            // name each columnname with TableName and sep
            ToLog("Renaming columns for Link");
            // Renames columns of the cached tables in place so joined tables keep distinct names.
            // The StartsWith check stops a repeat call from prefixing twice (Orders⇒Id stays as it
            // is). Only tables listed in RequestedTables are renamed, and the prefixed lookups
            // below fail for any joined table not listed.
            foreach (Table table in tables)
            {
                DataTable dTable = ds.Tables[table.Name];
                int i = 0;
                foreach (var x in dTable.Columns)
                {
                    if (!x.ToString().StartsWith(table.Name + sep))
                        ds.Tables[table.Name].Columns[i].ColumnName = table.Name + sep + x;
                    i++;
                }
            }

            // Add joins

            List<SelectionJoin> currentJoins = joins;
            ToLog("There are " + currentJoins.Count.ToString() + " Join(s)");

            // we need to escape just standard single item primary table
            if (currentJoins.Count < 1)
            {
                // No joins: joinedTable references the cached table itself, and rows are copied
                // out with ImportRow so the returned table is separate from the cache.
                joinedTable = ds.Tables[primaryTable];
                string joinFilter = "";
                foreach (KeyValuePair<string, string> key in filter)
                {
                    if (joinedTable.TableName == key.Key)
                    {
                        // Only filters on the primary table apply, each prefixed to match the
                        // renamed column, e.g. Status = 'Open' on Orders becomes Orders⇒Status =
                        // 'Open'.
                        joinFilter = (joinFilter + joinedTable.TableName + sep + key.Value + " AND ");
                    }
                }
                // Under 5 characters means no condition was added; an empty expression makes
                // Select return every row.
                if (joinFilter.Length < 5)
                {
                    joinFilter = "";
                }
                else
                {
                    // Removes the trailing " AND " after the last condition. For "T⇒A = 'x' AND "
                    // (length 14), Remove(9) leaves "T⇒A = 'x'".
                    joinFilter = joinFilter.Remove(joinFilter.Length - 5);
                }
                DataRow[] selectedRows = joinedTable.Select(joinFilter);
                DataTable filteredTable = joinedTable.Clone();
                int rIndex = 0;
                foreach (DataRow row in selectedRows)
                {
                    // rIndex counts every selected row, but only the first MaxRows are imported:
                    // with MaxRows 2 and five matches, rows 0 and 1 are kept.
                    if (maxRow)
                    {
                        if (rIndex < (search.MaxRows ?? 0))
                        {
                            filteredTable.ImportRow(row);
                        }
                        rIndex++;
                    }
                    else
                    {
                        filteredTable.ImportRow(row);
                    }
                }

                ToLog(filteredTable.Rows.Count.ToString() + " records returned.");

                return filteredTable;
            }
            else if (currentJoins.Count < 3)
            {// we can't have more than two joins at a time here.
                
                DataTable preTable = new DataTable();
                joinedTable = new DataTable();
                // join1 is always the first join. join2 starts as the same join, so with one join
                // both parts of the composite key compare the same column pair, which amounts to a
                // one-column match.
                var join1 = currentJoins[0];
                var join2 = currentJoins[0];

                switch (currentJoins.Count)
                {
                    case 1:
                        join2 = currentJoins[0];
                        break;
                    case 2:
                        join2 = currentJoins[1];
                        break;
                }

                if (currentJoins.Count > 1)
                {
                    // When the two joins start from different tables, join2's sides are exchanged
                    // so that its Primary side is the one read from dr1 in the query below.
                    if (currentJoins[0].Primary.DataSourceName != currentJoins[1].Primary.DataSourceName)
                    {
                        join2.Primary = currentJoins[1].Secondary;
                        join2.Secondary = currentJoins[1].Primary;
                    }
                }

                string schema = "";
                foreach (var x in currentJoins)
                {
                    // Built only for the log line.
                    schema = schema + "Join on " + x.Primary.DataSourceName + sep + x.Primary.ColumName + " AND " + x.Secondary.DataSourceName + sep + x.Secondary.ColumName + "/";
                }
                schema = schema.TrimEnd(new char[] { '/' });
                ToLog(schema);

                // Group join on a two-part anonymous key. Each primary row yields exactly one
                // list: its own values followed by the first matching secondary row's values, or
                // by nothing when no secondary row matches. Any further matches are ignored.
                var query = from dr1 in ds.Tables[join1.Primary.DataSourceName].Rows.Cast<DataRow>()
                            join dr2 in ds.Tables[join1.Secondary.DataSourceName].Rows.Cast<DataRow>()
                            on new
                            {
                                JoinProperty1 = dr1[ds.Tables[join1.Primary.DataSourceName].TableName + sep + join1.Primary.ColumName],
                                JoinProperty2 = dr1[ds.Tables[join2.Primary.DataSourceName].TableName + sep + join2.Primary.ColumName]
                            }
                        equals new
                        {
                            JoinProperty1 = dr2[ds.Tables[join1.Secondary.DataSourceName].TableName + sep + join1.Secondary.ColumName],
                            JoinProperty2 = dr2[ds.Tables[join2.Secondary.DataSourceName].TableName + sep + join2.Secondary.ColumName]
                        }
                            into result
                            select
                                dr1.ItemArray.Concat(
                                    result.Any() ? result.First().ItemArray : Enumerable.Empty<Object>()).ToList();

                // Primary columns come first and secondary columns follow, matching the order of
                // the concatenated ItemArrays; merging an empty clone brings in only the secondary
                // schema.
                preTable = ds.Tables[join1.Primary.DataSourceName].Clone();
                preTable.Merge(ds.Tables[join1.Secondary.DataSourceName].Clone());

                foreach (var row in query)
                {
                    // A primary row without a match supplies only its own values, so that row's
                    // secondary columns stay DBNull.
                    int iCount = row.Count;
                    DataRow newRow = preTable.NewRow();
                    for (int j = 0; j < iCount; j++)
                    {
                        newRow[j] = row[j];
                    }
                    preTable.Rows.Add(newRow);
                }
                
                string joinFilter = "";
                foreach (KeyValuePair<string, string> key in filter)
                {
                    List<string> columnNames = preTable.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();
                    // cName is the text before the first '=', e.g. Status from Status = 'Open'. It
                    // is checked as Table⇒Status, so filters on either joined table apply and
                    // filters on other tables are dropped.
                    string cName = key.Value.Split('=').First().Trim();
                    if (columnNames.Contains(key.Key + sep + cName))
                    {
                        // The prefix uses the filter's own table name, so a filter on the
                        // secondary table targets that table's prefixed column.
                        joinFilter = (joinFilter + key.Key + sep + key.Value + " AND ");
                    }
                }
                if(joinFilter.Length<5)
                {
                    joinFilter = "";
                }else
                {
                    joinFilter = joinFilter.Remove(joinFilter.Length - 5);
                }

                // Filtering and the MaxRows cap work the same way as in the single-table branch.
                DataRow[] selectedRows = preTable.Select(joinFilter);
                DataTable filteredTable = preTable.Clone();
                int rIndex = 0;
                foreach (DataRow row in selectedRows)
                {
                    if (maxRow)
                    {
                        if (rIndex < (search.MaxRows ?? 0))
                        {
                            filteredTable.ImportRow(row);
                        }
                        rIndex++;
                    }
                    else
                    {
                        filteredTable.ImportRow(row);
                    }
                }

                ToLog(filteredTable.Rows.Count.ToString() + " records returned.");

                return filteredTable;
            }else{
                // Three or more joins: the user is told, and an empty clone of the primary table
                // is returned.
                ToLog( "More than two joins selected." );
                _Commands.DisplayMessage( "Join Error", "Only two joins allowed." );
                return ds.Tables[search.PrimaryTable].Clone();
            }
        }

        /// <summary>Can Insert Data</summary>
        public bool InsertAllowed
        {
            get
            {
                // This flag and the four that follow tell callers that only reads are supported.
                return false;
            }
        }

        /// <summary>Can Update Data</summary>
        public bool UpdateAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>Can Search And Lookup Data</summary>
        public bool ReadAllowed
        {
            get
            {
                return true;
            }
        }

        /// <summary>Can the Tools use the commandtext shown in settings to execute the command... SQL for example use the Parameter string as well.</summary> 
        public bool ParameterizedLookupAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>Can Writeback History and Signatures.</summary>
        public bool ParameterizedWritebackAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>Update records.</summary>
        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {
            // Every write path throws, in line with InsertAllowed and UpdateAllowed returning
            // false.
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
        public DataTable GetRecords(string command )
        {
            // do nothing right now.
            DataTable table = new DataTable();
            // Command-text lookups return an empty table with no columns, in line with
            // ParameterizedLookupAllowed returning false.
            return table;
        }

        private bool loggingEnabled
        {
            get
            {
                // Returns false when no logger was injected, instead of throwing.
                if (_Logger == null)
                    return false;
                else
                    return _Logger.LoggingEnabled();
            }
        }
        
        public string FileFilter
        {
            get 
            {
                // File-dialog filter in "label|pattern" form that accepts every file.
                string s = "All files (*.*)|*.*";
                return s; 
            }
        }
        public string DefaultFile
        {
            get { return ""; }
        }
        public void SetFile(string f)
        {
            // A null or blank name returns before the shared container is touched, so the previous
            // file and _DataSet remain.
            if (f == null || f.Trim() == "") 
            { 
                this.ToLog("File name is blank."); 
                return;
            }

            // We inject the subBatchContainer. As a resolution. This will need to be run in Client for TestDataSet.
            ISubBatchContainer s = _Container.Resolve<ISubBatchContainer>();
            // BatchFileName is updated before the existence check, so if _DataSet is still null, a
            // later lazy load in GetDataSet uses this name even when the file was not found.
            s.DefaultFileName = _Settings.XMLFile;
            s.BatchFileName = f;

            ToLog("Checking for File " + f + ".");
            if (File.Exists(f))
            {
                ToLog(String.Format("{0} Selected", f));
                Helper h = new Helper();
                // Replaces the cache with a fresh load, which also discards the column renames
                // made by GetRecords; it needs _Settings from Provider.
                _DataSet = h.XMLToTable(f, _Settings.SchemaFile.Trim());
            }
            else
            {
                ToLog(f + " not found.");
            }
        }



    }
}
