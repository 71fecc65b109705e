/*
 * Keeps the rating screen's state on change-notifying properties and follows one batch rating job
 * through its progress events. Setters store the value and raise PropertyChanged, and some also
 * move event subscriptions or push the change on to other members. The batch handlers act only
 * when the event's job id equals _batchProcessingGUID. BatchStarted clears the counters and
 * totals, BatchRecordProcessed adds to them and queues each reply into BatchInfo.Items,
 * UpdateBatchStatus relays status text, and BatchComplete sorts the rows and publishes a summary.
 * LoadBatches fills Batches from an asynchronous operation while a status dialog is open.
 */
namespace PriraVik.Desktop.Rating.ViewModels
{
    using PriraVik.BusinessObjects;
    using PriraVik.BusinessObjects.ShippingService;
    using PriraVik.BusinessObjects.UserProfile;
    using PriraVik.BusinessObjects.ViewModelSettings;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.BatchService;
    using PriraVik.Client.Infrastructure.Errors;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Client.Infrastructure.Integration.Imaging;
    using PriraVik.Client.Infrastructure.Modularity;
    using PriraVik.Desktop.Rating.AsyncOperations;
    using PriraVik.Desktop.Rating.Batches;
    using PriraVik.Desktop.Rating.Events;
    using PriraVik.Desktop.Rating.Helpers;
    using PriraVik.Desktop.Rating.Models;
    using PriraVik.Desktop.Rating.Utilities;
    using PriraVik.Desktop.Rating.Views;
    using PriraVik.Rating.BusinessObjects.Ltl.Models;
    using PriraVik.Rating.BusinessObjects.Models;
    using PriraVik.Rating.BusinessObjects.Requests;
    using PriraVik.Rating.BusinessObjects.Responses;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using static PriraVik.BusinessObjects.ViewModelSettings.WorkflowThresholdSettings;

    public partial class RatingViewModel : PriraVik.Client.Infrastructure.ViewModelBase, IRatingViewModel
    {
        /// <summary>
        /// Screen-level information whose own PropertyChanged events are forwarded to
        /// _ScreenInformation_PropertyChanged while it is assigned.
        /// </summary>
        public Models.RatingScreenInformation ScreenInformation
        {
            get { return this._ScreenInformation; }
            set
            {
                // The handler is detached from the outgoing instance before the field is replaced,
                // so a discarded instance no longer calls back into this view model. Null on
                // either side skips the matching step.
                if (_ScreenInformation != null)
                {
                    _ScreenInformation.PropertyChanged -= _ScreenInformation_PropertyChanged;
                }
                this._ScreenInformation = value;
                OnPropertyChanged("ScreenInformation");
                if (_ScreenInformation != null)
                {
                    _ScreenInformation.PropertyChanged += _ScreenInformation_PropertyChanged;
                }
            }
        }

        public PriraVik.Rating.BusinessObjects.Models.ShipmentLite Shipment
        {
            get { return this._Shipment; }
            set
            {
                this._Shipment = value;
                OnPropertyChanged("Shipment");
            }
        }

        public ObservableCollection<BatchItem> Batches
        {
            get { return _Batches; }
            set
            {
                _Batches = value;
                // Inside a setter the current method is named "set_" plus the property name, and
                // Substring(4) removes those four characters. For example, "set_Batches" gives
                // "Batches", so the notified name follows the property if it is renamed.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public BatchItem SelectedBatch
        {
            get { return _SelectedBatch; }
            set
            {
                _SelectedBatch = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));

            }
        }

