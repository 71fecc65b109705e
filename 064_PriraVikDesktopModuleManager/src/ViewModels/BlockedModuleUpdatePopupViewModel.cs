/*
 * Manages the list of modules whose updates are blocked: it shows the stored blocked entries, lets
 * the user remove one or all of them, and lets the user block a module picked from the online
 * repository's list. Each time WindowState becomes Visible, a short BackgroundWorker runs, and its
 * completion handler starts two more background loads, one for the blocked entries sorted by name
 * and one for the repository's module list. Every change goes to the BlockedModuleUpdates store
 * first, then the bound BlockedItems collection is updated or reloaded. The repository load shows
 * a status dialog, which is closed by GUID when the load completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleManager.Events;
using PriraVik.Desktop.ModuleManager.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Mvvm;
using Unity;
using System.ComponentModel;
using PriraVik.Client.Infrastructure.ModuleRepository;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace PriraVik.Desktop.ModuleManager.ViewModels
{
    public class BlockedModuleUpdatePopupViewModel : PopupViewModelBase, IBlockedModuleUpdatePopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public BlockedModuleUpdatePopupViewModel(IBlockedModuleUpdatePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Blocked Module Updates", "Module Manager", "BlockedModuleUpdates", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Subscribing to its own PropertyChanged is how the popup learns it has been shown, so
            // its data is refreshed on every show.
            this.PropertyChanged += BlockedModuleUpdatePopupViewModel_PropertyChanged;
        }

        private void BlockedModuleUpdatePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Visible starts a refresh; hiding the popup does nothing.
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Visible)
            {
                BackgroundWorker b = new BackgroundWorker();
                b.WorkerReportsProgress = true;
                b.WorkerSupportsCancellation = false;

                b.DoWork += (s, args) =>
                {
                    // The worker only waits 50 ms; the real loads start from its completion
                    // handler, after the visibility change has been handled.
                    System.Threading.Thread.Sleep(50);
                };
                b.RunWorkerCompleted += (s, args) =>
                {
                    LoadBlockedItems();
                    LoadRepositoryList();
                };

                b.RunWorkerAsync();
            }
        }

        private ObservableCollection<BlockedInstallItem> _BlockedItems;
        public ObservableCollection<BlockedInstallItem> BlockedItems
        {
            get
            {
                return _BlockedItems;
            }
            set
            {
                _BlockedItems = value;
                OnPropertyChanged("BlockedItems");
            }
        }

        /// <summary>
        /// Clears the bound collection at once, fetches the stored blocked entries on a worker
        /// thread, and on completion adds them sorted by ModuleName. The list stays empty until the
        /// fetch finishes.
        /// </summary>
        private void LoadBlockedItems()
        {
            if (BlockedItems == null)
            {
                BlockedItems = new ObservableCollection<BlockedInstallItem>();
            }
            BlockedItems.Clear();

            List<BlockedInstallItem> items = new List<BlockedInstallItem>();

            BackgroundWorker i = new BackgroundWorker();
            i.WorkerReportsProgress = true;
            i.WorkerSupportsCancellation = false;

            i.DoWork += (s, args) =>
            {
                items = BlockedModuleUpdates.GetBlocked();
            };
            i.RunWorkerCompleted += (s, args) =>
            {
                // Runs on the starting thread, so it is where the bound collection is filled.
                foreach (BlockedInstallItem b in from k in items
                                                 orderby k.ModuleName
                                                 select k)
                {
                    BlockedItems.Add(b);
                }
            };

            i.RunWorkerAsync();
        }

        private RelayCommand _CloseCommand;

        public ICommand CloseCommand
        {
            get
            {
                return _CloseCommand ?? (_CloseCommand = new RelayCommand(
                    param =>
                    {
                        WindowState = PopupWindowState.Hidden;
                    },
                    param => true));
            }
        }

        private RelayCommand _ClearCommand;

        public ICommand ClearCommand
        {
            get
            {
                return _ClearCommand ?? (_ClearCommand = new RelayCommand(
                    param =>
                    {
                        // Deletes every listed entry from the store by ModuleID and then reloads,
                        // so the list shows whatever the store still holds.
                        if (BlockedItems != null)
                        {
                            foreach (BlockedInstallItem b in BlockedItems)
                            {
                                BlockedModuleUpdates.DeleteBlockedItem(b.ModuleID);
                            }
                            LoadBlockedItems();
                        }
                    },
                    param => true));
            }
        }

        /// <summary>
        /// Fetches the module list from the current online repository on a worker thread. A status
        /// dialog, tied to this call by a new GUID, stays open until the fetch completes.
        /// </summary>
        private void LoadRepositoryList()
        {
            BackgroundWorker i = new BackgroundWorker();
            i.WorkerReportsProgress = true;
            i.WorkerSupportsCancellation = true;

            IWebRepository OnlineRepository = ActiveModuleRepository.GetCurrentRepository(_Container);

            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent ose = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Downloading Module List",
                Title = "Downloading Module List"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(ose);

            List<OnlineModule> _mods = new List<OnlineModule>();

            i.DoWork += (s, args) =>
            {
                _mods = OnlineRepository.GetModuleList();
            };
            i.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel()
                {
                    JobGUID = processID
                });

                // Replaces the whole list and selects its first module, so AddCommand has a
                // selection right after loading; an empty or null result leaves the previous
                // selection.
                OnlineModules = _mods;                
                if (_OnlineModules != null && _OnlineModules.Count > 0)
                {
                    SelectedModule = _OnlineModules[0];
                }
            };

            i.RunWorkerAsync();
        }

        private List<OnlineModule> _OnlineModules;
        public List<OnlineModule> OnlineModules
        {
            get
            {
                return _OnlineModules;
            }
            set
            {
                _OnlineModules = value;
                OnPropertyChanged("OnlineModules");
            }
        }


        private OnlineModule _SelectedModule;
        public OnlineModule SelectedModule
        {
            get
            {
                return _SelectedModule;
            }
            set
            {
                _SelectedModule = value;
                OnPropertyChanged("SelectedModule");
            }
        }


        private RelayCommand _DeleteCommand;

        public ICommand DeleteCommand
        {
            get
            {
                return _DeleteCommand ?? (_DeleteCommand = new RelayCommand(
                    param =>
                    {
                        // Acts only when the command parameter is a BlockedInstallItem. It removes
                        // the entry from the store and from the collection directly, without a
                        // reload.
                        if (param != null)
                        {
                            if ( param is BlockedInstallItem)
                            {
                                BlockedInstallItem bii = (BlockedInstallItem)param;
                                BlockedModuleUpdates.DeleteBlockedItem(bii.ModuleID);
                                BlockedItems.Remove(bii);
                            }
                        }
                    },
                    param => true));
            }
        }

        private RelayCommand _AddCommand;

        public ICommand AddCommand
        {
            get
            {
                return _AddCommand ?? (_AddCommand = new RelayCommand(
                    param =>
                    {
                        // Does nothing without a selected module that has a ModuleID; otherwise it
                        // stores the block and reloads the list to show it.
                        if (_SelectedModule == null || _SelectedModule.ModuleID == null)
                        {
                            return;
                        }

                        BlockedModuleUpdates.Add(_SelectedModule.ModuleID, _SelectedModule.ModuleName);
                        LoadBlockedItems();
                    },
                    param => true));
            }
        }

    }
}
