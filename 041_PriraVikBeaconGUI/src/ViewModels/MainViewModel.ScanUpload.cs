/*
 * Takes scanned shipment records through three stages: an optional tracking and barcode-decoding
 * pass, an optional popup that gathers additional data, and a multi-threaded upload, after which
 * each reply is written back into the on-screen lists and the local file store. The two-argument
 * ProceessInsertedScans starts the first stage on a background worker and fills record fields
 * through GetItemInformation. It then either opens a popup or calls the three-argument overload
 * directly, and ProcessWithAdditionalData forwards a returned popup payload to that same overload.
 * Upload tasks share one concurrent queue of records and report each result through
 * UpdateScanStatus, which posts list changes to the UI dispatcher and stores results on the
 * calling thread. Commands on the same view model purge or repost history, and Validate and Clear
 * check and reset the scan configuration.
 */
namespace PriraVik.Beacon.GUI.ViewModels
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
	using System.Windows.Input;
	using Csv;
	using PriraVik.BarcodeParser.BarcodeParsers.USPSParser.Astra;
	using PriraVik.Beacon.BusinessObjects;
	using PriraVik.Beacon.GUI.Events;
	using PriraVik.Beacon.GUI.Models;
	using PriraVik.BusinessObjects.Tracking;
	using PriraVik.Client.Infrastructure;
	using PriraVik.Client.Infrastructure.Events;
	using PriraVik.Client.Infrastructure.Models;
	using PriraVik.Client.Infrastructure.Services;
	using PriraVik.Client.Infrastructure.Transaction;
	using Microsoft.Practices.Prism.Events;
	using Unity;
	using Microsoft.Win32;

    /// <summary>
    /// The main view model.
    /// </summary>
    public partial class MainViewModel : ViewModelBase, IMainViewModel
    {
        private void ProcessWithAdditionalData(AdditionalDataReturnedPayload payload)
        {
            // A cancelled payload ends the run by clearing the processing flag, so nothing is
            // uploaded and the items keep their current state.
            if (payload.Cancel)
            {
                this.ProcessingFile = false;
            }
            else
            {
                // The shipment list is rebuilt from the payload rather than taken from Items, so
                // exactly the shipments carried in the payload are uploaded, in payload order.
                List<ProcessItem> updatedList = new List<ProcessItem>();
                foreach (AdditionalData r in payload.Data)
                {
                    updatedList.Add(r.Shipment);
                }

                // The payload's own configuration, not this.Configuration, governs this upload.
                this.ProceessInsertedScans(updatedList, payload.Configuration, payload.Data);
            }
        }

        /// <summary>
        /// First stage of an upload: tracks and decodes the items on a background worker, then uses
        /// the item count and scan flags to decide whether additional data must be gathered before
        /// the three-argument overload uploads them.
        /// </summary>
        private void ProceessInsertedScans(List<ProcessItem> itemz, ConfigValues configuration)
        {
            List<AdditionalData> additionalData = new List<AdditionalData>();

            var w = new BackgroundWorker();
            w.WorkerReportsProgress = true;
            w.WorkerSupportsCancellation = true;
            // The job GUID ties the status dialog's open, update and close events together. It is
            // also passed to GetItemInformation, so per-shipment progress lands in the same
            // dialog.
            var processID = Guid.NewGuid().ToString();
            var o = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Tracking Shipments", Title = "Gathering Information" };
            this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(o);

            w.DoWork += (s, args) =>
            {
                // Tracking is skipped only for a single item when none of PUX, POD or the default
                // PUP scan is on, and a batch of two or more is always tracked. Example: one item
                // with only STAT68 set skips tracking here but still continues to the
                // data-gathering step below.
                if (itemz.Count <= 1 && configuration.PUX == false && configuration.POD == false && !configuration.Scan_Default_PUP)
                {
                    // don't track
                }
                else
                {
                    this.GetItemInformation(itemz, processID);
                }
            };

            w.RunWorkerCompleted += (s, args) =>
            {
                // The dialog is closed before anything else, so it closes on both the error path
                // and the success path.
                this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                // A failure here includes the exception GetItemInformation throws for a sender
                // without a web services meter. The run stops with nothing uploaded.
                if (args.Error != null)
                {
                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Error(s)", MessageContents = args.Error.Message });
                    this.ProcessingFile = false;
                    return;
                }

                // orbut records that a single item was kept going by PUX, POD, PUP or STAT68. Only
                // when it is set does the default HAL scan leave continueProcess untouched.
                bool orbut = false;

                bool continueProcess = false;
                // Worked cases: three items with HAL on give continueProcess true and orbut false,
                // and HAL then turns it false. One item with POD and HAL gives true and true, so
                // HAL has no effect. One item with only CustomScanDate stays false.
                if (itemz.Count > 1)
                {
                    continueProcess = true;
                }
                else if (configuration.PUX == true || configuration.POD == true || configuration.Scan_Default_PUP == true)
                {
                    continueProcess = true;
                    orbut = true;
                }
                else if (configuration.Scan_Default_STAT68 == true)
                {
                    continueProcess = true;
                    orbut = true;
                }
                else if (configuration.CustomScanDate == true)
                {
                    continueProcess = false;
                }


                // With the HAL default scan on, gathering additional data is skipped unless one of
                // the single-item flags forced it, and the items go straight to upload.
                if (configuration.Scan_Default_HAL && !orbut)
                {
                    continueProcess = false;
                }


                if (continueProcess)
                {

                    // Only the first item decides which additional-data fields are requested, and
                    // the popup then receives every item along with that list.
                    var l = this.CreateAdditionalDataItemList(itemz[0]);
                    // A list holding just the custom scan date key needs no popup, so the items
                    // are uploaded at once with an empty data list.
                    if (l.Count == 1 && l[0].UniqueKey == "CUSTOM_SCAN_DATE")
                    {
                        this.ProceessInsertedScans(itemz, configuration, new List<AdditionalData>());
                    }
                    else if (l.Count > 0)
                    {
                        // The popup view model is resolved fresh from the container, and the
                        // identifier SetShipments returns is kept in additionalDataGUID. On this
                        // path the upload does not continue from this method.
                        var additionalDataViewModel = this._Container.Resolve<AdditionalDataPopupViewModel>();
                        this.additionalDataGUID = additionalDataViewModel.SetShipments(itemz, l , configuration);
                        this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(additionalDataViewModel);

                    }
                    else
                    {
                        // No fields are required, so upload proceeds with the still-empty
                        // additionalData list.
                        this.ProceessInsertedScans(itemz, configuration, additionalData);
                    }
                }
                else
                {
                    // Same upload call when gathering was ruled out above; the data list is empty
                    // here too.
                    this.ProceessInsertedScans(itemz, configuration, additionalData);
                }
            };

            w.RunWorkerAsync();
        }

        /// <summary>
        /// The get item information.
        /// </summary>
        private void GetItemInformation(List<ProcessItem> items, string guid = "")
        {
            // Null or empty input returns before the sender or the tracking service is touched, so
            // it never raises the sender exception.
            if (items == null || items.Count < 1)
            {
                return;
            }

            ICurrentSender currentSender = this._Container.Resolve<ICurrentSender>();
            // When this runs inside DoWork, the exception ends up in the worker's completion
            // arguments. The completion handler then reports it and uploads nothing.
            if (currentSender.CurrentSender == null || currentSender.CurrentSender.WebServicesMeter == null || string.IsNullOrWhiteSpace(currentSender.CurrentSender.WebServicesMeter.Account))
            {
                throw new Exception("Current sender is not web services enabled.  Please select a WS meter for this sender in the sender database.");
            }

            // tracking
            WebServicesAccount account = WebServices.GetAccount(
                this._Container,
                currentSender.CurrentSender.AccountNumber);


            // Items are tracked one at a time on the calling thread. Each reply updates the same
            // record, so when there are several replies, later ones overwrite city and postal
            // code.
            foreach ( ProcessItem o in items)
            {
                this._EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { JobGUID = guid, Message = "Tracking shipment / Reading Barcode Data: " + o.Record.TrackingNumber });
                // Items with an empty tracking number are neither tracked nor barcode-decoded.
                if (o.Record != null && !string.IsNullOrEmpty(o.Record.TrackingNumber))
                {
                    TrackRequest request = new TrackRequest(); 
                    request.Identifier = o.Record.TrackingNumber;
                    request.IdentifierType = TrackingTypes.TrackingNumber;
                    List<TrackReply> replies = this._TrackService.Track(
                        request,
                        this._Container,
                        this._Logger,
                        this._EventAggregator,
                        this._WebServiceSetttings,
                        guid);
                    // Only replies carrying a destination change the record. Each such reply sets
                    // the plain-package type first, and a barcode value further down can still
                    // replace it.
                    foreach (TrackReply o2 in replies)
                    {
                        if (o2.Destination != null)
                        {
                            // package type 01 - normal package
                            o.Record.PackageType = "01";

                            // destination city
                            if (!string.IsNullOrEmpty(o2.Destination.City))
                            {
                                o.Record.DestinationCityName = o2.Destination.City.Trim();
                            }

                            // destination code
                            if (!string.IsNullOrEmpty(o2.Destination.PostalCode))
                            {
                                o.Record.DestinationLocationCode = o2.Destination.PostalCode.Trim();
                            }

                            // service type

                            if ((string.IsNullOrEmpty(o.Record.BaseServiceCode) || o.Record.BaseServiceCode == "00") && !string.IsNullOrEmpty(o2.ServiceType))
                            {
                                // The service is mapped only when the record has no base service
                                // code or has "00". The text is trimmed, lowercased and stripped
                                // of the registered sign, then tested by substring in order, so
                                // longer names must be tested before shorter ones they contain.
                                // For example, "2day freight" maps to 80 only because the freight
                                // tests come before the plain "2day" test, and "2day am" is caught
                                // before both. Unmatched text leaves the code unchanged.
                                string service = o2.ServiceType.Trim().ToLower().Replace("®", "");
                                if (service.Contains("economy distribution"))
                                {
                                    o.Record.BaseServiceCode = "17";
                                }
                                else if (service.Contains("2day") && service.Contains("am"))
                                {
                                    o.Record.BaseServiceCode = "42";
                                }
                                else if (service.Contains("first overnight"))
                                {
                                    o.Record.BaseServiceCode = "06";
                                }
                                else if (service.Contains("priority direct distribution") && !service.Contains("freight"))
                                {
                                    // A name containing "priority direct distribution" but not
                                    // "freight" gives 18. "priority direct distribution freight"
                                    // falls through to 84, because it contains neither "1day
                                    // freight" nor "priority freight" as a substring.
                                    o.Record.BaseServiceCode = "18";
                                }
                                else if (service.Contains("priority plus"))
                                {
                                    o.Record.BaseServiceCode = "19";
                                }
                                else if (service.Contains("1day freight") || service.Contains("priority freight"))
                                {
                                    o.Record.BaseServiceCode = "70";
                                }
                                else if (service.Contains("priority direct distribution freight"))
                                {
                                    o.Record.BaseServiceCode = "84";
                                }
                                else if (service.Contains("economy freight"))
                                {
                                    o.Record.BaseServiceCode = "86";
                                }
                                else if (service.Contains("2day freight"))
                                {
                                    o.Record.BaseServiceCode = "80";
                                }
                                else if (service.Contains("3day freight"))
                                {
                                    o.Record.BaseServiceCode = "83";
                                }
                                else if (service.Contains("priority"))
                                {
                                    // The generic "priority" test sits after every longer priority
                                    // name, so any remaining priority service, international ones
                                    // included, becomes 01.
                                    o.Record.BaseServiceCode = "01";
                                }
                                else if (service.Contains("next day"))
                                {
                                    o.Record.BaseServiceCode = "01";
                                }
                                else if (service.Contains("2day"))
                                {
                                    o.Record.BaseServiceCode = "03";
                                }
                                else if (service.Contains("home"))
                                {
                                    o.Record.BaseServiceCode = "90";
                                }
                                else if (service.Contains("ground"))
                                {
                                    o.Record.BaseServiceCode = "92";
                                }
                                else if (service.Contains("international premium"))
                                {
                                    o.Record.BaseServiceCode = "91";
                                }
                                else if (service.Contains("standard overnight"))
                                {
                                    o.Record.BaseServiceCode = "05";
                                }
                                else if (service.Contains("international economy"))
                                {
                                    o.Record.BaseServiceCode = "04";
                                }
                                else if (service.Contains("express saver"))
                                {
                                    o.Record.BaseServiceCode = "20";
                                }
                                else if (service.Contains("international express freight"))
                                {
                                    o.Record.BaseServiceCode = "94";
                                }
                                else if (service.Contains("europe first"))
                                {
                                    o.Record.BaseServiceCode = "57";
                                }
                            }
                        }
                    }


                    // Barcode data is applied after tracking, so a decoded service code or package
                    // type overrides values set from the tracking reply.
                    if (!string.IsNullOrEmpty(o.Record.Barcode))
                    {
                        DecodedBarcodeReply rep = this.DecodeAstrata(o.Record.Barcode);
                        if (string.IsNullOrEmpty(rep.Routing) == false)
                        {
                            o.Record.URSACode = rep.Routing;
                        }

                        if (string.IsNullOrEmpty(rep.BaseServiceCode) == false)
                        {
                            o.Record.BaseServiceCode = rep.BaseServiceCode;
                        }

                        if (string.IsNullOrEmpty(rep.PackageTypeCode) == false)
                        {
                            o.Record.PackageType = rep.PackageTypeCode;
                        }

                        // Both values stay -1 when the barcode supplies no code, and int.TryParse
                        // writes 0 when a code does not parse. Each special handling code whose
                        // number equals either value is selected, and none are deselected.
                        int spec = -1;
                        int hand = -1;
                        if (string.IsNullOrEmpty(rep.SpecialDeliveryCode) == false)
                        {
                            int.TryParse(rep.SpecialDeliveryCode, out spec);
                        }

                        if (string.IsNullOrEmpty(rep.DeliveryHandlingCode) == false)
                        {
                            int.TryParse(rep.DeliveryHandlingCode, out hand);
                        }

                        foreach (SpecialHandlingCode ship in o.Record.SpecialHandlingCodes)
                        {
                            if (ship.Number == spec || ship.Number == hand)
                            {
                                ship.Selected = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Second stage: uploads the items with any additional data on parallel tasks and routes
        /// each reply to UpdateScanStatus.
        /// </summary>
        private void ProceessInsertedScans(List<ProcessItem> itemz, ConfigValues configuration, List<AdditionalData> data)
        {
            // Resetting reply and flags first lets items from an earlier run be uploaded again.
            // The Items notification refreshes the bound view.
            foreach (ProcessItem pro in itemz)
            {
                pro.Processed = false;
                pro.Canceled = false;
                pro.Reply = new UploadScanReply();
            }

            this.OnPropertyChanged("Items");


            // When a cancel is pending, every item is marked cancelled and nothing is queued. The
            // just-reset Processed flag makes the filter match all of them.
            if (this._Cancel)
            {
                foreach (ProcessItem pro in itemz.Where(m => m.Processed == false))
                {
                    pro.Canceled = true;
                }
            }
            else
            {
                // The queue is the only work list the tasks share, and each record is taken by
                // exactly one task through TryDequeue.
                ConcurrentQueue<ImportedRecord> records = new ConcurrentQueue<ImportedRecord>();
                foreach (ProcessItem i in itemz)
                {
                    records.Enqueue(i.Record);
                }

                // A fresh source and token are made for each run. The token is handed to StartNew,
                // so a task that has not started when the source is cancelled does not run its
                // body.
                this._cancelToken = new CancellationToken();
                this._cancelSource = new CancellationTokenSource();
                this._cancelToken = this._cancelSource.Token;

                // Task count is MaxThreads unless the Items list is shorter, in which case it is
                // one. Example: with MaxThreads 4, three items give 1 task and ten items give 4.
                int threadCount = this.Configuration.MaxThreads;
                if (this.Items.Count < threadCount)
                {
                    threadCount = 1;
                }

                // Counters are reset before any task starts, and UpdateScanStatus then increments
                // them on the UI thread.
                this.Errors = 0;
                this.TotalProcessed = 0;
                this.Processed = 0;
                this.RowCount = itemz.Count;
                this.SetProcessingFileFlag(true);
                // processing is set false as the last step of DoWork, whether the tasks finished
                // or an exception was caught. The completion handler waits on it before clearing
                // the processing flag.
                bool processing = true;

                BackgroundWorker worker2 = new BackgroundWorker();
                worker2.WorkerReportsProgress = true;
                worker2.WorkerSupportsCancellation = false;

                worker2.DoWork += (s, args) =>
                {
                    try
                    {
                        List<Task> tasks = new List<Task>();

                        for (int i = 0; i < threadCount; i++)
                        {
                            Task task = Task.Factory.StartNew(
                            () =>
                            {
                                UploadScanReply reply = null;
                                // Each task keeps pulling until the queue is empty or _Cancel is
                                // set. TryDequeue can fail when another task took the last record,
                                // and the loop condition then ends the task.
                                while (records.Count > 0 && this._Cancel == false)
                                {
                                    ImportedRecord read;
                                    if (records.TryDequeue(out read))
                                    {
                                        // Each record is converted and enriched on its own, so
                                        // tasks share no request state.
                                        UploadScanRequest request = ConvertScans.ConvertScan(read, configuration, data);
                                        // A PUP scan without a destination city is completed from
                                        // a fresh tracking lookup using only the first reply. With
                                        // no replies, or no destination, the request is sent as
                                        // converted.
                                        if (request.PupScan.IsEnabled == true && (request.PupScan.DestinationCityName == null || request.PupScan.DestinationCityName.Trim() == string.Empty))
                                        {
                                            List<TrackReply> replies = this._TrackService.Track(new TrackRequest() { IdentifierType = TrackingTypes.TrackingNumber, Identifier = request.TrackingNumber.Number }, this._Container, this._Logger, this._EventAggregator, this._WebServiceSetttings);
                                            if (replies.Count > 0)
                                            {
                                                if (replies[0].Destination != null)
                                                {
                                                    request.PupScan.DestinationCityName = replies[0].Destination.City;
                                                    request.PupScan.DestinatinoLocationCode = replies[0].Destination.PostalCode;
                                                }
                                            }
                                        }

                                        // For STAT68 the barcode is decoded here. Commitment code
                                        // and routing go to both the request and the record, so
                                        // the stored record keeps them, while service code, HAL
                                        // postal code and special handling go to the request only.
                                        // An existing HAL postal code is never replaced.
                                        if (request.STAT68Scan.IsEnabled == true)
                                        {
                                            DecodedBarcodeReply rep = this.DecodeAstrata(read.Barcode);
                                            if (string.IsNullOrEmpty(rep.CommitmentCode) == false)
                                            {
                                                request.STAT68Scan.CommitmentCode = rep.CommitmentCode;
                                                read.CommitmentCode = rep.CommitmentCode;
                                            }

                                            if (string.IsNullOrEmpty(rep.Routing) == false)
                                            {
                                                request.STAT68Scan.URSACode = rep.Routing;
                                                read.URSACode = rep.Routing;
                                            }

                                            if (string.IsNullOrEmpty(rep.BaseServiceCode) == false)
                                            {
                                                request.STAT68Scan.ServiceCode = rep.BaseServiceCode;
                                            }

                                            if (string.IsNullOrEmpty(request.STAT68Scan.HALPostalCode) && string.IsNullOrEmpty(rep.CleanedPostalCode) == false)
                                            {
                                                request.STAT68Scan.HALPostalCode = rep.CleanedPostalCode;
                                            }

                                            if (string.IsNullOrEmpty(rep.SpecialDeliveryCode) == false)
                                            {
                                                request.STAT68Scan.SpecialHandlingCode = new List<string>() { rep.SpecialDeliveryCode };
                                            }
                                        }

                                        this.updateMessage("processing shipment: " + read.TrackingNumber);
                                        // ProcessScan blocks this task until its reply arrives.
                                        // The false history argument means the history file is not
                                        // reloaded after each record.
                                        reply = this._UploadScanProvider.ProcessScan(request);
                                        this.updateMessage("updating shipment: " + read.TrackingNumber);
                                        this.UpdateScanStatus(read, reply, false);
                                    }
                                }
                            },
                            this._cancelToken);

                            tasks.Add(task);
                        }

                        // Waits for every task. A faulted or cancelled task makes WaitAll throw,
                        // and the catch below handles it.
                        Task.WaitAll(tasks.ToArray());

                    }
                    catch (Exception ex)
                    {
                        // A task cancelled by the user is no error; every other failure is shown.
                        List<string> errors = new AggregateException(ex).Flatten().InnerExceptions.Where(k => !(k is OperationCanceledException)).Select(k => k.Message).ToList();
                        // The message is posted through the dispatcher because this code runs on
                        // the worker thread.
                        if (errors.Count > 0)
                            Application.Current.Dispatcher.BeginInvoke(new Action(() => this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Error(s)", MessageContents = string.Join(Environment.NewLine, errors) })), null);


                    }


                    processing = false;
                };
                worker2.RunWorkerCompleted += (s, args) =>
                {
                    // Waits in 50 ms steps until DoWork's last step has run, then clears the
                    // processing flag and resets Cancel so the next run starts uncancelled.
                    while (processing == true)
                    {
                        Thread.Sleep(50);
                    }

                    this.SetProcessingFileFlag(false);
                    this.Cancel = false;
                }; 
                worker2.RunWorkerAsync();
            }
        }

        /// <summary>
        /// The update scan status.
        /// </summary>
        private void UpdateScanStatus(UpdateScan u)
        {
            // This overload passes history true, so after the result is stored the history file is
            // reloaded.
            this.UpdateScanStatus(u.Record, u.Reply, true);
        }

        private ICommand _PurgeHistoryCommand;
        /// <summary>
        /// The command is built once on first access and cached, and it can always execute.
        /// </summary>
        public ICommand PurgeHistoryCommand
        {
            get
            {
                if (_PurgeHistoryCommand == null)
                {
                    _PurgeHistoryCommand = new RelayCommand
                        (p =>
                        {
                            var w = new BackgroundWorker();
                            w.WorkerReportsProgress = true;
                            w.WorkerSupportsCancellation = true;
                            // HistoryItems is cleared on the calling thread before the worker
                            // starts, so the list stays empty while the deletes run.
                            this.HistoryItems.Clear();
                            var processID = Guid.NewGuid().ToString();
                            var o = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Purging History", Title = "Purging History" };
                            this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(o);

                            w.DoWork += (s, args) =>
                            {
                                // A null HistoryFiles does nothing. Only files with a database ID
                                // are deleted, and the others are skipped without a message.
                                if (this.HistoryFiles != null)
                                {
                                    foreach( ImportedFile f in this.HistoryFiles)
                                    {
                                        if (f.DatabaseID.HasValue)
                                        {
                                            this._EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { JobGUID = processID, Message = "Purging file: " + f.Dispaly });
                                            this._FileImportProvider.DeleteFile(f.DatabaseID.Value);
                                        }
                                    }
                                }
                            };

                            w.RunWorkerCompleted += (s, args) =>
                            {
                                // Runs after all deletes: closes the dialog and reloads the
                                // processed files from storage.
                                this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                                this.LoadProcessedFiles();
                            };
                            w.RunWorkerAsync();

                        },
                        p => true);
                }

                return _PurgeHistoryCommand;
            }
        }

        private ICommand _RepostHistoryCommand;
        public ICommand RepostHistoryCommand
        {
            get
            {
                if (_RepostHistoryCommand == null)
                {
                    _RepostHistoryCommand = new RelayCommand
                        (p =>
                        {
                            // Does nothing unless at least one history item is selected.
                            if (this.HistoryItems.Count(k => k.Selected == true) < 1)
                            {
                                return;
                            }

                            // Items is replaced by the selected history items, each reset like a
                            // new run, and the processing tab is shown. The same ProcessItem
                            // objects sit in both lists.
                            this.Items.Clear();
                            this.ProcessingTab = true;

                           
                            var additionalDataViewModel = this._Container.Resolve<EditShipmentPopupViewModel>();

                            List<ImportedRecord> recs = new List<ImportedRecord>();
                            foreach (ProcessItem p1 in this.HistoryItems.Where(k => k.Selected == true))
                            {
                                p1.Processed = false;
                                p1.Reply = new UploadScanReply();
                                p1.Canceled = false;
                                this.Items.Add(p1);
                                recs.Add(p1.Record);
                            }

                            additionalDataViewModel.ShipmentsToReprocess = recs;

                            // Presets ScanApplyTime when custom scan date is on. For one record,
                            // its time is used if set and later than the cut-off date in the code;
                            // otherwise the configured value is left as it is. For several
                            // records, the first record's time is used only when every record has
                            // exactly that time, else the preset is cleared. Example: three
                            // records with equal times preset it, but if one has no time, the
                            // preset is null.
                            if (recs != null && recs.Count == 1 && additionalDataViewModel.Configuration.CustomScanDate == true)
                            {
                                if (recs[0].CustomScanTime != null && recs[0].CustomScanTime > new DateTime(2020, 1, 1))
                                {
                                    additionalDataViewModel.Configuration.ScanApplyTime = recs[0].CustomScanTime.Value;
                                }
                            }
                            else if ( recs != null && recs.Count > 1 && additionalDataViewModel.Configuration.CustomScanDate == true && recs[0].CustomScanTime != null && recs[0].CustomScanTime > new DateTime(2020, 1, 1))
                            {
                                DateTime time = recs[0].CustomScanTime.Value;
                                bool allTimesMatch = true;
                                foreach (ImportedRecord r in recs)
                                { 
                                    if(r.CustomScanTime == null)
                                    {
                                        allTimesMatch = false;
                                    }
                                    else
                                    {
                                        if( r.CustomScanTime.Value != time)
                                        {
                                            allTimesMatch = false;
                                        }
                                    }

                                }

                                if (allTimesMatch == true)
                                {
                                    additionalDataViewModel.Configuration.ScanApplyTime = recs[0].CustomScanTime.Value;
                                }
                                else
                                {
                                    additionalDataViewModel.Configuration.ScanApplyTime = null;
                                }
                            }
                            else
                            {
                                // Any other case, including custom scan date switched off, clears
                                // the preset.
                                additionalDataViewModel.Configuration.ScanApplyTime = null;
                            }

                    

                            // The edit popup opens with the records to reprocess, and no upload
                            // starts from this command.
                            this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(additionalDataViewModel);
                        },
                        p => true);
                }

                return _RepostHistoryCommand;
            }
        }

        /// <summary>
        /// The update scan status.
        /// </summary>
        /// <param name="r">
        /// The r.
        /// </param>
        /// <param name="u">
        /// The u.
        /// </param>
        private void UpdateScanStatus(ImportedRecord r, UploadScanReply u, bool history)
        {
            // Writes one upload reply into Items, HistoryItems and storage. The two list updates
            // are posted with BeginInvoke and run later on the UI thread, so the storage calls
            // below may run before them.
            try
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                {
                    if (this.Items != null)
                    {
                        // Only the first item with the same DatabaseID is updated. If none
                        // matches, the counters stay unchanged and only the change notification
                        // fires.
                        if (this.Items.Count(k => k.Record.DatabaseID == r.DatabaseID) > 0)
                        {
                            ProcessItem item = Items.First(k => k.Record.DatabaseID == r.DatabaseID);
                            item.Reply = u;
                            item.Processed = true;

                            // Each reply counts once in TotalProcessed and once in either Errors
                            // or Processed, so TotalProcessed equals the sum of the two for the
                            // run.
                            if (u.Error)
                            {
                                this.Errors = this.Errors + 1;
                            }
                            else
                            {
                                this.Processed = this.Processed + 1;
                            }

                            this.TotalProcessed = this.TotalProcessed + 1;



                            if (u.Error == true)
                            {
                                    // Error messages are appended, so messages from earlier runs
                                    // of the record remain.
                                    item.Record.Messages.AddRange(u.Message);
                            }
                        }
                    }

                    this.OnPropertyChanged("Items");
                }), null);

                Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                {
                    if (this.HistoryItems != null)
                    {
                        if (this.HistoryItems.Count(
                            k =>
                            k.Record.DatabaseID
                            == r.DatabaseID) > 0)
                        {
                            ProcessItem item =
                                this.HistoryItems.First(
                                    k =>
                                    k.Record.DatabaseID
                                    == r.DatabaseID);
                            item.Reply = u;
                            item.Processed = true;

                            // Scan flags are copied only when set, so a flag already true on the
                            // history record is never cleared.
                            if (r.ScansRequested.COMM == true)
                            {
                                item.Record.ScansRequested.COMM = true;
                            }

                            if (r.ScansRequested.PUP == true)
                            {
                                item.Record.ScansRequested.PUP = true;
                            }

                            if (r.ScansRequested.Rex82 == true)
                            {
                                item.Record.ScansRequested.Rex82 = true;
                            }

                            if (r.ScansRequested.Rex83 == true)
                            {
                                item.Record.ScansRequested.Rex83 = true;
                            }

                            if (r.ScansRequested.SIP == true)
                            {
                                item.Record.ScansRequested.SIP = true;
                            }

                            if (r.ScansRequested.SOP == true)
                            {
                                item.Record.ScansRequested.SOP = true;
                            }

                            if (r.ScansRequested.VAN == true)
                            {
                                item.Record.ScansRequested.VAN = true;
                            }
                        }
                    }

                    this.OnPropertyChanged("HistoryItems");

                }), null);

                // A returned apply time replaces the record's value, and a null one leaves it
                // alone.
                if (u.ScanApplyTime != null)
                {
                    r.ScanApplyTime = u.ScanApplyTime;

                }


                    // Each returned message is stored as a separate scan result before the record
                    // itself is updated.
                    foreach (Messages s in u.Message)
                    {
                        this._FileImportProvider.AddScanResults(r, s);
                        this.updateMessage("Updating database: " + r.TrackingNumber);
                    }

                this._FileImportProvider.UpdateFileRecord(r);

                if (history)
                {
                    // Reloading the history runs a UI command, so it is posted to the dispatcher.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => { this.LoadHistoryFileCommand.Execute(null); }), null);
                }
            }
            catch (Exception ex)
            {
                
               
            }
        }

        /// <summary>
        /// The add item.
        /// </summary>
        private void AddItem(ProcessItem p)
        {
            bool added = false;
            // Blocks the caller until the UI thread has added the item, so Items contains it when
            // the method returns.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => 
                { 
                    this.Items.Add(p); 
                    added = true; 
                }), 
                null);

            while (added == false)
            {
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether message processing tab.
        /// </summary>
        public bool ProcessingTab
        {
            get
            {
                return this._ProcessingTab;
            }

            set
            {
                // The change notification is raised on every set, even when the value is
                // unchanged.
                this._ProcessingTab = value;
                this.OnPropertyChanged("ProcessingTab");
            }
        }

        #region Validation

        /// <summary>
        /// The validate.
        /// </summary>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private bool Validate()
        {
            // Collects every failure rather than stopping at the first, one line each, and shows
            // them in one message. Example: the default COM scan with an empty comment and no
            // employee ID gives two lines and returns false.
            string errorMessage = string.Empty;
            if (this.Configuration.Scan_Default_COM && (this.Configuration.Comment == null || this.Configuration.Comment.Trim() == string.Empty))
            {
                errorMessage += @"Comment must be populated." + Environment.NewLine;
            }

            if (this.Configuration.Scan_Default_VAN
                && (this.Configuration.VanRouteNumber == null || this.Configuration.VanRouteNumber.Trim() == string.Empty))
            {
                errorMessage += @"VAN Route Number must be populated." + Environment.NewLine;
            }

            // VAN checks apply only when the default VAN scan is on, and route number and delivery
            // day are checked separately.
            if (this.Configuration.Scan_Default_VAN && this.Configuration.VanType == VanScanDeliveryDayType.None)
            {
                errorMessage += @"VAN Delivery Day must be selected." + Environment.NewLine;
            }
            
            // Employee ID and a file parser type are required for every run.
            if (this.Configuration.EmployeeID == null || this.Configuration.EmployeeID.Trim() == string.Empty)
            {
                errorMessage += @"Employee ID must be populated." + Environment.NewLine;
            }

            if (this.File == null || this.File.TypeName == null || this.File.TypeName.Trim() == string.Empty)
            {
                errorMessage += @"File parser/scale parser must be selected." + Environment.NewLine;
            }

            if (errorMessage.Length > 0)
            {
                Message m = new Message() { Title = "Error(s)", MessageContents = errorMessage };
                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return false;
            }

            return true;
        }

        #endregion
        /// <summary>
        /// The clear.
        /// </summary>
        public void Clear()
        {
            // Resets decoding and tracking data, then replaces the configuration with a new
            // instance loaded from the container, so later reads no longer see changes made to the
            // previous configuration object.
            this.Decoding = false;
            this.TrackingData = this.CleanTable;
            this.Configuration = new ConfigValues();
            this.Configuration.Load(this._Container);
        }
    }
}
