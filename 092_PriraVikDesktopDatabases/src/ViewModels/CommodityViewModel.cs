/*
 * Drives the commodity database screen: it keeps form fields for one commodity, a grid of
 * DatabaseItem rows loaded from ICommodityProvider for the chosen security scope, and commands to
 * add, update, duplicate, delete, import, export and purge. Commands publish requests on the event
 * aggregator and receive results through subscriptions that are filtered by the GUID this instance
 * issued, held in _ImportGUID and _PurgeID. Loading, purging and dialogs run on BackgroundWorker
 * threads, and their completion handlers update Items and the status properties. CanEditName acts
 * as the mode switch: when true, AddCommand inserts a new record; when false, it updates the
 * record picked by EditCommand. The constructor loads countries before the first ClearEntry,
 * because ClearEntry selects the "US" entry, and selecting the first scope triggers the first real
 * load.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.Databases.ViewModels
{
	/// <summary>
	/// Dispose removes every event subscription made in the constructor, so the aggregator stops
	/// calling into this instance, then empties and drops Items and Countries.
	/// </summary>
	public class CommodityViewModel : ViewModelBase, ICommodityViewModel
	{
		/// <summary>
		/// Services handed in by the constructor; providers are resolved from _container at each
		/// use rather than kept.
		/// </summary>
		private IEventAggregator _eventaggregator;
		private IUnityContainer _container;
		private ILogger _logger;
		private IUserSecurityPermissions _securityRegistry;

		/// <summary>
		/// Backing list for the grid rows; each row wraps one Commodity plus its Owner label and an
		/// editable flag.
		/// </summary>
		private ObservableCollection<DatabaseItem> _Items;
		/// <summary>
		/// Job id of the last import started by ImportCommand; start, status, completion and cancel
		/// events are acted on only when their id equals this value.
		/// </summary>
		private string _ImportGUID;

		public void Dispose()
		{
			_eventaggregator.GetEvent<PurgeDatabaseEvent>().Unsubscribe(Purge);
			_eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
			_eventaggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(DatabaseChange);
			_eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
			_eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
			_eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
			if (Countries != null) Countries.Clear();
			if (Items != null) Items.Clear();
			Countries = null;
			Items = null;

		}

		/// <summary>
		/// Order matters: Countries must exist before ClearEntry reads _Countries. The first
		/// LoadItems call returns early because no scope is selected yet; PopulateUserGroupList
		/// then selects the first scope, and that setter performs the actual load.
		/// </summary>
		public CommodityViewModel(ICommodityView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
			: base(view, container, "Commodity Database")
		{
			_securityRegistry = securityRegistry;
			_container = container;
			_eventaggregator = eventaggregator;
			_logger = logger;

			Items = new ObservableCollection<DatabaseItem>();

			// LoadCountryList rethrows any failure, so a missing location provider makes
			// construction fail.
			LoadCountryList();
			_eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(Purge);
			_eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
			LoadItems();
			ClearEntry();
			PopulateUserGroupList();
			ClearEntry();
			// Prism runs these two handlers on the publishing thread and keeps only a weak
			// reference to the subscriber; UpdateImportMessage therefore dispatches to the UI
			// itself.
			_eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(DatabaseChange, ThreadOption.PublisherThread, false);
			_eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage, ThreadOption.PublisherThread, false);
			_eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
			_eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
		}

		/// <summary>
		/// Adds a row when another part of the program reports an Add to the "COMMODITY" database.
		/// The row is skipped if a row with the same DatabaseID is already present: for example, if
		/// the grid holds DatabaseID 42 and the payload carries 42, the method returns without
		/// change.
		/// </summary>
		private void DatabaseChange(DatabaseUpdatePayload p)
		{
			try
			{
				if (p != null)
				{
					if (p.DatabaseName == "COMMODITY" && p.Action == DatabaseAction.Add)
					{
						foreach (DatabaseItem di in Items)
						{
							// Both casts assume every row and every payload item is a Commodity; a
							// different type throws here and lands in the empty catch.
							Commodity c1 = (Commodity)di.Item;
							Commodity c2 = (Commodity)p.Item;
							if (c1.DatabaseID == c2.DatabaseID) return;
						}
						Commodity c = (Commodity)p.Item;
						// The row starts from the current form contents, but its Item is replaced
						// by the payload item a few steps later. The Owner label follows the same
						// rule as AddCommand: "User" for the combined scope, otherwise the
						// selected scope's Name.
						DatabaseItem da = new DatabaseItem(this.CurrentItem, true);
						if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
							da.Owner = "User";
						else
							da.Owner = _SelectedSecuredList.Name;
						da.Item = p.Item;
						// This second guard checks row IDs rather than DatabaseIDs before adding.
						if (Items.Count(k => k.ID == da.ID) < 1) Items.Add(da);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// GUID issued for each purge popup; Purge ignores any PurgeDatabaseEvent that does not
		/// carry it.
		/// </summary>
		private string _PurgeID;
		private RelayCommand _PurgeCommand;
		public ICommand PurgeCommand
		{
			// Each run makes a new purge id, resolves a popup view model, gives it the current
			// scope's ID and type, and asks the shell to open it. The purge itself only happens
			// when a PurgeDatabaseEvent comes back with this id.
			get { return _PurgeCommand ?? (_PurgeCommand = new RelayCommand((object param) => { this._PurgeID = System.Guid.NewGuid().ToString(); PurgeDatabasePopupViewModel pu = _container.Resolve<PurgeDatabasePopupViewModel>(); pu.PurgeID = _PurgeID; pu.DatabaseName = "Commodities"; pu.SetDatabase(this._SelectedSecuredList.ID, this._SelectedSecuredList.SelectedType); _eventaggregator.GetEvent<OpenPopupWindow>().Publish(pu); }, (object param) => true)); }
		}

		/// <summary>
		/// Hidden while a purge runs, because the purge worker is created with cancellation
		/// disabled.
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
				this.OnPropertyChanged("CancelCommandVisible");
			}
		}

		/// <summary>
		/// Maps the payload's scope to PurgeSource arguments. Global and GlobalUserGroup both purge
		/// with null user and null group. Group passes only its ID, and User passes only its ID.
		/// Example: a Group scope with ID 7 leads to PurgeSource(null, 7, Import).
		/// </summary>
		private void Purge(PurgeDatabasePayload p)
		{
			if (p != null)
			{
				if (p.EventID == _PurgeID)
				{
					int? UserId, GroupId;
					// The commodity provider must also implement IImportableProvider; otherwise
					// this cast throws outside the try below.
					IImportableProvider database = (IImportableProvider)_container.Resolve<ICommodityProvider>();

					bool Global = false;
					UserId = null;
					GroupId = null;
					switch (p.DeleteType.SelectedType)
					{
						case DatabaseTypes.Global:
						case DatabaseTypes.GlobalUserGroup:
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
					}

					// Busy state is set on the UI thread before the worker starts and is undone in
					// the completion handler.
					ImportInProgress = true;
					ImportMessage = "Purging Database";
					CancelCommandVisible = false;
					try
					{
						System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
						bw.WorkerReportsProgress = true;
						bw.WorkerSupportsCancellation = false;

						bw.DoWork += (object s, DoWorkEventArgs args) =>
						{
							// At most one of these calls runs, because the Global case leaves both
							// ids null.
							if (Global) database.PurgeSource(null, null, AddressType.Import);
							if (UserId != null || GroupId != null) database.PurgeSource(UserId, GroupId, AddressType.Import);

						};

						// BackgroundWorker raises this on the thread that started it, so the
						// property changes and the reload happen on the UI thread; the reload runs
						// whether or not the purge threw.
						bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
						{
							ImportInProgress = false;
							ImportMessage = "";
							CancelCommandVisible = true;
							LoadItems();
						};
						bw.RunWorkerAsync();
					}
					catch (Exception)
					{
						ImportInProgress = false;
						ImportMessage = "Purging Database";
						CancelCommandVisible = true;
					}
				}
			}
		}

		private bool _CanEditName = true;
		private string _AddCommandButtonName = "Add";
		private RelayCommand _CountryCommand;
		/// <summary>
		/// Runs the country lookup service on a worker thread. lookup starts with Canceled set, so
		/// a lookup that throws, returns null or is canceled leaves the current country unchanged.
		/// </summary>
		public ICommand CountryCommand
		{
			get
			{
				return _CountryCommand ?? (_CountryCommand = new RelayCommand((object param) =>
				{
					System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
					bw.WorkerReportsProgress = true;
					bw.WorkerSupportsCancellation = false;
					CountryLookupInformation lookup = new CountryLookupInformation();
					lookup.Canceled = true;
					bw.DoWork += (object s, DoWorkEventArgs args) =>
					{
						ICountryLookupService dlg = _container.Resolve<ICountryLookupService>();
						lookup = dlg.FindCountry();
					};

					bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
					{
						if (lookup != null && !lookup.Canceled)
						{
							this.SetCountry(lookup.CountryCode);
						}
					};
					bw.RunWorkerAsync();
				}, (object param) => true)); ;
			}
		}

		#region Import/Export
		/// <summary>
		/// Status text shown during import or purge; UpdateImportMessage and EnableImport write it
		/// for the matching job.
		/// </summary>
		private string _ImportMessage;
		public string ImportMessage
		{
			get
			{
				return this._ImportMessage;
			}
			set
			{
				this._ImportMessage = value;
				this.OnPropertyChanged("ImportMessage");
			}

		}
		/// <summary>
		/// True while an import or purge is running; reset by ImportComplete, or by the purge
		/// completion handler.
		/// </summary>
		private bool _ImportInProgress;
		public bool ImportInProgress
		{
			get
			{
				return this._ImportInProgress;
			}
			set
			{
				this._ImportInProgress = value;
				this.OnPropertyChanged("ImportInProgress");
			}
		}

		/// <summary>
		/// Sends the current import id both as a raw ImportCanceledEvent and wrapped in
		/// StatusCancel; ImportInProgress is left as it is here.
		/// </summary>
		private RelayCommand _CancelImportCommand;
		public ICommand CancelImportCommand
		{
			get
			{
				return _CancelImportCommand ?? (_CancelImportCommand = new RelayCommand((object param) => { _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID); _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = _ImportGUID }); }, (object param) => true)); }
		}
		/// <summary>
		/// Can be called on a non-UI thread, so the message is posted to the WPF dispatcher with
		/// BeginInvoke and the publisher is not blocked.
		/// </summary>
		private void UpdateImportMessage(ImportStatusUpdatePayload p)
		{
			if (p != null)
			{
				if (p.JobID == _ImportGUID)
				{
					Application.Current.Dispatcher.BeginInvoke(new Action(() =>
					{
						ImportMessage = p.Message;
					}));

				}
			}
		}
		/// <summary>
		/// Marks the import as running only when the started job is the one this screen requested.
		/// </summary>
		private void EnableImport(string id)
		{
			if (_ImportGUID == id)
			{
				ImportMessage = "Import Started.";
				ImportInProgress = true;
			}
		}
		#endregion

		#region Country
		/// <summary>
		/// Fills Countries from the location provider, puts a placeholder with an empty code at
		/// index 0 and selects "US". Any failure is rethrown as a new Exception with the inner
		/// message appended.
		/// </summary>
		private void LoadCountryList()
		{
			try
			{
				ILocationProvider locationProvider = _container.Resolve<ILocationProvider>();
				if (locationProvider == null) throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");
				this.Countries = locationProvider.Country_Get();
				this.Countries.OrderBy(k => k.Code);
				// The placeholder has Code "", so SetCountry("") selects it when no real country
				// uses an empty code.
				this.Countries.Insert(0, new Country { Code = "", Name = "Select Country", ZipCityLookup = false });
				this.SetCountry("US");
			}
			catch (Exception ex)
			{
				throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.\n\n" + ex.Message.ToString());
			}
		}
		#endregion

		#region Security

		/// <summary>
		/// Scopes the user may pick (global, combined, user, groups), built by DatabaseSecurity for
		/// the current user.
		/// </summary>
		private ObservableCollection<DatabaseType> _SecuredSourceList;
		public ObservableCollection<DatabaseType> SecuredSourceList
		{
			get { return _SecuredSourceList; }
			set
			{
				this._SecuredSourceList = value;
				this.OnPropertyChanged("SecuredSourceList");
			}
		}

		private DatabaseType _SelectedSecuredList;
		public DatabaseType SelectedSecuredList
		{
			get { return _SelectedSecuredList; }
			// Every change of scope reloads the grid and resets the form; LoadItems ignores the
			// call while a load is running.
			set
			{
				this._SelectedSecuredList = value;
				this.OnPropertyChanged("SelectedSecuredList");
				this.LoadItems();
				this.ClearEntry();
			}
		}

		/// <summary>
		/// Picks the first scope returned; an empty list would throw on the index.
		/// </summary>
		private void PopulateUserGroupList(IUser u = null)
		{
			this.SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_container, u);
			this.SelectedSecuredList = this.SecuredSourceList[0];
		}

		#endregion

		/// <summary>
		/// ID of the grid row being edited, used by AddCommand to find and replace that row; null
		/// in Add mode.
		/// </summary>
		private string _EditingID;

		/// <summary>
		/// Provider resolved again by LoadItems, AddCommand and DeleteCommand; the load worker uses
		/// whatever this holds.
		/// </summary>
		private ICommodityProvider _Database;
		/// <summary>
		/// Refreshes the grid only for this screen's own import, then clears the busy flag.
		/// </summary>
		private void ImportComplete(string id)
		{
			if (id == _ImportGUID)
			{
				this.LoadItems();
				ImportInProgress = false;
			}
		}
		/// <summary>
		/// Disables adding while it works, resolves the provider, and shows a message and stops if
		/// none is found. It then reads edit and add rights for the selected scope, empties the
		/// grid at once, and fills it from a worker. Global asks Get(null, no groups, true);
		/// combined asks for the user id and groups from the security item with true; Group asks
		/// for only the selected group ID with false; User asks for the user id with false.
		/// </summary>
		private void LoadItems()
		{
			// A load already running makes this call return, so a second selection change while
			// loading does not start another worker; the completion handler resets LoadingDatabase
			// and loads again when the selection changed meanwhile.
			if (LoadingDatabase) return;
			this.CanAdd = false;
			this._Database = _container.Resolve<ICommodityProvider>();
			if (_Database == null)
			{
				Message message = new Message();
				message.MessageContents = "The data provider could not be found.  Please verify that the module exists in the framework.";
				message.Title = "Data Provider Missing?";
				_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
				return;
			}
			// With no scope selected nothing is loaded and CanAdd stays false.
			if (this.SelectedSecuredList == null) return;
			var sItem = DatabaseSecurity.GetItemSecurity(_container, "CommodityAdmin_EB755DAFFD30_", this.SelectedSecuredList, this.SecuredSourceList.ToList<DatabaseType>());

			this.CanEdit = sItem.CanEdit;
			this.CanAdd = sItem.CanAdd;
			Items.Clear();
			System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
			bw.WorkerReportsProgress = true;
			bw.WorkerSupportsCancellation = true;
			List<Commodity> itemz = new List<Commodity>();

			// Snapshot of the scope at start; the completion handler compares it with the current
			// scope to decide whether to load again.
			DatabaseType loadedList = this.SelectedSecuredList;
			this.LoadingDatabase = true;
			bw.DoWork += (object s, DoWorkEventArgs args) =>
			{
				// DoWork reads the selection when it runs, so a change made in between is picked
				// up here or by the reload check at the end.
				switch (this.SelectedSecuredList.SelectedType)
				{
					case DatabaseTypes.Global: itemz = _Database.Get(null, new List<int>(), true); break;
					case DatabaseTypes.GlobalUserGroup: itemz = _Database.Get(sItem.UserID, sItem.Groups, true); break;
					case DatabaseTypes.Group: List<int> grpz = new List<int>(); grpz.Add(_SelectedSecuredList.ID); itemz = _Database.Get(null, grpz, false); break;
					case DatabaseTypes.User: itemz = _Database.Get(sItem.UserID, new List<int>(), false); break;
				}

			};

			bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
			{
				// On error the message is shown, and itemz stays the empty list created above
				// unless Get had already returned, so no rows are added.
				if (args.Error != null)
				{
					Message loadError = new Message();
					loadError.MessageContents = args.Error.Message;
					loadError.Title = "Database Error";
					_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(loadError);
				}
				foreach (Commodity c in itemz)
				{
					// Per-row edit right from the security item, based on the selected scope type
					// and the row's user and group ids.
					bool Editable = sItem.GlobalUserGroupEditable(this.SelectedSecuredList.SelectedType, c.UserID, c.GroupID);

					// Owner is "Global" when the row has neither id. A user id is checked first
					// and named by the matching User entry in SecuredSourceList: for example,
					// UserID 5 with a User entry 5 named "Me" gives "Me", while UserID 9 with no
					// entry gives "Illegal User Access". Group ids are handled the same way.
					string Owner = "Global";
					if (c.UserID != null)
					{
						if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User && k.ID == c.UserID.Value) > 0) Owner = _SecuredSourceList.Where<DatabaseType>(k => k.SelectedType == DatabaseTypes.User && k.ID == c.UserID.Value).ToList<DatabaseType>()[0].DisplayName;
						else Owner = "Illegal User Access";
					}
					else if (c.GroupID != null)
					{
						if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.Group && k.ID == c.GroupID.Value) > 0) Owner = _SecuredSourceList.Where<DatabaseType>(k => k.SelectedType == DatabaseTypes.Group && k.ID == c.GroupID.Value).ToList<DatabaseType>()[0].DisplayName;
						else Owner = "Illegal Group Access";
					}

					DatabaseItem di = new DatabaseItem(c, Editable); di.Owner = Owner; Items.Add(di);

				}
				// The flag is cleared before the check so the reload below is not blocked by the
				// guard.
				this.LoadingDatabase = false;
				if (loadedList != this.SelectedSecuredList) this.LoadItems();
			};
			bw.RunWorkerAsync();

		}
		private bool _CanEdit;
		private bool _CanAdd;
		private bool _LoadingDatabase;

		#region General Properties
		/// <summary>
		/// Set from the security item on each load; presumably bound to the view's edit controls.
		/// </summary>
		public bool CanEdit
		{
			get { return _CanEdit; }
			set
			{
				_CanEdit = value;
				OnPropertyChanged("CanEdit");
			}
		}
		public bool CanAdd
		{
			get { return _CanAdd; }
			set
			{
				_CanAdd = value;
				OnPropertyChanged("CanAdd");
			}
		}

		/// <summary>
		/// Guard flag for LoadItems; true from worker start until its completion handler finishes.
		/// </summary>
		public bool LoadingDatabase
		{
			get { return _LoadingDatabase; }
			set
			{
				_LoadingDatabase = value;
				OnPropertyChanged("LoadingDatabase");
			}
		}

		public ObservableCollection<DatabaseItem> Items
		{
			get { return _Items; }
			set
			{
				_Items = value;
				OnPropertyChanged("Items");
			}
		}

		/// <summary>
		/// Shows "Update" after EditCommand, and "Add" after ClearEntry.
		/// </summary>
		public string AddCommandButtonName
		{
			get { return _AddCommandButtonName; }
			set
			{
				_AddCommandButtonName = value;
				OnPropertyChanged("AddCommandButtonName");
			}
		}

		/// <summary>
		/// Also the mode switch: true means AddCommand inserts; false means AddCommand updates the
		/// record in _EditID.
		/// </summary>
		public bool CanEditName
		{
			get { return _CanEditName; }
			set
			{
				_CanEditName = value;
				OnPropertyChanged("CanEditName");
			}
		}
		#endregion

		#region Import/Export
		private RelayCommand _ImportCommand;
		/// <summary>
		/// Builds an ImportEvent for Commodity at the selected scope's level. Global maps to
		/// Global. Combined maps to User with the first User entry's ID when one exists, otherwise
		/// Global. Group and User map to their own level with the selected ID. The event's GUID is
		/// stored before publishing so that later status events can be matched.
		/// </summary>
		public ICommand ImportCommand
		{
			get
			{
				return _ImportCommand ?? (_ImportCommand = new RelayCommand((object param) =>
				{
					try
					{
						ImportEvent importEvent = new ImportEvent();
						importEvent.ImportDataType = typeof(Commodity);
						importEvent.ImportableDatabase = "Commodity";
						importEvent.WaitForExitBlockingMessage = false;
						switch (this._SelectedSecuredList.SelectedType)
						{
							case DatabaseTypes.Global:
								importEvent.GroupUserGlobal = ImportSecuirtyLevel.Global;
								break;
							case DatabaseTypes.GlobalUserGroup:
								if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
								{
									importEvent.GroupUserGlobal = ImportSecuirtyLevel.User;
									importEvent.GroupUserId = this._SecuredSourceList.Where<DatabaseType>(k => k.SelectedType == DatabaseTypes.User).ToList<DatabaseType>()[0].ID;
									// A User entry with no ID makes the import fall back to global
									// level.
									if (importEvent.GroupUserId == null) importEvent.GroupUserGlobal = ImportSecuirtyLevel.Global;
								}
								else importEvent.GroupUserGlobal = ImportSecuirtyLevel.Global;
								break;
							case DatabaseTypes.Group:
								importEvent.GroupUserGlobal = ImportSecuirtyLevel.Group;
								importEvent.GroupUserId = this._SelectedSecuredList.ID;
								break;
							case DatabaseTypes.User:
								importEvent.GroupUserGlobal = ImportSecuirtyLevel.User;
								importEvent.GroupUserId = this._SelectedSecuredList.ID;
								break;
						}

						importEvent.StorageProvider = (IImportableProvider)_container.Resolve<ICommodityProvider>();
						_ImportGUID = importEvent.ImportGUID;
						_eventaggregator.GetEvent<ImportRequested>().Publish(importEvent);
					}
					catch (Exception ex)
					{
						string err = ex.Message.ToString();
					}
				}));
			}
		}
		#region ExportCommand
		private RelayCommand _ExportCommand;
		/// <summary>
		/// Exports exactly the rows currently in the grid, in grid order, as a list of their
		/// Commodity objects; the table and single-item fields are set to null because the
		/// ObjectList form is used.
		/// </summary>
		public ICommand ExportCommand
		{
			get
			{
				return _ExportCommand ?? (_ExportCommand = new RelayCommand((object param) =>
				{
					try
					{
						List<object> lobj = new List<object>();
						foreach (DatabaseItem dli in this._Items)
						{
							lobj.Add(dli.Item);
						}
						ExportEvent ex = new ExportEvent();
						ex.DataTableToExport = null;
						ex.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
						ex.ExportType = typeof(Commodity);
						ex.ItemsToExport = lobj;
						ex.ItemToExport = null;
						_eventaggregator.GetEvent<ExportRequested>().Publish(ex);
					}
					catch (Exception ex)
					{
						string err = ex.Message.ToString();
					}
				}));
			}
		}
		#endregion
		#endregion

		#region Data
		private RelayCommand _AddCommand;
		/// <summary>
		/// Validates the form first: any non-empty text from Validate is shown as "Invalid Entry"
		/// and nothing is saved. Otherwise it inserts or updates depending on CanEditName, then
		/// resets the form. Validate, Insert and Update errors are shown as "Database Error".
		/// </summary>
		public ICommand AddCommand
		{
			get
			{
				return _AddCommand ?? (_AddCommand = new RelayCommand((object param) =>
				{
					try
					{
						string err = this.CurrentItem.Validate();
						if (err.Length > 0)
						{
							Message message = new Message();
							message.MessageContents = this.CurrentItem.Validate();
							message.Title = "Invalid Entry";
							_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
							return;
						}

						this._Database = _container.Resolve<ICommodityProvider>();

						int? UserId, GroupId;
						if (CanEditName)
						{
							UserId = null;
							GroupId = null;

							// Ownership of a new record: Global gets no ids; User and combined get
							// the ID of the first User entry in SecuredSourceList, not the
							// selected entry's ID; Group gets the selected group ID.
							switch (this._SelectedSecuredList.SelectedType)
							{
								case DatabaseTypes.Global:
									break;
								case DatabaseTypes.User:
								case DatabaseTypes.GlobalUserGroup:
									if (this._SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0) UserId = this._SecuredSourceList.Where<DatabaseType>(k => k.SelectedType == DatabaseTypes.User).ToList<DatabaseType>()[0].ID;
									break;
								case DatabaseTypes.Group:
									GroupId = this._SelectedSecuredList.ID;
									break;
							}

							Commodity c = CurrentItem;
							// Insert returns the new DatabaseID, which is stored on the item so
							// later edits and deletes can address it.
							c.DatabaseID = _Database.Insert(c, UserId, GroupId);
							DatabaseItem di = new DatabaseItem(c, true);
							if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
								di.Owner = "User";
							else
								di.Owner = _SelectedSecuredList.Name;
							this.Items.Add(di);
						}
						else
						{
							// Update path: the record keeps _EditID, and the grid row is swapped
							// in place, keeping its index and Owner. If Single finds zero or
							// several rows, i stays 0 and the owner stays "", so the new row goes
							// to the top with no owner.
							int i = 0;
							DatabaseItem di;
							Commodity c = CurrentItem;
							string s = "";
							c.DatabaseID = _EditID;
							_Database.Update(c);
							try
							{
								i = _Items.IndexOf(_Items.Single<DatabaseItem>(k => k.ID == _EditingID));
								di = Items[i];
								s = di.Owner;
								Items.Remove(di);
							}
							catch (Exception)
							{
							}
							di = new DatabaseItem(c, true);
							di.Owner = s;
							Items.Insert(i, di);

						}
						ClearEntry();
					}
					catch (Exception ex)
					{
						Message message = new Message();
						message.MessageContents = ex.Message.ToString();
						message.Title = "Database Error";
						_eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
					}
				}));
			}
		}
		/// <summary>
		/// Returns the form to Add mode and blanks every field except WeightType, which keeps its
		/// last value. The country goes back to the single "US" entry; a failure there is swallowed
		/// so IDFocused is still set.
		/// </summary>
		private void ClearEntry()
		{
			this.CanEditName = true;
			this.AddCommandButtonName = "Add";
			this._EditingID = null;
			this._EditID = null;
			try
			{
				this.ID = "";
				this.Description = "";
				this.NumberOfUnits = null;
				this.UnitOfMeasure = UnitOfMeasure.None;
				this.UnitValue = null;
				this.Currency = CurrencyOptions.None;
				this.Weight = null;
				this.HarmonizedCode = "";
				this.PartNo = "";
				this.MarksAndNumbers = "";
				this.SmartpostURL = "";
				this.ExportLicense = "";
				this.ExportExpireDate = null;
				if (this._Countries.Count > 0)
					this.Country = this._Countries.Single<Country>(k => k.Code == "US");
			}
			catch (Exception ex)
			{
				string err = ex.Message.ToString();
			}
			this.IDFocused = true;
		}
		#region Clear
		private RelayCommand _ClearCommand;
		public ICommand ClearCommand
		{
			get
			{
				return _ClearCommand ?? (_ClearCommand = new RelayCommand((object param) =>
				{
					try
					{
						ClearEntry();
					}
					catch (Exception ex)
					{
						string err = ex.Message.ToString();
					}
				}));
			}
		}
		#endregion
		private RelayCommand _DeleteCommand;
		/// <summary>
		/// Expects a DatabaseItem. It asks for confirmation through DialogBoxService on a worker
		/// thread. udlgRtn starts as Loading, so any answer other than Yes leaves the row alone. On
		/// Yes, the record is deleted only if it has a DatabaseID, but the row is removed either
		/// way.
		/// </summary>
		public ICommand DeleteCommand
		{
			get
			{
				return _DeleteCommand ?? (_DeleteCommand = new RelayCommand((object param) =>
				{
					try
					{
						if (param is DatabaseItem)
						{
							DatabaseItem item = (DatabaseItem)param;
							// A non-Commodity item gives null here and throws when building the
							// message, which the outer catch handles.
							Commodity di = (item.Item as Commodity);
							this._Database = _container.Resolve<ICommodityProvider>();
							DialogBox db = new DialogBox
							{
								Title = "Delete Commodity?",
								Message = "Are you sure you wish to delete " + " `" + di.ID + "`?"
							};
							db.Buttons.Yes = true;
							db.Buttons.No = true;
							DialogBoxStatus udlgRtn = DialogBoxStatus.Loading;
							System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
							bw.WorkerReportsProgress = true;
							bw.WorkerSupportsCancellation = false;
							bw.DoWork += (object s, DoWorkEventArgs args) =>
							{
								DialogBoxService dlg = _container.Resolve<DialogBoxService>();
								udlgRtn = dlg.Show(db);
							};

							bw.RunWorkerCompleted += (object s, RunWorkerCompletedEventArgs args) =>
							{
								if (udlgRtn == DialogBoxStatus.Yes)
								{
									try
									{
										if (di.DatabaseID.HasValue == true)
											_Database.Delete(di.DatabaseID.Value);
										Items.Remove(item);
									}
									catch (Exception)
									{
									}
								}
							};
							bw.RunWorkerAsync();
						}
					}
					catch (Exception ex)
					{
						string err = ex.Message.ToString();
					}
					// Runs as soon as the worker starts, before the user answers the dialog.
					this.ClearEntry();
				}));
			}
		}
		#region Edit
		/// <summary>
		/// Database record id being edited; AddCommand writes it onto the item before calling
		/// Update.
		/// </summary>
		private int? _EditID;
		private RelayCommand _EditCommand;
		public ICommand EditCommand
		{
			get
			{
				// The edit markers are set after CurrentItem is assigned, because the CurrentItem
				// setter calls ClearEntry, which would null them.
				return _EditCommand ?? (_EditCommand = new RelayCommand((object param) =>
				{
					try
					{
						if (param is DatabaseItem)
						{
							ClearEntry();
							Commodity c = (((DatabaseItem)param).Item as Commodity);
							this.CurrentItem = c;
							this.AddCommandButtonName = "Update";
							this._EditingID = ((DatabaseItem)param).ID;
							this._EditID = c.DatabaseID;
							this.CanEditName = false;
						}
					}
					catch (Exception ex)
					{
						string err = ex.Message.ToString();
					}
				}));
			}
		}
		#endregion
		#region Duplicate
		private RelayCommand _DuplicateCommand;
		/// <summary>
		/// Loads the row into the form with a blank ID and stays in Add mode, so the next
		/// AddCommand inserts a new record.
		/// </summary>
		public ICommand DuplicateCommand
		{
			get
			{
				return _DuplicateCommand ?? (_DuplicateCommand = new RelayCommand((object param) =>
				{
					try
					{
						if (param is DatabaseItem)
						{
							// IDFocused is set false before ClearEntry and true at the end, so the
							// view gets a false-then-true sequence.
							IDFocused = false;
							ClearEntry();
							this.CurrentItem = (((DatabaseItem)param).Item as Commodity);
							this.ID = "";
							IDFocused = true;
							CanEditName = true;
						}
					}
					catch (Exception ex)
					{
						string err = ex.Message.ToString();
					}
				}));
			}
		}
		#endregion
		/// <summary>
		/// The getter builds a new Commodity from the form fields on every read. Empty nullable
		/// fields leave the Commodity defaults, and Country must be non-null, which SetCountry
		/// ensures.
		/// </summary>
		private Commodity CurrentItem
		{
			get
			{
				Commodity c = new Commodity();
				c.ID = ID;
				c.CountryOfManufacture = this.Country.Code;
				c.Description = this.Description;
				
				// License data is copied only when ExportLicense is not "", which ClearEntry sets
				// as the empty state.
				if(ExportLicense != "")
				{
					c.ExportLicenseInfo.LicenseNumber = this.ExportLicense;
					c.ExportLicenseInfo.ExpireDate = this.ExportExpireDate;
				}
				c.HarmonizedCode = this.HarmonizedCode;
				c.ID = this.ID;
				c.ItemWeight.Units = this.WeightType;
				if (Weight.HasValue) c.ItemWeight.Weight = this.Weight.Value;
				c.MarksAndNumbers = this.MarksAndNumbers;
				if (this.NumberOfUnits != null) c.NumberOfUnits = this.NumberOfUnits.Value;
				c.PartNumber = this.PartNo;
				c.SmartPostDescriptiveURL = this.SmartpostURL;
				c.UnitsOfMeasure = this.UnitOfMeasure;
				// Currency is copied only together with an amount, so a currency with no unit
				// value is dropped.
				if (UnitValue != null) { c.UnitValue.Amount = this.UnitValue.Value; c.UnitValue.Currency = this.Currency; }
				return c;
			}
			// The setter calls ClearEntry first, which also leaves edit mode; callers that need
			// Update mode must set the edit markers afterwards. License fields are filled only for
			// a non-blank number, so otherwise they stay as cleared.
			set
			{
				ClearEntry();
				this.SetCountry(value.CountryOfManufacture);
				this.ID = value.ID;
				this.Description = value.Description;
				this.NumberOfUnits = value.NumberOfUnits;
				this.UnitOfMeasure = value.UnitsOfMeasure;
				this.UnitValue = value.UnitValue.Amount;
				this.Currency = value.UnitValue.Currency;
				this.Weight = value.ItemWeight.Weight;
				this.WeightType = value.ItemWeight.Units;
				this.HarmonizedCode = value.HarmonizedCode;
				this.PartNo = value.PartNumber;
				this.MarksAndNumbers = value.MarksAndNumbers;
				this.SmartpostURL = value.SmartPostDescriptiveURL;
				if (value.ExportLicenseInfo.LicenseNumber != null && value.ExportLicenseInfo.LicenseNumber.Trim() != "")
				{
					this.ExportLicense = value.ExportLicenseInfo.LicenseNumber;
					this.ExportExpireDate = value.ExportLicenseInfo.ExpireDate;
				}
			}
		}
		/// <summary>
		/// Placeholder plus the provider's countries; it is read by SetCountry and ClearEntry.
		/// </summary>
		private List<Country> _Countries;
		public List<Country> Countries
		{
			get { return this._Countries; }
			set
			{
				_Countries = value;
				this.OnPropertyChanged("Countries");
			}
		}
		/// <summary>
		/// Needs exactly one country with the code. No match, or more than one, gives an empty
		/// Country, so Country is never null after this call.
		/// </summary>
		public void SetCountry(string code)
		{
			try
			{
				this.Country = this.Countries.Single<Country>(k => k.Code == code);
			}
			catch (Exception)
			{
				this.Country = new Country();
			}
		}

		/// <summary>
		/// Backing fields for the form inputs that CurrentItem reads and writes.
		/// </summary>
		private string _ID;
		private Country _Country;
		private bool _IDFocused;
		private string _Description;
		private double? _NumberOfUnits = null;
		private UnitOfMeasure _UnitOfMeasure;
		private decimal? _UnitValue;
		private CurrencyOptions _Currency;
		private double? _Weight = null;
		private WeightType _WeightType;
		private string _HarmonizedCode;
		private string _PartNo;
		private string _MarksAndNumbers;
		private string _SmartpostURL;
		private string _ExportLicense;
		private DateTime? _ExportExpireDate;

		public DateTime? ExportExpireDate
		{
			get
			{
				return _ExportExpireDate;
			}
			set
			{
				_ExportExpireDate = value;
				this.OnPropertyChanged("ExportExpireDate");
			}
		}
		public string ExportLicense
		{
			get
			{
				return _ExportLicense;
			}
			set
			{
				_ExportLicense = value;
				this.OnPropertyChanged("ExportLicense");
			}
		}


		public string SmartpostURL
		{
			get
			{
				return _SmartpostURL;
			}
			set
			{
				_SmartpostURL = value;
				this.OnPropertyChanged("SmartpostURL");
			}
		}
		public string MarksAndNumbers
		{
			get
			{
				return _MarksAndNumbers;
			}
			set
			{
				_MarksAndNumbers = value;
				this.OnPropertyChanged("MarksAndNumbers");
			}
		}
		public string PartNo
		{
			get
			{
				return _PartNo;
			}
			set
			{
				_PartNo = value;
				this.OnPropertyChanged("PartNo");
			}
		}
		public string HarmonizedCode
		{
			get
			{
				return _HarmonizedCode;
			}
			set
			{
				_HarmonizedCode = value;
				this.OnPropertyChanged("HarmonizedCode");
			}
		}
		public WeightType WeightType
		{
			get
			{
				return _WeightType;
			}
			set
			{
				_WeightType = value;
				this.OnPropertyChanged("WeightType");
			}
		}
		public double? Weight
		{
			get
			{
				return _Weight;
			}
			set
			{
				_Weight = value;
				this.OnPropertyChanged("Weight");
			}
		}
		public CurrencyOptions Currency
		{
			get
			{
				return _Currency;
			}
			// Like the other properties, setting Currency raises a change notification.
			set
			{
				_Currency = value;
				this.OnPropertyChanged("Currency");
			}
		}
		public decimal? UnitValue
		{
			get
			{
				return _UnitValue;
			}
			set
			{
				_UnitValue = value;
				this.OnPropertyChanged("UnitValue");
			}
		}
		public UnitOfMeasure UnitOfMeasure
		{
			get
			{
				return _UnitOfMeasure;
			}
			set
			{
				_UnitOfMeasure = value;
				this.OnPropertyChanged("UnitOfMeasure");
			}
		}
		public double? NumberOfUnits
		{
			get
			{
				return _NumberOfUnits;
			}
			set
			{
				_NumberOfUnits = value;
				this.OnPropertyChanged("NumberOfUnits");
			}
		}

		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
				this.OnPropertyChanged("Description");
			}
		}
		public Country Country
		{
			get
			{
				return _Country;
			}
			set
			{
				_Country = value;
				this.OnPropertyChanged("Country");
			}
		}
		public string ID
		{
			get
			{
				return _ID;
			}
			set
			{
				_ID = value;
				this.OnPropertyChanged("ID");
			}
		}
		/// <summary>
		/// Set true at the end of ClearEntry and by DuplicateCommand; Duplicate lowers it first.
		/// </summary>
		public bool IDFocused
		{
			get
			{
				return this._IDFocused;
			}
			set
			{
				this._IDFocused = value;
				this.OnPropertyChanged("IDFocused");
			}
		}
		#endregion
	}
}
