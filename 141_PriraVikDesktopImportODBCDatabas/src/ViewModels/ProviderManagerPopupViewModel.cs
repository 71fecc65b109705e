/*
 * Backs the popup that lists ODBC data providers and lets the user add, edit, edit verbs of, or
 * delete them. The constructor fills Providers through LoadProviders and subscribes that method to
 * ReloadProvidersEvent, so any publisher can force a refresh. Database work runs on
 * BackgroundWorker threads, bracketed by StatusDialogOpen and StatusDialogCanceled events that
 * share one GUID, and the Providers collection is changed only in the completion handlers. Adding,
 * editing and verb editing resolve another view model from the Unity container and publish it
 * through OpenPopupWindow rather than showing it directly.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Events;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using PriraVik.Desktop.Import.ODBCDatabase.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;

using PriraVik.Client.Infrastructure.Adapters.Logging;
namespace PriraVik.Desktop.Import.ODBCDatabase.ViewModels
{
    public class ProviderManagerPopupViewModel : PopupViewModelBase, IProviderManagerPopupViewModel
    {
        #region Injections

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        #endregion

        /// <summary>
        /// Stores the injected services and creates Providers before the first load, because
        /// LoadProviders's completion handler clears and refills that collection.
        /// </summary>
        public ProviderManagerPopupViewModel(IProviderManagerPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Manage ODBC Providers", "Import Provider ODBC", "ManageODBCProviders", PopupWindowState.Closed)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            Providers = new ObservableCollection<DataProviderType>();

            LoadProviders();

            // Each publish of ReloadProvidersEvent starts a new background load with its own
            // status popup.
            this._EventAggregator.GetEvent<ReloadProvidersEvent>().Subscribe(LoadProviders);
        }

        #region Commands/Proerties

        RelayCommand _EditVerbCommand;
        public ICommand EditVerbCommand
        {
            get
            {
                // Each command is built on the first read of its property and cached in the
                // backing field, so every binding gets the same instance.
                if (this._EditVerbCommand == null)
                {
                    this._EditVerbCommand = new RelayCommand((param) => {
                        // Opens the verb editor for the chosen provider; rows with a null
                        // DatabaseID are ignored, since the editor's ProviderID needs the nullable
                        // ID cast to int.
                        if (param != null && param is DataProviderType)
                        {
                            var rec = (DataProviderType)param;

                            if (rec.DatabaseID != null)
                            {
                                var vm = this._Container.Resolve<EditProviderVersbPopupViewModel>();
                                vm.ProviderID = (int)rec.DatabaseID;
                                this._EventAggregator.GetEvent<Client.Infrastructure.Events.OpenPopupWindow>().Publish(vm);
                            }
                        }
                        
                    }, (param) => {
                        // Can-execute always returns true, so the bound control stays enabled and
                        // the parameter checks inside the execute delegate do the filtering.
                        return true;
                    });                            
                }

                return this._EditVerbCommand;
            }
        }

        RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                if (this._AddCommand == null)
                {
                    this._AddCommand = new RelayCommand((param) => {

                        // A fresh view model is published without calling Load, so the popup opens
                        // empty for a new provider.
                        var newViewModel = this._Container.Resolve<AddODBCDriverPopupViewModel>();
                        this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(newViewModel);
                        
                    }, (param) => {
                        return true;
                    });
                }

                return this._AddCommand;
            }
        }

        RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (this._CloseCommand == null)
                {
                    this._CloseCommand = new RelayCommand((param) => {

                        // Closing only changes WindowState; the provider list and the reload
                        // subscription are left as they are.
                        this.WindowState = PopupWindowState.Closed;
                        
                    }, (param) => {
                        return true;
                    });
                }

                return this._CloseCommand;
            }
        }

        RelayCommand _DeleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                if (this._DeleteCommand == null)
                {
                    this._DeleteCommand = new RelayCommand((param) => {

                        // Asks for Yes/No confirmation and deletes only on Yes.
                        // DialogBoxService.Show runs on the worker thread, its answer is stored in
                        // dialogBoxStatus, and that variable is read in RunWorkerCompleted, which
                        // runs after DoWork has finished.
                        if (param != null && param is DataProviderType )
                        {
                            var pro = (DataProviderType)param;

                            var db = new DialogBox
                            {
                                Title = "Delete?",
                                Message = "Are you sure you wish to delete " + pro.Name + "?"
                            };

                            db.Buttons.Yes = true;
                            db.Buttons.No = true;

                            // None as the starting value means any answer other than Yes, or an
                            // exception while showing the dialog, leaves the provider untouched.
                            var dialogBoxStatus = DialogBoxStatus.None;

                            BackgroundWorker bw = new BackgroundWorker();
                            bw.WorkerReportsProgress = true;
                            bw.WorkerSupportsCancellation = false;
                            bw.DoWork += (s, args) =>
                            {
                                var dbs = _Container.Resolve<PriraVik.Client.Infrastructure.Services.DialogBoxService>();
                                dialogBoxStatus = dbs.Show(db);
                            };
                            bw.RunWorkerCompleted += (s, args) =>
                            {

                                if (dialogBoxStatus == DialogBoxStatus.Yes)
                                {
                                    Delete(pro);
                                }
                                
                            };
                            bw.RunWorkerAsync();
                        }

                    }, (param) => {
                        return true;
                    });
                }

                return this._DeleteCommand;
            }
        }
                
        /// <summary>
        /// The setter raises no change notification, so bindings follow the collection instance
        /// created in the constructor and its item changes.
        /// </summary>
        ObservableCollection<DataProviderType> _Providers;
        public ObservableCollection<DataProviderType> Providers
        {
            get { return this._Providers; }
            set
            {
                this._Providers = value;
            }
        }

        RelayCommand _EditCommand;
        public ICommand EditCommand
        {
            get
            {
                if (this._EditCommand == null)
                {
                    this._EditCommand = new RelayCommand((param) => {

                        // Reuses the add popup for editing: with a DatabaseID it calls Load so the
                        // form shows that record; with a null ID the popup still opens, unfilled.
                        if (param != null && param is DataProviderType)
                        {
                            var rec = (DataProviderType)param;
                            var newViewModel = this._Container.Resolve<AddODBCDriverPopupViewModel>();

                            if (rec.DatabaseID != null)
                            {
                                newViewModel.Load((int)rec.DatabaseID);
                            }
                        
                            this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(newViewModel);
                        }

                    }, (param) => {
                        return true;
                    });
                }

                return this._EditCommand;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reads every provider on a worker thread, then replaces the contents of Providers, sorted
        /// by Name, in the completion handler. The string parameter lets the method serve as the
        /// reload event's handler; its value is not used.
        /// </summary>
        private void LoadProviders(string p = "")
        {
            var database = _Container.Resolve<IDataProviderProvider>();
            var verb = _Container.Resolve<IDataProviderVerbProvider>();

            if (database == null)
            {
                throw new Exception("Data Provider database provider is missing.");
            }

            if (verb == null)
            {
                throw new Exception("Data Provider Verb database provider is missing.");
            }

            //little progress popup
            BackgroundWorker bwworker = new BackgroundWorker();
            bwworker.WorkerReportsProgress = true;
            bwworker.WorkerSupportsCancellation = true;

            // The GUID ties this job's open event to the cancel event that later closes the same
            // status popup.
            var processID = Guid.NewGuid().ToString();

            var event_open = new OpenStatusEvent();
            event_open.AllowCancel = false;
            event_open.JobGUID = processID;
            event_open.Message = "Loading Providers";
            event_open.Title = "Loading Providers";

            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(event_open);

            // DoWork replaces this list, and it is read only in RunWorkerCompleted, after the
            // worker has finished.
            var list = new System.Collections.Generic.List<DataProviderType>();

            bwworker.DoWork += (s, args) =>
            {
                list = database.Get();
                
            };
            //worker complete
            bwworker.RunWorkerCompleted += (s, args) =>
            {
                // Published before the error check so the status popup closes whether the load
                // succeeded or failed.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                // An exception thrown by database.Get inside DoWork arrives here as args.Error;
                // Providers then keeps its previous contents.
                if (args.Error != null)
                {
                    ShowError("Loading Providers", args.Error);
                    return;
                }

                Providers.Clear();
                // OrderBy is a stable sort, so two providers with the same Name keep the order
                // that Get returned them in.
                foreach (var l in list.OrderBy(k => k.Name))
                {
                    Providers.Add(l);
                }

            };
            bwworker.RunWorkerAsync();
        }

        /// <summary>
        /// Removes a provider's verbs and then its record on a worker thread, and drops the
        /// provider from Providers only if both calls succeed. A null object, or one without a
        /// DatabaseID, returns at once with no status popup.
        /// </summary>
        private void Delete(DataProviderType toDelete)
        {
            if (toDelete == null)
            {
                return;
            }

            if (toDelete.DatabaseID == null)
            {
                return;
            }

            var database = _Container.Resolve<IDataProviderProvider>();
            var verb = _Container.Resolve<IDataProviderVerbProvider>();

            if (database == null)
            {
                throw new Exception("Data Provider database provider is missing.");
            }

            if (verb == null)
            {
                throw new Exception("Data Provider Verb database provider is missing.");
            }

            //little progress popup
            BackgroundWorker bwworker = new BackgroundWorker();
            bwworker.WorkerReportsProgress = true;
            bwworker.WorkerSupportsCancellation = true;

            var processID = Guid.NewGuid().ToString();

            var event_open = new OpenStatusEvent();
            event_open.AllowCancel = false;
            event_open.JobGUID = processID;
            event_open.Message = "Deleting Provider";
            event_open.Title = "Deleting Provider";

            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(event_open);
            
            bwworker.DoWork += (s, args) =>
            {
                // Verbs for the provider ID are deleted first; if that call throws, the provider
                // record itself is not deleted.
                verb.DeleteProvider((int)toDelete.DatabaseID);
                database.Delete((int)toDelete.DatabaseID);
                
            };
            //worker complete
            bwworker.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                if (args.Error != null)
                {
                    ShowError("Deleting Provider", args.Error);
                    return;
                }

                // Removing the item from the bound collection updates the list without reading the
                // database again.
                Providers.Remove(toDelete);
            };
            bwworker.RunWorkerAsync();

        }

        /// <summary>
        /// Shows the exception message in a dialog with only a Yes button, opened from a worker
        /// thread; the button pressed is not read.
        /// </summary>
        private void ShowError(string title, Exception error)
        {
            var db = new DialogBox { Title = title, Message = error.Message };
            db.Buttons.Yes = true;

            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += (s, args) =>
            {
                _Container.Resolve<PriraVik.Client.Infrastructure.Services.DialogBoxService>().Show(db);
            };
            bw.RunWorkerAsync();
        }

        #endregion

    }
}
