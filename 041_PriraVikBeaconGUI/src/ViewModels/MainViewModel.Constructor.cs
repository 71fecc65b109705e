/*
 * Sets up the shipment main view model. It resolves data providers from the Unity container, fills
 * the collections and choice lists the view binds to, loads settings and configuration, starts a
 * seven-second DispatcherTimer and subscribes handlers for scan, import, database and scale-data
 * events. Pending shipments are loaded into PendingShipments by background workers, and the purge
 * and upload commands act on that collection: all displayed rows, only the selected ones, or
 * everything through the provider. During manual entry a missing FormID is looked up first in the
 * in-memory _ProductIndexs list, then found by a background barcode decode whose result is
 * inserted as a new mapping and added back to that list. Construction ends by calling Purge,
 * setting up the scale and opening either the login popup or the configuration popup.
 */
using PriraVik.BusinessObjects.Enums;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using static PriraVik.Beacon.BusinessObjects.Messages;
using PriraVik.Beacon.GUI.Events;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Beacon.GUI.ViewModels;
using PriraVik.Beacon.GUI.Views;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;

namespace PriraVik.Beacon.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel
    {
        /// <summary>
        /// Sentinel master-record text: when _SelectedMasterRecord equals it, LoadPendingShipments
        /// calls GetPending instead of filtering with GetByMasterRecord.
        /// </summary>
        string _AllRecords = "All Pending Shipments";
        bool _HideTrackingData = false;
        string _TrackingNumberQuerry = "";
        bool _Decoding = false;
        bool _checkingRecordCount = false;
        string additionalDataGUID = "";

        public MainViewModel(IMainView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Beacon")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            _Commands = _Container.Resolve<IApplicationCommands>();

            Items = new ObservableCollection<ProcessItem>();
            Items = new ObservableCollection<ProcessItem>();
            HistoryItems = new ObservableCollection<ProcessItem>();
            HistoryFiles = new ObservableCollection<ImportedFile>();
            _AirBillTypeProvider = _Container.Resolve<IAirBillTypeProvider>();
            _ChargeableCodeProvider = _Container.Resolve<IChargeableCodeProvider>();
            _FileImportProvider = _Container.Resolve<IFileImportProvider>();
            _ProductIndexProvider = _Container.Resolve<IProductIndexProvider>();
            _ShipmentRecordProvider = _Container.Resolve<IShipmentRecordProvider>();
            _insertingProductIndexes = new List<string>();
            TrackingData = CleanTable;
            PendingShipments = new ObservableCollection<ImportedShipment>();
            ShipmentEntryMethod = new List<ShipmentAddMethod>() { ShipmentAddMethod.ManuallyEnterProductIndex, ShipmentAddMethod.Imported, ShipmentAddMethod.ManuallyEnterTracking, ShipmentAddMethod.Scanned };
            // The imported method is the initial selection among the four entry methods offered.
            SelectedEntryMethod = ShipmentAddMethod.Imported;
            DimUnitTypes = new List<DimensionMeasurementType>() { DimensionMeasurementType.Centimeters, DimensionMeasurementType.Inches };
            WgtUnitTypes = new List<WeightType>() { WeightType.KG, WeightType.Pounds };
            // Settings are loaded once now with an empty argument, and the same handler is
            // subscribed so that each later ReloadSettingsEvent reloads them with the event's
            // payload.
            LoadSettings("");
            _EventAggregator.GetEvent<ReloadSettingsEvent>().Subscribe(LoadSettings);

            // Configuration is filled from container-loaded values before the later steps;
            // ShowLoginForm and ScanGunRead both read it.
            var config = new ConfigValues();
            config.Load(_Container);
            Configuration = config;
            
            LoadFiles();

            SelectedChargeableCodes = new ObservableCollection<ChargeableCode>();
            // The timer raises dispatcherTimer_Tick every seven seconds on the dispatcher thread;
            // the direct call below runs the first tick at once instead of after the first
            // interval.
            DispatcherTimer dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += dispatcherTimer_Tick;
            dispatcherTimer.Interval = new TimeSpan(0, 0, 7);
            dispatcherTimer.Start();
            LoadProcessedFiles();
            dispatcherTimer_Tick(null, null);
            ResolveUploadScanProvider();
            LoadMasterPendingShipmentsList();

            _EventAggregator.GetEvent<UpdateScanEvent>().Subscribe(UpdateScanStatus);
            _EventAggregator.GetEvent<ProcessRecordSetEvent>().Subscribe(ProcessImport);
            _EventAggregator.GetEvent<CancelFileImportEvent>().Subscribe(CancelRecordImport);
            // The scan and rescan events share the ProcessScans handler.
            _EventAggregator.GetEvent<ProcessScansEvent>().Subscribe(ProcessScans);
            _EventAggregator.GetEvent<ReprocessScansEvent>().Subscribe(ProcessScans);
            _EventAggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(UpdateDatabase);
            // This one publishes rather than subscribes, sending the close request to the
            // quick-links view while the handlers are being wired.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Close Links");
            _EventAggregator.GetEvent<AdditionalDataReturnedEvent>().Subscribe(ProcessWithAdditionalData);
            _EventAggregator.GetEvent<ImportCompleted>().Subscribe(ImportCompleted);
            //get the scale service - it has to be resolved inorder to start.
            var s = container.Resolve<IScaleService>();
            // Scan gun data is subscribed only after the scale service has been resolved.
            _EventAggregator.GetEvent<ScanGunDataArrivedEvent>().Subscribe(ScanGunRead);


            //purge the table
            Purge();
            SetupScale();
            // The popup is requested last, after every subscription and load above has been
            // started.
            ShowLoginForm();
        }

        void ShowLoginForm()
        {
            // Both popups are resolved up front, but only one of them is published, depending on
            // the configuration.
            var loginView = _Container.Resolve<EmployeeSelectionScreenPopupViewModel>();
            var configView = _Container.Resolve<BeaconConfigurationPopupViewModel>();
            //Initiate the view.
            Task t = Task.Run(() => {
                System.Threading.Thread.Sleep(400);
            });

            t.ContinueWith(antecedent => {
                // A missing LocationID or ClientID shows a notification and the configuration
                // popup instead of the login popup.
                if (string.IsNullOrEmpty(Configuration.LocationID) || string.IsNullOrEmpty(Configuration.ClientID))
                {
                    //display message for the config
                    NotificationAreaPayload payload = new NotificationAreaPayload() { Text = "Please configure Beacon settings before use.", FontSize = 32 };
                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(payload);
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(configView);

                }
                else
                {
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(loginView);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        void ScanGunRead(DataArrivedPayload payload)
        {
            // Reads of 28 characters or fewer are ignored. The length is checked before trimming,
            // so surrounding whitespace counts toward it.
            if(payload != null && payload.Data != null && payload.Data.Length > 28)
            { 
                // Scanner input is also dropped unless a configuration is loaded and
                // ScanGunEnabled is set.
                if(Configuration != null && Configuration.ScanGunEnabled)
                {
                    // FocusBarCode is raised before and cleared after the trimmed read is copied
                    // into the barcode, the fake scan field and the tracking query;
                    // ManualShipmentEntry must be non-null here.
                    FocusBarCode = true;
                    ManualShipmentEntry.Barcode = payload.Data.Trim();
                    FakeScanGunData = payload.Data.Trim();
                    TrackingNumberQuerry = payload.Data.Trim();
                    FocusBarCode = false;
                }
            }
        }

        /// <summary>
        /// Only payloads for "ProductIndexDatabase" whose item is a ProductIndexMapping are used.
        /// Each one is appended to _ProductIndexs with no duplicate check, so later SetFormID
        /// lookups can find it; other database names are ignored.
        /// </summary>
        void UpdateDatabase(DatabaseUpdatePayload p)
        {
            if (p == null) return;
            if (p.DatabaseName == "ProductIndexDatabase")
            {
                if (_ProductIndexs == null) _ProductIndexs = new List<ProductIndexMapping>();
                if (p.Item is ProductIndexMapping)
                {
                    ProductIndexMapping m = (ProductIndexMapping)p.Item;
                    _ProductIndexs.Add(m);
                }
            }
        }
        void LoadPendingShipments()
        {
            if (PendingShipments == null) PendingShipments = new ObservableCollection<ImportedShipment>();
            // The collection is cleared and select-all is reset right away, so the view empties
            // before the worker fetches anything.
            PendingShipments.Clear();
            PendingSelectAll = false;
            ObservableCollection<ImportedShipment> ShipmentsCopy = new ObservableCollection<ImportedShipment>();
            BackgroundWorker loader = new BackgroundWorker();
            loader.WorkerReportsProgress = true;
            loader.WorkerSupportsCancellation = false;
            List<ImportedShipment> itemz = new List<ImportedShipment>();
            // DoWork runs on a worker thread and reads _SelectedMasterRecord there. Null, empty or
            // the all-records text loads every pending shipment; any other value loads only that
            // master record's shipments.
            loader.DoWork += (s, args) =>
            {
                //get the records from the database.
                if (_SelectedMasterRecord == null || _SelectedMasterRecord == "" || _SelectedMasterRecord == _AllRecords )
                {
                    itemz = _ShipmentRecordProvider.GetPending();
                }
                else
                {
                    itemz = _ShipmentRecordProvider.GetByMasterRecord(_SelectedMasterRecord);
                }
            };
            // If DoWork throws, itemz keeps its initial empty list and this handler adds nothing.
            loader.RunWorkerCompleted += (s, args) =>
            {
                try
                {
                    foreach (ImportedShipment item in itemz)
                    {
                        // Duplicate tracking numbers are skipped: if the provider returns A, B, A,
                        // the collection ends up with A, B. Each check scans the whole collection.
                        if (PendingShipments.Count((p) => p.TrackingNumber == item.TrackingNumber) < 1) PendingShipments.Add(item);
                        else
                        {
                            string t = "";
                            t = item.TrackingNumber;
                        }
                    }
                }
                catch (Exception e)
                {
                    string k = e.Message;
                }
            };
            loader.RunWorkerAsync();
        }

        /// <summary>
        /// The RelayCommand is created on first access and reused; it can always execute.
        /// </summary>
        public ICommand ProcessPendingUploadCommand
        {
            get
            {
                if (_ProcessPendingUploadCommand == null)
                {
                    _ProcessPendingUploadCommand = new RelayCommand(
                        param =>
                        {
                            //process the results
                            if (Items == null) Items = new ObservableCollection<ProcessItem>();
                            // Results are cleared and ResultsSelectAll is reset before the
                            // selection is checked, so even when nothing is selected the results
                            // list ends up empty.
                            Items.Clear();
                            ResultsSelectAll = false;
                            List<ImportedShipment> SelectedPendings = PendingShipments.Where(k => k.Selected == true).ToList();
                            // With no selected pending shipment, the user gets a message and no
                            // popup opens.
                            if (SelectedPendings.Count < 1)
                            {
                                var message = new Message() { Title = "Select Shipments", MessageContents = "Please select which pending shipments you would like to process." };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                return;
                            }
                            // The edit popup is resolved from the container and given the employee
                            // ID and the selected shipments before it is published.
                            EditShipmentPopupViewModel window = _Container.Resolve<EditShipmentPopupViewModel>();
                            window.Configuration.EmployeeID = Configuration.EmployeeID;
                            window.ShipmentsToUpload = SelectedPendings;
                            // When custom scan dates are enabled, ScanApplyTime is preset only if
                            // every selected shipment has the same CustomScanDate and that date is
                            // after the fixed cutoff. For example, two shipments with the same
                            // later date give that date; one differing date gives null.
                            if (SelectedPendings != null && SelectedPendings.Count > 0 && window.Configuration.CustomScanDate)
                            {
                                bool allAreSame = true;
                                DateTime v = SelectedPendings[0].CustomScanDate;
                                foreach (ImportedShipment item in SelectedPendings)
                                {
                                    // Every shipment is compared with the first one; the loop does
                                    // not stop at the first mismatch.
                                    if (v != item.CustomScanDate) allAreSame = false;
                                }
                                if (allAreSame == true && v > new DateTime(2020, 1, 1))
                                    window.Configuration.ScanApplyTime = v;
                                else
                                    window.Configuration.ScanApplyTime = null;
                            }
                            else window.Configuration.ScanApplyTime = null;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(window);

                        },
                        param => true
                    );
                }

                return _ProcessPendingUploadCommand;
            }

        }

        public ICommand ImportPendingWizardCommand
        {
            get
            {
                if (_ImportPendingWizardCommand == null)
                {
                    _ImportPendingWizardCommand = new RelayCommand(
                        param =>
                        {
                            // Builds a global-scope import request for ImportedShipment records.
                            // ToList passes a new list built from _ProductIndexs, which must be
                            // non-null here.
                            PendingSelectAll = false;
                            ImportEvent ImportEvent = new ImportEvent();
                            ImportEvent.GroupUserGlobal = ImportSecuirtyLevel.global;
                            ImportEvent.GroupUserId = null;
                            ImportEvent.ImportDataType = typeof(ImportedShipment);
                            ImportEvent.ImportableDatabase = "Import Pending Shipments";
                            ImportEvent.AdditionalDatasouceDataType = _ProductIndexs.ToList();
                            // The cast throws InvalidCastException unless the shipment record
                            // provider also implements IImportableProvider.
                            ImportEvent.StorageProvider = (IImportableProvider)_ShipmentRecordProvider;
                            _ImportGUID = ImportEvent.ImportGUID;
                            ImportEvent.WaitForExitBlockingMessage = true;
                            _EventAggregator.GetEvent<ImportRequested>().Publish(ImportEvent);

                        },
                        param => true
                    );
                }

                return _ImportPendingWizardCommand;
            }

        }
        void purge(string m)
        {
            List<int> ids = new List<int>();
            foreach (ImportedShipment s in PendingShipments)
            {
                if (s.ID != null) ids.Add(s.ID.Value);
            }

            // One GUID ties the status dialog together: the open event, every progress update and
            // the final close all carry the same JobGUID.
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            string processID = Guid.NewGuid().ToString();
            var openEvent = new OpenStatusEvent
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Purging",
                Title = "Purging Records"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openEvent);
            worker.DoWork += (s, args) =>
            {
                // "displayed" deletes each shipment in PendingShipments, "selected" only those
                // marked Selected, and any other mode, including an empty one, calls the
                // provider's Delete with no arguments. Each list is a ToList snapshot taken on the
                // worker thread, so the deletions do not loop over the live collection.
                if (m == "displayed")
                {
                    List<ImportedShipment> x = PendingShipments.ToList();
                    foreach (ImportedShipment q in x)
                    {

                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { JobGUID = processID, Message = "Deleting: " + q.TrackingNumber });
                        DeletePendingRecord(q);
                    }
                }
                else if (m == "selected")
                {
                    List<ImportedShipment> x = PendingShipments.Where(k => k.Selected == true).ToList();
                    foreach (ImportedShipment imp in x)
                    {
                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { JobGUID = processID, Message = "Deleting: " + imp.TrackingNumber });
                        DeletePendingRecord(imp);
                    }
                }
                else
                {
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { JobGUID = processID, Message = "Deleting All Imported Records" });
                    _ShipmentRecordProvider.Delete();
                }
            };
            // On completion the dialog is closed with the same JobGUID and the master pending list
            // is reloaded.
            worker.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                LoadMasterPendingShipmentsList();
            };
            worker.RunWorkerAsync();
        }
        public ICommand PurgePendingCommand
        {
            get
            {
                if (_PurgePendingCommand == null)
                {
                    _PurgePendingCommand = new RelayCommand(
                        param =>
                        {
                            string message = "";
                            string mode = "";
                            // The mode comes from the command parameter's text; a null parameter
                            // leaves it empty, which selects the delete-everything message and
                            // branch.
                            if (param != null) mode = param.ToString();
                            if (mode == "displayed")
                            {
                                List<ImportedShipment> list = PendingShipments.ToList();
                                // These counts are only for the prompt; purge builds its lists
                                // again when it runs, so the counts can differ if the selection
                                // changes in between.
                                message = "Are you sure you wish to delete `" + list.Count + "` displayed shipments from the database?";
                            }
                            else if (mode == "selected")
                            {
                                List<ImportedShipment> list = PendingShipments.Where(k => k.Selected == true).ToList();
                                message = "Are you sure you wish to delete the `" + list.Count + "` selected shipments from the database?";
                            }
                            else
                            {
                                message = "Are you sure you wish to delete all imported shipments from the database?";
                            }
                            DialogBox dialog = new DialogBox()
                            {
                                Title = "Delete?",
                                Message = message
                            };
                            dialog.Buttons.Yes = true;
                            dialog.Buttons.No = true;

                            // The status starts as No, so if the dialog service throws, nothing is
                            // purged.
                            DialogBoxStatus status = DialogBoxStatus.No;

                            BackgroundWorker loader = new BackgroundWorker();
                            loader.WorkerReportsProgress = true;
                            loader.WorkerSupportsCancellation = false;

                            // The dialog is shown from the worker thread, and its result is read
                            // in RunWorkerCompleted.
                            loader.DoWork += (s, args) =>
                            {
                                var dialogService = _Container.Resolve<DialogBoxService>();
                                status = dialogService.Show(dialog);

                            };
                            loader.RunWorkerCompleted += (s, args) =>
                            {
                                // Only an explicit Yes runs purge, and it runs with the same mode
                                // that built the message.
                                if (status == DialogBoxStatus.Yes)
                                {
                                    purge(mode);
                                }

                            };
                            loader.RunWorkerAsync();
                        },
                        param => true
                    );
                }

                return _PurgePendingCommand;
            }

        }
        

        void SetFormID()
        {
            if (_ManualShipmentEntry != null)
            {
                // The lookup runs when FormID is null, or when it is blank and a non-blank
                // ProductIndex exists; a blank FormID with a blank ProductIndex only clears
                // Decoding.
                if (_ManualShipmentEntry.FormID == null || (_ManualShipmentEntry.FormID.Trim() == "" && _ManualShipmentEntry.ProductIndex != null && _ManualShipmentEntry.ProductIndex.Trim() != ""))
                {
                    //see if it is in the DB somewhere.
                    Decoding = true;
                    // The in-memory mappings are tried first, and the first match's FormID is
                    // applied when it is not empty. If a match has an empty FormID, the code falls
                    // through to decoding.
                    if (_ProductIndexs.Count(k => k.ProductIndex == _ManualShipmentEntry.ProductIndex) > 0)
                    {
                        string destPackType = (_ProductIndexs.First(k => k.ProductIndex == _ManualShipmentEntry.ProductIndex)).FormID;
                        if (!string.IsNullOrEmpty(destPackType))
                        {
                            _ManualShipmentEntry.SetFormID(destPackType);
                            OnPropertyChanged("ManualShipmentEntry");
                            Decoding = false;
                        }
                    }
                    //the decoding didn't work, we should attempt an API call to insert the missing package types.
                    if (string.IsNullOrEmpty(_ManualShipmentEntry.FormID))
                    {
                        //begin decoding
                        string bar = _ManualShipmentEntry.Barcode.Trim();
                        // Only trimmed barcodes of 32 or 34 characters are decoded; any other
                        // length clears Decoding.
                        if (bar.Length == 32 || bar.Length == 34)
                        {
                            // A clone and the current tracking number are captured before the task
                            // starts, so the continuation applies its result only if the entry
                            // still shows the same tracking number. If the user has moved on,
                            // Decoding is left to the newer entry.
                            ImportedShipment c = _ManualShipmentEntry.Clone();
                            string track = _ManualShipmentEntry.TrackingNumber.Trim();
                            DecodedBarcodeReply reply = null;
                            // Decode exceptions are caught inside the task, so it still runs to
                            // completion and the continuation runs with a null reply, which clears
                            // Decoding.
                            Task.Run(() =>
                            {
                                try
                                {
                                    reply = DecodeAstrata(bar);
                                }
                                catch (Exception e)
                                {
                                }
                            }).ContinueWith(antecedent =>
                            {
                                if (reply != null && !string.IsNullOrEmpty(reply.FormID) && _ManualShipmentEntry.TrackingNumber == track)
                                {
                                    _ManualShipmentEntry.SetFormID(reply.FormID);
                                    OnPropertyChanged("ManualShipmentEntry");
                                    // The new mapping is built from the clone, so its ProductIndex
                                    // and MultiCode are the values from when decoding began.
                                    InsertProductIndex(reply, c);
                                    Decoding = false;
                                }
                                else if (_ManualShipmentEntry.TrackingNumber == track) Decoding = false;
                            }, TaskContinuationOptions.OnlyOnRanToCompletion);
                        }
                        else Decoding = false;
                    }
                }
                else Decoding = false;
            }
        }
        private void InsertProductIndex(DecodedBarcodeReply r, ImportedShipment c)
        {
            //check to see if we are already trying to insert this
            if (_insertingProductIndexes.Contains(c.ProductIndex)) return;
            _insertingProductIndexes.Add(c.ProductIndex);
            //make it
            ProductIndexMapping mapping = new ProductIndexMapping()
            {
                FormID = r.FormID,
                ServiceBase = r.BaseServiceCode,
                ManagementMode = ProductIndexMappingType.ProductIndex,
                PackageType = r.PackageTypeCode,
                ProductIndex = c.ProductIndex,
                HandlingKey = r.DeliveryHandlingCode,
                SearchKey = c.ProductIndex,
                MultiCode = c.MultiCode
            };
            Task.Run(() =>
            {
                try
                {
                    // Empty FormID or ProductIndex skips the provider insert. That return, and any
                    // caught insert exception, still let the task complete, so the mapping is
                    // added to _ProductIndexs anyway.
                    if (string.IsNullOrEmpty(mapping.FormID) || string.IsNullOrEmpty(mapping.ProductIndex)) return;
                    _ProductIndexProvider.Insert(mapping);
                }
                catch (Exception e)
                {
                    string t = "";
                    t = e.Message;
                }
            }).ContinueWith(antecedent =>
            {
                _ProductIndexs.Add(mapping);
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Choice lists for dimension and weight units, filled in the constructor with centimeters
        /// and inches, and KG and pounds.
        /// </summary>
        public List<DimensionMeasurementType> DimUnitTypes { get; set; }
        public List<WeightType> WgtUnitTypes { get; set; }
    }
}
