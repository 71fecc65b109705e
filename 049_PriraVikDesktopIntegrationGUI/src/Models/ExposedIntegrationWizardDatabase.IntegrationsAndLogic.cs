/*
 * Loads saved integrations and their mappings and wizard events for the GUI, lists the
 * integrations a user can run, and evaluates logic settings and applies action settings against a
 * shared dictionary of values. Services are resolved from the Unity container on each call, and UI
 * notifications go through the Prism event aggregator. SetIntegration fills the shared
 * _Integration, _Mappings and _EventData on a background worker while a status dialog is open.
 * ProcessLogic and ApplyAction match each setting to a handler by the setting's exact runtime
 * type. They rely on _LogicTypes and _ActionTypes, which the Load*Types methods fill from every
 * registered implementation, with a single default as fallback.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Payload;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Settings.Batch;
using PriraVik.Client.Infrastructure.Settings.Email;
using PriraVik.Client.Infrastructure.Settings.General;
using PriraVik.Client.Infrastructure.Settings.Security;
using PriraVik.Client.Infrastructure.Settings.Shipping;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.BusinessObjects;
using ImportExport = PriraVik.Integration.Business.ImportExport;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    /// <summary>
    /// This class is for handling the integration
    /// within the GUI. 
    /// </summary>
    public partial class ExposedIntegrationWizardDatabase : IIntegrationWizardEngine
    {
        #region Reflection Methods
        /// <summary>
        /// Reads a public instance property by name through reflection. If no such property exists,
        /// GetProperty returns null and the call throws NullReferenceException rather than
        /// returning a value.
        /// </summary>
        public static object GetPropValue(object src, string propName)
        {
            return src.GetType().GetProperty(propName).GetValue(src, null);
        }

        /// <summary>
        /// Writes a public property by name through reflection; a missing property throws
        /// NullReferenceException, and a value of the wrong type makes SetValue throw
        /// ArgumentException.
        /// </summary>
        public static void SetPropValue(object src, string propName, object value)
        {
            src.GetType().GetProperty(propName).SetValue(src, value);
        }
        #endregion

        #region public methods
        //this method is to fire the batch reply event
        //on the UI thread from this background worker

        private void fireBatchReplyEvent(BatchReply batchReply)
        {
            // BeginInvoke only queues the publish on the dispatcher thread, so the catch covers
            // scheduling alone; an exception thrown later by a BatchItemProcessed subscriber
            // surfaces on the UI thread, not here.
            try
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<BatchItemProcessed>().Publish(batchReply);
                }));
            }
            catch (Exception)
            {
            }
        }

        //firing the status update event
        private void fireBatchUpdateStatus(BatchStatusUpdateArgs updateStatus)
        {
            // Same queuing as fireBatchReplyEvent, so subscribers of BatchStatusUpdateEvent run on
            // the dispatcher thread even when this is called from a worker.
            try
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Publish(updateStatus);
                }));
            }
            catch (Exception)
            {
            }
        }

        //get the rate count for the batch process
        private Int32 rateCount()
        {
            //need to create the service
            ITransactionStore wizardManager = _Container.Resolve<ITransactionStore>();
            // Resolves the type registered for this name and asks the transaction store which
            // provider serves it; only the provider's concrete type name is inspected.
            Type RateTransaction = GetTypes.ReturnType(" PriraVik.BusinessObjects.Shipping.IRate");
            var theRateType = wizardManager.ResolveTransacationProvider(RateTransaction).GetType();
            // Case-insensitive check: the name is upper-cased before Contains, so any casing of
            // the marker matches. A matching provider gives 40, any other gives -1.
            if (theRateType.FullName.ToUpper().Contains("LORMEVIK"))
            {
                return 40;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the engine registered in the container only when the selected integration is a
        /// wizard and that engine has a loaded wizard ID of zero or more; every other case,
        /// including any resolution error, yields null.
        /// </summary>
        private IIntegrationWizardEngine ActiveIntegrationWizard
        {
            get
            {
                try
                {
                    ISelectedIntegration selectedIntegration = _Container.Resolve<ISelectedIntegration>();
                    if (selectedIntegration.IsWizard)
                    {
                        IIntegrationWizardEngine IntegrationWizard = _Container.Resolve<IIntegrationWizardEngine>();
                        // A null ID and a negative ID are both treated as "no wizard loaded".
                        if (IntegrationWizard.LoadedWizardID.HasValue && IntegrationWizard.LoadedWizardID.Value >= 0)
                        {
                            return IntegrationWizard;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    return null;
                }
                catch (Exception)
                {
                    // Any failure while resolving ISelectedIntegration or the engine is reported
                    // to callers as "no active wizard" instead of being raised.
                    return null;
                }
            }
        }

        private void ExampleReflection()
        {
        }

        /// <summary>
        /// Sets the integration.
        /// </summary>
        /// <param name="ID">The ID (0 - invalid new Integration)</param>
        public void SetIntegration(Int32 ID)
        {
            Log("[Integration Set Integration]");
            // Job GUID that ties the open, update and cancel status-dialog messages of this load
            // together, so the dialog can close the matching job.
            string processID = Guid.NewGuid().ToString();
            // Reselecting the integration already loaded returns at once, leaving the mappings and
            // events in memory untouched and opening no dialog.
            try
            {
                //if we are pointing to the same integration in the db
                //we have nothing to do here
                if (_Integration != null && _Integration.DatabaseID.HasValue && _Integration.DatabaseID.Value == ID)
                {
                    return;
                }

                //reset the event data
                if (_EventData == null) _EventData = new List<WizardEvent>();
                // Event and mapping lists are emptied on the calling thread before the worker
                // starts, so until the worker finishes the old integration's data is gone and the
                // new data is only partly present.
                _EventData.Clear();
                //reset the mapping
                if (_Mappings == null) _Mappings = new List<IntegrationChildMapping>();
                _Mappings.Clear();

                // Providers are resolved here, on the calling thread, and captured by the worker
                // delegate below.
                IIntegrationProvider database = _Container.Resolve<IIntegrationProvider>();
                IIntegrationWizardEventProvider dbEvents = _Container.Resolve<IIntegrationWizardEventProvider>();
                IIntegrationMappingProvider mappingDatabase = _Container.Resolve<IIntegrationMappingProvider>();

                //create the BackgroundWorker
                BackgroundWorker bgwLoadProfile = new BackgroundWorker();
                // Progress reporting and cancellation are switched on, but the dialog is opened
                // with AllowCancel false and the worker neither reports progress nor checks
                // CancellationPending.
                bgwLoadProfile.WorkerReportsProgress = true;
                bgwLoadProfile.WorkerSupportsCancellation = true;

                //now show the busy screen
                //message for the busy screen
                OpenStatusEvent o1 = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Integration",
                    Title = "Loading Integration"
                };
                //the status update for the backgroud worker
                StatusUpdateMessage msg = new StatusUpdateMessage();
                msg.JobGUID = processID;
                msg.Message = "Loading Integration";

                //Display the status dialog
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(o1);

                // Runs on a thread-pool thread: it replaces _Integration, then fills _Mappings and
                // _EventData, publishing a StatusDialogUpdate before each step. An exception
                // thrown here is not seen by the catch below; BackgroundWorker passes it to
                // RunWorkerCompleted.
                bgwLoadProfile.DoWork += new DoWorkEventHandler(
                    //this is the work of the background worker
                    delegate (object s, DoWorkEventArgs args)
                    {
                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);
                        // If the provider returns null, the next line throws inside the worker and
                        // loading stops; the completion handler still closes the dialog.
                        _Integration = database.Get(ID);
                        if (_Integration.DatabaseID.HasValue)
                        {
                            //get the mapping list 
                            msg.Message = "Loading integration mapping list";
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);
                            // The mapping list only supplies IDs and descriptions; each mapping
                            // with an ID is loaded again in full by ID, and entries without an ID
                            // are skipped.
                            foreach (IntegrationChildMapping mapping in mappingDatabase.GetMappings(_Integration.DatabaseID.Value))
                            {
                                if (mapping.DatabaseID.HasValue)
                                {
                                    msg.Message = "Loading mapping: " + mapping.Description;
                                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);
                                    _Mappings.Add(mappingDatabase.Get(mapping.DatabaseID.Value));
                                }
                            }

                            //load all the wizard events
                            if (_Integration != null)
                            {
                                if (_Integration.DatabaseID.HasValue)
                                {
                                    // Only events that already have a database ID are kept; events
                                    // returned without one are dropped.
                                    List<WizardEvent> eventData = dbEvents.LoadIntegrationEvents(_Integration.DatabaseID.Value);
                                    if (_EventData == null) _EventData = new List<WizardEvent>();
                                    foreach (WizardEvent e in eventData)
                                    {
                                        if (e.DatabaseID.HasValue)
                                        {
                                            _EventData.Add(e);
                                        }
                                    }
                                }
                            }
                        }
                    });


                //when the BackgroundWorker finishes
                bgwLoadProfile.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                    delegate (object s, RunWorkerCompletedEventArgs args)
                    {
                        // Runs for success and failure alike and only closes the status dialog for
                        // this job; args.Error is not read, so a failed load leaves no log entry.
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    });

                //run the background worker
                bgwLoadProfile.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Reached only for failures while setting up the worker, such as a container
                // resolution error. The dialog is closed with the same job GUID so it does not
                // stay open.
                LogItem("Error loading integration:" + ex.Message.ToString(),
                    Priority.High, TraceEventType.Error, 781);

                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

            }
        }


        /// <summary>
        /// Builds the batch integrations visible to the current user, or to no user when IUser
        /// resolves to null, restricted to those with at least one child mapping matching the given
        /// grouping IDs. On any exception the items collected so far are returned.
        /// </summary>
        public List<IntegrationWizardItem> GetWizardBatches(List<string> groupingIDs)
        {
            Log("[Integration Get Wizard Batches]");

            List<IntegrationWizardItem> items = new List<IntegrationWizardItem>();
            List<Int32> groups = new List<Int32>();
            Int32? userID = null;
            try
            {
                // The user's ID and every group ID that has a value become the visibility filter
                // passed to the provider; a group without an ID is ignored.
                IUser user = _Container.Resolve<IUser>();
                if (user != null)
                {

                    userID = user.UserId;
                    foreach (Group grp in user.Groups)
                    {
                        if (grp.GroupId.HasValue)
                        {
                            groups.Add(grp.GroupId.Value);
                        }
                    }
                }

                IIntegrationProvider database = _Container.Resolve<IIntegrationProvider>();
                IIntegrationMappingProvider mappingDatabase = _Container.Resolve<IIntegrationMappingProvider>();


                // Only integrations of type Batch are requested here, unlike
                // GetWizardIntegrations.
                List<PriraVik.Integration.Business.Integration> integrations = database.Get(userID, groups, true, PriraVik.Integration.Business.IntegrationTypes.Batch);
                if (integrations != null)
                {
                    foreach (PriraVik.Integration.Business.Integration integration in integrations)
                    {
                        // Needs integration.DatabaseID to have a value, otherwise .Value throws
                        // and the outer catch ends the whole scan.
                        List<PriraVik.Integration.Business.IntegrationChildMapping> childMappings = mappingDatabase.ContainsProfile(integration.DatabaseID.Value,
                            groupingIDs);

                        Dictionary<Int32, string> existingTypes = new Dictionary<int, string>();
                        foreach (PriraVik.Integration.Business.IntegrationChildMapping cM in childMappings)
                        {
                            // Keyed by mapping database ID; two child mappings with the same ID
                            // would make Add throw and end the scan through the outer catch.
                            existingTypes.Add(cM.DatabaseID.Value, cM.MappingTypeGUID);
                        }
                        // An integration with no matching child mapping is left out. For example,
                        // with mappings {5: A, 9: B} matched, the item is added with BatchMappings
                        // holding both entries; with none matched, nothing is added.
                        if (existingTypes.Count > 0)
                        {
                            IntegrationWizardItem newItem = new IntegrationWizardItem();
                            newItem.DatabaseID = integration.DatabaseID;
                            newItem.GroupID = integration.GroupID;
                            newItem.ModifyDate = integration.ModifyDate;
                            newItem.Name = integration.Name.Trim();
                            newItem.Owner = integration.Owner;
                            newItem.UserID = integration.UserID;
                            newItem.BatchMappings = existingTypes;
                            items.Add(newItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogItem("Error loading batch wizard items: " + ex.Message.ToString(),
                    Priority.High, TraceEventType.Error, 678);
            }
            // Returns an empty list rather than null when nothing matched or loading failed.
            return items;
        }


        /// <summary>
        /// Sets the integration filename.
        /// </summary>
        public void SetIntegrationFileName()
        {
            // Acts only when the loaded integration has a mapping of type IMPORT_FROM_WIZARD; the
            // first such mapping is used and any others are ignored.
            Log("[Integration Set File Name]");
            if (_Mappings == null || _Mappings.Count < 1 ||
                _Mappings.Where(k => k.MappingType == ImportExport.IMPORT_FROM_WIZARD).Count() < 1)
            {
                return;
            }
            IntegrationChildMapping mapping = _Mappings.Where(k => k.MappingType == ImportExport.IMPORT_FROM_WIZARD).First();
            IDataSourceProviderService dataSourceProviders = _Container.Resolve<IDataSourceProviderService>();
            DataSource dataSourceToCheck = null;
            // Finds the registered data source whose provider type full name equals the mapping's
            // stored provider type. If several match, the last one wins because the loop does not
            // break.
            foreach (DataSource dataSource in dataSourceProviders.DataSourceProviders)
            {
                if (dataSource.ProviderType.FullName == mapping.DataSourceRelationships.Provider.ProviderType)
                {
                    dataSourceToCheck = dataSource;
                }
            }
            // No matching registered data source means the file prompt is skipped silently.
            if (dataSourceToCheck == null) return;

            // A fresh data source instance is resolved by its concrete type with the default
            // (null) registration name and given the mapping's provider settings before
            // DefaultFile and FileFilter are read.
            IDataSource DataSourceObjectToCheck = (IDataSource)_Container.Resolve(dataSourceToCheck.ProviderType,
                (string)null);
            DataSourceObjectToCheck.Provider = mapping.DataSourceRelationships.Provider;
            // Only file-based data sources prompt for a file; any other data source is configured
            // and then left unused.
            if (DataSourceObjectToCheck is IFileImportDataSource)
            {
                IFileImportDataSource fileImportDataSource = (IFileImportDataSource)DataSourceObjectToCheck;
                string initialFile = fileImportDataSource.DefaultFile;
                string filter = fileImportDataSource.FileFilter;
                Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                fileDialog.FileName = initialFile;
                fileDialog.Multiselect = false;
                // A filter made only of whitespace is replaced with the all-files filter. A null
                // filter takes the else branch and is assigned as null.
                if (filter != null && filter.Trim() == "")
                {
                    fileDialog.Filter = "All files (*.*)|*.*";
                }
                else {
                    fileDialog.Filter = filter;
                }
                var result = fileDialog.ShowDialog();
                // ShowDialog returns a nullable bool; the chosen file is applied only when the
                // user confirmed, so cancelling keeps the data source's current file.
                if (result.HasValue && result.Value)
                {
                    fileImportDataSource.SetFile(fileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Gets the wizard integrations.
        /// </summary>
        /// <returns>List&lt;IntegrationWizardItem&gt;.</returns>
        public List<IntegrationWizardItem> GetWizardIntegrations()
        {
            // Lists integrations of type Integration visible to the current user and their groups.
            // On any exception the items collected so far are returned.
            Log("[Integration Get Wizard Integrations]");

            List<IntegrationWizardItem> items = new List<IntegrationWizardItem>();
            List<Int32> groups = new List<Int32>();
            Int32? userID = null;
            try
            {
                IUser user = _Container.Resolve<IUser>();
                if (user != null)
                {
                    userID = user.UserId;
                    foreach (Group grp in user.Groups)
                    {
                        if (grp.GroupId.HasValue)
                        {
                            groups.Add(grp.GroupId.Value);
                        }
                    }
                }

                IIntegrationProvider database = _Container.Resolve<IIntegrationProvider>();
                List<PriraVik.Integration.Business.Integration> integrations = database.Get(userID, groups, true, 
                    PriraVik.Integration.Business.IntegrationTypes.Integration);
                if (integrations != null)
                {
                    foreach (PriraVik.Integration.Business.Integration integration in integrations)
                    {
                        IntegrationWizardItem newItem = new IntegrationWizardItem();
                        newItem.DatabaseID = integration.DatabaseID;
                        newItem.GroupID = integration.GroupID;
                        newItem.ModifyDate = integration.ModifyDate;
                        // The display name is the trimmed integration name with " Integration
                        // Wizard" appended, e.g. "Orders " becomes "Orders Integration Wizard".
                        newItem.Name = integration.Name.Trim() + " Integration Wizard";
                        newItem.Owner = integration.Owner;
                        newItem.UserID = integration.UserID;
                        items.Add(newItem);
                    }
                }
            }
            catch (Exception ex)
            {
                LogItem("Error loading integration wizard items: " + ex.Message.ToString(),
                    Priority.High, TraceEventType.Error, 678);
            }
            return items;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Fills _LogicTypes, which ProcessLogic searches by SettingType. The list is recreated on
        /// each call, so earlier handlers are discarded.
        /// </summary>
        private void LoadLogicTypes()
        {
            Log("[Integration Load Logic Types]");

            //This must be done when the integration is set
            //load all the logic types as well
            _LogicTypes = new List<ILogicItem>();
            try
            {
                // Unity's ResolveAll returns named registrations only, which is why the unnamed
                // default is resolved separately when none are found.
                foreach (ILogicItem logicType in _Container.ResolveAll<ILogicItem>())
                {
                    _LogicTypes.Add(logicType);
                }
                // If neither step resolves anything, the exception is swallowed and the list stays
                // empty, so ProcessLogic then matches no setting.
                if (_LogicTypes.Count < 1)
                {
                    ILogicItem defaultEvent = _Container.Resolve<ILogicItem>();
                    _LogicTypes.Add(defaultEvent);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills _EventTypes the same way as LoadLogicTypes: every named IEvent registration, or
        /// the default registration when there are none. Any resolution error leaves the list empty
        /// or partly filled.
        /// </summary>
        private void LoadEventTypes()
        {
            Log("[Integration Load Event Types]");

            //this must be done when the integration wizard is set
            //load all the possible event types
            _EventTypes = new List<IEvent>();
            try
            {
                foreach (IEvent eventType in _Container.ResolveAll<IEvent>())
                {
                    _EventTypes.Add(eventType);
                }
                if (_EventTypes.Count < 1)
                {
                    IEvent defaultEvent = _Container.Resolve<IEvent>();
                    _EventTypes.Add(defaultEvent);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the action types.
        /// </summary>
        private void LoadActionTypes()
        {
            // Fills _ActionTypes, which ApplyAction searches by SettingType; the same
            // named-then-default resolution and silent failure rules apply as for logic types.
            Log("[Integration Load Action Types]");

            //load all the action types as well
            _ActionTypes = new List<IAction>();
            try
            {
                foreach (IAction actionType in _Container.ResolveAll<IAction>())
                {
                    _ActionTypes.Add(actionType);
                }
                if (_ActionTypes.Count < 1)
                {
                    IAction defaultAction = _Container.Resolve<IAction>();
                    _ActionTypes.Add(defaultAction);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Processes the logic.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="values">The values.</param>
        /// <returns>true - valid; false - not valid.</returns>
        private bool ProcessLogic(List<PriraVik.Integration.Business.DataProviders.LogicItem> items, ref Dictionary<string, dynamic> Values, List<string> actions)
        {
            // Combines the results of the logic settings from left to right into one pass/fail
            // answer. An empty or null list passes, and settings with no registered handler are
            // skipped without affecting the result.
            if (actions != null)
            {
                try
                {
                    //if we are in a scenario where we add commodities and cannot process normally because the shipment
                    //doesn't have any commodities, then we will force it to process anyway
                    string EventID = "";
                    if (Values.ContainsKey("EventID"))
                    {
                        EventID = Values["EventID"].ToString();
                    }

                    // Settings that add commodities or packages force a pass for the five listed
                    // event IDs, so shipments without commodities are still processed; the logic
                    // items are not evaluated at all in that case.
                    if (actions.Contains("AddCommoditiesToBatchSettings") || actions.Contains("AddPackageToBatchSettings"))
                    {
                        switch(EventID)
                        { 
                            case FILE_PROCESSED_EVENT:
                                return true;
                            case AFTER_BATCH_PROCESS_COMPLETE:
                                return true;
                            case AFTER_CREATE_SHIPMENT:
                                return true;
                            case AFTER_CREATE_RETURN_SHIPMENT:
                                return true;
                            case AFTER_CONFIRM_SHIPMENT:
                                return true;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // Nothing to evaluate counts as valid.
            if (items == null || items.Count == 0) return true;
            bool returnValue = true;
            bool firstOne = true;

            try
            {
                // Each item's JoinType sets how the next item's result is combined. For example,
                // items A=true (join OR), B=false (join AND), C=true give true || false = true,
                // then true && true = true.
                SubItemJoinType currentJoinType = SubItemJoinType.AND;
                foreach (PriraVik.Integration.Business.DataProviders.LogicItem logicSetting in items)
                {
                
                    // A handler matches only when its SettingType equals the exact runtime type of
                    // the setting; a subclass of the expected type does not match.
                    if (_LogicTypes.Where(k => k.SettingType == logicSetting.Setting.
                        GetType()).Count() > 0)
                    {
                        bool joinResult = _LogicTypes.Where(k => k.SettingType == logicSetting.Setting.
                         GetType()).First().ProcessLogicEvent(ref Values, logicSetting.Setting);

                        // The first evaluated result seeds the running value instead of being
                        // combined with the initial true.
                        if (firstOne)
                        {
                            returnValue = joinResult;
                            firstOne = false;
                        }
                        else
                        {
                            if (currentJoinType == SubItemJoinType.OR)
                            {
                                returnValue = returnValue || joinResult;
                            }
                            else
                            {
                                returnValue = returnValue && joinResult;
                            }
                        }
                        // The join type is only advanced for settings that had a handler, so an
                        // unmatched setting leaves the previous join in effect.
                        currentJoinType = logicSetting.JoinType;

                    }
                    // This runs for unmatched settings too. If the first setting has no handler,
                    // the running value stays true and the next matched result is combined with it
                    // under the current join, AND by default.
                    firstOne = false;
                    Log("[Integration Process Logic]");

                }
            }
            catch (Exception)
            {
            }
            // An exception from a handler ends evaluation, and the value combined up to that point
            // is returned.
            return returnValue;
        }
        /// <summary>
        /// Builds a text dump of a values dictionary: for each entry, the key and runtime type,
        /// then the value itself. Strings, booleans, doubles and Int32 values are shown with
        /// ToString; any other value is shown as XML.
        /// </summary>
        private string formatActionValues(Dictionary<string, object> Values)
        {
            string returnValue = "";

            if (Values == null)
            {
                // A null dictionary yields a fixed message instead of throwing.
                return "NULL action values.  There is trouble in programming land.";
            }

                foreach (KeyValuePair<string, object> itm in Values)
                {
                    returnValue += "KEY==" + itm.Key + "  (type=";
                    if (itm.Value == null)
                    {
                        returnValue += "NULL";
                    }
                    else
                    {

                        // For a null value only "NULL" is appended, without the closing
                        // parenthesis or newline that typed entries get.
                        Type theType = itm.Value.GetType();
                        returnValue += itm.Value.GetType().FullName.ToString() + ")" + Environment.NewLine;
                    // Only these four exact types count as plain text; other numeric types such as
                    // Int64 or Decimal go through XML serialization.
                    if (theType == typeof(System.String) || theType == typeof(System.Boolean) || theType == 
                        typeof(System.Double) || theType == typeof(System.Int32))
                    {
                        returnValue = returnValue + itm.Value.ToString();
                    }
                    else
                    {
                        // XmlSerializer needs a public type with a parameterless constructor,
                        // among other rules; values it cannot handle fall back to the placeholder
                        // text instead of ending the dump.
                        try
                        {
                            var sb = new System.Text.StringBuilder();
                            using (var writer = new System.IO.StringWriter(sb))
                            {
                                XmlSerializer serializer = new XmlSerializer(itm.Value.GetType());
                                serializer.Serialize(writer, itm.Value);
                            }
                            returnValue = returnValue + sb;
                        }
                        catch (Exception)
                        {
                            returnValue = returnValue + " ** Object can not be serialized for viewing. **";
                        }

                    }
                    }
                }
            
            // An empty dictionary returns just a newline.
            return returnValue + Environment.NewLine;
        }
        /// <summary>
        /// Applies the action.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="values">The values.</param>
        private void ApplyAction(List<object> items, ref Dictionary<string, dynamic> Values)
        {
            // Applies each action setting in order to the shared values by reference, so later
            // actions see changes made by earlier ones. Settings with no matching action type are
            // skipped without logging.
            ILinkLoggingEnabled _ILinkLoggingEnabled = _Container.Resolve<ILinkLoggingEnabled>();
            if (items == null || items.Count == 0) return;
            foreach (object actionSetting in items)
            {
                try
                {
                    // Matching uses the exact runtime type of the setting, and when several action
                    // types share a SettingType only the first registered one is used.
                    if (_ActionTypes.Where(k => k.SettingType == actionSetting.
                    GetType()).Count() > 0)
                    {
                        var action = _ActionTypes.Where(k => k.SettingType == actionSetting.GetType()).First();

                        Log("[Integration Apply Action: " + action.Description + "]");
                        // When link logging is on, the values are published before and after the
                        // action so a subscriber can compare them; both payloads carry the same
                        // Values reference.
                        if (_ILinkLoggingEnabled.Enabled)
                        {
                            string before = "[Integration Apply Action: " + action.Description + "]" + Environment.NewLine;
                            _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload() { Name = before,Values = Values});
                        }
                        // Values is passed by ref, so the action can change entries or even
                        // replace the dictionary that the following actions receive.
                        action.ApplyAction(ref Values, actionSetting);
                        if (_ILinkLoggingEnabled.Enabled)
                        {
                            string after = "[Integration Apply Action: " + action.Description + " After Event]" + Environment.NewLine;
                            _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload() 
                            { Name = after, Values = Values});
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failing action is logged and reported, then the loop goes on with the next
                    // setting; changes it made to Values before throwing are kept.
                    LogItem("Error applying action: " + ex.Message,
                          Priority.High, TraceEventType.Error, 567);
                    if (_ILinkLoggingEnabled.Enabled)
                    {
                        _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload()
                        { Name = "Error applying action: " + ex.Message, Values = Values });
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the event.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>bool true - cancel the event; false - don't cancel the event</returns>
        private bool CancelEvent(Dictionary<string, object> Values)
        {
            // Returns true only when SecondaryID, FieldId and FieldName are all present and both
            // FieldId and FieldName are null or the empty string literal. For example,
            // {SecondaryID: 3, FieldId: null, FieldName: ""} cancels, while a FieldId of 7 does
            // not.
            if (Values == null || Values.Count == 0) return false;
            // Without all three keys the event is never cancelled, whatever the other entries
            // hold.
            if (Values.ContainsKey("SecondaryID") && Values.ContainsKey("FieldId") && Values.ContainsKey("FieldName"))
            {
                //Get our essential values
                object fieldValue = Values["FieldId"];
                object fieldName = Values["FieldName"];
                object secondaryID = Values["SecondaryID"];

                //check if the field is being reset
                if (fieldValue == null || fieldValue == "")
                {
                    if (fieldName == null || fieldName == "")
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Returns a readable form of one entry: the value's ToString when present, "NULL value"
        /// for a null value, and "Key Not Found" when the key is absent.
        /// </summary>
        private string GetField(string id, Dictionary<string, object> q)
        {
            string returnValue = "";
            try
            {
                if (q.ContainsKey(id))
                {
                    var whatTheRFieldTypeIs = q[id];
                    if (whatTheRFieldTypeIs == null)
                    {
                        return "NULL value";
                    }
                    else
                    {
                        return whatTheRFieldTypeIs.ToString();
                    }
                }
                else return "Key Not Found";
            }
            catch (Exception)
            {
            }

            // Reached only when an exception was swallowed, such as a null dictionary, in which
            // case the empty string is returned.
            return returnValue;
        }
        #endregion
    }
}
