/*
 * Builds import records for a parsed scan file and hands them to an edit popup, and keeps the main
 * view's progress message, counters and processing flag updated on the UI thread. DisplayFile
 * walks each parsed line, fills an ImportedRecord from the line's measurements and the current
 * Configuration, looks up service and package codes through the product index provider, and
 * publishes a popup view model carrying the records through the event aggregator.
 * ApplyConfigurationValues copies the configured scan defaults onto an existing record, with later
 * blocks overriding earlier ones. The message and counter helpers post their changes through the
 * application dispatcher so that background work can call them, and the bound properties raise
 * change notifications.
 */
using PriraVik.BusinessObjects.Enums;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper.BusinessObjects;
using PriraVik.Scale.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

namespace PriraVik.Beacon.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel
    {
        #region Private Methods

        #region Setup Values

        /// <summary>
        /// Overwrites the record's routing, scan flags, delivery-exception and pickup fields with
        /// values from config; the record is passed by ref, and the order of the blocks below
        /// matters because later blocks overwrite fields set by earlier ones.
        /// </summary>
        private void ApplyConfigurationValues(ref ImportedRecord i, ConfigValues config)
        {
            // Resets route numbers, day code, stop type and collections to blank defaults first,
            // so any field that no later config branch touches ends up empty rather than keeping
            // an older value.
            i.Messages = new System.Collections.Generic.List<Messages>();
            i.SIPRouteNumber = "";
            i.SOPRouteNumber = "";
            i.DeliveryDayCode = VanScanDeliveryDayType.D;
            i.DeliveryRouteNumber = "";
            i.CosmosDispatchNumber = "";
            i.PickupRouteNumber = "";
            i.PickupStopType = PickupStopType.D;
            i.ChargeableCode=new ObservableCollection<ChargeableCode>();

            i.AirbillTypeCode = config.AirBillType;
            i.SIPRouteNumber = config.SIPRoute;
            i.SOPRouteNumber = config.SOPRoute;
            if (config.Scan_Default_COM)
            {
                // The comment is the configured text plus the record's tracking number, e.g.
                // "Test" and tracking "123" give "Test AWB#123".
                i.Comment = config.Comment + " AWB#" + i.TrackingNumber;
            }
            i.LocationID = config.LocationID;
            if (config.Scan_Default_VAN)
            {
                i.DeliveryRouteNumber = config.VanRouteNumber;
                VanScanDeliveryDayType dayType = VanScanDeliveryDayType.D;
                // If VanType does not parse, TryParse sets dayType to the enum's zero value, not
                // to the D it was initialised with.
                Enum.TryParse<VanScanDeliveryDayType>(config.VanType.ToString(), out dayType);
                i.DeliveryDayCode = dayType;

            }
            // A new ImportedScanTypes is created, so every scan flag on the record comes from
            // config and none survive from before.
            i.ScansRequested = new ImportedScanTypes();
            i.ScansRequested.COMM = config.Scan_Default_COM;
            i.ScansRequested.PUP = config.Scan_Default_PUP;
            i.ScansRequested.Rex82 = config.Scan_Default_Rex82;
            i.ScansRequested.Rex83 = config.Scan_Default_Rex83;
            i.ScansRequested.SIP = config.Scan_Default_SIP;
            i.ScansRequested.SOP = config.Scan_Default_SOP;
            i.ScansRequested.VAN = config.Scan_Default_VAN;
            i.ScansRequested.PUX23 = config.Scan_Default_PUX23;
            i.ScansRequested.PUX46 = config.Scan_Default_PUX46;
            i.ScansRequested.Pux26 = config.Scan_Default_PUX26;
            i.ScansRequested.HAL = config.Scan_Default_HAL;
            i.ScansRequested.Stat50 = config.Scan_DefualtSTAT50Scan;
            i.ScansRequested.Stat53 = config.Scan_DefualtSTAT53Scan;
            i.ScansRequested.Stat57 = config.Scan_DefualtSTAT57Scan;
            i.ScansRequested.Stat63 = config.Scan_DefualtSTAT63Scan;
            i.ScansRequested.Stat73 = config.Scan_DefualtSTAT73Scan;
            i.ScansRequested.Stat74 = config.Scan_DefualtSTAT74Scan;
            i.ScansRequested.STAT14 = config.Scan_Default_STAT14;
            i.ScansRequested.Stat18 = config.Scan_DefualtSTAT18Scan;
            i.ScansRequested.Stat19 = config.Scan_DefualtSTAT19Scan;
            i.ScansRequested.Stat20 = config.Scan_DefualtSTAT20Scan;
            i.ScansRequested.Stat22 = config.Scan_DefualtSTAT22Scan;
            i.ScansRequested.Stat31 = config.Scan_DefualtSTAT31Scan;
            i.ScansRequested.Stat32 = config.Scan_DefualtSTAT32Scan;
            i.ScansRequested.Stat33 = config.Scan_DefualtSTAT33Scan;
            i.ScansRequested.Stat34 = config.Scan_DefualtSTAT34Scan;
            i.ScansRequested.Stat37 = config.Scan_DefualtSTAT37Scan;
            i.ScansRequested.Stat41 = config.Scan_DefualtSTAT41Scan;
            i.ScansRequested.Stat44 = config.Scan_DefualtSTAT44Scan;
            i.ScansRequested.STAT55 = config.Scan_Default_STAT55;
            i.ScansRequested.STAT56 = config.Scan_Default_STAT56;
            i.ScansRequested.STAT65 = config.Scan_Default_STAT65;
            i.ScansRequested.Stat66 = config.Scan_DefualtSTAT66Scan;
            i.ScansRequested.STAT67 = config.Scan_Default_STAT67;
            i.ScansRequested.STAT68 = config.Scan_Default_STAT68;
            i.ScansRequested.STAT71 = config.Scan_Default_STAT71;
            i.ScansRequested.STAT72 = config.Scan_Default_STAT72;
            i.STAT_Comment = config.Scan_STAT_Comment;
            i.Scan_STAT_ReturnName = config.Scan_STAT_ReturnName;
            i.Scan_STAT_ReturnTrackingNumber = config.Scan_STAT_ReturnTrackingNumber;
            i.Scan_STAT_Stat14ReturnStatus = config.Scan_STAT_Stat14ReturnStatus;
            i.ScansRequested.DEX7 = config.DEX07;
            i.ScansRequested.DEX8 = config.DEX08;
            i.ScansRequested.DEX17 = config.DEX17;
            i.ScansRequested.Dex01 = config.DEX01;
            i.ScansRequested.Dex03 = config.DEX03;
            i.ScansRequested.POD = config.Scan_Default_POD;
            i.ScansRequested.PODEDR = config.Scan_Default_PODEDR;
            i.PODLocationType = config.PODDeliveryLocationCode;
            i.PODRouteNumber = config.PODRouteNumber;
            i.DexDeliveryLocation = config.DeliveryLocationCode;
            i.DexRouteNumber = config.DeliveryRouteNumber;
            i.DexRefusalReason = config.RefusedReason;
            i.DexSignatureFlag = config.DexSignedFlag;
            // The null-coalescing on these delivery-exception text fields means null config values
            // become empty strings on the record.
            i.DexPlacePackageLeft = config.DexPackagePlacement ?? "";
            i.DexReleaseNumber = config.DexReleaseNameOrNumber ?? "";
            i.DexShipperName = config.DexShipperName ?? "";
            i.DexPostalCode = config.DexRecipientPostalCode ?? "";
            i.DexComments = config.DexComments ?? "";
            i.DEXReattemptTime = config.DEXReattemptTime;
            i.DEXRecipientAddress = config.DEXRecipientAddress;
            i.DEXRecipientName = config.DEXRecipientName;
            i.FutureDeliveryDate = config.FutureDeliveryDate;
            i.ExtraHours = config.ExtraHours;
            

            // PUX46 copies the pickup drop box, comment, dispatch and route values; the broader
            // pickup block below repeats these for PUX46 as well.
            if (i.ScansRequested.PUX46)
            {
                i.PUXDropBoxNumber = config.PuxDropBoxNumber;
                i.PUXComment = config.PUXComment;
                i.PickupStopType = config.PupStopType;
                i.CosmosDispatchNumber = config.PupDispatchNumber;
                i.DestinationCityName = "";
                i.PickupRouteNumber = config.PupRouteNumber;
            }
            // The chargeable and special handling collections are rebuilt from config, adding the
            // result of Clone for each configured entry rather than the config objects themselves.
            i.ChargeableCode = new ObservableCollection<PriraVik.Beacon.BusinessObjects.ChargeableCode>();
            foreach (ChargeableCode cc in config.ChargeableCodes)
            {
                i.ChargeableCode.Add(cc.Clone());
            }
            i.SpecialHandlingCodes = new ObservableCollection<SpecialHandlingCode>();
            foreach (SpecialHandlingCode cc in config.SpecialHandlingCodes)
            {
                i.SpecialHandlingCodes.Add(cc.Clone());
            }
            // Runs for any of the three PUX scans or PUP, and is the only branch that copies
            // PackagesRouted from the pickup settings; the stop type is set by parsing the config
            // value's string form.
            if ((i.ScansRequested.PUX46 || i.ScansRequested.Pux26 || i.ScansRequested.PUX23) || i.ScansRequested.PUP)
            {
                i.PUXDropBoxNumber = config.PuxDropBoxNumber;
                i.PUXComment = config.PUXComment;
                i.PickupStopType = config.PupStopType;
                i.CosmosDispatchNumber = config.PupDispatchNumber;
                i.DestinationCityName = "";
                i.PickupRouteNumber = config.PupRouteNumber;
                i.PackagesRouted = config.PackagesRouted;
                PickupStopType pst = PickupStopType.D;
                Enum.TryParse<PickupStopType>(config.PupStopType.ToString(), out pst);
                i.PickupStopType = pst;

            }
            // Placed after the pickup block, so when STAT68 is requested its routed flag replaces
            // the PackagesRouted value set there.
            if (i.ScansRequested.STAT68)
            {
                i.PackagesRouted = config.Stat68RoutedFlag;
                i.DeliveryDate = config.DeliveryDate;
                i.HalPostalCode = config.HALPostalCode;
            }

            i.TrackingCountryCode = config.CountryCode;
            foreach (ChargeableCode cc in config.ChargeableCodes)
            {
                i.ChargeableCode.Add(cc.Clone());
            }
            // The stop type is parsed from config regardless of which scans are requested; on a
            // failed parse it becomes the enum's zero value.
            PickupStopType st = PickupStopType.D;
            Enum.TryParse<PickupStopType>(config.PupStopType.ToString(), out st);
            i.PickupStopType = st;
            // Replaces the collection again, so from here on it holds one entry per configured
            // chargeable code whatever was added above.
            i.ChargeableCode = new ObservableCollection<PriraVik.Beacon.BusinessObjects.ChargeableCode>();
            foreach (ChargeableCode cc in config.ChargeableCodes)
            {
                i.ChargeableCode.Add(cc.Clone());
            }
            // The PUP branch runs last, so for PUP scans the dispatch number, route, stop type and
            // chargeable codes seen by callers are the ones set here.
            if (config.Scan_Default_PUP)
            {
                i.CosmosDispatchNumber = config.PupDispatchNumber;
                i.PickupRouteNumber = config.PupRouteNumber;
                PickupStopType pst = PickupStopType.D;
                Enum.TryParse<PickupStopType>(config.PupStopType.ToString(), out pst);
                i.PickupStopType = pst;
                i.ChargeableCode = new ObservableCollection<ChargeableCode>();
                foreach (ChargeableCode cc in config.ChargeableCodes)
                {
                    i.ChargeableCode.Add(cc.Clone());
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets the processing message and row count, then builds one record per parsed line and
        /// publishes them for editing; ProcessingFile is set to true here and is not cleared by
        /// this method.
        /// </summary>
        private void DisplayFile(ParsedFile file)
        {
            ProcessingFile = true;
            ProcessMessage = "Processing file: " + Path.GetFileName(file.FileName);
            // RowCount is the full line count of the file, even if Cancel later causes lines to be
            // skipped.
            RowCount = file.Lines.Count;

            
            // get product index codes
            IProductIndexProvider productDS = _Container.Resolve<IProductIndexProvider>();
            // The product index mapping is read once per file and searched for every line.
            var productMapping = productDS.Get();

            System.Collections.Generic.List<ImportedRecord> records = new System.Collections.Generic.List<ImportedRecord>();
            
            
            // get special services codes
            IChargeableCodeProvider cSDS = _Container.Resolve <IChargeableCodeProvider>();
            var chargableCodes = cSDS.Get();
            
            foreach (ParsedDataElement x in file.Lines)
            {
                // Once Cancel is true each remaining line is skipped with a cancel message; the
                // loop still finishes and the records built so far are still passed to the popup.
                if (Cancel)
                {
                    updateMessage("Canceling process.");
                    continue;
                }
                
                ImportedRecord r = new ImportedRecord();


                // Only the first barcode of the line is used; a line with an empty Barcodes list
                // throws here.
                r.Barcode = x.Barcodes[0].BarcodeText;

                // set the code stuff
                r.AirbillTypeCode = Configuration.AirBillType;
                r.SIPRouteNumber = Configuration.SIPRoute;
                r.SOPRouteNumber = Configuration.SOPRoute;
                if (Configuration.Scan_Default_COM)
                {
                    r.Comment = Configuration.Comment + " AWB#" + r.TrackingNumber;
                }
                // When a mapping for the record's product index exists, its service base and
                // package type are left-padded with zeros to two characters, e.g. "5" becomes
                // "05"; without a mapping the codes fall back to "00", "00" and form "000".
                if (productMapping.Count(k => k.ProductIndex == r.ProductIndex) >0)
                {
                    ProductIndexMapping x2 = productMapping.First(k => k.ProductIndex == r.ProductIndex);
                    r.BaseServiceCode = x2.ServiceBase;
                    r.PackageType = x2.PackageType;
                    r.FormID = x2.FormID;
                    while (r.BaseServiceCode.Length < 2) r.BaseServiceCode = "0" + r.BaseServiceCode;
                    while (r.PackageType.Length < 2) r.PackageType = "0" + r.PackageType;
                }
                else
                {
                    r.BaseServiceCode = "00";
                    r.PackageType = "00";
                    r.FormID = "000";
                }

                // Normalises a null delivery route to an empty string; the VAN block below may
                // still replace it with the configured route.
                if (r.DeliveryRouteNumber == null)
                    r.DeliveryRouteNumber = "";
                r.DestinationCityName = "";
                r.DestinationLocationCode = "";
                r.DimConfidence = x.DimConfidence;
                DimensionMeasurementType dt = DimensionMeasurementType.IN;
                // DimUnits starts as IN, but if the configured value's string form does not parse,
                // TryParse sets it to the enum's zero value.
                Enum.TryParse<DimensionMeasurementType>(Configuration.DimUnits.ToString(), out dt);
                r.DimUnits = dt;
                r.FileID = null;
                r.Height = x.Height;
                r.InterfaceSoftwareVersion = x.InterfaceSoftwareVersion;
                r.Length = x.Length;
                r.LocationID = Configuration.LocationID;
                if (Configuration.Scan_Default_VAN)
                {
                    r.DeliveryRouteNumber = Configuration.VanRouteNumber;
                    VanScanDeliveryDayType dayType = VanScanDeliveryDayType.D;
                    Enum.TryParse<VanScanDeliveryDayType>(Configuration.VanType.ToString(), out dayType);
                    r.DeliveryDayCode = dayType;
                }
                    r.RecordBarcodeCount = x.RecordBarcodeCount;
                // Only the seven scan flags COMM, PUP, Rex82, Rex83, SIP, SOP and VAN are copied
                // here; the other scan types keep whatever ImportedScanTypes starts with.
                r.ScansRequested = new ImportedScanTypes();
                r.ScansRequested.COMM = Configuration.Scan_Default_COM;
                r.ScansRequested.PUP = Configuration.Scan_Default_PUP;
                r.ScansRequested.Rex82 = Configuration.Scan_Default_Rex82;
                r.ScansRequested.Rex83 = Configuration.Scan_Default_Rex83;
                r.ScansRequested.SIP = Configuration.Scan_Default_SIP;
                r.ScansRequested.SOP = Configuration.Scan_Default_SOP;
                r.ScansRequested.VAN = Configuration.Scan_Default_VAN;
                r.SerialRecordNumber = x.SerialRecordNumber;
                r.TrackingCountryCode = Configuration.CountryCode;
                r.UnitLocalDate = x.UnitLocalDate;
                r.UnitLocalTime = x.UnitLocalTime;
                r.Weight = x.Weight;
                WeightType wt = WeightType.LB;
                // Weight units are parsed from the configured value's string form in the same way
                // as the dimension units.
                Enum.TryParse<WeightType>(Configuration.WeightUnits.ToString(), out wt);
                r.WeightUnits = wt;
                r.Width = x.Width;
                foreach (ChargeableCode cc in Configuration.ChargeableCodes)
                {
                    r.ChargeableCode.Add(cc.Clone());
                }
                // For PUP the chargeable collection is replaced, so the record ends with one entry
                // per configured code instead of the entries added just above.
                if (Configuration.Scan_Default_PUP)
                {
                    r.CosmosDispatchNumber = Configuration.PupDispatchNumber;
                    r.PickupRouteNumber = Configuration.PupRouteNumber;
                    PickupStopType pst = PickupStopType.D;
                    Enum.TryParse<PickupStopType>(Configuration.PupStopType.ToString(), out pst);
                    r.PickupStopType = pst;
                    r.ChargeableCode = new ObservableCollection<ChargeableCode>();
                    foreach (ChargeableCode cc in Configuration.ChargeableCodes)
                    {
                        r.ChargeableCode.Add(cc.Clone());
                    }
                }
                records.Add(r);
            }
            // The records and the source file are set on the popup view model before the event is
            // published, so the popup has its data as soon as it opens.
            ModifyImportRecordsPopupViewModel vm = _Container.Resolve<ModifyImportRecordsPopupViewModel>();
            vm.ImportRecords = records;
            vm.File = file;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }

        /// <summary>
        /// Read by the DisplayFile loop on each line; setting it to true makes the remaining lines
        /// be skipped.
        /// </summary>
        public bool Cancel
        {
            get { return _Cancel; }
            set { _Cancel = value; OnPropertyChanged("Cancel"); }
        }


        /// <summary>
        /// BeginInvoke queues the change on the UI dispatcher and returns at once, so the message
        /// shows only when the dispatcher runs the queued action.
        /// </summary>
        private void updateMessage(string s)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(
                delegate ()
                {
                    ProcessMessage = s;
                }), null);
        }

        /// <summary>
        /// The read and increment run inside the dispatcher action, so increments posted from
        /// several threads run one after another on the UI thread and none is lost.
        /// </summary>
        private void incrementError()
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(
                delegate ()
                {
                    this.Errors = this.Errors + 1;
                }), null);
        }

        /// <summary>
        /// Counts a successfully processed item, posted to the UI thread the same way as the error
        /// counter.
        /// </summary>
        private void incrementSuccess()
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(
                delegate ()
                {
                    this.Processed = this.Processed + 1;
                }), null);
        }

        /// <summary>
        /// Counts every processed item, posted to the UI thread the same way as the other counters.
        /// </summary>
        private void incrementTotal()
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(
                delegate ()
                {
                    this.TotalProcessed = this.TotalProcessed + 1;
                }), null);
        }
        /// <summary>
        /// Each of these collection setters raises PropertyChanged with the property name so bound
        /// lists pick up a replaced collection.
        /// </summary>
        public ObservableCollection<ProcessItem> Items
        {
            get
            {
                return _Items;
            }

            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        }

        public ObservableCollection<ProcessItem> HistoryItems
        {
            get
            {
                return _HistoryItems;
            }

            set
            {
                _HistoryItems = value;
                OnPropertyChanged("HistoryItems");
            }
        }



        public ObservableCollection<ImportedFile> HistoryFiles
        {
            get
            {
                return _HistoryFiles;
            }

            set
            {
                _HistoryFiles = value;
                OnPropertyChanged("HistoryFiles");
            }
        }

        /// <summary>
        /// Bound flag for the history tab; changing it raises PropertyChanged like the collections
        /// above.
        /// </summary>
        public bool HistoryTab
        {
            get
            {
                return _HistoryTab;
            }

            set
            {
                _HistoryTab = value;
                OnPropertyChanged("HistoryTab");
            }
        }

        #endregion


        /// <summary>
        /// The flag change is queued from a worker thread onto the dispatcher, so ProcessingFile
        /// may not have its new value yet when this method returns; if called on the UI thread, the
        /// queued update cannot run until that thread is free.
        /// </summary>
        private void SetProcessingFileFlag(bool status)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += delegate (object s, DoWorkEventArgs args)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(
                                        delegate ()
                                        {
                                            this.ProcessingFile = status;
                                        }), null);
            };

            worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
            {
                //do nothing
            };
            worker.RunWorkerAsync();
            // Blocks the calling thread for 40 milliseconds after starting the worker; the worker
            // may or may not have queued the update by then.
            System.Threading.Thread.Sleep(40);
        }
    }
}
