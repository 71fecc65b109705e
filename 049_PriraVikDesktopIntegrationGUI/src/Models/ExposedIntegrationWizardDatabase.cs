/*
 * Acts as an integration-wizard engine. It turns application notifications from the Prism event
 * aggregator into key/value dictionaries and hands them to ProcessEvent. It also finds starting
 * templates for mappings. The constructor resolves its services from the Unity container, loads
 * the logic, action and event types and the settings, and subscribes its handlers. Last, it starts
 * a dedicated thread that runs ExportItems over the shared _ExportItems queue. The _ExportContinue
 * flag is set before that thread starts and is cleared by the exit handler and the finalizer.
 * Template lookup matches a mapping's type GUID to an integration service item, then to an
 * ITemplateMergeable by UniqueID. The template ID may be overridden by an object's
 * OverwriteTemplateID property.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PriraVik.BusinessObjects.Code;
using PriraVik.BusinessObjects;
using WebServiceSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings;
using IntegrationKeys = PriraVik.Desktop.ImportWizard.GUI.Models.IntegrationKeys;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public partial class ExposedIntegrationWizardDatabase : PriraVik.Client.Infrastructure.Integration.IIntegrationWizardEngine
    {
        /// <summary>
        /// Set in the constructor. Log appends to this file only when _DebugEnabled is true.
        /// </summary>
        private string _logFile;
        /// <summary>
        /// While this is false, Log only records into a LoggingDataSet the caller supplies and
        /// skips the file write.
        /// </summary>
        private bool _DebugEnabled = false;

        //WriteBack ID
        private string _IntegrationWriteBackID = "Link_Export_Process_20160201";
        /// <summary>
        /// GetOverwriteTemplateID reads a property with this name by reflection. An int found there
        /// replaces the mapping's starting template ID.
        /// </summary>
        private const string templateOverwritePropertyName = "OverwriteTemplateID";

        #region Lookup Failure
        /// <summary>
        /// Filled by initKeys from IntegrationKeys.Keys. The list is cleared first, so repeated
        /// calls do not duplicate entries.
        /// </summary>
        private List<string> keys = new List<string>();
        private string _IntegrationLookupFailueID = "IntegrationLookupFailureID_DEF-0123-DFS";
        #endregion

        #region Internal Variables and Static Fields

        private string _forceLookupFromForm = "ThisIsALookupConstantToForceTheLookupUsingAdditionalData";
        private string _BasicSourceName = "SimpleSource";
        private int _BatchDefaultThreadNumber = 1;

        /// <summary>
        /// Services resolved once in the constructor and shared by every handler in this class.
        /// </summary>
        IDispatcher _Dispatcher;

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        IApplicationCommands _Commands;

        /// <summary>
        /// Exposed through the Mappings property, whose setter is private.
        /// </summary>
        List<IntegrationChildMapping> _Mappings = new List<IntegrationChildMapping>();
        IIntegrationMappingProvider _IntegrationMappingProvider;
        List<WizardEvent> _EventData;

        PriraVik.Integration.Business.Integration _Integration;

        WSSettings _webServieSettings;

        /// <summary>
        /// The export thread and the queue and flag it works with. All three are set up in the
        /// constructor before the thread starts.
        /// </summary>
        Thread _ExportThread;
        bool _ExportContinue;
        ConcurrentQueue<ExportItem> _ExportItems;

        /// <summary>
        /// Batch state. CancelBatch changes _BatchCancel and the token only when the cancelled job
        /// ID equals _BatchJobID.
        /// </summary>
        CancellationTokenSource _BatchCancelToken;
        bool _BatchCancel = false;
        int _BatchRowCount = 0;
        int _BatchSucessCount = 0;
        int _BatchFailureCount = 0;
        BlockingCollection<string> _BatchMessage;
        string _BatchJobID;

        /// <summary>
        /// Event identifiers passed as event IDs. They are used as opaque keys and must match the
        /// IDs the configured wizard events expect.
        /// </summary>
        private const string FILE_PROCESSED_EVENT = @"FileProcessedFromLink_20160816_NZ";
        private const string AFTER_BATCH_PROCESS_COMPLETE = "AfterBatchProcessIsComplete_20161024_0715_nz";
        private List<IEvent> _EventTypes;
        private List<IAction> _ActionTypes;
        private List<ILogicItem> _LogicTypes;

        //Event Keys
        private const string BEFORE_OBJECT_PUBLISHED_EVENT_ID = @"BFRE_OBJ_PUB_20160805_NZ";
        private const string AFTER_CREATE_SHIPMENT = "Shipping_AFTER_CREATE_SHIPMENT_20150313";
        private const string AFTER_CREATE_RETURN_SHIPMENT = "Shipping_AFTER_CREATE_RETURN_SHIPMENT_20150313";
        private const string AFTER_CONFIRM_SHIPMENT = "ShippingAFTER_CONFIRM_SHIPMENT_20150313";
        #endregion
        /// <summary>
        /// The order matters. _Commands and the keys are set first, the type lists and settings are
        /// loaded before any handler is subscribed, and the export thread starts last, after its
        /// queue and flag exist. Each Resolve call here must succeed, or construction throws.
        /// </summary>
        public ExposedIntegrationWizardDatabase(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Commands = _Container.Resolve<IApplicationCommands>();
            //Get our logger
            _Logger = logger;

            initKeys();

            //Get our security registry
            _SecurityRegistry = securityRegistry;

            ClearSelected();

            // The queue and the continue flag are created here, ahead of the thread start at the
            // end of the constructor.
            _ExportItems = new ConcurrentQueue<ExportItem>();
            _ExportContinue = true;
            // The file name is concatenated without a separator, so LoggingPath must already end
            // with one.
            _logFile = PriraVik.Client.Infrastructure.Paths.LoggingPath + @"LinkEventLog.log";
            _IntegrationMappingProvider = _Container.Resolve<IIntegrationMappingProvider>();
            _EventData = new List<WizardEvent>();
            // Resolved from the constructor's container parameter, which is the same instance
            // stored in _Container.
            _Dispatcher = container.Resolve<IDispatcher>();
            LoadLogicTypes();
            LoadActionTypes();
            LoadEventTypes();

            LoadWebServicesSettings();

            LoadBatchThreadNumbers();

            // Each subscription uses the Prism defaults: the handler runs on the publishing thread
            // and is held by a weak reference to this instance.
            _EventAggregator.GetEvent<ReloadParentIntegrationEvent>().Subscribe(ReloadParent);
            _EventAggregator.GetEvent<BatchCancel>().Subscribe(CancelBatch);
            _EventAggregator.GetEvent<IntegrationWizardObjectLoadedEvent>().Subscribe(IntegrationLoadComplete);
            _EventAggregator.GetEvent<AuthenticationCompleted>().Subscribe(AuthenticationCompleted);
            _EventAggregator.GetEvent<IntegrationWizardCreateNewSubMappingEvent>().Subscribe(ProcessEventCreation);
            _EventAggregator.GetEvent<ObjectPublishedToScreenCompleted>().Subscribe(ObjectPublishedCompleted);
            _EventAggregator.GetEvent<MessageBoxCloseEvent>().Subscribe(HandleMessageBoxLookupFailedCompleted);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ExitApplicationAbortThreads>().Subscribe(HandleToolboxExitAbortThreads);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ExitApplicationNotification>().Subscribe(HandleToolboxExit);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.AuthenticationCompletedAndDatabasesLoaded>().Subscribe(ToolboxLoadCompleted);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ModuleViewOpenedEvent>().Subscribe(ModuleOpened);

            // A new Thread is a foreground thread by default. It can keep the process alive until
            // the loop it runs stops.
            _ExportThread = new Thread(() => ExportItems());
            _ExportThread.Start();
        }

        /// <summary>
        /// The payload goes under "Object", and a missing module name falls back to "Unknown
        /// Module". Any exception thrown here is caught and discarded, so it never reaches the
        /// publisher.
        /// </summary>
        private void ModuleOpened(PriraVik.Client.Infrastructure.Events.ModuleViewOpenedPayload p)
        {
            try
            {
                Dictionary<string, object> keyvalue = new Dictionary<string, object>();
                keyvalue.Add("Object", p);
                keyvalue.Add("EventID", "TOOLBOX_MODULE_OPENED_20170809_NZ");
                keyvalue.Add("MODULE_NAME", p.ModuleName ?? "Unknown Module");

                // Modules whose name contains "MessageViewModel" raise no event. For example, a
                // name such as "MessageViewModelX" returns here.
                if(p.ModuleName.Contains("MessageViewModel"))
                {
                    return;
                }

                this.ProcessEvent("TOOLBOX_MODULE_OPENED_20170809_NZ", keyvalue);
            }
            catch (Exception ex1)
            {
            }
        }
        /// <summary>
        /// The string argument is ignored. A BackgroundWorker sleeps 2000 ms on a pool thread, then
        /// its completion handler builds the payload. That handler runs on the synchronization
        /// context captured when RunWorkerAsync is called, which is the UI thread if it was started
        /// from there.
        /// </summary>
        private void ToolboxLoadCompleted(string s1)
        {
            #region 
            //Background worker to let the UI settle after authentication before raising the event
            BackgroundWorker w = new BackgroundWorker();
            w.DoWork += (s, args) =>
            {
                //Just wait for the UI to stabilize
                System.Threading.Thread.Sleep(2000);
            };

            w.RunWorkerCompleted += (s, args) =>
            {

                Dictionary<string, object> keyvalue = new Dictionary<string, object>();

                // The current sender and the user are resolved at completion time, not at
                // subscription time, so they reflect the state after authentication.
                var sender = this._Container.Resolve<ICurrentSender>().CurrentSender;
                var user = this._Container.Resolve<IUser>();

                keyvalue.Add("Object", "");
                keyvalue.Add("USER", user);
                keyvalue.Add("SENDER", sender);
                keyvalue.Add("EventID", "TOOLBOX_STARTED_EVENT_20170809_NZ");

                var e = this.ActiveIntegrationWizard;
                // The event goes to the active wizard, not to this instance. It is raised only
                // when a wizard is loaded. For example, a LoadedWizardID of null or -1 skips it,
                // and 0 raises it.
                if (e != null && e.LoadedWizardID.HasValue && e.LoadedWizardID.Value > -1)
                {
                    e.ProcessEvent("TOOLBOX_STARTED_EVENT_20170809_NZ", keyvalue);
                }
            };

            w.RunWorkerAsync();
            #endregion
        }
        /// <summary>
        /// Clears _ExportContinue, the flag set to true just before the export thread starts.
        /// </summary>
        ~ExposedIntegrationWizardDatabase()
        {
            _ExportContinue = false;
        }
        /// <summary>
        /// Responds to the application exit notification by clearing the same flag the finalizer
        /// clears.
        /// </summary>
        private void HandleToolboxExit(string s)
        {
            this._ExportContinue = false;
        }
        private void HandleToolboxExitAbortThreads(string s)
        {
            
        }
        /// <summary>
        /// The message is always added to the supplied LoggingDataSet. The file write happens only
        /// in debug mode. Each call opens the file in append mode, which creates it if missing,
        /// writes one line and closes it. File system errors are ignored.
        /// </summary>
        private void Log(string m, LoggingDataSet log = null)
        {
            if (log != null)
            {
                log.AddLog(m);
            }

            if (_DebugEnabled == false)
                return;

            //Write the message to the log file
            try
            {
                // Appending with true keeps earlier entries. The using block releases the file
                // before the next call.
                using (StreamWriter w = new StreamWriter(_logFile, true))
                {
                    string linemessage = m;
                    w.WriteLine(linemessage);
                }
            }
            catch (Exception e)
            {
                //Ignore file system failures
            }
        }
        /// <summary>
        /// The same identifier string is both the event ID and a key whose value equals itself. The
        /// published object type goes under a second key.
        /// </summary>
        void ObjectPublishedCompleted(ObjectPublishedCompletePayload p)
        {
            Dictionary<string, object> keyvalue = new Dictionary<string, object>();

            keyvalue.Add("6E76CFFB-A6E9-4618-A040-62BE70E285DE", "6E76CFFB-A6E9-4618-A040-62BE70E285DE");
            keyvalue.Add("OBJECT_TYPE-4618-A040-62BE70E285DE", p.ObjectType);

            ProcessEvent("6E76CFFB-A6E9-4618-A040-62BE70E285DE", keyvalue);

            // p.ObjectType.ToString() is called unconditionally, so this line needs a non-null
            // ObjectType.
            Log(@"[Object Published Completed: " + p.ObjectType.ToString() + @"]");
        }
        /// <summary>
        /// Builds the mapping editor for a new sub-mapping and asks the UI to show it through
        /// OpenPopupWindow. The payload's direction is Export unless it is explicitly Import.
        /// </summary>
        private void ProcessEventCreation(IntegrationWizardCreateNewSubMappingPayload p)
        {
            IntegrationImportExportType _export = IntegrationImportExportType.Export;

            if (p.ImportExport == IntegrationImportExportType.Import)
                _export = IntegrationImportExportType.Import;

            string _groupingid = "1827C355-A278-404A-A1EA-FC26898F17AC";
            string _integrationtype = "3407A9CB-01FE-43A6-B2C8-E18AB20EDAF7";

            // A null or whitespace-only ID keeps the built-in default. For example, "  " trims to
            // "" and the default stays.
            if (p.IntegrationGroupingID != null && p.IntegrationGroupingID.Trim() != "")
            {
                _groupingid = p.IntegrationGroupingID;
            }

            if (p.IntegrationTypeGuid != null && p.IntegrationTypeGuid.Trim() != "")
            {
                _integrationtype = p.IntegrationTypeGuid;
            }

            //Pop-up Mapping Edit Window

            var mappingvm = _Container.Resolve<EditMappingPopupViewModel>();

            mappingvm.Batch = false;

            // The new service item is always queued and non-batch, with no providers. The grouping
            // and type come from the defaults or payload values chosen above.
            mappingvm.IntegrationType = new IntegrationServiceItem()
            {
                BatchDisplayBlockingStatus = false,
                BatchDisplayResultMessage = false,
                BatchGroupingID = "",
                BatchProvider = null,
                BatchThreadingAllowed = false,
                IntegrationGroupingID = _groupingid,
                IntegrationGUID = _integrationtype,
                IntegrationMappingType = _export,
                IntegrationProvider = null,
                Description = p.Description,
                ObjectType = p.DataType,
                ProcessType = IntegrationProcessType.Queued
            };

            mappingvm.IntegrationParentID = p.IntegrationID;
            mappingvm.IntegrationUnqiueID = p.UniqueMappingID;
            mappingvm.EventID = p.EventID;
            // With these flags the editor removes the event when the user cancels. DatabaseID is
            // null, so the mapping is not yet tied to a stored record.
            mappingvm.DeleteEventOnCancel = true;
            mappingvm.CancelSaveEvent = true;
            mappingvm.DatabaseID = null;

            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(mappingvm);
        }
        public List<IntegrationChildMapping> Mappings { get { return _Mappings; } private set { _Mappings = value; } }
        /// <summary>
        /// Forwards the loaded integration's GUID and mapped items to the wizard events under fixed
        /// keys, then logs the GUID.
        /// </summary>
        private void IntegrationLoadComplete(IntegrationWizardObjectLoadedEventPayload p)
        {
            Dictionary<string, object> keyvalue = new Dictionary<string, object>();

            keyvalue.Add("EVENT-483F-84FA-17EE74E9CFB5", p.IntegrationGUID);
            keyvalue.Add("OBJECT_PUBLISHED-483F-84FA-17EE74E9CFB5", p.MappedItems);

            ProcessEvent("AFTER_INTEGRATION_LOADED_DATA_20150313", keyvalue);

            Log(@"[Integration Load Completed: " + p.IntegrationGUID + @"]");
        }
        /// <summary>
        /// Exposes the authenticated user to wizard events under a single key.
        /// </summary>
        private void AuthenticationCompleted(User u)
        {
            Dictionary<string, object> keyvalue = new Dictionary<string, object>();

            keyvalue.Add("Authenticated_User_20150421", u);

            ProcessEvent("AFTER_USER_AUTHENTICATION_20150421", keyvalue);
        }
        /// <summary>
        /// A null list is recreated, and an existing one is cleared before the shared keys are
        /// copied in.
        /// </summary>
        private void initKeys()
        {
            if (keys == null)
            {
                keys = new List<string>();
            }
            keys.Clear();
            keys.AddRange(IntegrationKeys.Keys);
        }
        /// <summary>
        /// Only the batch whose ID matches is cancelled. For example, with _BatchJobID "A", the
        /// call CancelBatch("B") does nothing. When both IDs are null, they match and the flag is
        /// set.
        /// </summary>
        private void CancelBatch(string jobID)
        {
            if(_BatchJobID == jobID)
            {
                _BatchCancel = true;
                if (_BatchCancelToken!= null)
                    _BatchCancelToken.Cancel();
            }
        }
        /// <summary>
        /// Works out the settings scope and owner before loading the "Integration" settings
        /// collection. With no context, the scope is Machine with Environment.MachineName.
        /// Otherwise the context's level is used: Machine takes MachineName, User takes UserName,
        /// and any other level leaves the owner as "".
        /// </summary>
        public void LoadBatchThreadNumbers()
        {
            var impl = SettingsImplementationLevel.NotSpecified;
            var users = "";

            var ctxSettings = _Container.Resolve<ISettingsContext>();
            if (ctxSettings == null)
            {
                impl = SettingsImplementationLevel.Machine;
                users = Environment.MachineName;
            }
            else
            {
                impl = ctxSettings.ImplementationLevel;
                if (ctxSettings.ImplementationLevel == SettingsImplementationLevel.Machine)
                    users = ctxSettings.MachineName;
                else if (ctxSettings.ImplementationLevel == SettingsImplementationLevel.User)
                    users = ctxSettings.UserName;
            }

            // This is a named Unity registration, so the name must match the one used when the
            // collection was registered.
            var c = _Container.Resolve<ISettingsCollection>("Integration");

            if (c != null)

            {
                c.Load(impl, users);
                foreach (var item in c.Values)
                {
                }
            }
        }
        /// <summary>
        /// With no container the settings stay unset, and _webServieSettings remains null.
        /// </summary>
        private void LoadWebServicesSettings()
        {
            if (_Container == null)
                return;

            this._webServieSettings = WebServiceSettings.GetSettings(_Container);
        }

        /// <summary>
        /// The Excel branch only logs which reader will be used: OleDB when Excel_Provider_Type is
        /// null, OpenXML otherwise. The provider itself always comes from GenerateBasicProviders
        /// under _BasicSourceName.
        /// </summary>
        public ProviderSource GetBasicProvider(SimpleImportFile file)
        {
            Log(@"[Integration Get Basice Integration Provider]");

            if (file.FileType == ImportFileType.Excel)
            {
                if (GenerateBasicProviders.Excel_Provider_Type == null)
                {
                    Log(@"[OleDB Excel Provider]");
                }
                else
                {
                    Log(@"[OpenXML Excel Provider]");
                }
            }


            return GenerateBasicProviders.GetBasicProvider(file, this._BasicSourceName);
        }

        /// <summary>
        /// Runs the three-argument overload with false and a fresh LoggingDataSet. It then stamps
        /// the set's name and publishes it to the log viewer only when ILinkLoggingEnabled reports
        /// that logging is enabled.
        /// </summary>
        public System.Collections.Generic.List<object> GetObjects(IntegrationWizardImport import)
        {
            var l = new LoggingDataSet();

            List<object> vals = GetObjects(import, false, l);

            // T is not a format specifier, so it is copied literally. A name "Import" becomes
            // something like "Import     T 14:05:09 123456".
            l.Name = l.Name + "     " + System.DateTime.Now.ToString("T HH:mm:ss ffffff");

            //Send te log to the log viewer
            bool enabled = this._Container.Resolve<ILinkLoggingEnabled>().Enabled;

            if (enabled)
            {
                this._EventAggregator.GetEvent<PublishObjectLogging>().Publish(l);
            }

            return vals;
        }
        /// <summary>
        /// True exactly when GetTemplateProvider finds a provider. This inherits its rule that
        /// StartingTemplateDatabaseID must be zero or more.
        /// </summary>
        private bool TemplateProviderSupported(IntegrationChildMapping Mapping)
        {
            if (GetTemplateProvider(Mapping) == null)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns the property value only when it is a boxed Int32. A nullable int holding 5
        /// unboxes to 5, while a long or a string property yields null. Reflection errors also
        /// yield null.
        /// </summary>
        private int? GetOverwriteTemplateID(object o)
        {
            if(o == null)
            {
                return null;
            }

            try
            {
                PropertyInfo p = o.GetType().GetProperty(templateOverwritePropertyName);

                if(p != null )
                {
                    var obj = p.GetValue(o);
                    if(obj != null && obj is Int32)
                    {
                        return (int)obj;
                    }
                }
            }
            catch (Exception e)
            {
            }

            return null;
        }
        /// <summary>
        /// Returns null unless three conditions hold: the mapping has a starting template ID of
        /// zero or more, the integration service has an item with the mapping's type GUID, and that
        /// item's enabled starting-template object matches a registered ITemplateMergeable by
        /// UniqueID. Exceptions are logged as critical with event ID 35 and also give null.
        /// </summary>
        private ITemplateMergeable GetTemplateProvider(IntegrationChildMapping Mapping)
        {
            #region Static Template Start
            if (Mapping != null && Mapping.Mapping != null && Mapping.Mapping.StartingTemplateDatabaseID >= 0)
            {
                try
                {
                    //Resolve our integration service that has the meta data of our integration provider
                    var x = _Container.Resolve<IIntegrationService>();

                    //IF the metadata exists for our provider, then look up its concrete item
                    if (x.IntegrationItems.Count(k => k.IntegrationGUID == Mapping.MappingTypeGUID) > 0)
                    {
                        //The starting template is defined with the concrete item
                        var _Integration = x.IntegrationItems.First(k => k.IntegrationGUID == Mapping.MappingTypeGUID);

                        //We will look up the TemplateMergeable object if the starting template is enabled
                        if (_Integration.TemplateStartingObject != null && _Integration.TemplateStartingObject.Enabled == true)
                        {
                            #region ITemplateMergable
                            //Get all our provider types that support ITemplateMergable
                            var _Integration2 = _Container.ResolveAll<ITemplateMergeable>().ToList();

                            //There will be at most 1, but if there isn't, then nothing will be returned
                            if (_Integration2.Count(k => k.UniqueID == _Integration.TemplateStartingObject.UniqueID) > 0)
                            {
                                return _Integration2.First(k => k.UniqueID == _Integration.TemplateStartingObject.UniqueID);
                            }
                            #endregion
                        }
                    }
                }
                catch (Exception ex0)
                {
                    //Single entry, no need to display to the user
                    this.Log(ex0.Message);
                    LogException(ex0.Message, Priority.High, TraceEventType.Critical, 35);
                }
            }
            #endregion

            return null;
        }
        /// <summary>
        /// Unlike GetTemplateProvider, this accepts a negative StartingTemplateDatabaseID when
        /// overwriteID is zero or more. The lifted comparison is false for a null overwriteID.
        /// Every failure ends in the catch block, so callers get null rather than an exception.
        /// </summary>
        private object GetTemplateMapping(IntegrationChildMapping Mapping, int? overwriteID = null)
        {
            #region Static Template Start
            if (Mapping != null && Mapping.Mapping != null && (Mapping.Mapping.StartingTemplateDatabaseID >= 0 || overwriteID >= 0))
            {
                try
                {
                    //Resolve our integration service that has the meta data of our integration provider
                    var x = _Container.Resolve<IIntegrationService>();

                    //IF the metadata exists for our provider, then look up its concrete item
                    if (x.IntegrationItems.Count(k => k.IntegrationGUID == Mapping.MappingTypeGUID) > 0)
                    {
                        //The starting template is defined with the concrete item
                        var _Integration = x.IntegrationItems.First(k => k.IntegrationGUID == Mapping.MappingTypeGUID);

                        //We will look up the TemplateMergeable object if the starting template is enabled
                        if (_Integration.TemplateStartingObject != null && _Integration.TemplateStartingObject.Enabled == true)
                        {
                            #region ITemplateMergable
                            //Get all our provider types that support ITemplateMergable
                            var _Integration2 = _Container.ResolveAll<ITemplateMergeable>().ToList();

                            //There will be at most 1, but if there isn't, then nothing will be returned
                            if (_Integration2.Count(k => k.UniqueID == _Integration.TemplateStartingObject.UniqueID) > 0)
                            {
                                //Get the data template
                                var  _ITemplate = _Integration2.First(k => k.UniqueID == _Integration.TemplateStartingObject.UniqueID);

                                //Always default to Starting Template.  This is where the overwrite id msut be set. 
                                int temp = Mapping.Mapping.StartingTemplateDatabaseID;

                                //If we have an override ID, use that instead of the default
                                if (overwriteID.HasValue == true && overwriteID.Value > -1)
                                {
                                    // The override wins whenever it is above -1. For example, a
                                    // starting ID of 3 with overwriteID 0 fetches template 0,
                                    // while overwriteID -1 or null fetches 3.
                                    temp = overwriteID.Value;
                                }

                                //Return the populated template (populated with the ID of the starting template OR an overwrite)
                                var _populatedtemplate = _ITemplate.GetObject(temp);
                                if (_populatedtemplate == null)
                                {
                                    // The user sees this message in the notification area before
                                    // the throw. The throw is then caught below and turned into a
                                    // logged null return.
                                    var msg = "Starting Template ID=" + temp + " was not returned from the database";
                                    _Commands.NotificationAreaMessage(msg);
                                    throw new Exception(msg);
                                }

                                return _populatedtemplate;
                            }
                            #endregion

                            // Reached when the starting-template object is enabled but no
                            // registered ITemplateMergeable has its UniqueID.
                            throw new Exception("Unable to find the starting template provider.");
                        }
                    }
                }
                catch (Exception ex0)
                {
                    //Single entry, no need to display to the user
                    this.Log(ex0.Message);
                    LogException(ex0.Message, Priority.High, TraceEventType.Critical, 35);
                }
            }
            #endregion

            return null;
        }

        /// <summary>
        /// Does nothing when no logger exists or logging is disabled. Entries carry a fixed source
        /// name, and the callers above pass event ID 35 instead of the default -42.
        /// </summary>
        void LogException(string msg, Priority priority = Priority.High, TraceEventType eventType = TraceEventType.Error, int eventId = -42)
        {
            if (_Logger == null || !_Logger.LoggingEnabled())
                return;

            _Logger.Log(msg, "Link User Interface", priority, eventId, eventType);
        }
    }
}
#pragma warning restore 1591
