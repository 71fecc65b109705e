/*
 * Prompts for a password in a popup and reports the outcome through PasswordValidInvalidEvent,
 * tagged with PasswordGUID. The expected password is set beforehand through
 * PasswordToValidateAgainst or SecurePassword. LoginCommand compares the PasswordBox contents with
 * it, publishes IsValid true and hides the popup on a match, and shows an error message otherwise.
 * A WindowState listener resets the success flag and requests password focus each time the popup
 * is shown; unlike PasswordLockControlPanelPopupViewModel, showing it loads no settings.
 */
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using System;
using System.ComponentModel;
using System.Security;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class PasswordPopupViewModel : PriraVik.Client.Infrastructure.PopupViewModelBase, IPasswordPopupViewModel
    {
        IEventAggregator _EventAggregator;
        Unity.IUnityContainer _Container;
        PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        bool _FocusPassword;
        SecureString _SecurePassword;
        string _PasswordGUID;
        string _Message;
        PriraVik.Client.Infrastructure.RelayCommand _LoginCommand;
        /// <summary>
        /// Set true only after a matching login and cleared on each showing; the WindowState
        /// handler reads it to decide whether closing must publish a failed result.
        /// </summary>
        private bool _passwordWasVaid = false;

        public PasswordPopupViewModel(IPasswordPopupView view, IEventAggregator eventaggregator, Unity.IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
            : base(view, container, "Enter Password", "SHELL", "PasswordNeededViewModel", PriraVik.Client.Infrastructure.PopupWindowState.Hidden)
        {
            // Init the vars
            FocusPassword = false;

            // Service params to local services
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Init the password parts
            _SecurePassword = new SecureString();
            // A new GUID per instance tags every result event; callers may overwrite it through
            // the setter, and whatever value is current when a result is published is the one
            // sent.
            PasswordGUID = Guid.NewGuid().ToString();
            _passwordWasVaid = false;

            // Setup listeners for window state change
            this.PropertyChanged += PasswordPopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Detaches the WindowState listener; after this, closing the popup publishes no failed
        /// result and showing it requests no focus.
        /// </summary>
        public void Dispose()
        {
            this.PropertyChanged -= PasswordPopupViewModel_PropertyChanged;
        }

        public bool FocusPassword
        {
            get
            {
                return _FocusPassword;
            }
            set
            {
                _FocusPassword = value;
                this.OnPropertyChanged("FocusPassword");
            }
        }

        /// <summary>
        /// Closing the popup (Hidden, Closed or Minimized) without a successful login publishes
        /// IsValid false, so a cancelled prompt still answers for PasswordGUID. Showing it only
        /// moves focus to the password.
        /// </summary>
        void PasswordPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PriraVik.Client.Infrastructure.PopupWindowState.Hidden || WindowState == PriraVik.Client.Infrastructure.PopupWindowState.Closed || WindowState == PriraVik.Client.Infrastructure.PopupWindowState.Minimized)
                {
                    if (!_passwordWasVaid)
                    {
                        PriraVik.Client.Infrastructure.Events.PasswordValidPayload ps = new PriraVik.Client.Infrastructure.Events.PasswordValidPayload();
                        ps.GUID = _PasswordGUID;
                        ps.IsValid = false;
                        _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.PasswordValidInvalidEvent>().Publish(ps);
                    }
                }
                else
                {
                    // The flag from a previous success is reset here, so a later close without a
                    // new match reports failure again.
                    FocusStart = false;
                    _passwordWasVaid = false;
                    this.FocusPassword = true;
                }
            }
        }

        /// <summary>
        /// The getter exposes the expected password; the setter stores the given instance rather
        /// than a copy.
        /// </summary>
        public SecureString SecurePassword
        {
            get
            {
                return _SecurePassword;
            }
            set
            {
                _SecurePassword = value;
            }
        }

        /// <summary>
        /// Write-only: each assignment builds a fresh SecureString from the string's characters,
        /// replacing the previous expected password; null leaves it empty.
        /// </summary>
        public string PasswordToValidateAgainst
        {
            set
            {
                _SecurePassword = new SecureString();
                if (value != null)
                {
                    foreach (char c in value)
                        _SecurePassword.AppendChar(c);
                }
            }
        }

        public string PasswordGUID
        {
            get
            {
                return _PasswordGUID;
            }
            set
            {
                _PasswordGUID = value;
            }
        }

        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
                OnPropertyChanged("Message");
            }
        }

        public ICommand LoginCommand
        {
            get
            {
                // Built lazily on first read and reused afterwards; the second lambda lets it
                // always execute.
                if (_LoginCommand == null)
                {
                    _LoginCommand = new PriraVik.Client.Infrastructure.RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is System.Windows.Controls.PasswordBox)
                                {
                                    // The copy is taken before Clear, so every attempt empties the
                                    // box while the comparison keeps its own value.
                                    SecureString ss = ((System.Windows.Controls.PasswordBox)param).SecurePassword.Copy();
                                    ((System.Windows.Controls.PasswordBox)param).Clear();
                                    if (PriraVik.Client.Infrastructure.Authentication.CompareSecureStrings.Compare(ss, _SecurePassword))
                                    {
                                        PriraVik.Client.Infrastructure.Events.PasswordValidPayload ps = new PriraVik.Client.Infrastructure.Events.PasswordValidPayload();
                                        ps.GUID = PasswordGUID;
                                        ps.IsValid = true;
                                        _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.PasswordValidInvalidEvent>().Publish(ps);
                                        // The flag is set before the hide, so if the WindowState
                                        // handler runs for this change it sees a success and
                                        // publishes no IsValid false.
                                        _passwordWasVaid = true;
                                        WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Hidden;
                                    }
                                    else
                                    {
                                        // Mismatches and a parameter that is not a PasswordBox
                                        // leave by exception; the catch turns the exception text
                                        // into a Password message and sets FocusStart.
                                        _passwordWasVaid = false;
                                        throw new Exception("Invalid password.");
                                    }
                                }
                                else
                                {
                                    throw new Exception("Error: Password box was not returned to login command.");
                                }
                            }
                            catch (Exception exc)
                            {
                                // Nothing escapes the command: any exception, including one from
                                // the comparison, becomes a displayed message.
                                PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message()
                                {
                                    Title = "Password",
                                    MessageContents = exc.Message.ToString(),
                                };
                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                                FocusStart = true;
                            }
                        },
                    param => true);
                }
                return _LoginCommand;
            }
        }
    }
}
