/*
 * Drives an authentication popup that accepts either an employee password or an override code, and
 * reports the outcome over the event aggregator. LoginCommand validates EmployeeID with the
 * PasswordBox contents and publishes CICLoginProcessedEvent. SupportCommand checks Code with
 * GetTodaysOverrideCode and publishes PasswordValidInvalidEvent with IsValid true. Each command
 * sets the shared _passwordWasVaid flag before setting WindowState to Visible, and the
 * PropertyChanged handler reads that flag when WindowState changes. Failures become
 * DisplayMessageEvent messages and set FocusStart.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PriraVik.Desktop.Databases.ViewModels
{
    public class CICPasswordOrOverrideCodePopupViewModel : PopupViewModelBase, ICICPasswordOrOverrideCodePopupViewModel, IViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Passes the title, module and key strings and the Visible state to the base. Code is set
        /// before the handler is attached, so that first change never reaches this class's handler.
        /// </summary>
        public CICPasswordOrOverrideCodePopupViewModel(ICICPasswordOrOverrideCodePopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            Client.Infrastructure.Adapters.Logging.ILogger logger, IUserSecurityPermissions securityRegistry)
    : base(view, container, "Authentication Required", "Databases", "CICOverridePassword", PopupWindowState.Visible)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            this._SecurityRegistry = securityRegistry;

            Code = "";
            PropertyChanged += CICPasswordOrOverrideCodePopupViewModel_PropertyChanged;

            // The date is read from the local clock once, at construction, with a four-digit year,
            // two-digit month and two-digit day separated by dots; it is not refreshed later.
            Message = "Enter a valid override code for: " + DateTime.Now.ToString("yyyy.MM.dd");

        }

        /// <summary>
        /// Reacts only to WindowState changes. Reaching Visible without a prior success publishes
        /// an invalid result for the current PasswordGUID. Any other state moves focus back to the
        /// password field and resets CIC to true and SUP to false.
        /// </summary>
        private void CICPasswordOrOverrideCodePopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (base.WindowState == PopupWindowState.Visible)
                {
                    // The commands set this flag before changing WindowState, so a success path
                    // suppresses the invalid publish here.
                    if (!_passwordWasVaid)
                    {
                        this._EventAggregator.GetEvent<PasswordValidInvalidEvent>().Publish(new PasswordValidPayload() { GUID = this._PasswordGUID, IsValid = false });

                    }

                }
                else
                {
                    FocusStart = false;
                    FocusPassword = true;
                    this.CIC = true;
                    this.SUP = false;


                }
            }
        }
        /// <summary>
        /// Passed as FocusEventGUID on login error messages.
        /// </summary>
        public const string EMPLOYEE_ID_FIELD = "PriraVikCICLoginEmployeeID_99537B859CFE4C239B4D7A7699996A05";
        public const string EMPLOYEE_PASSWORD_FIELD = "PripbCijZKSRxjcqUlbjhcngLua_03916B792YIL3D117Y5A6E5251774T50";

        private bool _FocusPassword = false;
        public bool FocusPassword
        {
            get
            {
                return this._FocusPassword;
            }
            set
            {
                this._FocusPassword = value;
                // Inside the setter GetCurrentMethod returns "set_FocusPassword"; Substring(4)
                // strips "set_" to give "FocusPassword". Every setter here names its property this
                // way.
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private string _Message = "";
        public string Message
        {
            get
            {
                return this._Message;
            }

            set
            {
                this._Message = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        bool _SUP = false;
        public bool SUP
        {
            get
            {
                return this._SUP;
            }
            set
            {
                this._SUP = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        bool _CIC = true;
        public bool CIC
        {
            get
            {
                return this._CIC;
            }
            set
            {
                this._CIC = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        string _EmployeeID;
        public string EmployeeID
        {
            get
            {
                return this._EmployeeID;
            }

            set
            {
                this._EmployeeID = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        string _Code;
        public string Code
        {
            get
            {
                return this._Code;
            }

            set
            {
                this._Code = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                // CurrentFont and Advanced are computed from Code and have no setters, so they are
                // raised here to make bindings read them again.
                this.OnPropertyChanged("CurrentFont");
                this.OnPropertyChanged("Advanced");
            }
        }
        /// <summary>
        /// WingDings when Advanced is true, otherwise Arial.
        /// </summary>
        public FontFamily CurrentFont
        {
            get
            {
                if (Advanced)
                {
                    return new FontFamily("WingDings");
                }
                else
                {
                    return new FontFamily("Arial");
                }
            }
        }

        /// <summary>
        /// True when Code contains any of ~ @ # $ % ^ &amp;; for example "ab#1" gives true and
        /// "abc1" gives false.
        /// </summary>
        public bool Advanced
        {
            get
            {
                // A null Code is replaced through the setter, which raises the Code, CurrentFont
                // and Advanced notifications from inside this getter.
                if (Code == null) Code = "";
                string checker = Code.ToUpper();
                if (checker.Contains("~") ||
                   checker.Contains("@") ||
                   checker.Contains("#") ||
                   checker.Contains("$") ||
                   checker.Contains("%") ||
                   checker.Contains("^") ||
                   checker.Contains("&")
                    )
                {
                    return true;
                }
                else return false;
            }
        }
        /// <summary>
        /// Set by the caller, and its setter raises no notification. The value is copied into both
        /// the login payload and the validity payloads, so listeners can match a result to their
        /// request.
        /// </summary>
        string _PasswordGUID;
        public string PasswordGUID
        {
            get
            {
                return this._PasswordGUID;
            }

            set
            {
                this._PasswordGUID = value;
            }
        }

        /// <summary>
        /// Shared between the commands and the WindowState handler; while false, the next change to
        /// Visible reports an invalid result.
        /// </summary>
        bool _passwordWasVaid = false;
        #region Commands
        /// <summary>
        /// Created on first access and reused; CanExecute always returns true.
        /// </summary>
        RelayCommand _LoginCommand;
        public ICommand LoginCommand

        {
            get
            {
                if (_LoginCommand == null)
                {

                    _LoginCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // The view passes the PasswordBox itself as the parameter, so the
                                // password is read as a SecureString rather than through a
                                // binding.
                                if(param is PasswordBox)
                                {
                                    // The password is copied before Clear, so the box is emptied
                                    // before validation runs, whatever its result.
                                    System.Security.SecureString secstrPassword = ((PasswordBox)param).SecurePassword.Copy();
                                    ((PasswordBox)param).Clear();
                                    bool valid = PriraVikAuthenticationProvider.ValidatePassword(EmployeeID, secstrPassword);
                                    if (valid)
                                    {
                                        CICLoginPayload CICLoginPayload = new CICLoginPayload();
                                        CICLoginPayload.ValidLogin = true;
                                        CICLoginPayload.EmployeeID = EmployeeID;
                                        CICLoginPayload.LoginGUID = this._PasswordGUID;
                                        // The flag is set before WindowState changes, so the state
                                        // handler publishes no invalid result; the login event
                                        // follows the state change.
                                        this._passwordWasVaid = true;
                                        base.WindowState = PopupWindowState.Visible;
                                        _EventAggregator.GetEvent<CICLoginProcessedEvent>().Publish(CICLoginPayload);
                                    }
                                    else
                                    {
                                        this._passwordWasVaid = false;
                                        // Thrown so that the shared catch block turns it into a
                                        // displayed message.
                                        throw new Exception("Invalid Password/User Name");
                                    }
                                }
                                else
                                {
                                    throw new Exception("Error: Password box was not returned to login command.");
                                }

                            }
                            catch (Exception ex)
                            {
                                // The error message directs focus to the employee ID field. A
                                // NullReferenceException's standard text is replaced with a
                                // generic invalid credentials message.
                                Message message = new Message() { Title = "Password", MessageContents = ex.Message.ToString(), FocusEventGUID = EMPLOYEE_ID_FIELD };
                                if (message.MessageContents == "Object reference not set to an instance of an object.")
                                { message.MessageContents = "Invalid user id or password."; }
                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                FocusStart = true;
                            }
                        },
                        (param) => true);

                }
                return _LoginCommand;
            }
        }

        RelayCommand _SupportCommand;
        /// <summary>
        /// Validates the text in Code rather than a PasswordBox; the command parameter is ignored.
        /// </summary>
        public ICommand SupportCommand
        {
            get
            {
                if (_SupportCommand == null)
                {

                    _SupportCommand = new RelayCommand(
                        (param) =>
                        {
                            try
                            {
                                // On success the flag is set; on failure it is cleared and an
                                // exception carries the text to the catch block.
                                if (GetTodaysOverrideCode.VerifyTodaysCode(Code)) this._passwordWasVaid = true;
                                else
                                {
                                    this._passwordWasVaid = false;
                                    throw new Exception("Invalid override code.");
                                }
                                // IsValid true is published before WindowState changes; because
                                // the flag is already set, the state handler adds no invalid
                                // result afterwards.
                                this._EventAggregator.GetEvent<PasswordValidInvalidEvent>().Publish(new PasswordValidPayload() { GUID = this._PasswordGUID, IsValid = true });
                                this._passwordWasVaid = true;
                                base.WindowState = PopupWindowState.Visible;


                            }
                            catch (Exception ex)
                            {
                                // Unlike the login error, this message names no focus field.
                                Message message = new Message() { Title = "Password", MessageContents = ex.Message.ToString() };
                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                FocusStart = true;
                            }
                        },
                        (param) => true);

                }
                return _SupportCommand;
            }
        }

        RelayCommand _CancelCommand;
        /// <summary>
        /// Reports failure through the state handler rather than publishing directly.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {

                    _CancelCommand = new RelayCommand(
                        (param) =>
                        {
                            // The flag is cleared first, so the state handler publishes
                            // IsValid = false.
                            this._passwordWasVaid = false;
                            base.WindowState = PopupWindowState.Visible;
                        },
                        (param) => true);

                }
                return _CancelCommand;
            }
        }

        #endregion


    }



}
