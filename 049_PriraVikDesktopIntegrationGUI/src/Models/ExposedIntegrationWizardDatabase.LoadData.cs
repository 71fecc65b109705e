/*
 * Fetches integration source data and manages the wizard engine's loaded state. LoadData finds the
 * registered data-source provider whose type name matches the mapping and configures it. In batch
 * mode it binds an import file, taken from the given path or picked in a dialog. It then queries
 * either through a parameterized string or through a SelectionCriteria built from deduplicated
 * joins, tables and selection values, with a please-wait display around the fetch. The other
 * members share _Integration, _Mappings and _EventData: ClearSelected empties them,
 * SetIntegrationWait fills them from the providers, and the GUID properties and the secondary-pull
 * merge read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Win32;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.BusinessObjects;
using PriraVik.Integration.Business;
using System.Collections;
using System.Windows.Controls.Primitives;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using ImportExport = PriraVik.Integration.Business.ImportExport;
using TableSource = PriraVik.BusinessObjects.TableSource;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    /// <summary>
    /// This class is exposed to link to allow integration to be executed.  This implementation uses database calls to retrive mapp relationships and data.
    /// </summary>
    public partial class ExposedIntegrationWizardDatabase : IIntegrationWizardEngine
    {
        /// <summary>
        /// Returns the fetched table and may write the chosen batch file path back through
        /// fileName. It throws on a missing source or provider, on an unresolved provider type and
        /// on a canceled file selection. Fetch errors are rethrown after the wait display is
        /// closed.
        /// </summary>
        private DataTable LoadData(DataSourceAndRelationships source, List<SelectionValue> SelectionCriteria, bool batch, ref string fileName, LoggingDataSet log, bool displayWait)
        {
            DataTable returnTable = new DataTable();
            // This id pairs DisplayPleaseWait with ClosePleaseWait, so only the display opened by
            // this call is closed.
            string guid = Guid.NewGuid().ToString();
            ILinkLoggingEnabled loggingCheck = _Container.Resolve<ILinkLoggingEnabled>();
            // Turning null into "" lets the Trim calls below run without null checks, and a caller
            // that passed null gets "" back unless a file is chosen.
            if (fileName == null) { fileName = ""; }
            Log("[Integration Load Data Table]", log);
            if (source == null || source.Provider == null || source.Provider.ProviderType == null) { throw new Exception("Integration mapping source or provider source not provided.  Please ensure the integration profile loaded correctly."); }
            IDataSourceProviderService dataSources = _Container.Resolve<IDataSourceProviderService>();

            DataSource providerLook = null;
            // Providers are matched on the full type name as a string; the loop does not break, so
            // if several match, the last one wins.
            foreach (DataSource provider in dataSources.DataSourceProviders)
            {
                if (provider.ProviderType.FullName == source.Provider.ProviderType) { providerLook = provider; }
            }
            
            if (providerLook == null) { throw new Exception("Integration unable to resolve the data provider needed by the mapping.  Please ensure the library is loaded into the framework."); }
            var typeName = "";
            if (providerLook != null && providerLook.ProviderType != null) { typeName = providerLook.ProviderType.FullName; }
            // A new instance is resolved from the container by the matched type and then given the
            // mapping's provider settings, so it queries the source configured in the mapping.
            var dataSource = (IDataSource)_Container.Resolve(providerLook.ProviderType);
            dataSource.Provider = source.Provider;
            log.AddLog("provider data source set: " + source.Provider.XML);
            // File binding happens only in batch mode and only for file-capable sources; any other
            // source goes straight to the query.
            if (batch && dataSource is IFileImportDataSource)
            {
                IFileImportDataSource fileImport = (IFileImportDataSource)dataSource;
                // A path that exists is used without prompting. For an empty or missing path the
                // dialog opens preset with the source's DefaultFile and its filter, or with an
                // all-files filter when the source gives none.
                if (fileName.Trim() != "" && File.Exists(fileName))
                {
                    fileImport.SetFile(fileName);
                    log.AddLog("Set file name: " + fileName);
                }
                else
                {
                    OpenFileDialog ofd = new OpenFileDialog();
                    ofd.Title = "Select batch file";
                    ofd.FileName = fileImport.DefaultFile;
                    if (fileImport.FileFilter != null && fileImport.FileFilter.Trim() != "")
                    {
                        ofd.Filter = fileImport.FileFilter;
                    }
                    else
                    {
                        ofd.Filter = "All Files (*.*)|*.*";
                    }
                    // ShowDialog returns a nullable bool and only true counts as a choice; false
                    // or null throws, so no query runs.
                    if (ofd.ShowDialog() == true)
                    {
                        fileImport.SetFile(ofd.FileName);
                        // The path is written back through ref, so a caller that passes it again
                        // on a later call skips the dialog.
                        fileName = ofd.FileName;
                    }
                    else
                    {
                        throw new Exception("The import was canceled because a file was not selected.");
                    }
                    log.AddLog("Set selected file name: " + fileName);
                }
                // Before the file is read, the event is raised on the active engine with the path
                // under both "Object" and "FILE_NAME". It is raised only when an engine is active
                // and its loaded ID is zero or more.
                if(fileName != null && fileName.Trim() != "") {
                    Dictionary<string, object> events = new Dictionary<string, object>();
                    events.Add("Object", fileName);
                    events.Add("FILE_NAME", fileName);
                    events.Add("EventID", "LinkFileBeforeReadFileForDataset_20161018");
                    var engine = ActiveIntegrationWizard;
                    if (engine != null && engine.LoadedWizardID.HasValue && engine.LoadedWizardID.Value > -1) { engine.ProcessEvent("LinkFileBeforeReadFileForDataset_20161018", events); }
                }
            }
            // Simple text sources are queried with one parameterized string; every other lookup
            // type goes through structured selection criteria.
            switch (source.Type)
            {
                case LookupType.SimpleTextSource:
                    {
                        DataTable gridTable = new DataTable();
                        Dictionary<string, string> criteria = new Dictionary<string, string>();
                        foreach (SelectionValue value in SelectionCriteria)
                        {
                            // Criteria with no values are dropped, and only the first value of
                            // each is used. "_CustomCommand_" is stripped from the column name, so
                            // "_CustomCommand_Id" becomes the key "Id"; two columns that match
                            // after stripping make Add throw.
                            if(value.Values.Count>0) {
                                string colName = value.ColumName;
                                colName = colName.Replace("_CustomCommand_", "").Trim();
                                criteria.Add(colName, value.Values[0]);
                            }
                        }
                        // The action log is written only when link logging is enabled, and any
                        // failure there is swallowed so logging cannot stop the load.
                        if (loggingCheck.Enabled) {
                            try {
                                Dictionary<string, object> values = new Dictionary<string, object>();
                                values.Add("Lookup Values", criteria);
                                _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload() { Name = "Run Action: Get Objects", Values = values });
                            } catch (Exception) { }
                        }
                        string parameterizedString = source.ParameterizedStrings.GetString(criteria);
                        log.AddLog("Created parameterized string: " + parameterizedString);
                        // The wait display opens right before the fetch and is closed on both the
                        // error path and the success path.
                        DisplayPleaseWait(guid, displayWait);
                        try
                        {
                            gridTable = dataSource.GetRecords(parameterizedString);
                        }
                        catch (Exception err)
                        {
                            ClosePleaseWait(guid);
                            throw err;
                        }
                        ClosePleaseWait(guid);
                        return gridTable;
                    }
                default:
                    {
                        // This local SelectionCriteria object is distinct from the
                        // SelectionCriteria list parameter; the list's values are copied into it.
                        SelectionCriteria criteria = new SelectionCriteria();
                        criteria.Values.AddRange(SelectionCriteria);
                        List<TableRelationship> completedJoins = new List<TableRelationship>();
                        foreach (TableRelationship relation in source.Relationships)
                        {
                            // A relationship is kept only when Validate returns no messages and
                            // neither its mapping string nor its reverse is already kept. So an
                            // exact duplicate, or a B-to-A copy of an A-to-B join, produces no
                            // second join.
                            if (relation.Validate().Length < 1 && completedJoins.Count(k => k.MappingString == relation.MappingString) < 1 && completedJoins.Count(k => k.MappingString == relation.ReverseMappingString) < 1)
                            {
                                completedJoins.Add(relation);
                            }
                        }
                        foreach (TableRelationship join in completedJoins)
                        {
                            // Field1 becomes the primary side of the join and Field2 the secondary
                            // side.
                            SelectionJoin addin = new SelectionJoin();
                            addin.Primary = new DataSourceColumn();
                            addin.Secondary = new DataSourceColumn();
                            addin.Primary.ColumName = join.Field1.FieldName;
                            addin.Primary.DataSourceName = join.Field1.TableName;
                            addin.Secondary.ColumName = join.Field2.FieldName;
                            addin.Secondary.DataSourceName = join.Field2.TableName;
                            criteria.Joins.Add(addin);
                        }
                        // The primary table and requested tables are set only when the source
                        // lists tables; otherwise the criteria keep their defaults.
                        if (source.Tables.Count > 0)
                        {
                            criteria.PrimaryTable = source.PrimaryTable.Name;
                            foreach (TableSource s in source.Tables)
                            {
                                criteria.RequestedTables.Add(new PriraVik.Client.Infrastructure.DataSource.Table() { Name = s.Name });
                            }
                        }
                        // This builds a readable summary of joins, tables and criteria for the
                        // log. Exceptions are swallowed, so a failing summary never blocks the
                        // query.
                        try
                        {
                            string txt = "******************************************" + Environment.NewLine + "Select Criteria" + Environment.NewLine;
                            foreach (SelectionJoin join in criteria.Joins)
                            {
                                txt += "JOIN: " + join.Primary.DataSourceName + "!" + join.Primary.ColumName + " to " + join.Secondary.DataSourceName + "!" + join.Secondary.ColumName + Environment.NewLine;
                            }
                            txt += "Primary Table: " + criteria.PrimaryTable + Environment.NewLine;
                            foreach (PriraVik.Client.Infrastructure.DataSource.Table tab in criteria.RequestedTables)
                            {
                                txt += "Adl table: " + tab.Name + Environment.NewLine;
                            }
                            foreach (SelectionValue val in criteria.Values)
                            {
                                string colText = val.DataSourceName + "->" + val.ColumName + " Values: ";
                                txt += "Criteria: ";
                                foreach (string v in val.Values)
                                {
                                    colText += v + ", ";
                                }
                                // Trim removes the trailing space and the next line the comma, so
                                // values "1" and "2" give "Src->Col Values: 1, 2".
                                colText = colText.Trim();
                                if (colText.EndsWith(",")) { colText = colText.Substring(0, colText.Length - 1); }
                                txt += colText;
                                // The log name grows with each criterion's text, so the log entry
                                // names the values it was loaded for.
                                log.Name = log.Name + " " + colText;
                                txt += "  Data Type: " + val.ColumnType + Environment.NewLine;
                            }
                            txt += "******************************************" + Environment.NewLine;
                            log.AddLog(txt);
                        }
                        catch (Exception) { }
                        DisplayPleaseWait(guid, displayWait);
                        try
                        {
                            returnTable = dataSource.GetRecords(criteria);
                        }
                        catch (Exception err)
                        {
                            ClosePleaseWait(guid);
                            throw err;
                        }
                        ClosePleaseWait(guid);
                        // Only the structured path attaches the result table to the log; the text
                        // path returns without doing so.
                        log.Table = returnTable;
                        try
                        {
                            string logName = "";
                            foreach (SelectionValue val in SelectionCriteria)
                            {
                                logName += val.ColumName + "=";
                                foreach (string v in val.Values)
                                {
                                    logName += v + ",";
                                }
                                if (logName.EndsWith(",")) { logName = logName.Substring(0, logName.Length - 1); }
                            }
                        }
                        catch (Exception) { }
                        return returnTable;
                    }
            }
        }

        /// <summary>
        /// Null when no integration is held or the held one has no DatabaseID; LoadData checks this
        /// on the active engine before raising the file event.
        /// </summary>
        public int? LoadedWizardID { get { if (_Integration == null) { return null; } if (_Integration.DatabaseID == null) { return null; } return _Integration.DatabaseID.Value; } }
        /// <summary>
        /// Clears the Selected primary to one primary mapping
        /// </summary>
        public void ClearSelected()
        {
            // Afterwards _Mappings and _EventData are empty non-null lists and _Integration is a
            // new Integration object.
            if (_Mappings == null) { _Mappings = new List<IntegrationChildMapping>(); }
            _Mappings.Clear();
            if (_EventData == null) { _EventData = new List<WizardEvent>(); }
            _EventData.Clear();
            _Integration = new PriraVik.Integration.Business.Integration();
        }
        /// <summary>
        /// Returns a new instance of a link wizard object using the database ID
        /// </summary>
        /// <param name="id">this is the database ID of the saved wizard</param>
        public PriraVik.Client.Infrastructure.Integration.IIntegrationWizardEngine GetNewIntegrationInstance(int id)
        {
            // The new engine shares this one's event aggregator, container, logger and security
            // registry. It is loaded before it is returned, and this instance's state is left as
            // it was.
            ExposedIntegrationWizardDatabase link = new ExposedIntegrationWizardDatabase(_EventAggregator, _Container, _Logger, _SecurityRegistry);
            link.SetIntegrationWait(id);
            return link;
        }
        /// <summary>
        /// Gets the current mapping import type GUID if there is one
        /// </summary>
        public string ImportMappingTypeGUID
        {
            // An empty string is also returned when _Mappings is null or holds no import mappings.
            get
            {
                // Returns the GUID of the first import mapping that is not a secondary pull. If
                // every import mapping is a secondary pull, an empty string is returned.
                if (_Mappings == null || _Mappings.Count(k => k.MappingType == ImportExport.Import) < 1) { return ""; }
                var importMapping = _Mappings.Where(k => k.MappingType == ImportExport.Import).FirstOrDefault(k => k.Mapping.SecondaryPull == false);
                return importMapping == null ? "" : importMapping.MappingTypeGUID;
            }
        }
        /// <summary>
        /// Gets a list of mapping types to be exported
        /// </summary>
        public List<string> ExportMappingGUID
        {
            get
            {
                List<string> exportGUIDS = new List<string>();
                // The result is never null: it is empty when nothing is mapped for export, and
                // otherwise holds distinct GUIDs in first-seen order. For example, export GUIDs A,
                // B, A give [A, B].
                if (_Mappings == null || _Mappings.Count(k => k.MappingType == ImportExport.Export) < 1) { return exportGUIDS; }
                foreach (IntegrationChildMapping mapping in _Mappings.Where(k => k.MappingType == ImportExport.Export))
                {
                    if (!exportGUIDS.Contains(mapping.MappingTypeGUID)) { exportGUIDS.Add(mapping.MappingTypeGUID); }
                }
                return exportGUIDS;
            }
        }
        /// <summary>
        /// Loads the integration with this ID through IIntegrationProvider. Each child mapping from
        /// the summary list is then fetched in full by its own DatabaseID, and children without one
        /// are skipped. When the loaded integration has no DatabaseID, no mappings or events are
        /// loaded.
        /// </summary>
        private void SetIntegrationWait(int ID)
        {
            if (_Mappings == null) { _Mappings = new List<IntegrationChildMapping>(); }
            _Mappings.Clear();
            if (_Integration != null)
            {
                if (_Integration.DatabaseID.HasValue)
                {
                    // When the held integration already has this ID, no providers are queried.
                    if (_Integration.DatabaseID.Value == ID) { return; }
                }
            }
            IIntegrationProvider provider = _Container.Resolve<IIntegrationProvider>();
            IIntegrationMappingProvider mapping = _Container.Resolve<IIntegrationMappingProvider>();
            _Integration = provider.Get(ID);
            if (_Integration.DatabaseID.HasValue)
            {
                foreach (IntegrationChildMapping child in mapping.GetMappings(_Integration.DatabaseID.Value))
                {
                    if (child.DatabaseID.HasValue)
                    {
                        _Mappings.Add(mapping.Get(child.DatabaseID.Value));
                    }
                }
                // The batch events fire on this engine, so its events are loaded as SetIntegration loads them.
                _EventData = _Container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventProvider>().LoadIntegrationEvents(_Integration.DatabaseID.Value).Where(e => e.DatabaseID.HasValue).ToList();
            }
        }
        /// <summary>
        /// Sends the text to the status dialog for this job through the StatusDialogUpdate event.
        /// </summary>
        private void PublishStatus(string msg, string jobID)
        {
            StatusUpdateMessage message = new StatusUpdateMessage();
            message.JobGUID = jobID;
            message.Message = msg;
            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(message);            
        }
        /// <summary>
        /// Reads each key's value from the item through a translation mapping whose source column
        /// is the key, applying the scripted and saved translations. It then runs every
        /// secondary-pull mapping, searching with those values. A key repeated in secondaryKeys
        /// makes the dictionary Add throw.
        /// </summary>
        private void processBatchSecondaryPull(List<string> secondaryKeys, ref object item,  LoggingDataSet log)
        {
            IIntegrationService integrationService = _Container.Resolve<IIntegrationService>();
            ISavedScriptsAndTranslationService translationService = _Container.Resolve<ISavedScriptsAndTranslationService>();
            Dictionary<string, object> keyToValue = new Dictionary<string, object>();
            foreach (string key in secondaryKeys)
            {
                PriraVik.DataHelper.Translation.TranslationMapping map = new PriraVik.DataHelper.Translation.TranslationMapping();
                map.MappedColumn.SourceColumnName = key;
                object value = ObjectToDataTable.GetValue(ref item, map, translationService.ScriptedTranslations, translationService.SavedTranslations);
                keyToValue.Add(key, value);
            }
            // Each secondary-pull mapping gets its own search, built from the key values read
            // above.
            foreach (IntegrationChildMapping secondaryPull in _Mappings.Where(k => k.Mapping.SecondaryPull))
            {
                IntegrationWizardImport search = new IntegrationWizardImport();                
                search.MappedSearchValues = new List<WizardLookupField>();
                foreach (KeyValuePair<string, object> k in keyToValue)
                {
                    // A null key value is sent as an empty string. Each value is also sent under
                    // every additional field whose parent path matches the key.
                    search.MappedSearchValues.Add(new WizardLookupField() { FieldID = k.Key, LookupValue = Convert.ToString(k.Value) });
                    foreach (AdditionalField f in secondaryPull.Mapping.AdditionalDataFields.Where(kl => kl.ParentSourceFieldPath == k.Key))
                    {
                        search.MappedSearchValues.Add(new WizardLookupField() { FieldID = f.IntegrationKey, LookupValue = Convert.ToString(k.Value) });
                    }
                }
                // The first batch-mergeable integration item whose GUID matches the mapping's type
                // GUID is used; a mapping with no such item is skipped without any error.
                if (integrationService.IntegrationItems.Count(k => k.BatchMergeable.Enabled == true && k.IntegrationGUID == secondaryPull.MappingTypeGUID) > 0)
                {
                    var integrationItem = integrationService.IntegrationItems.First(k => k.BatchMergeable.Enabled == true && k.IntegrationGUID == secondaryPull.MappingTypeGUID);
                    search.IntegrationWizardGUID = integrationItem.IntegrationGUID;                    
                    search.SearchType = IntegrationWizardImport.LookupType.MappedExistingValues;
                    // "OVERWRITE" is matched in any case, and the current item itself is passed to
                    // GetObjects. Any other PropertyName is treated as a field path on the item.
                    if (integrationItem.BatchMergeable.PropertyName.ToUpper() == "OVERWRITE")
                    {
                        GetObjects(search, true, log, item);
                    }
                    else
                    {
                        string dataHelperPath = integrationItem.BatchMergeable.PropertyName;
                        // This path is redirected to its "Items" member, which is the list the
                        // results go into.
                        if(dataHelperPath== "International->Commodities") { dataHelperPath = "International->Commodities->Items"; }
                        // No target item is passed here; the returned objects are merged into the
                        // item's field below.
                        List<object> secondaryList = GetObjects(search, true, log, null);
                        var currentFieldValue = ObjectsToFields.GetField(dataHelperPath, item);
                        // Nothing is merged when the field is null or is not an IList. The list is
                        // cleared first, so the fetched objects replace its contents instead of
                        // being appended.
                        if (currentFieldValue != null)
                        {
                            var typeName = currentFieldValue.GetType().Name;
                            if (currentFieldValue is IList)
                            {
                                var mergeableArray = (IList)currentFieldValue;
                                mergeableArray.Clear();
                                foreach (var itemtoMerge in secondaryList)
                                {
                                    var typeName2 = itemtoMerge.GetType().Name;
                                    mergeableArray.Add(itemtoMerge);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns at once when the mapping reports its provider as loaded. It requires a provider
        /// source with a DatabaseID and at least one import mapping. Then it resolves and
        /// configures an IDataSource as LoadData does and stores it on the mapping.
        /// </summary>
        private void LoadProvider(IntegrationChildMapping mapping)
        {
            if (mapping.ProviderLoaded) { return; }
            if (mapping.ProviderSource == null || mapping.ProviderSource.DatabaseID.HasValue == false) { throw new Exception("Integration data source provide is null, please ensure the provider is loaded into the framework."); }
            if (mapping.Mapping.ImportMappings == null || mapping.Mapping.ImportMappings.Count == 0) { throw new Exception("The integration does not contain any mappings.  Please map items before attempting to export data."); }
            
            IDataSourceProviderService dataSources = _Container.Resolve<IDataSourceProviderService>();
            DataSource providerLook = null;
            foreach (DataSource source in dataSources.DataSourceProviders)
            {
                // As in LoadData, the match is by full type name and the last matching provider
                // wins.
                if (source.ProviderType.FullName == mapping.DataSourceRelationships.Provider.ProviderType) { providerLook = source; }
            }
            if (providerLook == null) { throw new Exception("Integration unable to resolve the data provider needed by the mapping.  Please ensure the library is loaded into the framework."); }
            var dataSource = (IDataSource)_Container.Resolve(providerLook.ProviderType);
            dataSource.Provider = mapping.DataSourceRelationships.Provider;
            mapping.LoadedProvider = dataSource;
        }
        /// <summary>
        /// Passes an empty string as the third argument to the three-argument overload.
        /// </summary>
        public void ProcessBatch(string jobID, object additionalSettings)
        {
            this.ProcessBatch(jobID, additionalSettings, "");
        }
    }
}
