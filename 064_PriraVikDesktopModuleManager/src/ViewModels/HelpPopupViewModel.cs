/*
 * Backs a popup that lists the help files installed locally and those offered by the current
 * online module repository, and lets the user download or delete one. The lists load when the
 * popup's WindowState changes to Opened: after a short background delay, the local catalog is read
 * and the online list is fetched. Download and delete each run on a BackgroundWorker and publish a
 * status dialog that opens and closes under a shared GUID job id, then reload the installed
 * catalog. Both lists are cleared and refilled sorted by ModuleName. A small subclass configures
 * the integration popup to show development packages.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using PriraVik.Client.Infrastructure;

using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;

using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.Properties;
using PriraVik.Desktop.ModuleManager.Views;

using Microsoft;
using Microsoft.Win32;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Commands;
using Unity;

using PriraVik.Client.Infrastructure.ViewModels;
using HelpFile = PriraVik.Client.Infrastructure.Help.HelpFile;

namespace PriraVik.Desktop.ModuleManager.ViewModels
{
    #region Class: HelpPopupViewModel
    /// <summary>
    /// ViewModel for Module Manager Installed Help Files popup view.
    /// </summary>
    public class HelpPopupViewModel : PopupViewModelBase, IHelpPopupViewModel
    {
        #region Class Variables/Properties
        //Composite object variables (initialized by constructor parameters)
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        //Class specific variables that use property accessors and need to trigger "PropertyChanged"
        private ObservableCollection<HelpFile> _InstalledHelpModules;
        private RelayCommand _DownloadHelpCommand;

        private bool _DownloadingHelpList;
        private ObservableCollection<OnlineHelpItem> _OnlineHelpItems;

        private RelayCommand _DeleteHelpFileCommand;
        #endregion


        #region Constructor: HelpPopupViewModel
        /// <summary> Initializes a new instance of the <see cref="HelpPopupViewModel"/>class. </summary>
        /// <param name="view"> The view that this ViewModel is working with. </param>
        /// <param name="eventAggregator"> Container's Global EventAggregator. </param>
        /// <param name="container"> Instance of Container object. </param>
        public HelpPopupViewModel(IHelpPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Help Files", "Module Manager", "Installed Help Files", PopupWindowState.Closed)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // The view model listens to its own PropertyChanged to find out when the popup's
            // WindowState changes.
            this.PropertyChanged += this.HelpPopupViewModel_PropertyChanged;
        }
        private void HelpPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Opened starts loading, and other property changes are ignored, so
            // every reopen clears and reloads both lists.
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Opened)
            {
                BackgroundWorker bwInit = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
                bwInit.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(40); // delay to allow popup animation to finish
                };
                // When RunWorkerAsync is called from the UI thread, BackgroundWorker raises
                // RunWorkerCompleted back on that thread, so the loads below can touch the bound
                // collections.
                bwInit.RunWorkerCompleted += (s, args) =>
                {
                    // The installed catalog and the online list load independently. Each uses its
                    // own worker, so neither waits for the other.
                    LoadInstalledHelpCatalog();
                    DownloadHelpList();
                };
                bwInit.RunWorkerAsync();
            }
        }
        #endregion


        #region ViewModel Properties
        public ObservableCollection<HelpFile> InstalledHelpModules
        {
            get { return _InstalledHelpModules; }
            set
            {
                _InstalledHelpModules = value;
                this.OnPropertyChanged("InstalledHelpModules");
            }
        }

        /// <summary>
        /// Shows a status dialog, reads the help catalog on a worker, then fills
        /// InstalledHelpModules on completion. The download and delete commands also call this to
        /// refresh the list after they change it.
        /// </summary>
        private void LoadInstalledHelpCatalog()
        {
            // The collection is created only once. Later calls clear the same instance, so
            // bindings to it stay attached.
            if (this.InstalledHelpModules == null)
            {
                this.InstalledHelpModules = new ObservableCollection<HelpFile>();
            }
            this.InstalledHelpModules.Clear();

            #region Display loading popup
            BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // The GUID pairs this StatusDialogOpen with the StatusDialogCanceled published on
            // completion, so only this job's dialog is closed.
            string processID = Guid.NewGuid().ToString();

            OpenStatusEvent osEvent = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Help Catalog",
                Title = "Loading Help Catalog"
            };
            this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(osEvent);
            #endregion

            // The catalog is created on the calling thread, loaded on the worker, and read in the
            // completion handler, which runs only after Load returns.
            HelpFileCatalog helpFileCatalog = new HelpFileCatalog();
            bw.DoWork += (s, args) =>
            {
                helpFileCatalog.Load();
            };

            #region RunWorkerCompleted: Results
            bw.RunWorkerCompleted += (s, args) =>
            {
                //close status popup
                this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                // Items are added in ModuleName order. For example, a catalog holding "Zeta" then
                // "Alpha" shows Alpha first.
                foreach (HelpFile helpitem in from k in helpFileCatalog.Catalog orderby k.ModuleName select k)
                {
                    this.InstalledHelpModules.Add(helpitem);
                }
            };
            #endregion
            bw.RunWorkerAsync();
        }

        /// <summary> Property: returns the ICommand object for downloading and installing a help file. </summary>
        public ICommand DownloadHelpCommand
        {
            get
            {
                // The command is built on first access and cached, so the view always binds to the
                // same instance.
                if (_DownloadHelpCommand == null)
                {
                    _DownloadHelpCommand = new RelayCommand((param) =>
                    {
                        // Parameters that are not an OnlineHelpItem are silently ignored. The
                        // can-execute delegate always returns true.
                        if (param is OnlineHelpItem)
                        {
                            OnlineHelpItem help = (OnlineHelpItem)param;
                            // The repository is resolved when the command runs, on the calling
                            // thread, and the worker lambda captures it.
                            IWebRepository OnlineRepository = ActiveModuleRepository.GetCurrentRepository(this._Container);

                            #region Display downloading popup
                            BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                            string processID = Guid.NewGuid().ToString();

                            OpenStatusEvent osEvent = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Downloading Help",
                                Title = "Downloading: " + help.ModuleName
                            };
                            this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(osEvent);
                            #endregion

                            // The exception is caught inside DoWork and passed through this
                            // captured variable. It is written on the worker and read in the
                            // completion handler after DoWork has ended.
                            Exception error = null;
                            bw.DoWork += (s, args) =>
                            {
                                try
                                {
                                    InstallHelp.DownloadHelp(help, OnlineRepository);
                                }
                                catch (Exception ex)
                                {
                                    error = ex;
                                }
                            };

                            #region RunWorkerCompleted: Results
                            // The status dialog is closed first in both cases. After that, the
                            // handler either refreshes the list or reports the failure.
                            bw.RunWorkerCompleted += (s, args) =>
                            {
                                //close status popup
                                this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });


                                //show any errors
                                if (error == null)
                                {
                                    // The installed list is reloaded only after a successful
                                    // download, so the new file appears in it.
                                    this.LoadInstalledHelpCatalog();
                                }
                                else
                                {
                                    // On failure, the exception's message is shown through
                                    // DisplayMessageEvent and the installed list is left as it
                                    // was.
                                    Message message = new Message() { Title = "Download Error", MessageContents = error.Message };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                }
                            };
                            #endregion
                            bw.RunWorkerAsync();
                        }
                    }, (param) => true);
                }
                return _DownloadHelpCommand;
            }
        }

        /// <summary>
        /// True while the online help list is being fetched. Setting it raises PropertyChanged so
        /// the view can follow the fetch.
        /// </summary>
        public bool DownloadingHelpList
        {
            get { return _DownloadingHelpList; }
            set
            {
                _DownloadingHelpList = value;
                this.OnPropertyChanged("DownloadingHelpList");
            }
        }

        public ObservableCollection<OnlineHelpItem> OnlineHelpItems
        {
            get { return _OnlineHelpItems; }
            set
            {
                _OnlineHelpItems = value;
                this.OnPropertyChanged("OnlineHelpItems");
            }
        }
        /// <summary>
        /// Fetches the help list from the current online repository on a worker and fills
        /// OnlineHelpItems, sorted by ModuleName, when it completes.
        /// </summary>
        private void DownloadHelpList()
        {
            // Set before the fetch starts and cleared in the completion handler once the items are
            // added.
            this.DownloadingHelpList = true;
            if (this.OnlineHelpItems == null)
            {
                this.OnlineHelpItems = new ObservableCollection<OnlineHelpItem>();
            }
            // Clearing first means the old entries disappear right away while the new list
            // downloads.
            this.OnlineHelpItems.Clear();

            IWebRepository OnlineRepository = ActiveModuleRepository.GetCurrentRepository(this._Container);
            BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            // Starts as an empty list, and DoWork replaces it with the repository's result before
            // the completion handler enumerates it.
            List<OnlineHelpItem> helpItems = new List<OnlineHelpItem>();
            bw.DoWork += (s, args) =>
            {
                helpItems = OnlineRepository.GetHelpList();
            };

            #region RunWorkerCompleted: Results
            bw.RunWorkerCompleted += (s, args) =>
            {
                foreach (OnlineHelpItem helpitem in from k in helpItems orderby k.ModuleName select k)
                {
                    this.OnlineHelpItems.Add(helpitem);
                }
                // Cleared only after all items have been added, so the flag stays true until the
                // list is fully shown.
                this.DownloadingHelpList = false;
            };
            #endregion

            bw.RunWorkerAsync();
        }

        public ICommand DeleteHelpFileCommand
        {
            get
            {
                if (_DeleteHelpFileCommand == null)
                {
                    // Same flow as the download command. It opens a status dialog, deletes on a
                    // worker, closes the dialog, and reloads the installed list.
                    _DeleteHelpFileCommand = new RelayCommand((param) =>
                    {
                        // Parameters that are not a HelpFile are ignored. The can-execute delegate
                        // always returns true.
                        if (param is HelpFile)
                        {
                            HelpFile helpfile = (HelpFile)param;

                            #region Display deleting popup
                            BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                            string processID = Guid.NewGuid().ToString();

                            OpenStatusEvent osEvent = new OpenStatusEvent()
                            {
                                AllowCancel = false,
                                JobGUID = processID,
                                Message = "Deleting Help",
                                Title = "Deleting " + helpfile.ModuleName
                            };
                            this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(osEvent);
                            #endregion

                            bw.DoWork += (s, args) =>
                            {
                                // A fresh catalog is created on the worker just for this delete.
                                // It is separate from the one LoadInstalledHelpCatalog uses.
                                HelpFileCatalog helpFileCatalog = new HelpFileCatalog();
                                helpFileCatalog.Delete(helpfile);
                            };

                            #region RunWorkerCompleted: Results
                            bw.RunWorkerCompleted += (s, args) =>
                            {
                                //close status popup
                                this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                                // The reload rebuilds InstalledHelpModules from the catalog on
                                // disk, so the deleted file no longer appears in it.
                                LoadInstalledHelpCatalog();
                            };
                            #endregion
                            bw.RunWorkerAsync();
                        }
                    }, (param) => true);
                }
                return _DeleteHelpFileCommand;
            }
        }

        #endregion
    }
    #endregion

    #region Class: DevelopmentPopupViewModel
    /// <summary> ViewModel for Development popup. </summary>
    public class DevelopmentPopupViewModel : IntegrationPopupViewModel
    {
        #region Constructor: DevelopmentPopupViewModel
        /// <summary> Initializes a new instance of the <see cref="DevelopmentPopupViewModel"/>class. </summary>
        /// <param name="view"> The view that this ViewModel is working with. </param>
        /// <param name="eventAggregator"> Container's Global EventAggregator. </param>
        /// <param name="container"> Instance of Container object. </param>
        public DevelopmentPopupViewModel(IIntegrationPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, eventaggregator, container, logger, securityRegistry)
        {
            // Only the package filter and the Restart flag differ from the inherited integration
            // popup. Everything else comes from the base constructor.
            this.VisiblePackages = ModuleType.Development;
            this.Restart = false;
        }
        #endregion
    }
    #endregion
}