        public bool ShipmentTypeTotalsEnabled
        {
            get { return _ShipmentTypeTotalsEnabled; }
            set { _ShipmentTypeTotalsEnabled = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public bool IsProfileHandlingchargeModified
        {
            get { return _IsProfileHandlingchargeModified; }
            set { _IsProfileHandlingchargeModified = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public bool IncludeExpressFreightEnabled
        {
            get { return _IncludeExpressFreightEnabled; }
            set { _IncludeExpressFreightEnabled = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public PriraVik.Rating.BusinessObjects.Controls.SortedObservableCollection<RatingSpecialService> ShipmentSpecialServices
        {
            get { return _ShipmentSpecialServices; }
            set { _ShipmentSpecialServices = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Package rows of the current shipment; each newly assigned collection has its
        /// CollectionChanged routed to _Packages_CollectionChanged.
        /// </summary>
        public ObservableCollection<RatingPackage> Packages
        {
            get { return _Packages; }
            set
            {
                _Packages = value;
                OnPropertyChanged("Packages");
                // A null assignment still raises the notification but attaches no handler.
                if (_Packages != null)
                {
                    _Packages.CollectionChanged += _Packages_CollectionChanged;
                }
            }
        }

        public bool TotalRatePropertiesVisible
        {
            get { return _TotalRatePropertiesVisible; }
            set { _TotalRatePropertiesVisible = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public bool CityProviderAvailable
        {
            get { return _CityProviderAvailable; }
            set { _CityProviderAvailable = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public bool YourPackagingVisible
        {
            get { return _YourPackagingVisible; }
            set { _YourPackagingVisible = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public bool CustomValueVisible
        {
            get { return _CustomValueVisible; }
            set { _CustomValueVisible = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public bool IncludeLTLFreightEnabled
        {
            get { return _IncludeLTLFreightEnabled; }
            // Enabling or disabling LTL freight also sets LTLFreightVisible to the same value, so
            // the visibility flag follows this switch unless it is set separately afterwards.
            set { _IncludeLTLFreightEnabled = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); LTLFreightVisible = value; }
        }

        public bool LTLFreightVisible
        {
            get { return _LTLFreightVisible; }
            set { _LTLFreightVisible = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public bool LTLFreightClassVisible
        {
            get { return _LTLFreightClassVisible; }
            set { _LTLFreightClassVisible = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public PriraVik.Rating.BusinessObjects.Controls.SortedObservableCollection<RatingSpecialService> SpecialServices
        {
            get { return _SpecialServices; }
            set { _SpecialServices = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public RatingSpecialService SelectedSpecialService
        {
            get { return _SelectedSpecialService; }
            set { _SelectedSpecialService = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public bool SmartPostDetailIsChecked
        {
            get { return _SmartPostDetailIsChecked; }
            set { _SmartPostDetailIsChecked = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public bool SmartPostRateLimitVisible
        {
            get { return _SmartPostRateLimitVisible; }
            set { _SmartPostRateLimitVisible = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public ObservableCollection<PriraVik.BusinessObjects.UserProfile.Profile> RatingProfiles
        {
            get { return _RatingProfiles; }
            set { _RatingProfiles = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Changing the selected rating profile reloads the profile and announces the new selection
        /// to other listeners through the event aggregator.
        /// </summary>
        public PriraVik.BusinessObjects.UserProfile.Profile SelectedRatingProfile
        {
            get { return _SelectedRatingProfile; }
            set
            {
                try
                {
                    _SelectedRatingProfile = value;
                    OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                    // -1 is sent when no profile is selected or the profile has no DatabaseID. For
                    // example, a profile with DatabaseID 7 sends 7 and null sends -1.
                    int ProfileDBId = -1;
                    if (value != null)
                    {
                        if (value.DatabaseID.HasValue)
                        {
                            ProfileDBId = value.DatabaseID.Value;
                        }
                    }
                    // The field is already stored and notified before this call, so if
                    // UpdateProfile or the publish throws, the selection keeps the new value and
                    // only the error is reported.
                    UpdateProfile(ProfileDBId);
                    _EventAggregator.GetEvent<PriraVik.Rating.BusinessObjects.Events.ChangeSelectedUserProfileEvent>().Publish(ProfileDBId);
                }
                catch (Exception ex)
                {
                    // Failures are shown to the user through DisplayMessageEvent and logged at low
                    // priority instead of propagating out of the setter.
                    var mes = new PriraVik.Client.Infrastructure.Message() { Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(mes);
                    _Logger.Log(ex.ToString(), "Rates", Priority.Low, 0, TraceEventType.Error);
                }
            }
        }

        /* Event Handlers */
        private void UpdateBatchStatus(BatchStatusUpdateArgs s)
        {
            try
            {
                // Null arguments and updates for other jobs are ignored.
                if (s != null)
                {
                    if (s.JobID == this._batchProcessingGUID)
                    {
                        // A "Records Found" message gets a wait hint appended. Messages containing
                        // "Processing Record" are dropped, because BatchRecordProcessed writes its
                        // own per-item progress text. Any other text is shown unchanged.
                        if (s.Message.Contains("Records Found"))
                        {
                            //Update information in batch window
                            this.BatchInfo.BatchProgressBarMessage = s.Message + ". Please Wait...";
                        }
                        else if (!s.Message.Contains("Processing Record"))
                        {
                            this.BatchInfo.BatchProgressBarMessage = s.Message;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var mes = new PriraVik.Client.Infrastructure.Message() { Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(mes);
                _Logger.Log(ex.ToString(), "Rates", Priority.Low, 0, TraceEventType.Error);
            }
        }
        private void BatchStarted(string s)
        {
            try
            {
                // Counters and totals go back to zero here, so this must run before the job's
                // records arrive or BatchRecordProcessed would add to the previous batch's
                // figures.
                if (s == this._batchProcessingGUID)
                {
                    this.BatchInfo.BatchProgressBarVisible = true;
                    this.BatchInfo.BatchProgressBarMessage = "Starting Batch. Please wait....";
                    this.BatchInfo.ProcessedSuccessfulCount = 0;
                    this.BatchInfo.ProcessedErrorCount = 0;
                    this.BatchInfo.ProcessedNotRatedCount = 0;
                    this.BatchInfo.TotalNetRate = 0;
                    this.BatchInfo.TotalListRate = 0;
                }
            }
            catch (Exception ex)
            {
                var mes = new PriraVik.Client.Infrastructure.Message() { Title = "Error-" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(mes);
                _Logger.Log(ex.ToString(), "Rates", Priority.Low, 0, TraceEventType.Error);
            }
        }

        private void BatchComplete(BatchCompleteEventArgs e)
        {
            try
            {
                if (e.JobID == this._batchProcessingGUID)
                {
                    // The progress bar is hidden as soon as completion is received, even though
                    // the reordering below only runs later when the dispatcher gets to it.
                    this.BatchInfo.BatchProgressBarVisible = false;
                    this.BatchInfo.BatchProgressBarMessage = "Batch Complete";
                    //reorder items if needed
                    if (e.JobID == this._batchProcessingGUID)
                    {
                        // Items is rebuilt by copying it, sorting by RowIndex, clearing and
                        // re-adding, all on the dispatcher resolved from the container, so the
                        // grid ends up in row order whatever order the replies were added in.
                        IDispatcher uiThread = this._Container.Resolve<IDispatcher>();
                        uiThread.BeginInvoke(new Action(() =>
                        {
                            var items = BatchInfo.Items.ToList().OrderBy(k => k.RowIndex);
                            BatchInfo.Items.Clear();
                            foreach (var o in items)
                            {
                                BatchInfo.Items.Add(o);
                            }
                        }));

                    }

                    // The summary is built immediately from the counters as they stand when
                    // completion arrives.
                    string message = string.Empty;
                    // There are four variants. The totals block appears only when either total is
                    // above zero, and the warning line that totals may exclude error rows appears
                    // only when there are both errors and totals. For example, 10 read, 8
                    // successful, 1 not rated, 1 error and zero totals gives just the four count
                    // lines.
                    if (BatchInfo.ProcessedErrorCount > 0)
                    {
                        if (BatchInfo.TotalNetRate > 0 || BatchInfo.TotalListRate > 0)
                        {
                            message = e.RowCount.ToString() + " Records read" + Environment.NewLine +
                            BatchInfo.ProcessedSuccessfulCount.ToString() + " Successful transactions" + Environment.NewLine +
                            BatchInfo.ProcessedNotRatedCount.ToString() + " Not Rated" + Environment.NewLine +
                            BatchInfo.ProcessedErrorCount.ToString() + " Batch Error(s)" + Environment.NewLine + Environment.NewLine +
                            "Total List Rate: $ " + BatchInfo.TotalListRate.ToString("0.00") + Environment.NewLine +
                            "Total Net Rate: $ " + BatchInfo.TotalNetRate.ToString("0.00") + Environment.NewLine +
                             "*** Errors have occurred and totals may exclude error rows.";
                        }
                        else
                        {
                            message = e.RowCount.ToString() + " Records read" + Environment.NewLine +
                            BatchInfo.ProcessedSuccessfulCount.ToString() + " Successful transactions" + Environment.NewLine +
                            BatchInfo.ProcessedNotRatedCount.ToString() + " Not Rated" + Environment.NewLine +
                            BatchInfo.ProcessedErrorCount.ToString() + " Batch Error(s)";
                        }
                    }
                    else
                    {
                        if (BatchInfo.TotalNetRate > 0 || BatchInfo.TotalListRate > 0)
                        {
                            message = e.RowCount.ToString() + " Records read" + Environment.NewLine +
                            BatchInfo.ProcessedSuccessfulCount.ToString() + " Successful transactions" + Environment.NewLine +
                            BatchInfo.ProcessedNotRatedCount.ToString() + " Not Rated" + Environment.NewLine +
                            BatchInfo.ProcessedErrorCount.ToString() + " Batch Error(s)" + Environment.NewLine + Environment.NewLine +
                            "Total List Rate: $ " + BatchInfo.TotalListRate.ToString("0.00") + Environment.NewLine +
                            "Total Net Rate: $ " + BatchInfo.TotalNetRate.ToString("0.00");
                        }
                        else
                        {
                            message = e.RowCount.ToString() + " Records read" + Environment.NewLine +
                            BatchInfo.ProcessedSuccessfulCount.ToString() + " Successful transactions" + Environment.NewLine +
                            BatchInfo.ProcessedNotRatedCount.ToString() + " Not Rated" + Environment.NewLine +
                            BatchInfo.ProcessedErrorCount.ToString() + " Batch Error(s)";
                        }
                    }
                    // The summary goes to the user as a message titled "Batch Complete".
                    var mes = new PriraVik.Client.Infrastructure.Message() { Title = "Batch Complete", MessageContents = message };
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(mes);
                }
            }
            catch (Exception ex)
            {
                // The title here is "Batch Results" joined directly to the method name, with no
                // separator.
                var mes = new PriraVik.Client.Infrastructure.Message() { Title = "Batch Results" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(mes);
                _Logger.Log(ex.ToString(), "Rates", Priority.Low, 0, TraceEventType.Error);
            }
        }

        private void BatchRecordProcessed(PriraVik.Client.Infrastructure.BatchService.BatchReply r)
        {
            try
            {
                // Replies from other batch jobs are ignored; the progress text shows the
                // zero-based index of the item just processed.
                if (r.BatchGUID == this._batchProcessingGUID)
                {
                    this.BatchInfo.BatchProgressBarMessage = "Processing Item: " + r.Index;
                    //row has been processed
                    if (r.Output != null)
                    {
                        // Only outputs of the desktop rating BatchReply type are counted and
                        // displayed; this is a different type from the infrastructure BatchReply
                        // passed in as r.
                        if (r.Output is PriraVik.Desktop.Rating.Batches.BatchReply rl)
                        {
                        // ImportValues is cleared and refilled with fresh copies of
                        // r.ImportedData, so each imported value appears once per reply.
                        rl.ImportValues.Clear();
                        foreach (BatchImportedValue bi in r.ImportedData)
                        {

                                rl.ImportValues.Add(new BatchImportedValue()
                                {
                                    Description = bi.Description,
                                    Value = bi.Value
                                });
                            }
                         // The first row (index 0) also queues LoadColumnsAfter with that reply
                         // and its input, so the grid columns are set up from the first row's
                         // data. This call is queued ahead of the row's own add.
                         if (r.Index == 0)
                          {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                this.LoadColumnsAfter(rl, (PriraVik.Rating.BusinessObjects.Models.BatchInputLite)r.Input);
                            }));
                            }
                                // The row is added on the application dispatcher because
                                // BatchInfo.Items is a bound collection, while the counters below
                                // are updated straight away on the calling thread.
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                        this.BatchInfo.Items.Add(rl);
                                }));
                            // Each reply raises at most one counter, and a status other than
                            // Rated, Not_Rated or Error raises none.
                            if (rl.Status == Status.Rated)
                            {
                                this.BatchInfo.ProcessedSuccessfulCount += 1;
                            }
                            else if (rl.Status == Status.Not_Rated)
                            {
                                this.BatchInfo.ProcessedNotRatedCount += 1;
                            }
                            else if (rl.Status == Status.Error)
                            {   
                                this.BatchInfo.ProcessedErrorCount += 1;
                            }

                            // Money totals add up only rate-type replies that carry a
                            // SingleCharge; other batch types and uncharged rows add nothing.
                            if (rl.BatchType == BatchType.Rate)
                            {
                                if (rl.SingleCharge != null)
                                {
                                    // Each total is charge plus total taxes plus customer handling
                                    // charge, converted to double. For example, a net charge of
                                    // 10.00 with 0.80 tax and 2.00 handling adds 12.80 to
                                    // TotalNetRate.
                                    this.BatchInfo.TotalNetRate += Convert.ToDouble(rl.SingleCharge.Rates.NetCharge.NetCharge + rl.SingleCharge.Rates.NetCharge.Tax.TotalTaxes + rl.SingleCharge.Rates.NetCharge.CustomerHandlingCharge);
                                    this.BatchInfo.TotalListRate += Convert.ToDouble(rl.SingleCharge.Rates.ListCharge.NetCharge + rl.SingleCharge.Rates.ListCharge.Tax.TotalTaxes + rl.SingleCharge.Rates.ListCharge.CustomerHandlingCharge);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while handling one reply is reported and logged, and that reply's
                // counting stops at the point of failure.
                var mes = new PriraVik.Client.Infrastructure.Message() { Title = "Batch Records: " + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(mes);
                _Logger.Log(ex.ToString(), "Rates", Priority.Low, 0, TraceEventType.Error);
            }
        }

        private async void LoadBatches(string callerName = "")
        {
            // A new id for each call pairs this status dialog with the cancel that closes it, so
            // it does not close dialogs opened by other jobs.
            var processID = Guid.NewGuid().ToString();
            try {
                // AllowCancel is false, so the dialog stays open until this method closes it.
                var statusOpen = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Batch Profiles",
                    Title = "Loading Batches"
                };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusOpen);
            
            // The operation is resolved from the container on each call, and its Batches list is
            // read only after LoadBatches has finished.
            var loadBatchesOper = _Container.Resolve<ILoadBatchesAsyncOperation>();
                await loadBatchesOper.LoadBatches();
                // Assigning through the property raises the Batches notification so bound lists
                // refresh.
                Batches = loadBatchesOper.Batches;
                // The dialog is closed here on success. On failure the catch closes it and sets
                // Message.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
            }
            catch (Exception ex)
            {
                // The dialog is closed before Message is set, so the status dialog does not stay
                // open after a failure.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                Message = new PriraVik.Client.Infrastructure.Message { Title = "Batch Records" + System.Reflection.MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
            }
        }
    }
}
