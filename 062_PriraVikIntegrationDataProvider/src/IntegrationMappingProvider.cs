/*
 * Stores, reads and deletes integration mapping rows through database contexts that each open
 * their own connection, built from settings loaded once in the constructor. Insert and Update
 * flatten an IntegrationChildMapping into a row. Direction and update type become single-letter
 * codes, update keys are joined with "~|~", and object graphs are stored as Base64 text of their
 * XML serialization. Get reverses each of these encodings. Insert, Update and Delete(int) publish
 * two reload events carrying the parent integration id after a successful save. The write methods
 * log a failure and rethrow it after the context is disposed, while most query methods swallow
 * errors and return what they had gathered.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Events;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Unity;
using PriraVik.Integration.Business.Models;
using ImportExport = PriraVik.Integration.Business.ImportExport;
using System.IO;

namespace PriraVik.Integration.DataProvider
{
    /// <summary>
    /// Besides the mapping operations, the class provides UpdateDate for the IUpdateDate interface,
    /// which only refreshes a row's modification time.
    /// </summary>
    public class IntegrationMappingProvider : IIntegrationMappingProvider, IUpdateDate
    {
        /// <summary>
        /// Provider and connection string are read once at construction and reused by every
        /// Connection built afterwards, so a settings change made later does not reach this
        /// instance.
        /// </summary>
        string _connectionString = null;
        string _provider = null;
        /// <summary>
        /// Only Get uses the container, to resolve IProviderSourceProvider when filling in a
        /// mapping's provider source.
        /// </summary>
        private IUnityContainer _Container;
        /// <summary>
        /// Receives the ReloadWizardIntegrationsEvent and ReloadParentIntegrationEvent publications
        /// made after successful writes.
        /// </summary>
        private IEventAggregator _EventAggregator;
        ILogger _logger = null;

        public IntegrationMappingProvider(ILogger logger, IUnityContainer container, IEventAggregator eventAggregator)
        {

            _Container = container;
            _EventAggregator = eventAggregator;

            // Load must run before ConnectionString and Provider are read, otherwise both would
            // hold whatever the settings object starts with.
            DatabaseConnection settings = new DatabaseConnection();
            settings.Load();
            _connectionString = settings.ConnectionString;
            _provider = settings.Provider;
            _logger = logger;
        }

        public DbConnection Connection
        {
            get
            {
                // Each access builds a new, unopened connection from the provider factory named by
                // _provider, so every context in this class gets its own connection instead of
                // sharing one.
                var conn = System.Data.Common.DbProviderFactories.GetFactory(this._provider).CreateConnection();
                conn.ConnectionString = _connectionString;
                return conn;
            }
        }

        /// <summary>
        /// Walks the InnerException chain recursively and adds one "Error:" line per level, each
        /// framed by newlines. For outer message "A" with inner "B" it returns NewLine+"Error:
        /// A"+NewLine+NewLine+"Error: B"+NewLine. It is used both for wrapped exception messages
        /// and for log text.
        /// </summary>
        public string GetException(Exception ex)
        {
            string errorString = "";
            errorString = Environment.NewLine + "Error: " + ex.Message + Environment.NewLine;
            if (ex.InnerException != null)
            {
                errorString += GetException(ex.InnerException);
            }
            return errorString;
        }

        /// <summary>
        /// A null logger counts as disabled, so LogItem does nothing instead of throwing when no
        /// logger was injected.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                {
                    return false;
                }
                return _logger.LoggingEnabled(); ;
            }
        }
        /// <summary>
        /// Serializes m with an XmlSerializer built for its runtime type, not the declared object
        /// type, so derived classes serialize with their own members. The XML text is then turned
        /// into UTF-8 bytes and Base64-encoded. The result is what the XML, RelationshipXML and
        /// SimpleFileXML columns hold.
        /// </summary>
        private string GetXML(object m)
        {

            StringBuilder sb = new StringBuilder();
            using (StringWriter sw = new StringWriter(sb))
            {
                var XSer = new XmlSerializer(m.GetType());
                XSer.Serialize(sw, m);
            }
            // Base64 keeps the stored value to plain ASCII text. GetItem must undo the same two
            // steps in reverse order: Base64 to UTF-8 bytes, then string, then deserialize.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(sb.ToString()));
        }
        /// <summary>
        /// Inverse of GetXML for a known type T. A null, blank or undecodable value, and any
        /// deserialization failure, all end in a fresh default T instead of an exception. Callers
        /// therefore get an object even for empty columns, such as the "" written for
        /// RelationshipXML when a simple file is used.
        /// </summary>
        private T GetItem<T>(string s)
        {

            if (s != null)
            {
                if (s.Trim() != "")
                {
                    try
                    {
                        T XSer;
                        using (StringReader sr = new StringReader(Encoding.UTF8.GetString(System.Convert.FromBase64String(s))))
                        {
                            XmlSerializer deserializer = new XmlSerializer(typeof(T));
                            XSer = (T)deserializer.Deserialize(sr);
                        }
                        return XSer;
                    }
                    catch (Exception ex)
                    {
                        var Message = ex.Message;
                        //Return new item 
                    }
                }
            }
            // Activator.CreateInstance<T> needs a public parameterless constructor on T. Without
            // one, this fallback throws at run time.
            return Activator.CreateInstance<T>();
        }

        /// <summary>
        /// Returns IDs of integrations that have no mapping rows, deduplicated and in query order.
        /// Any failure is swallowed, so an error yields an empty or partial list rather than an
        /// exception.
        /// </summary>
        public List<int> ProfilesWithoutChildrenMappings()
        {
            List<int> l = new List<int>();
            // The linked IDs come from the mapping context before the integrations context is
            // opened. The two queries therefore run on separate connections, and the list is
            // passed into the second query as a constant set.
            List<int> linkedParents = LinkedParentIDS();
            using (IntegrationEntities dc = new IntegrationEntities(Connection))
            {
                try
                {
                    // Replaces the context's SQL log callback with one that discards every
                    // message, so this query's SQL is not written anywhere.
                    dc.Database.Log = (s) => { return; };
                    // The Contains check on l removes duplicate IDs while keeping first-seen
                    // order; it costs a linear scan per item.
                    foreach (int item in dc.Integrations.Where(a => !linkedParents.Contains(a.ID)).Select(a => a.ID))
                    {
                        if (!l.Contains(item))
                        {
                            l.Add(item);
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
            return l;
        }

        /// <summary>
        /// Collects each distinct IntegrationID found in the mapping table, meaning every parent
        /// that has at least one child mapping. Errors are swallowed and an empty or partial list
        /// is returned.
        /// </summary>
        public List<int> LinkedParentIDS()
        {
            List<int> l = new List<int>();
            using (IntegrationSettingFileEntities dc = new IntegrationSettingFileEntities(Connection))
            {
                try
                {
                    foreach (int item in dc.IntegrationMappings.Select(a => a.IntegrationID))
                    {
                        if (!l.Contains(item))
                        {
                            l.Add(item);
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
            return l;
        }

        /// <summary>
        /// Returns distinct parent IDs owning at least one mapping whose TypeGUID is in the given
        /// list. An empty list matches nothing and gives an empty result, and query errors also
        /// give an empty or partial result.
        /// </summary>
        public List<int> IntegrationParentIDsWithGroupingType(List<string> integrationTypeGUID)
        {
            List<int> l = new List<int>();
            using (IntegrationSettingFileEntities dc = new IntegrationSettingFileEntities(Connection))
            {
                try
                {


                    foreach (int item in dc.IntegrationMappings.Where(a => integrationTypeGUID.Contains(a.TypeGUID)).Select(a => a.IntegrationID))
                    {
                        if (!l.Contains(item))
                        {
                            l.Add(item);
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
            return l;
        }
        /// <summary>
        /// Builds a new row from m, saves it and returns the generated ID. On failure it logs at
        /// high priority and throws a wrapped exception whose message includes every inner message.
        /// The throw happens only after the using block has disposed the context. The reload events
        /// are published only when the save succeeded.
        /// </summary>
        public int Insert(IntegrationChildMapping m)
        {
            Exception ex = null;
            int ID = -5;
            using (IntegrationSettingFileEntities dc = new IntegrationSettingFileEntities(Connection))
            {
                try
                {
                    IntegrationMapping mapping = new IntegrationMapping();

                    if (m.ProviderSource != null)
                    {
                        if (m.ProviderSource.DatabaseID.HasValue)
                            mapping.DataSourceID = m.ProviderSource.DatabaseID.Value;
                    }
                    if (m.IntegrationParentID.HasValue)
                        mapping.IntegrationID = m.IntegrationParentID.Value;

                    // Direction is stored as one letter: Export "E", Import "I", None "N". Any
                    // other enum value leaves the column unset. Get and GetMappings read these
                    // letters back case-insensitively.
                    switch (m.MappingType)
                    {
                        case ImportExport.Export:
                            mapping.ImportExport = "E";
                            break;
                        case ImportExport.Import:
                            mapping.ImportExport = "I";
                            break;
                        case ImportExport.None:
                            mapping.ImportExport = "N";
                            break;
                    }
                    switch (m.UpdateType)
                    {
                        case UpdateType.Insert:
                            mapping.ExportType = "I";
                            break;
                        case UpdateType.None:
                            mapping.ExportType = "N";
                            break;
                        // Each key is followed by "~|~", then "~|~~SPLIT:" and the split value are
                        // appended. Keys A and B with split value x give "A~|~B~|~~|~~SPLIT:x".
                        // Get splits that on "~|~" with empty entries removed, which yields A, B
                        // and "~SPLIT:x", and the prefix marks the last one as the split value.
                        case UpdateType.InsertSplit:
                            mapping.ExportType = "S";
                            if (m.UpdateKeys != null)
                            {
                                foreach (string s in m.UpdateKeys)
                                {
                                    mapping.ExportKey += s + "~|~";
                                }
                            }
                            mapping.ExportKey = mapping.ExportKey + "~|~~SPLIT:" + m.InsertSplitValue;

                            break;

                        // Update keys use the same "~|~" terminator but carry no split marker.
                        // With no keys, ExportKey stays unset on the new row.
                        case UpdateType.Update:
                            mapping.ExportType = "U";
                            if (m.UpdateKeys != null)
                            {
                                foreach (string s in m.UpdateKeys)
                                {
                                    mapping.ExportKey += s + "~|~";
                                }
                            }
                            break;
                        default:
                            break;
                    }

                    mapping.Description = m.Description;
                    mapping.ModifyDate = DateTime.Now;
                    mapping.TypeGUID = m.MappingTypeGUID;
                    mapping.TypeName = m.MappingName;
                    mapping.UniqueIntegrationID = m.MappingUniqueID;

                    // The three storage modes are checked in order, so an enabled simple file wins
                    // over DefaultsOnlyNoDataSource. Both of the first two clear DataSourceID even
                    // if a provider source was set above. The literal "DEFAULTS_ONLY" is the
                    // marker Get tests to restore DefaultsOnlyNoDataSource.
                    if (m.SimpleFileFormat != null && m.SimpleFileFormat.Enabled) //Load simple file
                    {
                        mapping.DataSourceID = null;
                        mapping.RelationshipXML = "";
                        mapping.SimpleFileXML = GetXML(m.SimpleFileFormat);

                    }
                    else if (m.DefaultsOnlyNoDataSource)
                    {
                        mapping.DataSourceID = null;
                        mapping.RelationshipXML = "";
                        mapping.SimpleFileXML = "DEFAULTS_ONLY";
                    }
                    else
                    {
                        if (m.DataSourceRelationships != null)
                        {
                            mapping.RelationshipXML = GetXML(m.DataSourceRelationships);
                        }
                        mapping.SimpleFileXML = "";
                    }
                    m.Mapping.LogMapping = m.DumpPostMapping;
                    if (m.Mapping != null)
                    {
                        mapping.XML = GetXML(m.Mapping);
                    }

                    // The row must be saved before its ID is read, because the key value is only
                    // filled in by SaveChanges.
                    dc.IntegrationMappings.Add(mapping);
                    dc.SaveChanges();
                    ID = mapping.ID;
                    LogItem("Integration mapping`" + ID + "` Added.");

                }
                catch (Exception e)
                {
                    // GetException(e) is built into the message and e is kept as the inner
                    // exception, so callers get both readable text and the original stack.
                    ex = new Exception("Error adding Integration Mapping. " + GetException(e), e);

                    LogItem(GetException(e), Priority.High, TraceEventType.Error, 2);
                }
            }
            // The exception is thrown outside the using block so that the context and its
            // connection are disposed first.
            if (ex != null)
            {
                throw ex;
            }
            // These events tell listeners to reload the parent integration identified by
            // IntegrationParentID.
            _EventAggregator.GetEvent<ReloadWizardIntegrationsEvent>().Publish(m.IntegrationParentID.Value);
            _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Publish(m.IntegrationParentID.Value);
            return ID;
        }

        /// <summary>
        /// Removes the row with the given ID and then publishes the reload events for its parent.
        /// Failures are logged, wrapped and rethrown after the context is disposed, and in that
        /// case no events are published.
        /// </summary>
        public void Delete(int ID)
        {
            Exception ex = null;
            // If no row matches, parent_id stays -1 and the reload events below are still
            // published with -1.
            int parent_id = -1;
            using (IntegrationSettingFileEntities dc = new IntegrationSettingFileEntities(Connection))
            {
                try
                {
                    // Each matched row is marked for removal and its parent remembered. Nothing is
                    // written until SaveChanges runs after the loop.
                    foreach (var c in dc.IntegrationMappings.Where(k => k.ID == ID))
                    {
                        dc.IntegrationMappings.Remove(c);
                        parent_id = c.IntegrationID;
                        LogItem("Integration Mapping ID `" + ID + "` deleted.");
                    }
                    dc.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception(GetException(e), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null)
            {
                throw ex;
            }
            // Both events carry the parent ID captured from the removed row, not the mapping ID
            // that was passed in.
            _EventAggregator.GetEvent<ReloadWizardIntegrationsEvent>().Publish(parent_id);
            _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Publish(parent_id);
        }

        /// <summary>
        /// Forwards to the logger under the fixed category "Link Data Provider" when logging is
        /// enabled. The defaults (low priority, Information, id 1) serve success messages, and
        /// error paths pass High, Error and id 2.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {

            if (loggingEnabled)
            {
                _logger.Log(message, "Link Data Provider", p, id, e);
            }


        }

        /// <summary>
        /// Deletes every mapping. All IDs are read first and that context is closed, then each ID
        /// goes through Delete(int) on its own connection. This way every deletion publishes its
        /// own reload events, and a failure on one ID is swallowed without stopping the rest.
        /// </summary>
        public void Delete()
        {

            List<int> ids = new List<int>();
            using (IntegrationSettingFileEntities dc = new IntegrationSettingFileEntities(Connection))
            {
                ids = dc.IntegrationMappings.Select(a => a.ID).ToList();
            }
            foreach (int i in ids)
            {
                try
                {
                    Delete(i);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Returns lightweight summaries of all mappings under one parent, sorted by Description.
        /// The projection loads only the listed columns and leaves out the serialized XML and
        /// export settings. Mapping, UpdateType and the keys stay at their defaults, so callers
        /// that need them must use Get.
        /// </summary>
        public List<IntegrationChildMapping> GetMappings(int IntegrationID)
        {

            List<IntegrationChildMapping> l = new List<IntegrationChildMapping>();
            using (IntegrationSettingFileEntities dc = new IntegrationSettingFileEntities(Connection))
            {
                // Selecting an anonymous type keeps the large XML columns out of the query; only
                // these nine fields travel from the database.
                foreach (var m in dc.IntegrationMappings.Where(a => a.IntegrationID == IntegrationID).Select(a => new
                {
                    DataSourceID = a.DataSourceID,
                    Description = a.Description,
                    ID = a.ID,
                    ImportExport = a.ImportExport,
                    IntegrationID = a.IntegrationID,
                    ModifyDate = a.ModifyDate,
                    TypeGUID = a.TypeGUID,
                    TypeName = a.TypeName,
                    UniqueIntegrationID = a.UniqueIntegrationID
                }))
                {

                    IntegrationChildMapping m1 = new IntegrationChildMapping();
                    m1.DatabaseID = m.ID;
                    m1.Description = m.Description;
                    m1.MappingTypeGUID = m.TypeGUID;
                    m1.ModifyDate = m.ModifyDate;
                    m1.ProviderSource = new ProviderSource();
                    m1.MappingUniqueID = m.UniqueIntegrationID;
                    m1.MappingName = m.TypeName;
                    // A missing unique ID becomes an empty string, so callers can compare or
                    // display it without null checks.
                    if (m1.MappingUniqueID == null)
                        m1.MappingUniqueID = "";

                    // Accepts upper- or lowercase letters. Any other value, including "N" and
                    // null, maps to None.
                    switch (m.ImportExport)
                    {
                        case "i":
                        case "I":
                            m1.MappingType = ImportExport.Import;
                            break;
                        case "e":
                        case "E":
                            m1.MappingType = ImportExport.Export;
                            break;

                        default:
                            m1.MappingType = ImportExport.None;
                            break;
                    }

                    l.Add(m1);
                }


            }
            //Enable sort
            return l.OrderBy(k => k.Description).ToList();
        }

        /// <summary>
        /// Loads one mapping in full by decoding every stored column. Exactly one matching row is
        /// required, and zero or several rows throw after the context is disposed. The provider
        /// source is then replaced by a full lookup through the container on a separate call. If
        /// that lookup fails, the result keeps a stub that holds only the data source ID.
        /// </summary>
        public IntegrationChildMapping Get(int ID)
        {
            Exception ex = null;
            IntegrationChildMapping m = null;
            using (IntegrationSettingFileEntities dc = new IntegrationSettingFileEntities(Connection))
            {
                var data = dc.IntegrationMappings.Where(a => a.ID == ID).ToList();
                // Only a count of exactly one counts as found. The error is stored and thrown
                // after the using block so that the connection is released first.
                if (data.Count == 1)
                {
                    var d = data[0];
                    m = new IntegrationChildMapping();
                    m.DatabaseID = d.ID;
                    m.Description = d.Description;
                    m.IntegrationParentID = d.IntegrationID;
                    var xm = GetItem<IntegrationChildMapping>(d.XML);
                    // The XML column holds the serialized IntegrationMappingTemplate written by
                    // Insert and Update. An empty or unreadable value gives a default template,
                    // and its LogMapping flag is read straight back into DumpPostMapping.
                    m.Mapping = GetItem<IntegrationMappingTemplate>(d.XML);
                    m.DumpPostMapping = m.Mapping.LogMapping;
                    m.MappingUniqueID = d.UniqueIntegrationID;
                    m.MappingName = d.TypeName;
                    m.MappingType = ImportExport.None;
                    m.MappingTypeGUID = d.TypeGUID;
                    m.ModifyDate = d.ModifyDate;
                    // RelationshipXML is "" for simple-file and defaults-only rows, so GetItem
                    // returns a default DataSourceAndRelationships object for them, not null.
                    m.DataSourceRelationships = GetItem<DataSourceAndRelationships>(d.RelationshipXML);
                    // The "DEFAULTS_ONLY" marker has to be tested before SimpleFileXML is decoded
                    // as a file format. In that case SimpleFileFormat is left unset.
                    if (d.SimpleFileXML != null && d.SimpleFileXML == "DEFAULTS_ONLY")
                    {
                        m.DefaultsOnlyNoDataSource = true;
                    }
                    else
                    {
                        m.SimpleFileFormat = GetItem<SimpleImportFile>(d.SimpleFileXML);
                    }



                    m.ProviderSource = new ProviderSource();

                    // Only a positive DataSourceID is copied. Null or zero leaves the provider
                    // source without an ID, which also skips the container lookup at the end.
                    if (d.DataSourceID.HasValue)
                    {
                        if (d.DataSourceID.Value > 0)
                        {
                            m.ProviderSource.DatabaseID = d.DataSourceID;
                        }
                    }
                    // LogicalMappings is never left null. It takes the template's list when there
                    // is one and an empty list otherwise.
                    if (m.Mapping == null || m.Mapping.LogicalMappings == null)
                    {
                        m.LogicalMappings = new List<LogicalMappingItem>();
                    }
                    else
                    {
                        m.LogicalMappings = m.Mapping.LogicalMappings;
                    }

                    switch (d.ImportExport)
                    {
                        case "I":
                        case "i":
                            m.MappingType = ImportExport.Import;
                            break;
                        case "E":
                        case "e":
                            m.MappingType = ImportExport.Export;
                            break;

                        default:
                            m.MappingType = ImportExport.None;
                            break;
                    }
                    switch (d.ExportType)
                    {
                        case "I":
                        case "i":
                            m.UpdateType = UpdateType.Insert;
                            break;

                        case "S":
                        case "s":
                            m.UpdateType = UpdateType.InsertSplit;
                            if (d.ExportKey != null)
                            {
                                // With RemoveEmptyEntries, the doubled separator written before
                                // "~SPLIT:" produces no empty key. The entry beginning with
                                // "~SPLIT:" supplies InsertSplitValue, and every other entry
                                // becomes an update key.
                                string[] ss = d.ExportKey.Split(new[] { "~|~" }, StringSplitOptions.RemoveEmptyEntries);
                                for (int i = 0; i < ss.Length; i++)
                                {
                                    string item = ss[i];
                                    if (item.StartsWith("~SPLIT:"))
                                    {
                                        m.InsertSplitValue = item.Replace("~SPLIT:", "");
                                    }
                                    else
                                    {
                                        m.UpdateKeys.Add(item);
                                    }
                                }
                            }
                            break;

                        case "U":
                        case "u":
                            m.UpdateType = UpdateType.Update;
                            if (d.ExportKey != null)
                            {
                                // Update rows have no split marker, so every non-empty segment
                                // between separators is an update key.
                                string[] ss = d.ExportKey.Split(new[] { "~|~" }, StringSplitOptions.RemoveEmptyEntries);
                                m.UpdateKeys.AddRange(ss);
                            }
                            break;
                        default:
                            m.UpdateType = UpdateType.None;
                            break;
                    }
                }
                else
                {
                    // This message is used for both zero and several matching rows.
                    ex = new Exception("A unique item was not returned from the database.");
                }
            }
            if (ex != null)
            {
                throw ex;
            }
            // Resolving the provider source happens after the mapping context is closed, so the
            // lookup runs on its own connection. Any resolution or lookup error is swallowed.
            if (m.ProviderSource != null)
            {
                if (m.ProviderSource.DatabaseID.HasValue)
                {
                    try
                    {
                        IProviderSourceProvider p = _Container.Resolve<IProviderSourceProvider>();
                        m.ProviderSource = p.Get(m.ProviderSource.DatabaseID.Value);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            return m;
        }

        /// <summary>
        /// Sets the row's ModifyDate to the current local time. Single throws when the ID is
        /// missing or duplicated, and that error is logged, wrapped and rethrown after disposal. No
        /// reload events are published here.
        /// </summary>
        public void UpdateDate(int id)
        {
            Exception ex = null;
            using (IntegrationSettingFileEntities dc = new IntegrationSettingFileEntities(Connection))
            {
                try
                {
                    IntegrationMapping m = dc.IntegrationMappings.Single(k => k.ID == id);
                    m.ModifyDate = DateTime.Now;
                    dc.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception(GetException(e), e);
                    LogItem(GetException(e), Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites an existing row, found by m.DatabaseID, with the same encodings Insert uses
        /// and a new ModifyDate. Failures are logged, wrapped and rethrown after the context is
        /// disposed. The reload events for the parent are published only after a successful save.
        /// </summary>
        public void Update(IntegrationChildMapping m)
        {
            Exception ex = null;
            using (IntegrationSettingFileEntities dc = new IntegrationSettingFileEntities(Connection))
            {
                try
                {
                    // Single makes a missing or duplicated DatabaseID fail with an exception,
                    // which lands in the catch below, not in a silent no-op.
                    IntegrationMapping mapping = dc.IntegrationMappings.Single(k => k.ID == m.DatabaseID);
                    if (m.ProviderSource != null)
                    {
                        if (m.ProviderSource.DatabaseID.HasValue)
                            mapping.DataSourceID = m.ProviderSource.DatabaseID.Value;
                    }
                    switch (m.MappingType)
                    {
                        case ImportExport.Export:
                            mapping.ImportExport = "E";
                            break;
                        case ImportExport.Import:
                            mapping.ImportExport = "I";
                            break;
                        case ImportExport.None:
                            mapping.ImportExport = "N";
                            break;
                    }
                    switch (m.UpdateType)
                    {
                        case UpdateType.Insert:
                            mapping.ExportType = "I";
                            break;
                        case UpdateType.None:
                            mapping.ExportType = "N";
                            break;
                        case UpdateType.InsertSplit:
                            mapping.ExportType = "S";
                            if (m.UpdateKeys != null)
                            {
                                // ExportKey is cleared before the keys are appended so the stored
                                // keys are replaced, not appended to. When UpdateKeys is null the
                                // previous stored value is kept.
                                mapping.ExportKey = "";
                                foreach (string s in m.UpdateKeys)
                                {
                                    mapping.ExportKey += s + "~|~";
                                }
                            }
                            mapping.ExportKey = mapping.ExportKey + "~|~~SPLIT:" + m.InsertSplitValue;
                            break;

                        case UpdateType.Update:
                            mapping.ExportType = "U";
                            if (m.UpdateKeys != null)
                            {
                                mapping.ExportKey = "";
                                foreach (string s in m.UpdateKeys)
                                {
                                    mapping.ExportKey += s + "~|~";
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    if (m.IntegrationParentID.HasValue)
                        mapping.IntegrationID = m.IntegrationParentID.Value;
                    m.Mapping.LogMapping = m.DumpPostMapping;
                    mapping.Description = m.Description;
                    mapping.ModifyDate = DateTime.Now;
                    mapping.TypeGUID = m.MappingTypeGUID;
                    mapping.TypeName = m.MappingName;
                    mapping.XML = GetXML(m.Mapping);
                    mapping.UniqueIntegrationID = m.MappingUniqueID;

                    // Same priority as in Insert: an enabled simple file, then defaults-only, then
                    // relationships. In the last case, a null DataSourceRelationships leaves the
                    // previous RelationshipXML in place.
                    if (m.SimpleFileFormat != null && m.SimpleFileFormat.Enabled)
                    {
                        mapping.DataSourceID = null;
                        mapping.RelationshipXML = "";
                        mapping.SimpleFileXML = GetXML(m.SimpleFileFormat);

                    }
                    else if (m.DefaultsOnlyNoDataSource)
                    {
                        mapping.DataSourceID = null;
                        mapping.RelationshipXML = "";
                        mapping.SimpleFileXML = "DEFAULTS_ONLY";
                    }
                    else
                    {
                        if (m.DataSourceRelationships != null)
                        {
                            mapping.RelationshipXML = GetXML(m.DataSourceRelationships);
                        }                        
                        mapping.SimpleFileXML = "";
                    }

                    dc.SaveChanges();
                    LogItem("Integration Mapping  `" + mapping.ID + "` Updated.");
                }
                catch (Exception e)
                {
                    ex = new Exception(GetException(e), e);

                    LogItem(GetException(e), Priority.High, TraceEventType.Error, 2);
                }
            }
            // Throwing only after the using block lets the context close before the caller sees
            // the error.
            if (ex != null)
            {
                throw ex;
            }
            // The events carry the parent ID from m, so they reach the parent that m names after
            // the update.
            _EventAggregator.GetEvent<ReloadWizardIntegrationsEvent>().Publish(m.IntegrationParentID.Value);
            _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Publish(m.IntegrationParentID.Value);
        }

        /// <summary>
        /// Finds mappings under parentID whose TypeGUID is in MappingID and returns stubs holding
        /// only the row ID, parent ID and type GUID. An empty MappingID list or any query error
        /// gives an empty or partial list.
        /// </summary>
        public List<IntegrationChildMapping> ContainsProfile(int parentID, List<string> MappingID)
        {
            List<IntegrationChildMapping> items = new List<IntegrationChildMapping>();
            using (IntegrationSettingFileEntities dc = new IntegrationSettingFileEntities(Connection))
            {
                try
                {
                    // Only the three needed columns are projected, so no serialized data is
                    // loaded.
                    foreach (var item in dc.IntegrationMappings
                        .Where(a => a.IntegrationID == parentID && MappingID.Contains(a.TypeGUID))
                        .Select(a => new { MappingID = a.ID, ParentID = a.IntegrationID, TypeID = a.TypeGUID }))
                    {
                        IntegrationChildMapping item1 = new IntegrationChildMapping();
                        item1.DatabaseID = item.MappingID;
                        item1.IntegrationParentID = item.ParentID;
                        item1.MappingTypeGUID = item.TypeID;
                        items.Add(item1);
                    }
                }
                catch (Exception)
                {

                }
            }
            return items;
        }
    }
}
