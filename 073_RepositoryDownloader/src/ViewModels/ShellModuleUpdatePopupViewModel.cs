/*
 * Popup view model that downloads an update catalog and then its files, tracking per-file progress
 * and overall totals for display. Showing the popup, which sets WindowState to Visible, starts the
 * chain: a short delay, then DownloadUpdateList fetches the catalog on a worker thread and fills
 * DownloadItems, then StartDownload runs the downloads on another worker. Progress, completion,
 * cancellation and errors for single files arrive as aggregated events whose JobGUID is matched to
 * an item's FileUniqueID. The Cancel flag is shared by the cancel command, application exit and
 * StartDownload's completion handler. CatalogPath has to be set before the popup is shown.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.GridEvents;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using RepositoryDownloader.Events;
using RepositoryDownloader.Models;
using RepositoryDownloader.Services;
using RepositoryDownloader.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using IDownloadUpdates = RepositoryDownloader.Models.IDownloadUpdates;

namespace RepositoryDownloader.ViewModels
{
    public class ShellModuleUpdatePopupViewModel : PopupViewModelBase, IShellModuleUpdatePopupViewModel
    {
        #region Constructor

        public ShellModuleUpdatePopupViewModel(
            IShellModuleUpdatePopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry
        )
            : base(view, container, "Repository Download Progress", "Repository Downloader", "FeatureAndShellUpdates", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;

            _SecurityRegistry = securityRegistry;

            _UpdateItems = null;
            _Cancel = false;

            // Whole-run outcomes: the finished list with per-file error flags, or a notice that
            // nothing was found.
            _EventAggregator.GetEvent<DownloadItemsCompleted>().Subscribe(DownloadComplete);
            _EventAggregator.GetEvent<DownloadItemsNotFound>().Subscribe(DownloadNoItemsFound);

            // Listening to its own notifications is what turns showing the popup into a download
            // run; see the handler below.
            this.PropertyChanged += ShellModuleUpdatePopupViewModel_PropertyChanged;

            // Per-file events; each handler ignores payloads whose JobGUID matches no item in
            // DownloadItems.
            _EventAggregator.GetEvent<DownloadFileUpdateEvent>().Subscribe(FileUpdateEvent);
            _EventAggregator.GetEvent<DownloadFileCompletedEvent>().Subscribe(FileDownloadComplete);
            _EventAggregator.GetEvent<DownloadFileCanceledEvent>().Subscribe(FileDownloadCanceled);
            _EventAggregator.GetEvent<DownloadFileErrorEvent>().Subscribe(FileDownloadError);

            // Application exit only raises the Cancel flag.
            _EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(ApplicationClosing);

            QuickLinksClosed qlclose = _EventAggregator.GetEvent<QuickLinksClosed>();
            // Published once when the view model is constructed, with the fixed argument updates.
            qlclose.Publish("updates");

            // Set through the property, unlike the field reset above, so a Cancel notification is
            // raised.
            Cancel = false;

        }

        #endregion Constructor

        #region Local Variables
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;

        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;

        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Running sum of bytes across all items, set by FileUpdateEvent.
        /// </summary>
        private long _bytesDownloaded;

        private long _kbDownloaded;

        private bool _RestartAfterInstall;
    

        #endregion Local Variables

        #region Properties
        public long BytesDownloaded
        {
            get
            {
                return _bytesDownloaded;
            }

            set
            {
                _bytesDownloaded = value;
                // Integer division truncates, so 2,560 bytes gives 2 KB and 1,023 bytes gives 0.
                KbDownloaded = value / 1024;
                OnPropertyChanged("BytesDownloaded");
                // Only raises notifications for the two counts; their values are changed in
                // CalculateTotal.
                OnPropertyChanged("TotalToDownload");
                OnPropertyChanged("TotalDownloaded");
            }
        }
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

        public bool RestartAfterInstall
        {
            get
            {
                return _RestartAfterInstall;
            }

            set
            {
                _RestartAfterInstall = value;
                OnPropertyChanged("RestartAfterInstall");
            }
        }

        private void ApplicationClosing(string s)
        {
            // Writes the field directly, so no Cancel notification is raised; StartDownload's
            // completion handler reads the flag when the run ends.
            _Cancel = true;
        }

        private bool _Cancel = false;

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

        private RelayCommand _CancelCommand = null;
        /// <summary>
        /// Created once on first access. Cancel is set before the download process is asked to
        /// stop, so the flag is already true when StartDownload's completion handler runs. The null
        /// check covers a cancel that happens before any catalog run has resolved a process.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        Cancel = true;
                        if (_DownloadProcess != null)
                            _DownloadProcess .Cancel();

                        // Hiding does not start a new run, because the WindowState handler acts
                        // only on Visible.
                        WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }


        /// <summary>
        /// Updates the matching item's byte counts, then recomputes the overall byte total from
        /// every item, so the total reflects the latest report for each file. With two files at
        /// 1,000 and 2,500 bytes, BytesDownloaded becomes 3,500 and KbDownloaded becomes 3. The
        /// counts are refreshed even when no item matched.
        /// </summary>
        private void FileUpdateEvent(DownloadFileUpdatePayload p)
        {
            if (_DownloadItems != null)
            {
                if(_DownloadItems.Count(k=>k.FileUniqueID == p.JobGUID) > 0)
                {
                    DownloadFile item = _DownloadItems.First(k => k.FileUniqueID == p.JobGUID);
                    item.BytesDownloaded = p.BytesReceived;
                    item.FileSizeInBytes = p.TotalBytes;
                    long total = 0;
                    foreach (DownloadFile d in _DownloadItems)
                    {
                        // Each item's count passes through Convert.ToInt32, which throws
                        // OverflowException for a single item above Int32.MaxValue bytes.
                        total = Convert.ToInt32(d.BytesDownloaded) + total;
                    }
                    BytesDownloaded = total;
                }
            }
            CalculateTotal();
        }

        private int _TotalToDownload = 0;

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
        private int _TotalDownloaded = 0;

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
        /// With no list, both counts are zero. Otherwise, for 5 items of which 2 are Completed,
        /// TotalToDownload is 5 and TotalDownloaded is 2.
        /// </summary>
        private void CalculateTotal()
        {
            if (_DownloadItems == null)
            {
                TotalDownloaded = 0;
                TotalToDownload = 0;
            }
            else
            {
                TotalToDownload = _DownloadItems.Count();
                TotalDownloaded = _DownloadItems.Count(k => k.Status == DownloadStatus.Completed);
            }
        }

        /// <summary>
        /// Moves the finished item to the end of the list and marks it Completed, with its byte
        /// count set to its full size.
        /// </summary>
        private void FileDownloadComplete(DownloadFileCompletedPayload p)
        {
            if (_DownloadItems != null)
            {
                if (_DownloadItems.Count(k => k.FileUniqueID == p.JobGUID) > 0)
                {
                    // The index is taken now, but the Move runs later on the UI dispatcher, so the
                    // change to the bound collection happens on the UI thread.
                    int index = _DownloadItems.IndexOf(_DownloadItems.First(k => k.FileUniqueID == p.JobGUID));

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        
                        _DownloadItems.Move(index, _DownloadItems.Count - 1);
                    }));

                    DownloadFile item = _DownloadItems.First(k => k.FileUniqueID == p.JobGUID);
                    // Only Completed or Initialized items are marked done, so an item that is
                    // already Failed or Canceled keeps that status and its message.
                    if(item.Status == DownloadStatus.Completed || item.Status == DownloadStatus.Initialized)
                    {
                        item.Status = DownloadStatus.Completed;
                        item.BytesDownloaded = item.FileSizeInBytes;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the matching item Canceled with a fixed message.
        /// </summary>
        private void FileDownloadCanceled(DownloadFileCanceledPayload p)
        {
            if (_DownloadItems != null)
            {
                if (_DownloadItems.Count(k => k.FileUniqueID == p.JobGUID) > 0)
                {
                    DownloadFile item = _DownloadItems.First(k => k.FileUniqueID == p.JobGUID);
                    item.Status = DownloadStatus.Canceled;
                    item.Message = "Canceled";
                }
            }
        }

        /// <summary>
        /// Marks the matching item Failed and stores the payload's error text as its message.
        /// </summary>
        private void FileDownloadError(DownloadFileErrorPayload p)
        {
            if (_DownloadItems != null)
            {
                if (_DownloadItems.Count(k => k.FileUniqueID == p.JobGUID) > 0)
                {
                    DownloadFile item = _DownloadItems.First(k => k.FileUniqueID == p.JobGUID);
                    item.Status = DownloadStatus.Failed;
                    item.Message = p.Error;
                }
            }
        }

        /// <summary>
        /// Each change of WindowState to Visible starts a new run. The worker only sleeps 100 ms;
        /// the real work starts in RunWorkerCompleted, which BackgroundWorker raises through the
        /// synchronization context captured by RunWorkerAsync, which is the UI thread when the
        /// popup is shown from that thread.
        /// </summary>
        private void ShellModuleUpdatePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Visible)
                {
                    BackgroundWorker backgroundWorker1 = new BackgroundWorker();
                    backgroundWorker1.WorkerReportsProgress = true;
                    backgroundWorker1.WorkerSupportsCancellation = false;
                    backgroundWorker1.DoWork += new DoWorkEventHandler(
                        delegate (object s, DoWorkEventArgs args)
                        {
                            Thread.Sleep(100);
                        });
                    backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                    delegate (object s, RunWorkerCompletedEventArgs args)
                    {
                        DownloadUpdateList();
                    });
                    backgroundWorker1.RunWorkerAsync();

                }
            }
        }


        private bool _Update = false;

        /// <summary>
        /// Raises no change notification. SingleInstall's setter keeps it at the opposite value.
        /// </summary>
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

        private bool _SingleInstall = false;

        /// <summary>
        /// Setting this also sets Update to the opposite value.
        /// </summary>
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

        private OnlineModule _SingleDownloadItem;

        /// <summary>
        /// Assigning an item switches to single-install mode: SingleInstall becomes true and Update
        /// becomes false.
        /// </summary>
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

        private List<OnlineModule> _MultipleItemsToDownload;

        /// <summary>
        /// Assigning a list switches to multi-item mode: SingleInstall becomes false and Update
        /// becomes true.
        /// </summary>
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

        private string _CatalogPath;

        /// <summary>
        /// Copied into the download process when DownloadUpdateList starts. It must be assigned
        /// before the popup is shown, and later changes do not reach a process that is already
        /// running.
        /// </summary>
        public string CatalogPath
        {
            get
            {
                return _CatalogPath;
            }
            set
            {
                _CatalogPath = value;
            }
        }

        private DownloadFile _SingleDownloadFile = null;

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


        /// <summary>
        /// Resolved afresh from the container on each catalog run and shared with StartDownload and
        /// CancelCommand; null until the first run.
        /// </summary>
        private IDownloadUpdates _DownloadProcess;

        /// <summary>
        /// Shows a status dialog the user cannot cancel and fetches the catalog on a worker thread.
        /// On completion it closes the dialog, fills DownloadItems and starts the file downloads, or
        /// shows the error when the catalog step threw.
        /// </summary>
        private void DownloadUpdateList()
        {
            BackgroundWorker backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;

            // This single id ties the status dialog opened here to the StatusDialogCanceled
            // message that closes it.
            string processID = Guid.NewGuid().ToString();

            OpenStatusEvent sevent = new OpenStatusEvent
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Downloading Update Catalog",
                Title = "Downloading Update Catalog"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(sevent);

            // Replaces any earlier process, so Cancel acts on the newest run.
            _DownloadProcess = _Container.Resolve<IDownloadUpdates>();

            _DownloadProcess.CatalogPath = _CatalogPath;

            backgroundWorker1.DoWork += new DoWorkEventHandler(
                delegate (object s, DoWorkEventArgs args)
                {
                    // Runs on the worker thread; an exception thrown here reaches the completion
                    // handler as args.Error.
                    _DownloadProcess.DownloadList();
                });

            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
            delegate (object s, RunWorkerCompletedEventArgs args)
            {
                // The dialog is closed before the error check, so it goes away on failure as well
                // as on success.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                if (args.Error != null)
                {
                    Message errmsg = new Message()
                    {
                        Title = "Download Error",
                        MessageContents = "Error downloading update catalog: " + args.Error.Message
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errmsg);
                    return;
                }

                OnPropertyChanged("TotalToDownload");
                OnPropertyChanged("TotalDownloaded");
                // The existing collection is cleared and refilled rather than replaced, so views
                // bound to it keep the same instance; it is created only on the first run.
                if (DownloadItems == null) DownloadItems = new ObservableCollection<DownloadFile>();
                DownloadItems.Clear();
                foreach (DownloadFile f in _DownloadProcess.ItemsToDownload)
                {
                    DownloadItems.Add(f);
                }
                // Reached only when the catalog step did not throw.
                StartDownload();
            });
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Does nothing if no catalog step has run. This completion handler reports cancellation
        /// and an exception thrown by the download step. Success and per-file error messages come
        /// from DownloadItemsCompleted through DownloadComplete.
        /// </summary>
        private void StartDownload()
        {
            if (_DownloadProcess == null) return;

            BackgroundWorker backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = false;

            backgroundWorker1.DoWork += new DoWorkEventHandler(
                delegate (object s, DoWorkEventArgs args)
                {
                    // Short pause on the worker before the downloads begin.
                    Thread.Sleep(100);
                    _DownloadProcess.DownloadUpdates();
                });

            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
            delegate (object s, RunWorkerCompletedEventArgs args)
            {
                // Cancellation is checked first, so a canceled run reports only the cancel message
                // even if DownloadUpdates also threw. The flag is then reset so the next run
                // starts uncanceled.
                if (_Cancel)
                {
                    Message msg = new Message()
                    {
                        Title = "Canceled",
                        MessageContents = "The update process has been canceled.  No updates will be installed at this time."
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                    Cancel = false;
                }
                else if (args.Error != null)
                {
                    Message msg = new Message()
                    {
                        Title = "Download Error",
                        MessageContents = "Error downloading updates: " + args.Error.Message
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }
            });
            backgroundWorker1.RunWorkerAsync();

        }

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
        /// Clears the list at once on the calling thread but posts the adds to the UI dispatcher,
        /// so the list is briefly empty before the new items appear.
        /// </summary>
        private void DownloadItemsFound(List<DownloadFile> i)
        {
            if (DownloadItems == null) DownloadItems = new ObservableCollection<DownloadFile>();

            DownloadItems.Clear();

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (DownloadFile d in i)
                {
                    DownloadItems.Add(d);
                }
            }));

        }


        /// <summary>
        /// Collects one line per item flagged with DownloadError, for example "Error downloading A:
        /// timeout" followed by a newline. If there is any error, the combined text is shown and
        /// the popup stays open; otherwise a Complete message is shown and the popup is hidden.
        /// </summary>
        private void DownloadComplete(List<DownloadFile> i)
        {
            string Error = "";

            foreach (DownloadFile d in i)
            {
                if (d.DownloadError)
                {
                    Error = Error + "Error downloading "+ d.Name + ": " + d.Message + "\n";
                }
            }

            if (Error.Length > 0)
            {
                Message msg = new Message()
                {
                    Title = "Download Error",
                    MessageContents = Error
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
            else
            {
                Message msg = new Message()
                {
                    Title = "Complete",
                    MessageContents = "Download Complete"
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);

                WindowState = PopupWindowState.Hidden;

            }
        }



        /// <summary>
        /// Shows a fixed notice and leaves the popup state unchanged; the string argument is not
        /// read.
        /// </summary>
        private void DownloadNoItemsFound(string s)
        {
            Message msg = new Message()
            {
                Title = "No Items",
                MessageContents = "No updates were found at this time.  Please check back later for application updates."
            };
            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
        }

        #endregion Properties
    }
}
