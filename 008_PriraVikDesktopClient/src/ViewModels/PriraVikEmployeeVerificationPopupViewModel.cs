/*
 * Runs an authentication popup that can be satisfied in one of three ways. In CIC mode an employee
 * ID and password are checked by PriraVikAuthenticationProvider. In SUP mode a daily override code
 * is checked by GetTodaysOverrideCode. Otherwise the configured user password from
 * ConfigurationPasswordSettings is used. PasswordCommand picks LoginCommand, SupportCommand or the
 * user-password check from the mode flags. Outcomes are reported as a CICLoginPayload on
 * CICLoginProcessedEvent carrying this instance's PasswordBoxGUID, so listeners can tell which
 * request was answered. _correctLogin links the commands to the WindowState handler: success or
 * Cancel sets it before hiding, and any close without it publishes a failed payload plus
 * CICLoginCancel. Showing the popup again resets the modes, flags and focus.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Client.Views;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Reflection;
using System.Security;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Desktop.Client.ViewModels
{
    public interface IPriraVikEmployeeVerificationPopupViewModel
    {
        bool Password { get; set; }
        bool PasswordVisible { get; set; }
        bool FocusUserPassword { get; set; }
     
    }

    public class PriraVikEmployeeVerificationPopupViewModel : PopupViewModelBase, IPriraVikEmployeeVerificationPopupViewModel, IDisposable
    {
        public const string EMPLOYEE_ID_FIELD = "PriraVikCICLoginEmployeeID_99537B859CFE4C239B4D7A7699996A05";
        public const string EMPLOYEE_PASSWORD_FIELD = "PripbCijZKSRxjcqUlbjhcngLua_03916B792YIL3D117Y5A6E5251774T50";

        #region Class Variables & Unity Dependency Injection
        private IEventAggregator _EventAggregator;  // the event processor
        private IUnityContainer _Container;         // the unity container
        private ILogger _Logger;                    // logs activity
        IUserSecurityPermissions _SecurityRegistry;
        #endregion

        #region Class Constructor
        /// <summary>
        /// The popup starts Hidden, in CIC mode with an empty override code, and focus is aimed at
        /// the password field.
        /// </summary>
        public PriraVikEmployeeVerificationPopupViewModel(IPriraVikEmployeeVerificationPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Authentication Required", "SHELL", "PriraVikEmployeeAuthentication", PopupWindowState.Hidden)
        {
            Password = false;
            PasswordVisible = false;
            EmployeeIDFocus = false;
            PasswordFocus = true; 
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // A new GUID per instance; it tags every payload and cancel this popup publishes.
            PasswordBoxGUID = Guid.NewGuid().ToString();
            Code = "";
            // The date is taken once, at construction, and is not refreshed when the popup is
            // shown again later.
            Message = "Enter a valid override code for: " + DateTime.Now.ToString("yyyy.MM.dd");
            PropertyChanged += PriraVikEmployeeVerificationPopupViewModel_PropertyChanged;
            
        }
        #endregion 

        #region Public Properties & Commands
        private bool _PasswordVisible = false;
        public bool PasswordVisible
        {
            get { return _PasswordVisible; }
            set
            {
                _PasswordVisible = value;
                OnPropertyChanged("PasswordVisible");
            }
        }
          
        bool _FocusUserPassword;
        public bool FocusUserPassword
        {
            get { return _FocusUserPassword;}
            set
            {
                _FocusUserPassword = value;
                OnPropertyChanged("FocusUserPassword");
            }
        }

        bool _Password;
        public bool Password
        {
            get { return _Password; }
            set
            {
                _Password = value;
                OnPropertyChanged("Password");
                // Any assignment to Password, true or false, also sets FocusUserPassword to true.
                FocusUserPassword= true;
            }
        }
        RelayCommand _PasswordCommand;
        public ICommand PasswordCommand
        {
            get
            {
                if (_PasswordCommand == null)
                {
                    _PasswordCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Modes are checked in the order CIC, SUP, then user password. CIC
                            // starts true, so by default this forwards to LoginCommand with the
                            // same parameter.
                            if (CIC)
                            {
                                this.LoginCommand.Execute(param); return;
                            }
                            else
                            if (SUP)
                            {
                                this.SupportCommand.Execute(param); return;
                            }
                            else
                            {
                                // Only a PasswordBox parameter is handled. Any other parameter, or
                                // a disabled configuration password, leaves the popup unchanged
                                // and shows no message.
                                if (param is PasswordBox)
                                {
                                    PasswordBox pb = (PasswordBox)param;

                                    PriraVik.Client.Infrastructure.Settings.ConfigurationPasswordSettings cs = new ConfigurationPasswordSettings();
                                    // Settings are loaded fresh on each attempt, so a changed
                                    // configuration password applies at the next try.
                                    cs.Load();
                                    if (cs.PasswordEnabled)
                                    {
                                        if (cs.PasswordMatch(pb.SecurePassword))
                                        {
                                            //actually a valid login
                                            _correctLogin = true;
                                            // A configuration-password login reports the fixed
                                            // EmployeeID 00000 with UserPassword true. That flag
                                            // separates it from an override-code login, which also
                                            // reports 00000.
                                            CICLoginPayload pl = new CICLoginPayload();
                                            pl.ValidLogin = true;
                                            pl.EmployeeID = "00000";
                                            pl.LoginGUID = _PasswordBoxGUID;
                                            pl.UserPassword = true;
                                            _EventAggregator.GetEvent<CICLoginProcessedEvent>().Publish(pl);
                                            WindowState = PopupWindowState.Hidden;
                                        }
                                        else
                                        {
                                            CICErrorMessage = "Error: Invalid Password";
                                            // A wrong password empties the box and sets
                                            // FocusUserPassword to true.
                                            pb.Password = "";
                                            FocusUserPassword = true;
                                        }
                                    }

                                }



                            }


                        }
                        catch (Exception e)
                        {
                           
                            // Any exception in this command, including one from loading settings,
                            // shows the same invalid-password message.
                            CICErrorMessage = "Error: Invalid Password";
                        }
                       
                       
                    },
                    param => 
                    {                     
                       return true;
                    });
                }
                return _PasswordCommand;
            }

        }


        /// <summary>
        /// CIC is the default mode; the Visible handler sets it back to true every time the popup
        /// is shown.
        /// </summary>
        private bool _CIC = true;
        public bool CIC
        {
            get { return _CIC; }
            set 
            {
                _CIC = value;
                // Inside this setter the current method is named set_CIC, and Substring(4) strips
                // set_, so PropertyChanged is raised for CIC. SUP, Message, FocusPassword and Code
                // use the same pattern.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                if(value == true)
                {
                    // Switching a mode on sets FocusStart to true.
                    FocusStart = true;
                }
            }
        }
        private bool _SUP = false;
        public bool SUP
        {
            get { return _SUP; }
            set 
            {
                _SUP = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                if (value == true)
                {
                    FocusStart = true;
                }
            }
        }
  
       
        string _Message = "";
        public string Message
        {
            get { return _Message; }
            set { _Message = value; OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Has no field of its own: it reads and writes FocusStart and raises its own name when
        /// set.
        /// </summary>
        public bool EmployeeIDFocus
        {
            get { return FocusStart; }
            set {
                FocusStart = value;
                OnPropertyChanged("EmployeeIDFocus");
             
            }
        }

        bool _PasswordFocus;
        public bool PasswordFocus
        {
            get { return _PasswordFocus; }
            set
            {
                _PasswordFocus = value;
                OnPropertyChanged("PasswordFocus");
            }
        }

        bool _FocusPassword;
        public bool FocusPassword
        {
            get { return _FocusPassword; }
            set
            {
                _FocusPassword = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        private bool _passwordWasVaid = false;
        private bool _correctLogin = false;
        /// <summary>
        /// The closed callback. Publishes the message that its processed that we need to closed
        /// </summary>
        void PriraVikEmployeeVerificationPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the closing (Hidden, Closed, Minimized) and Visible transitions of WindowState
            // are handled; other property changes are ignored.
            if (e.PropertyName == "WindowState" && (WindowState == PopupWindowState.Hidden || WindowState == PopupWindowState.Closed || WindowState == PopupWindowState.Minimized))
            {
                // A close with no prior success or cancel counts as an abandoned request.
                // Listeners receive a failed payload carrying the typed EmployeeID and the current
                // Password flag, then CICLoginCancel with the same GUID.
                if (!_correctLogin)
                {
                    //popup was closed without completing authentication
                    CICLoginPayload pl = new CICLoginPayload()
                    {
                        EmployeeID = this.EmployeeID,
                        LoginGUID = _PasswordBoxGUID,
                        ValidLogin = false,
                        UserPassword = Password
                    };
                    _EventAggregator.GetEvent<CICLoginProcessedEvent>().Publish(pl);
                    _EventAggregator.GetEvent<CICLoginCancel>().Publish(_PasswordBoxGUID);
                    
                }
            }
            else if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Visible)
            {
                // Clearing _correctLogin means the next close is judged afresh. The popup returns
                // to CIC mode with FocusPassword set to true.
                _correctLogin = false;
                CIC = true;
                SUP = false;
                Password =false;
                FocusStart = false;
                FocusPassword = true;
                // When PasswordVisible is set, Password is turned on and FocusUserPassword is set
                // again.
                if (PasswordVisible)
                {
                    Password = true;
                    FocusUserPassword = true;
                }
              
            }
            
             

        }

        
        RelayCommand _FocusCommand;
        public ICommand FocusCommand
        {
            get
            {
                if (_FocusCommand == null)
                {
                    _FocusCommand = new RelayCommand(param =>
                    {
                        // Setting false and then true gives bindings a false-to-true change even
                        // when the value was already true.
                        EmployeeIDFocus = false;
                        EmployeeIDFocus = true;
                    },
                    param =>
                    {
                        return true;
                    });
                }
                return _FocusCommand;
            }

        }


        /// <summary>
        /// Rejects null or empty input, and any value that equals a blocked code once trimmed and
        /// upper-cased; for example, " blocked_code_2 " is rejected. It only throws and returns
        /// nothing.
        /// </summary>
        private void CheckInvalidCode(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                throw new Exception("Invalid empty password");
            }
            s = s.Trim().ToUpper();
        
            if (s == "BLOCKED_CODE_1" || 
                s == "BLOCKED_CODE_2" ||
                s == "BLOCKED_CODE_3" || 
                s == "BLOCKED_CODE_4"||
                s == "BLOCKED_CODE_5" || 
                s == "BLOCKED_CODE_6")
            {
                throw new Exception("Invalid user id/password");
            }

        }
        RelayCommand _SupportCommand;
        public ICommand SupportCommand 
        {
            get
            {
                if (_SupportCommand == null)
                {
                    _SupportCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // The blocked-code check runs first, so an empty Code reports "Invalid
                            // empty password" before the verifier is consulted.
                            CheckInvalidCode(this.Code);
                            if (GetTodaysOverrideCode.VerifyTodaysCode(this.Code))
                            {
                                _correctLogin = true;
                                // The login-time token is stored before the success payload is
                                // published.
                                AddKey();

                                _correctLogin = true;
                                CICLoginPayload pl = new CICLoginPayload();
                                pl.ValidLogin = true;
                                pl.EmployeeID = "00000";
                                pl.LoginGUID = _PasswordBoxGUID;
                                
                                // UserPassword false marks this as an override-code login rather
                                // than a configuration-password one.
                                pl.UserPassword = false;
                                _EventAggregator.GetEvent<CICLoginProcessedEvent>().Publish(pl);
                                WindowState = PopupWindowState.Hidden;

                            }
                            else
                            {
                                _correctLogin = false;
                                throw new Exception("Invalid override code.");
                            }
                        }
                        catch (Exception e)
                        {
                            // On failure, the exception text becomes the visible error, FocusStart
                            // is set and the code is emptied for a new attempt.
                            CICErrorMessage = e.Message;
                            FocusStart = true;
                            this.Code = "";
                        }
                    },
                    param =>
                    {
                        return true;
                    });
                }
                return _SupportCommand;
            }


        }
        RelayCommand _LoginCommand;
        public ICommand LoginCommand
        {
            get
            {
                if (_LoginCommand == null)
                {
                    _LoginCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // In SUP mode this command defers to SupportCommand, which reads Code
                            // instead of the password box.
                            if (SUP)
                            {
                                SupportCommand.Execute(null);
                                return;
                            }

                            if (param is PasswordBox)
                            {
                                // The password is copied before the box is cleared, so the checks
                                // below still have it while the box shows nothing.
                                SecureString s = ((PasswordBox)param).SecurePassword.Copy();
                                ((PasswordBox)param).Clear();
                                // IDs need at least four characters, each a digit: "1234" passes
                                // and "12a4" fails at 'a'. A null EmployeeID throws a
                                // NullReferenceException here, which the catch turns into a
                                // generic message.
                                if (EmployeeID.Length < 4) throw new Exception("Invalid Employee ID");

                                foreach (char c in EmployeeID)
                                {
                                    int i = 0;
                                    if (!Int32.TryParse(c.ToString(), out i))
                                    {
                                        throw new Exception ("Invalid Employee ID"); 
                                    }
                                }

                                // The copy is turned into a plain string only for the blocked-code
                                // check; the provider receives the SecureString.
                                CheckInvalidCode(CompareSecureStrings.ConvertToUnsecureString(s));
                                bool ok = false;
                                ok = PriraVikAuthenticationProvider.ValidatePassword(EmployeeID, s);

                                if (ok)
                                {
                                    _correctLogin = true;
                                    AddKey();
                                    CICLoginPayload pl = new CICLoginPayload();
                                    pl.ValidLogin = true;
                                    pl.EmployeeID = EmployeeID;
                                    pl.LoginGUID = _PasswordBoxGUID;
                                    // Here the popup hides before publishing. _correctLogin is
                                    // already true, so the close handler stays silent.
                                    WindowState = PopupWindowState.Hidden;
                                    _EventAggregator.GetEvent<CICLoginProcessedEvent>().Publish(pl);
                                }
                                else
                                {
                                    _correctLogin = false;
                                    throw new Exception("Invalid Password/User Name");
                                }


                            }
                            else
                            {
                                throw new Exception("Error: Password box was not returned to login command.");
                            }


                        }
                        catch (Exception e)
                        {
                            _correctLogin = false;
                            string s = e.Message;
                            // The standard .NET NullReferenceException text is replaced with a
                            // user-facing message; this covers the null EmployeeID case above.
                            if(s == "Object reference not set to an instance of an object.")
                            {
                                s = "Invalid user id or password.";
                            }
                            CICErrorMessage = s;
                            // After any failure, the box and EmployeeID are both cleared, so the
                            // user must re-enter both.
                            if (param is PasswordBox)
                            {
                                PasswordBox pb = (PasswordBox)param;
                                pb.Clear();
                                EmployeeID = "";
                            }
                            FocusStart = true;
                        }
                    },
                    param =>
                    {
                        return true;
                    });
                }
                return _LoginCommand;
            }
        }

        /// <summary>
        /// Replaces any existing FXILoginTime entry in IGlobalDataStore with a new CICFXIToken on
        /// which Set has been called. Exceptions are swallowed, so a store failure never undoes a
        /// login that already succeeded.
        /// </summary>
        private void AddKey()
        {
            try
            {
                IGlobalDataStore st = _Container.Resolve<IGlobalDataStore>();
                if (st.ItemExists("FXILoginTime"))
                {
                    st.RemoveItem("FXILoginTime");
                }
                CICFXIToken t = new CICFXIToken();
                t.Set();
                st.AddItem("FXILoginTime", t);
            }
            catch(Exception e)
            {
            }
        }

        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Cancel publishes the failed payload and cancel itself. Setting
                        // _correctLogin before hiding stops the close handler from sending them a
                        // second time.
                        CICLoginPayload pl = new CICLoginPayload();
                        pl.ValidLogin = false;
                        pl.EmployeeID = this.EmployeeID;
                        pl.LoginGUID = _PasswordBoxGUID;
                        _correctLogin = true;
                        WindowState = PopupWindowState.Hidden;
                        _EventAggregator.GetEvent<CICLoginProcessedEvent>().Publish(pl);
                        _EventAggregator.GetEvent<CICLoginCancel>().Publish(_PasswordBoxGUID);
            
                    },
                    param =>
                    {
                        return true;
                    });
                }
                return _CancelCommand;
            }
        }

        private string _CICErrorMessage;
        public string CICErrorMessage
        {
            get { return _CICErrorMessage; }
            set 
            { 
                _CICErrorMessage = value;
                OnPropertyChanged("CICErrorMessage");
            }
        }
        private string _Code;
        public string Code
        {
            get { return _Code; }
            set 
            { 
                _Code= value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                OnPropertyChanged("CurrentFont");
                OnPropertyChanged("Advanced");
            }
        }
        /// <summary>
        /// Codes judged Advanced are shown in WingDings and others in Arial. Code's setter raises
        /// CurrentFont and Advanced, so both are re-read whenever Code changes.
        /// </summary>
        public System.Windows.Media.FontFamily CurrentFont
        {
            get
            {
                if (Advanced)
                {
                    return new System.Windows.Media.FontFamily("WingDings");
                }
                else
                    return new System.Windows.Media.FontFamily("Arial");
            }
        }
        /// <summary>
        /// True when Code contains any of ~ @ # $ % ^ &amp;; for example, "AB#1" is Advanced and
        /// "AB1" is not. A null Code is first replaced with the empty string through the setter.
        /// </summary>
        public bool Advanced
        {
            get
            {
                if (Code == null) Code = "";
                string s = Code.ToUpper();
                if (s.Contains("~") || s.Contains("@") || s.Contains("#") || s.Contains("$") || s.Contains("%") || s.Contains("^") || s.Contains("&"))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Assigned in the constructor; setting it raises no change notification.
        /// </summary>
        private string _PasswordBoxGUID;
        public string PasswordBoxGUID
        {
            get { return _PasswordBoxGUID; }
            set {_PasswordBoxGUID = value;}
        }
        private string _EmployeeID;
        public string EmployeeID
        {
            get { return _EmployeeID; }
            set
            {
                _EmployeeID = value;
                OnPropertyChanged("EmployeeID");
            }
        }

      
        #endregion

        #region Public Methods

        /// <summary>
        /// Detaching the handler means that closing or showing the popup after disposal publishes
        /// nothing from this view model.
        /// </summary>
        public void Dispose()
        {
            PropertyChanged -= PriraVikEmployeeVerificationPopupViewModel_PropertyChanged;
        }
    }
    #endregion
}
