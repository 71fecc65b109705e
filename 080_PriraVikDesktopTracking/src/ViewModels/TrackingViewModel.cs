using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using PriraVik.Client.Infrastructure;
using System.Windows.Input;
using System.Threading;
using System.Reflection;
using System.ComponentModel;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.CustomFolders;
using PriraVik.Client.Infrastructure.Customers;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Desktop.Tracking.Models;
using PriraVik.Desktop.Tracking.Views;
using PriraVik.BusinessObjects.Tracking.PELVAVIO;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Data;
using System.Runtime.InteropServices;
using PriraVik.Desktop.Tracking.Events;
using PriraVik.BusinessObjects.UserProfile;
using System.Windows.Controls;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using PriraVik.Client.Infrastructure.Settings;
using WebServiceSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings;

namespace PriraVik.Desktop.Tracking.ViewModels
{

    /// <summary>
    /// View model for the tracking screen. It drives direct searches, batch runs, SPOD and PELVAVIO POD
    /// downloads, ship-alert requests, and export and print of the result grid. Long-running work
    /// starts on background workers or threads, and every change to bound collections goes through
    /// the UI thread.
    /// </summary>
    public class TrackingViewModel : ViewModelBase, ITrackingViewModel, IDisposable
    {
        /// <summary>
        /// Folder that SPOD and PELVAVIO POD files are written into. File names are appended
        /// straight onto it, for example folder plus tracking number plus ".pdf", so it must end in
        /// a backslash. The constructor and LoadUserProfile both make sure that it does.
        /// LoadUserProfile replaces it with the profile's folder when one is set.
        /// </summary>
        private string _SPODDownloadPath = "";

        /// <summary>
        /// The same aggregator instance is also reached through the EventAggregator property. Every
        /// subscription made in the constructor is removed again in Dispose through that property.
        /// </summary>
        private IEventAggregator _eventaggregator;
        /// <summary>
        /// Services such as ITransactionStore, ICurrentSender and the popup view models are
        /// resolved from this container each time a command runs, not cached in fields, so each run
        /// gets whatever the container returns at that moment.
        /// </summary>
        private IUnityContainer _container;
        /// <summary>
        /// Receives high-priority error entries from LoadSettings, UpdatePELVAVIOSettings and
        /// GetPelvavioPOD. Most other failures in this class are shown as messages or swallowed
        /// instead of logged.
        /// </summary>
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        private IEventAggregator EventAggregator { get { return _eventaggregator; } }
        /// <summary>
        /// Worker count passed to each ThreadedTracking, ThreadedSPOD and ThreadedShipAlert created
        /// here. It starts at 15, and SetThreadCount replaces it only when the Network settings
        /// hold a value that parses as an integer.
        /// </summary>
        private int _NumberOfThreads = 15;
        /// <summary>
        /// Read when each threaded run is created, so a change only affects runs started after it.
        /// </summary>
        public int NumberOfThreads
        {
            get { return _NumberOfThreads; }
            set
            {
                _NumberOfThreads = value;
                OnPropertyChanged("NumberOfThreads");
            }
        }

        /// <summary>
        /// Order matters here. Items, Countries, Accounts, ReferenceTypes and PELVAVIOSettings are
        /// created before anything reads them. LoadCountryList runs synchronously and must succeed
        /// before Clear looks up the "US" country. LoadUsersDatabase, LoadBatches and LoadProfiles
        /// only start background workers, so their lists fill in after the constructor has
        /// returned.
        /// </summary>
        public TrackingViewModel(Views.ITrackingView view,
                                 IEventAggregator eventaggregator,
                                 IUnityContainer container,
                                 ILogger logger,
                                 IUserSecurityPermissions securityRegistry)
            : base(view, container, "Tracking")
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;


            // Assigning through the Items property, not the field, attaches the CollectionChanged
            // handler that keeps RowCount current.
            Items = new ObservableCollection<TrackResultItem>();
            QuickExportTypes = new ObservableCollection<QuickExportType>();
            // None is listed first and selected, because the SelectedQuickExport setter starts an
            // export for any other value. Starting at None keeps construction from exporting.
            QuickExportTypes.Add(QuickExportType.None);
            QuickExportTypes.Add(QuickExportType.XLSX);
            QuickExportTypes.Add(QuickExportType.XLS);
            QuickExportTypes.Add(QuickExportType.CSV);
            SelectedQuickExport = QuickExportType.None;

            // Starting from an empty string lets SearchCommand split it into zero entries instead
            // of failing on null.
            TrackingNumbers = "";
            Batches = new ObservableCollection<BatchItem>();
            
            // Holds the dynamic import-value columns and export fields of the current batch. A
            // fresh instance has no items, so the first batch record that arrives rebuilds the
            // columns.
            BatchInfo = new BatchResultsGridInformation();
           

            SingleFileSPODs = false;

            // Read once and reused by every threaded worker, popup and the proxy check in
            // SetProxy.
            _webServieSettings = WebServiceSettings.GetSettings(this._container);

            

            TabTrackSelected = true;
            // Default SPOD folder under the user's Personal folder. A positive-id profile load can
            // replace it, and a reset by LoadUserProfile(-1) puts this value back.
            _SPODDownloadPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PriraVikSPODs\\";

            // Must exist before LoadUsersDatabase's completion handler runs, because that handler
            // clears it and refills it in place instead of replacing it.
            Accounts = new ObservableCollection<ThirdPartyAccount>();

            // Placeholder only. LoadCountryList replaces it with the sorted provider list a few
            // steps later.
            Countries = new List<Country>();
            PostalCode = "";
            // The three ways reference searches can be narrowed. Selecting None through the
            // property below also clears both TrackBy flags.
            ReferenceTrackingTypes = new List<ReferenceTrackingType>();
            ReferenceTrackingTypes.Add(ReferenceTrackingType.None);
            ReferenceTrackingTypes.Add(ReferenceTrackingType.ThirdParty);
            ReferenceTrackingTypes.Add(ReferenceTrackingType.Country);
            ReferenceTrackingType = ReferenceTrackingType.None;

            // Search types offered on screen. Batch is not listed, and AutoBatch is only added
            // later by AddAutoBatch.
            ReferenceTypes = new ObservableCollection<TrackingTypes>();
            ReferenceTypes.Add(TrackingTypes.TrackingNumber);
            ReferenceTypes.Add(TrackingTypes.ReferenceNumber);
            ReferenceTypes.Add(TrackingTypes.Freight);
            ReferenceTypes.Add(TrackingTypes.Transporation);
            ReferenceTypes.Add(TrackingTypes.Bol);
            ReferenceTypes.Add(TrackingTypes.SmartPost);
            ReferenceTypes.Add(TrackingTypes.PELVAVIO);
            // Must exist before LoadUserProfile writes market, reference, date-range and country
            // fields into it.
            PELVAVIOSettings = new PELVAVIORequestSettings();
            // Goes through the setter, so the screen flags for the tracking-number type are set
            // right away.
            SelectedReference = TrackingTypes.TrackingNumber;

            // DayRange is a separate list filled from the public dayRange array, so the bound list
            // is not the array itself.
            List<string> l = new List<string>();
            l.AddRange(dayRange);
            DayRange = l;

            // Yesterday is only the initial value. Clear, called at the end of the constructor,
            // sets the date to now.
            SelectedDate = DateTime.Now.AddDays(-1);
            // The last dayRange entry, "+-15 Days", matches the default that LoadUserProfile uses.
            SelectedDateRange = DayRange[dayRange.Length - 1];

            // Starts a background load of third-party accounts. The account list stays empty until
            // its worker completes.
            LoadUsersDatabase();
            LoadBatches();
            // Runs synchronously and rethrows on any failure, so a missing location provider makes
            // construction fail.
            LoadCountryList();
            LoadProfiles();
            // Reads the PELVAVIO tracking credentials by reflection. Failures are logged and leave
            // both values empty.
            LoadSettings();

            // Overrides NumberOfThreads from the Network settings collection before any threaded
            // run can start.
            SetThreadCount();

            // The batch handlers below all compare the incoming job id with _batchProcessingGUID.
            // Events from batches this screen did not start, or was not told about, are ignored.
            EventAggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(UpdateBatchStatus);
            EventAggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            EventAggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            EventAggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);
            // LoadBatches takes an optional string so that it can serve as the handler for this
            // event's string payload.
            EventAggregator.GetEvent<ReloadBatchListEvent>().Subscribe(LoadBatches);
            EventAggregator.GetEvent<AddAutoBatchEvent>().Subscribe(AddAutoBatch);

            // Only THIRD_PARTY_ACCOUNTS updates trigger a reload, through HandleDatabaseUpdate.
            EventAggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(HandleDatabaseUpdate);
            // Lets another module name the job this screen should follow. Its events then pass the
            // id filters.
            EventAggregator.GetEvent<SetBatchProcessingIDEvent>().Subscribe(SetBatchProcssingID);
            // Null removes the row cap. A number caps how many batch rows stay in Items.
            EventAggregator.GetEvent<BatchMaxRecordCount>().Subscribe(SetBatchMaxRecordCount);


            
            // The payload is a profile id. UpdateProfile reloads only when it matches the profile
            // currently selected.
            EventAggregator.GetEvent<UserProfileReloadProfile>().Subscribe(UpdateProfile);
            // Any reload of the profile list rebuilds UserProfiles and reselects the default
            // profile.
            EventAggregator.GetEvent<UserProfileReloadList>().Subscribe(ReloadShippingProfile);


            // The payload is handed on to SPODCommand unchanged, so it must be the result DataGrid
            // for any rows to be collected.
            EventAggregator.GetEvent<ChooseSPODEvent>().Subscribe(DownloadSPODs);
            // A null payload is ignored by the handler.
            EventAggregator.GetEvent<PELVAVIOSubmitSettingsEvent>().Subscribe(UpdatePELVAVIOSettings);

         
            // The watch list feature is shown only when an IWatchList resolves. Either a null
            // result or an exception from Resolve hides it.
            try
            {
                IWatchList wl = _container.Resolve<IWatchList>();
                if (wl == null)
                    WatchList = false;
                else
                    WatchList = true;
            }
            catch (Exception e1)
            {
                WatchList = false;
            }

