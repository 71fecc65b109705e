/*
 * Handles the scan and history side of the main view: it moves selected pending shipments into a
 * new history file and sends them on for processing, reprocesses selected results, loads, purges
 * and deletes history files, resolves the transaction providers, and counts the lines in the
 * configured data source. Database and file work runs in BackgroundWorker jobs. Their DoWork
 * bodies reach the UI only through Dispatcher.BeginInvoke, while their completion handlers update
 * collections directly. The upload, history-load and history-delete jobs each open a status dialog
 * under a fresh GUID and close it by publishing StatusDialogCanceled with that same GUID. The
 * Cancel and ProcessingFile flags and the Processed, Errors and TotalProcessed counters are shared
 * with ProceessInsertedScans.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Beacon.GUI.Events;
using PriraVik.Beacon.GUI.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using System.Windows;
using Unity;
using Microsoft.Practices.Prism.Events;
using Microsoft.Win32;
using System.IO;
using System.Threading;
using System.Collections.ObjectModel;
using System.Reflection;
using WebServiceSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings;

namespace PriraVik.Beacon.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel
    {
        /// <summary>
        /// Reprocesses records that already exist. Each record gets the payload's configuration
        /// applied and the current timestamp, and the list is handed to ProceessInsertedScans
        /// without writing anything to the history file.
        /// </summary>
        private void ProcessScans(ReprocessScansPayload p)
        {
            // A null payload, a null list or an empty list does nothing, so Cancel and the
            // counters keep their previous values.
            if (p == null || p.ShipmentsToUpload == null || p.ShipmentsToUpload.Count < 1)
                return;

            // Cancel is cleared before the batch starts, so a cancel request from an earlier batch
            // does not stop this one.
            Cancel = false;

            // The counter reset is queued to the dispatcher and not awaited. It may run after
            // ProceessInsertedScans has already been called below.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ProcessingFile = true;
                Errors = 0;
                Processed = 0;
                TotalProcessed = 0;
            }));

            List<ProcessItem> items = new List<Models.ProcessItem>();

            foreach (ImportedRecord r in p.ShipmentsToUpload)
            {
                // C# does not allow the foreach variable to be passed by ref, so it is copied to a
                // local first. ApplyConfigurationValues may replace or change it through the ref.
                ImportedRecord sr = r;
                ApplyConfigurationValues(ref sr, p.Configuration);
                ProcessItem i = new Models.ProcessItem()
                {
                    Processed = false,
                    Reply = null,
                    Record = sr
                };
                items.Add(i);
            }

            //Equate the record dates
            DateTime date = DateTime.Now;
            // Every record gets the same DateTime.Now value for both UnitLocalDate and
            // UnitLocalTime, so the whole batch carries one timestamp. With a per-record read,
            // records could differ by milliseconds.
            foreach (ProcessItem p1 in items)
            {
                p1.Record.UnitLocalDate = date;
                p1.Record.UnitLocalTime = date;
            }
            ProceessInsertedScans(items, p.Configuration);
        }

        /// <summary>
        /// Uploads the selected pending shipments. A worker creates one history file named after
        /// the current minute, for example "Upload 2024-03-05 14:07". It stores each shipment as a
        /// record in that file, removes it from the pending list and adds a ProcessItem to Items.
        /// The completion handler then sends a snapshot of Items to ProceessInsertedScans.
        /// </summary>
        private void ProcessScans(ProcessScansPayload p)
        {

            // Items is cleared before the payload check, so even an empty or null payload leaves
            // the results list empty.
            Items.Clear();

            if (p == null || p.ShipmentsToUpload == null || p.ShipmentsToUpload.Count < 1)
                return;

            ProcessingTab = true;
            ProcessingFile = true;

            List<ImportedShipment> r = p.ShipmentsToUpload;
            // fileID stays -1 until DoWork gets the new file's database ID. The dispatched
            // HistoryFiles entry and every record read it after that assignment.
            int fileID = -1;

            string fileName = "Upload " + DateTime.Now.ToString("yyyy-MM-dd HH:mm");

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            string processID = Guid.NewGuid().ToString();

            OpenStatusEvent oe = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Moving Pending Records",
                Title = "Copying selected records"
            };
            // AllowCancel is false, so this dialog offers no cancel. It is closed in
            // RunWorkerCompleted through the matching JobGUID.
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(oe);

            worker.DoWork += delegate (object s, DoWorkEventArgs args)
            {
                //Create History File
                fileID = _FileImportProvider.AddFile(new ImportedFile
                {
                    FilePath = fileName
                });

                // The new history entry goes to HistoryFiles through the dispatcher, because
                // DoWork runs on a pool thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    HistoryFiles.Add(new ImportedFile()
                    {
                        DatabaseID = fileID,
                        ImportDate = DateTime.Now,
                        FilePath = fileName
                    });
                }));

                foreach (ImportedShipment sr in p.ShipmentsToUpload)
                {
                    StatusUpdateMessage update = new StatusUpdateMessage() { JobGUID = processID };
                    update.Message = "Merging record: " + sr.TrackingNumber;

                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(update);
                    // Each shipment goes through FormatRecord, then gets two defaults. A blank
                    // Barcode falls back to the TrackingNumber, and a blank FormID becomes "0000".
                    // Only after that is it stored, which gives it its DatabaseID.
                    ImportedRecord record = FormatRecord(sr, p.Configuration);
                    record.FileID = fileID;
                    if (string.IsNullOrEmpty(record.Barcode)) record.Barcode = record.TrackingNumber;
                    if (string.IsNullOrEmpty(record.FormID)) record.FormID = "0000";
                    int id = _FileImportProvider.AddFileRecord(record);
                    record.DatabaseID = id;
                    // The pending row is removed right after its copy is stored, so a shipment
                    // that has been uploaded is not left pending.
                    DeletePendingRecord(sr);

                    // Configuration values are applied after AddFileRecord, so the ref change
                    // affects only the in-memory item that is processed, not the call that stored
                    // the row.
                    ApplyConfigurationValues(ref record, p.Configuration);
                    AddItem(new ProcessItem()
                    {
                        Processed = false,
                        Reply = null,
                        Record = record
                    });

                    update = new StatusUpdateMessage() { JobGUID = processID };
                    update.Message = "Added " + record.TrackingNumber + " to database.";
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(update);
                }

            };

            // RunWorkerCompleted runs on the thread that started the worker, so it can touch
            // bindable state directly.
            worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
            {
                StatusCancel sc = new StatusCancel() { JobGUID = processID };
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(sc);

                // Clearing PendingSelectAll also pushes false to every remaining pending shipment
                // through its setter.
                PendingSelectAll = false;
                Thread.Sleep(50);
                // Items.ToList() takes a snapshot, so later changes to Items do not affect the
                // list handed over.
                ProceessInsertedScans(Items.ToList(), p.Configuration);

                ProcessingFile = false;
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Deletes the shipment's database row only when it has an ID, then queues its removal from
        /// _PendingShipments on the dispatcher. Any exception is caught and ignored, so the upload
        /// loop goes on with the next shipment.
        /// </summary>
        private void DeletePendingRecord(ImportedShipment r)
        {
            try
            {
                if (r.ID != null) _ShipmentRecordProvider.Delete(r.ID.Value);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _PendingShipments.Remove(r);
                }));
            }
            catch (Exception x)
            {
            }

        }

        /// <summary>
        /// Rebuilds MasterRecords from the provider. The list is sorted, with _AllRecords inserted
        /// at the top. The earlier selection is kept if it still exists and otherwise falls back to
        /// _AllRecords, and the pending shipments are then reloaded. Errors appear as a
        /// notification message.
        /// </summary>
        private void LoadMasterPendingShipmentsList()
        {
            try
            {
                List<string> list = _ShipmentRecordProvider.MasterRecords();
                list.Sort();
                list.Insert(0, _AllRecords);

                // The selection is read before the dispatcher call, so the check inside compares
                // against the value from before the rebuild.
                string sel = SelectedMasterRecord;
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The backing field is set here, not SelectedMasterRecord. The setter calls
                    // LoadPendingShipments, and that would reload once more before the reload
                    // below.
                    MasterRecords = new ObservableCollection<string>();
                    foreach (string l in list)
                    {
                        MasterRecords.Add(l);
                    }
                    if (MasterRecords.Contains(sel) == true)
                        _SelectedMasterRecord = sel;
                    else _SelectedMasterRecord = _AllRecords;
                })).Wait();


                base.OnPropertyChanged("SelectedMasterRecord");
                LoadPendingShipments();
            }
            catch (Exception x)
            {
                _Commands.NotificationAreaMessage("Error loading pending list: " + x.Message);
            }
        }


        public ObservableCollection<string> MasterRecords
        {
            get { return _MasterRecords; }
            set
            {
                _MasterRecords = value;
                // Inside a setter, GetCurrentMethod().Name is "set_MasterRecords", and
                // Substring(4) strips "set_" to give "MasterRecords" as the changed property name.
                // The other setters here use the same trick.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public string SelectedMasterRecord
        {
            get { return _SelectedMasterRecord; }
            set
            {
                _SelectedMasterRecord = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                // Each change of the selected master record reloads the pending shipments.
                LoadPendingShipments();
            }
        }

        public bool PendingSelectAll
        {
            get { return _PendingSelectAll; }
            set
            {
                _PendingSelectAll = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                // Setting the flag copies it to the Selected state of every pending shipment.
                UpdatePendingCheckedState();
            }
        }

        public ICommand ReprocessResultsCommand
        {
            get
            {
                if (_ReprocessResultsCommand == null)
                {

                    _ReprocessResultsCommand = new RelayCommand(
                        param => {
                            // Only rows whose Selected is true are sent for reprocessing. With
                            // none selected, the user gets a message and no popup opens.
                            List<ProcessItem> rows = Items.Where(k => k.Selected == true).ToList();
                            if (rows.Count < 1)
                            {
                                Message m = new Message()
                                {
                                    Title = "Select Shipments",
                                    MessageContents = "Please select which shipments you would like to process."
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                            else
                            {
                                // The popup is resolved from the container, and its Configuration
                                // is then adjusted to suit the selected records.
                                EditShipmentPopupViewModel popup = _Container.Resolve<EditShipmentPopupViewModel>();
                                List<ImportedRecord> records = new List<ImportedRecord>();
                                foreach (ProcessItem p in rows)
                                {
                                    records.Add(p.Record);
                                }
                                popup.ShipmentsToReprocess = records;

                                // One selected record with a CustomScanTime after 2020-01-01 sets
                                // ScanApplyTime to that time. If that record's time is null or
                                // earlier, ScanApplyTime is left as the popup already had it.
                                if (records != null && records.Count == 1 && popup.Configuration.CustomScanDate == true)
                                {
                                    if (records[0].CustomScanTime != null && records[0].CustomScanTime > new DateTime(2020, 1, 1))
                                        popup.Configuration.ScanApplyTime = records[0].CustomScanTime.Value;
                                }
                                else if (records != null && records.Count > 1 && popup.Configuration.CustomScanDate == true)
                                {
                                    //Check that all records have the same date and mulitple and therefore not use single records date since we cant modify multiple records dates
                                    if (records[0].CustomScanTime != null && records[0].CustomScanTime > new DateTime(2020, 1, 1))
                                    {
                                        // For several records, ScanApplyTime is prefilled only
                                        // when every record has exactly the first record's time.
                                        // For example, three records at 09:00 give 09:00, while
                                        // one at 09:05 or one null gives null.
                                        DateTime date = records[0].CustomScanTime.Value;
                                        bool allequal = true;
                                        foreach (ImportedRecord r in records)
                                        {
                                            if (r.CustomScanTime == null)
                                                allequal = false;
                                            else if (r.CustomScanTime.Value != date)
                                                allequal = false;
                                        }
                                        if (allequal == true)
                                            popup.Configuration.ScanApplyTime = records[0].CustomScanTime.Value;
                                        else popup.Configuration.ScanApplyTime = null;
                                    }
                                    else popup.Configuration.ScanApplyTime = null;
                                }
                                else popup.Configuration.ScanApplyTime = null;

                                // Opening goes through an event, so whichever window subscribes to
                                // OpenPopupWindow shows the popup.
                                _EventAggregator.GetEvent<Client.Infrastructure.Events.OpenPopupWindow>().Publish(popup);
                            }
                        },
                                param => true);
                }
                return _ReprocessResultsCommand;
            }
        }

        /// <summary>
        /// Copies _PendingSelectAll to every item currently in PendingShipments.
        /// </summary>
        private void UpdatePendingCheckedState()
        {
            foreach (ImportedShipment s in PendingShipments)
            {
                s.Selected = _PendingSelectAll;
            }
        }

        /// <summary>
        /// Removes history files whose ImportDate is older than DBPurgeWindow days. With a window
        /// of 30, anything imported before now minus 30 days is removed. The list is updated at
        /// once, and the database deletes run on a worker.
        /// </summary>
        private void Purge()
        {
            DateTime d = DateTime.Now.AddDays(-1 * Configuration.DBPurgeWindow);
            List<ImportedFile> toDelete = new List<ImportedFile>();
            foreach (ImportedFile f in HistoryFiles)
            {
                if (f.ImportDate < d)
                {
                    toDelete.Add(f);
                }
            }
            // Removal goes through a separate list, because removing from HistoryFiles while
            // enumerating it would throw.
            foreach (ImportedFile f in toDelete) HistoryFiles.Remove(f);

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;

            worker.DoWork += delegate (object s, DoWorkEventArgs args)
            {
                foreach (ImportedFile fd in toDelete)
                {
                    // Entries without a DatabaseID, such as the placeholder row, are only dropped
                    // from the list.
                    if (fd.DatabaseID != null)
                    {
                        _FileImportProvider.DeleteFile(fd.DatabaseID.Value);
                    }
                }
            };

            worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
            {
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Fills HistoryFiles from the database in ascending ImportDate order. It then inserts a
        /// blank placeholder at index 0, with a null DatabaseID and an empty path, and selects it.
        /// </summary>
        private void LoadProcessedFiles()
        {
            if (HistoryFiles == null) HistoryFiles = new ObservableCollection<ImportedFile>();
            HistoryFiles.Clear();

            var a = from k in _FileImportProvider.GetFiles()
                    orderby k.ImportDate
                    select k;


            foreach (ImportedFile f in a)
                HistoryFiles.Add(f);

            HistoryFiles.Insert(0, new ImportedFile()
            {
                DatabaseID = null,
                FilePath = "",
                ImportDate = DateTime.Now
            });
            // Selecting the placeholder means no real file is selected at first. Loading and
            // deleting both skip entries without a DatabaseID.
            HistoryFile = HistoryFiles[0];
        }


        public ImportedFile HistoryFile
        {
            get { return _HistoryFile; }
            set
            {
                _HistoryFile = value;
                base.OnPropertyChanged("HistoryFile");
            }
        }


        public ICommand LoadHistoryFileCommand
        {
            get
            {
                if (_LoadHistoryFileCommand == null)
                {
                    _LoadHistoryFileCommand = new RelayCommand(
                        param => {

                            // The history grid and its select-all flag are cleared before the
                            // selected file is checked, so a selection that is not a file leaves
                            // the grid empty.
                            if (HistoryItems == null) HistoryItems = new ObservableCollection<ProcessItem>();
                            HistoryItems.Clear();
                            HistorySelectAll = false;

                            // A null DatabaseID makes the lifted comparison false, so the
                            // placeholder row loads nothing.
                            if (HistoryFile != null && HistoryFile.DatabaseID > -1)
                            {
                                BackgroundWorker worker = new BackgroundWorker();
                                worker.WorkerReportsProgress = true;
                                worker.WorkerSupportsCancellation = true;

                                string processID = Guid.NewGuid().ToString();

                                OpenStatusEvent oe = new OpenStatusEvent()
                                {
                                    AllowCancel = false,
                                    JobGUID = processID,
                                    Message = "Loading Database",
                                    Title = "Loading"
                                };
                                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(oe);

                                List<ImportedRecord> records = new List<ImportedRecord>();
                                // If GetFile throws, the error is ignored and records stays the
                                // empty list, so the grid stays empty.
                                worker.DoWork += delegate (object s, DoWorkEventArgs args)
                                {
                                    try
                                    {

                                        records = _FileImportProvider.GetFile(HistoryFile.DatabaseID.Value);
                                    }
                                    catch (Exception x)
                                    {
                                    }

                                };

                                worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                                {
                                    StatusCancel sc = new StatusCancel() { JobGUID = processID };
                                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(sc);

                                    foreach (ImportedRecord p in records)
                                    {
                                        ProcessItem i = new Models.ProcessItem()
                                        {
                                            Canceled = false,
                                            Record = p
                                        };
                                        // A record that has any Messages counts as processed. Each
                                        // message's AppliedScans is marked applied on the record's
                                        // requested scans.
                                        if (p.Messages != null && p.Messages.Count > 0) i.Processed = true;
                                        if (p.Messages != null)
                                        {
                                            foreach (Messages m in p.Messages)
                                            {
                                                i.Record.ScansRequested.SetApplied(m.AppliedScans);
                                            }
                                        }
                                        // This handler runs on the thread that started the worker,
                                        // which lets HistoryItems be filled directly.
                                        HistoryItems.Add(i);
                                    }
                                };

                                worker.RunWorkerAsync();
                            }
                        },
                        param => true);
                }
                return _LoadHistoryFileCommand;
            }
        }

        public ICommand DeleteHistoryFileCommand
        {
            get
            {
                if (_DeleteHistoryFileCommand == null)
                {
                    _DeleteHistoryFileCommand = new RelayCommand(
                        param => {

                            // Only a real file with a DatabaseID of 1 or more can be deleted, so
                            // the placeholder and unsaved entries are ignored.
                            if (HistoryFile == null || !HistoryFile.DatabaseID.HasValue || HistoryFile.DatabaseID.Value < 1) return;
                            string message = "Are you sure you wish to delete all the records in the selected history file";
                            DialogBox dlg = new DialogBox()
                            {

                                Title = "Delete?",
                                Message = message
                            };

                            dlg.Buttons.Yes = true;
                            dlg.Buttons.No = true;

                            DialogBoxStatus status = DialogBoxStatus.Processing;

                            BackgroundWorker worker = new BackgroundWorker();
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = false;

                            // The confirmation dialog is shown from the worker thread, and its
                            // result is captured in status for the completion handler.
                            worker.DoWork += (object s, DoWorkEventArgs args) =>
                            {
                                DialogBoxService _dbService = _Container.Resolve<DialogBoxService>();
                                status = _dbService.Show(dlg);

                            };

                            worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                            {
                                // Only a Yes answer deletes anything. The file deleted is whatever
                                // HistoryFile holds when the worker completes.
                                if (status == DialogBoxStatus.Yes)
                                {
                                    DeleteHistoryFiles((int)HistoryFile.DatabaseID.Value);
                                }

                            };

                            worker.RunWorkerAsync();
                        },
                        param => true);
                }
                return _DeleteHistoryFileCommand;
            }
        }



        /// <summary>
        /// Clears the history grid, then deletes the file with the given id on a worker while a
        /// "Purging" status dialog is shown. Afterwards the selected entry is removed from
        /// HistoryFiles and the selection is cleared.
        /// </summary>
        private void DeleteHistoryFiles(int id)
        {
            if (HistoryItems == null) HistoryItems = new ObservableCollection<ProcessItem>();
            HistoryItems.Clear();
            HistorySelectAll = false;

            if (id > -1)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;

                string processID = Guid.NewGuid().ToString();

                OpenStatusEvent oe = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Purging Database",
                    Title = "Purging"
                };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(oe);

                worker.DoWork += delegate (object s, DoWorkEventArgs args)
                    {

                        try
                        {
                            // A failed delete is caught and ignored, and the completion handler
                            // still removes the entry from the list.
                            _FileImportProvider.DeleteFile(id);


                        }
                        catch (Exception x)
                        {
                        }

                    };

                worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                     {
                         StatusCancel sc = new StatusCancel() { JobGUID = processID };
                         _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(sc);

                         //force the file to be removed from the file list
                         HistoryFiles.Remove(HistoryFile);
                         // Clearing HistoryFile leaves nothing selected, so a repeated delete or
                         // load has nothing to act on until the user picks another file.
                         HistoryFile = null;
                     };

                worker.RunWorkerAsync();
            }
        }


        /// <summary>
        /// Resolves the upload-scan, tracking and barcode-decode providers from the container's
        /// ITransactionStore, then loads the web service settings. Each provider that is missing
        /// gets its own message, and the remaining providers are still resolved.
        /// </summary>
        private void ResolveUploadScanProvider()
        {
            try
            {
                ITransactionStore ts = _Container.Resolve<ITransactionStore>();

                if (ts == null)
                {
                    Message m = new Message();
                    m.Title = "Transaction Store Missing";
                    m.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }
                else
                {
                    // The explicit cast throws if the store returns an object of another type.
                    // That exception reaches the general error message below.
                    _UploadScanProvider = (IUploadScan)ts.ResolveTransacationProvider(typeof(IUploadScan));

                    if (_UploadScanProvider == null)
                    {
                        Message m = new Message();
                        m.Title = "Upload Scan Provider Missing";
                        m.MessageContents = "The upload scan transaction module is missing, please verify the module is in the framework.";
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    }
                    _TrackService = (ITrackShipment)ts.ResolveTransacationProvider(typeof(ITrackShipment));

                    if (_TrackService == null)
                    {
                        Message m = new Message();
                        m.Title = "Tracking Missing";
                        m.MessageContents = "The tracking module is missing, please verify the module is in the framework.";
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    }

                    _DecodeTrackingNumberProvider = (IDecodeBarcodeRequest)ts.ResolveTransacationProvider(typeof(IDecodeBarcodeRequest));

                    if (_DecodeTrackingNumberProvider == null)
                    {
                        Message m = new Message();
                        m.Title = "Decode Tracking Number Scan Provider Missing";
                        m.MessageContents = "The Decode Tracking Number scan transaction module is missing, please verify the module is in the framework.";
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    }
                }

                // The settings load runs even when the transaction store is null.
                _WebServiceSetttings = WebServiceSettings.GetSettings(_Container);
            }
            catch (Exception x)
            {
                // Any exception, from resolving or from the settings load, becomes one "General
                // Error" message that carries the exception text.
                string msg = "Error resolving tracking and upload services.  Please verify the modules have been loaded into Toolbox and that an account has been added to the database." +
                     Environment.NewLine;
                msg += x.Message;
                Message m = new Message();
                m.Title = "General Error";
                m.MessageContents = msg;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }
        }

        /// <summary>
        /// Starts a line count only when a data source path is configured and the file exists, and
        /// skips the tick while a count is still running.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (Configuration != null && Configuration.DataSourcePath != null && 
                Configuration.DataSourcePath.Trim() != "" && System.IO.File.Exists(Configuration.DataSourcePath))
            {
                if (_checkingRecordCount) return;
                CheckRecordCount();
            }
        }

        public int? FileRecordCount
        {
            get { return _FileRecordCount; }
            set
            {
                _FileRecordCount = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Counts lines of the data source on a worker, guarded by _checkingRecordCount so that
        /// only one count runs at a time. FileRecordCount is null while counting.
        /// </summary>
        private void CheckRecordCount()
        {
            if (_checkingRecordCount) return;
            try
            {
                _checkingRecordCount = true;
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;
                // The count starts at -1, so the result is one less than the number of lines. A
                // file of 101 lines gives 100, and a one-line file gives 0, which shows as null.
                int count = -1;
                FileRecordCount = null;
                worker.DoWork += delegate (object s, DoWorkEventArgs args)
                {

                    string path = Configuration.DataSourcePath;
                    if (path != null && path.Trim() != "" && System.IO.File.Exists(path))
                    {
                        try
                        {
                            String line;

                            using (TextReader reader = new StreamReader(path))
                            {
                                while ((line = reader.ReadLine()) != null)
                                {
                                    count++;
                                }
                            }
                        }
                        catch (Exception x)
                        {
                            // A read failure clears the flag here. The completion handler also
                            // clears it, and with count still at or below zero it sets
                            // FileRecordCount to null.
                            _checkingRecordCount = false;
                        }
                    }
                };

                worker.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
                {
                    if (count > 0) FileRecordCount = count;
                    else FileRecordCount = null;
                    _checkingRecordCount = false;
                };

                worker.RunWorkerAsync();
            }
            catch (Exception x)
            {
                // If setting up the worker throws, the flag is reset so that later ticks can try
                // again.
                _checkingRecordCount = false;
            }
        }


        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Sets Cancel for loops that poll it and also signals _cancelSource when one
                    // exists. Exceptions while cancelling are ignored.
                    _CancelCommand = new RelayCommand(
                        param => {
                            try
                            {
                                Cancel = true;
                                if (_cancelSource != null) _cancelSource.Cancel();
                            }
                            catch (Exception x)
                            {

                            }
                        },
                        param => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Resets the batch display to blank values, using null counters rather than the zeros that
        /// a reprocess run sets, and clears ProcessingFile.
        /// </summary>
        private void ClearBatchStatus()
        {
            ProcessMessage = "";

            RowCount = null;
            Processed = null;
            Errors = null;
            ProcessingFile = false;
            TotalProcessed = null;
        }

        public bool ProcessingFile
        {
            get { return _ProcessingFile; }
            set
            {
                _ProcessingFile = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public int? Errors
        {
            get { return _Errors; }
            set
            {
                _Errors = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public int? Processed
        {
            get { return _Processed; }
            set
            {
                _Processed = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public int? RowCount
        {
            get { return _RowCount; }
            set
            {
                _RowCount = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        public int? TotalProcessed
        {
            get
            {
                return _TotalProcessed;
            }
            set
            {
                _TotalProcessed = value;
                // Unlike the other setters, this one passes the property name as a literal string.
                OnPropertyChanged("TotalProcessed");
            }
        }
    }
}
