/*
 * Drives a popup where the user picks a manifest by ship date range and status, then re-runs its
 * end-of-day close with chosen options: EDI re-upload, saving the EDI file to a folder, and
 * reprinting detail, summary or PDF417 manifests. A search fills ManifestIDs in place.
 * GetManifestIDs returns an empty collection at once, and a background task later adds a
 * placeholder entry and the IDs on the UI dispatcher. The close command checks that a real ID is
 * selected, disables the continue button and calls CloseShipping. CloseShipping looks up the
 * manifest's consignment numbers, sends a ReClose request off the UI thread and reports the reply
 * as one message. Progress shows in a status dialog tied to a per-run GUID, and results and errors
 * go out as event aggregator messages.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using PriraVik.BusinessObjects.Shipping;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects;
using System.Collections.ObjectModel;
using System.Linq;
using PELVAVIO.Shipping;
using System.Threading.Tasks;
using PELVAVIO.Shipping.GUI.Views;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.Providers;

using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
using CloseReply = PELVAVIO.Shipping.BusinessObjects.CloseReply;
using CloseRequest = PELVAVIO.Shipping.BusinessObjects.CloseRequest;
using Message = PriraVik.Client.Infrastructure.Message;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// Bindable state for the popup; each property setter stores the value and raises
    /// OnPropertyChanged with the property's name so the view refreshes.
    /// </summary>
    public class EDIReuploadPopupViewModel : PopupViewModelBase, IEDIReuploadPopupViewModel
    {
        #region Fields

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private const string SCREEN_ID = "EDI_REUPLOAD";
        /// <summary>
        /// Resolved from the container in the constructor, and resolved again at the start of each
        /// CloseShipping call, which replaces this instance.
        /// </summary>
        private ITNTShippingProvider _ShippingProvider;

        /// <summary>
        /// Backing field for the <see cref="Commands"/> property.
        /// </summary>
        private IApplicationCommands _Commands;

        private IDispatcher _Dispatcher;
        private DateTime _ShipDateStart;
        private DateTime _ShipDateEnd;
        private bool _SaveEDIFile;
        private string _SaveEDIFolder;
        /// <summary>
        /// Bound to the continue button. CloseCommand clears it while a re-close runs, and
        /// CloseShipping sets it back once its background work ends.
        /// </summary>
        private bool _EnableContinueButton;

        private bool _RePrintDetailManifest;
        private bool _RePrintPDF417Manifest;
        private bool _ReUploadEDI;
        private bool _RePrintSummaryManifest;

        /// <summary>
        /// Filled by the constructor with three statuses. None is also the status that Clear's
        /// initial search uses.
        /// </summary>
        private List<ShipmentStatus> _StatusTypesList;
        private ShipmentStatus _Status;
        private ObservableCollection<string> _ManifestIDs;
        /// <summary>
        /// Selected entry. After a search with results it holds the placeholder at index 0, which
        /// CloseCommand rejects.
        /// </summary>
        private string _ManifestID;

        private ICommand _CancelCommand;
        private RelayCommand _SearchCommand;
        private RelayCommand _ClearCommand;
        private RelayCommand _CloseCommand;
        private RelayCommand _ShowFolderDialogCommand;

        /// <summary>
        /// Exposes an object that handles popping up modal windows.
        /// </summary>
        public IApplicationCommands Commands
        {
            get
            {
                return this._Commands;
            }
        }

        /// <summary>
        /// Brokrates communication with the GUI Dispatcher
        /// </summary>
        public IDispatcher Dispatcher
        {
            get { return this._Dispatcher; }
        }

        #endregion Fields

        public EDIReuploadPopupViewModel(IEDIReuploadPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry,
            IApplicationCommands commands,
            IDispatcher dispatcher)
            : base(view, container, PriraVik.Languages.Resources.Resources.EDIReUpload, "PELVAVIO Shipping", SCREEN_ID, PopupWindowState.Closed)
        {

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _ShippingProvider = _Container.Resolve<ITNTShippingProvider>();
            _Dispatcher = dispatcher;
            _Commands = commands;

            // Offered statuses are None, Closed and EDIXFer, in that order.
            StatusTypesList = new List<ShipmentStatus>();
            StatusTypesList.Add(ShipmentStatus.None);
            StatusTypesList.Add(ShipmentStatus.Closed);
            StatusTypesList.Add(ShipmentStatus.EDIXFer);

            // Starting folder for the folder dialog. It is set before Clear, so the first dialog
            // opens here.
            SaveEDIFolder = @"C:\";

            // Resets the filters and options and starts the first manifest search over the default
            // date range.
            Clear();
        }

        #region Properties

        /// <summary>
        /// Only the date part reaches the manifest query, so a start of yesterday 14:30 searches
        /// from yesterday's date.
        /// </summary>
        public DateTime ShipDateStart { get { return _ShipDateStart; } set { _ShipDateStart = value; OnPropertyChanged("ShipDateStart"); } }

        public DateTime ShipDateEnd { get { return _ShipDateEnd; } set { _ShipDateEnd = value; OnPropertyChanged("ShipDateEnd"); } }

        public bool SaveEDIFile
        {
            get
            {
                return _SaveEDIFile;
            }
            set
            {
                _SaveEDIFile = value;
                // Checking the box opens the folder picker modally before the change notification
                // goes out. Unchecking leaves SaveEDIFolder unchanged.
                if (value == true) ShowFolderDialog();
                OnPropertyChanged("SaveEDIFile");
            }
        }

        /// <summary>
        /// The dialog opens at the current SaveEDIFolder, and its SelectedPath is copied back after
        /// it closes, whichever button closed it.
        /// </summary>
        private void ShowFolderDialog()
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.SelectedPath = SaveEDIFolder;
            dialog.ShowDialog();
            SaveEDIFolder = dialog.SelectedPath;
        }

        public string SaveEDIFolder { get { return _SaveEDIFolder; } set { _SaveEDIFolder = value; OnPropertyChanged("SaveEDIFolder"); } }

        public bool EnableContinueButton { get { return _EnableContinueButton; } set { _EnableContinueButton = value; OnPropertyChanged("EnableContinueButton"); } }

        public bool RePrintDetailManifest { get { return _RePrintDetailManifest; } set { _RePrintDetailManifest = value; OnPropertyChanged("RePrintDetailManifest"); } }
        /// <summary>
        /// Get set
        /// </summary>
        public bool RePrintPDF417Manifest { get { return _RePrintPDF417Manifest; } set { _RePrintPDF417Manifest = value; OnPropertyChanged("RePrintPDF417Manifest"); } }

        /// <summary>
        /// Get set
        /// </summary>
        public bool ReUploadEDI { get { return _ReUploadEDI; } set { _ReUploadEDI = value; OnPropertyChanged("ReUploadEDI"); } }

        /// <summary>
        /// Get set
        /// </summary>
        public bool RePrintSummaryManifest { get { return _RePrintSummaryManifest; } set { _RePrintSummaryManifest = value; OnPropertyChanged("RePrintSummaryManifest"); } }

        /// <summary>
        /// Get set
        /// </summary>
        public List<ShipmentStatus> StatusTypesList { get { return _StatusTypesList; } set { _StatusTypesList = value; OnPropertyChanged("StatusTypesList"); } }

        /// <summary>
        /// Get set
        /// </summary>
        public ShipmentStatus Status { get { return _Status; } set { _Status = value; OnPropertyChanged("Status"); } }

        /// <summary>
        /// Returns at once with an empty collection. The caller stores that collection, and the
        /// queued UI work fills it later, so bound views see the entries appear.
        /// </summary>
        private ObservableCollection<string> GetManifestIDs(ShipmentStatus status)
        {
            ObservableCollection<string> manifestIDs = new ObservableCollection<string>();
            List<string> ids = new List<string>();
            DatabaseMessage<List<string>> results = new DatabaseMessage<List<string>>();
            Exception exOutput = null;

            // Runs the provider call on a worker thread and blocks only that thread on the result.
            // Any exception is stored for the continuation instead of faulting the task.
            Task.Run(() =>
                {
                    try
                    {
                        // Only the Date parts are sent, so the time of day on the pickers does not
                        // narrow the range.
                        results = _ShippingProvider.GetManifestIDs(ShipDateStart.Date, ShipDateEnd.Date, status).GetAwaiter().GetResult();
                    }
                    catch (Exception ex)
                    {
                        exOutput = ex;
                    }
                })
                .ContinueWith(task =>
                {
                    // The collection is already bound by the time this runs, so it is changed only
                    // on the UI thread.
                    Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        if (results.Status)
                        {
                            if (results.Result.Count > 0)
                            {
                                // Sorts the IDs as strings, descending. For example, "M10" and
                                // "M9" become "M9", "M10", and the list then reads: placeholder,
                                // "M9", "M10".
                                ids = results.Result.OrderByDescending(k => k).ToList();
                                manifestIDs.Insert(0, "[" + PriraVik.Languages.Resources.Resources.Select + "]");
                                foreach (string id in ids)
                                {
                                    manifestIDs.Add(id);
                                }
                                // Selecting the placeholder makes the user pick a real ID before
                                // CloseCommand accepts the selection.
                                ManifestID = manifestIDs[0];
                            }
                            else
                            {
                                var message = new Message
                                {
                                    Title = PriraVik.Languages.Resources.Resources.Error,
                                    MessageContents = PriraVik.Languages.Resources.Resources.NoManifestsFoundinThatDateRange
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        }
                        else
                        {
                            // A lookup that reports failure becomes an exception carrying the
                            // provider's message.
                            exOutput = new Exception(results.Message);
                        }
                    }), null);
                    // This check runs on the continuation thread right after BeginInvoke queues
                    // the UI work, so it sees the exception stored by the worker.
                    if (exOutput != null)
                    {
                        var sMethod = MethodBase.GetCurrentMethod().Name;
                        _Logger.Log(sMethod + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                    }
                },
                TaskContinuationOptions.OnlyOnRanToCompletion);

            return manifestIDs;
        }

        /// <summary>
        /// Get set
        /// </summary>
        public ObservableCollection<string> ManifestIDs { get { return _ManifestIDs; } set { _ManifestIDs = value; OnPropertyChanged("ManifestIDs"); } }

        /// <summary>
        /// Get set. Used as a display item
        /// </summary>
        public string ManifestID { get { return _ManifestID; } set { _ManifestID = value; OnPropertyChanged("ManifestID"); } }

        public enum StatusTypes
        {
            [Description("All")]
            All,
            [Description("Closed")]
            Closed,
            [Description("EDI Transferred")]
            EDIXfer
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Drops both lists bound to the view. CancelCommand calls it just before closing the
        /// window.
        /// </summary>
        public void Dispose()
        {
            ManifestIDs = null;
            StatusTypesList = null;
        }

        /// <summary>
        /// Get command to Cancel Button
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        Dispose();
                        this.WindowState = PopupWindowState.Closed;
                    });
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Get command to Search Button
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                if (_SearchCommand == null)
                {
                    // Assigns the still-empty collection at once, so earlier IDs vanish from the
                    // list before the new ones arrive.
                    _SearchCommand = new RelayCommand((param) => ManifestIDs = GetManifestIDs(Status), param => true);
                }
                return _SearchCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand((param) => Clear(), param => true);
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Get command to Continue Button
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand((param) =>
                    {
                        // Rejects the placeholder at index 0 and the empty selection that Clear
                        // sets. Any other text passes, including an ID kept from an earlier
                        // search.
                        if ((ManifestIDs.Count > 0 && ManifestID == ManifestIDs[0]) || ManifestID == "")
                        {
                            var message = new Message
                            {
                                Title = PriraVik.Languages.Resources.Resources.Error,
                                MessageContents = PriraVik.Languages.Resources.Resources.PleaseEnterAManifestID
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                        else
                        {
                            // Disabled here to prevent a second run while one is in progress.
                            // CloseShipping sets it back when it finds no consignments and again
                            // in its continuation.
                            EnableContinueButton = false;
                            CloseShipping(ManifestID);
                        }
                    }, param => true);
                }
                return _CloseCommand;
            }
        }

        public ICommand ShowFolderDialogCommand
        {
            get
            {
                if (_ShowFolderDialogCommand == null)
                {
                    // Opens the picker without changing SaveEDIFile, so a folder can be chosen
                    // while saving stays off.
                    _ShowFolderDialogCommand = new RelayCommand((param) => ShowFolderDialog(), param => true);
                }
                return _ShowFolderDialogCommand;
            }
        }

        private void Clear()
        {
            // The default range is the last day. Called at 09:00, it runs from yesterday 09:00 to
            // now, so the query gets yesterday's and today's dates.
            ShipDateStart = DateTime.Now.AddDays(-1);
            ShipDateEnd = DateTime.Now;
            Status = ShipmentStatus.None;
            ReUploadEDI = false;
            RePrintDetailManifest = false;
            RePrintSummaryManifest = false;
            RePrintPDF417Manifest = false;
            ManifestIDs = new ObservableCollection<string>();
            // An empty string, not the placeholder, so CloseCommand rejects an attempt made before
            // any results arrive.
            ManifestID = "";
            EnableContinueButton = true;
            // Replaces the empty collection straight away with the one GetManifestIDs fills. This
            // search always uses None, whatever Status held.
            ManifestIDs = GetManifestIDs(ShipmentStatus.None);
        }

        /// <summary>
        /// Re-closes one manifest. A worker thread fetches its consignments and calls ReClose, then
        /// a continuation builds the result message on the UI thread, re-enables the button and
        /// closes the status dialog.
        /// </summary>
        private void CloseShipping(string manifestID)
        {
            var cons = new List<string>();
            CloseRequest request = new CloseRequest();
            CloseReply reply = new CloseReply();
            ITNTShip ship = _Container.Resolve<ITNTShip>();
            _ShippingProvider = _Container.Resolve<ITNTShippingProvider>();
            DatabaseMessage<List<string>> results = new DatabaseMessage<List<string>>();

            // A single GUID ties OpenStatus and CloseStatus to the same status dialog.
            var processID = Guid.NewGuid().ToString();
            Exception exOutput = null;

            Task.Run(() =>
            {
                try
                {
                    // Blocks the worker thread on the consignment lookup for the chosen manifest.
                    results = _ShippingProvider.GetConsignmentNumbers(manifestID).GetAwaiter().GetResult();
                    if (results.Status == true)
                    {
                        if (results.Result.Count == 0)
                        {
                            var message = new Message
                            {
                                Title = PriraVik.Languages.Resources.Resources.Error,
                                MessageContents = PriraVik.Languages.Resources.Resources.ManifestIDNotFoundError
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            // No consignments means no close. The button is re-enabled here, and
                            // the continuation returns without a result message.
                            EnableContinueButton = true;
                        }
                        else
                        {
                            // The status dialog opens only when there are consignments to process.
                            OpenStatus(PriraVik.Languages.Resources.Resources.ReProcessingManifest, PriraVik.Languages.Resources.Resources.EndOfDayClose, processID);
                            cons = results.Result;
                            // The request carries the consignments plus the checkbox values as
                            // they stand at this moment, read on the worker thread.
                            request.CloseMethod = CloseMethodType.ManfiestID;
                            request.ConsignmentNumbers = cons;
                            request.ManifestID = manifestID;
                            request.UploadEDI = ReUploadEDI;
                            request.PrintSummaryManifest = RePrintSummaryManifest;
                            request.PrintDetailManifest = RePrintDetailManifest;
                            request.PrintPDF417Manifest = RePrintPDF417Manifest;
                            request.SaveEDIFile = SaveEDIFile;
                            request.SaveEDIFileFolder = SaveEDIFolder;
                            // ReClose runs synchronously on the worker thread. The continuation
                            // reads its reply.
                            reply = ship.ReClose(request);
                        }
                    }
                    else
                    {
                        // A failed lookup is only logged and shown in the notification area. The
                        // continuation then returns without a popup message.
                        _Logger.Log(PriraVik.Languages.Resources.Resources.Error + Environment.NewLine + results.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                        UpdateNotificationArea(PriraVik.Languages.Resources.Resources.Error, PriraVik.Languages.Resources.Resources.Error + Environment.NewLine + results.Message);
                    }
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            })
            .ContinueWith(task =>
            {
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    // An exception from the worker is shown as an error popup, and no result
                    // message follows.
                    if (exOutput != null)
                    {
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message
                        {
                            Title = PriraVik.Languages.Resources.Resources.Error,
                            MessageContents = exOutput.Message
                        });
                        return;
                    }
                    if (!results.Status || results.Result.Count == 0) return;
                    var result = "";
                    var ediMessage = "";
                    var repMessage = "";
                    Message message;

                    // The request fields are only filled when consignments were found. Otherwise
                    // the checks above return before any message is built.
                    if (request.UploadEDI)
                    {
                        // Lists only failed uploads; if none failed, the completion text is used.
                        // For example, statuses [ok, failed "X"] give "X" plus a newline.
                        if (reply.EDIStatus.Count > 0)
                        {
                            foreach (DropProviderUploadStatus ediResult in reply.EDIStatus)
                            {
                                if (!ediResult.Status)
                                {
                                    ediMessage += ediResult.Message + Environment.NewLine;
                                }
                            }
                        }
                        if (ediMessage == "") ediMessage = PriraVik.Languages.Resources.Resources.EDIReUploadComplete + Environment.NewLine;
                    }
                    // Only detail and summary reprints are checked here, so a PDF417 reprint on
                    // its own adds no report text.
                    if (request.PrintDetailManifest || request.PrintSummaryManifest)
                    {
                        if (reply.ReportsStatus.Count > 0)
                        {
                            foreach (CloseReportsPrintStatus repResult in reply.ReportsStatus)
                            {
                                if (!repResult.Printed)
                                {
                                    repMessage += repResult.Message + Environment.NewLine;
                                }
                            }
                        }
                        if (repMessage == "") repMessage = PriraVik.Languages.Resources.Resources.ManifestReprintComplete;
                    }
                    // Unlike the upload branch, this appends every EDI status message, successful
                    // or not, after any upload text. The saving-complete text is used only when
                    // ediMessage is still empty.
                    if (request.SaveEDIFile)
                    {
                        if (reply.EDIStatus.Count > 0)
                        {
                            foreach (DropProviderUploadStatus ediResult in reply.EDIStatus)
                            {
                                ediMessage += ediResult.Message + Environment.NewLine;
                            }
                        }
                        if (ediMessage == "") ediMessage = PriraVik.Languages.Resources.Resources.SavingEDIFileComplete + Environment.NewLine;

                    }
                    // The two parts are joined by a newline. For example, a successful upload and
                    // reprint give the upload-complete text and its newline, one more newline,
                    // then the reprint-complete text.
                    result = (ediMessage + Environment.NewLine + repMessage);
                    message = new Message
                    {
                        Title = PriraVik.Languages.Resources.Resources.ReManifestComplete,
                        MessageContents = result
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                }), null);
                if (exOutput != null)
                {
                    var sMethod = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(sMethod + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                }
                // Runs on the continuation thread after the UI work is queued, so the button and
                // the status dialog are reset even when that UI work returns early.
                EnableContinueButton = true;
                CloseStatus(processID);
            },
            TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        #endregion Commands

        #region "Status/Notification"

        /// <summary>
        /// Does nothing when no event aggregator is set. The title serves as both the short text
        /// and the read-more heading.
        /// </summary>
        private void UpdateNotificationArea(string title, string message)
        {
            if (_EventAggregator != null)
            {
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload
                {
                    ReadMoreText = message,
                    ReadMoreTextTitle = title,
                    Text = title
                });
            }
        }

        /// <summary>
        /// Marshalled through the injected dispatcher, not Application.Current. AllowCancel is
        /// false, so the dialog offers no cancel for a re-close.
        /// </summary>
        private void OpenStatus(string message, string title, string processID)
        {
            _Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(new OpenStatusEvent
                {
                    JobGUID = processID,
                    AllowCancel = false,
                    Message = message,
                    Title = title
                });
            }), null);
        }

        /// <summary>
        /// Sends progress text under the same job GUID that was passed to OpenStatus.
        /// </summary>
        private void UpdateStatus(string processId, string message)
        {
            _Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage
                {
                    JobGUID = processId,
                    Message = message
                });
            }), null);
        }

        /// <summary>
        /// Publishes the cancel event for the job GUID that OpenStatus used. CloseShipping sends it
        /// even on paths where no dialog was opened.
        /// </summary>
        private void CloseStatus(string processId)
        {
            _Dispatcher.BeginInvoke((Action)(() =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processId });
            }), null);
        }

        #endregion "Status/Notification"
    }
}
