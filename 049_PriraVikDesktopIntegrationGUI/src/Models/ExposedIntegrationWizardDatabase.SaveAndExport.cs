/*
 * Moves records between external data sources and the integration wizard in both directions.
 * GetObjects finds the child mapping for an import and pulls records through GetObject. It then
 * raises a before-publish event that can stop the flow, and publishes the records to the wizard on
 * the dispatcher. SaveObject maps a saved object's values onto destination paths for each matching
 * child mapping, then exports at once, enqueues for the ExportItems loop, or writes a per-job
 * batch file that AfterBatchSave later reads back (through BatchExportBinder), exports and
 * deletes. The _ExportItems queue and the _ExportContinue flag are shared by SaveObject,
 * DisableExport and ExportItems.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using LookupType = PriraVik.BusinessObjects.LookupType;
using Paths = PriraVik.Client.Infrastructure.Paths;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    /// <summary>
    /// Exposes IntegrationWizard for integration to use as a data source target.
    /// </summary>
    public partial class ExposedIntegrationWizardDatabase : IIntegrationWizardEngine
    {
        #region IntegrationWizard

        /// <summary>
        /// This is the magic, in GetObjects goes back into the data source by pulling a record
        /// which adds back to the collection.
        /// </summary>
        /// <param name="import">Import of which objects to return</param>
        /// <param name="Batch">Indicates the objects are going to be returned for a batch import</param>
        /// <param name="log">Log to record all activities to</param>
        /// <param name="originalObject">If native data mapping, this is the initial object</param>
        /// <returns></returns>
        public List<object> GetObjects(IntegrationWizardImport import, bool Batch, LoggingDataSet log, object originalObject = null)
        {
            // Set from the mapping's ReturnOnlyOneRecord and applied only after the proceed check,
            // separately from the import's own SingleRecordOnly trim further down.
            bool SingleRecord = false;
            Log("[Get Import Object]", log);
            List<object> toReturn = new List<object>();

            try
            {
                string LookupValue = import.LookupValue;
                // Form lookups ignore the import's own LookupValue and search with the value held
                // in _forceLookupFromForm instead.
                if (import.SearchType == IntegrationWizardImport.LookupType.Form)
                {
                    LookupValue = _forceLookupFromForm;
                }

                //pull the mapping
                IntegrationChildMapping childMapping = null;
                // An empty unique ID picks the first mapping whose type GUID matches; otherwise
                // both GUID and unique ID must match. First throws when nothing matches, which
                // sends control to the catch block and a null return.
                if (import.IntegrationWizardUniqueID == "")
                {
                    childMapping = _Mappings.First(k => k.MappingTypeGUID == import.IntegrationWizardGUID);
                    import.DisplayLookupErrors = childMapping.Mapping.DisplayLookupErrors;
                }
                else
                {
                    childMapping = _Mappings.First(k => k.MappingTypeGUID == import.IntegrationWizardGUID
                        && k.MappingUniqueID == import.IntegrationWizardUniqueID);
                    import.DisplayLookupErrors = childMapping.Mapping.DisplayLookupErrors;
                }

                // A template object is fetched only when the caller passed none, the mapping names
                // a starting template (ID above -1) and the provider supports templates; it
                // reaches GetObject as originalObject.
                if (childMapping.Mapping != null && childMapping.Mapping.StartingTemplateDatabaseID > -1
                    && originalObject == null && TemplateProviderSupported(childMapping))
                {
                    originalObject = GetTemplateMapping(childMapping);
                }

                log.AddLog("Import mapping found: " + childMapping.Description + " "
                    + childMapping.MappingUniqueID + " database ID: " + childMapping.DatabaseID);
                log.AddLog("Demanding object from data source");
                if (childMapping.Mapping.ReturnOnlyOneRecord)
                {
                    SingleRecord = true;
                    log.AddLog("Mapping dictates that only one record is returned.");
                }
                // The import's SingleRecordOnly and mapped search values go to the data source
                // lookup; the mapping-level ReturnOnlyOneRecord is applied later, on the result.
                toReturn = GetObject(LookupValue, import.IntegrationWizardGUID, import.IntegrationWizardUniqueID, 
                    import.SingleRecordOnly, import.MappedSearchValues, log, originalObject);
                log.Name = childMapping.Description + log.Name;

                // An empty result is turned into an exception so it takes the same failure path as
                // a lookup error, so a successful return past this point always holds at least one
                // record.
                if (toReturn == null || toReturn.Count == 0) throw new Exception("Record was not returned from the data source.");

                // Import-level trim happens before any event fires, e.g. three records found and
                // SingleRecordOnly set leaves a new list holding only the first.
                if (import.SingleRecordOnly)
                {
                    List<object> newObjList = new List<object>();
                    newObjList.Add(toReturn[0]);
                    toReturn = newObjList;
                }
            }
            catch (Exception ex)
            {
                string s = "Error loading record" + Environment.NewLine;
                // GetException appends the exception details to s through the ref parameter; the
                // text is logged and becomes the notification's read-more text.
                GetException(ex, ref s);
                LogItem(s, Priority.Low, TraceEventType.Error, 8412);
                //don't show the users the error for a batch import
                if (!Batch)
                {
                    ProcessEvent("AfterIntgLkpFail_20150612_0123");
                    bool display = _Container.Resolve<IDisplayLookupErrors>().DisplayErrors;
                    // The notification needs both the mapping's DisplayLookupErrors (copied onto
                    // the import above) and the container-level setting; when either is off, the
                    // alternative follow-up event fires instead.
                    if (import.DisplayLookupErrors && display)
                    {
                        string emessage = "Error finding records to import.";
                        // BeginInvoke queues the publish onto the UI dispatcher and returns at
                        // once, so null is returned before the notification appears.
                        _Dispatcher.BeginInvoke(new Action(() => _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload() { Color = System.Windows.Media.Colors.Purple, ReadMoreText = s, Text = emessage })));
                    }
                    else
                    {
                        ProcessEvent("AfterIntgLkpFailMsg_20150612_0123");
                    }
                }
                // Null means the lookup failed; callers cannot get an empty list back from this
                // method.
                return null;
            }

            // Stays true unless the before-object service is available and reports otherwise after
            // the event.
            bool lProceed = true;

            //try to resolve and fire data mapping
            bool replaceMode = false;
            try
            {
                // Resolves the service by type name and primes its Proceed to true and its
                // ReceivedObject to a fixed text before the event fires. replaceMode becomes true
                // only if every reflection step succeeds.
                Type beforeType = GetTypes.ReturnType("PriraVik.Desktop.Integration.Wizard.ShippingInteraction.IIntegrationWizardBeforeObjectService");
                object newObject = _Container.Resolve(beforeType);
                var prop = beforeType.GetProperty("Proceed");
                prop.SetValue(newObject, Convert.ChangeType(true, prop.PropertyType), null);
                var returnObj = beforeType.GetProperty("ReceivedObject");
                returnObj.SetValue(newObject, Convert.ChangeType("ObjectNotUsed", returnObj.PropertyType), null);
                replaceMode = true;
            }
            catch (Exception ex)
            {
                // Any failure to find or prime the service is ignored; replaceMode stays false and
                // the later read-back is skipped.
                ex.Message.ToString();   
            }

            // The Proceed entry holds a copy of the boolean; it is not read back, so only the
            // service's Proceed property can change lProceed.
            Dictionary<string, object> eventObject = new Dictionary<string, object>();
            eventObject.Add("Proceed", lProceed);
            eventObject.Add("Object", toReturn);
            if (toReturn != null && toReturn.Count > 0)
            {
                // The first record's full type name goes under a fixed key so handlers can tell
                // what kind of object is being published.
                eventObject.Add("OBJECT_TYPE-4618-A040-62BE70E285DE", toReturn[0].GetType().FullName);
            }
            eventObject.Add("EventID", BEFORE_OBJECT_PUBLISHED_EVENT_ID);
            ProcessEvent(BEFORE_OBJECT_PUBLISHED_EVENT_ID, eventObject);
            log.AddLog("Fire Link Event: Before Object Published");
            if (replaceMode)
            {
                try
                {
                    // Reads Proceed from the service the container resolves after the event; a
                    // false value stops the records from being published.
                    Type afterObjectType = GetTypes.ReturnType("PriraVik.Desktop.Integration.Wizard.ShippingInteraction.IIntegrationWizardBeforeObjectService");
                    object newObject = _Container.Resolve(afterObjectType);
                    Object temp = afterObjectType.GetProperty("Proceed").GetValue(newObject);
                    lProceed = (bool)temp;
                }
                catch (Exception ex)
                {
                    // A failed read or cast leaves lProceed at true, so publishing continues.
                    ex.Message.ToString();  
                }
            }
            if (!lProceed)
            {
                log.AddLog("Action Link Event: Do not fire data to screen.  ABORT!");
                // An aborted publish still returns the records to the caller rather than null.
                return toReturn;
            }

            //do we need to limit to 1 object?
            if (SingleRecord && toReturn.Count > 0)
            {
                // Mapping-level trim, e.g. four records returned keeps only toReturn[0]; Clear and
                // Add change the same list instance rather than creating a new one.
                log.AddLog(toReturn.Count.ToString() + " objects returned.  Per mapping topmost object is being returned.");
                //topmost object

                object topObject = toReturn[0];
                toReturn.Clear();
                toReturn.Add(topObject);
            }

            //propogate the data to the wizard
            _Dispatcher.BeginInvoke(new Action(() =>
            {              
                // The lambda captures toReturn, the same list that is returned, and runs later on
                // the dispatcher, so the payload reflects the list as it stands when the publish
                // actually runs.
                IntegrationWizardObjectLoadedEventPayload payload = new IntegrationWizardObjectLoadedEventPayload();
                payload.IntegrationGUID = import.IntegrationWizardGUID;
                payload.MappedItems = toReturn;
                _EventAggregator.GetEvent<IntegrationWizardObjectLoadedEvent>().Publish(payload);
            }));
            log.AddLog("Link Publish Object");
            // The log entry records that publishing was queued; the dispatcher may not have run it
            // yet.
            return toReturn;
        }

        /// <summary>
        /// A null result is ignored; only a result equal to _IntegrationLookupFailueID raises the
        /// follow-up lookup-failure event.
        /// </summary>
        private void HandleMessageBoxLookupFailedCompleted(string s)
        {
            if (s == null)
            {
                return;
            }
            if (s == _IntegrationLookupFailueID)
            {
                ProcessEvent("AfterIntgLkpFailMsg_20150612_0123");
            }
        }

        /// <summary>
        /// Saves an object to destination
        /// </summary>
        /// <param name="IntegrationGUID"></param>
        /// <param name="toSave"></param>
        public void SaveObject(string IntegrationGUID, object toSave)
        {
            // Uses row -1 and an empty job ID, so any matching mapping with WriteBackAfterBatch
            // set throws when it reaches the job ID check.
            SaveObject(IntegrationGUID, toSave, -1, "");
        }

        /// <summary>
        /// Replays a job's batch files: builds one provider per child mapping of the given GUIDs,
        /// exports each file's values through it, deletes the file, then removes the folder if it
        /// ended up empty.
        /// </summary>
        public void AfterBatchSave(string jobID, List<string> IntegrationGUIDs)
        {
            // formatBatchExportPath creates the folder when it is missing; an empty folder yields
            // no files and is removed again at the end.
            string exportFolderRoot = formatBatchExportPath(jobID);
            if (!Directory.Exists(exportFolderRoot))
            {
                return;//'nothing to write back
            }

            Log("[After Batch Export for job: " + jobID + "]");
            Log("[Reading after batch folder " + exportFolderRoot + "]");

            // The binder limits which types deserialization may create; a file holding any other
            // type fails to deserialize.
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new BatchExportBinder();
            // Keyed by child DatabaseID; Add throws if the same ID is added twice, e.g. when a
            // GUID appears twice in IntegrationGUIDs.
            Dictionary<int, IDataSource> DataSources = new Dictionary<int, IDataSource>();

            //load the needed data source providers
            foreach (string IntegrationGUID in IntegrationGUIDs)
            {
                // A GUID without a mapping is only logged; it adds no provider and the loop moves
                // on.
                if (_Mappings == null || _Mappings.Count(k => k.MappingTypeGUID == IntegrationGUID) < 1)
                {
                    LogItem("An integration mapping has not been created for this object type.", Priority.Medium, TraceEventType.Information, 1);
                }
                if (_Mappings == null || _Mappings.Count(k => k.MappingTypeGUID == IntegrationGUID) < 1)
                {
                    LogItem("An integration mapping has not been created for this object type.", Priority.Medium, TraceEventType.Information, 1);
                }
                if (_Mappings != null && _Mappings.Count(k => k.MappingTypeGUID == IntegrationGUID) > 0)
                {
                    foreach (IntegrationChildMapping child in _Mappings.Where(k => k.MappingTypeGUID == IntegrationGUID))
                    {
                        // These exceptions are not caught here and leave AfterBatchSave before any
                        // file is read.
                        if (child.ProviderSource == null || !child.ProviderSource.DatabaseID.HasValue)
                        {
                            throw new Exception("Integration data source provide is null, please ensure the provider is loaded into the framework.");
                        }
                        if (child.Mapping.ImportMappings == null || child.Mapping.ImportMappings.Count == 0)
                        {
                            throw new Exception("The integration does not contain any mappings.  Please map items before attempting to export data.");
                        }

                        //find the provider
                        IDataSourceProviderService service = _Container.Resolve<IDataSourceProviderService>();
                        DataSource source = null;
                        // The loop does not stop at the first match, so with several providers of
                        // the same type name the last one listed is used.
                        foreach (DataSource ds in service.DataSourceProviders)
                        {
                            if (ds.ProviderType.FullName == child.DataSourceRelationships.Provider.ProviderType)
                            {
                                source = ds;
                            }
                        }
                        if (source == null)
                        {
                            throw new Exception("Integration unable to resolve the data provider needed by the mapping.  Please ensure the library is loaded into the framework.");
                        }
                        // A fresh provider instance is resolved from the container and given this
                        // child's provider settings before it is stored.
                        IDataSource actProvider = (IDataSource)_Container.Resolve(source.ProviderType);
                        actProvider.Provider = child.DataSourceRelationships.Provider;
                        DataSources.Add(child.DatabaseID.Value, actProvider);
                    }
                }
            }

            //export the items
            foreach (string fileName in Directory.GetFiles(exportFolderRoot))
            {
                // Each file has its own try block, so one bad file is logged and the rest are
                // still processed.
                try
                {
                    ExportLaterData toExport = new ExportLaterData();

                    using (FileStream readstream = new FileStream(fileName, FileMode.Open))
                    {
                        // A type rejected by the binder or a corrupt file throws here; the outer
                        // catch then skips tryDelete, so the file stays and the folder is not
                        // removed.
                        toExport = (ExportLaterData)formatter.Deserialize(readstream);
                    }

                    //export the record
                    if (toExport != null && toExport.ChildMappingID > -1 && _Mappings.Count(k => k.DatabaseID == toExport.ChildMappingID) > 0)
                    {
                        // The child mapping is found by the DatabaseID saved in the file as
                        // ChildMappingID.
                        IntegrationChildMapping child = _Mappings.First(k => k.DatabaseID == toExport.ChildMappingID);
                        // Throws when the mapping's GUID was not in IntegrationGUIDs, since no
                        // provider was built for it; the outer catch logs it and the file is kept.
                        IDataSource actProvider = DataSources[child.DatabaseID.Value];
                        try
                        {
                            string message = "Exporting item: " + System.IO.Path.GetFileNameWithoutExtension(fileName);
                            BatchStatusUpdateArgs payload = new BatchStatusUpdateArgs() { JobID = jobID, Message = message };
                            // Reports progress per file, using the file name without extension as
                            // the item label.
                            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Publish(payload);

                            Log("[Export Object: " + toExport.DataType.ToString() + " " + child.MappingName + "]");
                            // SQL mappings turn every value into text (null becomes empty) and
                            // fill the parameterized statement, e.g. Qty 5 and Note null give "5"
                            // and "".
                            if (child.DataSourceRelationships.Type == LookupType.RunSqlStatement)
                            {
                                Dictionary<string, string> toadd = new Dictionary<string, string>();
                                foreach (KeyValuePair<string, object> item in (Dictionary<string, object>)toExport.IntegrationItems)
                                {
                                    object attemptToConvert = item.Value;
                                    if (attemptToConvert == null)
                                    {
                                        attemptToConvert = string.Empty;
                                    }
                                    toadd.Add(item.Key, attemptToConvert.ToString());
                                }
                                string sqlStatement = child.DataSourceRelationships.ParameterizedStrings.GetString(toadd);
                                actProvider.RunCommand(sqlStatement);
                            }
                            else if (child.UpdateType == UpdateType.Insert)
                            {
                                // Insert and update use the saved dictionary as is; update matches
                                // rows on the child's UpdateKeys.
                                actProvider.Insert((Dictionary<string, object>)toExport.IntegrationItems);
                            }
                            else if (child.UpdateType == UpdateType.Update)
                            {
                                actProvider.Update((Dictionary<string, object>)toExport.IntegrationItems, child.UpdateKeys);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Provider errors are logged only; control falls through to tryDelete,
                            // so a failed write still removes its batch file.
                            Log("[Export Object (ERROR): " + toExport.DataType.ToString() + " " + child.MappingName + "] " + ex.Message);
                        }
                    }
                    else
                    {
                        // Files whose ChildMappingID matches no mapping are logged and still
                        // deleted.
                        Log("[Export provider not found for: " + toExport.ChildMappingID + "]");
                    }

                    tryDelete(fileName);
                }
                catch (Exception ex)
                {
                    Log("After Batch export failure: " + fileName + ":   " + ex.Message);
                }
            }

            //GC any instances
            formatter = null;
            // The folder is removed only when no files remain, so files kept after errors keep it
            // in place.
            tryRemoveFolder(exportFolderRoot);
        }

        /// <summary>
        /// Limits the types that are read back from batch export files
        /// </summary>
        private sealed class BatchExportBinder : SerializationBinder
        {
            /// <summary>
            /// Generic definitions are matched by full name and must also come from the core
            /// library assembly.
            /// </summary>
            private static readonly string[] AllowedGenericTypes = new string[]
            {
                "System.Collections.Generic.Dictionary`2",
                "System.Collections.Generic.KeyValuePair`2",
                "System.Collections.Generic.List`1",
                "System.Collections.Generic.GenericEqualityComparer`1",
                "System.Collections.Generic.ObjectEqualityComparer`1",
                "System.Collections.Generic.EnumEqualityComparer`1",
                "System.Nullable`1"
            };

            /// <summary>
            /// Resolves the type from its assembly-qualified name; an unresolvable or disallowed
            /// type raises SerializationException, which ends the Deserialize call.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type is not allowed in batch export data: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays are judged by element type and generics by definition plus every type
            /// argument, e.g. Dictionary&lt;string, object&gt; passes, while List&lt;Uri&gt; fails
            /// because Uri is not listed. Other types pass if they are primitive, enum, one of the
            /// listed core types, or from ExportLaterData's assembly.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    Type definition = type.GetGenericTypeDefinition();
                    if (definition.Assembly != typeof(object).Assembly || !AllowedGenericTypes.Contains(definition.FullName))
                    {
                        return false;
                    }
                    return type.GetGenericArguments().All(IsAllowed);
                }
                return type.Assembly == typeof(ExportLaterData).Assembly
                    || type.IsPrimitive || type.IsEnum
                    || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                    || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(DBNull) || type == typeof(object);
            }
        }

        /// <summary>
        /// Performs purging of folders
        /// </summary>
        private void tryPurgeFolder()
        {
            // Job folders created more than two days before the current local time are deleted
            // with their contents, ignoring errors; each folder is then passed to tryRemoveFolder,
            // which deletes it if it is left empty whatever its age.
            string export = batchParentFolder;
            if (Directory.Exists(export))
            {
                string[] folders = Directory.GetDirectories(export);
                foreach (string folder in folders)
                {
                    if (Directory.GetCreationTime(folder) < DateTime.Now.AddDays(-2.0))
                    {
                        try
                        {
                            Directory.Delete(folder, true);
                        }
                        catch (Exception) { }
                    }
                    tryRemoveFolder(folder);
                }
            }
        }

        /// <summary>
        /// Runs only when the folder holds no files; the non-recursive Delete fails while
        /// subfolders exist. It tries four times, 40 ms apart, and gives up silently.
        /// </summary>
        private void tryRemoveFolder(string path)
        {
            if (Directory.Exists(path) && Directory.GetFiles(path).Count() < 1)
            {
                int tries = 0;
                while (tries < 4)
                {
                    tries++;
                    try
                    {
                        Directory.Delete(path);
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(40);
                        continue;
                    }
                    break;
                }
            }
        }


        /// <summary>
        /// A missing file counts as success; locked files are retried four times, 40 ms apart, and
        /// any later failure is ignored.
        /// </summary>
        private void tryDelete(string fileName)
        {
            int tries = 0;
            while (tries < 4)
            {
                tries++;
                try
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                catch (Exception)
                {
                    Thread.Sleep(40);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Saves an object to destination
        /// </summary>
        /// <param name="IntegrationGUID"></param>
        /// <param name="toSave"></param>
        public void SaveObject(string IntegrationGUID, object toSave, int row, string jobID)
        {
            // Resolved once per call; its Enabled flag controls both the action log and the value
            // logging below.
            ILinkLoggingEnabled loggingEnabled = _Container.Resolve<ILinkLoggingEnabled>();
            Log("[Integration Save Object: " + toSave.GetType().ToString() + "]");

            // One tracking table is shared by every child mapping in this call, so a later child's
            // logging item also shows rows added for earlier children.
            DataTable TrackingTable = new DataTable();
            TrackingTable.Columns.Add("Source");
            TrackingTable.Columns.Add("Destination");
            TrackingTable.Columns.Add("Value");

            //don't push back, since we never loaded anything from it
            if (_Mappings == null || _Mappings.Count == 0)
            {
                // With no mappings loaded the method returns before toSave is checked.
                return;
            }

            if (toSave == null)
            {
                throw new Exception("Item to save is null and can not be saved.");
            }

            // A GUID without a mapping is only logged; the following check then skips all export
            // work.
            if (_Mappings == null || _Mappings.Count(k => k.MappingTypeGUID == IntegrationGUID) < 1)
            {
                LogItem("An integration mapping has not been created for this object type.", Priority.Medium, TraceEventType.Information, 1);
            }
            if (_Mappings.Count(k => k.MappingTypeGUID == IntegrationGUID) > 0)
            {
                foreach (IntegrationChildMapping child in _Mappings.Where(k => k.MappingTypeGUID == IntegrationGUID))
                {
                    //attempt to load the provider if it is for this batch only
                    try
                    {
                        // Provider load errors are ignored; the child keeps whatever
                        // LoadedProvider it already had.
                        LoadProvider(child);
                    }
                    catch (Exception) { }
                    ExportObject item = new ExportObject();
                    // Inverse of WriteBackAfterBatch: batch-deferred mappings do not wait for
                    // writeback.
                    item.WaitForWriteback = !child.WriteBackAfterBatch;
                    item.Values = TrackingTable;
                    item.Provider = child.ProviderSource.Name + ":" + child.ProviderSource.ProviderName;
                    item.Object = toSave;
                    Dictionary<string, object> toAdd = new Dictionary<string, object>();
                    ISavedScriptsAndTranslationService SavedScripts = _Container.Resolve<ISavedScriptsAndTranslationService>();

                    bool exportAllowed = true;

                    // item has to pass for wire in export logic.
                    if (child.Mapping.ExportLogicItem != null && child.Mapping.ExportLogicItem.Statements.Count > 0)
                    {
                        // Only a result of "FALSE" (case and outer spaces ignored) blocks the
                        // export; any other result lets it through.
                        if (child.Mapping.ExportLogicItem.Evaluate(toSave, SavedScripts.ScriptedTranslations, SavedScripts.SavedTranslations).ToUpper().Trim() == "FALSE")
                        {
                            exportAllowed = false;
                        }
                    }


                    if (exportAllowed)
                    {
                        foreach (PriraVik.DataHelper.ImportTemplate.ImportMapping item1 in child.Mapping.ImportMappings)
                        {
                            // The first mapping for each destination path wins, e.g. two mappings
                            // to the same path keep only the first one's value.
                            if (!toAdd.ContainsKey(item1.DestinationPath))
                            {
                                // The value is read from toSave through the mapping's source,
                                // applying the saved and scripted translations.
                                object value = ObjectToDataTable.GetValue(ref toSave, item1.Source, SavedScripts.ScriptedTranslations, SavedScripts.SavedTranslations);
                                toAdd.Add(item1.DestinationPath, value);
                                // Rows without a source column name are labeled "unmapped" in the
                                // tracking table.
                                string sourcepath = "unmapped";
                                if (item1.Source.SourceColumnName != null && item1.Source.SourceColumnName.Trim() != "")
                                {
                                    sourcepath = item1.Source.SourceColumnName;
                                }
                                TrackingTable.Rows.Add(new object[] { sourcepath, item1.DestinationPath, Convert.ToString(value) });
                            }
                        }
                        // ExportItem bundles the mapped values, mapping, loaded provider and job
                        // ID for whichever of the three export routes runs below.
                        ExportItem export = new ExportItem();
                        export.DataType = toSave.GetType();
                        export.IntegrationItems = toAdd;
                        export.Mapping = child;
                        export.Provider = child.LoadedProvider;
                        export.SavedScripts = SavedScripts;
                        export.JobID = jobID;
                        if (loggingEnabled.Enabled)
                        {
                            try
                            {
                                _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload() { Name = "Run Action: Save Objects", Values = toAdd });
                            }
                            catch (Exception) { }//swallow in case of logging bug
                        }

                        // True only when link logging is enabled.
                        var valuesLogging = true;
                        valuesLogging = valuesLogging && loggingEnabled.Enabled;

                        //'publish the tracking table
                        try
                        {
                            //post to logging
                            if (valuesLogging == true)
                            {
                                // Labels the logging item with the current time and provider
                                // before the tracking table is published.
                                item.Name = DateTime.Now.ToString("HH:MM:ss fffff") + "  (" + item.Provider + ")";
                                _EventAggregator.GetEvent<SaveValueLogging>().Publish(item);
                            }
                        }
                        catch (Exception) { }

                        // For file providers, handlers of the file-name event may change
                        // ReplacementFileName, which starts as the provider's default file. The
                        // event fires only when an active wizard has a loaded ID above -1;
                        // otherwise the default name stays. Any error here leaves export.FileName
                        // unset.
                        try
                        {
                            //check for file change types
                            if (child.LoadedProvider is IFileImportDataSource)
                            {
                                IFileImportDataSource file = (IFileImportDataSource)child.LoadedProvider;
                                //call the link event for the file name
                                string eventPayloadField = "EXPORT_BATCH_FILE_NAME";
                                Dictionary<string, object> paylaod = new Dictionary<string, object>();
                                paylaod.Add("Object", toSave);
                                paylaod.Add("EventID", "SaveObjectFileNameEvent_20170712_NZ");
                                paylaod.Add("PROFILE_NAME", child.Description);
                                paylaod.Add("BATCH_PROCESS", true);
                                RenameFileName defaultValue = new RenameFileName();
                                defaultValue.ReplacementFileName = file.DefaultFile;
                                defaultValue.StartingFileName = file.DefaultFile;
                                paylaod.Add(eventPayloadField, defaultValue);
                                IIntegrationWizardEngine window = ActiveIntegrationWizard;
                                // Send the payload to the event handlers only if IntegrationWizard key exits
                                if (window != null)
                                {
                                    if (window.LoadedWizardID.HasValue)
                                    {
                                        if (window.LoadedWizardID.Value > -1)
                                        {
                                            window.ProcessEvent("SaveObjectFileNameEvent_20170712_NZ", paylaod);
                                        }
                                    }
                                }
                                // ExportItem switches the provider to this name for the write and
                                // restores the default afterwards.
                                export.FileName = defaultValue.ReplacementFileName;
                            }
                        }
                        catch (Exception) { }

                        // Three routes: batch mappings are written to a job file for
                        // AfterBatchSave; mappings that wait for writeback export on this thread;
                        // the rest are queued for the ExportItems loop.
                        if (child.WriteBackAfterBatch)
                        {
                            //export to a file path
                            //we need to queue for writeback
                            ExportLaterData export1 = new ExportLaterData();
                            // The saved record carries the mapped values and the child mapping ID,
                            // which AfterBatchSave uses to find the mapping and provider again.
                            export1.IntegrationGUID = IntegrationGUID;
                            export1.IntegrationItems = toAdd;
                            export1.JobID = jobID;
                            export1.DataType = toSave.GetType().FullName;
                            if (child.IntegrationParentID.HasValue)
                            {
                                export1.ParentMappingID = child.IntegrationParentID.Value;
                            }
                            if (child.DatabaseID.HasValue)
                            {
                                export1.ChildMappingID = child.DatabaseID.Value;
                            }
                            // Checked only after the record is built; an empty job ID throws to
                            // the caller and nothing is written.
                            if (string.IsNullOrEmpty(jobID))
                            {
                                throw new Exception("Can not export batch information when JOB ID is null");
                            }

                            // batchExportFile picks a name not yet in use, and CreateNew throws
                            // rather than overwrite if one appears in between.
                            string fileName = batchExportFile(jobID);
                            using (FileStream writestream = new FileStream(fileName, FileMode.CreateNew))
                            {
                                BinaryFormatter formatter = new BinaryFormatter();
                                formatter.Serialize(writestream, export1);
                            }
                            //ensure read / write for someone else
                            FileIOSecurity.AdjustReadWriteFile(fileName);
                        }
                        else if (child.WaitForWriteback)
                        {
                            //export now
                            ExportItem(export);
                        }
                        else
                        {
                            // Setting the flag keeps the ExportItems loop running while it waits
                            // for queued work.
                            _ExportContinue = true;
                            _ExportItems.Enqueue(export);
                        }
                    }
                }
            }
        }

        private string formatBatchExportPath(string jobID)
        {
            // The job ID is used directly as the folder name under the batch root, and the folder
            // is created on first use.
            string exportFolder = batchParentFolder + jobID + "\\";
            if (!Directory.Exists(exportFolder))
            {
                Directory.CreateDirectory(exportFolder);
            }
            return exportFolder;
        }

        private string batchExportFile(string jobID)
        {
            string exportFolder = formatBatchExportPath(jobID);
            
            // Names come from the current time, e.g. 142530_12345.fdx; if that exists,
            // 142530_12345_0.fdx is tried, then _1, and so on.
            string rootFile = exportFolder + DateTime.Now.ToString("HHmmss_fffff");
            string exportFile = rootFile + ".fdx";
            int attempt = 0;
            while (File.Exists(exportFile))
            {
                exportFile = rootFile + "_" + attempt.ToString() + ".fdx";
                attempt++;
            }
            return exportFile;
        }

        /// <summary>
        /// Root folder for batch export
        /// </summary>
        private string batchParentFolder
        {
            get
            {
                // Lives under the settings path and is created on every access if missing.
                string ProgramPath = Paths.SettingsPath + "\\BatchExport\\";
                if (!Directory.Exists(ProgramPath))
                {
                    Directory.CreateDirectory(ProgramPath);
                }
                return ProgramPath;
            }
        }

        /// <summary>
        /// Exports item and runs the logic
        /// </summary>
        /// <param name="item"></param>
        private void ExportItem(ExportItem item)
        {
            // Holds the provider's previous default file so it can be put back after the export,
            // even when the export fails.
            string resetFileName = "";
            try
            {
                var message = "Exporting item";
                // The row number appears in the status message only when above zero.
                if (item.RowId > 0)
                {
                    message += ": " + item.RowId;
                }
                BatchStatusUpdateArgs payload = new BatchStatusUpdateArgs() { JobID = item.JobID, Message = message };
                _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Publish(payload);
                
                Log("[Export Object: " + item.DataType.ToString() + " " + item.Mapping.MappingName + "]");
                // The provider is pointed at the chosen file only when a file name was set by
                // SaveObject.
                if (item.Provider is IFileImportDataSource && !string.IsNullOrEmpty(item.FileName))
                {
                    IFileImportDataSource fileItem = (IFileImportDataSource)item.Provider;
                    resetFileName = fileItem.DefaultFile;
                    fileItem.SetFile(item.FileName);
                }
                // SQL mappings turn every value into text (null becomes empty) and fill the
                // parameterized statement.
                if (item.Mapping.DataSourceRelationships.Type == LookupType.RunSqlStatement)
                {
                    Dictionary<string, string> toadd = new Dictionary<string, string>();
                    foreach (KeyValuePair<string, object> valuepair in item.IntegrationItems)
                    {
                        object attemptToConvert = valuepair.Value;
                        if (attemptToConvert == null)
                        {
                            attemptToConvert = string.Empty;
                        }
                        toadd.Add(valuepair.Key, attemptToConvert.ToString());
                    }
                    string sqlStatement = item.Mapping.DataSourceRelationships.ParameterizedStrings.GetString(toadd);
                    item.Provider.RunCommand(sqlStatement);
                }
                else if (item.Mapping.UpdateType == UpdateType.Insert)
                {
                    item.Provider.Insert(item.IntegrationItems);
                }
                else if (item.Mapping.UpdateType == UpdateType.Update)
                {
                    // Update matches existing rows on the mapping's UpdateKeys.
                    item.Provider.Update(item.IntegrationItems, item.Mapping.UpdateKeys);
                }
                else if (item.Mapping.UpdateType == UpdateType.InsertSplit)
                {
                    // if no update keys specified, attempt insert new record
                    if (item.Mapping.UpdateKeys == null || item.Mapping.UpdateKeys.Count < 1)
                    {
                        // With no update keys, InsertSplit acts as a plain insert.
                        item.Provider.Insert(item.IntegrationItems);
                    }
                    // if update key specified and mapped, insert a record for each split key value
                    else if (item.IntegrationItems.ContainsKey(item.Mapping.UpdateKeys[0]))
                    {
                        // get the "original" update key value
                        KeyValuePair<string, object> newKeyValue = item.IntegrationItems.First(k => k.Key == item.Mapping.UpdateKeys[0]);

                        // create a new dictionary for storing values
                        Dictionary<string, object> newIntegrationItems = new Dictionary<string, object>();

                        // copy old values
                        foreach (KeyValuePair<string, object> kvp in item.IntegrationItems)
                        {
                            // Works on a copy so the item's own values stay intact. The first
                            // update key's value is split on InsertSplitValue with empty parts
                            // dropped, and one insert runs per part, e.g. "A;B;;C" split on ";"
                            // gives three inserts with A, B and C. The same dictionary instance is
                            // reused and changed between inserts.
                            newIntegrationItems.Add(kvp.Key, kvp.Value);
                        }

                        // remove the update key from dictionary
                        newIntegrationItems.Remove(item.Mapping.UpdateKeys[0]);

                        // loop through split values
                        foreach (string val in newKeyValue.Value.ToString().Split(new string[] { item.Mapping.InsertSplitValue }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            // remove old key value
                            newIntegrationItems.Remove(newKeyValue.Key);
                            // add new one
                            newIntegrationItems.Add(newKeyValue.Key, val);
                            // perform insert
                            item.Provider.Insert(newIntegrationItems);
                        }
                    }
                    // no values to update, perform insert instead
                    else
                    {
                        // When the first update key has no mapped value, a single plain insert
                        // runs.
                        item.Provider.Insert(item.IntegrationItems);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged only, so neither SaveObject nor the ExportItems loop sees the
                // failure.
                Log("[Export Object (ERROR): " + item.DataType.ToString() + " " + item.Mapping.MappingName + "] " + ex.Message);
            }
            // Sits outside the try so the provider's default file is restored whether or not the
            // export succeeded.
            if (item.Provider is IFileImportDataSource && !string.IsNullOrEmpty(resetFileName))
            {
                IFileImportDataSource fileItem = (IFileImportDataSource)item.Provider;
                fileItem.SetFile(resetFileName);
            }
        }

        /// <summary>
        /// Queued items are still exported; ExportItems stops only once the flag is off and the
        /// queue is empty.
        /// </summary>
        public void DisableExport()
        {
            _ExportContinue = false;
        }

        /// <summary>
        /// Polls every 50 ms while the flag is set or items remain, exporting queued items one at a
        /// time in enqueue order.
        /// </summary>
        private void ExportItems()
        {
            while (!_ExportItems.IsEmpty || _ExportContinue)
            {
                if (_ExportItems.IsEmpty)
                {
                    Thread.Sleep(50);
                }
                else
                {
                    ExportItem item = null;
                    // TryDequeue may fail when the queue empties between the check and the call;
                    // the loop then simply checks again.
                    if (_ExportItems.TryDequeue(out item))
                    {
                        ExportItem(item);
                    }
                }
            }
        }

        #endregion
    }
}
