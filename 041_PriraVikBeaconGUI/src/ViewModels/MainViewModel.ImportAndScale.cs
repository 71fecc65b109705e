/*
 * Loads the list of available file parsers, imports parsed file records into the database on a
 * background worker, and polls a scale on a timer to fill in the manual shipment entry. It also
 * provides the clear and export commands and builds an ImportedRecord from a shipment and the
 * current configuration. ProcessImport stores the file and its selected records through
 * IFileImportProvider. Unless the payload is import-only, it queues ProcessItems and passes a copy
 * of Items to ProceessInsertedScans; when the worker completes, it switches tabs and sets the busy
 * flags. For the scale, SetupScale starts a DispatcherTimer whose tick calls ReadScale off the UI
 * thread and then copies weight, dimensions and image path into ManualShipmentEntry through the
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.GUI.Factories;
using PriraVik.Client.Infrastructure;
using System.Collections.ObjectModel;
using System.Windows;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using System.Windows.Threading;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Client.Infrastructure.Utilities;
using System.Data;
using System.ComponentModel;
using PriraVik.Beacon.GUI.Events;
using Unity;

namespace  PriraVik.Beacon.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel
    {
        #region Private Methods

        /// <summary>
        /// Builds one Parser entry, holding the display name and full type name, for every
        /// IBeaconFileParser the container resolves. A "Select" placeholder goes first, then the
        /// entry whose TypeName matches Configuration.FileParserType is preselected. If resolving
        /// throws, the catch keeps the entries gathered so far, and the placeholder is still added,
        /// so File is always set.
        /// </summary>
        private void LoadFiles()
        {
            Files = new List<Parser>();
            try
            {
                var fileparsers = _Container.ResolveAll<IBeaconFileParser>();
                foreach (var p in fileparsers)
                {
                    Parser parser = new Parser();
                    parser.Name = p.ParserName;
                    parser.TypeName = p.GetType().FullName;
                    Files.Add(parser);
                }

                // Sorting happens before the placeholder is inserted, so "Select" stays at index 0
                // whatever the parser names are.
                Files = Files.OrderBy(k => k.Name).ToList();

            }
            catch (Exception)
            {

            }

            // The placeholder has no TypeName, so it can never match the configured parser type
            // below.
            Files.Insert(0, new Parser() { Name = "Select" });
            File = Files[0];
            if (Configuration.FileParserType != null)
            {

                // If several parsers share the configured type name, FirstOrDefault takes the
                // first one in name order.
                if (Files.Count(k => k.TypeName == Configuration.FileParserType) > 0)
                {
                    File = Files.FirstOrDefault(k => k.TypeName == Configuration.FileParserType);
                }
            }

            // Insert on a List raises no change notification, so bindings are told explicitly once
            // the list is final.
            OnPropertyChanged("Files");
        }

        #endregion

        #region Events

        /// <summary>
        /// A null payload or null file returns before any busy flag is set. The fileID variable is
        /// shared by the DoWork and RunWorkerCompleted closures; -1 means no file id was obtained,
        /// which the completion handler checks with "&gt; -1".
        /// </summary>
        private void ProcessImport(ProcessRecordSetPayload p)
        {
            if (p == null) return;
            if (p.File == null) return;
            int fileID = -1;
            // The tab and busy flags are set before the worker starts, so the view shows progress
            // right away.
            ProcessingTab = true;
            ProcessingFile = true;
            updateMessage("Loading file...");
            try
            {
                // An exception inside DoWork reaches RunWorkerCompleted as args.Error, not the
                // catch below. That catch only covers building and starting the worker.
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                bw.DoWork += delegate (object s, DoWorkEventArgs args)
                {
                    //File
                    IFileImportProvider fileimportprovider = _Container.Resolve<IFileImportProvider>();
                    string filepath = "";
                    // A payload that already has a FileID reuses the stored file. Otherwise a new
                    // file row is added, and its id becomes the FileID of every record.
                    if (p.File.FileID != null)
                    {
                        fileID = p.File.FileID.Value;
                    }
                    else
                    {
                        fileID = fileimportprovider.AddFile(new ImportedFile()
                        {
                            FilePath = p.File.FileName
                        });
                        filepath = p.File.FileName;

                        //insert into history items collection.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                            HistoryFiles.Add(new ImportedFile()
                            {
                                DatabaseID = fileID,
                                ImportDate = DateTime.Now,
                                FilePath = p.File.FileName
                            });
                        }));
                    }
                    //Insert Into Records
                    foreach (var r in p.Records.Where(k => k.ImportRecord))
                    {
                        // Only records flagged ImportRecord reach this point. Each is stamped with
                        // the file id and then takes the database id that AddFileRecord returns.
                        r.FileID = fileID;
                        int recordid = fileimportprovider.AddFileRecord(r);
                        r.DatabaseID = recordid;
                        // For an import-only run the records are stored, but no ProcessItems are
                        // queued for scanning.
                        if (!p.ImportOnly)
                        {
                            AddItem(new ProcessItem()
                            {
                                Processed = false,
                                Reply = null,
                                Record = r,
                            });
                        }
                        updateMessage("Added " + r.TrackingNumber + " to database.");

                    }
                    if (!p.ImportOnly)
                    {
                        // Processing runs inside DoWork, on a copy of Items taken with ToList,
                        // using the current Configuration.
                        ProceessInsertedScans(Items.ToList(), Configuration);
                    }
                    
                };
                bw.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                {
                    // On failure the message is published and ProcessingFile is cleared.
                    // ProcessingTab stays true, so the user remains on the processing view.
                    if (args.Error != null)
                    {
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message()
                        {
                            Title = "Error",
                            MessageContents = args.Error.Message
                        });
                        ProcessMessage = "Error: " + args.Error.Message;
                        ProcessingFile = false;
                        return;
                    }
                    // After an import-only run the view moves to the history tab and clears the
                    // current items. If the file id is found in HistoryFiles, that file is
                    // selected and loaded through LoadHistoryFileCommand. A reused FileID that is
                    // missing from HistoryFiles just leaves the history selection empty.
                    if (p.ImportOnly)
                    {
                        HistoryTab = true;
                        HistoryItems.Clear();
                        HistoryFile = null;
                        ProcessingTab = false;
                        ProcessingFile = false;

                        this.Items.Clear();
                        if (fileID > -1 && this.HistoryFiles.Count(k => k.DatabaseID == fileID) > 0)
                        {
                            //find in collection
                            ImportedFile f = this.HistoryFiles.First(k => k.DatabaseID == fileID);
                            this.HistoryFile = f;
                            this.LoadHistoryFileCommand.Execute(null);
                        }
                    }
                    else
                    {
                        
                        // The scans were already processed inside DoWork, so only the busy flag is
                        // left to clear.
                        ProcessingFile = false;
                    }
                                    
                };

                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Message e = new Message()
                {
                    Title = "Error",
                    MessageContents = ex.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(e);
                ProcessMessage = "Error: " + ex.Message;
                ProcessingFile = false;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created once and cached in _ClearCommand, and always executable. It empties both item
        /// lists, sets the counters to null rather than zero, and reselects the first history file
        /// when any exist.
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
                            Items.Clear();
                            HistoryItems.Clear();
                            ProcessingFile = false;
                            FileRecordCount = null;
                            Errors = null;
                            TotalProcessed = null;
                            Processed = null;
                            if (HistoryFiles.Count > 0)
                            {
                                HistoryFile = HistoryFiles[0];
                            }
                        },
                        param => true);

                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Runs its changes through the dispatcher, so it can be called from any thread. It sets
        /// Cancel and returns the view to the import tab.
        /// </summary>
        private void CancelRecordImport(string s)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                updateMessage("");
                Cancel = true;
                ImportTab = true;
                ProcessingFile = false;
                
            }));
        }
      

        /// <summary>
        /// Raises a change notification on every set, even when the value does not change.
        /// </summary>
        public bool ImportTab
        {
            get { return _ImportTab; }
            set
            {
                _ImportTab = value;
                OnPropertyChanged("ImportTab");
            }
        }


        /// <summary>
        /// Exports HistoryItems while the history tab is active and Items otherwise, copied into a
        /// List&lt;object&gt;. The export itself is left to whoever handles ExportRequested; this
        /// command only publishes the request, typed as a ProcessItem object list.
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
                            var obs = new List<object>();
                            if (HistoryTab)
                            {
                                foreach (var v in this.HistoryItems)
                                {
                                    obs.Add(v);
                                }
                            }
                            else
                            {
                                foreach (var v in this.Items)
                                {
                                    obs.Add(v);
                                }
                            }
                            ExportEvent exportevent = new ExportEvent()
                            {
                                DataTableToExport = null,
                                ExportObjectType = ExportEvent.ExportTypes.ObjectList,
                                ExportType = typeof(ProcessItem),
                                ItemsToExport = obs,
                                ItemToExport = null,
                            };
                            _EventAggregator.GetEvent<ExportRequested>().Publish(exportevent);
                        },
                        param => true);

                }
                return _ExportCommand;
            }
        }

        #endregion

        #region Scale

        /// <summary>
        /// True only when a configuration exists and its entry type is ScaleDimensionEntry; both
        /// the read and the apply steps check it.
        /// </summary>
        private bool ScaleEnabled
        {
            get
            {
                if (Configuration == null) return false;
                else
                    if (Configuration.EntryType == ShipmentAddMethod.ScaleDimensionEntry) return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Each call creates and starts a new timer. The poll interval comes from
        /// IScaleGeneralSettings in whole seconds, for example 5 becomes a 00:00:05 interval.
        /// DispatcherTimer raises Tick on the dispatcher thread.
        /// </summary>
        private void SetupScale()
        {
            if (_scaleTimer != null) _scaleTimer = null;
            _scaleTimer = new DispatcherTimer();
            _scaleTimer.Tick += _scaleTimer_Tick;
            IScaleGeneralSettings gensettings = _Container.Resolve<IScaleGeneralSettings>();
            int timeinterval = 10;
            timeinterval = gensettings.ScalePollTimeInSeconds;
            _scaleTimer.Interval = new TimeSpan(0, 0, timeinterval);
            _scaleTimer.IsEnabled = true;
            _scaleTimer.Start();
          }

        /// <summary>
        /// The scale is read on a thread-pool task so a slow device does not block the UI. results
        /// starts with Error set, and the inner catch keeps the task from faulting, so the
        /// continuation with OnlyOnRanToCompletion still runs and skips anything that failed or
        /// came back null.
        /// </summary>
        private void _scaleTimer_Tick(object sender, EventArgs e)
        {
            
            try
            {
                ScaleResults results = new ScaleResults();
                results.Error = true;
                Task.Run(() => {
                    try
                    {
                        results = ReadScale();
                    }catch (Exception)
                    {

                    }
                }).ContinueWith(antecedent =>
                {
                    // ScaleEnabled is checked again after the read, so a configuration change made
                    // during the read drops the result. The continuation is not on the UI thread,
                    // so the entry is updated through the dispatcher.
                    if (ScaleEnabled && results != null && results.Error == false)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => {

                            // Weight is copied only when the scale reports it read and a value is
                            // present. Dimensions are cast to double, and units are copied for
                            // each.
                            if (results.WeightRead && results.Weight.HasValue)
                            {
                                ManualShipmentEntry.Weight.Amount = Convert.ToDouble(results.Weight.Value);
                                ManualShipmentEntry.Weight.UnitOfMeasure = results.Units;
                            }
                            if (results.DimensionsRead)
                            {
                                ManualShipmentEntry.Dimensions.Height = (double)results.Dimensions.Height;
                                ManualShipmentEntry.Dimensions.Length = (double)results.Dimensions.Length;
                                ManualShipmentEntry.Dimensions.Width = (double)results.Dimensions.Width;
                                ManualShipmentEntry.Dimensions.UnitOfMeasure = results.Dimensions.Units;
                            }

                            foreach (var o in results.AdditionalData)
                            {
                                // The key is compared in upper case, so "TrackerImage" and
                                // "TRACKERIMAGE" both set the image path.
                                if (o.Key.ToUpper() == "TRACKERIMAGE")
                                {
                                    ManualShipmentEntry.ImagePath = o.Value.ToString();
                                    
                                }
                            }

                        }));
                    }
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Shown in the status bar; ReadScale updates it through the dispatcher because it runs off
        /// the UI thread.
        /// </summary>
        public string ScaleStatus { get { return _ScaleStatus; }
            set
            {
                _ScaleStatus = value;
                OnPropertyChanged("ScaleStatus");
            }
        }

        /// <summary>
        /// Resolves IScale on every read. When the scale is disabled in configuration it returns a
        /// new ScaleResults without touching the device. Status text follows the outcome: an error
        /// with a null message or "DISABLED" (any case) leaves the status unchanged, and any other
        /// error shows "Scale Error: " plus the message. A successful read with no weight shows
        /// "Scale: No weight read". A weight of 12.5 shows "Scale: 12.5 read". An exception shows
        /// its message and returns null, which the tick handler's null check filters out.
        /// </summary>
        private ScaleResults ReadScale()
        {
            if (!ScaleEnabled) return new ScaleResults();
            try
            {
                var o = _Container.Resolve<IScale>();
                var results = o.Read();
                if (results.Error)
                {
                    //push status up to statusbar
                    if (results.Message == null)
                    {
                    }
                    else
                        if (results.Message.ToUpper() == "DISABLED")
                    {
                        //no status if disabled.
                    }
                    else
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            ScaleStatus = "Scale Error: " + results.Message;
                        }));
                    }
                }
                else
                {
                    if (!results.Weight.HasValue)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            ScaleStatus = "Scale: No weight read";
                        }));
                    }
                    else
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            ScaleStatus = "Scale: " + results.Weight.Value + " read";
                        }));
                    }
                }
                return results;
            }
            catch (Exception ex)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                    ScaleStatus = "Scale: " + ex.Message;
                }));
                return null;
            }
        }

        #endregion

        #region Utility

     
        /// <summary>
        /// Builds a new ImportedRecord from one shipment and the configuration. It applies scan
        /// date, default scan flags, config values, product mapping, dimensions, serial number and
        /// charge codes, with the pickup settings applied last.
        /// </summary>
        private ImportedRecord FormatRecord(ImportedShipment shipment, ConfigValues config)
        {
            ImportedRecord r = new ImportedRecord();
            r.Barcode = shipment.Barcode;
            if (shipment.CustomScanDateEnabled)
                r.CustomScanTime = shipment.CustomScanDate;

            //this is an override of the date request.
            if (config.CustomScanDate && config.ScanApplyTime.HasValue && config.ScanApplyTime.Value > DateTime.Now.AddDays(-90))
            {
                // The configured scan time replaces the shipment's own date only when it is
                // enabled, set, and later than 90 days before now. A time set 100 days ago is
                // ignored, so the shipment's CustomScanDate (or nothing) stays.
                r.CustomScanTime = config.ScanApplyTime;
            }

            //apply scans
            r.ScansRequested = new ImportedScanTypes();
            r.ScansRequested.COMM = config.Scan_Default_COM;
            r.ScansRequested.PUP = config.Scan_Default_PUP;
            r.ScansRequested.Rex82 = config.Scan_Default_Rex82;
            r.ScansRequested.Rex83 = config.Scan_Default_Rex83;
            r.ScansRequested.SIP = config.Scan_Default_SIP;
            r.ScansRequested.SOP = config.Scan_Default_SOP;
            r.ScansRequested.VAN = config.Scan_Default_VAN;
            r.ScansRequested.HAL = config.Scan_Default_HAL;
            r.ScansRequested.PUX23 = config.Scan_Default_PUX23;
            r.ScansRequested.PUX46 = config.Scan_Default_PUX46;
            r.ScansRequested.Pux26 = config.Scan_Default_PUX26;
            r.ScansRequested.STAT14 = config.Scan_Default_STAT14;
            r.ScansRequested.STAT55 = config.Scan_Default_STAT55;
            r.ScansRequested.STAT56 = config.Scan_Default_STAT56;
            r.ScansRequested.STAT65 = config.Scan_Default_STAT65;
            r.ScansRequested.STAT67 = config.Scan_Default_STAT67;
            r.ScansRequested.STAT68 = config.Scan_Default_STAT68;
            r.ScansRequested.STAT71 = config.Scan_Default_STAT71;
            r.ScansRequested.STAT72 = config.Scan_Default_STAT72;
            r.ScansRequested.Stat66 = config.Scan_DefualtSTAT66Scan;
            r.ScansRequested.Stat44 = config.Scan_DefualtSTAT44Scan;
            r.ScansRequested.Stat41 = config.Scan_DefualtSTAT41Scan;
            r.ScansRequested.Stat37 = config.Scan_DefualtSTAT37Scan;
            r.ScansRequested.Stat34 = config.Scan_DefualtSTAT34Scan;
            r.ScansRequested.Stat33 = config.Scan_DefualtSTAT33Scan;
            r.ScansRequested.Stat32 = config.Scan_DefualtSTAT32Scan;
            r.ScansRequested.Stat31 = config.Scan_DefualtSTAT31Scan;
            r.ScansRequested.Stat22 = config.Scan_DefualtSTAT22Scan;
            r.ScansRequested.Stat20 = config.Scan_DefualtSTAT20Scan;
            r.ScansRequested.Stat19 = config.Scan_DefualtSTAT19Scan;
            r.ScansRequested.Stat18 = config.Scan_DefualtSTAT18Scan;

            // Records without a barcode fall back to the shipment's tracking number.
            if (String.IsNullOrWhiteSpace(r.Barcode))
            {
                r.Barcode = shipment.TrackingNumber;
            }

            r.AirbillTypeCode = config.AirBillType; 
            r.PackagesRouted = config.PackagesRouted;
            r.TrackCityZip = config.StationPostalCode;
            r.TrackingCountryCode = config.CountryCode;
            r.ExtraHours = config.ExtraHours;
            r.SIPRouteNumber = config.SIPRoute;
            r.SOPRouteNumber = config.SOPRoute;
            r.HALComment = config.HALComment ?? "";
            r.HALRecipientName = config.HALRecipient ?? "";
            r.HALRecipientNameType = config.HALRecipientType;
            r.HALShipperName = config.HALShipperNameNumber ?? "";
            r.HALPhoneNumber = config.HALPhoneNumber ?? "";
            if (config.Scan_Default_COM)
            {
                // The comment is the configured comment followed by " AWB#" and the record's
                // TrackingNumber.
                r.Comment = config.Comment + " AWB#" + r.TrackingNumber;
            }

            //lookup product mapping
            if (_ProductIndexs.Count(k => k.ProductIndex == r.ProductIndex) > 0)
            {
                // The mapping's ServiceBase and PackageType must be non-null, since their Length
                // is read. Codes are left-padded with zeros to two characters, so "5" becomes
                // "05"; longer codes are left unchanged.
                ProductIndexMapping po = _ProductIndexs.First(k => k.ProductIndex == r.ProductIndex);
                r.BaseServiceCode = po.ServiceBase;
                r.PackageType = po.PackageType;
                r.FormID = po.FormID;
                while (r.BaseServiceCode.Length < 2) r.BaseServiceCode = "0" + r.BaseServiceCode;
                while (r.PackageType.Length < 2) r.PackageType = "0" + r.PackageType;
            }
            else
            {
                // Without a mapping, zero codes are used, and the shipment's own FormID is kept
                // when it is not empty.
                r.BaseServiceCode = "00";
                r.PackageType = "00";
                r.FormID = "000";
                if (!String.IsNullOrEmpty(shipment.FormID)) r.FormID = shipment.FormID;

            }

            // Dimensions and weight are copied only when the shipment has values; units are always
            // copied, even if null.
            if (r.DeliveryRouteNumber == null) r.DeliveryRouteNumber = "";
            r.DestinationCityName = "";
            r.DestinationLocationCode = "";
            r.DimConfidence = "100%";
            r.FileID = null;
            if (shipment.Dimensions.Height.HasValue) r.Height = shipment.Dimensions.Height.Value;
            if (shipment.Dimensions.Length.HasValue) r.Length = shipment.Dimensions.Length.Value;
            if (shipment.Dimensions.Width.HasValue) r.Width = shipment.Dimensions.Width.Value;
            r.DimUnits = shipment.Dimensions.UnitOfMeasure;
            if (shipment.Weight.Amount.HasValue) r.Weight = shipment.Weight.Amount.Value;
            r.WeightUnits = shipment.Weight.UnitOfMeasure;
            r.InterfaceSoftwareVersion = "000";
            r.LocationID = config.LocationID;
            if (config.Scan_Default_VAN)
            {
                //route
                r.DeliveryRouteNumber = config.VanRouteNumber;
                VanScanDeliveryDayType v;
                // The configured van type is converted by name. If TryParse fails, v holds the
                // enum's default value, and that is assigned.
                Enum.TryParse(config.VanType.ToString(), out v);
                r.DeliveryDayCode = v;
            }

            r.RecordBarcodeCount = 1;
            r.ScansRequested.POD = config.Scan_Default_POD;
            r.ScansRequested.PODEDR = config.Scan_Default_PODEDR;
            r.PODLocationType = config.PODDeliveryLocationCode;
            r.PODRouteNumber = config.PODRouteNumber;
            r.STAT_Comment = config.Scan_STAT_Comment;
            if (!String.IsNullOrEmpty(config.Scan_STAT_ReturnName))
                r.Scan_STAT_ReturnName = config.Scan_STAT_ReturnName;
            if (!String.IsNullOrEmpty(config.Scan_STAT_ReturnTrackingNumber))
                r.Scan_STAT_ReturnTrackingNumber = config.Scan_STAT_ReturnTrackingNumber;
            r.Scan_STAT_Stat14ReturnStatus = config.Scan_STAT_Stat14ReturnStatus;
            // The shipment ID becomes the serial record number; without an ID, "000000" is used.
            if (shipment.ID.HasValue)
            {
                r.SerialRecordNumber = shipment.ID.Value.ToString();
            }
            else
                r.SerialRecordNumber = "000000";

            r.TrackingCountryCode = config.CountryCode;
            r.UnitLocalDate = shipment.ImportDate;
            r.UnitLocalTime = shipment.ImportDate;
            // Each configured chargeable code is added as its Clone() result.
            foreach (var ccode in config.ChargeableCodes)
            {
                r.ChargeableCode.Add(ccode.Clone());
            }

            //pup
            if (config.Scan_Default_PUP || config.PUX)
            {
                r.CosmosDispatchNumber = config.PupDispatchNumber;
                r.PickupRouteNumber = config.PupRouteNumber;
                r.PackagesRouted = config.PackagesRouted;

                PickupStopType v;
                Enum.TryParse(config.PupStopType.ToString(), out v);
                r.PickupStopType = v;
                r.ChargeableCode = new ObservableCollection<ChargeableCode>();
                foreach (var ccode in config.ChargeableCodes)
                {
                    r.ChargeableCode.Add(ccode.Clone());
                }
                r.SpecialHandlingCodes = new ObservableCollection<SpecialHandlingCode>();
                foreach (var scode in config.SpecialHandlingCodes)
                {
                    r.SpecialHandlingCodes.Add(scode.Clone());
                }
              

            }

            return r;
        }

        #endregion



    }
}
