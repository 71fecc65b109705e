/*
 * Shows in a popup the state of the login token kept in the global data store under
 * "FXILoginTime", and lets the user log out. The constructor runs CheckLoginStatus, which reads
 * that entry, builds the LastLogin text, sets LogoutVisible and drops an expired or unrecognised
 * entry from the store. LogoutCommand removes the entry, publishes ClearSetupAuthenticationEvent,
 * runs the check again so the text shows the logged-out state, and then closes the popup.
 */
using System;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Views;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class ExpireCICLoginPopupViewModel : PopupViewModelBase, IExpireCICLoginPopupViewModel
    {
        // PRIVATE OR INTERNAL SCOPED FIELDS
        private IEventAggregator _EventAggregator;                          // PRISM Event Aggregrator
        private IUnityContainer _Container;                                 // UNITY Container class for passing to subordinate ViewModels
        private ILogger _Logger;                                            // SYSTEM Logging object
        private IUserSecurityPermissions _SecurityRegistry;
        private string _LastLogin;

        /// <summary>
        /// PopupViewModelBase Constructor
        /// </summary>
        /// <param name="view">The passed in View class for this ViewModel.</param>
        /// <param name="eventaggregator">The PRISM Event Aggregator object for pub/sub messaging.</param>
        /// <param name="container">The UNITY container object for resolving instances.</param>
        /// <param name="logger">The System logging object to log activity.</param>
        /// <param name="securityRegistry">System user security object for security activity.</param>
        public ExpireCICLoginPopupViewModel(IExpireCICLoginPopupView view,
                                                IEventAggregator eventaggregator,
                                                IUnityContainer container,
                                                ILogger logger,
                                                IUserSecurityPermissions securityRegistry)
            : base(view, container,"Last PriraVik or Support Login", "Shell", "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PopupWindowState.Inactive)
        {
            // initial setup of private objects
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Runs only after the fields are set, because CheckLoginStatus resolves the store
            // through _Container and logs through _Logger.
            CheckLoginStatus();
        }

        private void CheckLoginStatus()
        {
            try
            {
                // The logout button is shown by default; only the branch where no entry exists
                // hides it.
                LogoutVisible = true;
                var globalDataStore = _Container.Resolve<IGlobalDataStore>();

                if (globalDataStore.ItemExists("FXILoginTime"))
                {
                    object o = globalDataStore.GetItem("FXILoginTime");
                    // An entry that is null or of another type is removed in the else branch
                    // without setting LastLogin, so the text keeps whatever value it had before.
                    if (o != null && o is PriraVik.Client.Infrastructure.Services.CICFXIToken)
                    {
                        PriraVik.Client.Infrastructure.Services.CICFXIToken t = (PriraVik.Client.Infrastructure.Services.CICFXIToken)o;
                        if (t.IsValid)
                        {
                            // The time prints as a four-digit year, month and day joined by dots,
                            // then two spaces, then 24-hour hours, minutes and seconds.
                            this.LastLogin = "Valid PriraVik Login" + Environment.NewLine + "Machine: " + t.MachineName + Environment.NewLine + "Time: " + t.LastAttempt.ToString("yyyy.MM.dd  HH:mm:ss");
                        }
                        else
                        {
                            this.LastLogin = "PriraVik Login Expired" + Environment.NewLine + "Machine: " + t.MachineName + Environment.NewLine + "Time: " + t.LastAttempt.ToString("yyyy.MM.dd  HH:mm:ss");
                            // Removing the expired token means the next check falls into the
                            // no-entry branch and hides the logout button.
                            globalDataStore.RemoveItem("FXILoginTime");
                        }
                    }
                    else
                    {
                        // remove this item, and continue on with login
                        globalDataStore.RemoveItem("FXILoginTime");
                    }
                }
                else
                {
                    // With no token there is no login time to show, so the local machine name is
                    // used and logout is hidden.
                    this.LastLogin = "PriraVik Login Expired" + Environment.NewLine + "Machine: " + Environment.MachineName;
                    this.LogoutVisible = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception from resolving the store or reading the token lands here; the
                // message is shown in the popup and is logged only when logging is enabled.
                this.LastLogin = "CIC Login Error: " + ex.Message;
                if (_Logger.LoggingEnabled())
                    _Logger.Log("CIC Login Error: " + ex.Message, "Shell", Priority.High, 0, TraceEventType.Error);
            }
            // The LastLogin setter raises no change notice, so this single call is what refreshes
            // the view after every branch, the error branch included.
            OnPropertyChanged("LastLogin");
        }

        public string LastLogin
        {
            get { return (_LastLogin); }
            set
            {
                _LastLogin = value;
            }
        }

        RelayCommand _LogoutCommand;
        public ICommand LogoutCommand
        {
            get
            {
                if (_LogoutCommand == null)
                {
                    _LogoutCommand = new RelayCommand((param) =>
                    {
                        // Errors while removing the entry are swallowed, so the event is still
                        // published and the popup still closes.
                        try
                        {
                            var globalDataStore = _Container.Resolve<IGlobalDataStore>();
                            if (globalDataStore.ItemExists("FXILoginTime"))
                            {
                                globalDataStore.RemoveItem("FXILoginTime");
                            }
                        }
                        catch (Exception)
                        {
                        }
                        _EventAggregator.GetEvent<ClearSetupAuthenticationEvent>().Publish("Clear Authentication");
                        // Re-running the check after removal finds no entry, which sets the text
                        // to the expired state and hides the logout button before the popup
                        // closes.
                        CheckLoginStatus();
                        this.WindowState = PopupWindowState.Closed;
                    }
                        , (param) => true);
                }
                return _LogoutCommand;
            }
        }

        /// <summary>
        /// Unlike LastLogin, this setter raises its change notice at once, so the view updates as
        /// soon as a branch assigns it.
        /// </summary>
        public bool LogoutVisible
        {
            get { return (_LogoutVisible); }
            set
            {
                _LogoutVisible = value;
                OnPropertyChanged("LogoutVisible");
            }
        }
        private bool _LogoutVisible;

    } // END Class:
} // END Namespace:
