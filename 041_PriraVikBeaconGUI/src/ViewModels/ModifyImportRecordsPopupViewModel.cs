/*
 * A popup view model that lets the user review parsed import records, set their import and
 * scan-request flags in bulk, filter them by tracking number, fill in destinations by tracking
 * them, and then either upload them or cancel. The record list is loaded through ImportRecords,
 * which also keeps the first list as the set that Reset restores. Bulk flag properties push their
 * value down onto every record in Records. Leaving the window by any route publishes
 * CancelFileImportEvent unless Upload ran first, and Upload publishes the records with the parsed
 * file in a ProcessRecordSetEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Beacon.GUI.Events;
using PriraVik.Beacon.GUI.Views;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using System.ComponentModel;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using System.Threading;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Beacon.BusinessObjects;
using Microsoft.Practices.Prism.Logging;
using PriraVik.BusinessObjects.Enums;



namespace PriraVik.Beacon.GUI.ViewModels
{
    /// <summary>
    /// Holds the records shown in the popup and the lookup lists the view binds to. It reports its
    /// own changes through OnPropertyChanged from the base class.
    /// </summary>
    public class ModifyImportRecordsPopupViewModel : PopupViewModelBase, IModifyImportRecordsPopupViewModel
    {
        /// <summary>
        /// Checked by each tracking worker before every dequeue; when true, the workers stop taking
        /// further records.
        /// </summary>
        bool _Cancel = false;

        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        IUploadScan _UploadScanProvider;
        /// <summary>
        /// Resolved from the transaction store in ResolveUploadScanProvider and called once per
        /// record by the Track workers.
        /// </summary>
        PriraVik.BusinessObjects.Tracking.ITrackShipment _TrackService;
        WSSettings _WebServiceSetttings;

        List<VanScanDeliveryDayType> _VanTypes;
        List<WeightType> _WeightTypes;
        List<PickupStopType> _PickupTypes;
        /// <summary>
        /// Set by the caller and handed on unchanged in the ProcessRecordSetPayload when Upload
        /// runs.
        /// </summary>
        ParsedFile _File;
        List<PriraVik.BusinessObjects.Enums.DimensionMeasurementType> _DimTypes;
        List<Beacon.BusinessObjects.ChargeableCode> _CharageableCodes;
        List<AirBillTypeCode> _AirBillTypes;

        /// <summary>
        /// Records must exist before ImportRecords is assigned, because the setter adds into it.
        /// The empty list also becomes the initial set for Reset until a real list is loaded. The
        /// close handler is attached last, so the setup steps cannot trigger it.
        /// </summary>
        public ModifyImportRecordsPopupViewModel(IModifyImportRecordsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) :
            base(view, container, "Process Records", "Beacon", "ProcessImportFile", PopupWindowState.Restored)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Records = new ObservableCollection<ImportedRecord>();
            ImportRecords = new List<ImportedRecord>();
            PopulateEnums();
            ResolveUploadScanProvider();
            _Upload = false;
            base.PropertyChanged += ModifyImportRecordsPopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Putting the window away (Cancel's and Upload's Hidden, the frame's X Closed, the shell's
        /// Minimized) is how this popup signals that it is closing; the view leaves the screen on
        /// the first. Unless an upload was submitted, closing publishes CancelFileImportEvent.
        /// </summary>
        void ModifyImportRecordsPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && (base.WindowState == PopupWindowState.Hidden || base.WindowState == PopupWindowState.Closed || base.WindowState == PopupWindowState.Minimized))
            {
                // _Upload is read at the moment the state changes, so any path that uploads must
                // set it before hiding the window.
                if(!_Upload) _EventAggregator.GetEvent<CancelFileImportEvent>().Publish("Cancel");
            }
        }


        public ParsedFile File
        {
            get { return _File; }
            set 
            {
                _File = value;
            }
        }

        bool _ImportAll;
        /// <summary>
        /// Sets ImportRecord on every record now in Records; records added later take the value
        /// from the ImportRecords setter instead.
        /// </summary>
        public bool ImportAll
        {
            get
            {
                return _ImportAll;
            }
            set
            {
                _ImportAll = value;
                // Inside a setter the current method is named like "set_ImportAll", so dropping
                // the first four characters gives the property name "ImportAll" for the change
                // notification.
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                foreach (ImportedRecord record in this.Records)
                {
                    record.ImportRecord = value;
                }
            }
        }
        bool _Rex82;
        /// <summary>
        /// Rex82 and the five flags after it follow the same pattern: each one stores its value,
        /// notifies, and copies the value onto the matching ScansRequested flag of every current
        /// record.
        /// </summary>
        public bool Rex82
        {
            get { return _Rex82; }
            set 
            {
                _Rex82 = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                foreach (ImportedRecord record in this.Records)
                {
                    record.ScansRequested.Rex82 = value;
                }
            }
        }
        bool _Rex83;
        public bool Rex83
        {
            get { return _Rex83; }
            set 
            {
                _Rex83 = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                foreach (ImportedRecord record in this.Records)
                {
                    record.ScansRequested.Rex83 = value;
                }
            }
        }
        bool _COMM;
        public bool COMM
        {
            get { return _COMM; }
            set 
            {
                _COMM = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                foreach (ImportedRecord record in this.Records)
                {
                    record.ScansRequested.COMM = value;
                }
            }
        }
        bool _VAN;
        public bool VAN
        {
            get { return _VAN; }
            set 
            {
                _VAN = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                foreach (ImportedRecord record in this.Records)
                {
                    record.ScansRequested.VAN = value;
                }
            }
        }
        bool _SOP;
        public bool SOP
        {
            get { return _SOP; }
            set 
            {
                _SOP = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                foreach (ImportedRecord record in this.Records)
                {
                    record.ScansRequested.SOP = value;
                }
            }
        }
        bool _SIP;
        public bool SIP
        {
            get { return _SIP; }
            set 
            {
                _SIP = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                foreach (ImportedRecord record in this.Records)
                {
                    record.ScansRequested.SIP = value;
                }
            }
        }

        bool _PUP;
        public bool PUP
        {
            get { return _PUP; }
            set 
            {
                _PUP = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                foreach (ImportedRecord record in this.Records)
                {
                    record.ScansRequested.PUP = value;
                }
            }
        }
        /// <summary>
        /// Looks up the upload and tracking providers through the container's transaction store.
        /// Each missing piece is reported to the user with a DisplayMessageEvent and is not
        /// retried, so a missing provider leaves its field null.
        /// </summary>
        private void ResolveUploadScanProvider()
        {
            try
            {
                ITransactionStore txs = _Container.Resolve<ITransactionStore>();

                if (txs == null)
                {
                    PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message();
                    message.Title = "Transaction Store Missing";
                    message.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                }
                else
                {
                    // The provider is requested by interface type and cast; a null result is
                    // reported just below rather than thrown.
                    _UploadScanProvider = (IUploadScan)txs.ResolveTransacationProvider(typeof(PriraVik.Beacon.BusinessObjects.IUploadScan));
                    if (_UploadScanProvider == null)
                    {
                        PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message();
                        message.Title = "Upload Scan Provider Missing";
                        message.MessageContents = "The upload scan transaction module is missing, please verify the module is in the framework.";
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    }
                    _TrackService = (PriraVik.BusinessObjects.Tracking.ITrackShipment)txs.ResolveTransacationProvider(typeof(PriraVik.BusinessObjects.Tracking.ITrackShipment));
                    if (_TrackService == null)
                    {
                        PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message();
                        message.Title = "Tracking Missing";
                        message.MessageContents = "The tracking module is missing, please verify the module is in the framework.";
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    }
                }
                // Loaded even when the transaction store is missing, because this line sits
                // outside the null check but inside the try.
                _WebServiceSetttings = WebServiceSettings.GetSettings(_Container);
            }
            catch (Exception e)
            {
                // Any exception from the resolves or from loading settings ends up here, and its
                // message is appended to the general text shown to the user.
                string msg = "Error resolving tracking and upload services.  Please verify the modules have been loaded into Toolbox and that an account has been added to the database." + Environment.NewLine;
                msg += e.Message;
                PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message();
                message.Title = "General Error";
                message.MessageContents = msg;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }
        }
        /// <summary>
        /// The list last assigned through ImportRecords, kept so ResetCommand can rebuild Records
        /// from it.
        /// </summary>
        List<ImportedRecord> _InitialDataSet;

        /// <summary>
        /// The getter returns a new List copied from Records, so changes to the returned list do
        /// not affect the popup, while the record objects themselves are shared. The setter
        /// replaces the contents of Records without replacing the collection that the view is bound
        /// to.
        /// </summary>
        public List<ImportedRecord> ImportRecords
        {
            get 
            {
                if(_Records==null) _Records = new ObservableCollection<ImportedRecord>();
                // Returns a snapshot; Upload publishes this copy, so records removed from view are
                // not in it, but records hidden by the filter still are.
                return _Records.ToList(); 
            }
            set 
            {
                if(_Records==null)_Records = new ObservableCollection<ImportedRecord>();
                // Cleared before SelectAll is set, so the SelectAll loop below runs over an empty
                // collection and only sets the header flag to true.
                _Records.Clear();
                SelectAll = true;
                _InitialDataSet = value;
                if (value != null)
                {
                    foreach (ImportedRecord rec in value)
                    {
                        // Each loaded record starts visible and selected, whatever its flags were
                        // before.
                        rec.Visible = true;
                        rec.ImportRecord = true;
                        if (rec.ChargeableCode != null)
                        {
                            foreach (ChargeableCode cc in rec.ChargeableCode)
                            {
                                // Lets a change on any chargeable code of a record refresh
                                // ChargeableCodeString on this view model.
                                cc.PropertyChanged += new PropertyChangedEventHandler(m_PropertyChanged);
                            }
                        }
                        Records.Add(rec);
                    }
                }
            }
        }
        /// <summary>
        /// Ignores which code changed or which property; any change raises the same notification.
        /// </summary>
        void m_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("ChargeableCodeString");
        }

        bool _SelectAll;
        /// <summary>
        /// Writes to the same per-record ImportRecord flag as ImportAll, but it notifies with a
        /// fixed name and does not change ImportAll.
        /// </summary>
        public bool SelectAll
        {
            get
            {
                return _SelectAll;
            }
            set
            {
                _SelectAll = value;
                this.OnPropertyChanged("SelectAll");
                foreach (ImportedRecord record in this.Records)
                {
                    record.ImportRecord = value;
                }
            }
        }

        /// <summary>
        /// Fills the lookup lists for the view's pickers. The delivery-day and pickup lists hold
        /// every enum value in declaration order, while weight and dimension offer only two units
        /// each. There is no catch here, so a failed resolve or Get call propagates out of the
        /// constructor.
        /// </summary>
        private void PopulateEnums()
        {
            //VanScan Del Day Types
            List<VanScanDeliveryDayType> VanScanDeliveryDayTypes = new List<VanScanDeliveryDayType>();
            List<WeightType> weightTypes = new List<WeightType>();
            List<DimensionMeasurementType> dimTypes = new List<DimensionMeasurementType>();
            foreach (object o in System.Enum.GetValues(typeof(VanScanDeliveryDayType)))
            {
                VanScanDeliveryDayTypes.Add((VanScanDeliveryDayType)o);
            }
            VanTypes = VanScanDeliveryDayTypes;

            //pickup stop type
            List<PickupStopType> PickupStopTypes = new List<PickupStopType>();
            foreach (object o in System.Enum.GetValues(typeof(PickupStopType)))
            {
                PickupStopTypes.Add((PickupStopType)o);
            }
            PickupTypes = PickupStopTypes;

            //Weight Types
            weightTypes.Add(WeightType.LBS);
            // Listed in this order, so LBS is the first choice shown, ahead of KGS.
            weightTypes.Add(WeightType.KGS);
            WeightTypes = weightTypes;

            //Dim Types
            dimTypes.Add(DimensionMeasurementType.INCH);
            dimTypes.Add(DimensionMeasurementType.CM);
            DimTypes = dimTypes;

            // Rebuilds the same list of all PickupStopType values and assigns PickupTypes a second
            // time.
            List<PickupStopType> PickupServiceCategories = new List<PickupStopType>();
            foreach (object o in System.Enum.GetValues(typeof(PickupStopType)))
            {
                PickupServiceCategories.Add((PickupStopType)o);
            }
            PickupTypes = PickupServiceCategories;

            //Get the available billing codes
            PriraVik.Beacon.BusinessObjects.DataProviders.IChargeableCodeProvider provider = _Container.Resolve<PriraVik.Beacon.BusinessObjects.DataProviders.IChargeableCodeProvider>();
            // The chargeable codes and airbill types come from providers resolved from the
            // container, not from enums.
            CharageableCodes = provider.Get();
            //Get the airbill types
            PriraVik.Beacon.BusinessObjects.DataProviders.IAirBillTypeProvider airbillProv = _Container.Resolve<PriraVik.Beacon.BusinessObjects.DataProviders.IAirBillTypeProvider>();
            AirBillTypes = airbillProv.Get();
        }

        ObservableCollection<ImportedRecord> _Records;
        /// <summary>
        /// The same collection instance that ImportRecords fills and clears; the filter, reset and
        /// tracking code all work on it.
        /// </summary>
        public ObservableCollection<ImportedRecord> Records
        {
            get { return _Records; }
            set { _Records = value; this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        public List<PickupStopType> PickupTypes
        {
            get { return _PickupTypes; }
            set { _PickupTypes = value; this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        public List<AirBillTypeCode> AirBillTypes
        {
            get { return _AirBillTypes; }
            set { _AirBillTypes = value; this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        public List<ChargeableCode> CharageableCodes
        {
            get { return _CharageableCodes; }
            set { _CharageableCodes = value; this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        
        public List<DimensionMeasurementType> DimTypes
        {
            get { return _DimTypes; }
            set { _DimTypes = value; this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        public List<WeightType> WeightTypes
        {
            get { return _WeightTypes; }
            set { _WeightTypes = value; this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }
        public List<VanScanDeliveryDayType> VanTypes
        {
            get { return _VanTypes; }
            set { _VanTypes = value; this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        string _filter;
        /// <summary>
        /// Holds the text only; records are hidden or shown when FilterCommand runs, not when this
        /// value changes.
        /// </summary>
        public string Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                _filter = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        RelayCommand _ClearFilterCommand;
        public ICommand ClearFilterCommand
        {
            get
            {
                if (_ClearFilterCommand == null)
                {
                    // Sets Filter to an empty string, which would also match every record, and
                    // directly marks all records visible again.
                    _ClearFilterCommand = new RelayCommand((param) =>
                    {
                        Filter = "";
                        foreach (ImportedRecord rec in Records)
                        {
                            rec.Visible = true;
                        }

                    }, param => true);
                }
                return _ClearFilterCommand;
            }
        }
        RelayCommand _TrackCommand;
        public ICommand TrackCommand
        {
            get
            {
                if (_TrackCommand == null)
                {
                    _TrackCommand = new RelayCommand((param) =>
                    {
                        if (param != null)
                        {
                            // The parameter is cast to ImportedRecord, and that record's tracking
                            // number is copied to the clipboard; a null parameter does nothing.
                            ImportedRecord record = (ImportedRecord)param;
                            System.Windows.Clipboard.SetText(record.TrackingNumber); 
                        }
                    }, param => true);
                }
                return _TrackCommand;
            }
        }
        RelayCommand _FilterCommand;
        public ICommand FilterCommand
        {
            get
            {
                if (_FilterCommand == null)
                {
                    _FilterCommand = new RelayCommand((param) =>
                    {
                        foreach (ImportedRecord rec in Records)
                        {
                            // String.Contains is an ordinal, case-sensitive substring match. For
                            // example, the filter "123" keeps "9912345" visible and hides "45678",
                            // and an empty filter shows every record.
                            if (rec.TrackingNumber.Contains(Filter))
                                rec.Visible = true;
                            else
                                rec.Visible = false;
                        }
                    }, param => true);
                }
                return _FilterCommand;
            }
        }

        RelayCommand _ResetCommand;
        public ICommand ResetCommand
        {
            get
            {
                if (_ResetCommand == null)
                {
                    _ResetCommand = new RelayCommand((param) =>
                    {
                        // The ImportRecords setter below clears Records again and adds back the
                        // same record objects from the saved list. Only the record list and each
                        // record's Visible and ImportRecord flags are restored; other values
                        // edited on those objects stay as they are.
                        Records.Clear();
                        if (_InitialDataSet != null)
                            ImportRecords = _InitialDataSet;
                    }, param => true);
                }
                return _ResetCommand;
            }
        }
        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        // Hiding fires the close handler, which publishes the cancel event when no
                        // upload has been flagged.
                        base.WindowState = PopupWindowState.Hidden;
                        _Upload = false;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }
        /// <summary>
        /// Tells the close handler whether the window is being hidden after an upload, in which
        /// case no cancel event is sent.
        /// </summary>
        bool _Upload;
        RelayCommand _UploadCommand;
        public ICommand UploadCommand
        {
            get
            {
                if (_UploadCommand == null)
                {
                    _UploadCommand = new RelayCommand((param) =>
                    {
                        // Publishes every record in Records, including unselected and filtered-out
                        // ones, with ImportOnly false. The flag is set only after publishing and
                        // before hiding, so the hide that follows does not also publish a cancel.
                        _EventAggregator.GetEvent<ProcessRecordSetEvent>().Publish(new ProcessRecordSetPayload() { Records = ImportRecords, ImportOnly = false, File=File});
                        _Upload = true;
                        base.WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }
                return _UploadCommand;
            }
        }

        RelayCommand _ProcessTrackCommand;
        public ICommand ProcessTrackCommand
        {
            get
            {
                if (_ProcessTrackCommand == null)
                {
                    _ProcessTrackCommand = new RelayCommand((param) =>
                    {
                        // Runs Track on a BackgroundWorker so that its blocking wait stays off the
                        // UI thread. The status dialog is tied to this run by a fresh GUID.
                        BackgroundWorker _bkgrndWorker = new BackgroundWorker();
                        _bkgrndWorker.WorkerReportsProgress = true;
                        _bkgrndWorker.WorkerSupportsCancellation = true;
                        string processID = Guid.NewGuid().ToString();

                        //create a status dialog
                        OpenStatusEvent evt = new OpenStatusEvent();
                        evt.AllowCancel = false;
                        evt.JobGUID = processID;
                        evt.Message = "Tracking Shipments";
                        evt.Title = "Tracking Shipments";
                        // The dialog opens before the work starts, and AllowCancel is false, so
                        // the user cannot stop tracking from it.
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(evt);

                        List<PriraVik.BusinessObjects.Tracking.TrackReply> reply = new List<PriraVik.BusinessObjects.Tracking.TrackReply>();

                        // reply keeps its empty starting list if Track throws. The completion
                        // handler still runs then, closes the dialog, and changes no records.
                        _bkgrndWorker.DoWork += (s, args) =>
                        {
                            reply = Track(processID);
                        };

                        _bkgrndWorker.RunWorkerCompleted += (s, args) =>
                        {
                            // The dialog is closed by publishing a cancel for its job id, which
                            // happens whether or not tracking succeeded.
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                            foreach (PriraVik.BusinessObjects.Tracking.TrackReply rep in reply)
                            {
                                // Only replies with a non-empty destination city update records;
                                // replies with no city leave the record's destination fields as
                                // they were.
                                if (rep != null && rep.Destination != null && rep.Destination.City != null && rep.Destination.City != "")
                                {
                                    // Every record with the same tracking number gets the reply's
                                    // city and postal code, so duplicate rows are all updated.
                                    foreach (ImportedRecord rec in Records.Where(k1 => k1.TrackingNumber == rep.TrackingNumber))
                                    {
                                        rec.DestinationCityName = rep.Destination.City;
                                        rec.DestinationLocationCode = rep.Destination.PostalCode;
                                    }
                                }
                            }
                        };

                        // A BackgroundWorker started from the UI thread raises RunWorkerCompleted
                        // back on that thread, which allows the handler above to edit the bound
                        // records.
                        _bkgrndWorker.RunWorkerAsync();

                    }, param => true);
                }
                return _ProcessTrackCommand;
            }
        }

        /// <summary>
        /// Recreated on each Track call; the token is only handed to Task.Factory.StartNew, which
        /// can keep a task from starting but does not stop a running loop.
        /// </summary>
        CancellationToken _cancelToken;
        CancellationTokenSource _cancelSource;

        /// <summary>
        /// Tracks every record in Records using five parallel workers and returns the combined
        /// replies. It blocks until all workers finish, so it must not be run on the UI thread.
        /// </summary>
        private List<PriraVik.BusinessObjects.Tracking.TrackReply> Track(string jobID)
        {
            List<PriraVik.BusinessObjects.Tracking.TrackReply> retVal = new List<PriraVik.BusinessObjects.Tracking.TrackReply>();
            List<Task> tasks = new List<Task>();
            // Records is copied into a thread-safe queue once at the start; the workers share that
            // queue, not the collection itself.
            System.Collections.Concurrent.ConcurrentQueue<ImportedRecord> records = new System.Collections.Concurrent.ConcurrentQueue<ImportedRecord>();
            foreach (ImportedRecord record in Records)
                records.Enqueue(record);

            _cancelToken = new CancellationToken();
            _cancelSource = new CancellationTokenSource();
            _cancelToken = _cancelSource.Token;

            // Five workers drain the one queue. For example, with 12 records each worker keeps
            // taking one record at a time until the queue is empty, so no record is tracked twice.
            for (int i = 0; i < 5; i++)
            {
                Task dispatchTask = Task.Factory.StartNew(() =>
                {
                    // The Count check and the dequeue are separate steps, so another worker can
                    // take the last item in between; TryDequeue then fails and the loop checks
                    // Count again.
                    while (records.Count > 0 && !_Cancel)
                    {
                        ImportedRecord record;
                        if (records.TryDequeue(out record))
                        {
                            List<PriraVik.BusinessObjects.Tracking.TrackReply> replies = _TrackService.Track(
                                    new PriraVik.BusinessObjects.Tracking.TrackRequest()
                                    {
                                        IdentifierType = PriraVik.BusinessObjects.Tracking.TrackingTypes.INVOICE,
                                        Identifier = record.TrackingNumber
                                    }, _Container, _Logger, _EventAggregator, _WebServiceSetttings, "");

                            // A record's replies are kept only when the first reply has a
                            // Destination, and then all of that call's replies are added.
                            if (replies.Count > 0 && replies[0].Destination != null)
                            {
                                // List<T> is not thread-safe, so the five workers add to the
                                // shared result under a lock.
                                lock (retVal)
                                {
                                    retVal.AddRange(replies);
                                }
                            }

                            // Status updates are sent to the UI thread with BeginInvoke, which
                            // does not wait for the update, so a worker does not stall on the
                            // dispatcher.
                            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { JobGUID = jobID, Message = "Tracking: " + record.TrackingNumber });
                            }));

                        }
                    }
                }, _cancelToken);
                tasks.Add(dispatchTask);
            }
            // If any worker throws, WaitAll throws an AggregateException, which passes out of
            // DoWork to the worker's completion.
            Task.WaitAll(tasks.ToArray());
            return retVal;
        }

    }
}
