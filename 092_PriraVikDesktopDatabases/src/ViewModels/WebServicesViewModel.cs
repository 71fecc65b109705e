/*
 * Manages a popup list of web service account credentials. It loads the accounts for the selected
 * global, user or group scope on a background worker, and wraps each row in a DatabaseItem
 * together with its owner name and edit right. One account at a time is edited through flat
 * bindable fields, which CurrentItem packs into and unpacks from a WebServicesUserCredentials; the
 * resolved account provider then inserts, updates or deletes it. Slow work (loads, dialogs, city
 * lookups, meter creation) runs in DoWork, and its results are applied in RunWorkerCompleted.
 * LoadItems and LoadSenders share LoadingDatabase and _ReloadPending, so a list load asked for
 * mid-load runs once afterwards. Aggregator events feed import progress, sender changes, sender
 * prefill and billing addresses into the form.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Data.SQLProvider;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using BackgroundWorker = System.ComponentModel.BackgroundWorker;
using PriraVik.BusinessObjects;
using Sender = PriraVik.BusinessObjects.Sender;
using State = PriraVik.BusinessObjects.State;
using Country = PriraVik.BusinessObjects.Country;
using City = PriraVik.BusinessObjects.City;
using MeterReply = PriraVik.Client.Infrastructure.Transaction.MeterReply;
using WebServiceSettings = PriraVik.BusinessObjects.WebServiceSettings;
using MeterRequest = PriraVik.BusinessObjects.MeterRequest;
using System.Linq;

namespace PriraVik.Desktop.Databases.ViewModels
	{
	/// <summary>
	/// Popup view model for the account list and entry form; the base class gets the title and keys
	/// passed in the constructor and starts Closed.
	/// </summary>
	public class WebServicesViewModel : PopupViewModelBase, IWebServicesViewModel
		{

		#region Private Variables

		private IEventAggregator _eventaggregator;
		private IUnityContainer _container;
		private ILogger _logger;
		private IUserSecurityPermissions _securityRegistry;
		/// <summary>
		/// Job id of the import this form started; ImportComplete, EnableImport and
		/// UpdateImportMessage ignore events that carry any other id.
		/// </summary>
		private string _ImportGUID;
		/// <summary>
		/// DatabaseItem.ID of the row being edited; AddCommand uses it to find that row in Items
		/// and replace it. ClearEntry resets it to null.
		/// </summary>
		private string _EditingID;
		/// <summary>
		/// Database key of the account being edited; AddCommand copies it onto the record before
		/// Update, because the CurrentItem getter builds a record without a key.
		/// </summary>
		private int? _EditID;
		/// <summary>
		/// Job id for one meter creation; it is handed to the meter provider and used to close that
		/// job's status dialog.
		/// </summary>
		private string _createGUID;
		/// <summary>
		/// Re-resolved from the container before each load, save and delete rather than kept from
		/// the constructor.
		/// </summary>
		private IWebServiceAccountProvider _Database;
		/// <summary>
		/// Set only in the constructor, depending on whether ICityService resolves; while false,
		/// LookupCitySate does nothing past its early checks.
		/// </summary>
		private bool _CityServiceEnabled;
		private ICityService _CityService;
		/// <summary>
		/// Every state from the location provider; LoadStateList filters it down to the current
		/// country, so it must be loaded before the first Country assignment.
		/// </summary>
		private List<State> _FullStateList;
		/// <summary>
		/// Set when LoadItems is called while LoadingDatabase is true. The completion handlers of
		/// both LoadItems and LoadSenders clear it and run LoadItems once more, so several deferred
		/// requests collapse into one reload.
		/// </summary>
		private bool _ReloadPending;

		#endregion

		#region Properties

		/// <summary>
		/// True in add mode and false while an existing row is being edited; AddCommand reads it to
		/// choose between Insert and Update.
		/// </summary>
		private bool _CanEditName = true;

		/// <summary>
		/// Button text that switches between "Add" and "Update" to match _CanEditName.
		/// </summary>
		private string _AddCommandButtonName = "Add";
		/// <summary>
		/// Shows the gateway field only for the Gateway server type; the ServerType setter and
		/// ClearEntry keep it in step.
		/// </summary>
		public bool GatewayVisible
			{
			get { return _GatewayVisible; }
			set
				{
				_GatewayVisible = value;
				OnPropertyChanged("GatewayVisible");
				}
			}

		private bool _GatewayVisible = false;
		/// <summary>
		/// Options for ServerType, filled in the constructor in the order Production, Test,
		/// Gateway.
		/// </summary>
		public List<ServerType> ServerTypes { get; set; }

		private ServerType _ServerType;
		/// <summary>
		/// Picking Test runs SetTestMeter, which clears the form and fills sample values.
		/// ClearEntry writes _ServerType directly instead of this setter, because going through the
		/// setter with Test would call SetTestMeter, which calls ClearEntry again.
		/// </summary>
		public ServerType ServerType
			{
			get { return _ServerType; }
			set
				{
				_ServerType = value;
				OnPropertyChanged("ServerType");
				if (_ServerType == ServerType.Test) SetTestMeter();
				if (value == ServerType.Gateway)
					GatewayVisible = true;
				else
					GatewayVisible = false;
				}
			}

		/// <summary>
		/// Handler for CreateWebServicesEvent. It turns a sender into an unsaved account and loads
		/// it into the form; a null sender only clears the form. The worker just sleeps 40 ms, so
		/// that IDFocused goes false now and true on completion, in the same callback that fills
		/// the fields through CurrentItem.
		/// </summary>
		public void PopulateSender(Sender s)
			{
			ClearEntry(false);
			if (s != null)
				{
				var tempAccount = new WebServicesUserCredentials();
				tempAccount.Account = s.AccountNumber;
				tempAccount.Address = new Address();
				tempAccount.Address.Address1 = s.Address1;
				tempAccount.Address.Address2 = s.Address2;
				tempAccount.Address.City = s.City;
				tempAccount.Address.Company = s.Company;
				tempAccount.Address.Contact = s.Contact;
				tempAccount.Address.Country = s.Country;
				tempAccount.Address.PostalCode = s.PostalCode;
				tempAccount.Address.Residential = s.Residential;
				tempAccount.Address.State = s.State;
				tempAccount.PhoneNumber = s.PhoneNumber;
				tempAccount.Email = s.Email;
				IDFocused = false;
				BackgroundWorker w = new BackgroundWorker();
				w.WorkerReportsProgress = true;
				w.WorkerSupportsCancellation = false;

				w.DoWork += delegate (object s1, DoWorkEventArgs args)
				{
				Thread.Sleep(40);
				};

				w.RunWorkerCompleted += delegate (object s1, RunWorkerCompletedEventArgs args)
				{
				IDFocused = true;
				CurrentItem = tempAccount;
				};
				w.RunWorkerAsync();
				}
			}

		/// <summary>
		/// The first entry is always the "Select Sender" placeholder added by LoadSenders;
		/// ClearEntry selects index 0.
		/// </summary>
		private ObservableCollection<Sender> _Senders;
		public ObservableCollection<Sender> Senders
			{
			get { return _Senders; }
			set
				{
				_Senders = value;
				OnPropertyChanged("Senders");
				}
			}

		/// <summary>
		/// Copied into a saved record only when ServerType is Gateway; CurrentItem stores an empty
		/// string otherwise.
		/// </summary>
		private string _Gateway;
		public string Gateway
			{
			get { return _Gateway; }
			set
				{
				_Gateway = value;
				OnPropertyChanged("Gateway");
				}
			}

		private Sender _SelectedSender;
		/// <summary>
		/// Copies the chosen sender into the form fields; null leaves the fields as they are.
		/// SetCountry must come before SetState, because the Country setter rebuilds the state list
		/// and resets State.
		/// </summary>
		public Sender SelectedSender
			{
			get { return _SelectedSender; }
			set
				{
				_SelectedSender = value;
				OnPropertyChanged("SelectedSender");
				if (_SelectedSender != null)
					{
					AccountNumber = value.AccountNumber;
					Address1 = value.Address1;
					Address2 = value.Address2;
					City = value.City;
					Contact = value.Contact;
					Company = value.Company;
					SetCountry(value.Country);
					SetState(value.State);
					EmailAddress = value.Email.Address;
					PhoneNumber = value.PhoneNumber.PhoneNumber;
					PhoneNumberExtension = value.PhoneNumber.Extension;
					PostalCode = value.PostalCode;
					Residential = value.Residential;
					}
				}
			}

		#endregion

		#region Commands

		private RelayCommand _CloseCommand;
		public ICommand CloseCommand
			{
			get
				{
				if (_CloseCommand == null)
					{
					// Only switches the popup's window state; nothing is saved or cleared.
					_CloseCommand = new RelayCommand((param) => { this.WindowState = PopupWindowState.Closed; }, (param) => true);
					}
				return _CloseCommand;
				}
			}

		private RelayCommand _CountryCommand;
		public ICommand CountryCommand
			{
			get
				{
				if (_CountryCommand == null)
					{
					// Runs the country lookup service on a worker and applies the chosen code on
					// completion. lookup starts out Canceled, so a throwing or null lookup leaves
					// Country unchanged.
					_CountryCommand = new RelayCommand((param) =>
					{
					BackgroundWorker w = new BackgroundWorker();
					w.WorkerReportsProgress = true;
					w.WorkerSupportsCancellation = false;
					var lookup = new CountryLookupInformation();
					lookup.Canceled = true;

					w.DoWork += delegate (object s, DoWorkEventArgs args)
					{
					var countryLookup = _container.Resolve<ICountryLookupService>();
					lookup = countryLookup.FindCountry();
					};

					w.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
					{
					if (lookup != null && !lookup.Canceled)
						{
						SetCountry(lookup.CountryCode);
						}
					};
					w.RunWorkerAsync();
					}, (param) => true);
					}
				return _CountryCommand;
				}
			}

		#endregion

		#region Constructors

		/// <summary>
		/// The order matters. Countries and states must exist before ClearEntry, which picks the US
		/// country and the empty-code state. The first LoadItems returns early because no scope is
		/// selected yet; the scoped load starts when PopulateUserGroupList assigns
		/// SelectedSecuredList, whose setter calls LoadItems and ClearEntry. LoadSenders reads
		/// SecuredSourceList, so it must follow PopulateUserGroupList.
		/// </summary>
		public WebServicesViewModel(IWebServices view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Web Service Accounts", "Databases", "WebServiceAccountsViewModel", PopupWindowState.Closed)
			{
			this._securityRegistry = securityRegistry;
			_container = container;
			_eventaggregator = eventaggregator;
			_logger = logger;
			Items = new ObservableCollection<DatabaseItem>();

			//Server Types
			ServerTypes = new List<ServerType>();
			ServerTypes.Add(ServerType.Production);
			ServerTypes.Add(ServerType.Test);
			ServerTypes.Add(ServerType.Gateway);

			// A failed resolve only turns off city lookups rather than aborting construction.
			try
				{
				_CityService = _container.Resolve<ICityService>();
				_CityServiceEnabled = true;
				}
			catch (Exception)
				{
				_CityServiceEnabled = false;
				}

			// Sets the backing field without a notification; LoadStateList sets the property
			// properly once it knows whether the country has states.
			_StateEditable = true;
			// Throws if the location provider is missing, which makes the constructor fail.
			LoadCountryList();
			// LoadStateList filters by the current Country, which LoadCountryList has just set to
			// US.
			LoadStateList("US");

			_eventaggregator.GetEvent<QuickLinksClosed>().Publish("webservices");
			_eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
			_eventaggregator.GetEvent<CreateWebServicesEvent>().Subscribe(PopulateSender);
			_eventaggregator.GetEvent<BillingAddressEvent>().Subscribe(PopulateBillingAddress);

			Senders = new ObservableCollection<Sender>();
			// SelectedSecuredList is still null here, so this call resolves the provider, sets
			// CanAdd false and returns.
			LoadItems();
			ClearEntry(false);
			PopulateUserGroupList();
			LoadSenders();
			ClearEntry(false);

			_eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(DatabaseUpdates);
			// Only reports a missing meter provider; the form still opens.
			WebServiceMeterProviderFound();
			_eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
			_eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
			_eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
			}

		#endregion

		#region City Names for Autocomplete

		private List<City> _CityNames;
		public List<City> CityNames
			{
			get { return _CityNames; }
			set
				{
				_CityNames = value;
				OnPropertyChanged("CityNames");
				}
			}


		/// <summary>
		/// Fills CityNames for the current country and postal code. The state comes from the first
		/// match; City comes from the first entry unless originalCity is non-blank. For US, BR, MX
		/// or CA with no postal code it clears the list and city and returns. With more than one
		/// match, a "[Select City]" entry carrying the first match's state is put at the front.
		/// Example: two matches give three entries, and City becomes "[Select City]" unless
		/// originalCity is set.
		/// </summary>
		public void LookupCitySate(string originalCity = "")
			{

			try
				{
				string country = "";
				string postalCode = PostalCode;
				// PostalCode may be null before the form is filled; the length test and the search
				// criteria both need a string.
				if (postalCode == null) postalCode = "";
				if (_Country != null && _Country.Code != null) country = _Country.Code;

				string upperCountry = country.ToUpper();

				// The country code is upper-cased first, so "us" is treated like "US".
				if ((upperCountry == "US" || upperCountry == "BR" || upperCountry == "MX" || upperCountry == "CA") && (postalCode == null || postalCode.Length < 1))
					{
					CityNames = new List<City>();
					City = "";

					return;
					}

				if (_CityServiceEnabled)
					{
					BackgroundWorker w = new BackgroundWorker();
					w.WorkerReportsProgress = true;
					w.WorkerSupportsCancellation = true;
					var criteria = new CitySearchCriteria();
					criteria.CountryCode = country;
					criteria.PostalCode = postalCode;

					var results = new List<City>();
					City defaultCity = null;


					w.DoWork += delegate (object s, DoWorkEventArgs args)
					{
					try
						{
						results = _CityService.Get(criteria);
						// A single match is used as is, so City becomes that city's name on
						// completion.
						if (results.Count > 1)
							{
							defaultCity = new PriraVik.BusinessObjects.City();
							defaultCity.CountryCode = country;
							defaultCity.StateCode = results[0].StateCode;
							defaultCity.StateID = results[0].StateID;
							defaultCity.StateName = results[0].StateName;
							defaultCity.CityName = "[Select City]";
							results.Insert(0, defaultCity);
							}
						}
					catch (Exception e)
						{
						Message newMessage = new Message() { Title = "City/State Lookup Error", MessageContents = e.Message.ToString() };
						_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(newMessage);
						}
					};
					// Runs after the search, so any City value set in the meantime is overwritten
					// here by the first entry or by originalCity.
					w.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
					{
					CityNames = results;
					if (CityNames.Count > 0)
						{
						if (CityNames[0].StateCode != "")
							{
							SetState(CityNames[0].StateCode);
							}
						City = CityNames[0].CityName;
						}

					if (originalCity != null && originalCity.Trim() != "") City = originalCity;

					OnPropertyChanged("CityNames");
					};

					w.RunWorkerAsync();
					}
				}
			catch (Exception)
				{
				}
			}

		#endregion

		#region Import Message

		/// <summary>
		/// Only the status of this form's own import is shown. The message is assigned through the
		/// application dispatcher, so the bound property changes on the UI thread whichever thread
		/// publishes the update.
		/// </summary>
		private void UpdateImportMessage(ImportStatusUpdatePayload p)
			{
			if (p != null && p.JobID == _ImportGUID)
				{
				Application.Current.Dispatcher.BeginInvoke((Action)(() =>
				{
				ImportMessage = p.Message;
				}), null);
				}
			}

		/// <summary>
		/// Marks this form's import as running when ImportStarted carries its job id.
		/// </summary>
		private void EnableImport(string id)
			{
			if (_ImportGUID == id)
				{
				ImportMessage = "Import Started.";
				ImportInProgress = true;
				}
			}

		/// <summary>
		/// Resets the message and the flag whatever id is passed.
		/// </summary>
		private void DisableImport(string id)
			{
			ImportMessage = "";
			ImportInProgress = false;
			}

		private string _ImportMessage;
		public string ImportMessage
			{
			get { return _ImportMessage; }
			set
				{
				_ImportMessage = value;
				this.OnPropertyChanged("ImportMessage");
				}
			}

		private bool _ImportInProgress;
		public bool ImportInProgress
			{
			get { return _ImportInProgress; }
			set
				{
				_ImportInProgress = value;
				this.OnPropertyChanged("ImportInProgress");
				}
			}

		#endregion

		#region Cancel Import

		/// <summary>
		/// Publishes both a cancel for the import job and a close for its status dialog, each keyed
		/// by _ImportGUID, which is null until ImportCommand has run.
		/// </summary>
		private RelayCommand _CancelImportCommand;
		public ICommand CancelImportCommand
			{
			get
				{
				if (_CancelImportCommand == null)
					{
					_CancelImportCommand = new RelayCommand((param) =>
					{
					_eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
					_eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });
					}, (param) => true);
					}
				return _CancelImportCommand;
				}
			}

		#endregion

		#region Database Listener

		/// <summary>
		/// Only changes to the "SENDER" database reload the sender list; every other database name
		/// is ignored.
		/// </summary>
		private void DatabaseUpdates(DatabaseUpdatePayload d)
			{
			if (d != null && d.DatabaseName == "SENDER")
				{
				LoadSenders();
				}
			}

		/// <summary>
		/// Rebuilds Senders for the current scope. The list is cleared and the placeholder added at
		/// once; the loaded senders are appended on completion. The user id is the last User entry
		/// in SecuredSourceList, and every Group entry adds its id. Unlike LoadItems, it does not
		/// check LoadingDatabase before starting.
		/// </summary>
		private void LoadSenders()
			{
			var _senders = _container.Resolve<ISenderProvider>();
			if (_senders != null)
				{
				int? users;

				BackgroundWorker w = new BackgroundWorker();
				w.WorkerReportsProgress = true;
				w.WorkerSupportsCancellation = true;
				Senders.Clear();

				var se = new PriraVik.BusinessObjects.Sender();
				se.Name = "Select Sender";
				Senders.Add(se);


				users = null;


				List<int> groups = new List<int>();

				// If SecuredSourceList has several User entries, the last one wins.
				foreach (var k in SecuredSourceList)
					{
					if (k.SelectedType == DatabaseTypes.User)
						users = k.ID;
					else if (k.SelectedType == DatabaseTypes.Group)
						groups.Add(k.ID);
					}

				var items = new List<PriraVik.BusinessObjects.Sender>();

				LoadingDatabase = true;

				w.DoWork += delegate (object s, DoWorkEventArgs args)
				{
				items = _senders.Get(users, groups, true);
				};

				// Runs on the UI thread, so Senders can be changed here; any deferred account
				// reload starts after the senders are in.
				w.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
				{
				foreach (var i in items)
					{
					Senders.Add(i);
					}

				LoadingDatabase = false;
				if (_ReloadPending)
					{
					_ReloadPending = false;
					LoadItems();
					}
				};
				w.RunWorkerAsync();

				}
			}

		/// <summary>
		/// Loads the countries and the full state list, puts a "Select Country" entry with an empty
		/// code first and selects US. _FullStateList must be assigned before SetCountry, because
		/// the Country setter filters it. Any failure is rethrown with the missing-provider text in
		/// front of the original message.
		/// </summary>
		private void LoadCountryList()
			{
			try
				{
				var _locations = _container.Resolve<ILocationProvider>();
				if (_locations == null) throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");
				Countries = _locations.Country_Get();
				Countries.Insert(0, new BusinessObjects.Country() { Code = "", Name = "Select Country", ZipCityLookup = false });
				_FullStateList = _locations.State_Get();
				SetCountry("US");
				}
			catch (Exception ex)
				{
				throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.\n\n" + ex.Message.ToString());
				}
			}

		#endregion

		#region Load Items and User List

		/// <summary>
		/// Scopes the current user can see (global, user, groups), built by DatabaseSecurity; the
		/// loaders, owner names and save paths all read it.
		/// </summary>
		private ObservableCollection<DatabaseType> _SecuredSourceList;
		public ObservableCollection<DatabaseType> SecuredSourceList
			{
			get { return _SecuredSourceList; }
			set
				{
				_SecuredSourceList = value;
				this.OnPropertyChanged("SecuredSourceList");
				}
			}

		private DatabaseType _SelectedSecuredList;
		public DatabaseType SelectedSecuredList
			{
			get { return _SelectedSecuredList; }
			// Every change of scope reloads the list and resets the form to add mode.
			set
				{
				_SelectedSecuredList = value;
				this.OnPropertyChanged("SelectedSecuredList");
				LoadItems();
				ClearEntry(false);
				}
			}

		/// <summary>
		/// Assumes the security list has at least one entry; index 0 throws on an empty list.
		/// Selecting the entry starts LoadItems through the setter.
		/// </summary>
		private void PopulateUserGroupList(IUser u = null)
			{
			SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_container, u);
			SelectedSecuredList = SecuredSourceList[0];
			}

		/// <summary>
		/// Reloads the list only when the finished import is this form's own.
		/// </summary>
		private void ImportComplete(string id)
			{
			if (id == _ImportGUID)
				{
				LoadItems();
				ImportInProgress = false;
				}
			}

		private void LoadItems(string loadingID = "")
			{
			// A load requested while another load is running is queued and runs when that load
			// completes. LoadSenders sets the same flag.
			if (LoadingDatabase)
				{
				CanAdd = false;
				_ReloadPending = true;
				return;
				}

			// Adding stays off until the security check below has run; the provider-missing and
			// no-scope exits leave it off.
			CanAdd = false;

			// A missing provider shows a message and leaves the list and the busy flag untouched.
			_Database = _container.Resolve<IWebServiceAccountProvider>();
			if (_Database == null)
				{
				Message m = new Message();
				m.MessageContents = "The data provider could not be found.  Please verify that the module exists in the framework.";
				m.Title = "Data Provider Missing?";
				_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
				return;
				}

			if (SelectedSecuredList == null) { return; }

			var ids = this.SecuredSourceList.ToList();

			// Works out the add and edit rights for the selected scope, plus the user id and
			// groups that the GlobalUserGroup query uses.
			var sItem = DatabaseSecurity.GetItemSecurity(_container, "WebServicesAdmin_31DDBC9E2F76_", SelectedSecuredList, ids);
			CanEdit = sItem.CanEdit;
			CanAdd = sItem.CanAdd;

			// Items is emptied before the worker starts, so the list stays empty until the
			// completion handler fills it.
			Items.Clear();

			BackgroundWorker w = new BackgroundWorker();
			w.WorkerReportsProgress = true;
			w.WorkerSupportsCancellation = true;

			List<WebServicesUserCredentials> items = new List<WebServicesUserCredentials>();

			LoadingDatabase = true;
			w.DoWork += delegate (object s, DoWorkEventArgs args)
			{
			// Query per scope. Global passes no user and no groups with true; GlobalUserGroup
			// passes the security result's user and groups with true; Group passes only the
			// selected group's id; User passes sItem.UserID rather than the selected entry's id.
			// Any other scope leaves items empty.
			switch (SelectedSecuredList.SelectedType)
				{
				case DatabaseTypes.Global:
					items = _Database.Get(null, new List<int>(), true);
					break;

				case DatabaseTypes.GlobalUserGroup:
					items = _Database.Get(sItem.UserID, sItem.Groups, true);
					break;

				case DatabaseTypes.Group:
					var g = new List<int>();
					g.Add(this._SelectedSecuredList.ID);
					items = _Database.Get(null, g, false);
					break;

				case DatabaseTypes.User:
					items = _Database.Get(sItem.UserID, new List<int>(), false);
					break;

				default:
					break;
				}
			};
			w.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
			{
			// A failed query is reported, and items keeps its initial empty list, so the loop
			// below adds nothing.
			if (args.Error != null)
				{
				Message loadError = new Message();
				loadError.MessageContents = args.Error.Message;
				loadError.Title = "Database Error";
				_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(loadError);
				}
			foreach (var x in items)
				{
				// The edit right is worked out per row from the scope and that row's own user and
				// group ids.
				var gc = sItem.GlobalUserGroupEditable(SelectedSecuredList.SelectedType, x.UserID, x.GroupID);
				// The owner label checks the user id first, then the group id; rows with neither
				// stay "Global". Example: a row with UserID 7 shows the DisplayName of the User
				// entry whose ID is 7, or "Illegal User Access" when no such entry exists.
				string owner = "Global";

				if (x.UserID != null)
					{
					if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == x.UserID.Value).Count() > 0)
						{
						owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == x.UserID.Value).ToList()[0].DisplayName;
						}
					else
						{
						owner = "Illegal User Access";
						}
					}
				else if (x.GroupID != null)
					{
					if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == x.GroupID.Value).Count() > 0)
						{
						owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == x.GroupID.Value).ToList()[0].DisplayName;
						}
					else
						{
						owner = "Illegal Group Access";
						}
					}

				var tempItem = new DatabaseItem(x, gc);
				tempItem.Owner = owner;
				Items.Add(tempItem);
				}

			// The busy flag is cleared before the deferred reload, since LoadItems would otherwise
			// just defer itself again.
			LoadingDatabase = false;
			if (_ReloadPending)
				{
				_ReloadPending = false;
				LoadItems();
				}
			};

			w.RunWorkerAsync();
			}

		private bool _CanEdit;
		public bool CanEdit
			{
			get { return this._CanEdit; }
			set
				{
				this._CanEdit = value;
				this.OnPropertyChanged("CanEdit");
				}
			}

		private bool _CanAdd;
		public bool CanAdd
			{
			get { return this._CanAdd; }
			set
				{
				this._CanAdd = value;
				this.OnPropertyChanged("CanAdd");
				}
			}

		/// <summary>
		/// Shared busy flag: LoadItems defers itself while it is set, and both loaders set it while
		/// their worker runs.
		/// </summary>
		private bool _LoadingDatabase;
		public bool LoadingDatabase
			{
			get
				{
				return _LoadingDatabase;
				}
			set
				{
				_LoadingDatabase = value;
				this.OnPropertyChanged("LoadingDatabase");
				}
			}

		/// <summary>
		/// Each row wraps a WebServicesUserCredentials in DatabaseItem.Item; export, edit,
		/// duplicate and delete read the record from there.
		/// </summary>
		private ObservableCollection<DatabaseItem> _Items;
		public ObservableCollection<DatabaseItem> Items
			{
			get { return _Items; }
			set
				{
				_Items = value;
				this.OnPropertyChanged("Items");
				}
			}

		#endregion

		#region Add Command

		public string AddCommandButtonName
			{
			get { return _AddCommandButtonName; }
			set
				{
				_AddCommandButtonName = value;
				this.OnPropertyChanged("AddCommandButtonName");
				}
			}

		public bool CanEditName
			{
			get { return _CanEditName; }
			set
				{
				_CanEditName = value;
				this.OnPropertyChanged("CanEditName");
				}
			}

		/// <summary>
		/// Builds an ImportEvent for this account type, scoped to the selected list.
		/// GlobalUserGroup imports into the first User entry and falls back to Global when there is
		/// none. The event's ImportGUID is remembered so that later import events can be matched to
		/// this form. Errors are swallowed silently.
		/// </summary>
		private RelayCommand _ImportCommand;
		public ICommand ImportCommand
			{
			get
				{
				if (_ImportCommand == null)
					{
					_ImportCommand = new RelayCommand((param) =>
					{
					ImportEvent ev;
					try
						{
						ev = new ImportEvent();
						ev.ImportDataType = typeof(WebServicesUserCredentials);
						ev.ImportableDatabase = "Web Service Accounts";
						ev.WaitForExitBlockingMessage = false;
						switch (_SelectedSecuredList.SelectedType)
							{
							case DatabaseTypes.Global:
								ev.GroupUserGlobal = ImportSecuirtyLevel.Global;
								break;

							case DatabaseTypes.GlobalUserGroup:
								if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Count() > 0)
									{
									ev.GroupUserGlobal = ImportSecuirtyLevel.User;
									ev.GroupUserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
									if (ev.GroupUserId == null) ev.GroupUserGlobal = ImportSecuirtyLevel.Global;
									}
								else
									{
									ev.GroupUserGlobal = ImportSecuirtyLevel.Global;
									}
								break;

							case DatabaseTypes.Group:
								ev.GroupUserGlobal = ImportSecuirtyLevel.Group;
								ev.GroupUserId = _SelectedSecuredList.ID;
								break;

							case DatabaseTypes.User:
								ev.GroupUserGlobal = ImportSecuirtyLevel.User;
								ev.GroupUserId = _SelectedSecuredList.ID;
								break;

							default:
								break;
							}
						// The account provider doubles as the import storage through
						// IImportableProvider.
						ev.StorageProvider = (IImportableProvider)_container.Resolve<IWebServiceAccountProvider>();
						_ImportGUID = ev.ImportGUID;
						_eventaggregator.GetEvent<ImportRequested>().Publish(ev);
						}
					catch (Exception ex)
						{
						string e = ex.Message.ToString();
						}
					});
					}
				return _ImportCommand;
				}
			}

		/// <summary>
		/// Exports the underlying records of every row currently listed, as an object list;
		/// filtering in the view does not affect it.
		/// </summary>
		private RelayCommand _ExportCommand;
		public ICommand ExportCommand
			{
			get
				{
				if (_ExportCommand == null)
					{
					_ExportCommand = new RelayCommand((param) =>
					{
					try
						{
						var items = new List<object>();
						foreach (var i in _Items)
							{
							items.Add(i.Item);
							}

						var ev = new ExportEvent();
						ev.DataTableToExport = null;
						ev.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
						ev.ExportType = typeof(WebServicesUserCredentials);
						ev.ItemsToExport = items;
						ev.ItemToExport = null;


						_eventaggregator.GetEvent<ExportRequested>().Publish(ev);
						}
					catch (Exception ex)
						{
						string e = ex.Message.ToString();
						}
					});
					}
				return _ExportCommand;
				}
			}

		/// <summary>
		/// Saves the form. Validation text stops the save and is shown. In add mode the record is
		/// inserted with an owner taken from the scope: User and GlobalUserGroup use the first User
		/// entry's id, and Group uses the selected id. The new row is then appended with the key
		/// the provider returned. In edit mode the record is updated and its row is replaced in
		/// place. Failures are shown as "Database Error".
		/// </summary>
		private RelayCommand _AddCommand;
		public ICommand AddCommand
			{
			get
				{
				if (_AddCommand == null)
					{
					_AddCommand = new RelayCommand((param) =>
					{
					try
						{
						if (CurrentItem.Validate(true).Length > 0)
							{
							Message M = new Message();
							M.MessageContents = CurrentItem.Validate(true);
							M.Title = "Invalid Entry";
							_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(M);
							return;
							}
						_Database = _container.Resolve<IWebServiceAccountProvider>();
						if (CanEditName)
							{
							int? UserID = null;
							int? GroupID = null;
							switch (_SelectedSecuredList.SelectedType)
								{
								case DatabaseTypes.Global:
									break;

								case DatabaseTypes.User:
								case DatabaseTypes.GlobalUserGroup:
									if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Count() > 0) UserID = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
									break;

								case DatabaseTypes.Group:
									GroupID = _SelectedSecuredList.ID;
									break;

								default:
									break;
								}

							// CurrentItem builds a new record on every read, so tempItem is the
							// one object that is both saved and shown in the row.
							var tempItem = CurrentItem;
							tempItem.DatabaseID = _Database.Insert(tempItem, UserID, GroupID);
							var d = new DatabaseItem(tempItem, true);
							if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
								{
								d.Owner = "User";
								}
							else
								{
								d.Owner = _SelectedSecuredList.Name;
								}

							Items.Add(d);
							}
						else
							{
							// If the edited row cannot be found, pos stays 0 and owner stays
							// empty, so the updated row is put at the top with a blank owner.
							var pos = 0;
							DatabaseItem d;
							var owner = "";

							var tempItem = CurrentItem;
							tempItem.DatabaseID = _EditID;
							_Database.Update(tempItem);
							try
								{
								pos = _Items.IndexOf(_Items.Single(k => k.ID == _EditingID));
								d = Items[pos];
								owner = d.Owner;
								Items.Remove(d);
								}
							catch (Exception) { }


							d = new DatabaseItem(tempItem, true);
							d.Owner = owner;
							Items.Insert(pos, d);
							}


						// Returns the form to add mode after both inserts and updates.
						ClearEntry(false);
						}
					catch (Exception ex)
						{
						Message m = new Message();
						m.MessageContents = ex.Message.ToString();
						m.Title = "Database Error";
						_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
						}
					});
					}
				return _AddCommand;
				}
			}

		/// <summary>
		/// Warns when the meter provider is missing. The local flag is set when the resolve returns
		/// null or throws, and a set flag raises the message.
		/// </summary>
		private void WebServiceMeterProviderFound()
			{
			string msg = "It appears that the Web Service provider is not installed or has been disabled in the module manager.  Please validate that the Web Services provider is installed.  `IWebServicesMeterCreate` could not be resolved.";
			bool found = false;
			try
				{
				var provider = _container.Resolve<IWebServicesMeterCreate>();
				if (provider == null)
					{
					found = true;
					}
				}
			catch (Exception)
				{
				found = true;
				}
			if (found)
				{
				var m = new Message() { Title = "Web Service Error", MessageContents = msg };
				_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
				}
			}

		/// <summary>
		/// Resets the form to add mode. ServerType and PostalCode are written through their backing
		/// fields with manual notifications, because their setters would run SetTestMeter and a
		/// city lookup. Selecting the placeholder sender comes before the field resets, so the
		/// fields it copies are blanked again. If the single US country lookup throws, the rest of
		/// the block is skipped by the catch.
		/// </summary>
		private void ClearEntry(bool testServer = false)
			{

			BillingAddress = new Address();
			ContactFocused = false;
			CanEditName = true;
			AddCommandButtonName = "Add";
			_EditingID = null;
			_EditID = null;
			Gateway = "";
			KeysVisible = false;
			// Turning BillingAddressIsDifferent off through its setter also replaces
			// BillingAddress with an empty one.
			ShowBillingAddressCheckbox = true;
			BillingAddressIsDifferent = false;
			if (testServer)
				_ServerType = ServerType.Test;
			else
				_ServerType = ServerType.Production;
			OnPropertyChanged("ServerType");
			try
				{
				if (Senders.Count > 0) SelectedSender = Senders[0];
				GatewayVisible = false;
				ID = "";
				Contact = "";
				Company = "";
				Address1 = "";
				Address2 = "";
				City = "";
				_PostalCode = "";
				OnPropertyChanged("PostalCode");
				City = "";



				CityNames = new List<City>();

				// Assigning Country rebuilds the state list, which the State selection below
				// depends on.
				if (_Countries.Count > 0) Country = _Countries.Single(k => k.Code == "US");
				Residential = false;
				AccountNumber = "";
				PhoneNumber = "";
				PhoneNumberExtension = "";
				EmailAddress = "";
				MeterNumber = "";
				UserKey = "";
				UserPassword = "";
				PriraVikLocationCode = "";


				// When the country has states, the empty-code entry is the "Select" item inserted
				// by LoadStateList.
				if (_States.Count > 0)
					{
					State = _States.Single(k => k.Code == "");
					}
				else
					{
					State = new BusinessObjects.State();
					}

				}
			catch (Exception ex)
				{
				string s = ex.Message.ToString();
				}
			ContactFocused = true;
			}

		private RelayCommand _ClearCommand;
		public ICommand ClearCommand
			{
			get
				{
				if (_ClearCommand == null)
					{
					// Clears with the default argument, so the server type always returns to
					// Production.
					_ClearCommand = new RelayCommand((param) =>
					{
					try
						{
						ClearEntry();
						}
					catch (Exception ex)
						{
						string s = ex.Message.ToString();
						}
					});
					}
				return _ClearCommand;
				}
			}

		private RelayCommand _CreateMeterCommand;
		public ICommand CreateMeterCommand
			{
			get
				{
				if (_CreateMeterCommand == null)
					{
					// Requests a new meter from the provider and, on success, saves it. The form
					// is validated with Validate(false); a status dialog without cancel is opened
					// under a fresh job id, and the request is built and sent on a worker. If
					// several proxy settings exist, the last one wins. Any error inside the worker
					// becomes the resolve message.
					_CreateMeterCommand = new RelayCommand((param) =>
					{
					try
						{
						string errors = CurrentItem.Validate(false);

						if (errors == "")
							{
							_createGUID = Guid.NewGuid().ToString();

							var Open = new OpenStatusEvent();
							string errorMsg = "";

							Open.AllowCancel = false;
							Open.JobGUID = _createGUID;
							Open.Message = "Creating Web Service Account";
							Open.Title = "Creating user key";
							_eventaggregator.GetEvent<StatusDialogOpen>().Publish(Open);

							BackgroundWorker w = new BackgroundWorker();
							w.WorkerReportsProgress = true;
							w.WorkerSupportsCancellation = true;

							// Starts as an empty reply, so the completion handler can read Error
							// even when the worker failed before the provider answered.
							var meter = new MeterReply();

							WebServiceSettings webServiceSettings = new WebServiceSettings();
							foreach (var i in _container.ResolveAll<ISettingsCollection>())
								{
								if (i is IProxySettings)
									{
									var s = (IProxySettings)i;
									webServiceSettings.Proxy = s.ProxyServer;
									}
								}


							w.DoWork += delegate (object s, DoWorkEventArgs args)
							{
							try
								{
								var meterProvider = _container.Resolve<IWebServicesMeterCreate>();
								if (meterProvider == null)
									{
									errorMsg = "Web Services Meter Provider `IWebServicesMeterCreate` could not be resolved.  Please verify that the module is loaded into the framework.";
									}
								else
									{
									var meterData = new MeterRequest();
									// A blank contact is written back to the form as "Shipping
									// Department" before the name is split.
									if (Contact == null || Contact.Trim() == "") Contact = "Shipping Department";
									meterData.AccountNumber = AccountNumber;
									// The separate billing address supplies only street, city,
									// postal code and state; company, contact, country and
									// residential always come from the form.
									if (BillingAddressIsDifferent)
										{
										meterData.Billing.Address1 = BillingAddress.Address1;
										meterData.Billing.Address2 = BillingAddress.Address2;
										meterData.Billing.City = BillingAddress.City;
										meterData.Billing.Company = Company;
										meterData.Billing.Contact = Contact;
										meterData.Billing.Country = Country.Code;
										meterData.Billing.PostalCode = BillingAddress.PostalCode;
										meterData.Billing.Residential = Residential;
										meterData.Billing.State = BillingAddress.State;
										}
									else
										{
										meterData.Billing.Address1 = Address1;
										meterData.Billing.Address2 = Address2;
										meterData.Billing.City = City;
										meterData.Billing.Company = Company;
										meterData.Billing.Contact = Contact;
										meterData.Billing.Country = Country.Code;
										meterData.Billing.PostalCode = PostalCode;
										meterData.Billing.Residential = Residential;
										meterData.Billing.State = State.Code;
										}
									meterData.Company = Company;
									meterData.EmailAddress.Address = EmailAddress;

									// Names are split on spaces. "Jane Q Public" gives FirstName
									// "Jane" and LastName "Q Public". A single word such as "Jane"
									// gives an empty LastName, which becomes "Shipping
									// Department". Replace removes every occurrence of the first
									// name, not only the leading one.
									string[] bits = Contact.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
									if (bits.Length > 1)
										meterData.FirstName = bits[0];
									else
										meterData.FirstName = (Contact ?? "").Trim();

									meterData.LastName = Contact.Replace(meterData.FirstName, "").Trim();
									if (meterData.LastName == "") meterData.LastName = "Shipping Department";

									meterData.PhoneNumber.PhoneNumber = PhoneNumber;
									meterData.PhoneNumber.Extension = PhoneNumberExtension;

									meterData.Subscriber.Address1 = Address1;
									meterData.Subscriber.Address2 = Address2;
									meterData.Subscriber.City = City;
									meterData.Subscriber.Company = Company;
									meterData.Subscriber.Contact = Contact;
									meterData.Subscriber.Country = Country.Code;
									meterData.Subscriber.PostalCode = PostalCode;
									meterData.Subscriber.Residential = Residential;
									meterData.Subscriber.State = State.Code;

									// Only the Test server type asks for a test meter; Production
									// and Gateway both send false.
									meterData.TestMeter = ServerType == ServerType.Test;

									meter = meterProvider.CreateMeter(meterData, webServiceSettings, _logger, _eventaggregator, _createGUID);
									}
								}
							catch (Exception)
								{
								errorMsg = "Web Services Meter Provider `IWebServicesMeterCreate` could not be resolved.  Please verify that the module is loaded into the framework.";
								}
							};
							// The status dialog is closed first. A provider error takes precedence
							// over errorMsg. On success the meter, key, password and location code
							// are copied into the form, and AddCommand saves it as an insert or an
							// update, depending on CanEditName.
							w.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
							{

							var cancel = new StatusCancel();
							cancel.JobGUID = _createGUID;
							_eventaggregator.GetEvent<StatusDialogCanceled>().Publish(cancel);
							if (meter.Error)
								{
								Message newMessage = new Message();
								newMessage.MessageContents = meter.Messages;
								newMessage.Title = "Meter Request Error";
								_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(newMessage);
								}
							else if (errorMsg.Length > 0)
								{
								Message newMessage = new Message();
								newMessage.MessageContents = errorMsg;
								newMessage.Title = "Meter Request Error";
								_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(newMessage);
								}
							else
								{
								var sb = "Your meter request succeeded\n";
								sb += "Meter: " + meter.Meter + "\n";


								MeterNumber = meter.Meter;
								UserKey = meter.Key;
								UserPassword = meter.Password;
								PriraVikLocationCode = meter.PriraVikLocationCode;
								BillingAddressIsDifferent = false;

								Message newMessage = new Message();
								newMessage.MessageContents = sb;
								newMessage.Title = "Meter Request Completed";
								_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(newMessage);
								AddCommand.Execute(null);
								}
							};

							w.RunWorkerAsync();


							}

						else
							{
							Message newMessage = new Message();
							newMessage.MessageContents = errors;
							newMessage.Title = "Meter Request Error";
							_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(newMessage);
							}
						}
					catch (Exception ex)
						{
						string s = ex.Message.ToString();
						}
					});
					}
				return _CreateMeterCommand;
				}
			}

		#endregion

		#region Delete Command

		/// <summary>
		/// Deletes one account unless a loaded sender references it. The check compares DatabaseID
		/// against the in-memory Senders list. A blocked delete lists the linked sender names,
		/// looked up through the concrete SenderProvider. If the worker throws, deleted stays false
		/// and the row remains.
		/// </summary>
		private void Delete(DatabaseItem param)
			{
			var senderDb = _container.Resolve<ISenderProvider>();
			var item = param;
			var di = (WebServicesUserCredentials)item.Item;
			_Database = _container.Resolve<IWebServiceAccountProvider>();

			BackgroundWorker w = new BackgroundWorker();
			w.WorkerReportsProgress = true;
			w.WorkerSupportsCancellation = true;
			string processID = Guid.NewGuid().ToString();
			var Open = new OpenStatusEvent();
			Open.AllowCancel = false;
			Open.JobGUID = processID;
			Open.Message = "Deleting Meter";
			Open.Title = "Deleting Meter";
			_eventaggregator.GetEvent<StatusDialogOpen>().Publish(Open);

			bool found = false;

			bool deleted = false;

			w.DoWork += delegate (object s, DoWorkEventArgs args)
			{
			try
				{
				foreach (var sen in Senders)
					{
					if (sen.WebServicesMeter != null && sen.WebServicesMeter.DatabaseID == di.DatabaseID)
						{
						found = true;
						}
					}

				// An account without a DatabaseID is not sent to the provider but still counts as
				// deleted, so only its row is removed.
				if (!found && di.DatabaseID.HasValue) _Database.Delete(di.DatabaseID.Value);
				deleted = true;
				}
			catch (Exception)
				{ }
			};
			w.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
			{
			var cancel = new StatusCancel();
			cancel.JobGUID = processID;
			_eventaggregator.GetEvent<StatusDialogCanceled>().Publish(cancel);
			if (found)
				{
				var db = _container.Resolve<SenderProvider>();
				{
				var senders = "";
				foreach (var senderName in db.LinkedWebserviceSenders(di.DatabaseID.Value))
					{
					senders = senders + "\t• " + senderName + Environment.NewLine;
					}
				Message m = new Message();
				m.Title = "Delete Error";
				m.MessageContents = "The meter is currently associated with a sender and cannot be deleted.  Please delete the sender before attempting to delete the meter." + Environment.NewLine + "The following senders are linked to this meter: " + Environment.NewLine + senders;
				_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
				}
				}
			else if (deleted)
				Items.Remove(item);
			};

			w.RunWorkerAsync();
			}

		private RelayCommand _DeleteCommand;
		public ICommand DeleteCommand
			{
			get
				{
				if (_DeleteCommand == null)
					{
					// Asks for confirmation through the dialog service on a worker, and calls
					// Delete only on Yes. ClearEntry at the end runs as soon as the worker starts,
					// before the user answers, and also for a parameter that is not a
					// DatabaseItem.
					_DeleteCommand = new RelayCommand((param) =>
					{
					try
						{
						if (param is DatabaseItem)
							{
							var di = (DatabaseItem)param;
							DialogBox message = new DialogBox();

							message.Title = "Delete Web Service Account?";
							message.Message = "Are you sure you wish to delete  `" + ((WebServicesUserCredentials)di.Item).Account + "`?";
							message.Buttons.Yes = true;
							message.Buttons.No = true;

							DialogBoxStatus result = DialogBoxStatus.Canceled;

							BackgroundWorker w = new BackgroundWorker();
							w.WorkerReportsProgress = true;
							w.WorkerSupportsCancellation = false;

							w.DoWork += delegate (object s, DoWorkEventArgs args)
							{
							var dialog = _container.Resolve<DialogBoxService>();
							result = dialog.Show(message);
							};
							w.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
							{
							if (result == DialogBoxStatus.Yes)
								{
								try
									{
									Delete(di);
									}
								catch (Exception)
									{ }
								}
							};
							w.RunWorkerAsync();
							}
						}
					catch (Exception ex)
						{ string s = ex.Message.ToString(); }
					ClearEntry();
					});
					}
				return _DeleteCommand;
				}
			}

		#endregion

		#region Edit Command

		private RelayCommand _EditCommand;
		public ICommand EditCommand
			{
			get
				{
				if (_EditCommand == null)
					{
					// Loads the row into the form and switches to update mode. The mode fields
					// must be set after CurrentItem, because its setter calls ClearEntry, which
					// resets _EditingID, _EditID, CanEditName and the button text. The billing
					// checkbox is hidden while editing.
					_EditCommand = new RelayCommand((param) =>
					{
					try
						{
						if (param is DatabaseItem)
							{
							ClearEntry();
							var di = (WebServicesUserCredentials)((DatabaseItem)param).Item;
							CurrentItem = di;
							AddCommandButtonName = "Update";
							_EditingID = ((DatabaseItem)param).ID;
							_EditID = di.DatabaseID;
							CanEditName = false;
							ContactFocused = true;
							ShowBillingAddressCheckbox = false;
							}
						}
					catch (Exception ex)
						{ string s = ex.Message.ToString(); }
					});
					}
				return _EditCommand;
				}
			}

		#endregion

		#region Duplicate Command

		private RelayCommand _DuplicateCommand;
		public ICommand DuplicateCommand
			{
			get
				{
				if (_DuplicateCommand == null)
					{
					// Copies a row into the form as a new, unsaved account. The meter number, key
					// and password are blanked, and CanEditName is left true, so AddCommand
					// inserts a new record instead of updating the source row.
					_DuplicateCommand = new RelayCommand((param) =>
					{
					try
						{
						if (param is DatabaseItem)
							{
							IDFocused = false;
							ClearEntry();
							CurrentItem = (WebServicesUserCredentials)((DatabaseItem)param).Item;
							ID = "";
							IDFocused = true;
							CanEditName = true;
							MeterNumber = "";
							UserKey = "";
							UserPassword = "";
							ShowBillingAddressCheckbox = false;
							}
						}
					catch (Exception ex)
						{ string s = ex.Message.ToString(); }
					});
					}
				return _DuplicateCommand;
				}
			}

		#endregion

		#region Billing Address

		/// <summary>
		/// Visible in add mode and hidden during edit and duplicate; ClearEntry shows it again.
		/// </summary>
		private bool _ShowBillingAddressCheckbox;
		public bool ShowBillingAddressCheckbox
			{
			get
				{
				return _ShowBillingAddressCheckbox;
				}
			set
				{
				_ShowBillingAddressCheckbox = value;
				OnPropertyChanged("ShowBillingAddressCheckbox");
				}
			}

		private Address _BillingAddress;
		public Address BillingAddress
			{
			get { return _BillingAddress; }
			set
				{
				_BillingAddress = value;
				OnPropertyChanged("BillingAddress");
				}
			}

		/// <summary>
		/// True opens the billing address popup; false discards any billing address entered.
		/// CreateMeterCommand reads the flag to choose the billing address source.
		/// </summary>
		private bool _BillingAddressIsDifferent;
		public bool BillingAddressIsDifferent
			{
			get { return _BillingAddressIsDifferent; }
			set
				{
				_BillingAddressIsDifferent = value;
				if (_BillingAddressIsDifferent) PopupBillingAddressForm(); else BillingAddress = new Address();
				OnPropertyChanged("BillingAddressIsDifferent");
				}
			}

		/// <summary>
		/// Seeds the popup with the form's city, state code and country code, so State and Country
		/// must not be null here. The result comes back through BillingAddressEvent.
		/// </summary>
		private void PopupBillingAddressForm()
			{
			var ws = _container.Resolve<BillingAddressPopupViewModel>();
			ws.BillingAddress.City = this.City;
			ws.BillingAddress.State = this.State.Code;
			ws.BillingAddress.Country = this.Country.Code;
			_eventaggregator.GetEvent<OpenPopupWindow>().Publish(ws);
			}

		/// <summary>
		/// Stores a clone, so later edits in the popup's own address object do not change
		/// BillingAddress.
		/// </summary>
		private void PopulateBillingAddress(Address address)
			{
			this.BillingAddress = (Address)address.Clone();
			}


		#endregion

		#region Current User Information

		/// <summary>
		/// Bridges the flat form fields and one account record; the record carries no database key,
		/// which callers set themselves. The getter maps a null state or code to "" and keeps the
		/// gateway only for the Gateway server type. The setter clears the form, then sets the
		/// country before the state so the state list matches, and writes the postal code through
		/// its field so that only one lookup runs, with the record's city.
		/// </summary>
		private WebServicesUserCredentials CurrentItem
			{
			get
				{
				var retVal = new WebServicesUserCredentials();
				retVal.Account = AccountNumber;
				retVal.Meter = MeterNumber;
				retVal.Key = UserKey;
				retVal.Password = UserPassword;
				retVal.PriraVikLocationID = PriraVikLocationCode;
				retVal.Server = this.ServerType;
				retVal.Address.Address1 = Address1;
				retVal.Address.Address2 = Address2;
				retVal.Address.City = City;
				retVal.Address.Company = Company;
				retVal.Address.Contact = Contact;
				retVal.Address.Country = Country.Code;
				retVal.Address.PostalCode = PostalCode;
				if (State == null || State.Code == null) retVal.Address.State = ""; else retVal.Address.State = State.Code;
				retVal.Email.Address = EmailAddress;
				retVal.PhoneNumber.PhoneNumber = PhoneNumber;
				retVal.PhoneNumber.Extension = PhoneNumberExtension;
				if (retVal.Server == ServerType.Gateway)
					retVal.Gateway = Gateway;
				else
					retVal.Gateway = "";
				return retVal;
				}
			set
				{
				ClearEntry();
				// A Test record passes through SetTestMeter here; the assignments that follow
				// replace the fields it filled.
				this.ServerType = value.Server;
				SetCountry(value.Address.Country);
				SetState(value.Address.State);
				this.AccountNumber = value.Account;
				this.MeterNumber = value.Meter;
				this.UserKey = value.Key;
				this.UserPassword = value.Password;
				this.PriraVikLocationCode = value.PriraVikLocationID;
				Address1 = value.Address.Address1;
				Address2 = value.Address.Address2;
				City = value.Address.City;
				Company = value.Address.Company;
				Contact = value.Address.Contact;
				EmailAddress = value.Email.Address;
				PhoneNumber = value.PhoneNumber.PhoneNumber;
				PhoneNumberExtension = value.PhoneNumber.Extension;

				_PostalCode = value.Address.PostalCode;
				OnPropertyChanged("PostalCode");

				// The lookup finishes later on its worker; when the saved city is non-blank, the
				// completion handler puts it back after picking from the results.
				LookupCitySate(value.Address.City);
				City = value.Address.City;
				if (this.ServerType == ServerType.Gateway) Gateway = value.Gateway;
				}
			}


		#endregion

		#region State/Country

		/// <summary>
		/// The same collection instance is cleared and refilled by LoadStateList rather than
		/// replaced, so bindings keep their reference.
		/// </summary>
		private ObservableCollection<State> _States;
		public ObservableCollection<State> States
			{
			get { return _States; }
			set
				{
				_States = value;
				this.OnPropertyChanged("States");
				}
			}

		private bool _StateEditable;
		/// <summary>
		/// True when the current country has no listed states, so the state is typed freely instead
		/// of picked.
		/// </summary>
		public bool StateEditable
			{
			get { return _StateEditable; }
			set
				{
				_StateEditable = value;
				this.OnPropertyChanged("StateEditable");
				}
			}

		/// <summary>
		/// The code argument is not read; the list is filtered by the current _Country.Code and
		/// sorted by state code. When states exist, a "Select" entry with an empty code is put
		/// first and selected, and StateEditable turns off. Otherwise State becomes a blank State
		/// and stays editable.
		/// </summary>
		private void LoadStateList(string code)
			{
			if (_States == null) _States = new ObservableCollection<State>();

			_States.Clear();

			foreach (var k in _FullStateList.Where(k => k.CountryCode == _Country.Code).OrderBy(k => k.Code))
				{
				_States.Add(k);
				}
			if (_States.Count > 0)
				{
				var t = new State() { Code = "", Name = "Select" };
				_States.Insert(0, t);
				State = t;
				}
			if (_States.Count == 0)
				{
				StateEditable = true;
				State = new PriraVik.BusinessObjects.State();
				}
			else
				StateEditable = false;
			}

		private List<Country> _Countries;
		public List<Country> Countries
			{
			get { return _Countries; }
			set
				{
				_Countries = value;
				OnPropertyChanged("Countries");
				}
			}


		/// <summary>
		/// Picks the listed state with the current country and this code. With no match, or more
		/// than one, State becomes a new State that holds only the code, so codes missing from the
		/// list are kept. Example: "TN" with US selected picks the listed TN entry.
		/// </summary>
		public void SetState(string code)
			{
			try
				{
				State = _States.Single(k => k.CountryCode == _Country.Code && k.Code == code);
				}
			catch (Exception)
				{
				var st = new State();
				st.Code = code;
				State = st;
				OnPropertyChanged("State");
				OnPropertyChanged("State.Code");
				}
			}

		/// <summary>
		/// No match, or a duplicate match, gives a blank Country; its setter still runs and
		/// rebuilds the state list.
		/// </summary>
		public void SetCountry(string code)
			{
			try
				{
				Country = _Countries.Single(k => k.Code == code);
				}
			catch (Exception)
				{

				Country = new PriraVik.BusinessObjects.Country();
				}
			}


		#endregion

		#region Entered Formatted Info

		private string _MeterNumber;
		public string MeterNumber
			{
			get { return _MeterNumber; }
			set
				{
				_MeterNumber = value;
				OnPropertyChanged("MeterNumber");
				}
			}

		/// <summary>
		/// ClearEntry(true) sets Test through the backing field before the sample values are
		/// written. The postal code goes through its property and so starts a city lookup.
		/// </summary>
		private void SetTestMeter()
			{
			IDFocused = false;
			ClearEntry(true);
			if (ServerType == ServerType.Test)
				{
				City = "Sampleville";
				SetCountry("US");
				SetState("TN");
				Address1 = "100 Sample Parkway";
				PostalCode = "00000";

				Company = "PriraVik Demo";
				Contact = "Shipping Department";
				EmailAddress = "DoNotReply@demo.example";
				PhoneNumber = "9999999999";
				PhoneNumberExtension = "9999";
				AccountNumber = "TEST_ACCOUNT_NUMBER";
				}
			IDFocused = true;
			}

		#endregion

		#region IDisposable Methods

		/// <summary>
		/// Unsubscribes the import, sender and database-update handlers, then empties and releases
		/// the bound collections.
		/// </summary>
		public void Dispose()
			{
			_eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
			_eventaggregator.GetEvent<CreateWebServicesEvent>().Unsubscribe(PopulateSender);
			_eventaggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(DatabaseUpdates);
			_eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
			_eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
			_eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);

			if (CityNames != null) CityNames.Clear();
			if (Countries != null) Countries.Clear();
			if (Items != null) Items.Clear();
			if (SecuredSourceList != null) SecuredSourceList.Clear();
			if (States != null) States.Clear();
			if (Senders != null) Senders.Clear();
			if (ServerTypes != null) ServerTypes.Clear();

			CityNames = null;
			Countries = null;
			Items = null;
			SecuredSourceList = null;
			States = null;
			Senders = null;
			ServerTypes = null;
			}

		private string _UserKey;
		public string UserKey
			{
			get { return _UserKey; }
			set
				{
				_UserKey = value;
				OnPropertyChanged("UserKey");
				}
			}

		private string _UserPassword;
		public string UserPassword
			{
			get { return _UserPassword; }
			set
				{
				_UserPassword = value;
				OnPropertyChanged("UserPassword");
				}
			}

		private string _PriraVikLocationCode;
		public string PriraVikLocationCode
			{
			get { return _PriraVikLocationCode; }
			set
				{
				_PriraVikLocationCode = value;
				OnPropertyChanged("PriraVikLocationCode");
				}
			}

		private State _State;
		public State State
			{
			get { return _State; }
			set
				{
				_State = value;
				OnPropertyChanged("State");
				}
			}

		/// <summary>
		/// Every non-null assignment rebuilds the state list and resets State, so callers set
		/// Country before State.
		/// </summary>
		private Country _Country;
		public Country Country
			{
			get { return _Country; }
			set
				{
				_Country = value;
				OnPropertyChanged("Country");
				if (value != null)
					{
					LoadStateList(value.Code);
					}
				}
			}

		private string _EmailAddress;
		public string EmailAddress
			{
			get { return _EmailAddress; }
			set
				{
				_EmailAddress = value;
				OnPropertyChanged("EmailAddress");
				}
			}

		private string _PhoneNumberExtension;
		public string PhoneNumberExtension
			{
			get { return _PhoneNumberExtension; }
			set
				{
				_PhoneNumberExtension = value;
				OnPropertyChanged("PhoneNumberExtension");
				}
			}

		private string _PhoneNumber;
		public string PhoneNumber
			{
			get { return _PhoneNumber; }
			set
				{
				_PhoneNumber = value;
				OnPropertyChanged("PhoneNumber");
				}
			}

		private string _AccountNumber;
		public string AccountNumber
			{
			get { return _AccountNumber; }
			set
				{
				_AccountNumber = value;
				OnPropertyChanged("AccountNumber");
				}
			}

		private bool _Residential;
		public bool Residential
			{
			get { return _Residential; }
			set
				{
				_Residential = value;
				OnPropertyChanged("Residential");
				}
			}

		private string _ID;
		public string ID
			{
			get { return _ID; }
			set
				{
				_ID = value;
				OnPropertyChanged("ID");
				}
			}

		private string _Contact;
		public string Contact
			{
			get { return _Contact; }
			set
				{
				_Contact = value;
				OnPropertyChanged("Contact");
				}
			}

		private string _Company;
		public string Company
			{
			get { return _Company; }
			set
				{
				_Company = value;
				OnPropertyChanged("Company");
				}
			}

		private string _Address1;
		public string Address1
			{
			get { return _Address1; }
			set
				{
				_Address1 = value;
				OnPropertyChanged("Address1");
				}
			}

		private string _Address2;
		public string Address2
			{
			get { return _Address2; }
			set
				{
				_Address2 = value;
				OnPropertyChanged("Address2");
				}
			}

		private string _City;
		public string City
			{
			get { return _City; }
			set
				{
				_City = value;
				OnPropertyChanged("City");
				}
			}

		/// <summary>
		/// Each assignment starts a city/state lookup and passes the current city, so a non-blank
		/// typed city is kept. ClearEntry and the CurrentItem setter write _PostalCode directly to
		/// skip it.
		/// </summary>
		private string _PostalCode;
		public string PostalCode
			{
			get { return _PostalCode; }
			set
				{
				_PostalCode = value;
				OnPropertyChanged("PostalCode");
				string city = City;
				if (city == null) city = "";
				LookupCitySate(city);
				}
			}

		/// <summary>
		/// The code pulses this bound flag false, then true, around form fills.
		/// </summary>
		private bool _IDFocused;
		public bool IDFocused
			{
			get
				{
				return _IDFocused;
				}
			set
				{
				_IDFocused = value;
				this.OnPropertyChanged("IDFocused");
				}
			}

		private bool _ContactFocused;
		public bool ContactFocused
			{
			get
				{
				return _ContactFocused;
				}
			set
				{
				_ContactFocused = value;
				this.OnPropertyChanged("ContactFocused");
				}
			}

		/// <summary>
		/// Set true only after the password box succeeds in EditKeysCommand; ClearEntry hides the
		/// keys again.
		/// </summary>
		private bool _KeysVisible;
		public bool KeysVisible
			{
			get
				{
				return _KeysVisible;
				}
			set
				{
				_KeysVisible = value;
				OnPropertyChanged("KeysVisible");
				}
			}


		private RelayCommand _EditKeysCommand;
		public ICommand EditKeysCommand
			{
			get
				{
				if (_EditKeysCommand == null)
					{
					// Shows the password box through its service on a worker and reveals the key
					// fields only if it returns true; a false result leaves them hidden.
					_EditKeysCommand = new RelayCommand((param) =>
					{
					bool authenticated = false;
					BackgroundWorker w = new BackgroundWorker();
					w.WorkerReportsProgress = true;
					w.WorkerSupportsCancellation = false;
					w.DoWork += delegate (object s, DoWorkEventArgs args)
						{
						var icpBoxService = _container.Resolve<ICICPasswordBoxService>();
						authenticated = icpBoxService.Show();
						};
					w.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
						{
						if (authenticated)
							KeysVisible = true;
						};
					w.RunWorkerAsync();
					}, (param) => true);
					}
				return _EditKeysCommand;
				}
			}
		#endregion


		}

	}
