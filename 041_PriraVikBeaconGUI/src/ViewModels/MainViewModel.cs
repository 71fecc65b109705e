/*
 * MainViewModel backs the Beacon window: bindable properties raise change notifications, and
 * commands are RelayCommands built on first access and then cached. Setup, update and edit
 * commands find a view model type from its full name, resolve it from the Unity container and open
 * it by publishing an event through the event aggregator. The tracking query decodes the typed
 * number through the decode provider and flattens the reply into a two-column DataTable for
 * display. File import picks a parser from the command parameter and parses on a BackgroundWorker.
 * It then inserts each line through the shipment record provider and adds the result to
 * PendingShipments on the UI dispatcher, tracking progress with status-dialog events keyed by one
 * GUID. Manual entry listens to the current ManualShipmentEntry and can add a shipment on its own
 * once a long enough barcode arrives.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using System.Collections.Generic;
using PriraVik.Beacon.GUI.Models;
using System.Collections.ObjectModel;
using System.Threading;
using System;
using System.ComponentModel;
using System.Windows.Threading;
using System.Threading.Tasks;
using PriraVik.Beacon.BusinessObjects.WorkAssignments;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Tracking.BusinessObjects;
using System.IO;
using System.Data;
using System.Reflection;
using PriraVik.DataHelper;
using PriraVik.Client.Infrastructure.SettingsEvents;
using Paths = PriraVik.Client.Infrastructure.Paths;
using Weight = PriraVik.Beacon.BusinessObjects.Weight;

namespace PriraVik.Beacon.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel
    {

        /// <summary>
        /// Shared channel for every cross-module message sent here: popups, error messages,
        /// status-dialog updates and scan-gun data.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Used to resolve IApplicationCommands and, in OpenPopupFromOtherModule, popup view models
        /// looked up by type name.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IApplicationCommands _Commands;
        
        private ConfigValues _Configuration;

        private int? _RowCount;
        private int? _Processed;

        private int? _Errors;

        private bool _ProcessingFile;

        private Parser _File;

        private string _ProcessMessage;

        private int? _TotalProcessed;
        private int? _FileRecordCount;

        private IUploadScan _UploadScanProvider;
        /// <summary>
        /// DecodeAstrata calls ResolveUploadScanProvider immediately before it calls Decode on this
        /// provider.
        /// </summary>
        private IDecodeBarcodeRequest _DecodeTrackingNumberProvider;

        private ITrackShipment _TrackService;
        private WSSettings _WebServiceSetttings;



        private List<ProductIndexMapping> _ProductIndexs;
        private bool _ImportTab;

        private bool _ImportRecordsTab;

        private List<PickupStopType> _StopTypes;

        private PickupStopType _StopType;
        private IScaleService _Scale;

        /// <summary>
        /// Plain auto-property with no change notification, so a binding will not see a new list
        /// assigned here.
        /// </summary>
        public List<Parser> Files { get; set; }

        public bool HideTrackingData
        {
            get
            {
                return _HideTrackingData;
            }
            set
            {
                _HideTrackingData = value;
                // Inside the setter the current method is named "set_HideTrackingData", and
                // Substring(4) removes "set_" to give "HideTrackingData". The notified name
                // therefore follows the property if it is renamed; setters that pass a string
                // literal do not.
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        private bool _HistorySelected;
        public bool HistorySelected
        {
            get
            {
                return _HistorySelected;
            }
            set
            {
                _HistorySelected = value;
                // This literal has to match the property name exactly, or bindings to
                // HistorySelected are never told of the change.
                OnPropertyChanged("HistorySelected");
            }
        }
        public bool ImportRecordsTab
        {
            get
            {
                return _ImportRecordsTab;
            }
            set
            {
                _ImportRecordsTab = value;
                OnPropertyChanged("ImportRecordsTab");
            }
        }

        public string TrackingNumberQuerry
        {
            get
            {
                return _TrackingNumberQuerry;
            }
            set
            {
                _TrackingNumberQuerry = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        // Fake Scan Gun
        private string _FakeScanGunData;
        public string FakeScanGunData
        {
            get
            {
                return _FakeScanGunData;
            }
            set
            {
                _FakeScanGunData = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Cached command; the getter creates it on first access and returns the same instance from
        /// then on.
        /// </summary>
        RelayCommand _FireScanGunCommand;
        public ICommand FireScanGunCommand
        {
            get
            {
                if (_FireScanGunCommand == null)
                {
                    _FireScanGunCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Publishing happens on a thread-pool thread, so FakeScanGunData is
                            // read when the task runs, not when the command fires. Any exception
                            // from subscribers is swallowed and the continuation does nothing.
                            Task.Run(() =>
                            {
                                try
                                {
                                    _EventAggregator.GetEvent<ScanGunDataArrivedEvent>().Publish(new DataArrivedPayload
                                    {
                                        Data = FakeScanGunData,
                                        DeviceID = "Beacon Fake Scan Gun",
                                        DeviceName = "Beacon Fake Scan Gun"
                                    });
                                }
                                catch (Exception )
                                {
                                }
                            })
                            .ContinueWith((antecedent) =>
                            {
                            }, TaskContinuationOptions.OnlyOnRanToCompletion);
                        }
                        catch (Exception )
                        {


                        }



                    }, param => true);
                }
                return _FireScanGunCommand;
            }
        }

        #region Commands

        RelayCommand _TransEditCommand;
        public ICommand TransEditCommand
        {
            get
            {
                if (_TransEditCommand == null)
                {
                    _TransEditCommand = new RelayCommand(param =>
                    {
                        // The view model is found only by its full type name string, so a renamed
                        // or moved class fails only at run time. Unlike OpenPopupFromOtherModule,
                        // nothing here catches that failure.
                        string type = "PriraVik.Desktop.TransEdit.ViewModels.TransEditViewModel";
                        var realType = GetTypes.ReturnType(type);

                        IApplicationCommands command = _Container.Resolve<IApplicationCommands>();
                        command.OpenView("TransEdit", realType);
                    }, param => true);
                }
                return _TransEditCommand;
            }
        }

        RelayCommand _BetaUpdateCommand;
        public ICommand BetaUpdateCommand
        {
            get
            {
                if (_BetaUpdateCommand == null)
                {
                    _BetaUpdateCommand = new RelayCommand(param =>
                    {
                        string type = "PriraVik.Desktop.Client.ViewModels.BetaUpdatePopupViewModel";
                        OpenPopupFromOtherModule(type);
                    }, param => true);
                }
                return _BetaUpdateCommand;
            }
        }

        RelayCommand _ApplicationUpdateCommand;
        public ICommand ApplicationUpdateCommand
        {
            get
            {
                if (_ApplicationUpdateCommand == null)
                {
                    _ApplicationUpdateCommand = new RelayCommand(param =>
                    {
                        // The deletions must come before the popup opens. Each helper logs and
                        // swallows its own errors, so the update popup still opens when a file or
                        // folder cannot be removed.
                        this.TryDelete(OnlineCatalogFile);
                        this.TryDeleteFolder(Paths.OnlineCatalogPath);
                        this.TryDelete(LastUpdateTime);
                        this.TryDelete(DoNotMigrateRepositories);

                        string type = "PriraVik.Desktop.ModuleManager.ViewModels.ShellModuleUpdatePopupViewModel";
                        OpenPopupFromOtherModule(type);
                    }, param => true);
                }
                return _ApplicationUpdateCommand;
            }
        }

        RelayCommand _ScaleSetupCommand;
        public ICommand ScaleSetupCommand
        {
            get
            {
                if (_ScaleSetupCommand == null)
                {
                    _ScaleSetupCommand = new RelayCommand(param =>
                    {
                        string type = "PriraVik.Desktop.Scale.ViewModels.ScaleSettingsPopupViewModel";
                        OpenPopupFromOtherModule(type);
                    }, param => true);
                }
                return _ScaleSetupCommand;
            }
        }


        /// <summary>
        /// Removes a single file only if it exists. Failures are written to the console and not
        /// rethrown, so callers cannot tell whether the file is gone.
        /// </summary>
        private void TryDelete(string file)
        {
            Console.WriteLine("Try Delete: " + file);
            if (System.IO.File.Exists(file))
            {
                try
                {
                    System.IO.File.Delete(file);
                    Console.WriteLine("File Deleted!");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("\tError deleting file: " + ex.Message);
                }
            }
            else
            {
                Console.WriteLine("\tFile does not exist.");
            }
        }

        /// <summary>
        /// Clears a folder depth-first: its files, then each subfolder by recursion, then the
        /// folder itself. Directory.Delete without the recursive flag throws if anything is left,
        /// such as a file that failed to delete. That exception is caught and logged, so a partial
        /// clear leaves the folder in place. A folder that does not exist is skipped with no
        /// message.
        /// </summary>
        private void TryDeleteFolder(string folder)
        {
            Console.WriteLine("Try Delete Folder: " + folder);

            if (Directory.Exists(folder))
            {
                foreach (var file in Directory.GetFiles(folder))
                {
                    TryDelete(file);
                }


                foreach (var dir in System.IO.Directory.GetDirectories(folder))
                {
                    Console.WriteLine("Delete sub folder: " + folder);
                    TryDeleteFolder(dir);
                }

                try
                {
                    if (System.IO.Directory.Exists(folder))
                    {
                        System.IO.Directory.Delete(folder);
                        Console.WriteLine("  Folder deleted: " + folder);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex.Message);
                }
            }
        }


        private static string DoNotMigrateRepositories
        {
            get
            {
                // The file name is joined to Paths.SettingsPath with a literal backslash, so
                // SettingsPath is expected to have no trailing separator.
                return Paths.SettingsPath + "\\DoNotMigrateRepositories.cfg";
            }
        }

        private static string OnlineCatalogFile
        {
            get
            {

                return Paths.SettingsPath + "\\Settings_OnlineCatalogProvider.XML";



            }
        }
        private static string LastUpdateTime
        {
            get
            {

                return Paths.SettingsPath + "\\LastAutoUpdateTime.ini";



            }
        }


        /// <summary>
        /// Any exception from type lookup, container resolution or the cast to PopupViewModelBase
        /// becomes an "Error" message event with the exception text, so the command that called it
        /// never throws.
        /// </summary>
        private void OpenPopupFromOtherModule(string type)
        {
            try
            {
                var realType = GetTypes.ReturnType(type);

                var popup = (PopupViewModelBase)_Container.Resolve(realType);
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
            }
            catch (Exception ex)
            {
                PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                {
                    Title = "Error",
                    MessageContents = "Error displaying setup. " + ex.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }
        }


        RelayCommand _ScanGunSetupCommand;
        public ICommand ScanGunSetupCommand
        {
            get
            {
                if (_ScanGunSetupCommand == null)
                {
                    _ScanGunSetupCommand = new RelayCommand(param =>
                    {
                        string type = "PriraVik.Desktop.ScanGun.Honeywell.SF61.ViewModels.SetupPopupViewModel";

                        OpenPopupFromOtherModule(type);
                    }, param => true);
                }
                return _ScanGunSetupCommand;
            }
        }

        /// <summary>
        /// A null or empty number returns an empty reply without reaching the provider. Other input
        /// is trimmed, so "  ABC  " is sent as "ABC", while a whitespace-only string is sent as "".
        /// Device, employee, location and logging values are copied from Configuration for each
        /// request.
        /// </summary>
        private DecodedBarcodeReply DecodeAstrata(string trackingNumber)
        {

            if (string.IsNullOrEmpty(trackingNumber)) return new DecodedBarcodeReply();

            ResolveUploadScanProvider();

            DecodeBarcodeRequest request = new DecodeBarcodeRequest();
            request.DeviceID = Configuration.ClientID;
            request.EmployeeID = Configuration.EmployeeID;
            request.LocationCode = Configuration.LocationID;
            request.LoggingEnabled = Configuration.TransactionLogging;
            request.LoggingPath = Configuration.TransacationLoggingPath;
            request.TrackDate = DateTime.Now;
            request.ASTRABarcode = trackingNumber.Trim();

            return _DecodeTrackingNumberProvider.Decode(request);

        }

        RelayCommand _QueryTrackCommand;
        public ICommand QueryTrackCommand
        {
            get
            {
                if (_QueryTrackCommand == null)
                {
                    _QueryTrackCommand = new RelayCommand(param =>
                    {


                        // The grid is reset first so that the previous result disappears even when
                        // the query is empty and the method returns on the next line. This
                        // placeholder table has no columns.
                        TrackingData = new DataTable();

                        if (string.IsNullOrEmpty(TrackingNumberQuerry)) return;

                        object data = DecodeAstrata(TrackingNumberQuerry);

                        List<ObjectToDataTable.ObjectValue> values = new List<ObjectToDataTable.ObjectValue>();
                        // Flattens the decoded reply object into description/value pairs. Each
                        // pair becomes a row with its Description under "Field" and its Value
                        // under "Column".
                        ObjectToDataTable.GetValues(ref data, "", ref values, "", "");

                        DataTable dt = new DataTable();
                        dt.Columns.Add("Field");
                        dt.Columns.Add("Column");

                        foreach (var item in values)
                        {
                            dt.Rows.Add(item.Description, item.Value);
                        }


                        // The grid updates only once the whole table is built, because the
                        // property is assigned after the loop.
                        TrackingData = dt;

                    }, param => true);
                }
                return _QueryTrackCommand;
            }
        }

        /// <summary>
        /// Each read builds a new, empty table with the same two columns that the tracking query
        /// fills.
        /// </summary>
        private DataTable CleanTable
        {
            get
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("Field");
                dt.Columns.Add("Column");
                return dt;

            }
        }
        private DataTable _TrackingData;
        public DataTable TrackingData
        {
            get
            {
                return _TrackingData;
            }
            set
            {
                _TrackingData = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }


        // Displayable Properties



        public PickupStopType StopType
        {
            get
            {
                return _StopType;
            }
            set
            {
                _StopType = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public List<PickupStopType> StopTypes
        {
            get
            {
                return _StopTypes;
            }
            set
            {
                _StopTypes = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string ProcessMessage
        {
            get
            {
                return _ProcessMessage;
            }
            set
            {
                _ProcessMessage = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

      

        /// <summary>
        /// Holds the client, employee and location IDs, units and logging flags that decode
        /// requests, file import and manual entry read.
        /// </summary>
        public ConfigValues Configuration
        {
            get
            {
                return _Configuration;
            }
            set
            {
                _Configuration = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        private ObservableCollection<ChargeableCode> _SelectedChargeableCodes;
        public ObservableCollection<ChargeableCode> SelectedChargeableCodes
        {
            get
            {
                return _SelectedChargeableCodes;
            }
            set
            {
                _SelectedChargeableCodes = value;
                OnPropertyChanged("SelectedChargeableCodes");
            }
        }
        /// <summary>
        /// Notifies with the literal "File", which has to stay equal to the property name.
        /// </summary>
        public Parser File
        {
            get
            {
                return _File;
            }
            set
            {
                _File = value;
                OnPropertyChanged("File");
            }
        }

        // Lookup Code Properties
        public List<AirBillTypeCode> AirBillTypeCodes { get; set; }
        private IAirBillTypeProvider _AirBillTypeProvider;

        private IChargeableCodeProvider _ChargeableCodeProvider;

        private IFileImportProvider _FileImportProvider;

        private IProductIndexProvider _ProductIndexProvider;

        private IShipmentRecordProvider _ShipmentRecordProvider;

        private ObservableCollection<ImportedShipment> _PendingShipments;

        /// <summary>
        /// The import worker appends to this collection only through the UI dispatcher, since the
        /// bound collection belongs to the UI thread.
        /// </summary>
        public ObservableCollection<ImportedShipment> PendingShipments
        {
            get
            {
                return _PendingShipments;
            }
            set
            {
                _PendingShipments = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public List<ShipmentAddMethod> ShipmentEntryMethod { get; set; }

        private ShipmentAddMethod _SelectedEntryMethod;

        /// <summary>
        /// FileImportVisible and ManualEntryVisible are computed with no setters, so they are
        /// notified here by hand. FocusBarCode goes false and then true, which gives a fresh change
        /// to true on every switch, even when it was already true.
        /// </summary>
        public ShipmentAddMethod SelectedEntryMethod
        {
            get
            {
                return _SelectedEntryMethod;
            }
            set
            {
                _SelectedEntryMethod = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
                FocusBarCode = false;
                OnPropertyChanged("FileImportVisible");
                OnPropertyChanged("ManualEntryVisible");
                FocusBarCode = true;
            }
        }

        private string _ManualImportFilePath;

        public string ManualImportFilePath
        {
            get
            {
                return _ManualImportFilePath;
            }

            set
            {
                _ManualImportFilePath = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        #endregion


        #region Commands

        RelayCommand _SelectManualFileCommand;

        public ICommand SelectManualFileCommand
        {
            get
            {
                if (_SelectManualFileCommand == null)
                {
                    // ShowDialog returns a nullable bool, and the path is set only when it is
                    // true. Cancelling the dialog leaves the previous path unchanged.
                    _SelectManualFileCommand = new RelayCommand(param =>
                     {
                         var dlg = new Microsoft.Win32.OpenFileDialog();
                         dlg.DefaultExt = ".txt";
                         dlg.Filter = "Import File|*.txt";
                         dlg.RestoreDirectory = true;
                         dlg.CheckFileExists = true;


                         if ((bool)dlg.ShowDialog())
                         {
                             ManualImportFilePath = dlg.FileName;
                         }
                     },
                    param => true);
                }

                return _SelectManualFileCommand;
            }
        }

        RelayCommand _ClearImportPendingShipmentsCommand;

        public ICommand ClearImportPendingShipmentsCommand
        {
            get
            {
                if (_ClearImportPendingShipmentsCommand == null)
                {
                    // Resets the manual entry through ClearManualShipmentCommand, then blanks the
                    // chosen file path.
                    _ClearImportPendingShipmentsCommand = new RelayCommand(param =>
                    {
                        ClearManualShipmentCommand.Execute(null);
                        ManualImportFilePath = "";
                    },
                    param => true);
                }

                return _ClearImportPendingShipmentsCommand;
            }
        }

        RelayCommand _ImportPendingShipmentsCommand;

        public ICommand ImportPendingShipmentsCommand
        {
            get
            {
                if (_ImportPendingShipmentsCommand == null)
                {
                    _ImportPendingShipmentsCommand = new RelayCommand(param =>
                    {

                        // The file is checked before a parser is built. A path that is missing or
                        // empty goes straight to the "File Error" message.
                        if (System.IO.File.Exists(ManualImportFilePath))
                        {
                            // The parameter is matched case-insensitively: "spk" selects
                            // SPKParser, "DMS" selects DMSParser, and null or any other value
                            // falls back to DMSParser.
                            var parsertype = "PriraVik.Beacon.Parsers.File.DMSParser";
                            if (param != null && param.ToString().ToUpper() == "DMS")
                            {
                                parsertype = "PriraVik.Beacon.Parsers.File.DMSParser";
                            }
                            else if (param != null && param.ToString().ToUpper() == "SPK")
                            {
                                parsertype = "PriraVik.Beacon.Parsers.File.SPKParser";
                            }

                            // Activator.CreateInstance needs the resolved parser type to have a
                            // public parameterless constructor.
                            IBeaconFileParser parser = (IBeaconFileParser) Activator.CreateInstance(GetTypes.ReturnType(parsertype));

                            ParsedFile parsedFile = null;

                            PendingSelectAll = false;

                            BackgroundWorker bw = new BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = true;

                            // One GUID ties together the open, update and close status events, so
                            // the status dialog knows which job each message belongs to.
                            string processID = Guid.NewGuid().ToString();

                            // The dialog offers no cancel button. The worker supports
                            // cancellation, but the loop never checks for it.
                            var statusEvent = new OpenStatusEvent
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Importing File",
                                Title = "Importing File"
                            };

                            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusEvent);


                            // Errors from every row build up in this string, which the closure
                            // shares. It is written on the worker thread and read in the completed
                            // handler.
                            string error = "";
                            bw.DoWork += (s, args) =>
                            {
                                // Parsing runs on the worker thread. An exception here ends DoWork
                                // and reaches the completed handler as args.Error.
                                parsedFile = parser.ParseFile(ManualImportFilePath);

                                int counter = 0;
                                foreach (var line in parsedFile.Lines)
                                {
                                    counter++;
                                    ImportedShipment importedShipment = new ImportedShipment();
                                    // The airbill type, employee ID and grouping ID come from the
                                    // current manual entry for each line. Changing that entry
                                    // during an import affects the rows that remain.
                                    importedShipment.AirbillTypeCode = ManualShipmentEntry.AirbillTypeCode;
                                    // Only the first barcode of a line is kept, and a line with no
                                    // barcodes leaves Barcode unset.
                                    if (line.Barcodes.Count > 0)
                                        importedShipment.Barcode = line.Barcodes[0].BarcodeText;

                                    importedShipment.Dimensions = new Dimensions();
                                    importedShipment.Dimensions.Height = line.Height;
                                    importedShipment.Dimensions.Width = line.Width;
                                    importedShipment.Dimensions.Length = line.Length;
                                    importedShipment.Dimensions.UnitOfMeasure = Configuration.DimUnits;

                                    importedShipment.Weight = new Weight();
                                    importedShipment.Weight.Amount = line.Weight;
                                    importedShipment.Weight.UnitOfMeasure = Configuration.WeightUnits;

                                    importedShipment.EmployeeID = ManualShipmentEntry.EmployeeID;


                                    importedShipment.ID = null;
                                    importedShipment.ImportDate = line.UnitLocalTime;
                                    importedShipment.Processed = false;
                                    importedShipment.Selected = false;
                                    // A blank FormID becomes "1". A null FormID does not match ""
                                    // and is left as it is.
                                    if (importedShipment.FormID == "")
                                        importedShipment.FormID = "1";
                                    // For example, grouping "G1" and file "C:\in\day1.txt" give
                                    // "G1_File_day1", so all rows from one file share a group.
                                    importedShipment.RecordGroupingID = ManualShipmentEntry.RecordGroupingID + "_File_" + Path.GetFileNameWithoutExtension(ManualImportFilePath);

                                    try
                                    {
                                        var newID = _ShipmentRecordProvider.Insert(importedShipment);
                                        // BeginInvoke queues the status update and the collection
                                        // add on the UI thread without blocking the worker. Both
                                        // run only after Insert succeeds, so a failed row is never
                                        // shown as pending.
                                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage
                                            {
                                                JobGUID = processID,
                                                Message = "Inserting Shipment: " + importedShipment.TrackingNumber,
                                            });

                                            PendingShipments.Add(importedShipment);
                                        }));
                                        // Pauses 40 ms after each inserted row, so a 500-row file
                                        // spends about 20 seconds sleeping in total.
                                        Thread.Sleep(40);
                                    }
                                    catch (Exception ex)
                                    {
                                        // The counter starts at 1, so the third line reads "Row:
                                        // 3: ...". Newlines in the message become "; " so that
                                        // each failure stays on one line. The failing row is
                                        // skipped and the loop moves on.
                                        error += "Row: " + counter + ": " + ex.Message.Replace(Environment.NewLine, "; ") + Environment.NewLine;
                                    }
                                }
                            };

                            // BackgroundWorker raises this on the context that started it,
                            // normally the UI thread. It closes the status dialog, resets manual
                            // entry, adds any worker exception and shows one "Import Error"
                            // message if anything went wrong.
                            bw.RunWorkerCompleted += (s, args) =>
                            {
                                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                                ClearManualShipmentCommand.Execute(null);
                                if (args.Error != null)
                                    error += args.Error.Message.Replace(Environment.NewLine, "; ") + Environment.NewLine;
                                if (error.Length > 0)
                                {
                                    PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                                    {
                                        Title = "Import Error",
                                        MessageContents = error
                                    };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                }
                            };

                            // Starts DoWork on a pool thread, so the command returns at once while
                            // the status dialog shows progress.
                            bw.RunWorkerAsync();


                        }
                        else
                        {
                            PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                            {
                                Title = "File Error",
                                MessageContents = "The selected file could not be found.  Please select an alternate file."
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }

                    },
                    param => true);
                }

                return _ImportPendingShipmentsCommand;
            }
        }

        RelayCommand _TestBarcodeEventCommand;

        public ICommand TestBarcodeEventCommand
        {
            get
            {
                if (_TestBarcodeEventCommand == null)
                {
                    _TestBarcodeEventCommand = new RelayCommand(param =>
                    {
                        // Publishes a fixed payload right away on the calling thread, unlike
                        // FireScanGunCommand. Weight and dimensions are preset first so that
                        // subscribers see filled values.
                        DataArrivedPayload p = new DataArrivedPayload();

                        p.Data = "1015178280741194296000644307197677";
                        p.DeviceID = "test";
                        p.DeviceName = "test";

                        // ManualShipmentEntry and its Weight and Dimensions objects must already
                        // exist, because they are written without null checks.
                        ManualShipmentEntry.Weight.Amount = 10.5;
                        ManualShipmentEntry.Dimensions.Height = 15;
                        ManualShipmentEntry.Dimensions.Width = 12;
                        ManualShipmentEntry.Dimensions.Length = 10;

                        _EventAggregator.GetEvent<ScanGunDataArrivedEvent>().Publish(p);
                    },
                    param => true);
                }
                return _TestBarcodeEventCommand;
            }
        }

        /// <summary>
        /// Always the opposite of FileImportVisible, so exactly one of the two panels is visible.
        /// </summary>
        public bool ManualEntryVisible
        {
            get
            {
                return !FileImportVisible;
            }
        }

        public bool FileImportVisible
        {
            get
            {
                // True only for LoadFromFile; every other entry method counts as manual entry.
                if (SelectedEntryMethod == ShipmentAddMethod.LoadFromFile) return true;
                return false;
            }

        }

        private ImportedShipment _ManualShipmentEntry;

        public ImportedShipment ManualShipmentEntry
        {
            get
            {
                return _ManualShipmentEntry;
            }
            set
            {

                // Detaching from the old entry before replacing it makes sure that only the
                // current entry's changes reach the handler, and that a replaced entry cannot
                // trigger an automatic add.
                if (_ManualShipmentEntry != null) _ManualShipmentEntry.PropertyChanged -= _ManualShipmentEntry_PropertyChanged;

                _ManualShipmentEntry = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));

                // The new value is dereferenced here, so assigning null throws after the field and
                // notification have already changed.
                _ManualShipmentEntry.PropertyChanged += _ManualShipmentEntry_PropertyChanged;

            }
        }



        public bool Decoding
        {
            get
            {
                return _Decoding;
            }
            set
            {
                _Decoding = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }



        /// <summary>
        /// A FormID change recomputes the form. A Barcode change, when SaveAfterTab is on, adds the
        /// shipment automatically once the barcode reaches 11 characters or more; 10 characters are
        /// ignored. Barcode must not be null in that case, because its Length is read.
        /// </summary>
        private void _ManualShipmentEntry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FormID")
            {
                SetFormID();
            }
            else if (e.PropertyName == "Barcode" && Configuration.SaveAfterTab)
            {

                if (ManualShipmentEntry.Barcode.Length > 10)
                {
                    // Focus is dropped while the barcode is applied, the form set and the shipment
                    // added, then restored so the next scan goes back to the barcode field.
                    FocusBarCode = false;
                    ManualShipmentEntry.SetBarcode();
                    SetFormID();
                    AddManualShipmentCommand.Execute(null);
                    FocusBarCode = true;
                }
            }
        }

        private string _ImportGUID;

        RelayCommand _ImportPendingWizardCommand;

        RelayCommand _PurgePendingCommand;

        #endregion


        #region PendingUpload 

        /// <summary>
        /// The string argument is ignored; every completion simply reloads the master
        /// pending-shipment list.
        /// </summary>
        private void ImportCompleted(string s)
        {
            LoadMasterPendingShipmentsList();
        }

        #endregion

        RelayCommand _ProcessPendingUploadCommand;

        private ObservableCollection<string> _MasterRecords;
        private string _SelectedMasterRecord;
        private bool _PendingSelectAll;

        RelayCommand _ReprocessResultsCommand;

        private List<string> _insertingProductIndexes;

        private ImportedFile _HistoryFile;

        RelayCommand _LoadHistoryFileCommand;

        RelayCommand _DeleteHistoryFileCommand;

        RelayCommand _CancelCommand;

        RelayCommand _ClearCommand;

        RelayCommand _ExportCommand;

        private string _ScaleStatus;

        private bool _Cancel;

        private ObservableCollection<ProcessItem> _Items;

        private ObservableCollection<ProcessItem> _HistoryItems;

        private ObservableCollection<ImportedFile> _HistoryFiles;

        private bool _HistoryTab;

        private CancellationToken _cancelToken;

        private CancellationTokenSource _cancelSource;

        private bool _ProcessingTab;

        private bool _ResultsSelectAll;

        private bool _HistorySelectAll;

        // Scale data bound Timer event
        private DispatcherTimer _scaleTimer;

        RelayCommand _ChangeUserCommand;

        private bool _FocusBarCode;

        RelayCommand _AddManualShipmentCommand;

        RelayCommand _ClearManualShipmentCommand;

        RelayCommand _ConfigurationCommand;

    }


}
