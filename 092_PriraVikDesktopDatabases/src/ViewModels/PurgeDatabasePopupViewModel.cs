/*
 * Drives a confirmation popup before all records of a database are deleted. The constructor builds
 * the list of database scopes the user may purge, leaves out GlobalUserGroup entries and selects
 * the first one. SetDatabase and DatabaseName let the caller choose the scope and the name shown
 * in the prompt, and Message is rebuilt whenever either one changes. Typing CONFIRM, PROCEED or
 * YES enables OK. OkayCommand then publishes PurgeDatabaseEvent with the selected scope and
 * PurgeID and closes the window.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Views;

namespace PriraVik.Desktop.Databases.ViewModels
{
    public class PurgeDatabasePopupViewModel : PopupViewModelBase, IPurgeDatabasePopupViewModel
    {
        #region Declarations

        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        private ObservableCollection<DatabaseType> _SecuredSourceList = null;
        private DatabaseType _SelectedSecuredList = null;

        private string _PurgeID = null;
        private string _Message = null;
        private string _ConfirmText = null;
        private string _DatabaseName = null;

        private bool _okayEnabled = false;

        RelayCommand _OkayCommand = null;
        RelayCommand _CancelCommand = null;

        #endregion

        #region Constructor 

        public PurgeDatabasePopupViewModel(IPurgeDatabasePopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Delete All Records?", "Databases", "PurgeDatabase", PopupWindowState.Validate)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            SecuredSourceList = new ObservableCollection<DatabaseType>();
            // Goes through the setter, which calls SetMessage, so Message is built before the list
            // is even populated.
            SelectedSecuredList = null;

            PopulateUserGroupList();

            // Subscribed after the list is built; Dispose removes this same handler.
            base.PropertyChanged += PurgeDatabasePopupViewModel_PropertyChanged;
        }

        public void Dispose()
        {
            base.PropertyChanged -= PurgeDatabasePopupViewModel_PropertyChanged;
        }


        private void PurgeDatabasePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // FocusStart goes false now and true only after a 50 ms sleep on a worker thread, so
            // focus arrives after the window has opened.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Start)
            {
                // Prevents command from being focused so not pressed
                FocusStart = false;

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;

                worker.DoWork += (s, args) =>
                {
                    // Slight delay before opening window and getting focus...
                    Thread.Sleep(50);
                };

                worker.RunWorkerCompleted += (s, args) =>
                {
                    FocusStart = true;
                };

                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Never leaves either value null. It assigns through the setters, which call SetMessage
        /// once more, and that nested call finds both values set and builds the text.
        /// </summary>
        private void SetMessage()
        {
            if (DatabaseName == null) DatabaseName = "";
            if (SelectedSecuredList == null) SelectedSecuredList = new DatabaseType();
            Message = "To delete all records in `" + DatabaseName + "` for the following `" + SelectedSecuredList.DisplayName + "` please type CONFIRM in the textbox below.";
        }

        #endregion


        public string PurgeID
        {
            get { return _PurgeID; }
            set { _PurgeID = value; }
        }


        public string Message
        {
            get { return _Message; }
            set
            {
                _Message = value;
                OnPropertyChanged("Message");
            }
        }


        /// <summary>
        /// When no entry has the requested type, the selection is unchanged. Global and
        /// GlobalUserGroup both pick the Global entry. For other types the ID must also match;
        /// otherwise FirstOrDefault yields null and SetMessage replaces it with a blank
        /// DatabaseType.
        /// </summary>
        public void SetDatabase(int ID, DatabaseTypes type)
        {
            /// --- set the type
            if (SecuredSourceList != null)
            {
                if (SecuredSourceList.Count(k => k.SelectedType == type) > 0)
                {
                    if (type == DatabaseTypes.Global) SelectedSecuredList = SecuredSourceList.First(k => k.SelectedType == DatabaseTypes.Global);
                    else if (type == DatabaseTypes.GlobalUserGroup) SelectedSecuredList = SecuredSourceList.First(k => k.SelectedType == DatabaseTypes.Global);
                    else SelectedSecuredList = SecuredSourceList.FirstOrDefault(k => k.SelectedType == type && k.ID == ID);
                }
            }
        }


        public string ConfirmText
        {
            get { return _ConfirmText; }
            set
            {
                _ConfirmText = value;
                OnPropertyChanged("ConfirmText");

                // Compared trimmed and upper-cased, so " yes " enables OK, while null or any other
                // text disables it.
                if (value == null) OkayEnabled = false;
                else if (value.Trim().ToUpper() == "CONFIRM") OkayEnabled = true;
                else if (value.Trim().ToUpper() == "PROCEED") OkayEnabled = true;
                else if (value.Trim().ToUpper() == "YES") OkayEnabled = true;
                else OkayEnabled = false;
            }
        }


        public string DatabaseName
        {
            get { return _DatabaseName; }
            set
            {
                _DatabaseName = value;
                OnPropertyChanged("DatabaseName");
                SetMessage();
            }
        }


        public bool OkayEnabled
        {
            get { return _okayEnabled; }
            set
            {
                _okayEnabled = value;
                OnPropertyChanged("OkayEnabled");
            }
        }


        public ICommand OkayCommand
        {
            get
            {
                if (_OkayCommand == null)
                {
                    _OkayCommand = new RelayCommand(param =>
                    {
                        // Checked again because the command's CanExecute always returns true.
                        // ConfirmText is null until the user types, so it is read as empty then.
                        string confirm = (ConfirmText ?? "").Trim().ToUpper();
                        if (confirm == "CONFIRM" || confirm == "YES" || confirm == "PROCEED")
                        {
                            PurgeDatabasePayload payload = new PurgeDatabasePayload();
                            payload.DeleteType = this.SelectedSecuredList;
                            payload.EventID = PurgeID;
                            // The payload carries the selected scope and PurgeID, which stays null
                            // unless the caller set it; the window closes only after publishing.
                            _EventAggregator.GetEvent<PurgeDatabaseEvent>().Publish(payload);
                            WindowState = PopupWindowState.Closed;
                        }
                    },
                    param => true
                );
                }
                return _OkayCommand;
            }
        }


        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Closed;
                    },
                    param => true
                );
                }
                return _CancelCommand;
            }
        }


        /// <summary>
        /// GlobalUserGroup entries are removed from a ToList copy, since removing items while
        /// enumerating the live Where query would throw. Indexing [0] needs at least one entry left
        /// after the removal.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_Container, u);
            if (SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.GlobalUserGroup) > 0)
            {
                foreach (DatabaseType t in SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.GlobalUserGroup).ToList())
                {
                    SecuredSourceList.Remove(t);
                }
            }
            SelectedSecuredList = SecuredSourceList[0];
        }


        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get { return _SecuredSourceList; }
            set
            {
                _SecuredSourceList = value;
                OnPropertyChanged("SecuredSourceList");
            }
        }


        /// <summary>
        /// Each assignment, including null, rebuilds Message through SetMessage.
        /// </summary>
        public DatabaseType SelectedSecuredList
        {
            get { return _SelectedSecuredList; }
            set
            {
                _SelectedSecuredList = value;
                OnPropertyChanged("SelectedSecuredList");
                SetMessage();
            }
        }
    }
}