            // Applies the defaults (date, day range, search type, country and account selection)
            // and then resets the profile-derived fields with LoadUserProfile(-1).
            Clear();
        }

        /// <summary>
        /// Login read from configuration by LoadSettings. SearchCommand passes it to the PELVAVIO
        /// popup as TrackUserName.
        /// </summary>
        public string TrackUserFromSettings
        {
            get
            {
                return _TrackUserFromSettings;
            }
            set
            {
                _TrackUserFromSettings = value;
                OnPropertyChanged("TrackUserFromSettings");
            }
        }

        /// <summary>
        /// Password read from configuration by LoadSettings. SearchCommand passes it to the
        /// PELVAVIO popup as TrackPwd.
        /// </summary>
        public string TrackPasswordFromSettings
        {
            get
            {
                return _TrackPasswordFromSettings;
            }
            set
            {
                _TrackPasswordFromSettings = value;
                OnPropertyChanged("TrackPasswordFromSettings");
            }
        }

        /// <summary>
        /// Both values are reset to empty before the lookups, so a failure at any point leaves them
        /// empty. The exception is only logged, not shown.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                TrackUserFromSettings = string.Empty;
                TrackPasswordFromSettings = string.Empty;

                // A null result, meaning the configuration type or its instance was not found,
                // leaves the matching value empty.
                object pelvavioUser = GetKey("PELVAVIO_20200714_TrackingLoginUser");
                object pelvavioPassword = GetKey("PELVAVIO_20200714_TrackingPassword");

                if (pelvavioUser != null)
                {
                    TrackUserFromSettings = pelvavioUser.ToString() ;
                }

                if (pelvavioPassword != null)
                {
                    TrackPasswordFromSettings = pelvavioPassword.ToString();
                }
            }
            catch (Exception ex)
            {
                string Data = "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                FormatException(ref Data, ex);
                _logger.Log(ex.ToString(), "Tracking", Priority.High, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Finds the configuration service by its full type name through GetTypes.ReturnType,
        /// resolves an instance from the container, and calls its single non-generic GetValue
        /// method with the key. Returns null when the type is not found or the container returns
        /// null. Single throws when there are zero or several non-generic GetValue methods, and the
        /// caller's catch handles that.
        /// </summary>
        private object GetKey(string key)
        {
            string type = "PELVAVIO.Shipping.BusinessObjects.Services.ITNTConfigurationItems";
            Type datatypeObject = PriraVik.Client.Infrastructure.GetTypes.ReturnType(type);

            if (datatypeObject == null) return null;

            // base.Container is the container passed to the base constructor, so it resolves the
            // same registrations as _container.
            object dataObject = base.Container.Resolve(datatypeObject);
            if (dataObject == null)
            {

                return null;
            }

            //get the lookup method
            MethodInfo method = datatypeObject.GetMethods().Single(k => k.IsGenericMethod == false && k.Name == "GetValue");


            //invoke method with value
            object ReturnValue = method.Invoke(dataObject, new object[] { key });

            // Whatever GetValue returns is passed back as object. The caller turns it into text
            // with ToString.
            return ReturnValue;
        }

        //recursive call for inner exceptions

        private void FormatException(ref string s, Exception e)
        {
            // Appends the message of the exception and then each inner exception, one per line,
            // outermost first. For example, an outer "A" wrapping an inner "B" adds " A", a line
            // break, " B" and a line break.
            if (e != null)
                s += " " + e.Message + Environment.NewLine;
            if (e.InnerException != null)
                FormatException(ref s, e.InnerException);
        }

        /// <summary>
        /// Applies the settings submitted from the PELVAVIO popup. The property receives the result
        /// of CloneObject, and SearchCommand later hands the popup a fresh CloneObject of the same
        /// property.
        /// </summary>
        private void UpdatePELVAVIOSettings(PELVAVIORequestSettings payload)
        {
            try
            {
                // A null payload leaves the current PELVAVIO settings unchanged.
                if (payload != null)
                {
                    PELVAVIOSettings = payload.CloneObject();
                }
            }
            catch (Exception ex)
            {
                // Errors are both shown to the user and logged, with the method name taken from
                // reflection in the title.
                Message m = new Message { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                _logger.Log(ex.ToString(), "Tracking", Priority.High, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Runs the SPOD download for whatever grid the ChooseSPODEvent carries. SPODCommand itself
        /// drops freight rows from that selection.
        /// </summary>
        private void DownloadSPODs(object selectedDgColumns)
        {
            SPODCommand.Execute(selectedDgColumns);
        }

        /// <summary>
        /// Creates the folder when it is missing and swallows every error. The SPOD commands create
        /// the folder again themselves and report a failure.
        /// </summary>
        private void CreateFolder(string s)
        {
            try
            {
                if (!System.IO.Directory.Exists(s))
                    System.IO.Directory.CreateDirectory(s);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Contains keeps AutoBatch from being listed twice when the event repeats. Selecting it
        /// sets BatchProcess on and ManualBatchProcess off, and clearing BatchDisplayMessage hides
        /// the completion message and the SPOD viewer for the run. The string payload is not read.
        /// </summary>
        private void AddAutoBatch(string s)
        {
            if (!ReferenceTypes.Contains(TrackingTypes.AutoBatch))
                ReferenceTypes.Add(TrackingTypes.AutoBatch);

            BatchDisplayMessage = false;
            SelectedReference = TrackingTypes.AutoBatch;
        }

        /// <summary>
        /// After this call, batch events carrying this id pass the filters in BatchStarted,
        /// UpdateBatchStatus, BatchRecordProcessed and RunBatchComplete, and CancelCommand
        /// publishes BatchCancel for it.
        /// </summary>
        private void SetBatchProcssingID(string processingID)
        {
            _batchProcessingGUID = processingID;
        }

        private ICommand _WatchListCommand;
        /// <summary>
        /// Adds one tracking number to the watch list. Only a string parameter is acted on, and
        /// IWatchList is resolved again on each execution.
        /// </summary>
        public ICommand WatchListCommand
        {
            get
            {
                if (_WatchListCommand == null)
                {
                    _WatchListCommand = new RelayCommand(
                    param =>
                    {
                        if (param != null)
                        {
                            if (param is string)
                            {
                                string trackingNumber = (string)param;
                                IWatchList wl = _container.Resolve<IWatchList>();
                                // The second argument is always an empty string here.
                                wl.AddShipment(trackingNumber, "");
                            }
                        }
                    }, param => true);
                }
                return _WatchListCommand;
            }
        }

        private bool _WatchList;
        /// <summary>
        /// Bound visibility of the watch list action. The constructor sets it once from whether
        /// IWatchList resolves.
        /// </summary>
        public bool WatchList
        {
            get
            {
                return _WatchList;
            }
            set
            {
                _WatchList = value;
                OnPropertyChanged("WatchList");
            }
        }

        private bool _BatchProcess;
        /// <summary>
        /// True only while the Batch or AutoBatch search type is selected. The SelectedReference
        /// setter sets it.
        /// </summary>
        public bool BatchProcess
        {
            get
            {
                return _BatchProcess;
            }
            set
            {
                _BatchProcess = value;
                OnPropertyChanged("BatchProcess");
            }
        }

        private string _RowCount;
        /// <summary>
        /// Text such as "12 rows". _Items_CollectionChanged rewrites it on every add, insert,
        /// remove or clear of the current Items collection.
        /// </summary>
        public string RowCount
        {
            get
            {
                return _RowCount;
            }
            set
            {
                _RowCount = value;
                OnPropertyChanged("RowCount");
            }
        }

        private ICommand _DropFileCommand;
        public ICommand DropFileCommand
        {
            get
            {
                if (_DropFileCommand == null)
                {
                    _DropFileCommand = new RelayCommand(
                    param =>
                    {
                        if (param != null)
                        {
                            System.Windows.IDataObject dataObject = (System.Windows.IDataObject)param;
                            if (dataObject != null)
                            {
                                // With format conversion allowed, a file drop arrives as a string
                                // array of full paths. Any other drop makes files null, and
                                // nothing further happens.
                                object dropped = dataObject.GetData(DataFormats.FileDrop, true);
                                string[] files = dropped as string[];
                                if (files != null && files.Length != 0)
                                {
                                    foreach (string file in files)
                                    {
                                        if (System.IO.File.Exists(file))
                                        {
                                            Console.WriteLine("{0} is a file", file);
                                        }
                                    }
                                }
                            }
                        }
                    }, param => true);
                }
                return _DropFileCommand;
            }
        }

        /// <summary>
        /// When true, RunBatchComplete shows the completion message and, for the SPOD batch type,
        /// the SPOD viewer. RunBatchCommand turns it on, and AddAutoBatch turns it off.
        /// </summary>
        public bool BatchDisplayMessage
        {
            get
            {
                return _BatchDisplayMessage;
            }
            set
            {
                _BatchDisplayMessage = value;
                OnPropertyChanged("BatchDisplayMessage");
            }
        }

        /// <summary>
        /// Handles one processed record of the followed batch. A TrackingNotificationReply is
        /// turned into a TrackReply and appended to the end of Items. A single TrackReply is
        /// inserted in record order. A list of TrackReply is inserted item by item with the
        /// record's shared index. All grid changes are queued on the dispatcher, and any other
        /// output type is ignored.
        /// </summary>
        private void BatchRecordProcessed(BatchReply r)
        {
            if (r.BatchGUID == _batchProcessingGUID)
            {
                if (r.Output != null && r.Output is TrackingNotificationReply)
                {
                    TrackingNotificationReply item = (TrackingNotificationReply)r.Output;
                    // Wraps the ship-alert result in a TrackReply so it can be shown in the same
                    // grid. The notification message becomes the status description.
                    TrackReply reply = new TrackReply();
                    reply.TrackingNumber = item.TrackingNumber;
                    reply.Error = item.Error;
                    reply.Status.Description = item.Message;
                    // This service message is forced to an error. reply.Error was copied before
                    // this change, so for this message EventCode is first set to "success" and
                    // then overwritten with "ERROR" by the check on item.Error below.
                    if (item.Message == "We are unable to provide notifications because either the package is too old or there is more than one package with the provided tracking number.")
                    {
                        item.Error = true;
                    }
                    if (!reply.Error)
                    {
                        reply.Status.EventCode = "success";
                    }
                    reply.Message = item.Message;
                    if (item.Error)
                    {
                        reply.Status.EventCode = "ERROR";
                    }

                    // The reply's import values are replaced with new value objects copied from
                    // the record's imported data, in the record's order.
                    reply.ImportValues.Clear();
                    foreach (BatchImportedValue val in r.ImportedData)
                    {
                        reply.ImportValues.Add(new BatchImportedValue { Description = val.Description, Value = val.Value });
                    }

                    // BeginInvoke queues the work, so rows arrive on the UI thread in the order
                    // the events were received.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        BatchInfo.Items.Add(reply);
                        // Only the first row of a run decides the dynamic columns. The column
                        // bindings use positions such as ImportValues[2], so later rows are
                        // expected to have their import values in the same order.
                        if (BatchInfo.Items.Count == 1)
                        {
                            LoadColumnsAfter(reply);
                        }

                        if (item.TrackingNumber != null && item.TrackingNumber.Trim() != "")
                        {
                            BatchProgressBarMessage = "Sent Message: " + item.TrackingNumber;
                        }

                        // The record's index, or 0 when the batch engine sent none.
                        int index = 0;
                        if (r.Index.HasValue)
                            index = r.Index.Value;

                        // Trims the oldest rows so that the add below stays within the cap. With a
                        // cap of 100 and 100 rows, the loop removes rows while Count exceeds 99,
                        // which drops one row, and the add brings the count back to 100.
                        if (BatchMaxRecordCount.HasValue)
                        {
                            while (Items.Count > BatchMaxRecordCount.Value - 1)
                                Items.RemoveAt(0);
                        }

                        // Notification rows are appended at the end rather than placed by index,
                        // unlike the TrackReply paths below.
                        Items.Add(new TrackResultItem(reply, index));
                    }));
                }
                else if (r.Output != null && r.Output is TrackReply)
                {
                    TrackReply item = (TrackReply)r.Output;
                    item.ImportValues.Clear();
                    foreach (BatchImportedValue val in r.ImportedData)
                    {
                        // Imported columns whose description contains "TOOLBOX", in any letter
                        // case, are left off the row and so never become grid columns.
                        if (!val.Description.ToUpper().Contains("TOOLBOX"))
                            item.ImportValues.Add(new BatchImportedValue { Description = val.Description, Value = val.Value });
                    }

                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        BatchInfo.Items.Add(item);
                        if (BatchInfo.Items.Count == 1)
                        {
                            LoadColumnsAfter(item);
                        }

                        if (item.TrackingNumber != null && item.TrackingNumber.Trim() != "")
                        {
                            BatchProgressBarMessage = "Sent Message: " + item.TrackingNumber;
                        }

                        // Places the row by its record index, so replies that finish out of order
                        // still appear in input order.
                        InsertBatchResult(item, r.Index);
                    }));
                }
                else if (r.Output != null && r.Output is List<TrackReply>)
                {
                    // Every reply in the list shares the record's index. InsertBatchResult places
                    // each one after the rows of equal index, so the list keeps its own order.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        foreach (TrackReply item in (List<TrackReply>)r.Output)
                        {
                            BatchInfo.Items.Add(item);
                            if (BatchInfo.Items.Count == 1)
                            {
                                LoadColumnsAfter(item);
                            }

                            if (item.TrackingNumber != null && item.TrackingNumber.Trim() != "")
                            {
                                BatchProgressBarMessage = "Sent Message: " + item.TrackingNumber;
                            }

                            InsertBatchResult(item, r.Index);
                        }
                    }));
                }
            }
        }

        /* keeps the grid ordered by the batch record index */
        private void InsertBatchResult(TrackReply item, int? recordIndex)
        {
            // A missing record index counts as 0.
            int index = 0;
            if (recordIndex.HasValue)
                index = recordIndex.Value;

            // The same cap is applied before inserting, so the insert below leaves at most the
            // cap's number of rows, with the oldest dropped first.
            if (BatchMaxRecordCount.HasValue)
            {
                while (Items.Count > BatchMaxRecordCount.Value - 1)
                    Items.RemoveAt(0);
            }

            // Nothing to compare with on an empty grid, so the row is simply added.
            if (Items.Count == 0)
            {
                Items.Add(new TrackResultItem(item, index));
            }
            else
            {
                // Scans for the first row with a larger index and inserts before it. Rows with an
                // equal index, or with no index (direct-search rows carry null), are passed over.
                // With indexes 0, 2, 5 and a new 3, position ends at 2 and the grid becomes 0, 2,
                // 3, 5. A new 5 goes after the existing 5.
                int position = 0;
                foreach (TrackResultItem existing in Items)
                {
                    if (existing.Index.HasValue && index < existing.Index.Value)
                        break;
                    position++;
                }
                Items.Insert(position, new TrackResultItem(item, index));
            }
        }

        private int? _BatchMaxRecordCount;
        /// <summary>
        /// Null means no cap. RunBatchCommand resets it to null for each run, and
        /// BatchMaxRecordCount events set it through SetBatchMaxRecordCount.
        /// </summary>
        public int? BatchMaxRecordCount
        {
            get
            {
                return _BatchMaxRecordCount;
            }
            set
            {
                _BatchMaxRecordCount = value;
                OnPropertyChanged("BatchMaxRecordCount");
            }
        }

        /// <summary>
        /// Waits about one second on a pool thread, then queues RunBatchComplete on the dispatcher.
        /// The continuation runs only when the wait task completes normally. Because of this,
        /// completion handling comes after any record updates already queued on the dispatcher by
        /// then.
        /// </summary>
        private void BatchComplete(BatchCompleteEventArgs e)
        {
            Task.Run(() =>
            {
                try
                {
                    Thread.Sleep(1000);
                }
                catch (Exception)
                {
                }
            }).ContinueWith(antecedent =>
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    RunBatchComplete(e);
                }));
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Finishes a followed batch: it hides the progress bar, gathers the SPOD files for the
        /// SPOD batch type, and shows the completion message when BatchDisplayMessage is set.
        /// Completions for other job ids do nothing.
        /// </summary>
        private void RunBatchComplete(BatchCompleteEventArgs e)
        {
            if (e.JobID == _batchProcessingGUID)
            {
                BatchProgressBarVisible = false;
                BatchProgressBarMessage = "Batch Complete";
                string batchFolderPath = "";

                // Only the batch type that LoadBatches also lists with this identifier collects
                // SPOD files for the viewer. A completion that names no type (the Link engine's
                // names only the job) is of the type this screen's run was started with.
                if ((string.IsNullOrEmpty(e.BatchTypeGUID) ? _batchTypeGUID : e.BatchTypeGUID) == "TrackSPOD-A1EF57AE3892")
                {
                    // Lists each grid row whose SPOD path is not empty and whose file exists on
                    // disk, named by its tracking number. A failure to adjust file permissions is
                    // ignored, and the file stays in the list.
                    if (BatchDisplayMessage)
                    {
                        List<File> files = new List<File>();
                        foreach (TrackResultItem item in Items)
                        {
                            if (item.Item.SignatureProofOfDelivery.Path != "")
                            {
                                if (System.IO.File.Exists(item.Item.SignatureProofOfDelivery.Path))
                                {
                                    File temp = new File();
                                    temp.FileName = item.Item.SignatureProofOfDelivery.Path;
                                    temp.Name = item.Item.TrackingNumber;
                                    files.Add(temp);
                                    try
                                    {
                                        PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(temp.FileName);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }

                        // Already running on the dispatcher, so this queues one more dispatcher
                        // step to build and publish the viewer.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            SPODDisplayViewModel popup = _container.Resolve<SPODDisplayViewModel>();
                            if (popup != null)
                            {
                                // With single-file output, ConsolidateSPODs gets a null list and
                                // therefore merges every PDF in the folder of the first listed
                                // file, not only the files listed here.
                                if (SingleFileSPODs && files.Count > 0 && files[0].FileName != "")
                                {
                                    batchFolderPath = System.IO.Path.GetDirectoryName(files[0].FileName);
                                    string newFile = ConsolidateSPODs(batchFolderPath, null);
                                    if (newFile != "")
                                    {
                                        File all = new File
                                        {
                                            FileName = newFile,
                                            Name = "ALL"
                                        };
                                        // The merged file goes first in the viewer's list under
                                        // the name "ALL".
                                        files.Insert(0, all);
                                        try
                                        {
                                            PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(all.FileName);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                                popup.Caption = "Batch SPOD Results";
                            }
                            popup.Files = files;
                            // The viewer opens only when at least one file was found. Otherwise
                            // only the completion message below can appear.
                            if (popup.Files.Count > 0)
                                _eventaggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                        }));
                    }
                }

                // The batch engine's own completion text is shown, only while BatchDisplayMessage
                // is true.
                Message m = new Message { Title = "Batch Results", MessageContents = e.Message };
                if (BatchDisplayMessage)
                    EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }

        private int _ProcessedItemCount;
        /// <summary>
        /// RunBatchCommand sets it to 1 at the start of each run.
        /// </summary>
        public int ProcessedItemCount
        {
            get
            {
                return _ProcessedItemCount;
            }
            set
            {
                _ProcessedItemCount = value;
            }
        }

        /// <summary>
        /// Shows batch status text for the followed job. A "Records Found" message gets " Please
        /// Wait..." appended, and "Processing Record" messages are dropped, so the "Sent Message"
        /// text from BatchRecordProcessed stays visible during the run.
        /// </summary>
        private void UpdateBatchStatus(BatchStatusUpdateArgs s)
        {
            if (s != null && s.JobID == _batchProcessingGUID)
            {
                if (s.Message.Contains("Records Found"))
                {
                    BatchProgressBarMessage = s.Message + ". Please Wait...";
                }
                else if (!s.Message.Contains("Processing Record"))
                {
                    BatchProgressBarMessage = s.Message;
                }
            }
        }

        private ObservableCollection<BatchItem> _Batches;
        /// <summary>
        /// Batch profiles for the picker. LoadBatches clears the collection and refills it in
        /// place.
        /// </summary>
        public ObservableCollection<BatchItem> Batches
        {
            get
            {
                return _Batches;
            }
            set
            {
                _Batches = value;
                OnPropertyChanged("Batches");
            }
        }

        /// <summary>
        /// The payload is the job id. Only the followed job shows the progress bar and its starting
        /// text.
        /// </summary>
        private void BatchStarted(string s)
        {
            if (s == _batchProcessingGUID)
            {
                BatchProgressBarVisible = true;
                BatchProgressBarMessage = "Starting Batch. Please wait....";
            }
        }

        private bool _BatchProgressBarVisible;
        /// <summary>
        /// Shown for a followed batch between BatchStarted and RunBatchComplete, and during a
        /// direct search while its worker runs.
        /// </summary>
        public bool BatchProgressBarVisible
        {
            get
            {
                return _BatchProgressBarVisible;
            }
            set
            {
                _BatchProgressBarVisible = value;
                OnPropertyChanged("BatchProgressBarVisible");
            }
        }

        /// <summary>
        /// Handler for the BatchMaxRecordCount event. It goes through the property, so the binding
        /// is notified.
        /// </summary>
        private void SetBatchMaxRecordCount(int? i)
        {
            BatchMaxRecordCount = i;
        }

        /// <summary>
        /// Job id of the batch this screen follows, set by RunBatchCommand or by
        /// SetBatchProcessingIDEvent. It stays set after the run ends, so CancelCommand still
        /// publishes BatchCancel for the last job.
        /// </summary>
        private string _batchProcessingGUID;
        /// <summary>
        /// Type id of the last batch started from this screen. RunBatchComplete uses it when the
        /// completion event names no type.
        /// </summary>
        private string _batchTypeGUID;

        private ICommand _RunBatchCommand;
        /// <summary>
        /// Runs the selected batch profile through the batch engine. It prepares a fresh job id,
        /// clears the grid and dynamic columns, checks that the profile has mappings for the
        /// selected type, and then publishes BatchRunEvent. Results come back through the batch
        /// event handlers.
        /// </summary>
        public ICommand RunBatchCommand
        {
            get
            {
                if (_RunBatchCommand == null)
                {
                    _RunBatchCommand = new RelayCommand(
                    param =>
                    {
                        // Without a selected batch, the command does nothing.
                        if (_SelectedBatch != null)
                        {
                            BatchDisplayMessage = true;
                            BatchMaxRecordCount = null;
                            CancelVisible = true;
                            // The new id is set before anything is published, so late events from
                            // an earlier run no longer match the filters.
                            _batchProcessingGUID = Guid.NewGuid().ToString();

                            // The dynamic columns came from the first row's import values, so they
                            // are removed while that row still exists, before Items is cleared.
                            if (Items.Count > 0)
                            {
                                RemoveImportedColumns(Items[0].Item.ImportValues);
                            }

                            Items.Clear();
                            // A fresh BatchInfo has no items, so the first record of this run
                            // rebuilds the columns through LoadColumnsAfter.
                            BatchInfo = new BatchResultsGridInformation();

                            BatchRunEventArgs payload = new BatchRunEventArgs();
                            // Loads a fresh integration definition for the profile's parent id.
                            // Its wizard batches are counted below.
                            payload.WizardMappings = _container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(SelectedBatch.ParentID);

                            int mappingCount = 0;
                            ProcessedItemCount = 1;

                            if (payload.WizardMappings != null)
                            {
                                List<string> batchTypes = new List<string>();
                                // Counts only the wizard batches of the selected mapping's type.
                                // Zero means the run is refused with an error message and nothing
                                // is published.
                                batchTypes.Add(_SelectedBatch.TypeGUID);
                                List<IntegrationWizardItem> wizardBatches = payload.WizardMappings.GetWizardBatches(batchTypes);
                                mappingCount = wizardBatches.Count;
                            }

                            if (mappingCount < 1)
                            {
                                Message m = new Message { Title = "Error", MessageContents = "Error running batch.  The batch file does not contain any mappings." };
                                EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                            else
                            {
                                BatchAdditionalSettings settings = new BatchAdditionalSettings();
                                // SPOD files for this run go into a subfolder of the SPOD folder
                                // named with the date and the 12-hour time to the minute.
                                settings.SPODDownloadPath = _SPODDownloadPath + "\\PriraVikBatchSPOD_" + DateTime.Now.ToString("yyyyMMdd_hhmm");
                                payload.AdditionalSettings = settings;
                                payload.BlockingStatusDialogBox = false;
                                // The import mapping's type id is sent with the run and kept in
                                // _batchTypeGUID for RunBatchComplete.
                                payload.BatchTypeGUID = payload.WizardMappings.ImportMappingTypeGUID;
                                _batchTypeGUID = payload.BatchTypeGUID;
                                payload.UniqueJOBId = _batchProcessingGUID;
                                // From here the batch engine drives the screen through
                                // BatchStarted, status, record and complete events that carry this
                                // job id.
                                EventAggregator.GetEvent<BatchRunEvent>().Publish(payload);
                            }
                        }
                    }, param => true);
                }
                return _RunBatchCommand;
            }
        }

        private bool _CancelVisible;
        /// <summary>
        /// Cancel button visibility. Direct searches and batch runs turn it on, and the cancel
        /// command turns it off.
        /// </summary>
        public bool CancelVisible
        {
            get
            {
                return _CancelVisible;
            }
            set
            {
                _CancelVisible = value;
                OnPropertyChanged("CancelVisible");
            }
        }

        private ICommand _CancelCommand;
        /// <summary>
        /// Cancels both kinds of work that may be running: the last direct-search tracker, and the
        /// last followed batch by publishing BatchCancel with its id. Both references stay set
        /// after their runs end, so either step may apply to work that has already finished.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                    param =>
                    {
                        CancelVisible = false;
                        if (_tracker != null)
                        {
                            BatchProgressBarMessage = "Canceling";
                            _tracker.Cancel();
                        }
                        if (_batchProcessingGUID != null)
                        {
                            BatchProgressBarMessage = "Canceling";
                            _eventaggregator.GetEvent<BatchCancel>().Publish(_batchProcessingGUID);
                        }
                    }, param => true);
                }
                return _CancelCommand;
            }
        }

        private string _BatchProgressBarMessage;
        /// <summary>
        /// Status text under the progress bar. Batch events, direct searches and UpdateStatus all
        /// write it.
        /// </summary>
        public string BatchProgressBarMessage
        {
            get
            {
                return _BatchProgressBarMessage;
            }
            set
            {
                _BatchProgressBarMessage = value;
                OnPropertyChanged("BatchProgressBarMessage");
            }
        }

        private BatchItem _SelectedBatch;
        /// <summary>
        /// Chosen batch profile. RunBatchCommand uses its ParentID and TypeGUID.
        /// </summary>
        public BatchItem SelectedBatch
        {
            get
            {
                return _SelectedBatch;
            }
            set
            {
                _SelectedBatch = value;
                OnPropertyChanged("SelectedBatch");
            }
        }

        /// <summary>
        /// Rebuilds Batches. Batch integration items backed by TrackingBatchProvider are collected
        /// on the calling thread for their descriptions. Wizard batches of the four tracking batch
        /// types are read on a worker, and the completion handler adds the entries sorted by
        /// description and selects the first. A status dialog with its own id covers the load.
        /// Worker errors are swallowed, which leaves the list empty.
        /// </summary>
        private void LoadBatches(string callerName = "")
        {
            try
            {
                if (Batches == null) Batches = new ObservableCollection<BatchItem>();
                // Cleared at once, so the picker is empty until the worker completes.
                Batches.Clear();

                IIntegrationWizardEngine wizard = _container.Resolve<IIntegrationWizardEngine>();
                List<IntegrationServiceItem> MappingOptions = new List<IntegrationServiceItem>();

                IIntegrationService service = _container.Resolve<IIntegrationService>();
                if (service != null)
                {
                    // Only batch-type service items with a TrackingBatchProvider supply
                    // descriptions for the entries below.
                    foreach (IntegrationServiceItem serviceItem in service.IntegrationItems)
                    {
                        if (serviceItem.ProcessType == IntegrationProcessType.Batch && serviceItem.BatchProvider is TrackingBatchProvider)
                            MappingOptions.Add(serviceItem);
                    }
                }

                var bgWorker = new BackgroundWorker();
                bgWorker.WorkerReportsProgress = true;
                bgWorker.WorkerSupportsCancellation = true;

                string processID = Guid.NewGuid().ToString();
                OpenStatusEvent statusPayload = new OpenStatusEvent
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Batch Profiles",
                    Title = "Loading Batches"
                };
                EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusPayload);

                List<BatchItem> itms = new List<BatchItem>();

                bgWorker.DoWork += (s, args) =>
                {
                    try
                    {
                        if (wizard != null)
                        {
                            List<string> batchTypes = new List<string>();
                            // Only wizard batches of these four type ids are listed. The third is
                            // the type that RunBatchComplete treats as a SPOD batch.
                            batchTypes.Add("Tracking43A3ECC8-088A-4425-9FE4-360163C3B46D");
                            batchTypes.Add("TrackReference-BA139CDD9E39");
                            batchTypes.Add("TrackSPOD-A1EF57AE3892");
                            batchTypes.Add("ShipAlert-EF57AE3892");

                            List<IntegrationWizardItem> wizardBatches = wizard.GetWizardBatches(batchTypes);
                            if (wizardBatches != null)
                            {
                                foreach (IntegrationWizardItem wizardBatch in wizardBatches)
                                {
                                    // Each mapping becomes one entry. A wizard batch with three
                                    // mappings yields three entries that share ParentID and name
                                    // but differ in DatabaseID and TypeGUID.
                                    foreach (KeyValuePair<int, string> mapping in wizardBatch.BatchMappings)
                                    {
                                        BatchItem itm = new BatchItem();
                                        itm.ParentID = wizardBatch.DatabaseID.Value;
                                        itm.DatabaseID = mapping.Key;
                                        itm.TypeGUID = mapping.Value;
                                        itm.Description = wizardBatch.Name;

                                        // When a service item has the mapping's type id, its
                                        // description is appended to the wizard name, which tells
                                        // apart entries of one wizard batch. Without a match, the
                                        // entry shows just the wizard name.
                                        if (MappingOptions.Count(o => o.IntegrationGUID == mapping.Value) > 0)
                                        {
                                            IntegrationServiceItem option = MappingOptions.FirstOrDefault(o => o.IntegrationGUID == mapping.Value);
                                            itm.Description = wizardBatch.Name + " " + option.Description;
                                        }

                                        itms.Add(itm);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        String m = ex.Message.ToString();
                    }
                };

                bgWorker.RunWorkerCompleted += (s, args) =>
                {
                    // Closes the loading dialog opened above, matched by its own process id.
                    EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });

                    // Sorted by the description built above.
                    foreach (BatchItem itm in itms.OrderBy(k => k.Description))
                    {
                        Batches.Add(itm);
                    }

                    // Selects the first sorted entry, so RunBatchCommand always has a batch
                    // whenever any exist.
                    if (Batches.Count > 0)
                    {
                        SelectedBatch = Batches[0];
                    }
                };

                bgWorker.RunWorkerAsync();
            }
            catch (Exception e1)
            {
                String m = e1.Message.ToString();
            }
        }

        /// <summary>
        /// Handler for UserProfileReloadList. The payload is not read, and the whole list is
        /// reloaded.
        /// </summary>
        private void ReloadShippingProfile(string s)
        {
            LoadProfiles();
        }

        /// <summary>
        /// Reloads the profile only when the id matches the current selection. The UserProfile
        /// setter calls this with the new profile's own id, so picking a profile always loads it.
        /// </summary>
        private void UpdateProfile(int payload)
        {
            if (payload == UserProfile.DatabaseID)
                LoadUserProfile(payload);
        }

        private bool _TabBatchSelected;
        public bool TabBatchSelected
        {
            get
            {
                return _TabBatchSelected;
            }
            set
            {
                _TabBatchSelected = value;
                OnPropertyChanged("TabBatchSelected");
            }
        }

        private bool _TabTrackSelected;
        public bool TabTrackSelected
        {
            get
            {
                return _TabTrackSelected;
            }
            set
            {
                _TabTrackSelected = value;
                OnPropertyChanged("TabTrackSelected");
            }
        }

        /// <summary>
        /// Loads the profiles available to the user. An authenticated user contributes a user id
        /// and group ids, and otherwise the query runs with a null user and no groups, with global
        /// profiles always included. The worker reads the profiles and the default profile setting.
        /// The completion handler replaces UserProfiles sorted by name and selects a profile, which
        /// triggers LoadUserProfile through the setter.
        /// </summary>
        private void LoadProfiles()
        {
           

               int? UserId;
                Boolean global = true;
                UserId = null;

                List<int> Groups = new List<int>();

                IUser user;
                user = _container.Resolve<IUser>();
                if (user != null)
                {
                    if (user.IsAuthenticated)
                    {
                        UserId = user.UserId;
                        foreach (Group g in user.Groups)
                            if (g.GroupId.HasValue)
                                Groups.Add(g.GroupId.Value);
                    }
                }

                var bgWorker = new BackgroundWorker();
                bgWorker.WorkerReportsProgress = true;
                bgWorker.WorkerSupportsCancellation = false;

                List<Profile> data = new List<Profile>();
                DefaultProfile dp = new DefaultProfile();

                bgWorker.DoWork += (s, args) =>
                {
                    try
                    {
                      
                        IProfileProvider pr = _container.Resolve<IProfileProvider>();
                        data = pr.Get(UserId, Groups, global);

                         
                        // The "None" placeholder has no DatabaseID, so selecting it changes no
                        // settings, because the setter only loads profiles that have an id.
                        if (data.Count == 0)
                        {
                            //add a blank profile
                            data.Add(new Profile { DatabaseID = null, Name = "None" });
                        }

                        // The default profile setting is compared with DatabaseID when choosing
                        // which profile to select.
                        dp.ProfileID = _container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName;
                    }
                    catch (Exception ex)
                    {
                        String m = ex.Message.ToString();
                    }
                };

                bgWorker.RunWorkerCompleted += (s, args) =>
                {
                    // A new collection is assigned on each load, so bindings receive a replacement
                    // rather than in-place changes.
                    UserProfiles = new ObservableCollection<Profile>();
                    UserProfiles.Clear();

                    foreach (Profile itm in data.OrderBy(k => k.Name))
                    {
                        UserProfiles.Add(itm);
                    }

                    // Falls back to the first profile in name order when no default is configured
                    // or the default is not in the list.
                    if (dp != null)
                    {
                        if (dp.ProfileID != null)
                        {
                            if (UserProfiles.Where(k => k.DatabaseID == dp.ProfileID).Count() > 0)
                            {
                                _LoadingProfiles = true;
                                UserProfile = UserProfiles.Where(k => k.DatabaseID == dp.ProfileID).First();
                                _LoadingProfiles = false;
                            }
                            else
                            {
                                if (UserProfiles.Count > 0)
                                {
                                    UserProfile = UserProfiles[0];
                                }
                            }

                        }
                        else
                        {
                            if (UserProfiles.Count > 0)
                            {
                                UserProfile = UserProfiles[0];
                            }
                        }
                    }
                    else
                    {
                        if (UserProfiles.Count > 0)
                        {
                            UserProfile = UserProfiles[0];
                        }
                    }
                };

                bgWorker.RunWorkerAsync();

           
        }

        /// <summary>
        /// Choosing any export type other than None runs the quick export at once, and the worker
        /// reads this stored value to pick the format. Clear sets the value back to None, which
        /// runs nothing.
        /// </summary>
        public QuickExportType SelectedQuickExport
        {
            get
            {
                return _SelectedQuickExport;
            }
            set
            {
                _SelectedQuickExport = value;
                OnPropertyChanged("SelectedQuickExport");
                if (value != QuickExportType.None)
                {
                    QuickExportCommand.Execute(null);
                }
            }
        }

        public ObservableCollection<QuickExportType> QuickExportTypes
        {
            get
            {
                return _QuickExportTypes;
            }
            set
            {
                _QuickExportTypes = value;
                OnPropertyChanged("QuickExportTypes");
            }
        }

        /// <summary>
        /// Profiles offered to the user, rebuilt in name order by LoadProfiles.
        /// </summary>
        public ObservableCollection<Profile> UserProfiles
        {
            get
            {
                return _UserProfiles;
            }
            set
            {
                _UserProfiles = value;
                OnPropertyChanged("UserProfiles");
            }
        }

        /// <summary>
        /// Setting a profile with a database id loads its settings through UpdateProfile and
        /// LoadUserProfile. A null value or the "None" placeholder only changes the selection.
        /// </summary>
        public Profile UserProfile
        {
            get
            {
                return _UserProfile;
            }
            set
            {
                _UserProfile = value;
                OnPropertyChanged("UserProfile");

                if (_UserProfile != null)
                {
                    if (_UserProfile.DatabaseID.HasValue)
                    {
                        UpdateProfile(_UserProfile.DatabaseID.Value);
                    }
                }
            }
        }


        private Boolean _LoadingProfiles;

        /// <summary>
        /// For country and postal-code searches, uses the current sender's account number on each
        /// request.
        /// </summary>
        public bool UseSenderAccount
        {
            get
            {
                return _UseSenderAccount;
            }
            set
            {
                _UseSenderAccount = value;
                OnPropertyChanged("UseSenderAccount");
            }
        }

        /// <summary>
        /// Copied into each TrackingData's DetailScans. The profile's scan setting becomes its
        /// default.
        /// </summary>
        public bool ScanDetails
        {
            get
            {
                return _ScanDetails;
            }
            set
            {
                _ScanDetails = value;
                OnPropertyChanged("ScanDetails");
            }
        }
        /// <summary>
        /// Raw text from the input box. SearchCommand splits it into one identifier per line.
        /// </summary>
        public string TrackingNumbers
        {
            get
            {
                return _TrackingNumbers;
            }
            set
            {
                _TrackingNumbers = value;
                OnPropertyChanged("TrackingNumbers");
            }
        }

        /// <summary>
        ///  Tracking grid
        /// </summary>
        /// 
        public ObservableCollection<TrackResultItem> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                // The row-count handler is moved from the old collection to the new one. Replacing
                // Items does not itself update RowCount, which changes on the new collection's
                // first change.
                if (_Items != null)
                    _Items.CollectionChanged -= new NotifyCollectionChangedEventHandler(_Items_CollectionChanged);


                _Items = value;

                OnPropertyChanged("Items");

                if (_Items != null)
                    _Items.CollectionChanged += new NotifyCollectionChangedEventHandler(_Items_CollectionChanged);
            }
        }



        /// <summary>
        /// Rebuilds the dynamic batch columns from one reply's import values. For each value it
        /// publishes AddBatchColumnEvent with a header and the binding path
        /// Item.ImportValues[i].Value, and it records an export field with the same header.
        /// Existing columns and export fields are cleared first, so calling it again replaces them.
        /// </summary>
        private void LoadColumnsAfter(TrackReply reply)
        {

            if (BatchInfo.Columns == null) BatchInfo.Columns = new ObservableCollection<System.Windows.Controls.DataGridColumn>();

            BatchInfo.Columns.Clear();
            BatchInfo.ImportValuesToExportOrPrint.Clear();

            for (int i = 0; i < reply.ImportValues.Count; i++)
            {
                string colTitle = reply.ImportValues[i].Description;
                // Keeps only the part after the arrow. "Orders⇒Ref" becomes "Orders.Ref" and then
                // "Ref". Any dot already in the text also counts as a separator: "v1.x⇒Ref"
                // becomes "v1.x.Ref", and element 1 is "x".
                if (colTitle.Contains("⇒"))
                {
                    colTitle = colTitle.Replace("⇒", ".");
                    colTitle = colTitle.Split(Convert.ToChar("."))[1];
                }

                // The "->" form is shortened in the same way, so "Sheet->Col" becomes "Col".
                if (colTitle.Contains("->"))
                {
                    colTitle = colTitle.Replace("->", ".");
                    colTitle = colTitle.Split(Convert.ToChar("."))[1];
                }

                _eventaggregator.GetEvent<AddBatchColumnEvent>().Publish(new AddColumnPayload
                {
                    Header = colTitle,
                    BindingPath = "Item.ImportValues[" + i.ToString() + "].Value",
                    Index = i
                });
                // The FieldPath keeps the full, unshortened description, so export and print can
                // find the value under its original key while showing the short header.
                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField
                {
                    Description = colTitle,
                    FieldPath = "ImportValuesToExportOrPrint->" + reply.ImportValues[i].Description
                });
            }

            BatchRunEventArgs payload = new BatchRunEventArgs();
            payload.WizardMappings = _container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(SelectedBatch.ParentID);
        }

        /// <summary>
        /// Removes the dynamic columns that LoadColumnsAfter added. Headers are shortened by the
        /// same rules, so each removal names the header that was published for that value.
        /// </summary>
        private void RemoveImportedColumns(List<BatchImportedValue> importedValues)
        {
            foreach (BatchImportedValue val in importedValues)
            {                 
                string colTitle = val.Description;
                if (colTitle.Contains("⇒"))
                {
                    colTitle = colTitle.Replace("⇒", ".");
                    colTitle = colTitle.Split(Convert.ToChar("."))[1];
                }

                if (colTitle.Contains("->"))
                {
                    colTitle = colTitle.Replace("->", ".");
                    colTitle = colTitle.Split(Convert.ToChar("."))[1];
                }

                _eventaggregator.GetEvent<RemoveBatchColumnEvent>().Publish(new RemoveColumnPayload
                {
                    Header = colTitle
                });
            }
        }


        /// <summary>
        /// Batch grid metadata. RunBatchCommand, SearchCommand and Clear each replace it, and
        /// ExportCommand and PrintCommand read its export fields.
        /// </summary>
        public BatchResultsGridInformation BatchInfo
        {
            get
            {
                return _BatchInfo;
            }
            set
            {
                _BatchInfo = value;
                OnPropertyChanged("BatchInfo");
            }
        }


        /// <summary>
        /// True only while ReferenceTrackingType is ThirdParty. The setter of that property sets
        /// it, and Clear also sets it false.
        /// </summary>
        public bool TrackByThirdPartyAccount
        {
            get
            {
                return _TrackByThirdPartyAccount;
            }
            set
            {
                _TrackByThirdPartyAccount = value;
                OnPropertyChanged("TrackByThirdPartyAccount");
            }
        }

        /// <summary>
        /// True only while ReferenceTrackingType is Country.
        /// </summary>
        public bool TrackByCountryPostalCode
        {
            get
            {
                return _TrackByCountryPostalCode;
            }
            set
            {
                _TrackByCountryPostalCode = value;
                OnPropertyChanged("TrackByCountryPostalCode");
            }
        }


        /// <summary>
        /// Sorted by code, with a "Select Country" entry with an empty code in first place.
        /// </summary>
        public List<Country> Countries
        {
            get
            {
                return _Countries;
            }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        public Country Country
        {
            get
            {
                return _Country;
            }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
            }
        }

        public string PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
            }
        }

        /// <summary>
        /// Loads the countries synchronously, sorts them by code, puts a "Select Country" entry
        /// with an empty code first and selects "US". Every failure is rethrown as one exception
        /// with the provider message, including a missing or duplicated "US" code, since Single
        /// needs exactly one match. Because the constructor calls it, such a failure stops
        /// construction.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                ILocationProvider provider = _container.Resolve<ILocationProvider>();
                if (provider == null)
                    throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");
                Countries = provider.Country_Get();
                Countries = Countries.OrderBy(k => k.Code).ToList();
                // The empty code is what Track checks to decide that no country was chosen.
                Countries.Insert(0, new Country { Code = "", Name = "Select Country" });
                Country = Countries.Single(k => k.Code == "US");
            }
            catch (Exception e1)
            {
                throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.\n\n" + e1.Message.ToString());
            }
        }


        public List<ReferenceTrackingType> ReferenceTrackingTypes
        {
            get
            {
                return _ReferenceTrackingTypes;
            }
            set
            {
                _ReferenceTrackingTypes = value;
                OnPropertyChanged("ReferenceTrackingTypes");
            }
        }

        /// <summary>
        /// Maps the choice onto the two TrackBy flags so that at most one is true: None clears
        /// both, Country sets only the postal-code flag, and ThirdParty sets only the account flag.
        /// </summary>
        public ReferenceTrackingType ReferenceTrackingType
        {
            get
            {
                return _ReferenceTrackingType;
            }
            set
            {
                _ReferenceTrackingType = value;
                OnPropertyChanged("ReferenceTrackingType");

                if (value == ReferenceTrackingType.None)
                {
                    TrackByCountryPostalCode = false;
                    TrackByThirdPartyAccount = false;
                }
                else if (value == ReferenceTrackingType.Country)
                {
                    TrackByCountryPostalCode = true;
                    TrackByThirdPartyAccount = false;
                }
                else if (value == ReferenceTrackingType.ThirdParty)
                {
                    TrackByCountryPostalCode = false;
                    TrackByThirdPartyAccount = true;
                }
            }
        }

        /// <summary>
        /// Runs on every change of the current Items collection. After three adds, RowCount reads
        /// "3 rows". After a clear, it reads "0 rows".
        /// </summary>
        void _Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RowCount = Items.Count.ToString() + " rows";
        }

        /// <summary>
        /// Track reads AccountNumber from this without a null check, so a search needs a selected
        /// account. The placeholder entry with an empty number satisfies that.
        /// </summary>
        public ThirdPartyAccount SelectedAccount
        {
            get
            {
                return _SelectedAccount;
            }
            set
            {
                _SelectedAccount = value;
                OnPropertyChanged("SelectedAccount");
            }
        }

        /// <summary>
        /// False only while the PELVAVIO search type is selected. The SelectedReference setter sets
        /// it.
        /// </summary>
        public bool IsPurpleFeature
        {
            get
            {
                return _IsPurpleFeature;
            }
            set
            {
                _IsPurpleFeature = value;
                OnPropertyChanged("IsPurpleFeature");
            }
        }

        /// <summary>
        /// PELVAVIO request options. LoadUserProfile fills them from the profile, and the popup's
        /// submitted settings replace them.
        /// </summary>
        public PELVAVIORequestSettings PELVAVIOSettings
        {
            get
            {
                return _PELVAVIOSettings;
            }
            set
            {
                _PELVAVIOSettings = value;
                OnPropertyChanged("PELVAVIOSettings");
            }
        }


        /// <summary>
        /// True for search types other than TrackingNumber, SmartPost, Batch, AutoBatch and
        /// PELVAVIO.
        /// </summary>
        public bool AdditionalInformationRequired
        {
            get
            {
                return _AdditionalInformationRequired;
            }
            set
            {
                _AdditionalInformationRequired = value;
                OnPropertyChanged("AdditionalInformationRequired");
            }
        }
        /// <summary>
        /// Day-range labels offered on screen. Track takes the number back out by removing "+-",
        /// "Day" and "s": "+-7 Days" gives 7, and "+8 Days" gives "+8", which parses as 8.
        /// </summary>
        public string[] dayRange = {"+-1 Day",
                                    "+-2 Days",
                                    "+-3 Days",
                                    "+-4 Days",
                                    "+-5 Days",
                                    "+-6 Days",
                                    "+-7 Days",
                                    "+8 Days",
                                    "+-9 Days",
                                    "+-10 Days",
                                    "+-11 Days",
                                    "+-12 Days",
                                    "+-13 Days",
                                    "+-14 Days",
                                    "+-15 Days",};

        /// <summary>
        /// One of the dayRange labels. Track parses the number of days from it.
        /// </summary>
        public string SelectedDateRange
        {
            get
            {
                return _SelectedDateRange;
            }
            set
            {
                _SelectedDateRange = value;
                OnPropertyChanged("SelectedDateRange");
            }
        }
        /// <summary>
        /// The "Select Third Party Account" placeholder with an empty number is always first,
        /// followed by the accounts sorted by name.
        /// </summary>
        public ObservableCollection<ThirdPartyAccount> Accounts
        {
            get
            {
                return _Accounts;
            }
            set
            {
                _Accounts = value;
                OnPropertyChanged("Accounts");
            }
        }

        /// <summary>
        /// List copy of dayRange bound to the picker.
        /// </summary>
        public List<string> DayRange
        {
            get
            {
                return _DayRange;
            }
            set
            {
                _DayRange = value;
                OnPropertyChanged("DayRange");
            }
        }

        /// <summary>
        /// Backing field of BatchDisplayMessage. It starts false until a batch is run from this
        /// screen.
        /// </summary>
        bool _BatchDisplayMessage = false;

        /* Profile - settings */
        Boolean _defaultDetailScans = false;
        /// <summary>
        /// Day range that Clear applies. LoadUserProfile resets it to "+-15 Days" or sets it from
        /// the profile.
        /// </summary>
        string _defaultDays = "";
        /// <summary>
        /// Search type that Clear applies. LoadUserProfile resets it or sets it from the profile,
        /// and SearchCommand stores PELVAVIO in it.
        /// </summary>
        private TrackingTypes _defaultSearchType;

        /// <summary>
        /// With -1 or any non-positive id, only the profile-derived defaults are reset: search
        /// type, SPOD folder, day range and detail scans. A positive id then reads the profile
        /// items and applies them to the screen. Clear applies these fields before calling this
        /// with -1, so Clear shows the values from the last load, and a later Clear shows the reset
        /// defaults.
        /// </summary>
        private void LoadUserProfile(int id = -1)
        {
            // A PELVAVIO search type survives a reset. Any other type returns to TrackingNumber before
            // the profile is read.
            if (_defaultSearchType != TrackingTypes.PELVAVIO)
                _defaultSearchType = TrackingTypes.TrackingNumber;

                // The SPOD folder returns to the default on every call, even when the profile then
                // sets its own folder.
                _SPODDownloadPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PriraVikSPODs\\";
                _defaultDays = "+-15 Days";
                _defaultDetailScans = false;
                ReferenceTrackingType trkType = ReferenceTrackingType.None;

                // Starting values for the PELVAVIO options. Enum.TryParse writes its out argument
                // even when parsing fails, so an unreadable profile value leaves the enum's zero
                // value, not these defaults.
                MarketType pelvavioMarketType = MarketType.Import;
                PELVAVIOReferenceTrackingType pelvavioReferenceTrack = PELVAVIOReferenceTrackingType.Shipment;
                DateRangeType pelvavioDateRange = DateRangeType.Range;
                string pelvavioSearchDays = "+-1 Days";

                try
                {
                    // Only positive ids read a profile. Zero, -1 and other negative ids skip
                    // straight to creating the folder.
                    if ((id != -1) && (id > 0))
                    {
                        IProfileItemProvider _provider = _container.Resolve<IProfileItemProvider>();
                        ILoadUserProfile _userProfile = _container.Resolve<ILoadUserProfile>();

                        // ProfileGetString returns "" for keys that are missing, so the null
                        // checks below mostly meet empty strings.
                        List<ProfileItem> settings = _provider.GetProfile(id);
                        String valDefaultSearchType = ProfileGetString("Trk_DfltSrchType_20160712", settings);
                        String valSearchDays = ProfileGetString("Trk_SrchDays_20160712", settings);
                        String valScanDetailsonly = ProfileGetString("Trk_ScnDnlw_20160712", settings);
                        String valSPODPath = ProfileGetString("Trk_SpdPath_20160712", settings);
                        // Read only as a BoolValue item. A missing key gives false.
                        SingleFileSPODs = ProfileGetBool("Trk_SingleFileSPODs_20181221", settings);

                        String valThirdPartyAccount = ProfileGetString("Trk_ThirdPtyAccte_20171004", settings);
                        String valTrackingType = ProfileGetString("Trk_RefTrackType_20171004", settings);
                        String valStartTab = ProfileGetString("Trk_DfltTab_20160712", settings);

                        // Kept so SearchCommand can hand the raw profile items to the PELVAVIO
                        // popup.
                        _TrackingProfileItems = settings;

                        String pelvavioMarketTypeValue = ProfileGetString("PELVAVIO_MktType_20200605", settings);
                        String PELVAVIOAccountTypeValue = ProfileGetString("PELVAVIO_AccountType_20200605", settings);
                        String PELVAVIODateRangeTypeValue = ProfileGetString("PELVAVIO_DateRangeType_20200605", settings);
                        String pelvavioSearchDaysFromProfile = ProfileGetString("PELVAVIO_SearchDays_20200605", settings);

                        // "Batch" selects the batch tab. Any other value, including an empty one,
                        // selects the tracking tab. Neither case clears the other tab's flag.
                        switch (valStartTab)
                        {
                            case "Batch":
                                TabBatchSelected = true;
                                break;
                            case "Track":
                            default:
                                TabTrackSelected = true;
                                break;

                        }

                   

                        //PELVAVIO Market type
                        if (pelvavioMarketTypeValue != null && pelvavioMarketTypeValue != "")
                        {
                            // Applied only when the profile holds a value. Otherwise the setting
                            // keeps whatever it had before.
                            Enum.TryParse<MarketType>(pelvavioMarketTypeValue, out pelvavioMarketType);
                            PELVAVIOSettings.SelectedMkt = pelvavioMarketType;
                        }

                        //PELVAVIO Ref# type
                        if (PELVAVIOAccountTypeValue != null && PELVAVIOAccountTypeValue != "")
                        {
                            Enum.TryParse<PELVAVIOReferenceTrackingType>(PELVAVIOAccountTypeValue, out pelvavioReferenceTrack);
                            PELVAVIOSettings.RefTrkType = pelvavioReferenceTrack;
                        }

                        //PELVAVIO search date range
                        if (PELVAVIODateRangeTypeValue != null && PELVAVIODateRangeTypeValue != "")
                        {
                            Enum.TryParse<DateRangeType>(PELVAVIODateRangeTypeValue, out pelvavioDateRange);
                            PELVAVIOSettings.SelectedDteRange = pelvavioDateRange;
                        }


                        //get the record ID search days
                        if (pelvavioSearchDaysFromProfile == null || pelvavioSearchDaysFromProfile.Trim() == "")
                        {
                            pelvavioSearchDays = "+-1 Days";
                        }
                        else
                        {
                            pelvavioSearchDays = pelvavioSearchDaysFromProfile;
                        }
                  
                        PELVAVIOSettings.SelectedDaysToSearch = pelvavioSearchDays;
                   


                        string originCountry = ProfileGetString("PELVAVIO_OriginCountry_20200605", settings);
                        // The first two characters are used as the country code. It is applied
                        // only when exactly one country has that code, so a value starting "CA"
                        // selects the "CA" country.
                        if (originCountry.Length > 1)
                        {
                            string originCountryCode = originCountry.Substring(0, 2);
                        
                            if (Countries.Where(k => k.Code == originCountryCode).Count() == 1)
                            {
                                PELVAVIOSettings.SelectedOrigCntry = Countries.Where(k => k.Code == originCountryCode).Single();
                            }
                        }

                        // The account country follows the same two-character rule as the origin
                        // country.
                        string accountCountry = ProfileGetString("PELVAVIO_AccountCountry_20200708", settings);
                        if (accountCountry.Length > 1)
                        {
                            string accountCountryCode = accountCountry.Substring(0, 2);

                            if (Countries.Where(k => k.Code == accountCountryCode).Count() == 1)
                            {
                                PELVAVIOSettings.SelectedAcctCntry = Countries.Where(k => k.Code == accountCountryCode).Single();
                            }
                        }


                        // More than one entry means at least one real account besides the
                        // placeholder. Single throws when no account, or more than one, has the
                        // saved name. The catch below then skips all remaining settings.
                        if (Accounts.Count > 1)
                        {
                            if (valThirdPartyAccount != null && valThirdPartyAccount != "")
                            {
                                SelectedAccount = Accounts.Where(k => k.Name == valThirdPartyAccount).Single();
                            }
                        }

                        // Going through the property updates the TrackBy flags for the saved type.
                        if (valTrackingType != null && valTrackingType != "")
                        {
                            Enum.TryParse<ReferenceTrackingType>(valTrackingType, out trkType);
                            ReferenceTrackingType = trkType;
                        }

                        // An empty saved value selects TrackingNumber. A value that does not parse
                        // leaves the enum's zero value.
                        if (valDefaultSearchType == null || valDefaultSearchType.Trim() == "")
                        {
                            _defaultSearchType = TrackingTypes.TrackingNumber;
                        }
                        else
                        {
                            Enum.TryParse<TrackingTypes>(valDefaultSearchType, out _defaultSearchType);
                        }
                        // Applied right away, so the screen flags follow the profile without
                        // waiting for Clear.
                        SelectedReference = _defaultSearchType;

                        if (valScanDetailsonly == null || valScanDetailsonly.Trim() == "")
                            _defaultDetailScans = false;
                        else
                            Boolean.TryParse(valScanDetailsonly, out _defaultDetailScans);

                        ScanDetails = _defaultDetailScans;

                        if (valSPODPath == null || valSPODPath.Trim() == "")
                        {
                            _SPODDownloadPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PriraVikSPODs\\";
                        }
                        else
                            _SPODDownloadPath = valSPODPath;

                       
                        // Guarantees the trailing backslash that file names are appended to.
                        // "D:\Pods" becomes "D:\Pods\".
                        if (!_SPODDownloadPath.EndsWith("\\"))
                            _SPODDownloadPath += "\\";

                        // An empty saved value falls back to "+-15 Days", the last entry of
                        // dayRange.
                        if (valSearchDays == null || valSearchDays.Trim() == "")
                        {
                            _defaultDays = "+-15 Days";
                        }
                        else
                        {
                            _defaultDays = valSearchDays;

                        }
                        SelectedDateRange = _defaultDays;

                        // Publishes the final SPOD folder and single-file flag to other listeners.
                        // This happens only after a positive-id load gets through every step
                        // above.
                        ProfileChangedEventPayload e = new ProfileChangedEventPayload();
                        e.SPODDownloadPath = _SPODDownloadPath;
                        e.SingleFileSPODs = _SingleFileSPODs;
                        _eventaggregator.GetEvent<ProfileChangedEvent>().Publish(e);
                    }
                }
                catch (Exception ex)
                {

                }

            // Runs on every call, reset or load, even after an error above. CreateFolder swallows
            // its own failures.
            CreateFolder(_SPODDownloadPath);
        }
        
        /// <summary>
        /// Returns ValueBool of the first item with this key, and only when that item's behaviour
        /// is BoolValue. A null list, a missing key or any other behaviour gives false.
        /// </summary>
        private Boolean ProfileGetBool(String ID, List<ProfileItem> profile)
        {
            Boolean ReturnValue = false;
            if (profile != null)
            {
                if (profile.Count(k => k.Key == ID) > 0)
                {
                    ProfileItem Val = profile.First(k => k.Key == ID);
                    if (Val.Behaviour == Behaviours.BoolValue)
                        ReturnValue = Val.ValueBool;
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// Returns the trimmed Value of the first item with this key when its behaviour is
        /// BoolValue or Combobox. Any other behaviour, a missing key or a null list gives "".
        /// </summary>
        private String ProfileGetString(String ID, List<ProfileItem> profile)
        {
            String ReturnValue = "";
            if (profile != null)
            {
                if (profile.Count(k => k.Key == ID) > 0)
                {
                    ProfileItem Val = profile.First(k => k.Key == ID);
                    if (Val.Behaviour == Behaviours.BoolValue || Val.Behaviour == Behaviours.Combobox)
                        ReturnValue = Val.Value.Trim();
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// Chooses where settings are stored from ISettingsContext: the machine name for
        /// machine-level settings or the user name for user-level settings. Without a context it
        /// uses machine level with the name "JUNK". It then loads the "Network" collection and
        /// takes the thread count from the item with the matching key.
        /// </summary>
        private void SetThreadCount()
        {
            //Get the correct persistence mechanism Machine / User
            SettingsImplementationLevel persistenceLevel;
            string persistenceName = "";
            ISettingsContext context = _container.Resolve<ISettingsContext>();
            if (context == null)
            {
                persistenceLevel = SettingsImplementationLevel.Machine;
                persistenceName = "JUNK";
            }
            else
            {
                persistenceLevel = context.ImplementationLevel;
                if (context.ImplementationLevel == SettingsImplementationLevel.Machine)
                    persistenceName = context.MachineName;
                else if (context.ImplementationLevel == SettingsImplementationLevel.User)
                    persistenceName = context.UserName;
            }

            ISettingsCollection collection = _container.Resolve<ISettingsCollection>("Network");
            if (collection != null)
            {
                //load the settings
                collection.Load(persistenceLevel, persistenceName);
                foreach (SettingItem item in collection.Values)
                {
                    if (item.Key == "EC29EA35-EB4F-4E97-B212-AEEA90628864")
                    {
                        // TryParse overwrites d with 0 when parsing fails, but NumberOfThreads
                        // changes only on success, so an unreadable value keeps the previous
                        // count. If several items match, the last parsable one wins.
                        int d = 15;
                        if (Int32.TryParse(item.Value, out d))
                        {
                            NumberOfThreads = d;
                        }
                    }
                }
            }
        }

        private ICommand _SearchCommand;
        /// <summary>
        /// Starts a search from the input box. It splits the text into identifiers, removes the
        /// previous batch columns and installs a fresh Items collection. PELVAVIO searches open the
        /// PELVAVIO popup, and every other type runs Track.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                if (_SearchCommand == null)
                {
                    _SearchCommand = new RelayCommand(
                    param =>
                    {
                        CancelVisible = true;
                        BatchInfo = new BatchResultsGridInformation();

                        // Splits on either line-break character and drops empty pieces. "A\r\nB"
                        // splits at both characters and yields "A", "", "B", and the empty piece
                        // is removed, leaving "A" and "B". Entries are not trimmed.
                        string[] track = TrackingNumbers.Split(new string[] { "\n", "\r", "\n\r" }, StringSplitOptions.RemoveEmptyEntries);

                        // Done before Items is replaced, while the first old row can still be
                        // read.
                        if (Items.Count > 0)
                        {
                            RemoveImportedColumns(Items[0].Item.ImportValues);
                        }

                        // A new collection is created instead of clearing the old one. The setter
                        // moves the row-count handler, and the PELVAVIO popup below is handed this new
                        // collection to fill.
                        Items = new ObservableCollection<TrackResultItem>();

                        // The popup receives the accounts, identifiers, web settings, credentials,
                        // profile items and a CloneObject of the PELVAVIO settings, along with the
                        // new Items collection, so the results it produces appear in this grid.
                        if (SelectedReference == TrackingTypes.PELVAVIO)
                        {
                            //Launch PELVAVIO popup

                            PELVAVIOPopupViewModel popup = _container.Resolve<PELVAVIOPopupViewModel>();
                            popup.Accounts = Accounts;
                            popup.TrackingNumbers = track;
                            popup.webSvcSettings = _webServieSettings;
                            popup.Items = Items;
                            popup.SelectedAccount = SelectedAccount;
                            popup.TrackUserName = TrackUserFromSettings;
                            popup.TrackPwd = TrackPasswordFromSettings;
                            popup.trackProfileItems = _TrackingProfileItems;
                            popup.SubmitValues = PELVAVIOSettings.CloneObject();

                            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(popup);

                            // Remembering PELVAVIO keeps it through Clear, because LoadUserProfile
                            // resets only non-PELVAVIO search types.
                            _defaultSearchType = SelectedReference;
                        }
                        else
                        {
                            // Every other search type is validated and run on a background worker
                            // by Track.
                            Track(track);
                        }


                    }, param => true);
                }
                return _SearchCommand;
            }
        }

        /// <summary>
        /// Kept in a field so SPODHandleCancel and the completion handler reach the instance of the
        /// current run. Each run creates a new one.
        /// </summary>
        private ThreadedSPOD _spodDownload;
        /// <summary>
        /// Kept in a field for ShipAlertHandleCancel and for reading results once the worker
        /// completes. Each send creates a new one.
        /// </summary>
        private ThreadedShipAlert _threadedShipAlert;

        private ICommand _CheckCommand;
        /// <summary>
        /// Entry point for document download on the selected grid rows. PELVAVIO rows are fetched
        /// directly from their POD URLs. Other rows are routed by carrier: freight only, freight
        /// mixed with other carriers, or no freight.
        /// </summary>
        public ICommand CheckCommand
        {
            get
            {
                if (_CheckCommand == null)
                {
                    _CheckCommand = new RelayCommand(
                    param =>
                    {
                        // Every download from this command goes into the current SPOD folder,
                        // which must exist or be creatable. Otherwise a message is shown and
                        // nothing is downloaded.
                        string path = _SPODDownloadPath;
                        try
                        {
                            if (!System.IO.Directory.Exists(path))
                                System.IO.Directory.CreateDirectory(path);
                        }
                        catch (Exception e)
                        {
                            Message m = new Message();
                            m.Title = "File I/O Error";
                            m.MessageContents = "SPOD Folder does not exist.\n" + e.Message.ToString();
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            return;
                        }

                        List<SPODData> data = new List<SPODData>();

                        if (SelectedReference == TrackingTypes.PELVAVIO) //PELVAVIO's POD path is made available on the tracking response
                        {
                            int countPodFound = 0;

                            // Only a DataGrid parameter is acted on. With anything else, no
                            // request is made and no total is shown.
                            if (param != null && param is DataGrid)
                            {
                                DataGrid grid = (DataGrid)param;
                                int countSelected = grid.SelectedItems.Count;
                                foreach (object o in grid.SelectedItems)
                                {
                                    if (o is TrackResultItem)
                                    {
                                        TrackResultItem item = (TrackResultItem)o;
                                        SPODData d = new SPODData();
                                        d.TrackingNumber = item.Item.TrackingNumber;
                                        d.ShipDate = item.Item.ShipDate;
                                        d.SPODGroup = "";
                                        data.Add(d);
                                        if (item.Item.PODUrl != null && item.Item.PODUrl != "")
                                        {
                                            Task t = Task.Run(() => GetPelvavioPOD(item.Item.PODUrl, item.Item.TrackingNumber));
                                            t.Wait();
                                            // countPodFound counts rows that have a POD URL.
                                            // GetPelvavioPOD starts the download on its own thread and
                                            // returns, so Wait only covers that start; the total
                                            // shown is not a count of finished files.
                                            countPodFound = countPodFound + 1;
                                        }
                                        
                                    }
                                }
                                // The total compares rows that had a POD URL with the number of
                                // selected grid items.
                                Message m = new Message();
                                m.Title = "PELVAVIO SPOD Totals ";
                                m.MessageContents = "Documents are saved to " + _SPODDownloadPath + Environment.NewLine + Environment.NewLine + countPodFound.ToString() + " POD(s) found from Total of " + countSelected.ToString();

                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                        }
                        else
                        {

                            // CheckForFreight also fills data with the freight rows that have SPOD
                            // or bill-of-lading documents, which the freight popups receive.
                            Boolean includesOtherCarriers = CheckForNonFreight(param);
                            Boolean includesFreight = CheckForFreight(param, data);



                            // A mixed selection opens the chooser with the grid itself.
                            // DownloadSPODs, the ChooseSPODEvent handler, accepts the same grid
                            // object and runs SPODCommand on it.
                            if (includesFreight && includesOtherCarriers)
                            {


                                ChooseDownloadPopupViewModel popup = _container.Resolve<ChooseDownloadPopupViewModel>();

                                popup.SelectedDataGridColumns = param;
                                popup.FreightDocumentPath = path;
                                popup.data = data.ToArray<SPODData>();

                                popup.webSvcSettings = _webServieSettings;
                                popup.Items = Items;
                                popup.SingleFileSPODs = SingleFileSPODs;
                                _eventaggregator.GetEvent<OpenPopupWindow>().Publish(popup);

                            }
                            else if (includesFreight)
                            {
                                // Only freight rows with documents available: the freight popup
                                // gets those rows and the accounts.
                                FreightDocumentsPopupViewModel popup = _container.Resolve<FreightDocumentsPopupViewModel>();
                                popup.Accounts = Accounts;
                                popup.FreightDocumentPath = path;
                                popup.data = data.ToArray<SPODData>();
                                popup.webSvcSettings = _webServieSettings;
                                popup.Items = Items;
                                popup.SingleFileSPODs = SingleFileSPODs;
                                _eventaggregator.GetEvent<OpenPopupWindow>().Publish(popup);

                            }
                            else
                            {
                                // Reached when no selected freight row has documents available,
                                // including an empty selection. A selection of only one freight
                                // row without documents comes here too, and SPODCommand drops
                                // freight rows, so no download is requested.
                                SPODCommand.Execute(param);
                            }

                        }
                    }, param => true);
                }
                return _CheckCommand;
            }
        }

        /// <summary>
        /// Adds each selected freight row, whose upper-cased carrier code equals the FDXF name, to
        /// data when its SPOD or bill of lading is available, and returns whether any were added.
        /// The rows added here carry no SPOD group.
        /// </summary>
        private static bool CheckForFreight(object param, List<SPODData> data)
        {
            Boolean includesFreight = false;
            if (param != null && param is DataGrid)
            {
                DataGrid grid = (DataGrid)param;
                foreach (object o in grid.SelectedItems)
                {
                    if (o is TrackResultItem)
                    {
                        TrackResultItem item = (TrackResultItem)o;
                        SPODData d = new SPODData();
                        d.TrackingNumber = item.Item.TrackingNumber;
                        d.ShipDate = item.Item.ShipDate;

                        if (item.Item.CarrrierCode.ToUpper() == PriraVikCarrier.FDXF.ToString())
                        {
                            if (item.Item.SignatureProofOfDelivery.Available || item.Item.BillOfLading.Available)
                            {
                                data.Add(d);
                                includesFreight = true;
                            }
                        }

                    }
                }
            }
            return includesFreight;
        }

        /// <summary>
        /// True as soon as any selected row has a carrier code other than FDXF. Empty or non-grid
        /// input gives false.
        /// </summary>
        private static bool CheckForNonFreight(object param)
        {
            Boolean includesOtherCarriers = false;
            if (param != null && param is DataGrid)
            {
                DataGrid grid = (DataGrid)param;
                foreach (object o in grid.SelectedItems)
                {
                    if (o is TrackResultItem)
                    {
                        TrackResultItem item = (TrackResultItem)o;
                        if (item.Item.CarrrierCode.ToUpper() != PriraVikCarrier.FDXF.ToString())
                        {
                            includesOtherCarriers = true;
                        }
                    }
                }
            }
            return includesOtherCarriers;
        }

        private ICommand _SPODCommand;

        private bool _SingleFileSPODs;
        /// <summary>
        /// When true, a SPOD run with more than one file also produces a merged "ALL" PDF. The
        /// profile sets it, and it is handed to the freight and chooser popups.
        /// </summary>
        public bool SingleFileSPODs
        {
            get
            {
                return _SingleFileSPODs;
            }
            set
            {
                _SingleFileSPODs = value;
                OnPropertyChanged("SingleFileSPODs");
            }
        }

        /// <summary>
        /// Downloads SPODs for the non-freight rows selected in the grid parameter. It picks a SPOD
        /// group, checks that the transaction store and SPOD provider exist, then runs ThreadedSPOD
        /// on a worker under a cancellable status dialog. On completion it marks the grid rows and
        /// opens the viewer with the files in selection order.
        /// </summary>
        public ICommand SPODCommand
        {
            get
            {
                if (_SPODCommand == null)
                {
                    _SPODCommand = new RelayCommand(
                    param =>
                    {
                        // Each run takes a new _processID. The status dialog, SPODHandleCancel and
                        // UpdateStatus are all keyed on it.
                        _processID = Guid.NewGuid().ToString();
                        string path = _SPODDownloadPath;
                        try
                        {
                            if (!System.IO.Directory.Exists(path))
                                System.IO.Directory.CreateDirectory(path);
                        }
                        catch (Exception e)
                        {
                            Message m = new Message();
                            m.Title = "File I/O Error";
                            m.MessageContents = "SPOD Folder does not exist.\n" + e.Message.ToString();
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            return;

                        }

                        // The sender's SPOD group is used first. When it is empty, the selected
                        // account number is used, but only for a non-empty account and a search
                        // type other than TrackingNumber or SmartPost. With no sender group and
                        // account "123", a Freight search uses "123" and a TrackingNumber search
                        // uses "".
                        string spodGroup = "";

                        ICurrentSender s;
                        s = _container.Resolve<ICurrentSender>();
                        if (s != null)
                            if (s.CurrentSender != null)
                            {
                                spodGroup = s.CurrentSender.SPODGroupNumber;
                            }

                        if (spodGroup == null || spodGroup == "")
                        {
                            if (_SelectedAccount != null)
                                if (_SelectedAccount.AccountNumber == "")
                                {
                                    spodGroup = "";
                                }
                                else
                                {
                                    if (_SelectedReference == TrackingTypes.TrackingNumber || _SelectedReference == TrackingTypes.SmartPost)
                                    {

                                    }
                                    else
                                    {
                                        spodGroup = _SelectedAccount.AccountNumber;
                                    }

                                }
                        }

                        ITransactionStore store = _container.Resolve<ITransactionStore>();
                        if (store == null)
                        {
                            Message m = new Message { Title = "Transaction Store Missing", MessageContents = "The Transaction Store is missing, please verify the module is in the framework." };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                        else
                        {


                            // The provider is only checked for presence here. ThreadedSPOD does
                            // the downloading.
                            IDownloadSPOD provider = (IDownloadSPOD)store.ResolveTransacationProvider(typeof(IDownloadSPOD));
                            if (provider == null)
                            {
                                Message m = new Message { Title = "SPOD Service Missing", MessageContents = "The tracking module is missing, please verify the module is in the framework." };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                            else
                            {
                                OpenStatusEvent statusPayload = new OpenStatusEvent
                                {
                                    AllowCancel = true,
                                    JobGUID = _processID,
                                    Message = "Downloading SPODs",
                                    Title = "Downloading SPODs"
                                };
                                _eventaggregator.GetEvent<StatusDialogOpen>().Publish(statusPayload);
                                // Subscribed for this run only. The completion handler
                                // unsubscribes it again.
                                _eventaggregator.GetEvent<StatusDialogUserRequestedClose>().Subscribe(SPODHandleCancel);
                                _spodDownload = new ThreadedSPOD(_eventaggregator, _container, _logger, NumberOfThreads);
                                _spodDownload.TrackingStarted += new EventHandler<TrackCompletedEventArgs>(_spodDownload_TrackingStarted);
                              
                                List<SPODData> data = new List<SPODData>();

                                // Only a DataGrid parameter supplies rows. With any other
                                // parameter, the run starts with an empty list.
                                if (param != null && param is DataGrid)
                                {
                                    DataGrid grid = (DataGrid)param;

                                    foreach (object o in grid.SelectedItems)
                                    {
                                        if (o is TrackResultItem)
                                        {
                                            TrackResultItem item = (TrackResultItem)o;
                                            SPODData d = new SPODData();
                                            d.TrackingNumber = item.Item.TrackingNumber;
                                            d.ShipDate = item.Item.ShipDate;
                                            d.SPODGroup = spodGroup;
                                            // A row without a unique identifier sends "" instead
                                            // of null.
                                            d.UniqueID = item.Item.UniqueIdentifier == null ? "" : item.Item.UniqueIdentifier;

                                            //freight documents are handled separately
                                            if (item.Item.CarrrierCode.ToUpper() != PriraVikCarrier.FDXF.ToString())
                                            {
                                                data.Add(d);
                                            }
                                        }
                                    }
                                }

                                var bgWorker = new BackgroundWorker();
                                bgWorker.WorkerReportsProgress = true;
                                bgWorker.WorkerSupportsCancellation = true;

                                bgWorker.DoWork += (s1, args) =>
                                {
                                    // Runs on the worker thread. The completion handler reads
                                    // _spodDownload.results once this call returns.
                                    _spodDownload.StartProcessing(data.ToArray(), path, _webServieSettings, SingleFileSPODs);
                                };

                                bgWorker.RunWorkerCompleted += (s1, args) =>
                                {


                                    SPODDisplayViewModel popup = _container.Resolve<SPODDisplayViewModel>();
                                    List<File> spodFiles = new List<File>();       //1 file per tracking number
                                    List<File> spodFilesTemp = new List<File>();   //1 file per tracking number OR master file

                                    // Marks the first grid row with each reply's tracking number
                                    // as downloaded, with its file path, and swallows any error
                                    // doing so. Only files that exist on disk go into the viewer
                                    // list.
                                    foreach (SPODReply item in _spodDownload.results)
                                    {
                                        try
                                        {
                                            if (Items.Where(k => k.Item.TrackingNumber == item.TrackingNumber).Count() > 0)
                                            {
                                                Items.Where(k => k.Item.TrackingNumber == item.TrackingNumber).ToArray()[0].Item.SignatureProofOfDelivery.Path = item.Path;
                                                Items.Where(k => k.Item.TrackingNumber == item.TrackingNumber).ToArray()[0].Item.SignatureProofOfDelivery.Downloaded = true;
                                                Items.Where(k => k.Item.TrackingNumber == item.TrackingNumber).ToArray()[0].Item.SignatureProofOfDelivery.DownloadStatus = "SPOD Downloaded";
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                        }
                                        File temp = new File();
                                        temp.FileName = item.Path;
                                        temp.Name = item.TrackingNumber;
                                        if (System.IO.File.Exists(item.Path))
                                            spodFiles.Add(temp);
                                        try
                                        {
                                            PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(temp.FileName);
                                        }
                                        catch (Exception e)
                                        {

                                        }
                                    }


                                    //create a file that is in the order of the UI
                                    //no need to check if they exist - if they don't they are removed before we get the file back
                                    foreach (SPODData spod in data)
                                    {
                                        // Puts the files in the order the rows were selected,
                                        // matching each row by its tracking number appearing in
                                        // the file name.
                                        for (int fileIndex = 0; fileIndex < spodFiles.Count; fileIndex++)
                                        {
                                            File f = spodFiles[fileIndex];
                                            if (f.FileName.Contains(spod.TrackingNumber)) spodFilesTemp.Add(spodFiles[fileIndex]);

                                        }
                                    }


                                    // Merging needs more than one file. The merged PDF follows
                                    // selection order and goes first in the viewer as "ALL", so
                                    // three files show as four entries.
                                    if ((SingleFileSPODs) && (spodFiles.Count > 1))
                                    {
                                        List<string> temp = new List<string>();
                                        foreach (SPODData spod in data)
                                        {
                                            for (int fileIndex = 0; fileIndex < spodFiles.Count; fileIndex++)
                                            {
                                                File f = spodFiles[fileIndex];
                                                if (f.FileName.Contains(spod.TrackingNumber))
                                                    temp.Add(spodFiles[fileIndex].FileName);
                                            }

                                        }

                                        string newFile = ConsolidateSPODs(_SPODDownloadPath, temp);
                                        if (newFile != "")
                                            spodFilesTemp.Insert(0, new File
                                            {
                                                FileName = newFile,
                                                Name = "ALL"
                                            });
                                    }


                                    
                                    //spodFilesTemp now holds the list to be viewed
                                    popup.Files = spodFilesTemp;

                                    popup.Caption = "SPOD Results";
                                   // The viewer opens only when there is at least one file. The
                                   // status dialog is closed either way.
                                   if (popup.Files.Count > 0)
                                    _eventaggregator.GetEvent<OpenPopupWindow>().Publish(popup);

                                    // Closes this run's status dialog and detaches the cancel
                                    // handler, so a later dialog's cancel does not reach this run.
                                    StatusCancel sc = new StatusCancel { JobGUID = _processID };
                                    _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(sc);
                                    _eventaggregator.GetEvent<StatusDialogUserRequestedClose>().Unsubscribe(SPODHandleCancel);

                                };
                                bgWorker.RunWorkerAsync();
                            }
                        }



                    }, param => true);
                }
                return _SPODCommand;
            }
        }
        /// <summary>
        /// Merges PDFs page by page into a new "ALL_" file in the folder and returns its path. A
        /// null list means every PDF in the folder, including merged files from earlier runs. A
        /// missing folder, including the default empty path, returns "". Any unreadable input file
        /// aborts the whole merge and also returns "".
        /// </summary>
        private string ConsolidateSPODs(string path = "", List<string> files = null)
        {
            if (!System.IO.Directory.Exists(path))
                return "";

            if (files == null)
                files = Directory.GetFiles(path, "*.pdf").ToList();




            // Named with the date and the 12-hour time to the second.
            string newfilename = path + "\\"+ "ALL_" + DateTime.Now.ToString("yyyyMMdd_hhmmss") + ".pdf";
            

                try
                {
                    using (PdfSharp.Pdf.PdfDocument outPdf = new PdfSharp.Pdf.PdfDocument())
                    {
                        foreach (String f in files)
                        {
                            // Import mode is the PdfSharp open mode that allows pages to be copied
                            // into another document.
                            using (PdfSharp.Pdf.PdfDocument inPdf = PdfSharp.Pdf.IO.PdfReader.Open(f, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                            {
                                for (int i = 0; i < inPdf.PageCount; i++)
                                {
                                    outPdf.AddPage(inPdf.Pages[i]);
                                }
                            }
                        }

                        // The new file is saved only after every input has been copied, so a
                        // failure above leaves no partial file behind.
                        outPdf.Save(newfilename);
                        try
                        {
                            PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(newfilename);
                        }
                        catch (Exception e)
                        {

                        }
                    }
                }
                catch (Exception e)
                {

                    return "";
                }

            return newfilename;
        }


        /// <summary>
        /// Raised by the SPOD worker threads. UpdateStatus moves the text onto the dispatcher.
        /// </summary>
        private void _spodDownload_TrackingStarted(object sender, TrackCompletedEventArgs e)
        {
            UpdateStatus("Downloading: " + e.TrackingNumber, _processID);
        }

        private ICommand _ShipAlertCommand;
        /// <summary>
        /// Opens the ship-alert popup prefilled with the sender's contact and email. Nothing is
        /// sent here. svm_PropertyChanged does the sending when the popup's WindowState changes and
        /// SendOkay is set. Each execution resolves a popup and attaches the handler to it.
        /// </summary>
        public ICommand ShipAlertCommand
        {
            get
            {
                if (_ShipAlertCommand == null)
                {
                    _ShipAlertCommand = new RelayCommand(
                    param =>
                    {
                        if (Items != null)
                        {
                            ShipAlertViewModel svm = _container.Resolve<ShipAlertViewModel>();
                            svm.SendOnClose = false;
                            svm.PropertyChanged += svm_PropertyChanged;

                            ICurrentSender s;
                            s = _container.Resolve<ICurrentSender>();
                            if (s != null)
                                if (s.CurrentSender != null)
                                {
                                    svm.Name = s.CurrentSender.Contact;
                                    svm.Email = s.CurrentSender.Email.Address;
                                }


                            EventAggregator.GetEvent<OpenPopupWindow>().Publish(svm);
                        }



                    }, param => true);
                }
                return _ShipAlertCommand;
            }
        }

        /// <summary>
        /// Sends the ship alert once the popup's WindowState changes with SendOkay set. It turns
        /// the popup data into one TrackingNotification template, clones it for each row whose
        /// Selected flag is set, runs ThreadedShipAlert on a worker under a cancellable status
        /// dialog, and on completion shows every error returned.
        /// </summary>
        void svm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //listening to window size to determine when the popup closes
            if (e.PropertyName == "WindowState")
            {
                if (sender is ShipAlertViewModel)
                {
                    ShipAlertViewModel result = (ShipAlertViewModel)sender;
                    if (result.SendOkay)
                    {
                        TrackingNotification tracknote = ConvertShipAlerts.Convert(result.GetData());
                        // Replaces the shared process id, so the status dialog and cancel handler
                        // for this send are tied to it.
                        _processID = Guid.NewGuid().ToString();

                        ITransactionStore store = _container.Resolve<ITransactionStore>();
                        if (store == null)
                        {
                            Message m = new Message { Title = "Transaction Store Missing", MessageContents = "The Transaction Store is missing, please verify the module is in the framework." };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                        else
                        {


                            // Only checked for presence, as in SPODCommand. ThreadedShipAlert
                            // makes the requests.
                            IDownloadSPOD provider = (IDownloadSPOD)store.ResolveTransacationProvider(typeof(IDownloadSPOD));
                            if (provider == null)
                            {
                                Message m = new Message { Title = "ShipAlert Service Missing", MessageContents = "The tracking module is missing, please verify the module is in the framework." };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                            else
                            {
                                OpenStatusEvent statusPayload = new OpenStatusEvent
                                {
                                    AllowCancel = true,
                                    JobGUID = _processID,
                                    Message = "Requesting Tracking Notification",
                                    Title = "Requesting Tracking Notification"
                                };
                                _eventaggregator.GetEvent<StatusDialogOpen>().Publish(statusPayload);
                                _eventaggregator.GetEvent<StatusDialogUserRequestedClose>().Subscribe(ShipAlertHandleCancel);
                                _threadedShipAlert = new ThreadedShipAlert(_eventaggregator, _container, _logger, NumberOfThreads);
                                _threadedShipAlert.TrackingStarted += new EventHandler<TrackCompletedEventArgs>(_threadedShipAlert_TrackingStarted);

                                List<TrackingNotification> data = new List<TrackingNotification>();

                                if (_Items != null)
                                {
                                    // Uses each row's Selected flag, which SelectAllCommand sets,
                                    // not the DataGrid selection.
                                    foreach (TrackResultItem item in _Items.Where(k => k.Selected == true))
                                    {

                                        // Each row gets a clone of the template with its own
                                        // tracking number and ship date.
                                        TrackingNotification d = (TrackingNotification)tracknote.Clone();
                                        d.TrackingNumber = item.Item.TrackingNumber;
                                        d.ShipDate = item.Item.ShipDate;
                                        data.Add(d);

                                    }
                                }

                                var bgWorker = new BackgroundWorker();
                                bgWorker.WorkerReportsProgress = true;
                                bgWorker.WorkerSupportsCancellation = true;

                                bgWorker.DoWork += (s, args) =>
                                {
                                    _threadedShipAlert.StartProcessing(data.ToArray(), _webServieSettings);
                                };

                                bgWorker.RunWorkerCompleted += (s, args) =>
                                {

                                    // Collects one line per failed reply, such as "123 ERROR:
                                    // message". The message box appears only when at least one
                                    // reply failed.
                                    string er = "";
                                    foreach (TrackingNotificationReply item in _threadedShipAlert.results)
                                    {
                                        if (item.Error)
                                            er += item.TrackingNumber + " ERROR: " + item.Message + "\n";
                                    }

                                    if (er.Length > 0)
                                    {
                                        Message m = new Message();
                                        m.Title = "ShipAlert Error";
                                        m.MessageContents = er;

                                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                    }



                                    StatusCancel sc = new StatusCancel { JobGUID = _processID };
                                    _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(sc);
                                    _eventaggregator.GetEvent<StatusDialogUserRequestedClose>().Unsubscribe(ShipAlertHandleCancel);

                                };
                                bgWorker.RunWorkerAsync();
                            }
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Raised by the ship-alert worker threads. The text reaches the screen through the
        /// dispatcher.
        /// </summary>
        private void _threadedShipAlert_TrackingStarted(object sender, TrackCompletedEventArgs e)
        {
            UpdateStatus("Requesting: " + e.TrackingNumber, _processID);
        }

        private ICommand _ExportCommand;
        /// <summary>
        /// Exports every grid row, not just the selected ones, as TrackReply objects, along with
        /// the batch import fields so those columns can be included.
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(
                    param =>
                    {
                        
                        List<object>  exportData = new List<object>();
                        foreach (TrackResultItem t in Items)
                        {
                            exportData.Add(t.Item);
                        }

                        ExportEvent payload = new ExportEvent();
                        payload.DataTableToExport = null;
                        payload.ExportObjectType = ExportEvent.ExportTypes.ExportObjectList;
                        payload.ExportType = typeof(TrackReply);
                        payload.ItemsToExport = exportData;
                        payload.AdditionalExportFields = BatchInfo.ImportValuesToExportOrPrint; 
                        payload.ItemToExport = null;
                        _eventaggregator.GetEvent<ExportRequested>().Publish(payload);

               
                    }, param => true);
                }
                return _ExportCommand;
            }
        }

        private ICommand _QuickExportCommand;
        /// <summary>
        /// Flattens every grid row into a QuickExport record on the calling thread. A worker then
        /// builds a DataTable and writes it in the chosen format into a PriraVikExport folder under
        /// the Personal folder, and the file is opened afterwards. A status dialog covers the work,
        /// and an empty grid ends with a "No shipment results to export" message.
        /// </summary>
        public ICommand QuickExportCommand
        {
            get
            {
                if (_QuickExportCommand == null)
                {
                    _QuickExportCommand = new RelayCommand(
                    param =>
                    {
                        // Quick export also takes the shared process id, replacing the one of any
                        // earlier run.
                        _processID = Guid.NewGuid().ToString();
                        var statusPayload = new OpenStatusEvent
                        {
                            AllowCancel = false,
                            JobGUID = _processID,
                            Message = "Quick Export",
                            Title = "Creating file"
                        };
                        _eventaggregator.GetEvent<StatusDialogOpen>().Publish(statusPayload);

                        List<QuickExport> exportData = new List<QuickExport>();
                        foreach (TrackResultItem t in Items)
                        {
                            // Sender and recipient are "person | company", and ExceptionScans
                            // joins the five exception scans with two spaces.
                            QuickExport quickitem = new QuickExport
                            {
                                Delivered = t.Item.Delivered,
                                TrackingNumber = t.Item.TrackingNumber,
                                MasterTrackingNumber = t.Item.MasterTrackingNumber,
                                ShipDate = t.Item.ShipDateString,
                                PickupDate = t.Item.PickupDateString,
                                ActualDeliveryDate = t.Item.ActualDeliveredDateString,
                                ServiceType = t.Item.ServiceType,
                                Status = t.Item.Status.FormattedScan,
                                SignBy = t.Item.SignBy,
                                Sender = t.Item.Sender.PersonName + " | " + t.Item.Sender.CompanyName,
                                Recipient = t.Item.Recipient.PersonName + " | " + t.Item.Recipient.CompanyName,
                                Weight = t.Item.Weight.ToString(),
                                DeliveryLocation = t.Item.DeliveryLocation,
                                ShipperAddress1 = t.Item.Shipper.Address1,
                                ShipperAddress2 = t.Item.Shipper.Address2,
                                ShipperCity = t.Item.Shipper.City,
                                ShipperState = t.Item.Shipper.State,
                                ShipperCountry = t.Item.Shipper.CountryCode,
                                ShipperZip = t.Item.Shipper.PostalCode,
                                Address1 = t.Item.Destination.Address1,
                                Address2 = t.Item.Destination.Address2,
                                City = t.Item.Destination.City,
                                State = t.Item.Destination.State,
                                Country = t.Item.Destination.CountryCode,
                                Zip = t.Item.Destination.PostalCode,
                                Residential = t.Item.Destination.Residential,
                                Reference = t.Item.References.CUSTOMER_REFERENCE,
                                PONumber = t.Item.References.PURCHASE_ORDER,
                                Invoice = t.Item.References.INVOICE,
                                Department = t.Item.References.DEPARTMENT,
                                Identifers = t.Item.References.Identifiers,
                                IsImageAvailable = t.Item.SignatureProofOfDelivery.Available,
                                ExceptionScans = t.Item.Scans.Exception1.FormattedScan + "  " + t.Item.Scans.Exception2.FormattedScan + "  " + t.Item.Scans.Exception3.FormattedScan + "  " + t.Item.Scans.Exception4.FormattedScan + "  " + t.Item.Scans.Exception5.FormattedScan,
                                AllScans = t.Item.AllScans,
                                ImportValuesToExportOrPrint = t.Item.ImportValuesToExportOrPrint
                            };

                            exportData.Add(quickitem);
                        }

                        string _QuickExportPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PriraVikExport\\";
                        CreateFolder(_QuickExportPath);
                        // Set on the worker when ConvertToDataTable returns null, which happens
                        // for an empty grid or a conversion error. The completion handler reads
                        // it.
                        Boolean dtEmpty = false;

                        var bgWorker = new BackgroundWorker
                        {
                            WorkerReportsProgress = true, 
                            WorkerSupportsCancellation = true
                        };
                        string _QuickExportFullPath = "";
                        bgWorker.DoWork += (s, args) =>
                        {

                            DataTable dt = ConvertToDataTable(exportData);
                            if (dt != null)
                            {

                                // The format is read when the worker runs, from the value the
                                // SelectedQuickExport setter stored.
                                switch (SelectedQuickExport)
                                {
                                    case QuickExportType.None:
                                        //none of these options
                                        break;
                                    case QuickExportType.XLSX:
                                        // File names carry the date and the 12-hour time to the
                                        // minute.
                                        _QuickExportFullPath = _QuickExportPath + DateTime.Now.ToString("yyyyMMdd_hhmm") + "_quickExport.xlsx";
                                        CreateAndDisplayExcel(_QuickExportFullPath, dt);

                                        break;
                                    case QuickExportType.XLS:
                                        _QuickExportFullPath = _QuickExportPath + DateTime.Now.ToString("yyyyMMdd_hhmm") + "_quickExport.xls";
                                        CreateAndDisplayExcel(_QuickExportFullPath, dt);

                                        break;
                                    case QuickExportType.CSV:
                                        _QuickExportFullPath = _QuickExportPath + DateTime.Now.ToString("yyyyMMdd_hhmm") + "_quickExport.csv";

                                        // CSV files are written directly and opened in Notepad
                                        // rather than the default program.
                                        DataTableToCsv(dt, _QuickExportFullPath);

                                        try
                                        {
                                            System.Diagnostics.Process.Start("notepad.exe", _QuickExportFullPath);
                                        }
                                        catch (Exception ex)
                                        {
                                            Message m = new Message();
                                            m.Title = "Unable to open file with notepad";
                                            m.MessageContents = ex.ToString();
                                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                        }
                                        break;
                                    default:
                                        break;
                                }

                            }
                            else
                            {
                                dtEmpty = true;
                            }
                        };
                        bgWorker.RunWorkerCompleted += (s, args) =>
                        {
                            // Runs after the worker in every case and always closes the status
                            // dialog. The empty-grid message is added only when no table was
                            // built.
                            if (dtEmpty)
                            {
                                Message m = new Message();
                                m.Title = "Quick Export Empty";
                                m.MessageContents = "No shipment results to export";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                            StatusCancel sc = new StatusCancel { JobGUID = _processID };
                            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(sc);

                        };

                        bgWorker.RunWorkerAsync();
                    }, param => true);
                }
                return _QuickExportCommand;
            }
        }

        /// <summary>
        /// Writes the workbook through Excel interop, then opens it with whatever program the shell
        /// associates with the extension.
        /// </summary>
        private void CreateAndDisplayExcel(string _QuickExportFullPath, DataTable dt)
        {
            DataTableToXLS(dt, _QuickExportFullPath);

            try //Open the excel worksheet
            {   
                //this will start the default program - which is Excel in most cases
                System.Diagnostics.Process.Start(_QuickExportFullPath);
            }
            catch (Exception ex)
            {
                Message m = new Message();
                m.Title = "Unable to open file - may not have Excel installed";
                m.MessageContents = ex.ToString();
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }

        /// <summary>
        /// Writes the table into a new workbook through Excel COM automation. The application is
        /// created from a fixed COM class id, a sheet named after the table ("QuickExport") is
        /// added, and the headers go in row 1 with the data below. The workbook is then saved to
        /// the path, closed and the application quit. Any error is shown in a message.
        /// </summary>
        private void DataTableToXLS(DataTable dt, string fullpath)
        {
            try
            {
                DataSet dataSet = new DataSet();
                // A DataTable can belong to only one DataSet, so the table passed in must not
                // already be in another one.
                dataSet.Tables.Add(dt);


              Microsoft.Office.Interop.Excel.Application excel = (Microsoft.Office.Interop.Excel.Application)System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                Microsoft.Office.Interop.Excel.Workbook workbook = excel.Workbooks.Add(System.Type.Missing);

                foreach (System.Data.DataTable table in dataSet.Tables)
                {
                    //Add new worksheet
                    Worksheet sheet = (Worksheet)workbook.Sheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                    sheet.Name = table.TableName;

                    //Formatted as text
                    Microsoft.Office.Interop.Excel.Range range = sheet.Cells;
                    // "@" is Excel's text number format. Every cell is set to it before writing,
                    // so values such as long tracking numbers stay as typed text instead of being
                    // converted to numbers.
                    range.NumberFormat = "@";

                    //For column headers in the excel, Proper formatted as text
                    for (int Idx = 1; Idx < table.Columns.Count + 1; Idx++)
                    {
                        sheet.Cells[1, Idx].NumberFormat = "@";

                        // Excel cells are indexed from 1, so column Idx of the sheet takes table
                        // column Idx - 1.
                        sheet.Cells[1, Idx] = table.Columns[Idx - 1].ColumnName;
                    }

                    for (int Idx = 0; Idx < table.Rows.Count; Idx++)
                    {
                        for (int j = 0; j < table.Columns.Count; j++)
                        {
                            // Data row 0 goes to sheet row 2, directly under the header row. Each
                            // value is written as its ToString text.
                            sheet.Cells[Idx + 2, j + 1] = table.Rows[Idx].ItemArray[j].ToString();
                        }
                    }

                    // The table is saved in the format implied by the file extension. There is a
                    // single table here, so this runs once.
                    workbook.SaveAs(fullpath, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                  System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange,
                                  System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                }
                workbook.Close(System.Type.Missing, System.Type.Missing, System.Type.Missing);
                excel.Quit();

            }
            catch (Exception ex)
            {
                Message m = new Message();
                m.Title = "Writing to Excel Error";
                m.MessageContents = ex.ToString();
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }


        /// <summary>
        /// Writes a header line of column names and one line per row. Both use the ToString text of
        /// each value joined by commas, written as is, and any error is shown as a message.
        /// </summary>
        private void DataTableToCsv(DataTable dt, string fullpath)
        {

            try
            {
                using (StreamWriter sw = new StreamWriter(fullpath))
                {


                    sw.WriteLine(string.Join(",", dt.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName)));
                    foreach (DataRow dr in dt.Rows)
                    {
                        sw.WriteLine(string.Join(",", dr.ItemArray));
                    }

                }
            }
            catch (Exception ex)
            {
                Message m = new Message();
                m.Title = "Writing to CSV Error";
                m.MessageContents = ex.ToString();
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }


        /// <summary>
        /// Builds the export table. The first item supplies the column layout: its import values
        /// come first, then every public property except the import-value map. Rows follow in list
        /// order. Returns null for an empty list and for any error, which is also shown.
        /// </summary>
        private DataTable ConvertToDataTable(List<QuickExport> quickExportList)
        {
            DataTable dt = new DataTable();

             try
             {
            dt.TableName = "QuickExport";


            if (quickExportList.Count > 0)
            {
                //add import values from the first item
                if (quickExportList[0].ImportValuesToExportOrPrint.Count > 0)
                {
                    foreach (KeyValuePair<string, object> valueItem in quickExportList[0].ImportValuesToExportOrPrint)
                    {
                        string headerText = valueItem.Key;
                        // Only the "⇒" form is shortened here: "Orders⇒Ref" becomes the column
                        // "Ref.". The trailing dot is added to every import column, and it keeps
                        // these names apart from property columns with the same text.
                        if (headerText.Contains("⇒"))
                        {
                            headerText = headerText.Replace("⇒", ".");
                            headerText = headerText.Split(Convert.ToChar("."))[1];
                            dt.Columns.Add(new DataColumn(headerText + ".", typeof(string)));
                        }
                        else
                        { 
                            dt.Columns.Add(new DataColumn(valueItem.Key + ".", typeof(string))); 
                        }
                    }
                }

                //add normal properties values from the first item
                foreach (PropertyInfo prop in quickExportList[0].GetType().GetProperties())
                {
                    if (!prop.Name.ToUpper().Contains("IMPORTVALUESTOEXPORT")) //we don't want to export this
                    {
                        // Every exported QuickExport property must carry a DescriptionAttribute.
                        // Without one, GetDescription throws, and the whole conversion returns
                        // null.
                        string descript = GetDescription<QuickExport>(prop.Name);
                        if (descript != null)
                        {
                            dt.Columns.Add(new DataColumn(descript, prop.PropertyType));
                        }
                        else
                        {
                            dt.Columns.Add(new DataColumn(prop.Name, prop.PropertyType));
                        }
                    }
                }


                foreach (QuickExport exItem in quickExportList)
                {
                    DataRow dr = dt.NewRow();

                    //add import values as data in the right order
                    if (quickExportList[0].ImportValuesToExportOrPrint.Count > 0) //use the first item to determine if no values available
                    {
                        foreach (KeyValuePair<string, object> valueItem in exItem.ImportValuesToExportOrPrint)
                        {
                            string headerText = valueItem.Key;
                            if (headerText.Contains("⇒"))
                            {
                                headerText = headerText.Replace("⇒", ".");
                                headerText = headerText.Split(Convert.ToChar("."))[1];
                                headerText = headerText + ".";
                                dr[headerText] = valueItem.Value;
                            }
                            else
                            {
                                headerText = valueItem.Key + ".";
                                dr[headerText] = valueItem.Value;
                            }
                        }

                        //add normal properties values from the first item
                        foreach (PropertyInfo prop in exItem.GetType().GetProperties())
                        {
                            if (!prop.Name.ToUpper().Contains("IMPORTVALUESTOEXPORT")) //we don't want to export this
                            {
                                string descript = GetDescription<QuickExport>(prop.Name);
                                if (descript != null)
                                {
                                    // Property values are read by name and stored under the same
                                    // column header chosen when the columns were built.
                                    dr[descript] = exItem.GetType().GetProperty(prop.Name).GetValue(exItem, null);
                                }
                                else
                                {
                                    dr[prop.Name] = exItem.GetType().GetProperty(prop.Name).GetValue(exItem, null);
                                }
                            }
                        }

                        // Import values, when present, fill the row first, then the properties.
                        // Only the import step differs between this branch and the one below.
                        dt.Rows.Add(dr);
                    }
                    else
                    {
                        //add normal properties values from the first item
                        foreach (PropertyInfo prop in exItem.GetType().GetProperties())
                        {
                            if (!prop.Name.ToUpper().Contains("IMPORTVALUESTOEXPORT")) //we don't want to export this
                            {
                                string descript = GetDescription<QuickExport>(prop.Name);
                                if (descript != null)
                                {
                                    dr[descript] = exItem.GetType().GetProperty(prop.Name).GetValue(exItem, null);
                                }
                                else
                                {
                                    dr[prop.Name] = exItem.GetType().GetProperty(prop.Name).GetValue(exItem, null);
                                }
                            }
                        }

                        // Without import values on the first item, rows hold property values only.
                        dt.Rows.Add(dr);
                    }
                }
            }
            else
            {
                return null;
            }

            return dt;
             }
             catch (Exception ex)
             {
                 Message m = new Message();
                 m.Title = "Quick Export Error";
                 m.MessageContents = ex.ToString();
                 _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                 return null;
             }
        }



        /// <summary>
        /// Returns the Description attribute text of the named QuickExport property, inherited
        /// attributes included. An unknown property name or a missing attribute makes it throw.
        /// </summary>
        public string GetDescription<T>(string prop)
        {
            PropertyInfo pinfo = typeof(QuickExport).GetProperty(prop);
            Attribute attr = pinfo.GetCustomAttribute(typeof(System.ComponentModel.DescriptionAttribute), true);
            System.ComponentModel.DescriptionAttribute xmlAttr = (System.ComponentModel.DescriptionAttribute)attr;
            string result = xmlAttr.Description;
            return result;
        }

        private ICommand _PrintCommand;
        /// <summary>
        /// Sends every grid row to the print handler as TrackReply objects, with the batch import
        /// fields, in the same shape as ExportCommand.
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                {
                    _PrintCommand = new RelayCommand(
                    param =>
                    {
                        PrintEvent payload = new PrintEvent();
                        payload.DataTableToExport = null;
                        List<object> selectedData = new List<object>();
                        foreach (TrackResultItem t in Items)
                        {
                            selectedData.Add(t.Item);
                        }
                        payload.ExportType = typeof(TrackReply);
                        payload.ItemToExport = null;
                        payload.ItemsToExport = selectedData;
                        payload.PrintObjectType = PrintEvent.PrintTypes.PrintObjectList;
                        payload.AdditionalExportFields = BatchInfo.ImportValuesToExportOrPrint; 

                        _eventaggregator.GetEvent<PrintRequested>().Publish(payload);

                    }, param => true);
                }
                return _PrintCommand;
            }
        }


        private ICommand _BatchCommand;
        /// <summary>
        /// Opens the batch editor limited to the tracking grouping id, then clears the screen.
        /// </summary>
        public ICommand BatchCommand
        {
            get
            {
                if (_BatchCommand == null)
                {
                    _BatchCommand = new RelayCommand(
                    param =>
                    {
                        EditBatchPayload payload = new EditBatchPayload();
                        payload.AllowedGroupingIDs.Add("TrackingGroup_1C9A937A-A850-454A-95EA-D37A4C991E2D");
                        _eventaggregator.GetEvent<EditBatchesByGroupingIDEvent>().Publish(payload);

                        Clear();

                    }, param => true);
                }
                return _BatchCommand;
            }
        }
        private ICommand _SelectAllCommand;
        /// <summary>
        /// Sets every row's Selected flag, the flag the ship-alert send reads.
        /// </summary>
        public ICommand SelectAllCommand
        {
            get
            {
                if (_SelectAllCommand == null)
                {
                    _SelectAllCommand = new RelayCommand(
                    param =>
                    {
                        if (Items != null)
                        {
                            foreach (TrackResultItem c in Items)
                            {
                                c.Selected = true;
                            }
                        }

                    }, param => true);
                }
                return _SelectAllCommand;
            }
        }



        private ICommand _ClearCommand;
        /// <summary>
        /// Same reset as the constructor's final step, including the profile reset.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                    param =>
                    {
                        Clear();

                    }, param => true);
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Resets the search inputs to the current defaults, removes the dynamic batch columns and
        /// clears the grid. It finishes with LoadUserProfile(-1), so the default fields are reset
        /// after they have been applied.
        /// </summary>
        private void Clear()
        {
            // Setting false and then true gives the view a change to react to even when the field
            // was already focused.
            IDFocused = false;
            TrackingNumbers = "";
            // The first account is the "Select Third Party Account" placeholder once accounts have
            // loaded.
            if (_Accounts != null && _Accounts.Count > 0)
                SelectedAccount = _Accounts[0];
            SelectedDate = DateTime.Now;
            SelectedDateRange = _defaultDays;
            ScanDetails = _defaultDetailScans;
            SelectedReference = _defaultSearchType;
            IDFocused = true;
            PostalCode = "";
            // Needs exactly one country with code "US", as LoadCountryList does.
            Country = Countries.Single(k => k.Code == "US");
            ReferenceTrackingType = ReferenceTrackingType.None;

            // Removed while the first row still exists, because its import values supply the
            // headers.
            if (Items.Count > 0)
            {
                RemoveImportedColumns(Items[0].Item.ImportValues);
            }

            // Clears in place. The bound collection stays the same, and RowCount becomes "0 rows".
            Items.Clear();
            BatchInfo = new BatchResultsGridInformation();

            TrackByThirdPartyAccount = false;
            // Back to None without starting an export, because the setter only exports for other
            // values.
            SelectedQuickExport = QuickExportType.None;

            LoadUserProfile(-1);
        }

        private bool _IDFoucsed;
        /// <summary>
        /// Toggled by Clear to move focus back to the identifier input.
        /// </summary>
        public bool IDFocused
        {
            get
            {
                return _IDFoucsed;
            }
            set
            {
                _IDFoucsed = value;
                OnPropertyChanged("IDFocused");
            }
        }


        private ICommand _TrackCommand;
        /// <summary>
        /// Asks for the full tracking view of one string identifier. A null parameter does nothing.
        /// </summary>
        public ICommand TrackCommand
        {
            get
            {
                if (_TrackCommand == null)
                {
                    _TrackCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null)
                            {
                                string track = (string)param;

                                TrackShipmentEventArgs payload = new TrackShipmentEventArgs();
                                payload.TrackingNumber = (string)param;
                                // The PELVAVIO flag follows the search type currently selected on the
                                // screen, not the type the row was found with.
                                if (SelectedReference == TrackingTypes.PELVAVIO)
                                    payload.IsPELVAVIO = true;
                                else
                                    payload.IsPELVAVIO = false;

                                _eventaggregator.GetEvent<TrackPackageRequested>().Publish(payload);
                            }
                        }, param => true);
                }
                return _TrackCommand;
            }
        }

        private ICommand _ViewImageCommand;
        /// <summary>
        /// Shows the SPOD of one grid row. The order of preference is explained inside the
        /// branches.
        /// </summary>
        public ICommand ViewImageCommand
        {
            get
            {
                if (_ViewImageCommand == null)
                {
                    _ViewImageCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null)
                            {
                                if (param is TrackResultItem)
                                {
                                    TrackResultItem item = (TrackResultItem)param;
                                    if (item == null || item.Item == null)
                                    {
                                        Message m = new Message
                                        {
                                            Title = "Download Error",
                                            MessageContents = "Your formatted message contents"
                                        };
                                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                    }
                                    else if (item.Item.SignatureProofOfDelivery.Downloaded && item.Item.SignatureProofOfDelivery.Path != null && System.IO.File.Exists(item.Item.SignatureProofOfDelivery.Path))
                                    {
                                        // Order of preference: an already downloaded local file,
                                        // then the PELVAVIO POD URL for PELVAVIO searches, then the general
                                        // SPOD download.
                                        SPODDisplayViewModel popup = _container.Resolve<SPODDisplayViewModel>();
                                        List<File> files = new List<File>();
                                        File temp;
                                        temp= new File();
                                        temp.FileName = item.Item.SignatureProofOfDelivery.Path;
                                        temp.Name = item.Item.TrackingNumber; 
                                        
                                        if (System.IO.File.Exists(item.Item.SignatureProofOfDelivery.Path))
                                            files.Add(temp);
                                        popup.Files = files;
                                        popup.Caption = "SPOD Results";
                                        _eventaggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                                    }
                                    else if (item.Item.PODUrl != null && item.Item.PODUrl != "" && SelectedReference == TrackingTypes.PELVAVIO)
                                    {
                                        // Starts the download and returns at once, so the message
                                        // appears before the file has finished saving.
                                        GetPelvavioPOD(item.Item.PODUrl, item.Item.TrackingNumber);
                                        Message m = new Message
                                        {
                                            Title = "PELVAVIO SPOD ",
                                            MessageContents = "POD document was saved to " + _SPODDownloadPath + Environment.NewLine
                                        };
                                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                    }
                                    else
                                    {
                                        SPODCommand.Execute(null);
                                    }
                                }
                            }
                        }, param => true);
                }
                return _ViewImageCommand;
            }
        }

        /// <summary>
        /// Starts saving a PELVAVIO POD from its URL into the SPOD folder and returns without waiting.
        /// Errors raised while starting are shown and logged.
        /// </summary>
        private void GetPelvavioPOD(string podUrl, string trkNbr)
        {
            try
            {
                // The request is used here only to carry the proxy setting over to the WebClient
                // that performs the download.
                WebRequest request = WebRequest.Create(podUrl);

                // Settings are read fresh for each download, but SetProxy checks ProxyEnabled on
                // the settings cached at construction.
                WSSettings webSvcSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings.GetSettings(this._container);
                SetProxy(request, webSvcSettings);

                request.Timeout = 65000; //65 seconds in miliseconds
                WebClient wc = new WebClient();
                wc.Proxy = request.Proxy;
                Thread thr = new Thread(() => 
                {
                    Uri url = new Uri(podUrl); 
                    // The file is saved as the tracking number plus ".pdf" in the SPOD folder.
                    wc.DownloadFileAsync(url, _SPODDownloadPath + trkNbr + ".pdf");
                }
                );
                thr.Start();
            }
            catch (Exception ex)
            {
                Message m = new Message
                {
                    Title = "Error- TrackingViewModel: GetPelvavioPOD ",
                    MessageContents = ex.Message
                };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                _logger.Log(ex.ToString(), "Tracking", Priority.High, 0, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Applies the proxy of the settings passed in, but only when the settings cached at
        /// construction have the proxy enabled.
        /// </summary>
        private void SetProxy(WebRequest webRequest, WSSettings wsSettings)
        {
            if (_webServieSettings.ProxyEnabled)
            {
                webRequest.Proxy = wsSettings.Proxy;
            }
        }
        private ICommand _TrackLANNEVELCommand;
        /// <summary>
        /// Asks for a LANNEVEL tracking view of one identifier. A null parameter does nothing.
        /// </summary>
        public ICommand TrackLANNEVELCommand
        {
            get
            {
                if (_TrackLANNEVELCommand == null)
                {
                    _TrackLANNEVELCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null)
                            {
                                string track = (string)param;

                                TrackShipmentEventArgs payload = new TrackShipmentEventArgs();
                                payload.TrackingNumber = (string)param;
                                // A multi-piece lookup request. IsPELVAVIO is left at its default.
                                payload.LANNEVELTracking = true;

                                _eventaggregator.GetEvent<TrackPackageRequested>().Publish(payload);
                            }
                        }, param => true);
                }
                return _TrackLANNEVELCommand;
            }
        }

        /// <summary>
        /// Validates and runs a direct search. It checks for the transaction store and tracking
        /// provider, parses the day range, picks the account by search type, and builds one
        /// TrackingData per identifier with its input position as Index. ThreadedTracking then runs
        /// on a worker, and on completion the replies are added to Items in input order. Any
        /// exception before the worker starts is shown as a tracking error.
        /// </summary>
        private void Track(string[] track)
        {
            try
            {
                _processID = Guid.NewGuid().ToString();
                // Items is cleared in place here, after SearchCommand has installed a fresh
                // collection.
                if (Items == null) Items = new ObservableCollection<TrackResultItem>();
                Items.Clear();

                ITransactionStore store = _container.Resolve<ITransactionStore>();
                if (store == null)
                {
                    Message m = new Message { Title = "Transaction Store Missing", MessageContents = "The Transaction Store is missing, please verify the module is in the framework." };
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }
                else
                {


                    // Checked only for presence. ThreadedTracking makes the requests.
                    ITrackShipment provider = (ITrackShipment)store.ResolveTransacationProvider(typeof(ITrackShipment));
                    if (provider == null)
                    {
                        Message m = new Message { Title = "Tracking Missing", MessageContents = "The tracking module is missing, please verify the module is in the framework." };
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    }
                    else
                    {
                        // TryParse overwrites the starting 15 even on failure. "+-15 Days" gives
                        // 15, and an unreadable label gives 0.
                        int searchDateRange = 15;
                        Int32.TryParse(_SelectedDateRange.Replace("+-","").Replace("Day","").Replace("s","").Trim(), out searchDateRange);

                        // Needs a selected account. The placeholder entry gives an empty number.
                        string accountNumber = _SelectedAccount.AccountNumber.Trim();

                        // Reference, freight, bill-of-lading and transportation searches need
                        // extra information. With no narrowing, the sender's account replaces the
                        // selected one. ThirdParty requires a chosen account, and Country requires
                        // both a country and a postal code. A missing value stops with a message
                        // before anything is sent.
                        if (SelectedReference == TrackingTypes.Freight ||
                            SelectedReference == TrackingTypes.ReferenceNumber ||
                            SelectedReference == TrackingTypes.Bol ||
                            SelectedReference == TrackingTypes.Transporation
                            )
                        {
                            if (ReferenceTrackingType == ReferenceTrackingType.None)
                            {
                                ICurrentSender currentSender = _container.Resolve<ICurrentSender>();
                                if (currentSender != null && currentSender.CurrentSender != null)
                                {
                                    accountNumber = currentSender.CurrentSender.AccountNumber;
                                }
                            }
                            else if (ReferenceTrackingType == ReferenceTrackingType.ThirdParty)
                            {
                                if (accountNumber == "")
                                {
                                    Message m = new Message();
                                    m.Title = "Information Missing";
                                    m.MessageContents = "Please select a Third Party Account";
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                    return;
                                }
                            }
                            else //country
                            {
                                if (Country.Code == "" || PostalCode == "")
                                {
                                    Message m = new Message();
                                    m.Title = "Information Missing";
                                    m.MessageContents = "Please enter a Postal Code";
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            // Other search types never send a postal code.
                            PostalCode = "";
                        }


                        // No identifiers after the split gives a message worded for the selected
                        // search type, and nothing is sent.
                        if (track.Count() == 0)
                        {
                            string s = "";
                            switch (SelectedReference)
                            {
                                case TrackingTypes.TrackingNumber:
                                    s = "Please enter one or more Tracking numbers";
                                    break;
                                case TrackingTypes.Transporation:
                                    s = "Please enter one or more Transportation Control numbers";
                                    break;
                                case TrackingTypes.ReferenceNumber:
                                    s = "Please enter one or more RMA numbers";
                                    break;
                                case TrackingTypes.Bol:
                                    s = "Please enter one or more Bill of Lading numbers";
                                    break;

                                case TrackingTypes.SmartPost:
                                    s = "Please enter one or more Multi-Piece Shipment numbers";
                                    break;
                                default:
                                    s = "Please enter one or more Reference items";
                                    break;
                            }

                            Message m = new Message();
                            m.Title = "Information Missing";
                            m.MessageContents = s;
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            return;
                        }


                        List<TrackingData> data = new List<TrackingData>();
                        int index = 0;
                        foreach (string s in track)
                        {
                            TrackingData temp = new TrackingData();
                            // Country searches send no account number unless UseSenderAccount
                            // supplies the sender's account.
                            if (ReferenceTrackingType != ReferenceTrackingType.Country)
                                temp.AccountNumber = accountNumber;

                            temp.DetailScans = ScanDetails;
                            temp.Identifier = s;
                            temp.IdentifierType = _SelectedReference;
                            temp.ShipDate = SelectedDate;
                            temp.DayRange = searchDateRange;
                            // Index records input order. The completion handler sorts the replies
                            // back into this order.
                            temp.Index = index;

                            if (ReferenceTrackingType == ReferenceTrackingType.Country)
                            {
                                temp.CountryCode = Country.Code;
                                temp.PostalCode = PostalCode;
                                if (UseSenderAccount)
                                {
                                    ICurrentSender currentSender = _container.Resolve<ICurrentSender>();
                                    if (currentSender != null && currentSender.CurrentSender != null)
                                    {
                                        temp.AccountNumber = currentSender.CurrentSender.AccountNumber;
                                    }
                                }
                            }
                            data.Add(temp);
                            index++;
                        }


                        // Subscribed before the worker starts. The completion handler unsubscribes
                        // it.
                        _eventaggregator.GetEvent<StatusDialogUserRequestedClose>().Subscribe(TrackingHandleCancel);
                        // A new tracker for each search. It stays in _tracker so CancelCommand and
                        // TrackingHandleCancel can reach it.
                        _tracker = new ThreadedTracking(_eventaggregator, _container, _logger, NumberOfThreads);
                        _tracker.TrackingStarted += new EventHandler<TrackCompletedEventArgs>(_tracker_TrackingStarted);

                        var bgWorker = new BackgroundWorker();
                        bgWorker.WorkerReportsProgress = true;
                        bgWorker.WorkerSupportsCancellation = true;

                        bgWorker.DoWork += (s, args) =>
                        {

                            BatchProgressBarVisible = true;
                            BatchProgressBarMessage = "Starting batch. Please Wait...";
                            // Runs on the worker thread. The completion handler reads
                            // _tracker.results after this call returns.
                            _tracker.StartProcessing(data.ToArray(), _webServieSettings);
                        };

                        /* The tracker threads have now completed, update the Items shown on screen */
                        bgWorker.RunWorkerCompleted += (s, args) =>
                        {
                            // Runs after the worker has finished. The progress bar is hidden
                            // before the rows are added.
                            BatchProgressBarVisible = false;
                            BatchProgressBarMessage = "Starting batch. Please Wait...";


                            List<TrackReply> results = _tracker.results.ToList();
                            try
                            {
                                // Sorting by Index restores input order. If sorting throws, the
                                // replies keep their arrival order.
                                results = results.OrderBy(k => k.Index).ToList();
                            }
                            catch (Exception ex)
                            {

                            }

                            string er = "";

                            foreach (TrackReply item in results)
                            {
                                if (item == null)
                                {
                                    er = er + "Null results were returned.  Not all tracking results are displayed.";
                                }
                                else
                                {
                                    if (item.TrackingNumber == null || item.TrackingNumber.Trim() == "")
                                    {
                                        er = er + "error";
                                    }
                                    // Direct-search rows carry no index, so InsertBatchResult
                                    // passes over them when it places batch rows.
                                    Items.Add(new TrackResultItem(item, null));
                                }
                            }

                            //Handle Tracking Cancel 
                            _eventaggregator.GetEvent<StatusDialogUserRequestedClose>().Unsubscribe(TrackingHandleCancel);
                            // Closes the status dialog tied to this search's process id.
                            StatusCancel sc = new StatusCancel { JobGUID = _processID };
                            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(sc);

                        };
                        bgWorker.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Message m = new Message();
                m.Title = "Tracking Error";
                m.MessageContents = "Tacking Error.\n" + ex.Message.ToString();

                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }
        private void _tracker_TrackingStarted(object sender, TrackCompletedEventArgs e)
        {
            UpdateStatus("Tracking: " + e.TrackingNumber, _processID);
        }
        /// <summary>
        /// Cancels the running tracker only when the dialog being closed belongs to the current
        /// process id.
        /// </summary>
        private void TrackingHandleCancel(StatusCancel sc)
        {
            if (sc.JobGUID == _processID)
            {
                if (_tracker != null)
                {
                    _tracker.Cancel();
                    UpdateStatus("Cancelling request", _processID);

                }
            }
        }
        /// <summary>
        /// Same id check as TrackingHandleCancel, applied to the running SPOD download.
        /// </summary>
        private void SPODHandleCancel(StatusCancel sc)
        {
            if (sc.JobGUID == _processID)
            {
                if (_spodDownload != null)
                {
                    _spodDownload.Cancel();
                    UpdateStatus("Cancelling request", _processID);
                }
            }
        }
        /// <summary>
        /// Same id check as the other cancel handlers, applied to the running ship-alert send.
        /// </summary>
        private void ShipAlertHandleCancel(StatusCancel sc)
        {
            if (sc.JobGUID == _processID)
            {
                if (_threadedShipAlert != null)
                {
                    _threadedShipAlert.Cancel();
                    UpdateStatus("Cancelling request", _processID);
                }
            }
        }


        /// <summary>
        /// Shared by direct searches, SPOD downloads, ship alerts and quick exports. Each new run
        /// replaces it, so the cancel handlers and status updates follow the most recent one.
        /// </summary>
        private string _processID;
        /// <summary>
        /// Last direct-search tracker. It is not cleared when the search ends.
        /// </summary>
        private ThreadedTracking _tracker;

        /// <summary>
        /// False for AutoBatch and PELVAVIO searches and true for every other type.
        /// </summary>
        public bool ManualBatchProcess
        {
            get
            {
                return _ManualBatchProcess;
            }
            set
            {
                _ManualBatchProcess = value;
                OnPropertyChanged("ManualBatchProcess");
            }
        }
        private Boolean _ManualBatchProcess;



        /// <summary>
        /// Ship date sent with each request. The constructor starts it at yesterday, and Clear sets
        /// it to now.
        /// </summary>
        public DateTime SelectedDate
        {
            get
            {
                return _SelectedDate;
            }
            set
            {
                _SelectedDate = value;
                OnPropertyChanged("SelectedDate");
            }
        }

        /// <summary>
        /// LoadUserProfile, Clear and AddAutoBatch all set it through this setter, so the screen
        /// flags follow every profile load and reset.
        /// </summary>
        public TrackingTypes SelectedReference
        {
            get
            {
                return _SelectedReference;
            }
            set
            {
                _SelectedReference = value;
                OnPropertyChanged("SelectedReference");

                // Sets the screen flags for the search type. Tracking-number and SmartPost
                // searches need no extra fields. Batch and AutoBatch switch to batch mode, and
                // only Batch keeps manual running. PELVAVIO turns off batch, manual and
                // IsPurpleFeature. Every other type needs the additional account or country
                // fields.
                if (value == TrackingTypes.TrackingNumber || value == TrackingTypes.SmartPost)
                {
                    AdditionalInformationRequired = false;
                    BatchProcess = false;
                    ManualBatchProcess = true;
                    IsPurpleFeature = true;
                }
                else if (value == TrackingTypes.Batch)
                {

                    BatchProcess = true;
                    AdditionalInformationRequired = false;
                    ManualBatchProcess = true;
                    IsPurpleFeature = true;
                }
                else if (value == TrackingTypes.AutoBatch)
                {

                    BatchProcess = true;
                    AdditionalInformationRequired = false;
                    ManualBatchProcess = false;
                    IsPurpleFeature = true;
                }
                else if (value == TrackingTypes.PELVAVIO)
                {
                    BatchProcess = false;
                    AdditionalInformationRequired = false;
                    ManualBatchProcess = false;
                    IsPurpleFeature = false;
                }
                else
                {
                    AdditionalInformationRequired = true;
                    BatchProcess = false;
                    ManualBatchProcess = true;
                    IsPurpleFeature = true;
                }
            }
        }




        /* Tracking Type, e.g. TrackingNumber, Bol, SmartPost, Freight */
        private ObservableCollection<TrackingTypes> _ReferenceTypes;
        /// <summary>
        /// Search types offered on screen. AddAutoBatch may add AutoBatch at run time.
        /// </summary>
        public ObservableCollection<TrackingTypes> ReferenceTypes
        {
            get
            {
                return _ReferenceTypes;
            }
            set
            {
                _ReferenceTypes = value;
                OnPropertyChanged("ReferenceTypes");
            }
        }

        /// <summary>
        /// Only changes to the THIRD_PARTY_ACCOUNTS database reload the accounts, and any error
        /// doing so is ignored.
        /// </summary>
        private void HandleDatabaseUpdate(DatabaseUpdatePayload payload)
        {
            try
            {
                if (payload.DatabaseName == "THIRD_PARTY_ACCOUNTS")
                {
                    LoadUsersDatabase();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reloads the third-party accounts. The user and groups are read on the calling thread,
        /// which needs a resolvable IUser. A worker fetches the accounts visible to that user,
        /// groups and global scope. The completion handler refills Accounts with the placeholder
        /// first and then the names in order, selects the placeholder and closes the status dialog.
        /// </summary>
        private void LoadUsersDatabase()
        {
            int? UserId;
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent statusPayload = new OpenStatusEvent
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Users databases",
                Title = "Loading Databases"
            };
            _eventaggregator.GetEvent<StatusDialogOpen>().Publish(statusPayload);

            var bgWorker = new BackgroundWorker();
            bgWorker.WorkerReportsProgress = true;
            bgWorker.WorkerSupportsCancellation = true;

            IUser user = _container.Resolve<IUser>();
            UserId = null;
            List<int> Groups = new List<int>();
            if (user.IsAuthenticated)
            {
                UserId = user.UserId;
                foreach (Group g in user.Groups)
                    if (g.GroupId.HasValue)
                        Groups.Add(g.GroupId.Value);
            }

            List<ThirdPartyAccount> accounts = new List<ThirdPartyAccount>();

            bgWorker.DoWork += (s, args) =>
            {
                IThirdPartyAccountProvider provider = _container.Resolve<IThirdPartyAccountProvider>();
                if (provider != null)
                {
                    // Called from the worker thread. UpdateStatus moves the text onto the
                    // dispatcher.
                    UpdateStatus("Loading Third Party Accounts...", processID);
                    accounts = provider.Get(UserId, Groups, true);
                }
            };

            bgWorker.RunWorkerCompleted += (s, args) =>
            {
                // Sorted by name, so the picker is alphabetical after the placeholder.
                accounts = accounts.OrderBy(k => k.Name).ToList();
                Accounts.Clear();

                ThirdPartyAccount none = new ThirdPartyAccount();
                none.Name = "Select Third Party Account";
                none.AccountNumber = "";
                Accounts.Add(none);

                foreach (ThirdPartyAccount account in accounts)
                {
                    Accounts.Add(account);
                }

                // Always true, because the placeholder was just added, so a reload always resets
                // the selection to the placeholder.
                if (Accounts.Count > 0)
                {
                    SelectedAccount = Accounts[0];
                }

                StatusCancel sc = new StatusCancel { JobGUID = processID };
                _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(sc);
            };

            bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Can be called from worker threads, because the property change is queued on the
        /// application dispatcher. Only the message is used.
        /// </summary>
        private void UpdateStatus(string msg, string id)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                BatchProgressBarMessage = msg;
            }));
        }

        /// <summary>
        /// Detaches the batch, database, SPOD and PELVAVIO handlers registered in the constructor and
        /// empties the bound lists.
        /// </summary>
        public void Dispose()
        {
            // Removes the same handler methods that the constructor subscribed.
            EventAggregator.GetEvent<BatchStatusUpdateEvent>().Unsubscribe(UpdateBatchStatus);
            EventAggregator.GetEvent<BatchStarted>().Unsubscribe(BatchStarted);
            EventAggregator.GetEvent<BatchComplete>().Unsubscribe(BatchComplete);
            EventAggregator.GetEvent<BatchItemProcessed>().Unsubscribe(BatchRecordProcessed);
            EventAggregator.GetEvent<ReloadBatchListEvent>().Unsubscribe(LoadBatches);
            EventAggregator.GetEvent<AddAutoBatchEvent>().Unsubscribe(AddAutoBatch);
            EventAggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(HandleDatabaseUpdate);
            EventAggregator.GetEvent<SetBatchProcessingIDEvent>().Unsubscribe(SetBatchProcssingID);
            EventAggregator.GetEvent<BatchMaxRecordCount>().Unsubscribe(SetBatchMaxRecordCount);
            EventAggregator.GetEvent<ChooseSPODEvent>().Unsubscribe(DownloadSPODs);
            EventAggregator.GetEvent<PELVAVIOSubmitSettingsEvent>().Unsubscribe(UpdatePELVAVIOSettings);

            // Clearing the bound lists raises their change notifications, and clearing Items also
            // sets RowCount to "0 rows".
            if (Batches != null) Batches.Clear();
            if (Accounts != null) Accounts.Clear();
            if (Items != null) Items.Clear();
        }

        /* Tracking Type, e.g. TrackingNumber, Bol, SmartPost, Frieght */
        private TrackingTypes _SelectedReference;

        /* Should this field be displayed - greyed out - on the UI */
        private Boolean _AdditionalInformationRequired;


        /// <summary>
        /// Backing field of IsPurpleFeature. It is false only for PELVAVIO searches.
        /// </summary>
        private Boolean _IsPurpleFeature;

        /* Currently Selected Day Range */
        private string _SelectedDateRange;

        /* date field on the UI - single date search */
        private DateTime _SelectedDate;

        /* the items of the selected user profile */
        private List<ProfileItem> _TrackingProfileItems;

        /* list of day ranges */
        private List<string> _DayRange;

        /* List of accounts for the selected user and system */
        private ObservableCollection<ThirdPartyAccount> _Accounts;

        /* The user selected account from list  */
        private ThirdPartyAccount _SelectedAccount;

        /* Tracking Grid Data */
        private ObservableCollection<TrackResultItem> _Items;

        /* Text area where the user can paste tracking numbers - one per line  */
        private string _TrackingNumbers;

        /* Scan Details - from the UI */
        private bool _ScanDetails;

        /// <summary>
        /// Backing field of UseSenderAccount, which Track reads for country searches.
        /// </summary>
        private bool _UseSenderAccount;

        /// <summary>
        /// Credentials from configuration, set by LoadSettings and passed to the PELVAVIO popup.
        /// </summary>
        private string _TrackUserFromSettings;
        private string _TrackPasswordFromSettings;
        /****** Export ******/

        private QuickExportType _SelectedQuickExport;

        /* Tracking Quick Export Types - used for the export button on the UI */
        private ObservableCollection<QuickExportType> _QuickExportTypes;

        /* below used for profiles */
        private ObservableCollection<Profile> _UserProfiles;
        /// <summary>
        /// Selected profile. Setting it through the property loads its settings.
        /// </summary>
        private Profile _UserProfile;

        /// <summary>
        /// Backing field of BatchInfo. It is replaced at each batch run, search and Clear.
        /// </summary>
        private BatchResultsGridInformation _BatchInfo;  

        private bool _TrackByThirdPartyAccount;

        private bool _TrackByCountryPostalCode;

        /// <summary>
        /// Sorted country list with the "Select Country" entry first. Country holds the chosen
        /// entry.
        /// </summary>
        private List<Country> _Countries;
        private Country _Country;
        private string _PostalCode;

        private List<ReferenceTrackingType> _ReferenceTrackingTypes;
        /// <summary>
        /// Current narrowing for reference searches. Its setter drives the two TrackBy flags.
        /// </summary>
        private ReferenceTrackingType _ReferenceTrackingType;

        /// <summary>
        /// PELVAVIO request settings. A CloneObject of it goes to each PELVAVIO popup.
        /// </summary>
        private PELVAVIORequestSettings _PELVAVIOSettings;

        /// <summary>
        /// Web service settings read once in the constructor and passed to every threaded worker
        /// and popup. SetProxy reads its ProxyEnabled flag.
        /// </summary>
        private WSSettings _webServieSettings;
    }
}
