/*
 * Builds the login popup's state and carries out its login and cancel commands. The constructor
 * chooses one registered IAuthorize instance by its type name and copies that provider's extra
 * login fields into an editable list. AuthenticateCommand reads the user name, the password copied
 * from the PasswordBox parameter, LoginType and those fields, then calls one provider. Outcomes
 * leave only as event-aggregator events and WindowState changes. A PropertyChanged handler watches
 * WindowState and moves keyboard focus between the user and password fields.
 */
using System;
using System.Linq;
using System.Security;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;

using PriraVik.Desktop.Client.Views;
using PriraVik.Desktop.Client.Events;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// Login popup. A normal login uses the IAuthorize provider named in settings, while the
    /// "PriraVik" login type uses PriraVikAuthenticationProvider instead. Unlike the other popups, it
    /// starts centered on screen.
    /// </summary>
    public class AuthenticationViewModel : PopupViewModelBase, IAuthenticationViewModel
    {
        #region field

        private IEventAggregator _eventAggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        /// <summary>
        /// Set in LoadAuthenticationProvider to the registered provider whose type name matches the
        /// setting; it is not assigned there when no name matches.
        /// </summary>
        private IAuthorize _authorizationProvider;
        /// <summary>
        /// Filled with a copy of the PasswordBox's SecurePassword, so clearing the box afterwards
        /// leaves this value intact.
        /// </summary>
        private SecureString _password;
        private string _userName;
        /// <summary>
        /// The first entry is the default LoginType. "PriraVik" is matched after trimming and
        /// upper-casing, so its case does not matter.
        /// </summary>
        private string[] _UserTypes = new string[] {"User","PriraVik"};
        /// <summary>
        /// One entry per distinct name from the provider's AdditionalRequiredInformation; the
        /// Name/Value pairs become the dictionary passed with every login attempt.
        /// </summary>
        private List<AddlLoginInformation> _AdditionalLoginInformation;
        private string _LoginType;
        /// <summary>
        /// Read by the view; code clears both focus flags before raising one, so the view sees a
        /// false-to-true change.
        /// </summary>
        private bool _FocusUser;
        private bool _FocusPassword;
        private string _Message;

        // commands
        private RelayCommand _CancelCommand;
        private RelayCommand _AuthenticateCommand;
        #endregion field

        #region Properties

		/// <summary>
		/// Read on every login attempt to choose between the configured provider and
		/// PriraVikAuthenticationProvider.
		/// </summary>
		public string LoginType
		{
			get { return _LoginType; }
			set
			{
				_LoginType = value; 
				OnPropertyChanged("LoginType"); 
			}
		}
		public String[] UserTypes
		{
			get { return _UserTypes; }
			set
			{
				_UserTypes = value; 
				OnPropertyChanged("UserTypes"); 
			}
		}
		public List<AddlLoginInformation> AdditionalLoginInformation
		{
			get { return _AdditionalLoginInformation; }
			set
			{
				_AdditionalLoginInformation = value; 
				OnPropertyChanged("AdditionalLoginInformation"); 
			}
		}

		public bool FocusUser
		{
			get { return _FocusUser; }
			set	{ _FocusUser = value; OnPropertyChanged("FocusUser"); }
		}

		public bool FocusPassword
		{
			get { return _FocusPassword; }
			set	{ _FocusPassword = value; OnPropertyChanged("FocusPassword"); }
		}

        public SecureString Password
        {
            get { return _password; }
            set { _password = value; OnPropertyChanged("Password"); }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; OnPropertyChanged("UserName"); }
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
        #endregion

        #region Constructor

		public AuthenticationViewModel(IAuthenticationView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view,container,"Authentication Required","Shell", "AuthenticationRequired", PopupWindowState.CenterOnScreeen)
        {
            _container = container;
            _eventAggregator = eventaggregator;
            _logger = logger;

            // Runs before the field list is built, because that list is read from the provider
            // chosen here.
            LoadAuthenticationProvider();
			FocusPassword = false;
			FocusUser = false;
			_AdditionalLoginInformation = new List<AddlLoginInformation>();
			// The first user type ("User") is not "PRIRAVIK" after trimming and upper-casing, so
			// logins go to the configured provider until the user picks the other type.
			_LoginType = UserTypes[0];

			if (_authorizationProvider.AdditionalRequiredInformation() != null)
			{
				foreach (KeyValuePair<string, string> info in _authorizationProvider.AdditionalRequiredInformation())
				{
					// Skips names already added, so a provider that lists the same name twice gets
					// one field, holding the first value.
					if (_AdditionalLoginInformation.Where(k => k.Name == info.Key).Count() < 1)
						_AdditionalLoginInformation.Add(new AddlLoginInformation(info.Key, info.Value));
				}
			}
			
			// Dispose removes this subscription.
			base.PropertyChanged += AuthenticationViewModel_PropertyChanged;
        }

        public void Dispose()
        {
			base.PropertyChanged -= this.AuthenticationViewModel_PropertyChanged;

			// The list is emptied before the property is set to null, so anything still holding
			// the same list instance sees it empty.
			if (_AdditionalLoginInformation != null)
				_AdditionalLoginInformation.Clear();
			AdditionalLoginInformation = null;
        }

        #endregion Constructor

        #region methodsProperties

		/// <summary>
        /// Load the Authentication provider
        /// </summary>
        private void LoadAuthenticationProvider()
        {
            // get the authentication provider from the settings
            ISettingsProvider settingsprovider = this._container.Resolve<ISettingsProvider>();
            AuthenticationSettings authSettings = new AuthenticationSettings(settingsprovider, this._container);
			// Settings are loaded with this machine's name, so the provider setting can differ
			// from one machine to another.
			authSettings.Load(SettingsImplementationLevel.FederatedRegionForTerminator, Environment.MachineName);
            // The value stored under this settings key is compared as a full type name with each
            // provider's GetType().ToString().
            string providerFullPath = authSettings.GetSettingItem("E79D3608-B105-47C3-8062-551734243B2E").Value; 
                        
            IEnumerable<IAuthorize> providers = this._container.ResolveAll<IAuthorize>();
            foreach (IAuthorize provider in providers)
            {
                // There is no break, so if several registered providers share the type name, the
                // last one enumerated is kept.
                if(provider.GetType().ToString() == providerFullPath)
                    _authorizationProvider = provider;
            }
        }

        #endregion methodsProperties

        #region Events


		private void AuthenticationViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// CenterOnScreeen is the state used to show the popup, so showing it puts focus on the
			// user name; every other state moves focus to the password.
			if (e.PropertyName == "WindowState")
			{
				if (this.WindowState == PopupWindowState.CenterOnScreeen)
				{
					this.FocusPassword = false;
					this.FocusUser = true;
				}
				else
				{
					this.FocusUser = false;
					this.FocusPassword = true;
				}
			}
		}
        #endregion Events

        #region Icommands

		/// <summary>
		/// Mutable so the view can edit each extra field's Value; names come from the provider's
		/// keys.
		/// </summary>
		public class AddlLoginInformation
		{
			public string Name { get; set; }
			public string Value { get; set; }

			public AddlLoginInformation(string name = "", string value = "")
			{
				Name = name;
				Value = value;
			}
		}

		/// <summary>
		/// ICommand to close the authentication popup
		/// </summary>
		public ICommand CancelCommand
		{
			get
			{
				if (_CancelCommand == null)
				{
					// Publishes AuthenticationCanceled before closing, then copies and clears any
					// password left in the PasswordBox, so the box is empty next time the popup is
					// shown.
					_CancelCommand = new RelayCommand(param =>
					{
						try
						{
							this.FocusPassword = false;
							this.FocusUser = false;
							this.Message = "";
							_eventAggregator.GetEvent<AuthenticationCanceled>().Publish("Cancel Login");
							this.WindowState = PopupWindowState.Closed;

							// The parameter is a PasswordBox only when the view passes one; any
							// other parameter leaves Password unchanged.
							if (param is PasswordBox)
							{
								this.Password = ((PasswordBox)param).SecurePassword.Copy();
								((PasswordBox)param).Clear();
							}
							this.FocusUser = true;
						}
						catch (Exception)
						{
						}
					},
					param => true);
				}

				return _CancelCommand;
			}
		}

		/// <summary>
		/// Both flags drop first so FocusUser goes from false to true, and the view sees the change
		/// even if it was already true.
		/// </summary>
		public void FocusUserItem()
		{
			FocusPassword = false;
			FocusUser = false;
			FocusUser = true;
		}


		/// <summary>
        /// ICommand to authenticate a user using the provider loaded from the configuration file
        /// </summary>
        public ICommand AuthenticateCommand
        {
            get
            {
                if (_AuthenticateCommand == null)
                {
                    _AuthenticateCommand = new RelayCommand(param =>
                    {
                        try
						{
							// Clears the previous failure text before a new attempt.
							this.Message = "";
							OnPropertyChanged("Message");

							this.FocusPassword = false;
							this.FocusUser = false;

							// Matched by ApplicationWaitCompleted both after the result is handled
							// and in the catch, so the wait indicator ends on either path.
							_eventAggregator.GetEvent<ApplicationWaitStarted>().Publish("Login Started");

							if (param is PasswordBox)
							{
								this.Password = ((PasswordBox)param).SecurePassword.Copy();
								((PasswordBox)param).Clear();
							}

							var providers = this._container.ResolveAll<IAuthorize>().ToList();

							Dictionary<string, string> LoginInformation = new Dictionary<string, string>();

							// Copies the editable fields into the name/value dictionary that the
							// providers receive.
							foreach (AddlLoginInformation addlinfo in AdditionalLoginInformation)
							{
								LoginInformation.Add(addlinfo.Name, addlinfo.Value);
							}
							UserAuthenticationResults authResults = new UserAuthenticationResults();

							// Trimmed, upper-cased comparison: " priravik " selects
							// PriraVikAuthenticationProvider; "User" or any other value goes to
							// the provider chosen from settings.
							if (LoginType.ToUpper().Trim() == "PRIRAVIK")
							{
								// A new provider instance is built from the container for each
								// attempt.
								PriraVikAuthenticationProvider priravikLogin = new PriraVikAuthenticationProvider(_container);
								authResults = priravikLogin.AuthenticateUser(this.UserName,this.Password,LoginInformation);
							}
							else
							{
								authResults = this._authorizationProvider.AuthenticateUser(this.UserName, this.Password,LoginInformation);
							}

							// On success the user object is published before the popup closes; on
							// failure the provider's message is shown.
							if (authResults.Authenicated)
							{
								this._eventAggregator.GetEvent<AuthenticationCompleted>().Publish(authResults.User);
								this.WindowState = PopupWindowState.Closed;
								this.FocusUser = true;
							}
							else
							{
								this.Message = authResults.Message;
								FocusPassword = true;
							}
							_eventAggregator.GetEvent<ApplicationWaitCompleted>().Publish("Login Completed");
                      
							// Re-showing at CenterOnScreeen after a failure runs the focus
							// handler, which clears FocusPassword and sets FocusUser, so the user
							// name field ends up focused rather than the password.
							if (!authResults.Authenicated)
								this.WindowState = PopupWindowState.CenterOnScreeen;

						}
						catch(Exception ex)
						{
							// Any exception ends the wait state and is then shown as a "Login
							// Error" message carrying the exception text.
							PriraVik.Client.Infrastructure.Message msg = new PriraVik.Client.Infrastructure.Message();
							msg.Title = "Login Error";
							msg.MessageContents = ex.Message.ToString();
							_eventAggregator.GetEvent<ApplicationWaitCompleted>().Publish("Login Completed");
							_eventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
						}
                   },
                    param => true);
                }

                return _AuthenticateCommand;
            }
        }

        #endregion ICommand
    }
}
