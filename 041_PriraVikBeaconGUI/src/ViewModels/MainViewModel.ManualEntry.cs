/*
 * Drives the manual shipment entry screen and the selection, settings and popup commands around
 * it. LoadSettings resets the view from a fresh ConfigValues, publishes the sender, picks the
 * matching file parser and seeds ManualShipmentEntry from configuration. It also starts loading
 * product index mappings on a background worker. Adding a shipment may fill FormID from a decoded
 * barcode, then validates and inserts the entry and moves any attached image. It then queues the
 * record onto PendingShipments and runs the clear command, which rebuilds the entry on the UI
 * dispatcher and pulses FocusBarCode so the view can refocus barcode input.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Beacon.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel
    {
        #region Attributes

        /// <summary>
        /// The setter pushes the value onto every item in Items after raising the notification; the
        /// getter returns only the stored flag, so it can disagree with items toggled one by one.
        /// </summary>
        public bool ResultsSelectAll
        {
            get
            {
                return _ResultsSelectAll;
            }
            set
            {
                _ResultsSelectAll = value;
                OnPropertyChanged("ResultsSelectAll");
                foreach (ProcessItem item in Items)
                {
                    item.Selected = value;
                }
            }
        }
        /// <summary>
        /// Same pattern as ResultsSelectAll, applied to HistoryItems.
        /// </summary>
        public bool HistorySelectAll
        {
            get
            {
                return _HistorySelectAll;
            }
            set
            {
                _HistorySelectAll = value;
                OnPropertyChanged("HistorySelectAll");
                foreach (ProcessItem item in HistoryItems)
                {
                    item.Selected = value;
                }
            }
        }
        /// <summary>
        /// Built once and cached. Each execution resolves the popup view model from the container
        /// and publishes it through OpenPopupWindow; it can always execute.
        /// </summary>
        public ICommand ChangeUserCommand
        {
            get
            {
                if (_ChangeUserCommand == null)
                {
                    _ChangeUserCommand = new RelayCommand(param =>
                    {
                        EmployeeSelectionScreenPopupViewModel PopVM = _Container.Resolve<EmployeeSelectionScreenPopupViewModel>();
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(PopVM);
                    }, param => true);
                }
                return _ChangeUserCommand;
            }
        }

        #endregion


        #region Methods
        /// <summary>
        /// Clear runs first, so the view is reset before the reloaded configuration is applied.
        /// </summary>
        private void LoadSettings(string s = "")
        {
            Clear();
            ConfigValues tmp = new ConfigValues();
            tmp.Load(_Container);
            Configuration = tmp;
            // Only non-whitespace text is published, so a blank Sender setting publishes nothing.
            if (Configuration.Sender != null && Configuration.Sender.Trim() != "")
            {
                _EventAggregator.GetEvent<ChangeSenderRequested>().Publish(Configuration.Sender);
            }
            // If no parser's TypeName matches the configured type, File keeps whatever value it
            // had before.
            if (Files != null)
                if (Configuration.FileParserType != null && Files.Count(k => k.TypeName == Configuration.FileParserType) > 0)
                {
                    File = Files.FirstOrDefault(k => k.TypeName == Configuration.FileParserType);
                }
            OnPropertyChanged("Files");
            // Calls the timer handler directly with null arguments, so one refresh runs now rather
            // than at the next tick.
            dispatcherTimer_Tick(null, null);            
            AirBillTypeCodes = _AirBillTypeProvider.Get();
            ManualShipmentEntry = new ImportedShipment();
            ManualShipmentEntry.EmployeeID = Configuration.EmployeeID;
            ManualShipmentEntry.Dimensions.UnitOfMeasure = Configuration.DimUnits;
            ManualShipmentEntry.Weight.UnitOfMeasure = Configuration.WeightUnits;
            ManualShipmentEntry.AirbillTypeCode = Configuration.AirBillType;
            FocusBarCode = true;

            // The list is replaced with an empty one first, so readers see no mappings until the
            // worker's DoWork assigns the provider result; there is no completion handler.
            _ProductIndexs = new List<ProductIndexMapping>();
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += new DoWorkEventHandler((s1, args) =>
            {
                _ProductIndexs = _ProductIndexProvider.Get();
            });
            bw.RunWorkerAsync();

        }

        /// <summary>
        /// Employee, airbill type code and grouping ID carry over from the previous entry, but
        /// units are reloaded from Configuration, so a unit changed on one entry is not kept for
        /// the next.
        /// </summary>
        private void ClearManualShipmenEntry()
        {
            FocusBarCode = false;
            var p = ManualShipmentEntry;
            ManualShipmentEntry = new ImportedShipment();
            ManualShipmentEntry.EmployeeID = p.EmployeeID;
            ManualShipmentEntry.AirbillTypeCode = p.AirbillTypeCode;
            ManualShipmentEntry.Dimensions.UnitOfMeasure = Configuration.DimUnits;
            ManualShipmentEntry.Weight.UnitOfMeasure = Configuration.WeightUnits;
            ManualShipmentEntry.RecordGroupingID = p.RecordGroupingID;
            FocusBarCode = true;
        }

        public bool FocusBarCode
        {
            get
            {
                return _FocusBarCode;
            }
            set
            {
                _FocusBarCode = value;
                OnPropertyChanged("FocusBarCode");
            }
        }

        public ICommand AddManualShipmentCommand
        {
            get
            {
                if (_AddManualShipmentCommand == null)
                {
                    _AddManualShipmentCommand = new RelayCommand(param =>
                    {
                        InsertManualShipment();
                    }, param => true);
                }
                return _AddManualShipmentCommand;
            }
        }

        /// <summary>
        /// Any exception, including validation text thrown below, ends here and is shown under the
        /// title "Database Error".
        /// </summary>
        private void InsertManualShipment()
        {
            try
            {
                this.ResolveUploadScanProvider();
                var p = ManualShipmentEntry;
                // brc holds the trimmed barcode length and is 0 when Barcode is null or empty;
                // "ABC " gives 3.
                int brc = 0;
                if (!String.IsNullOrEmpty(p.Barcode))
                    brc = p.Barcode.Trim().Length;
                // A decode is attempted only when FormID is empty and the trimmed length is
                // exactly 32 or 34. The untrimmed Barcode is sent. A failed call or a non-SUCCESS
                // reply leaves FormID empty and moves on to validation.
                if (String.IsNullOrEmpty(p.FormID) && (brc == 32 || brc == 34))
                {
                    try
                    {
                        DecodedBarcodeReply retVal = _DecodeTrackingNumberProvider.Decode(new DecodeBarcodeRequest() { DeviceID = Configuration.ClientID, EmployeeID = Configuration.EmployeeID, TrackDate = DateTime.Now, LocationCode = Configuration.LocationID, ASTRABarcode = p.Barcode });
                        if (retVal.HighestSeverity == SeverityType.SUCCESS)
                        {
                            p.FormID = retVal.FormID;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Validate returns message text; any non-empty result aborts before the insert.
                string stren = p.Validate(Configuration.Scan_Default_Rex83, Configuration.Scan_Default_Rex82, false);
                if (stren.Length > 0)
                    throw new Exception(stren);

                // A null ID skips adding to PendingShipments, but the entry is still cleared
                // below.
                int? ID = _ShipmentRecordProvider.Insert(p);
                try
                {
                    if (!String.IsNullOrEmpty(p.ImagePath) && System.IO.File.Exists(p.ImagePath))
                    {
                        string ext = Path.GetExtension(p.ImagePath);
                        // With TrackingNumber "A1" and extension ".jpg", the target is
                        // Constants.ImagePath + "A1_" + the eight-digit current date + ".jpg".
                        var fn = Constants.ImagePath + p.TrackingNumber + "_" + DateTime.Now.ToString("yyyyMMdd") + ext;
                        // File.Copy without overwrite throws if that name already exists, for
                        // example a second image for the same tracking number on the same day.
                        // TryDelete is then skipped and the error is ignored.
                        System.IO.File.Copy(p.ImagePath, fn);
                        TryDelete(p.ImagePath);
                    }
                }
                catch (Exception)
                {
                }
                if (ID.HasValue)
                {
                    p.ID = ID;
                    // The add is queued to the UI dispatcher, so it happens after this method
                    // returns. p stays the inserted object, because clearing assigns a new entry
                    // rather than changing p.
                    Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        PendingShipments.Add(p);
                    }), null);
                }
                // The clear is also queued to the dispatcher, behind the PendingShipments add
                // queued just above.
                ClearManualShipmentCommand.Execute(null);
            }
            catch (Exception er)
            {
                Message Msg = new Message();
                Msg.Title = "Database Error";
                Msg.MessageContents = er.Message;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(Msg);
            }
        }

        /// <summary>
        /// Clearing and refocusing run inside a dispatcher callback, so they happen on the UI
        /// thread even when the command is executed from elsewhere.
        /// </summary>
        public ICommand ClearManualShipmentCommand
        {
            get
            {
                if (_ClearManualShipmentCommand == null)
                {
                    _ClearManualShipmentCommand = new RelayCommand(param =>
                    {
                        Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            ClearManualShipmenEntry();
                            FocusBarcode();
                        }), null);
                    }, param => true);
                }
                return _ClearManualShipmentCommand;
            }
        }

        /// <summary>
        /// Sets the flag false now and true about 30 ms later. RunWorkerCompleted runs on the
        /// synchronization context of the thread that started the worker, which is the UI thread
        /// when called from the clear command. This gives the view a separate false-then-true
        /// change after ClearManualShipmenEntry's own pulse.
        /// </summary>
        private void FocusBarcode()
        {
            FocusBarCode = false;
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += new DoWorkEventHandler((s, args) =>
            {
                Thread.Sleep(30);
            });
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, args) =>
            {
                FocusBarCode = true;
            });
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Same lazy, always-enabled pattern as ChangeUserCommand, opening the configuration popup.
        /// </summary>
        public ICommand ConfigurationCommand
        {
            get
            {
                if (_ConfigurationCommand == null)
                {
                    _ConfigurationCommand = new RelayCommand(param =>
                    {
                        BeaconConfigurationPopupViewModel PopVM = _Container.Resolve<BeaconConfigurationPopupViewModel>();
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(PopVM);
                    }, param => true);
                }
                return _ConfigurationCommand;
            }
        }

        /// <summary>
        /// Does nothing if the dialog is cancelled. With MultiSelect false the loop assigns the
        /// single selected name; with several names the last one would win.
        /// </summary>
        private void SelectManualImportFile(object param)
        {
            var OpenFile = _Container.Resolve<IOpenFileDialogService>();
            PriraVik.Client.Infrastructure.Services.OpenFile parameters = new PriraVik.Client.Infrastructure.Services.OpenFile() { Filter = "All files (*.*)|*.*", Title = "Select File", MultiSelect = false };
            OpenFile.OpenFileDialog(ref parameters);
            if (parameters.FileSelected)
            {
                foreach (string s in parameters.SelectedFileName)
                {
                    ManualImportFilePath = s;
                }
            }

        }
        #endregion

    }
}
