/*
 * Fetches an update list, downloads the listed files and installs them, and exposes the progress
 * through bindable properties for a popup. Setting WindowState to Maximized starts
 * DownloadUpdateList after a short background pause. That method takes one of three sources, fills
 * DownloadItems from the IDownloadUpdates instance it resolved, and calls StartDownload. Per-file
 * progress, completion, cancel and error events update the matching DownloadFile by JobGUID and
 * refresh the totals. A DownloadItemsCompleted event leads to InstallItems, which installs from
 * the download manifest and then decides how to restart. The cancel command, the application-exit
 * event and StartDownload's completion share the cancel flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleManager.Views;
using PriraVik.Desktop.ModuleManager.Events;
using PriraVik.Desktop.ModuleManager.Models;
using IDownloadUpdates = PriraVik.Desktop.ModuleManager.Models.IDownloadUpdates;
using DownloadStatus = PriraVik.Client.Infrastructure.ModuleRepository.DownloadStatus;

namespace PriraVik.Desktop.ModuleManager.ViewModels
{
    /// <summary>
    /// Each long step runs on a BackgroundWorker, and that worker's completion handler chains to
    /// the next step: list fetch, file download, install, then restart.
    /// </summary>
    public class ShellModuleUpdatePopupViewModel : PopupViewModelBase, IShellModuleUpdatePopupViewModel
    {
        /// <summary>
        /// Services handed in by the constructor; the aggregator carries every download, install
        /// and dialog event this class reacts to or raises.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #region Added 08/31/2015 - Set up update download progress data

        /// <summary>
        /// Running byte total across all DownloadItems, recomputed by FileUpdateEvent on each
        /// progress event.
        /// </summary>
        long _bytesDownloaded;
        public long BytesDownloaded
        {
            get
            {
                return _bytesDownloaded;
            }
            set
            {
                _bytesDownloaded = value;
                // Integer division drops the remainder: 5000 bytes gives 4, and anything under
                // 1024 gives 0.
                KbDownloaded = (value / 1024);
                OnPropertyChanged("BytesDownloaded");
                // The totals are announced again here so bound counters refresh with each progress
                // tick.
                OnPropertyChanged("TotalToDownload");
                OnPropertyChanged("TotalDownloaded");
            }
        }

        long _kbDownloaded;
        public long KbDownloaded
        {
            get
            {
                return _kbDownloaded;
            }
            set
            {
                _kbDownloaded = value;
                OnPropertyChanged("KbDownloaded");
            }
        }


        #endregion
        #region RestartAfterInstall

        /// <summary>
        /// Read only by RestartOnInstall. True gives an OK-only notice that leads to a full
        /// restart. False keeps a Yes/No choice, and for a single install it skips the dialog
        /// altogether.
        /// </summary>
        private bool _RestartAfterInstall;
        /// <summary>
        /// flag for whether to automaitcally restart after the install without prompting
        /// by default it will prompt
        /// </summary>
        public bool RestartAfterInstall
        {
            get { return _RestartAfterInstall; }
            set
            {
                _RestartAfterInstall = value;
                OnPropertyChanged("RestartAfterInstall");
            }
        }

        /// <summary>
        /// Handed to the download process only on the multiple-item path; the constructor's
        /// SetTempRepositories(null) makes it an empty list rather than null.
        /// </summary>
        private List<IWebRepository> _TempRepositories;
        public void SetTempRepositories(List<IWebRepository> r)
        {
            // Null becomes an empty list, so the later hand-off to the download process never
            // passes null.
            if (r == null)
            {
                _TempRepositories = new List<IWebRepository>();
                return;
            }
            _TempRepositories = r;
        }
        #endregion

        #region Cancel, CancelCommand


        /// <summary>
        /// Handler for ExitApplicationNotification; it writes the field directly, so no change
        /// notice for Cancel is raised, unlike the setter.
        /// </summary>
        private void ApplicationClosing(string s)
        {
            _Cancel = true;
        }


        /// <summary>
        /// StartDownload's completion reads this to decide whether to report that no updates will
        /// be installed.
        /// </summary>
        private bool _Cancel;
        public bool Cancel
        {
            get
            {
                return _Cancel;
            }
            set
            {
                _Cancel = value;
                OnPropertyChanged("Cancel");
            }
        }


        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Marks the run canceled, stops the current download process if one has been
                    // resolved, then closes the popup; the second lambda makes the command always
                    // executable.
                    _CancelCommand = new RelayCommand(param =>
                    {
                        Cancel = true;
                        // _DownloadProcess stays null until DownloadUpdateList resolves one, so
                        // canceling before that only closes the window.
                        if (_DownloadProcess != null)
                        {
                            _DownloadProcess.Cancel();
                        }
                        WindowState = PopupWindowState.Closed;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }

        #endregion

        #region FileUpdateEvent stuff

        /// <summary>
        /// Finds the DownloadFile whose FileUniqueID matches the payload JobGUID, stores its
        /// received and total bytes, then sums bytes over all items. A payload for an unknown job
        /// skips the update but still refreshes the counts.
        /// </summary>
        private void FileUpdateEvent(DownloadFileUpdatePayload p)
        {
            if (_DownloadItems != null && _DownloadItems.Count(k => k.FileUniqueID == p.JobGUID) > 0)
            {
                DownloadFile d = _DownloadItems.First(k => k.FileUniqueID == p.JobGUID);
                d.BytesDownloaded = p.BytesReceived;
                d.FileSizeInBytes = p.TotalBytes;
                long db = 0;
                foreach (DownloadFile f in _DownloadItems)
                {
                    // Example: items at 1000 and 2500 bytes sum to 3500, which the BytesDownloaded
                    // setter turns into 3 KB.
                    db = Convert.ToInt32(f.BytesDownloaded) + db;
                }
                BytesDownloaded = db;
            }
            // Runs even when no item matched, so the counts follow status changes made by the
            // other handlers.
            CalculateTotal();
        }


        /// <summary>
        /// Number of items in DownloadItems, set by CalculateTotal.
        /// </summary>
        private int _TotalToDownload;
        public int TotalToDownload
        {
            get
            {
                return _TotalToDownload;
            }
            set
            {
                _TotalToDownload = value;
                OnPropertyChanged("TotalToDownload");
            }
        }


        /// <summary>
        /// Number of DownloadItems whose Status is Complete, set by CalculateTotal.
        /// </summary>
        private int _TotalDownloaded;
        public int TotalDownloaded
        {
            get
            {
                return _TotalDownloaded;
            }
            set
            {
                _TotalDownloaded = value;
                OnPropertyChanged("TotalDownloaded");
            }
        }

        /// <summary>
        /// A null list resets both counts to zero. Otherwise, three items with one Complete gives
        /// TotalToDownload 3 and TotalDownloaded 1.
        /// </summary>
        private void CalculateTotal()
        {
            if (_DownloadItems == null)
            {
                TotalDownloaded = 0;
                TotalToDownload = 0;
                return;
            }

            TotalToDownload = _DownloadItems.Count;
            TotalDownloaded = _DownloadItems.Count(k => k.Status == DownloadStatus.Complete);

        }


        /// <summary>
        /// Moves the finished item to the end of the list and marks it Complete, with its bytes
        /// filled up to its full size.
        /// </summary>
        private void FileDownloadComplete(DownloadFileCompletedPayload p)
        {
            if (_DownloadItems != null && _DownloadItems.Count(k => k.FileUniqueID == p.JobGUID) > 0)
            {
                // The index is taken now, but the Move runs later on the UI dispatcher, where WPF
                // expects changes to a bound collection. Example: with four items, the one at
                // index 1 moves to index 3.
                int i = _DownloadItems.IndexOf(_DownloadItems.First(k => k.FileUniqueID == p.JobGUID));
                Application.Current.Dispatcher.BeginInvoke(new Action(() => _DownloadItems.Move(i, (_DownloadItems.Count - 1))));
                DownloadFile d = _DownloadItems.First(k => k.FileUniqueID == p.JobGUID);
                // Only items still Downloading, or already Complete, are finalized; a Canceled or
                // Error status set by the other handlers is kept.
                if (d.Status == DownloadStatus.Downloading || d.Status == DownloadStatus.Complete)
                {
                    d.Status = DownloadStatus.Complete;
                    // Filling bytes to the full size makes a finished item read as whole even if
                    // the last progress event reported less.
                    d.BytesDownloaded = d.FileSizeInBytes;
                }
            }
        }

        /// <summary>
        /// Marks the matching item Canceled with a fixed message; an unmatched JobGUID is ignored.
        /// </summary>
        private void FileDownloadCanceled(DownloadFileCanceledPayload p)
        {
            if (_DownloadItems != null && _DownloadItems.Count(k => k.FileUniqueID == p.JobGUID) > 0)
            {
                DownloadFile d = _DownloadItems.First(k => k.FileUniqueID == p.JobGUID);
                d.Status = DownloadStatus.Canceled;
                d.Message = "Canceled";
            }
        }

        /// <summary>
        /// Marks the matching item Error and copies the payload's error text onto it; an unmatched
        /// JobGUID is ignored.
        /// </summary>
        private void FileDownloadError(DownloadFileErrorPayload p)
        {
            if (_DownloadItems != null && _DownloadItems.Count(k => k.FileUniqueID == p.JobGUID) > 0)
            {
                DownloadFile d = _DownloadItems.First(k => k.FileUniqueID == p.JobGUID);
                d.Status = DownloadStatus.Error;
                d.Message = p.Error;
            }
        }

        #endregion

        #region public ShellModuleUpdatePopupViewModel
        /// <summary>
        /// Gives the base the popup's captions, a key and a Closed starting state. It then stores
        /// the services, clears the update items and the cancel flag, and subscribes every handler.
        /// </summary>
        public ShellModuleUpdatePopupViewModel(IShellModuleUpdatePopupView view, IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Feature Updates", "Module Manager", "FeatureAndShellUpdates", PopupWindowState.Closed)
        {


            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            _UpdateItems = null;
            _Cancel = false;

            // Leaves _TempRepositories as an empty list rather than null.
            SetTempRepositories(null);

            _EventAggregator.GetEvent<DownloadItemsCompleted>().Subscribe(DownloadComplete);
            _EventAggregator.GetEvent<DownloadItemsNotFound>().Subscribe(DownloadNoItemsFound);
            // Watching its own property changes is how opening the popup starts the list download.
            PropertyChanged += new PropertyChangedEventHandler(ShellModuleUpdatePopupViewModel_PropertyChanged);

            _EventAggregator.GetEvent<DownloadFileUpdateEvent>().Subscribe(FileUpdateEvent);
            _EventAggregator.GetEvent<DownloadFileCompletedEvent>().Subscribe(FileDownloadComplete);
            _EventAggregator.GetEvent<DownloadFileCanceledEvent>().Subscribe(FileDownloadCanceled);
            _EventAggregator.GetEvent<DownloadFileErrorEvent>().Subscribe(FileDownloadError);
            _EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(ApplicationClosing);
            _EventAggregator.GetEvent<StartedToInstallModule>().Subscribe(UpdateStatusMessage);
            // Published once when the object is built, with the key "updates", not each time the
            // window opens.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("updates");
            // Goes through the setter, unlike the field assignment above, so bindings get a change
            // notice for Cancel.
            Cancel = false;

        }

        #endregion

        #region Download State Changed

        /// <summary>
        /// Acts only when WindowState becomes Maximized; other properties and other states are
        /// ignored.
        /// </summary>
        void ShellModuleUpdatePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Maximized)
            {
                // Set back to true so an earlier DownloadItemsNotFound result does not carry into
                // this opening.
                UpdatesAvailable = true;
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                // The worker only sleeps 100 ms. When it was started from the UI thread, its
                // completion handler runs DownloadUpdateList back on that thread, after the state
                // change has been handled.
                bw.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(100);
                };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    DownloadUpdateList();
                };
                bw.RunWorkerAsync();
            }
        }

        #endregion

        #region DownloadAndInstall


        /// <summary>
        /// Always the inverse of SingleInstall, written from that setter; it raises no change
        /// notice of its own.
        /// </summary>
        private bool _Update;
        public bool Update
        {
            get
            {
                return _Update;
            }
            set
            {
                _Update = value;
            }
        }


        private bool _SingleInstall;
        public bool SingleInstall
        {
            get
            {
                return _SingleInstall;
            }
            set
            {
                _SingleInstall = value;
                OnPropertyChanged("SingleInstall");
                Update = !value;
            }
        }


        /// <summary>
        /// Setting a module turns on SingleInstall. DownloadUpdateList uses this module only on its
        /// catalog path, when there is no SingleDownloadFile and no non-empty module list.
        /// </summary>
        private OnlineModule _SingleDownloadItem;
        public OnlineModule SingleDownloadItem
        {
            get
            {
                return _SingleDownloadItem;
            }
            set
            {
                _SingleDownloadItem = value;
                SingleInstall = true;
            }
        }


        /// <summary>
        /// Setting a list turns SingleInstall off; the list is used only if it is non-null and
        /// non-empty when DownloadUpdateList runs.
        /// </summary>
        private List<OnlineModule> _MultipleItemsToDownload;
        public List<OnlineModule> MultipleItemsToDownload
        {
            get
            {
                return _MultipleItemsToDownload;
            }
            set
            {
                _MultipleItemsToDownload = value;
                SingleInstall = false;
            }
        }


        /// <summary>
        /// Resolved again from the container on each DownloadUpdateList path. StartDownload,
        /// InstallItems and CancelCommand all act on whichever instance was resolved last.
        /// </summary>
        private IDownloadUpdates _DownloadProcess;


        /// <summary>
        /// When set, it comes before every other source in DownloadUpdateList and becomes the only
        /// starting item in DownloadItems.
        /// </summary>
        private DownloadFile _SingleDownloadFile;
        public DownloadFile SingleDownloadFile
        {
            get
            {
                return _SingleDownloadFile;
            }
            set
            {
                _SingleDownloadFile = value;
                OnPropertyChanged("SingleDownloadFile");
            }
        }


        #endregion

        #region DownloadUpdateList


        /// <summary>
        /// Only its emptiness matters here: the catalog path runs only while it is null or empty,
        /// and the constructor sets it to null.
        /// </summary>
        private List<DownloadFile> _UpdateItems;
        public List<DownloadFile> UpdateItems
        {
            get
            {
                return _UpdateItems;
            }
            set
            {
                _UpdateItems = value;
                OnPropertyChanged("UpdateItems");
            }
        }


        /// <summary>
        /// The list bound to the view and searched by FileUniqueID in every per-file handler. After
        /// each list fetch it is refilled from the process's ItemsToDownload.
        /// </summary>
        private ObservableCollection<DownloadFile> _DownloadItems;
        public ObservableCollection<DownloadFile> DownloadItems
        {
            get
            {
                return _DownloadItems;
            }
            set
            {
                _DownloadItems = value;
                OnPropertyChanged("DownloadItems");
            }
        }

        /// <summary>
        /// Starts true, is set false by DownloadNoItemsFound, and is set true again each time the
        /// popup is maximized.
        /// </summary>
        private bool _UpdatesAvailable = true;
        public bool UpdatesAvailable
        {
            get
            {
                return _UpdatesAvailable;
            }
            set
            {
                _UpdatesAvailable = value;
                OnPropertyChanged("UpdatesAvailable");
            }
        }

        /// <summary>
        /// Checks the sources in a fixed order: a SingleDownloadFile, then a non-empty
        /// MultipleItemsToDownload, then the whole catalog when UpdateItems is empty. Each path
        /// opens a status dialog under a new GUID and fetches the list on a worker. It then closes
        /// the dialog by that GUID, copies ItemsToDownload into DownloadItems and calls
        /// StartDownload. If no path applies, nothing happens.
        /// </summary>
        private void DownloadUpdateList()
        {
            #region Download a single file to begin the install
            if (SingleDownloadFile != null)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                // The single file is listed at once, before the fetch; the completion handler
                // clears the list and refills it.
                DownloadItems = new ObservableCollection<DownloadFile>();
                DownloadItems.Add(SingleDownloadFile);
                // The dialog is later closed by this same GUID, so the open and close events must
                // share it.
                var processID = Guid.NewGuid().ToString();
                var opendialog = new OpenStatusEvent
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Downloading Update Catalog",
                    Title = "Downloading Update Catalog"
                };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(opendialog);
                // No temporary repositories are passed on this path, unlike the multiple-item
                // path.
                _DownloadProcess = _Container.Resolve<IDownloadUpdates>();

                bw.DoWork += (s, args) =>
                {
                    _DownloadProcess.DownloadList(SingleDownloadFile);
                };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    // An exception thrown in DoWork arrives here as args.Error; the dialog is
                    // closed and the popup shut without starting any download.
                    if (args.Error != null)
                    {
                        ShowListDownloadError(processID, args.Error);
                        return;
                    }
                    // StatusDialogCanceled with the same GUID is also how the dialog is closed
                    // after success.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                    OnPropertyChanged("TotalToDownload");
                    OnPropertyChanged("TotalDownloaded");
                    if (DownloadItems == null)
                    {
                        DownloadItems = new ObservableCollection<DownloadFile>();
                    }
                    // Cleared even when just created, then refilled, so the single starting file
                    // is replaced by whatever the process lists.
                    DownloadItems.Clear();
                    foreach (DownloadFile f in _DownloadProcess.ItemsToDownload)
                    {
                        DownloadItems.Add(f);
                    }
                    StartDownload();
                };
                bw.RunWorkerAsync();
                return;
            }
            #endregion
            #region Multiple file update process

            if (MultipleItemsToDownload != null && MultipleItemsToDownload.Count > 0)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                var processID = Guid.NewGuid().ToString();
                var opendialog = new OpenStatusEvent
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Downloading Update Catalog",
                    Title = "Downloading Update Catalog"
                };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(opendialog);
                #region 10/28/2014 - adding a manual method of selecting updates

                _DownloadProcess = _Container.Resolve<IDownloadUpdates>();
                // The repositories, an empty list unless SetTempRepositories received one, reach
                // the process before the list is fetched.
                _DownloadProcess.SetTempRepositories(_TempRepositories);
                bw.DoWork += (s, args) =>
                {
                    _DownloadProcess.DownloadList(MultipleItemsToDownload);
                };

                #endregion


                bw.RunWorkerCompleted += (s, args) =>
                {
                    if (args.Error != null)
                    {
                        ShowListDownloadError(processID, args.Error);
                        return;
                    }
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                    OnPropertyChanged("TotalToDownload");
                    OnPropertyChanged("TotalDownloaded");
                    if (DownloadItems == null)
                    {
                        DownloadItems = new ObservableCollection<DownloadFile>();
                    }
                    DownloadItems.Clear();
                    foreach (DownloadFile f in _DownloadProcess.ItemsToDownload)
                    {
                        DownloadItems.Add(f);
                    }
                    StartDownload();
                };
                bw.RunWorkerAsync();
                return;
            }
            #endregion
            #region Load Update List
            if (_UpdateItems == null || _UpdateItems.Count == 0)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                var processID = Guid.NewGuid().ToString();
                var opendialog = new OpenStatusEvent
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Downloading Update Catalog",
                    Title = "Downloading Update Catalog"
                };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(opendialog);
                #region 10/28/2014 - adding a manual method of selecting updates

                _DownloadProcess = _Container.Resolve<IDownloadUpdates>();
                // On this path the worker catches its own exception into this captured variable
                // instead of using args.Error, and the completion handler checks it.
                System.Exception exDownloadError = null;
                bw.DoWork += (s, args) =>
                {
                    try
                    {
                        // Reads the field directly: after SingleDownloadItem was set it fetches
                        // that module's list, otherwise the full catalog.
                        if (_SingleInstall)
                        {
                            _DownloadProcess.DownloadList(SingleDownloadItem);
                        }
                        else
                        {
                            _DownloadProcess.DownloadList();
                        }
                    }
                    catch (System.Exception x)
                    {
                        exDownloadError = x;
                    }
                };

                #endregion
         

                bw.RunWorkerCompleted += (s, args) =>
                {
                    // Same steps as ShowListDownloadError: close the status dialog, show the
                    // communication error with the exception text, and close the popup.
                    if (exDownloadError != null)
                    {
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                        string st = CommunicationErrorMessage + System.Environment.NewLine + System.Environment.NewLine + exDownloadError.Message;
                        Message messageEvent = new Message() { Title = "Communication Error", MessageContents = st };
                        _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(messageEvent);
                        WindowState = PopupWindowState.Closed;
                        return;
                    }

                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
                    OnPropertyChanged("TotalToDownload");
                    OnPropertyChanged("TotalDownloaded");
                    if (DownloadItems == null)
                    {
                        DownloadItems = new ObservableCollection<DownloadFile>();
                    }
                    DownloadItems.Clear();
                    foreach (DownloadFile f in _DownloadProcess.ItemsToDownload)
                    {
                        DownloadItems.Add(f);
                    }
                    StartDownload();
                };
                bw.RunWorkerAsync();
            }
            #endregion
        }

        /// <summary>
        /// Failure path for the first two sources. It closes the status dialog by its GUID, shows
        /// CommunicationErrorMessage followed by a blank line and the exception message, and closes
        /// the popup.
        /// </summary>
        private void ShowListDownloadError(string processID, Exception error)
        {
            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = processID });
            string st = CommunicationErrorMessage + System.Environment.NewLine + System.Environment.NewLine + error.Message;
            Message messageEvent = new Message() { Title = "Communication Error", MessageContents = st };
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(messageEvent);
            WindowState = PopupWindowState.Closed;
        }

        /// <summary>
        /// Returns at once when no process has been resolved. Otherwise it calls DownloadUpdates on
        /// a worker after a 100 ms pause; progress arrives through the per-file events, not through
        /// the worker.
        /// </summary>
        private void StartDownload()
        {
            if (_DownloadProcess == null)
            {
                return;
            }
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += (s, args) =>
            {
                System.Threading.Thread.Sleep(100);
                _DownloadProcess.DownloadUpdates();
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                // Reports only a cancel; after a normal finish, installing is started by the
                // DownloadItemsCompleted event instead.
                if (_Cancel)
                {
                    Message m = new Message() { Title = "Canceled", MessageContents = "The update process has been canceled.  No updates will be installed at this time." };
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                }
            };
            bw.RunWorkerAsync();
        }
        #endregion

        #region InstallItems, InstallErrors, etc


        /// <summary>
        /// Clears the list now but adds the new items later on the dispatcher, so anything reading
        /// in between sees an empty list.
        /// </summary>
        private void DownloadItemsFound(List<DownloadFile> i)
        {
            if (DownloadItems == null)
            {
                DownloadItems = new ObservableCollection<DownloadFile>();
            }
            DownloadItems.Clear();
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (DownloadFile f in i)
                {
                    DownloadItems.Add(f);
                }
            }));
        }


        /// <summary>
        /// Handler for DownloadItemsCompleted. It builds one line per file flagged DownloadError,
        /// such as "Error downloading A: timeout". With any errors, the user is asked on a worker
        /// whether to install anyway, and only Yes goes on; with none, it installs at once.
        /// </summary>
        private void DownloadComplete(List<DownloadFile> i)
        {
            string s = "";
            foreach (DownloadFile f in i)
            {
                if (f.DownloadError == true)
                {
                    s = s + "Error downloading " + f.Name + ": " + f.Message + "\n";
                }
            }
            if (s.Length > 0)
            {
                DialogBox dbox = new DialogBox { Title = "Install?", Message = "The following error(s) occurred downloading updates.  Do you wish to continue with installing the updates?\n\n" + s };
                dbox.Buttons.Yes = true;
                dbox.Buttons.No = true;

                DialogBoxStatus result = DialogBoxStatus.None;
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                bw.DoWork += (s2, args) =>
                {
                    // The dialog service is resolved and shown inside DoWork; result is captured
                    // and read only after the worker completes.
                    DialogBoxService ds = _Container.Resolve<DialogBoxService>();
                    result = ds.Show(dbox);
                };
                bw.RunWorkerCompleted += (s2, args) =>
                {
                    if (result == DialogBoxStatus.Yes)
                    {
                        InstallItems();
                    }
                };
                bw.RunWorkerAsync();
            }
            else
            {
                InstallItems();
            }
        }


        private bool _InstallingUpdates;
        public bool InstallingUpdates
        {
            get
            {
                return _InstallingUpdates;
            }
            set
            {
                _InstallingUpdates = value;
                OnPropertyChanged("InstallingUpdates");
            }
        }


        private string _UpdatingMessage;
        public string UpdatingMessage
        {
            get
            {
                return _UpdatingMessage;
            }
            set
            {
                _UpdatingMessage = value;
                OnPropertyChanged("UpdatingMessage");
            }
        }

        /// <summary>
        /// Handler for StartedToInstallModule; the text is set through the dispatcher, so the event
        /// may come from any thread.
        /// </summary>
        private void UpdateStatusMessage(string s)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                UpdatingMessage = s;
            }));
        }


        /// <summary>
        /// Does nothing unless a process exists and its manifest file is on disk. Otherwise it
        /// shows the installing state, then installs from the manifest on a worker and cleans up
        /// the downloads. Success leads to RestartOnInstall and an AutoUpdateCompleteEvent with
        /// Updated true; failure sets InstallErrors with the exception message.
        /// </summary>
        private void InstallItems()
        {
            if (_DownloadProcess != null && File.Exists(_DownloadProcess.DownloadManifestName))
            {
                var installer = _Container.Resolve<IInstallDownloadManifest>();

                // The flags and the caption are set before the worker starts, so the view switches
                // to its installing state at once.
                InstallingUpdates = true;
                UpdatingMessage = "Installing Features";
                Caption = "Installing Features";

                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;
                Exception ex = null;
                bw.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(300);

                    try
                    {
                        installer.Install(_DownloadProcess.DownloadManifestName);
                        // Cleanup runs only if Install did not throw; a failed install leaves the
                        // downloads in place.
                        _DownloadProcess.CleanUpDownloads();
                        System.Threading.Thread.Sleep(200);
                    }
                    catch (Exception x)
                    {
                        ex = x;
                    }
                };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    if (ex == null)
                    {
                        RestartOnInstall();
                        _EventAggregator.GetEvent<AutoUpdateCompleteEvent>().Publish(new AutoUpdateCompletePayload { Updated = true });
                    }
                    else
                    {
                        InstallErrors = true;
                        InstallErrorText = ex.Message;
                    }
                };
                bw.RunWorkerAsync();
            }
        }


        /// <summary>
        /// Reloads the module catalog and closes the popup without leaving the application. The
        /// work is posted to the dispatcher, then the worker sleeps 200 ms and clears wait.
        /// </summary>
        private void Restart()
        {
            bool wait = true;
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += (s, args) =>
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<ReloadModuleCatalog>().Publish("install done.");
                    WindowState = PopupWindowState.Closed;
                }));
                System.Threading.Thread.Sleep(200);
                wait = false;
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                while (wait == true)
                {
                    System.Threading.Thread.Sleep(20);
                }
            };
            bw.RunWorkerAsync();
        }


        /// <summary>
        /// Set together with InstallErrorText when the manifest install throws; nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool _InstallErrors;
        public bool InstallErrors
        {
            get
            {
                return _InstallErrors;
            }
            set
            {
                _InstallErrors = value;
                OnPropertyChanged("InstallErrors");
            }
        }


        private string _InstallErrorText = "";
        public string InstallErrorText
        {
            get
            {
                return _InstallErrorText;
            }
            set
            {
                _InstallErrorText = value;
                OnPropertyChanged("InstallErrorText");
            }
        }

        /// <summary>
        /// A single install with RestartAfterInstall false reloads in place through Restart, with
        /// no dialog. In every other case a dialog is shown on a worker: Yes or OK publishes
        /// ExitRestartApplication, No or Cancel falls back to Restart, and any other result does
        /// nothing.
        /// </summary>
        private void RestartOnInstall()
        {
            if (_SingleInstall && RestartAfterInstall == false)
            {
                Restart();
                return;
            }
            DialogBox dbox = new DialogBox { Title = "Restart?", Message = "The installation of new features requires a full application restart.  Do you wish to perform this restart now?" };

            #region 10/28/2014 - make it so the caller can change the restart behavior.

            // With RestartAfterInstall true the only button is OK, which always leads to the full
            // restart.
            if (RestartAfterInstall)
            {
                dbox.Message = "The installation of new features requires a full application restart.";
                dbox.Buttons.Ok = true;
            }
            else
            {
                dbox.Buttons.Yes = true;
                dbox.Buttons.No = true;
            }

            #endregion

            DialogBoxStatus result = DialogBoxStatus.None;
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += (s, args) =>
            {
                DialogBoxService ds = _Container.Resolve<DialogBoxService>();
                result = ds.Show(dbox);
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                if (result == DialogBoxStatus.Yes || result == DialogBoxStatus.OK)
                {
                    _EventAggregator.GetEvent<ExitRestartApplication>().Publish("Now");
                }
                else if (result == DialogBoxStatus.No || result == DialogBoxStatus.Cancel)
                {
                    Restart();
                }
            };
            bw.RunWorkerAsync();
        }
        #endregion

        #region DownloadNoItemsFound

        /// <summary>
        /// Handler for DownloadItemsNotFound; the payload string is ignored.
        /// </summary>
        private void DownloadNoItemsFound(string s)
        {
            UpdatesAvailable = false;
        }

        #endregion



        /// <summary>
        /// Public and static, so other code can read or replace the text; both communication-error
        /// paths in this class put it before the exception message.
        /// </summary>
        public static string CommunicationErrorMessage = "PriraVik Toolbox could not communicate with its online module repository.  Please make sure that your firewall or proxy software are not blocking downloads from PriraVik.com";
    }
}
