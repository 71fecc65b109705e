/*
 * Backs a popup that lists the verbs of one data provider and lets the user delete, edit or add
 * them. Setting ProviderID to a positive value, or receiving ReloadVerbsEvent, runs LoadVerbs,
 * which empties Verbs and refills it from a BackgroundWorker. Each background job opens a status
 * dialog under a new GUID and closes it by publishing StatusDialogCanceled with that same GUID.
 * Edit and Add resolve an EditVerbPopupViewModel, hand it the provider and row ids, and publish
 * OpenPopupWindow; that popup publishes ReloadVerbsEvent after a successful save, and this class
 * reloads its list in response.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Events;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using PriraVik.Desktop.Import.ODBCDatabase.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Windows.Input;

namespace PriraVik.Desktop.Import.ODBCDatabase.ViewModels
{
    public class EditProviderVersbPopupViewModel : PopupViewModelBase, IEditProviderVersbPopupViewModel
    {
        #region Variables

        /// <summary>
        /// Used to open and close status dialogs, show error messages, open the edit popup and
        /// subscribe to ReloadVerbsEvent.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolves the data providers again on every load and delete, and resolves the edit
        /// popup's view model.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Properties

        private int _ProviderID;
        /// <summary>
        /// Only ids above zero start a load; zero or a negative id is stored and Verbs keeps its
        /// current rows. No property change is raised.
        /// </summary>
        public int ProviderID
        {
            get
            {
                return _ProviderID;
            }
            set
            {
                _ProviderID = value;
                if (_ProviderID > 0)
                {
                    LoadVerbs(value);
                }
            }
        }

        private ObservableCollection<VerbItem> _Verbs;
        /// <summary>
        /// Created once in the constructor and then cleared and refilled in place, so bound views
        /// update through collection notifications. The setter raises no change notification.
        /// </summary>
        public ObservableCollection<VerbItem> Verbs
        {
            get
            {
                return _Verbs;
            }
            set
            {
                _Verbs = value;
            }
        }
        /// <summary>
        /// Stores id in _ProviderID so that ReloadVerbs can later reload the same provider. A
        /// missing provider throws on the caller's thread before the list is cleared or any dialog
        /// is opened.
        /// </summary>
        public void LoadVerbs(int id)
        {
            _ProviderID = id;
            IDataProviderProvider dataprovider = _Container.Resolve<IDataProviderProvider>();
            IDataProviderVerbProvider verb = _Container.Resolve<IDataProviderVerbProvider>();
            if (dataprovider == null)
            {
                throw new Exception("Data Provider database provider is missing.");
            }
            if (verb == null)
            {
                throw new Exception("Data Provider Verb database provider is missing.");
            }
            // Clearing happens on the calling thread before the worker starts, so the list is
            // empty for the whole load and stays empty if the load fails.
            Verbs.Clear();
            BackgroundWorker bg = new BackgroundWorker();
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = true;
            // The GUID ties the dialog opened here to the StatusDialogCanceled published when the
            // work completes.
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent openstatusevent = new OpenStatusEvent();
            openstatusevent.AllowCancel = false;
            openstatusevent.JobGUID = processID;
            openstatusevent.Message = "Loading Verbs";
            openstatusevent.Title = "Loading Verbs";
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openstatusevent);
            // Replaced by the worker; the completion handler reads it only after DoWork has
            // finished.
            List<VerbItem> VerbItems = new List<VerbItem>();
            bg.DoWork += (s, args) =>
            {
                // Reads the _ProviderID field when the worker runs rather than the id argument, so
                // a ProviderID set in the meantime changes which provider is read.
                VerbItems = verb.GetProvider(_ProviderID);
            };
            bg.RunWorkerCompleted += (s, args) =>
            {
                // The dialog is closed before the results are checked. If the read throws,
                // the list stays empty and a message is shown.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                // BackgroundWorker puts an exception thrown in DoWork into args.Error instead of
                // letting it escape.
                if (args.Error != null)
                {
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Loading Verbs", MessageContents = "Loading Verbs failed: " + args.Error.Message });
                    return;
                }
                // When the worker was started from the UI thread, RunWorkerCompleted runs there
                // too, so the bound ObservableCollection is changed on the thread that owns it.
                foreach (VerbItem v in VerbItems)
                {
                    Verbs.Add(v);
                }                
            };
            bg.RunWorkerAsync();
        }

        #endregion

        #region Command Interfaces

        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                // Closing only sets WindowState; Verbs and _ProviderID are left as they are.
                return _CloseCommand ?? (_CloseCommand = new RelayCommand(param =>
                {
                    WindowState = PopupWindowState.Closed;
                },
                param => true));
            }
        }

        private RelayCommand _DeleteVerbCommand;
        public ICommand DeleteVerbCommand
        {
            get
            {
                return _DeleteVerbCommand ?? (_DeleteVerbCommand = new RelayCommand(param =>
                {
                    // Expects the row object from the view as the parameter; a null or any other
                    // type does nothing.
                    if (param != null && param is VerbItem)
                    {
                        VerbItem item = (VerbItem)param;
                        // The row leaves the list before the database delete runs, and is put
                        // back if the delete fails.
                        Verbs.Remove(item);                        
                        IDataProviderProvider dataprovider = _Container.Resolve<IDataProviderProvider>();
                        IDataProviderVerbProvider verb = _Container.Resolve<IDataProviderVerbProvider>();
                        if (dataprovider == null)
                        {
                            throw new Exception("Data Provider database provider is missing.");
                        }
                        if (verb == null)
                        {
                            throw new Exception("Data Provider Verb database provider is missing.");
                        }
                        BackgroundWorker bg = new BackgroundWorker();
                        bg.WorkerReportsProgress = true;
                        bg.WorkerSupportsCancellation = true;
                        string processID = Guid.NewGuid().ToString();
                        OpenStatusEvent openstatusevent = new OpenStatusEvent();
                        openstatusevent.AllowCancel = false;
                        openstatusevent.JobGUID = processID;
                        openstatusevent.Message = "Deleting Verb";
                        openstatusevent.Title = "Deleting Verb";
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openstatusevent);
                        bg.DoWork += (s, args) =>
                        {
                            // A row with no DatabaseID is only taken out of the list; no database
                            // call is made and the completion sees no error.
                            if (item.DatabaseID != null)
                            {
                                verb.Delete((int)item.DatabaseID);
                            }
                        };
                        bg.RunWorkerCompleted += (s, args) =>
                        {
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });                            
                            if (args.Error != null)
                            {
                                // A restored row is appended at the end of the list, not put back
                                // where it was.
                                Verbs.Add(item);
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message() { Title = "Deleting Verb", MessageContents = "Deleting Verb failed: " + args.Error.Message });
                            }
                        };
                        bg.RunWorkerAsync();
                    }
                },
                param => true));
            }
        }

        private RelayCommand _EditCommand;
        public ICommand EditCommand
        {
            get
            {
                // Only VerbItem parameters open the editor; anything else is ignored.
                return _EditCommand ?? (_EditCommand = new RelayCommand(param =>
                {
                    if (param != null && param is VerbItem)
                    {
                        VerbItem P = (VerbItem)param;
                        EditVerbPopupViewModel edit = _Container.Resolve<EditVerbPopupViewModel>();
                        // ProviderID is set before DatabaseID because the DatabaseID setter on the
                        // editor starts loading straight away for ids of 0 or more.
                        edit.ProviderID = _ProviderID;
                        edit.DatabaseID = P.DatabaseID;
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(edit);
                    }
                },
                param => true));
            }
        }

        private RelayCommand _AddVerbCommand;
        public ICommand AddVerbCommand
        {
            get
            {
                // A null DatabaseID makes the editor insert a new row when it saves, instead of
                // updating one.
                return _AddVerbCommand ?? (_AddVerbCommand = new RelayCommand(param =>
                {
                    VerbItem p = (VerbItem)param;
                    EditVerbPopupViewModel edit = _Container.Resolve<EditVerbPopupViewModel>();
                    edit.ProviderID = _ProviderID;
                    edit.DatabaseID = null;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(edit);
                },
                param => true));
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor receives the view, the container, display texts and an initial
        /// Closed window state.
        /// </summary>
        public EditProviderVersbPopupViewModel(IEditProviderVersbPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit ODBC Provider Verbs", "Import Provider ODBC", "EditODBCProviderVerbs", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Verbs is created before the subscription so a reload never finds the collection
            // null.
            Verbs = new ObservableCollection<VerbItem>();
            // The string payload of the event is ignored; any publish reloads the current
            // provider.
            _EventAggregator.GetEvent<ReloadVerbsEvent>().Subscribe(ReloadVerbs);
        }
        /// <summary>
        /// Unlike the ProviderID setter, this does not check for a positive id, so a reload with
        /// _ProviderID still 0 calls GetProvider(0).
        /// </summary>
        private void ReloadVerbs(string s)
        {
            LoadVerbs(_ProviderID);
        }

        #endregion
    }
}
