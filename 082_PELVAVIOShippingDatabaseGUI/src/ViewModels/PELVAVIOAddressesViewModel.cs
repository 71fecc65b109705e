/*
 * Backs an address book screen. It loads address records for the selected book and address type
 * from a provider resolved from the container, doing the query on a background task and adding
 * each row to the bound Addresses collection through the UI dispatcher. A text filter hides and
 * shows rows in place by toggling Visible. Add, edit, duplicate, delete, purge, import and export
 * mostly publish popup or request events through the event aggregator. Their results come back
 * through subscribed events, matched to this view by the IDs kept in _ImportGUID and _PurgeID.
 * Setting SelectedAddressBook or AddressType reloads the list; AddressBookLoading and _LoadPending
 * fold overlapping reloads into one rerun, and Dispose drops the subscriptions the constructor
 * made.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.BusinessObjects;
using PriraVik.Languages;
using Resources = PriraVik.Languages.Resources;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.Database.GUI.Views;
using PELVAVIO.Shipping.Database.GUI.Models;
using PELVAVIO.Shipping.Database.GUI.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Enums;


namespace PELVAVIO.Shipping.Database.GUI.ViewModels
{
	/// <summary>
	/// Implements ITNTAddressesViewModel on top of ViewModelBase; the base receives the view, the
	/// container and the caption that ImportAddresses later sends as the importable database name.
	/// </summary>
	public class PELVAVIOAddressesViewModel : ViewModelBase , ITNTAddressesViewModel
	{

		private IEventAggregator _eventaggregator;
		private IUnityContainer _container;
		private readonly ILogger _Logger;
		/// <summary>
		/// ID of the import this view last requested; EnableImport and UpdateImportMessage act only
		/// on events carrying it, and ReloadAddressBook reloads the list only for it.
		/// </summary>
		private string _ImportGUID;



		#region " *** IAddressBookView UI interface *** "

		/// <summary>
		/// These localized labels double as filter keys: SearchField and SearchType hold one of
		/// these exact strings, and UpdateRecordz picks the field and comparison by comparing
		/// against them, so the UI must offer these same instances or equal text.
		/// </summary>
		private static string _NoFilter  = Resources.PELVAVIODatabaseProvider.SearchQualifier_NoFilter;
		private static string _AccountType = Resources.Resources.PELVAVIO_Account_Type;
		private static string _AddressID = Resources.Resources.AddressSearchType_AddressID;
		private static string _Company = Resources.Resources.Company;
		private static string _Contact = Resources.Resources.Contact;
		private static string _Address1 = Resources.Resources.Address1;
		private static string _Address2 = Resources.Resources.Address2;
		private static string _City= Resources.Resources.City;
		private static string _State = Resources.Resources.State;
		private static string _PostalCode = Resources.Resources.AddressSearchType_PostalCode;
		private static string _Country = Resources.Resources.AddressSearchType_Country;
		private static string _EmailAddress = Resources.Resources.EmailAddress;
		private static string _Contains = Resources.Resources.SearchQualifier_Contains;
		private static string _EndsWidth = Resources.Resources.SearchQualifier_EndsWith;
		private static string _StartsWith = Resources.Resources.SearchQualifier_StartsWith;
		private static string _Equals = Resources.Resources.SearchQualifier_Equal;
		private static string _NotEquals = Resources.Resources.SearchQualifier_NotEqual;

		

		/// <summary>
		/// _NoFilter is first so the default value of _SearchField matches the first entry; a fresh
		/// array is built on every read.
		/// </summary>
		public string[] SearchFields
		{
			get
			{
				return new string[] 
				{ 
					_NoFilter,
					_AccountType,
					_AddressID,
					_Company,
					_Contact,
					_Address1,
					_Address2,
					_City,
					_State,
					_PostalCode,
					_Country,
					_EmailAddress
				};
			}
		}
		/// <summary>
		/// Starts with _Contains, which is also the default of _SearchType.
		/// </summary>
		public string[] SearchTypes
		{
			get
			{
				return new string[] { _Contains, _StartsWith, _EndsWidth, _Equals, _NotEquals };
			}
		}
		/// <summary>
		/// Literal, unlocalized words; the SearchField setter clears SearchValue when it holds one
		/// of them, and UpdateRecordz treats "all" in any case as no filter.
		/// </summary>
		public string[] BoolValues
		{
			get
			{
				return new string[] { "All", "Yes", "No" };
			}
		}


		private RelayCommand _UpdateSearchCommand = null;
		/// <summary>
		/// Created once on first read; its can-execute predicate returns true in every state, so
		/// filtering is never disabled.
		/// </summary>
		public ICommand UpdateSearchCommand
		{
			get
			{
				if (_UpdateSearchCommand == null)
				{
					_UpdateSearchCommand = new RelayCommand(param => this.UpdateRecords(), param => true);
				}
				return _UpdateSearchCommand;
			}
		}



		/// <summary>
		/// Runs the filter on a pool thread so the UI stays responsive; exceptions inside are
		/// captured into exOutput and logged by the continuation. The continuation only runs on
		/// normal completion, and the body catches everything itself, so that holds whenever the
		/// filter throws.
		/// </summary>
		private void UpdateRecords()
		{
			Exception exOutput = null;
			Task.Run(() =>
			{
				try
				{
					UpdateRecordz();
				}
				catch (Exception ex)
				{
					exOutput = ex;
				}
			}).ContinueWith(antecedent =>
			{
				if (exOutput != null)
				{
					string ProcName = (MethodBase.GetCurrentMethod()).Name;
					_Logger.Log(ProcName + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI",
						PriraVik.Client.Infrastructure.Adapters.Logging.Priority.None,
						0,
						PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
				}
			}, TaskContinuationOptions.OnlyOnRanToCompletion);


		}


		/// <summary>
		/// Runs off the UI thread. For each item it reads the chosen field, trims and lower-cases
		/// both it and the search text, then sets Visible according to SearchType. Example: field
		/// City, type StartsWith, text " Lon" gives v1 "lon"; a city of "London " becomes "london",
		/// which starts with "lon", so the row is shown.
		/// </summary>
		private void UpdateRecordz()
		{

			// Blank, null or "all" search text, or the no-filter field, shows every row and
			// returns before any comparison is made.
			if ((SearchValue == null || SearchValue.Trim() == "" || SearchValue.Trim().ToUpper() == "ALL") || SearchField == _NoFilter)
			{
				foreach (PELVAVIOAddressItemz address in Addresses)
				{
					address.Visible = true;
				}

				return;
			}


			foreach (PELVAVIOAddressItemz address in Addresses)
			{
				// Stays empty when the chosen field is null on the item. The search text is known
				// to be non-empty here, so such rows are hidden for Equals, Contains, StartsWith
				// and EndsWith, and shown for NotEquals.
				string value = "";

				// Rows whose Address is null keep whatever Visible state they already had.
				if (address.Address != null)
				{

					if (SearchField == _NoFilter)
						value = "";
					else if (SearchField == _AccountType)
						value = address.Address.AccountType.ToString();
					else if (SearchField == _AddressID)
						value = address.Address.ID.Trim();
					else if (SearchField == _Company && address.Address.Address.Company != null)
						value = address.Address.Address.Company.Trim();
					else if (SearchField == _Contact && address.Address.Address.Contact != null)
						value = address.Address.Address.Contact.Trim();
					else if (SearchField == _Address1 && address.Address.Address.Address1 != null)
						value = address.Address.Address.Address1.Trim();
					else if (SearchField == _Address2 && address.Address.Address.Address2 != null)
						value = address.Address.Address.Address2.Trim();
					else if (SearchField == _City && address.Address.Address.City != null)
						value = address.Address.Address.City.Trim();
					else if (SearchField == _State && address.Address.Address.State != null)
						value = address.Address.Address.State.Trim();
					else if (SearchField == _PostalCode && address.Address.Address.PostalCode != null)
						value = address.Address.Address.PostalCode.Trim();
					else if (SearchField == _Country && address.Address.Address.Country != null)
						value = address.Address.Address.Country.Trim();
					else if (SearchField == _EmailAddress && address.Address.Email != null && address.Address.Email.Address != null)
						value = address.Address.Email.Address.Trim();

					// Both sides are lower-cased, so every comparison below ignores case.
					var v1 = SearchValue.Trim().ToLower();
					value = value.Trim().ToLower();



					// Visible is set on the UI thread. The closure captures this iteration's
					// value, v1 and address, since they are declared inside the loop body. It
					// reads _SearchType when it runs, and if that matches none of the five types,
					// the row's Visible is left unchanged.
					Application.Current.Dispatcher.BeginInvoke(new Action(() =>
					{
						if (_SearchType == _Equals)
						{
							if (v1 == value)
								address.Visible = true;
							else
								address.Visible = false;
						}
						else if (_SearchType == _NotEquals)
						{
							if (v1 == value)
								address.Visible = false;
							else
								address.Visible = true;
						}
						else if (_SearchType == _Contains)
						{
							if (value.Contains(v1))
								address.Visible = true;
							else
								address.Visible = false;
						}
						else if (_SearchType == _StartsWith)
						{
							if (value.StartsWith(v1))
								address.Visible = true;
							else
								address.Visible = false;
						}
						else if (_SearchType == _EndsWidth)
						{
							if (value.EndsWith(v1))
								address.Visible = true;
							else
								address.Visible = false;
						}
					}));
				}
			}
		}
		


		/// <summary>
		/// Replacing the whole collection, as SortList does, raises a change notification so bound
		/// views pick up the new instance.
		/// </summary>
		private ObservableCollection<PELVAVIOAddressItemz> _Addresses;
		public ObservableCollection<PELVAVIOAddressItemz> Addresses
		{
			get
			{
				return _Addresses;
			}
			set
			{
				_Addresses = value;
				OnPropertyChanged("Addresses");
			}
		}

		/// <summary>
		/// The row that delete, edit and duplicate act on.
		/// </summary>
		private PELVAVIOAddressItemz _SelectedAddress;
		public PELVAVIOAddressItemz SelectedAddress
		{
			get
			{
				return _SelectedAddress;
			}
			set
			{
				_SelectedAddress = value;
				OnPropertyChanged("SelectedAddress");
			}
		}

		/// <summary>
		/// ID handed to the most recent purge popup; Purge ignores payloads whose EventID differs,
		/// so events from older popups or other screens do nothing here.
		/// </summary>
		private string _PurgeID;
		private RelayCommand _PurgeCommand = null;
		
		public ICommand PurgeCommand
		{
			get
			{
				if (_PurgeCommand == null)
				{
					_PurgeCommand = new RelayCommand(param => this.OpenPurgePopup(), param => true);
				}
				return _PurgeCommand;
			}
			
		}

		/// <summary>
		/// Makes a new ID for each popup and passes the currently selected book so the popup knows
		/// which level to offer for purging. It expects _SelectedAddressBook to be set, which the
		/// constructor does through PopulateUserGroupList.
		/// </summary>
		void OpenPurgePopup()
		{
			_PurgeID = Guid.NewGuid().ToString();

			PurgeDatabasePopupViewModel pvm = _container.Resolve<PurgeDatabasePopupViewModel>();
			pvm.PurgeID = _PurgeID;
			pvm.DatabaseName = "PELVAVIO Addresses";
			pvm.SetDatabase(_SelectedAddressBook.ID, _SelectedAddressBook.SelectedType);

			_eventaggregator.GetEvent<OpenPopupWindow>().Publish(pvm);
		}
		

		/// <summary>
		/// Hidden while a purge runs and shown again when it finishes.
		/// </summary>
		private bool _CancelCommandVisible = true;
		public bool CancelCommandVisible
		{
			get
			{
				return _CancelCommandVisible;
				
			}
			set
			{
				_CancelCommandVisible = value;
				OnPropertyChanged("CancelCommandVisible");
			}
		}



		/// <summary>
		/// Handler for PurgeDatabaseEvent. It maps the payload's DeleteType to provider arguments:
		/// Global and GlobalUserGroup purge with both owner IDs null, Group passes its ID as the
		/// group, and User passes it as the user. Example: DeleteType {User, 12} becomes
		/// PurgeSource(12, null, AddressType).
		/// </summary>
		private void Purge(PurgeDatabasePayload p)
		{
			if (p != null && p.EventID == _PurgeID)
			{
				int? UserId = null;
				int? GroupId = null;


				// The addresses provider is reached through its import interface; the `as` cast
				// yields null when the resolved provider does not implement it.
				var database = _container.Resolve<ITNTAddressesProvider>() as IImportableProvider;

				UserId = null;
				GroupId = null;

				bool Global = false;

				DatabaseTypes dbtype = p.DeleteType.SelectedType;

				switch (dbtype)
				{
					case DatabaseTypes.Global:
						Global = true;
						UserId = null;
						GroupId = null;
						break;
					case DatabaseTypes.Group:
						GroupId = p.DeleteType.ID;
						break;
					case DatabaseTypes.User:
						UserId = p.DeleteType.ID;
						break;
					case DatabaseTypes.GlobalUserGroup:
						Global = true;
						UserId = null;
						GroupId = null;
						break;
				}


				// Reuses the import busy indicator to show a purging message while the background
				// purge runs.
				ImportInProgress = true;
				ImportMessage = PurgingDatabase;
				CancelCommandVisible = false;

				try
				{
					Exception exOutput = null;

					Task.Run(() =>
					{

						try
						{
							// For the two global types both IDs are null, so the second call below
							// is skipped and only one PurgeSource runs per event.
							if (Global)
								database.PurgeSource(null, null, AddressType);


							if (UserId != null || GroupId != null)
								database.PurgeSource(UserId, GroupId, AddressType);



						}
						catch (Exception ex)
						{
							exOutput = ex;
						}
					}).ContinueWith(antecedent =>
					{
						// On the UI thread, busy state is reset and the list reloaded whether or
						// not the purge threw; any captured error is logged afterwards.
						Application.Current.Dispatcher.BeginInvoke(new Action(() =>
						{
							ImportInProgress = false;
							ImportMessage = "";
							CancelCommandVisible = true;

							LoadAddressBook();
						}));

						if (exOutput != null)
						{
							string ProcName = (MethodBase.GetCurrentMethod()).Name;
							_Logger.Log(ProcName + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI",
								PriraVik.Client.Infrastructure.Adapters.Logging.Priority.None,
								0,
								PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
						}
					}, TaskContinuationOptions.OnlyOnRanToCompletion);


				}
				catch (Exception)
				{
					// Reached only if starting the task itself fails, because the task body
					// catches its own exceptions.
					ImportInProgress = false;
					ImportMessage = PurgingDatabase;
					CancelCommandVisible = true;
				}
			}

		}

		/// <summary>
		/// True from the start of a background load until its continuation finishes; while it is
		/// set, LoadAddressBook only records _LoadPending instead of starting a second load.
		/// </summary>
		private bool _AddressBookLoading;
		public bool AddressBookLoading
		{
			get
			{
				return _AddressBookLoading;
				
			}
			set
			{
				_AddressBookLoading = value;
				OnPropertyChanged("AddressBookLoading");
			}
		}



		/// <summary>
		/// Builds a new collection ordered by address ID and assigns it to Addresses, so bindings
		/// see a single replacement. Example: IDs C, A, B become A, B, C. The items themselves are
		/// reused, so their Visible state carries over.
		/// </summary>
		private void SortList()
		{
			ObservableCollection<PELVAVIOAddressItemz> tmp_ci = new ObservableCollection<PELVAVIOAddressItemz>();

			if (Addresses != null)
			{
				foreach (var item in Addresses.OrderBy(k => k.Address.ID))
				{
					tmp_ci.Add(item);
				}
			}

			Addresses = tmp_ci;
		}




		private bool _StateEditable;
		public bool StateEditable
		{
			get
			{
				return _StateEditable;
			}
			set
			{
				_StateEditable = value;
				OnPropertyChanged("StateEditable");
			}
		}



		/// <summary>
		/// Choices for the address type selector, filled in the constructor with NONE first.
		/// </summary>
		private List<PELVAVIOAddressTypes> _AddressTypes;
		public List<PELVAVIOAddressTypes> AddressTypes
		{
			get
			{
				return _AddressTypes;
			}
			set
			{
				_AddressTypes = value;
				OnPropertyChanged("AddressTypes");
			}
		}


		/// <summary>
		/// Setting AddressType reloads the book only once _container is known; the constructor sets
		/// NONE before assigning _container, so that first set only stores the value.
		/// </summary>
		private PELVAVIOAddressTypes _AddressType = PELVAVIOAddressTypes.Sender;
		public PELVAVIOAddressTypes AddressType
		{
			get
			{
				return _AddressType;
			}
			set
			{
				_AddressType = value;
				OnPropertyChanged("AddressType");

				if (_container != null)
					LoadAddressBook();
			}
		}





		#endregion 


		IUserSecurityPermissions _securityRegistry;
		/// <summary>
		/// True while this view's import runs; AddressAdded then ignores added-address events,
		/// since the list is reloaded when the import completes.
		/// </summary>
		private bool _disableAddOnImport = false;

		/// <summary>
		/// Order matters: the collections exist before any handler can touch them, and the
		/// container and aggregator are stored before the subscriptions and before
		/// PopulateUserGroupList. Selecting the first book there starts the first load.
		/// LoadCountryList rethrows any failure, so a missing location provider makes construction
		/// fail.
		/// </summary>
		public PELVAVIOAddressesViewModel(ITNTAddressesView view
			, IEventAggregator eventaggregator
			, IUnityContainer container
			, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger
			, IUserSecurityPermissions securityRegistry) 
			: base(view, container, "PELVAVIO Addresses")
		{

			
			Addresses = new ObservableCollection<PELVAVIOAddressItemz>();


			// Insertion order is the display order of the address type selector.
			AddressTypes = new List<PELVAVIOAddressTypes>();
			
			AddressTypes.Add(PELVAVIOAddressTypes.NONE);
			AddressTypes.Add(PELVAVIOAddressTypes.Sender);
			AddressTypes .Add(PELVAVIOAddressTypes.Delivery);
			AddressTypes .Add(PELVAVIOAddressTypes.Pickup);
			AddressTypes .Add(PELVAVIOAddressTypes.ThirdParty);

			AddressType = PELVAVIOAddressTypes.NONE;

			// Written through the field, so no change notification is raised at construction.
			_StateEditable = true;
			ImportInProgress = false;



			_securityRegistry = securityRegistry;
			_container = container;
			_eventaggregator = eventaggregator;
			_Logger = logger;

			// Set through the field, so this empty collection gets no CollectionChanged handler;
			// PopulateUserGroupList replaces it through the property.
			_AddressBooks = new ObservableCollection<DatabaseType>();
			_States = new ObservableCollection<State>();
			
			
			// Each subscription here has a matching Unsubscribe in Dispose; keep the two lists
			// paired when adding events.
			_eventaggregator.GetEvent<AuthenticationCompleted>().Subscribe(ReloadUserGroups);
			_eventaggregator.GetEvent<PELVAVIOAddressAddedEvent>().Subscribe(AddressAdded);
			_eventaggregator.GetEvent<PELVAVIOAddressUpdatedEvent>().Subscribe(AddressUpdated);

			_eventaggregator.GetEvent<ImportCompleted>().Subscribe(ReloadAddressBook);
			_eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
			_eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
			_eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(Purge);

			// Builds the book list with no user argument and selects its first entry, which runs
			// LoadAddressBook.
			PopulateUserGroupList();
			

			LoadCountryList();
		}

		/// <summary>
		/// Shows status only for this view's import, and each such status also turns on suppression
		/// of AddressAdded. The message is set through the dispatcher, so it lands on the UI thread
		/// whatever thread published the event.
		/// </summary>
		private void UpdateImportMessage(ImportStatusUpdatePayload p)
		{
			if (p != null && p.JobID == _ImportGUID)
			{
				_disableAddOnImport = true;
				Application.Current.Dispatcher.BeginInvoke(new Action(() =>
				{
					ImportMessage = p.Message;
				}));
			}
		}

		/// <summary>
		/// Handler for ImportCompleted with the finished job's ID. Busy state and AddressAdded
		/// suppression are cleared for any job, but the list is reloaded only for this view's own
		/// import; AddressBookReloadRequested is published on every completion.
		/// </summary>
		private void ReloadAddressBook(string s)
		{
			_disableAddOnImport = false;
			
			DisableImport(s);

			if (s == _ImportGUID)
				LoadAddressBook();

			_eventaggregator.GetEvent<AddressBookReloadRequested>().Publish("AddressBookGUI");

		}


		/// <summary>
		/// Upserts by DatabaseID. Existing rows with the item's DatabaseID are removed, the item is
		/// added back only if it belongs to the selected book, and the list is re-sorted. Example:
		/// with book {User, 7}, an item with UserID 7 replaces its old row, while one with UserID 8
		/// only loses its old row. A Global book accepts every item.
		/// </summary>
		private void AddressAdded(PELVAVIOAddressItem item)
		{
			try
			{

				if (_disableAddOnImport)
					return;

				// Removing first means an edited copy replaces its old row instead of duplicating
				// it.
				if (Addresses.Count(k => k.Address.DatabaseID == item.DatabaseID) > 0)
				{
					List<PELVAVIOAddressItemz> delItem = Addresses.Where(k => k.Address.DatabaseID == item.DatabaseID).ToList();

					foreach(PELVAVIOAddressItemz deli in delItem)
					{
						Addresses.Remove(deli);
					}
				}


				switch (SelectedAddressBook.SelectedType)
				{
					case DatabaseTypes.User:
						if (item.UserID.HasValue && item.UserID.Value == SelectedAddressBook.ID)
						{
							Addresses.Add(new PELVAVIOAddressItemz() { Address = item });
						}
						break;
					case DatabaseTypes.Group:
						if (item.GroupID.HasValue && item.GroupID.Value == SelectedAddressBook.ID)
						{
							Addresses.Add(new PELVAVIOAddressItemz() { Address = item });
						}
						break;
					// The combined book matches the item's UserID or GroupID against the single ID
					// of the selected book.
					case DatabaseTypes.GlobalUserGroup:
						if (item.UserID.HasValue && item.UserID.Value == SelectedAddressBook.ID)
						{
							Addresses.Add(new PELVAVIOAddressItemz() { Address = item });
						}
						else if (item.GroupID.HasValue && item.GroupID.Value == SelectedAddressBook.ID)
						{
							Addresses.Add(new PELVAVIOAddressItemz() { Address = item });
						}
						break;
					case DatabaseTypes.Global:
						Addresses.Add(new PELVAVIOAddressItemz() { Address = item });
						break;
				}
				SortList();
			}
			catch (Exception)
			{ }
		}


		/// <summary>
		/// Replaces the first row whose ID matches case-insensitively, at the same index, so it
		/// keeps its position in the list; items with no matching row are ignored.
		/// </summary>
		private void AddressUpdated(PELVAVIOAddressItem item)
		{
			if ((Addresses.Count(k => k.Address.ID.ToUpper() == item.ID.ToUpper())) > 0)
			{
				PELVAVIOAddressItemz selItem = Addresses.First(k => k.Address.ID.ToUpper() == item.ID.ToUpper());
				int ndx = Addresses.IndexOf(selItem);
				Addresses.RemoveAt(ndx);

				Addresses.Insert(ndx, new PELVAVIOAddressItemz() { Address = item });
			}
		}


		/// <summary>
		/// After authentication the book list is rebuilt for the signed-in user; selecting its
		/// first entry reloads the addresses.
		/// </summary>
		private void ReloadUserGroups(User u)
		{
			PopulateUserGroupList(u);
		}

		private string ImportStarted = Resources.Resources.Import_Started;
		private string PurgingDatabase = Resources.Resources.Purging_Database;
		
		
		private RelayCommand _ImportAddresses = null;
		public ICommand ImportAddressesCommand
		{
			get
			{
				if (_ImportAddresses == null)
				{
					_ImportAddresses = new RelayCommand(param => this.ImportAddresses(), param => true);
				}
				return _ImportAddresses;
			}
		}

		/// <summary>
		/// Builds an ImportEvent that says where imported rows go, records its ID in _ImportGUID,
		/// then publishes it; the import itself runs in whichever subscriber handles
		/// ImportRequested. For GlobalUserGroup, the first User book decides the target, and Global
		/// is used when there is none or its ID is null. Example: books [GlobalUserGroup, User 7,
		/// Group 3] give User level with ID 7.
		/// </summary>
		void ImportAddresses()
		{

			try
			{
				ImportEvent ie = new ImportEvent();

				switch (_SelectedAddressBook.SelectedType)
				{
					case DatabaseTypes.Global:
						ie.GroupUserGlobal = ImportSecuirtyLevel.Global;
						break;
					case DatabaseTypes.GlobalUserGroup:
						if (AddressBooks.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
						{
							ie.GroupUserGlobal = ImportSecuirtyLevel.User;
							ie.GroupUserId = AddressBooks.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
							if (ie.GroupUserId == null)
								ie.GroupUserGlobal = ImportSecuirtyLevel.Global;
						}
						else
						{
							ie.GroupUserGlobal = ImportSecuirtyLevel.Global;
						}
						break;
					case DatabaseTypes.Group:
						ie.GroupUserGlobal = ImportSecuirtyLevel.Group;
						ie.GroupUserId = _SelectedAddressBook.ID;
						break;
					case DatabaseTypes.User:
						ie.GroupUserGlobal = ImportSecuirtyLevel.User;
						ie.GroupUserId = _SelectedAddressBook.ID;
						break;
				}


				ie.ImportDataType = typeof(PELVAVIOAddressItem);
				ie.ImportableDatabase = this.Caption;
				ie.WaitForExitBlockingMessage = false;
				// The current address type travels with the import so imported rows are stored
				// under it.
				ie.AdditionalDatasouceDataType = _AddressType;
				ie.StorageProvider = _container.Resolve<ITNTAddressesProvider>() as IImportableProvider;

				// Set before Publish: if a subscriber raises ImportStarted during the publish,
				// EnableImport already compares against this ID.
				_ImportGUID = ie.ImportGUID;



				_eventaggregator.GetEvent<ImportRequested>().Publish(ie);
			}
			catch (Exception ex)
			{
				string sErr = ex.Message.ToString();
			}
		}








		private RelayCommand _ExportAddresses = null;
		public ICommand ExportAddressesCommand
		{
			get
			{
				if (_ExportAddresses == null)
				{
					_ExportAddresses = new RelayCommand(param => this.Export(), param => true);
				}
				return _ExportAddresses;
			}
		}

		/// <summary>
		/// Exports every loaded address, including rows the filter has hidden, as a plain object
		/// list handed to the ExportRequested subscribers.
		/// </summary>
		void Export()
		{
			try
			{
				List<object> tmp_Addresses = new List<object>();

				foreach (PELVAVIOAddressItemz ab in _Addresses)
				{
					tmp_Addresses.Add(ab.Address);
				}


				ExportEvent ee = new ExportEvent();


				ee.DataTableToExport = null;
				ee.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
				ee.ExportType = typeof(PELVAVIOAddressItem);
				ee.ItemsToExport = tmp_Addresses;
				ee.ItemToExport = null;
				

				_eventaggregator.GetEvent<ExportRequested>().Publish(ee);
			}
			catch (Exception ex)
			{
				string sErr = ex.Message.ToString();
			}
		}







		private RelayCommand _AddAddress = null;
		public ICommand AddAddressCommand
		{
			get
			{
				if (_AddAddress == null)
				{
					_AddAddress = new RelayCommand(param => this.AddAddress(), param => true);
				}
				return _AddAddress;
			}

		}
		/// <summary>
		/// Opens a popup for a new address with a freshly resolved edit view model. A new address
		/// needs one concrete owner, so the combined GlobalUserGroup book is narrowed to the first
		/// User book if there is one, or else to Global with ID -5.
		/// </summary>
		void AddAddress()
		{
			try
			{
				DatabaseType tmp_dt = new DatabaseType();
				tmp_dt.SelectedType = _SelectedAddressBook.SelectedType;
				tmp_dt.ID = _SelectedAddressBook.ID;

				if (tmp_dt.SelectedType == DatabaseTypes.GlobalUserGroup)
				{
					if (AddressBooks.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
					{
						tmp_dt.SelectedType = DatabaseTypes.User;
						tmp_dt.ID = AddressBooks.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
					}
					else
					{
						tmp_dt.SelectedType = DatabaseTypes.Global;
						tmp_dt.ID = -5;
					}
				}



				PELVAVIOAddressEditViewModel tavm = _container.Resolve<PELVAVIOAddressEditViewModel>();
				tavm.Countries = _Countries;
				tavm.Clone = true;
				tavm.DatabaseUserType = tmp_dt;
				tavm.PELVAVIOAddressType = _AddressType;
				tavm.AddAddress = true;

				_eventaggregator.GetEvent<OpenPopupWindow>().Publish(tavm);
			}
			catch (Exception ex)
			{
				string sErr = ex.Message.ToString();
			}

		}




		private RelayCommand _CancelImportCommand = null;
		public ICommand CancelImportCommand
		{
			get
			{
				if (_CancelImportCommand == null)
				{
					_CancelImportCommand = new RelayCommand(param => this.CancelImport(), param => true);
				}
				return _CancelImportCommand;
			}
		}

		/// <summary>
		/// Publishes both cancel events with the current import ID; before any import was requested
		/// that ID is null.
		/// </summary>
		void CancelImport()
		{
			this._eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
			this._eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });
		}


		/// <summary>
		/// When this view's import starts, the list is emptied and the busy message shown. Rows
		/// come back through the reload on completion, and AddressAdded is suppressed until then.
		/// </summary>
		private void EnableImport(string id)
		{
			if (_ImportGUID == id)
			{
				Addresses.Clear();
				ImportMessage = ImportStarted;
				ImportInProgress = true;
				_disableAddOnImport = true;
			}
		}

		/// <summary>
		/// Clears busy state; ReloadAddressBook calls this for every import completion, whichever
		/// view started it.
		/// </summary>
		private void DisableImport(string id)
		{
			ImportMessage = "";
			ImportInProgress = false;
		}




		private string _ImportMessage;
		public string ImportMessage
		{
			get
			{
				return _ImportMessage;
			}
			set
			{
				_ImportMessage = value;
				OnPropertyChanged("ImportMessage");
			}
		}


		private bool _ImportInProgress;
		public bool ImportInProgress
		{
			get
			{
				return _ImportInProgress;
			}
			set
			{
				_ImportInProgress = value;
				OnPropertyChanged("ImportInProgress");
			}
		}







		private RelayCommand _DeleteAddressCommand = null;
		public ICommand DeleteAddressCommand
		{
			get
			{
				if (_DeleteAddressCommand == null)
				{
					_DeleteAddressCommand = new RelayCommand(param => this.DeleteAccount(), param => true);
				}
				return _DeleteAddressCommand;
			}
		}
		/// <summary>
		/// Asks for confirmation through DialogBoxService on a pool thread. Then, on the UI thread
		/// and only for an OK result, it publishes the deletion, deletes by DatabaseID through the
		/// provider and removes the one row with the same ID. status starts as Error, so any other
		/// result, including a dialog that threw, deletes nothing.
		/// </summary>
		void DeleteAccount()
		{
			try
			{
				if (_SelectedAddress != null)
				{
					DialogBox db = new DialogBox();
					db.Title = Resources.Resources.DeleteAddress;
					db.Message = Resources.Resources.AreYouSureYouWishToDelete + " `" + _SelectedAddress.Address.ID + "`?";
					db.Buttons.Yes = true;
					db.Buttons.No = true;

					DialogBoxStatus status = DialogBoxStatus.Error;

					Exception exOutput = null;
					Task.Run(() =>
					{
						try
						{
							DialogBoxService dbbox = this._container.Resolve<DialogBoxService>();
							status = dbbox.Show(db);
						}
						catch (Exception ex)
						{
							exOutput = ex;
						}
					}).ContinueWith(antecedent =>
					{
						Application.Current.Dispatcher.BeginInvoke(new Action(() =>
						{
							if (status == DialogBoxStatus.OK)
							{
								try
								{
									// _SelectedAddress is read here, after the dialog has closed,
									// not when the dialog was opened.
									_eventaggregator.GetEvent<PELVAVIOAddressDeletedEvent>().Publish(_SelectedAddress.Address);

									_AddressBook = this._container.Resolve<ITNTAddressesProvider>();
									_AddressBook.Delete(_SelectedAddress.Address.DatabaseID.Value);

									// Single throws when zero or several rows share this ID; the
									// surrounding catch then ends the deletion step.
									_Addresses.Remove(_Addresses.Single(k => k.Address.ID == _SelectedAddress.Address.ID));
									_SelectedAddress = null;
								}
								catch (Exception)
								{ }
							
							}
						}));



						if (exOutput != null)
						{
							string ProcName = (MethodBase.GetCurrentMethod()).Name;
							_Logger.Log(ProcName + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI",
								PriraVik.Client.Infrastructure.Adapters.Logging.Priority.None,
								0,
								PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
						}
					}, TaskContinuationOptions.OnlyOnRanToCompletion);


				}
			}
			catch (Exception ex)
			{
				string sErr = ex.Message.ToString();
			}
		}


		private RelayCommand _EditAddress = null;
		public ICommand EditAddressCommand
		{
			get
			{
				if (_EditAddress == null)
				{
					_EditAddress = new RelayCommand(param => this.EditAddress(), param => true);
				}
				return _EditAddress;
			}
		}
		/// <summary>
		/// Opens the edit popup for the selected row by its DatabaseID with Clone false; a row
		/// without a DatabaseID makes .Value throw, which the catch absorbs, and nothing opens.
		/// </summary>
		void EditAddress()
		{
			try
			{

				if (_SelectedAddress != null)
				{
					PELVAVIOAddressEditViewModel tavm = _container.Resolve<PELVAVIOAddressEditViewModel>();
					tavm.Countries = _Countries;
					tavm.Clone = false;

					tavm.AddressID = _SelectedAddress.Address.DatabaseID.Value;
					tavm.AddAddress = false;

					_eventaggregator.GetEvent<OpenPopupWindow>().Publish(tavm);
					
				}

			}
			catch (Exception ex)
			{
				string sErr = ex.Message.ToString();
			}
		}




		private RelayCommand _DuplicateAddress = null;
		public ICommand DuplicateAddressCommand
		{
			get
			{
				if (_DuplicateAddress == null)
				{
					// Unlike the other commands, can-execute follows CanAdd, which LoadAddressBook
					// sets false at the start of every load.
					_DuplicateAddress = new RelayCommand(param => this.DuplicateAddress(), param => CanAdd);
				}
				return _DuplicateAddress;
			}
		}
		/// <summary>
		/// Resolves the owner the same way as AddAddress. It also passes the selected row's
		/// DatabaseID with Clone and AddAddress both true, the combination that separates
		/// duplicating from adding, which has no AddressID, and from editing, which has Clone
		/// false.
		/// </summary>
		void DuplicateAddress()
		{
			try
			{

				if (_SelectedAddress != null)
				{
					DatabaseType tmp_dt = new DatabaseType();
					tmp_dt.SelectedType = _SelectedAddressBook.SelectedType;
					tmp_dt.ID = _SelectedAddressBook.ID;

					if (tmp_dt.SelectedType == DatabaseTypes.GlobalUserGroup)
					{
						if (AddressBooks.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
						{
							tmp_dt.SelectedType = DatabaseTypes.User;
							tmp_dt.ID = AddressBooks.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
						}
						else
						{
							tmp_dt.SelectedType = DatabaseTypes.Global;
							tmp_dt.ID = -5;
						}
					}



					PELVAVIOAddressEditViewModel tavm = _container.Resolve<PELVAVIOAddressEditViewModel>();
					tavm.Countries = _Countries;
					tavm.Clone = true;
					tavm.AddAddress = true;
					tavm.DatabaseUserType = tmp_dt;
					tavm.PELVAVIOAddressType = _AddressType;
					tavm.AddressID = _SelectedAddress.Address.DatabaseID.Value;
					_eventaggregator.GetEvent<OpenPopupWindow>().Publish(tavm);

					tavm.AddAddress = true;
				}
			}
			catch (Exception ex)
			{
				string sErr = ex.Message.ToString();
			}
		}





		/// <summary>
		/// Puts a placeholder with an empty code at index 0 so the country picker has a
		/// no-selection row. Any failure, including a null provider, is rethrown as one exception
		/// whose text starts with the missing-provider message.
		/// </summary>
		private void LoadCountryList()
		{
			try
			{
				ILocationProvider locationProvider = _container.Resolve<PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider>();
				if (locationProvider == null) throw new Exception(Resources.Resources.CountryProviderMissing);
				Countries = locationProvider.Country_Get();
				Countries.Insert(0, new PriraVik.BusinessObjects.Country() { Code = "", Name = "Select Country", ZipCityLookup = false });
			}
			catch (Exception ex)
			{
				throw new Exception(Resources.Resources.CountryProviderMissing + Environment.NewLine + Environment.NewLine + ex.Message.ToString());
			}
		}


		private DatabaseType _SelectedAddressBook;
		/// <summary>
		/// Every non-null assignment reloads the list, even when the same book is assigned again.
		/// </summary>
		public DatabaseType SelectedAddressBook
		{
			get
			{
				return _SelectedAddressBook;
			}
			set
			{
				_SelectedAddressBook = value;
				OnPropertyChanged("SelectedAddressBook");

				if (SelectedAddressBook != null)
				{
					LoadAddressBook();
				}
			}
		}




		/// <summary>
		/// Selects the first returned book, so the security helper is expected to return at least
		/// one entry.
		/// </summary>
		private void PopulateUserGroupList(IUser u = null)
		{
			AddressBooks = DatabaseSecurity.PopulateUserGroupList(_container, u);
			SelectedAddressBook = AddressBooks[0];
		}









		
		

		private ObservableCollection<State> _States;
		public ObservableCollection<State> States
		{
			get
			{
				return _States;
			}
			set
			{
				_States = value;
				OnPropertyChanged("States");
			}
		}
		

		/// <summary>
		/// LoadAddressBook forces this false at the start of each load and restores it from the
		/// book's security settings once the load actually begins.
		/// </summary>
		private bool _CanAdd = true;
		public bool CanAdd
		{
			get
			{
				return _CanAdd;
			}
			set
			{
				_CanAdd = value;
				OnPropertyChanged("CanAdd");
			}
		}

		private bool _CanEdit = false;
		public bool CanEdit
		{
			get
			{
				return _CanEdit;
			}
			set
			{
				_CanEdit = value;
				OnPropertyChanged("CanEdit");
			}
		}






		private List<Country> _Countries;
		public List<Country> Countries
		{
			get
			{
				return _Countries;
			}
			set
			{
				_Countries = value;
				OnPropertyChanged("Countries");
			}
		}




		/// <summary>
		/// Moves the CollectionChanged handler from the old collection to the new one, so changes
		/// inside the collection also raise AddressBooks; the handler is attached unconditionally,
		/// so assigning null throws.
		/// </summary>
		private ObservableCollection<DatabaseType> _AddressBooks;
		public ObservableCollection<DatabaseType> AddressBooks
		{
			get
			{
				return _AddressBooks;
			}
			set
			{
				if (_AddressBooks != null)
					_AddressBooks.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_AddressBooks_CollectionChanged);

				_AddressBooks = value;
				
				_AddressBooks.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_AddressBooks_CollectionChanged);
				OnPropertyChanged("AddressBooks");
			}
		}



		private bool _BoolSearchField;
		public bool BoolSearchField
		{
			get
			{
				return _BoolSearchField;
			}
			set
			{
				_BoolSearchField = value;
				OnPropertyChanged("BoolSearchField");
			}
		}



		private bool _TextSearchField;
		public bool TextSearchField
		{
			get
			{
				return _TextSearchField;
			}
			set
			{
				_TextSearchField = value;
				OnPropertyChanged("TextSearchField");
			}
		}
		
		/// <summary>
		/// Switching to no filter clears the search text; switching to a text field clears leftover
		/// Yes, No or All values. BoolSearchField ends false in both branches. A null value skips
		/// these adjustments but is still stored.
		/// </summary>
		private string _SearchField = _NoFilter;
		public string SearchField
		{
			get
			{
				return _SearchField;
			}
			set
			{

				if (value != null)
				{
					if (value == _NoFilter)
					{
						BoolSearchField = false;
						TextSearchField = false;
						SearchValue = "";
					}
					else
					{
						BoolSearchField = false;
						TextSearchField = true;
						if (SearchValue == "Yes" || SearchValue == "No" || SearchValue == "All")
							SearchValue = "";
					}
				}
				_SearchField = value;
				OnPropertyChanged("SearchField");
			}
		}

		private string _SearchValue;
		public string SearchValue
		{
			get
			{
				return _SearchValue;
			}
			set
			{
				_SearchValue = value;
				OnPropertyChanged("SearchValue");
			}
		}

		private string _SearchType = _Contains;
		public string SearchType
		{
			get
			{
				return _SearchType;
			}
			set
			{
				_SearchType = value;
				OnPropertyChanged("SearchType");
			}
		}




		void _AddressBooks_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			OnPropertyChanged("AddressBooks");
		}
		




		/// <summary>
		/// Provider cached from the latest load or delete; LoadAddressBook resolves it again on
		/// every call.
		/// </summary>
		ITNTAddressesProvider _AddressBook = null;
		private bool _LoadPending = false;



		/// <summary>
		/// Clears and reloads the rows for the selected book and address type. If a load is
		/// running, it only sets _LoadPending, and that load's continuation posts one more
		/// LoadAddressBook to the dispatcher. Several requests during one load therefore collapse
		/// into a single rerun using the latest settings.
		/// </summary>
		private void LoadAddressBook()
		{

			// Add stays disabled through a deferred call, a missing provider or a null book, until
			// a load actually starts.
			CanAdd = false;

			if (AddressBookLoading)
			{
				_LoadPending = true;
				return;
			}


			_AddressBook = this._container.Resolve<ITNTAddressesProvider>();
			if (_AddressBook == null)
			{
				Message message = new PriraVik.Client.Infrastructure.Message();
				message.MessageContents = PriraVik.Languages.Resources.Resources.DataProviderMissing;
				message.Title = PriraVik.Languages.Resources.Resources.DataProviderMissing;
				this._eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
				return;
			}


			if (SelectedAddressBook == null)
				return;


			// Security for the selected book, looked up against the full book list; its flags gate
			// editing and adding, and its User and Groups supply the query scope below.
			SelectedSecuredItem sItem = DatabaseSecurity.GetItemSecurity(_container, "AddressBookAdmin_A3FCED1F7CF5_", SelectedAddressBook, AddressBooks.ToList());


			CanEdit = sItem.CanEdit;
			CanAdd = sItem.CanAdd;


			Addresses.Clear();
			// Captured by both lambdas: the task stores the query result here and the continuation
			// reads it; it stays empty when Get throws.
			List<PELVAVIOAddressItem> addresses = new List<PELVAVIOAddressItem>();

			AddressBookLoading = true;

			Exception exOutput = null;
			Task.Run(() =>
			{

				try
				{

					int? UserId = null;
					if (sItem.User != null)
						UserId = sItem.User.UserId;

					List<int> dbGroups = new List<int>();
					int? SingleItemID = null;
					bool Global = false;

					// Example: a GlobalUserGroup book for user 7 in groups [3, 4] calls Get(type,
					// 7, [3, 4], true); a User book calls Get(type, 7, [], false).
					if(_SelectedAddressBook != null)
					{
						switch (_SelectedAddressBook.SelectedType)
						{
							case DatabaseTypes.Global:
								Global = true;
								//all global
								break;
							case DatabaseTypes.GlobalUserGroup:
								Global = true;
								//all global
								SingleItemID = UserId;
								if (sItem.User != null)
									dbGroups = sItem.Groups; //all assigned groups
								break;
							case DatabaseTypes.Group:
								if (sItem.User != null)
									dbGroups = sItem.Groups; //all assigned groups
								break;
							case DatabaseTypes.User:
								SingleItemID = UserId;  //single user
								break;
						}
					}


					// _AddressType is read on the pool thread at query time.
					addresses = _AddressBook.Get(_AddressType, SingleItemID, dbGroups, Global);

				}
				catch (Exception ex)
				{
					exOutput = ex;
				}
			}).ContinueWith(antecedent =>
			{
				// The continuation runs on a pool thread: Editable is computed there, and each Add
				// is posted to the dispatcher because Addresses is bound to the UI.
				foreach (PELVAVIOAddressItem address in addresses)
				{
					address.Editable = sItem.GlobalUserGroupEditable(SelectedAddressBook.SelectedType, address.UserID, address.GroupID);

					Application.Current.Dispatcher.BeginInvoke(new Action(() =>
					{
						Addresses.Add(new PELVAVIOAddressItemz() { Address = address });
					}));
				}





				// Cleared after every Add has been posted. A rerun is also posted to the
				// dispatcher and is queued behind those Adds, so its Clear runs after them.
				AddressBookLoading = false;

				if (_LoadPending)
				{
					_LoadPending = false;
					Application.Current.Dispatcher.BeginInvoke(new Action(() => LoadAddressBook()));
				}

				if (exOutput != null)
				{
					string ProcName = (MethodBase.GetCurrentMethod()).Name;
					_Logger.Log(ProcName + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI",
						PriraVik.Client.Infrastructure.Adapters.Logging.Priority.None,
						0,
						PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
				}
			}, TaskContinuationOptions.OnlyOnRanToCompletion);




		}










		/// <summary>
		/// Unsubscribes every handler the constructor subscribed, so the aggregator stops routing
		/// events to this instance. It then empties the collections and removes the FXILoginTime
		/// entry from the global data store if present; errors from the store are ignored.
		/// </summary>
		public void Dispose()
		{
			_AddressBooks = new ObservableCollection<DatabaseType>();
			_States = new ObservableCollection<State>();


			_eventaggregator.GetEvent<AuthenticationCompleted>().Unsubscribe(ReloadUserGroups);
			_eventaggregator.GetEvent<PELVAVIOAddressAddedEvent>().Unsubscribe(AddressAdded);
			_eventaggregator.GetEvent<PELVAVIOAddressUpdatedEvent>().Unsubscribe(AddressUpdated);

			_eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ReloadAddressBook);
			_eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
			_eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
			_eventaggregator.GetEvent<PurgeDatabaseEvent>().Unsubscribe(Purge);

			if (AddressBooks != null) AddressBooks.Clear();
			if (Addresses != null) Addresses.Clear();
			if (BoolValues != null) Array.Clear(BoolValues, 0, BoolValues.Length);
			if (Countries != null) Countries.Clear();
			if (SearchFields != null) Array.Clear(SearchFields, 0, SearchFields.Length);
			if (SearchTypes != null) Array.Clear(SearchTypes, 0, SearchTypes.Length);
			if (States != null) States.Clear();



			try
			{
				IGlobalDataStore store = this._container.Resolve<IGlobalDataStore>();
				if (store.ItemExists("FXILoginTime"))
				{
					store.RemoveItem("FXILoginTime");
				}
			}
			catch (Exception ex)
			{ }
		}






	}

}
