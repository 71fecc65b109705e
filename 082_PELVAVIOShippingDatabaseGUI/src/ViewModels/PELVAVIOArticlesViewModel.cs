/*
 * Backs an editing screen for PELVAVIOArticle records. It loads the articles visible to the
 * selected global, user or group source into Items, edits one article through bound form
 * properties, and saves, deletes, duplicates, imports, exports or purges through the resolved
 * ITNTArticlesProvider and the Prism event aggregator. The CurrentItem property converts between
 * the form fields and an article, and CanEditName doubles as the switch between inserting a new
 * article and updating the one picked by EditCommand. Slow work runs on thread-pool tasks whose
 * continuations hand results back through the WPF dispatcher. Import and purge events are matched
 * against job IDs this instance stored, and Dispose removes the subscriptions made in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Common;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.Database.GUI.Events;
using PELVAVIO.Shipping.Database.GUI.Models;
using PELVAVIO.Shipping.Database.GUI.Views;

namespace PELVAVIO.Shipping.Database.GUI.ViewModels
{
    /// <summary>
    /// Passes the articles database constant from PELVAVIODatabaseProvider to the base view model
    /// together with the view and container.
    /// </summary>
    public class PELVAVIOArticlesViewModel : ViewModelBase, ITNTArticlesViewModel
    {
        #region Private Variables

        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// Caption of the add button; ClearEntry sets it to "Add" and EditCommand sets it to
        /// Resources.Update.
        /// </summary>
        private string _AddCommandButtonName = Resources.CommandAdd;

        /// <summary>
        /// True while the form holds a new article and false while it holds one picked by
        /// EditCommand; AddCommand inserts when true and updates when false.
        /// </summary>
        private bool _CanEditName = true;

        private ObservableCollection<DatabaseItem> _Items;

        /// <summary>
        /// Set by LoadItems while its background fetch runs and cleared on the UI thread after the
        /// rows are added.
        /// </summary>
        private bool _LoadingDatabase;

        private bool _ReloadPending;

        /// <summary>
        /// Job ID of the last import requested from this screen; status, start and completion
        /// events carrying any other ID are ignored.
        /// </summary>
        private string _ImportGUID;

        private bool _CanAdd;
        private bool _CanEdit;
        private ObservableCollection<DatabaseType> _SecuredSourceList;
        private DatabaseType _SelectedSecuredList;
        /// <summary>
        /// ID of the grid row being edited, used by AddCommand to find and replace that row; unlike
        /// _EditID it is not the article's database key.
        /// </summary>
        private string _EditingID;
        /// <summary>
        /// Resolved again from the container by LoadItems, AddCommand and DeleteCommand before each
        /// use.
        /// </summary>
        private ITNTArticlesProvider _Database;
        private RelayCommand _ImportCommand;
        private RelayCommand _ExportCommand;
        private RelayCommand _AddCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _EditCommand;
        private RelayCommand _DuplicateCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Fresh ID handed to the purge popup so Purge acts only on the confirmation published for
        /// that popup.
        /// </summary>
        private string _PurgeID;
        private RelayCommand _PurgeCommand;
        private RelayCommand _CountryCommand;
        /// <summary>
        /// Localized texts shown in ImportMessage when an import starts or a purge runs.
        /// </summary>
        private string ImportStarted = Resources.Import_Started;
        private string PurgingDatabase = Resources.Purging_Database;
        private string _ImportMessage;
        private bool _ImportInProgress;
        private RelayCommand _CancelImportCommand;
        private bool _CancelCommandVisible = true;
        private bool _AddButtonEnabled = true;
        /// <summary>
        /// DatabaseID of the article being edited, passed to Update; null while a new article is
        /// being entered.
        /// </summary>
        private int? _EditID;
        private List<Country> _Countries;
        private string _Code;
        private Country _Country;
        private bool _IDFocused;
        private string _Description;
        private int? _Quantity;
        private UnitOfMeasure _UnitOfMeasure;
        private decimal? _ItemValue;
        private CountryCurrency _Currency;
        private double? _ItemWeight;
        private WeightType _WeightType;
        private string _HarmonizedCode;
        private string _PackingGroup;
        private string _UNNumber;
        private string _SmartpostURL;
        private string _ExportLicense;
        private DateTime? _ExportExpireDate;
        private List<string> _PackingGroups;
        private string _InvoiceDescription1;
        private string _InvoiceDescription2;
        private string _InvoiceDescription3;

        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// Stores the services, fills the country and packing-group lists, selects the first
        /// security source (which triggers the first real load) and subscribes to purge, import and
        /// database-change events.
        /// </summary>
        public PELVAVIOArticlesViewModel(ITNTArticlesView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, PELVAVIODatabaseProvider.ArticlesDatabase)
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
            Items = new ObservableCollection<DatabaseItem>();

            // Rethrows if the location provider cannot be resolved or fails, so construction fails
            // without a country list.
            LoadCountryList();

            // Each purge and import handler compares the payload's ID with _PurgeID or _ImportGUID
            // before acting.
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(Purge);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);

            PackingGroups = new List<string>();
            PackingGroups.Add("");
            PackingGroups.Add("I");
            PackingGroups.Add("II");
            PackingGroups.Add("III");
            // Index 0 is the empty entry, used for an article with no packing group and as the
            // reset value in ClearEntry.
            PackingGroup = PackingGroups[0];

            // Order matters: ClearEntry reads Countries and PackingGroups, so both are filled
            // first. This first LoadItems runs while SelectedSecuredList is still null, so it only
            // resolves the provider and clears CanAdd; the rows actually load when
            // PopulateUserGroupList sets SelectedSecuredList, whose setter calls LoadItems and
            // ClearEntry.
            LoadItems();
            ClearEntry();
            PopulateUserGroupList();

            ClearEntry();

            // Mirrors inserts made through the provider into Items; see DatabaseChange.
            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(DatabaseChange);

            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
        }

        #endregion Constructor

        #region Event Handlers

        /// <summary>
        /// Any exception, such as a payload item that is not a PELVAVIOArticle failing the cast, is
        /// swallowed and the event is ignored.
        /// </summary>
        private void DatabaseChange(DatabaseUpdatePayload p)
        {
            try
            {
                // Only inserts into the "PELVAVIOArticles" database, the name 048's provider
                // publishes under, are mirrored here. An insert whose DatabaseID is already in the
                // list is ignored, so a row added by this screen's own AddCommand is not shown twice.
                if (p != null && p.DatabaseName == "PELVAVIOArticles" && p.Action == DatabaseAction.Insert)
                {
                    foreach (var l in Items)
                    {
                        PELVAVIOArticle ca = ((PELVAVIOArticle)l.Item);
                        PELVAVIOArticle ca2 = ((PELVAVIOArticle)p.Item);
                        if (ca.DatabaseID == ca2.DatabaseID) return;
                    }

                    PELVAVIOArticle ca3 = ((PELVAVIOArticle)p.Item);
                    // The row is built from the current form and then given the published article
                    // as its Item; the owner label follows the AddCommand rule of "User" in the
                    // combined view and otherwise the selected source's Name.
                    DatabaseItem di = new DatabaseItem(CurrentItem, Editable: true);
                    if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup) { di.Owner = "User"; } else { di.Owner = _SelectedSecuredList.Name; }
                    di.Item = p.Item;
                    // A second guard, by row ID, before the row is appended.
                    if (Items.Where(k => k.ID == di.ID).Count() < 1) Items.Add(di);
                }
            }
            catch (Exception ex) { }
        }

        #endregion Event Handlers

        #region Voids

        /// <summary>
        /// Each click makes a new _PurgeID and opens the purge popup through OpenPopupWindow with
        /// the selected source's ID and type; the purge itself runs in Purge when the popup
        /// publishes PurgeDatabaseEvent with that ID.
        /// </summary>
        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null) _PurgeCommand = new RelayCommand(param =>
                { _PurgeID = Guid.NewGuid().ToString(); var f = _container.Resolve<PurgeDatabasePopupViewModel>(); f.PurgeID = _PurgeID; f.DatabaseName = "PELVAVIOArticles"; f.SetDatabase(_SelectedSecuredList.ID, this._SelectedSecuredList.SelectedType); _eventaggregator.GetEvent<OpenPopupWindow>().Publish(f); }, param => true);
                return _PurgeCommand;
            }
        }

        public bool CancelCommandVisible
        {
            get => _CancelCommandVisible;

            set
            {
                _CancelCommandVisible = value;
                OnPropertyChanged("CancelCommandVisible");
            }
        }

        /// <summary>
        /// Maps the confirmed delete type onto provider arguments. Global and GlobalUserGroup both
        /// purge the shared rows with (null, null), while User or Group purge only that owner's
        /// rows; for example DeleteType User with ID 12 calls PurgeSource(12, null,
        /// ImportableData). Any other type purges nothing, yet the progress display still appears
        /// and the list reloads.
        /// </summary>
        private void Purge(PurgeDatabasePayload p)
        {
            if (p != null && p.EventID == _PurgeID)
            {
                int? UserId, GroupId;

                // The cast throws if the registered articles provider does not implement
                // IImportableProvider.
                IImportableProvider database = (IImportableProvider)_container.Resolve<ITNTArticlesProvider>();
                UserId = null;
                GroupId = null;
                bool Global = false;

                switch (p.DeleteType.SelectedType)
                {
                    case DatabaseTypes.Global: Global = true; UserId = null; GroupId = null; break;
                    case DatabaseTypes.User: UserId = p.DeleteType.ID; break;
                    case DatabaseTypes.Group: GroupId = p.DeleteType.ID; break;
                    case DatabaseTypes.GlobalUserGroup: Global = true; UserId = null; GroupId = null; break;
                }

                // The progress display reuses the import fields; the cancel button is hidden for
                // the purge and shown again in the continuation.
                ImportInProgress = true;
                ImportMessage = PurgingDatabase;
                CancelCommandVisible = false;
                try
                {
                    Exception exOutput = null;
                    // Exceptions are caught inside the task and kept in exOutput, so the task
                    // still ends normally and the OnlyOnRanToCompletion continuation runs.
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        try
                        {
                            if (Global) database.PurgeSource(null, null, AddressType.ImportableData);
                            if (UserId != null || GroupId != null) database.PurgeSource(UserId, GroupId, AddressType.ImportableData);
                        }
                        catch (Exception ex)
                        {
                            exOutput = ex;
                        }
                    }).ContinueWith(antecedent =>
                    {
                        // Bound properties and Items are changed only through the dispatcher; the
                        // reload shows what remains after the purge.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            ImportInProgress = false;
                            ImportMessage = "";
                            CancelCommandVisible = true;
                            LoadItems();
                        }));

                        // The error is logged on the continuation's thread, independently of the
                        // queued UI update.
                        if (exOutput != null)
                        {
                            string currentMethod = MethodBase.GetCurrentMethod().Name;
                            _logger.Log(currentMethod + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI", Priority.None, 0, TraceEventType.Error);
                        }
                    }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
                }
                catch (Exception ex)
                {
                    // Reached only if starting the task fails; the cancel button is restored and
                    // the progress flag cleared.
                    ImportInProgress = false;
                    ImportMessage = PurgingDatabase;
                    CancelCommandVisible = true;
                }
            }
        }

        /// <summary>
        /// Runs the country lookup service on a background task and applies the chosen code through
        /// SetCountry on the UI thread.
        /// </summary>
        public ICommand CountryCommand
        {
            get
            {
                if (_CountryCommand == null) _CountryCommand = new RelayCommand(param =>
                {
                    DialogBoxStatus dbs = DialogBoxStatus.Cancel;

                    CountryLookupInformation lookup = new CountryLookupInformation();
                    // Starts out canceled, so a lookup that throws leaves the form's country
                    // unchanged.
                    lookup.Canceled = true;

                    Exception exOutput = null;
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        try
                        {
                            ICountryLookupService lookupService = _container.Resolve<ICountryLookupService>();
                            lookup = lookupService.FindCountry();
                        }
                        catch (Exception ex)
                        {
                            exOutput = ex;
                        }
                    }).ContinueWith(antecedent =>
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // A null or canceled result changes nothing; a code that is not in
                            // Countries makes SetCountry fall back to an empty Country.
                            if (lookup != null && lookup.Canceled == false)
                            {
                                SetCountry(lookup.CountryCode);
                            }
                        }));

                        if (exOutput != null)
                        {
                            string currentMethod = MethodBase.GetCurrentMethod().Name;
                            _logger.Log(currentMethod + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI", Priority.None, 0, TraceEventType.Error);
                        }
                    }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);

                }, param => true);
                return _CountryCommand;
            }
        }

        /// <summary>
        /// Shows only status for this screen's import job; the message is assigned through the
        /// dispatcher, so the publisher's thread does not matter.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null && p.JobID == _ImportGUID)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ImportMessage = p.Message;
                }));
            }
        }

        /// <summary>
        /// Turns the progress display on when the import requested from this screen reports that it
        /// has started.
        /// </summary>
        private void EnableImport(string id)
        {
            if (_ImportGUID == id)
            {
                ImportMessage = ImportStarted;
                ImportInProgress = true;
            }
        }

        private void DisableImport(string id)
        {
            ImportMessage = "";
            ImportInProgress = false;
        }

        /// <summary>
        /// Status text for the progress display, shared by import and purge.
        /// </summary>
        public string ImportMessage
        {
            get => _ImportMessage;

            set
            {
                _ImportMessage = value;
                OnPropertyChanged("ImportMessage");
            }
        }

        /// <summary>
        /// True while this screen's import or a purge runs; cleared by ImportComplete or by the
        /// purge continuation.
        /// </summary>
        public bool ImportInProgress
        {
            get => _ImportInProgress;

            set
            {
                _ImportInProgress = value;
                OnPropertyChanged("ImportInProgress");
            }
        }

        /// <summary>
        /// Publishes both cancel events with the stored import job ID.
        /// </summary>
        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null) _CancelImportCommand = new RelayCommand(param =>
                { _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID); _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID }); }, param => true);
                return _CancelImportCommand;
            }
        }

        /// <summary>
        /// Fills Countries sorted by Code, adds a placeholder whose Name is
        /// PELVAVIODatabaseProvider.SelectCountry, then preselects the locale's country. Any
        /// failure is rethrown as a new exception whose message starts with
        /// Resources.CountryProviderMissing and appends the original message.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                ILocationProvider locationManager = _container.Resolve<ILocationProvider>();
                if (locationManager == null) throw new Exception(Resources.CountryProviderMissing);

                Countries = locationManager.Country_Get();
                Countries = Countries.OrderBy(k => k.Code).ToList();
                // Inserted after sorting so the placeholder stays at index 0 whatever the other
                // codes are.
                Countries.Insert(0, new Country() { Code = "", Name = PELVAVIODatabaseProvider.SelectCountry, ZipCityLookup = false });

                SetCountryCode();
            }
            catch (Exception ex)
            {
                throw new Exception(Resources.CountryProviderMissing + Environment.NewLine + Environment.NewLine + ex.Message.ToString());
            }
        }

        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get => _SecuredSourceList;

            set
            {
                _SecuredSourceList = value;
                OnPropertyChanged("SecuredSourceList");
            }
        }

        /// <summary>
        /// Changing the source reloads the grid for that source and resets the form, so an edit in
        /// progress is dropped.
        /// </summary>
        public DatabaseType SelectedSecuredList
        {
            get => _SelectedSecuredList;

            set
            {
                _SelectedSecuredList = value;
                OnPropertyChanged("SelectedSecuredList");
                LoadItems();
                ClearEntry();
            }
        }

        /// <summary>
        /// Builds the selectable sources through DatabaseSecurity and selects the first one; an
        /// empty list makes the indexing throw.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_container, u);
            SelectedSecuredList = SecuredSourceList[0];
        }

        /// <summary>
        /// When this screen's import finishes, the list is reloaded and the progress display is
        /// hidden.
        /// </summary>
        private void ImportComplete(string id)
        {
            if (id == _ImportGUID) { LoadItems(); ImportInProgress = false; }
        }

        /// <summary>
        /// Resolves the provider, asks DatabaseSecurity for the rights of the selected source,
        /// clears the grid and fetches articles on a background task; rows are added on the UI
        /// thread with an editable flag and an owner label. A missing provider publishes a message
        /// and loads nothing; with no source selected only CanAdd is cleared.
        /// </summary>
        private void LoadItems()
        {
            // While a load is running, further requests are remembered and run once it ends. The
            // flag is cleared only after the rows have been added on the UI thread.
            if (LoadingDatabase) { _ReloadPending = true; return; }
            CanAdd = false;
            _Database = _container.Resolve<ITNTArticlesProvider>();
            if (_Database == null)
            {
                Message m = new Message();
                m.MessageContents = Resources.DataProviderMissing;
                m.Title = Resources.DataProviderMissing;
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return;
            }
            else
            {
                if (SelectedSecuredList == null)
                {
                }
                else
                {
                    // The rights set just below and the user and group IDs used in the fetch come
                    // from this lookup for the selected source.
                    SelectedSecuredItem sItem = DatabaseSecurity.GetItemSecurity(_container, "CommodityAdmin_EB755DAFFD30_", SelectedSecuredList, SecuredSourceList.ToList());

                    CanEdit = sItem.CanEdit;
                    CanAdd = sItem.CanAdd;

                    Items.Clear();
                    List<PELVAVIOArticle> itemz = new List<PELVAVIOArticle>();
                    // Set before the task starts so a call made during the fetch is deferred
                    // rather than run alongside it.
                    LoadingDatabase = true;

                    Exception exOutput = null;
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        try
                        {
                            // Get takes a user ID, a list of group IDs and a flag. Global passes
                            // no user and no groups with the flag set, the combined view passes
                            // the lookup's user and groups with the flag set, Group passes only
                            // the selected group and User only the lookup's user, both with the
                            // flag cleared. Empty leaves itemz as the empty list.
                            switch (SelectedSecuredList.SelectedType)
                            {
                                case DatabaseTypes.Global: itemz = _Database.Get(null, new List<int>(), true); break;
                                case DatabaseTypes.GlobalUserGroup: itemz = _Database.Get(sItem.UserID, sItem.Groups, true); break;
                                case DatabaseTypes.Group: List<int> gi = new List<int>(); gi.Add(_SelectedSecuredList.ID); itemz = _Database.Get(null, gi, false); break;
                                case DatabaseTypes.User: itemz = _Database.Get(sItem.UserID, new List<int>(), false); break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed fetch is logged below; the continuation still runs with the
                            // empty list, so LoadingDatabase is cleared.
                            exOutput = ex;
                        }
                    }).ContinueWith(antecedent =>
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            foreach (var item in itemz)
                            {
                                // Editability is decided per row from the row's owner IDs and the
                                // selected view.
                                bool editable = sItem.GlobalUserGroupEditable(SelectedSecuredList.SelectedType, item.UserID, item.GroupID);
                                string owner = "Global";
                                // A row with a UserID shows the DisplayName of the matching User
                                // entry in SecuredSourceList, a row with only a GroupID shows the
                                // matching Group entry's, and a row with neither shows "Global".
                                // Example: UserID 7 with a User entry of ID 7 shows that entry's
                                // name, while UserID 9 with no such entry shows "Illegal User
                                // Access".
                                if (item.UserID != null) { if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == item.UserID.Value).Count() > 0) { owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == item.UserID.Value).ToList()[0].DisplayName; } else { owner = "Illegal User Access"; } }
                                else if (item.GroupID != null) { if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == item.GroupID.Value).Count() > 0) { owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == item.GroupID.Value).ToList()[0].DisplayName; } else { owner = "Illegal Group Access"; } }
                                DatabaseItem di = new DatabaseItem(item, Editable: editable);
                                di.Owner = owner;
                                Items.Add(di);
                            }
                            LoadingDatabase = false;
                            // A request that arrived during the fetch now starts one more full
                            // reload.
                            if (_ReloadPending) { _ReloadPending = false; LoadItems(); }
                        }));

                        if (exOutput != null)
                        {
                            string currentMethod = MethodBase.GetCurrentMethod().Name;
                            _logger.Log(currentMethod + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI", Priority.None, 0, TraceEventType.Error);
                        }
                    }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
                }
            }
        }

        /// <summary>
        /// Set by LoadItems from the security lookup for the selected source.
        /// </summary>
        public bool CanEdit
        {
            get => _CanEdit;

            set { _CanEdit = value; OnPropertyChanged("CanEdit"); }
        }

        public bool CanAdd
        {
            get => _CanAdd;

            set { _CanAdd = value; OnPropertyChanged("CanAdd"); }
        }

        public bool LoadingDatabase
        {
            get => _LoadingDatabase;

            set
            {
                _LoadingDatabase = value;
                OnPropertyChanged("LoadingDatabase");
            }
        }

        public ObservableCollection<DatabaseItem> Items
        {
            get => _Items;

            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        }

        public bool AddButtonEnabled
        {
            get => _AddButtonEnabled;

            set { _AddButtonEnabled = value; OnPropertyChanged("AddButtonEnabled"); }
        }

        public string AddCommandButtonName
        {
            get => _AddCommandButtonName;

            set
            {
                _AddCommandButtonName = value;
                OnPropertyChanged("AddCommandButtonName");
            }
        }

        public bool CanEditName
        {
            get => _CanEditName;

            set { _CanEditName = value; OnPropertyChanged("CanEditName"); }
        }

        /// <summary>
        /// Builds an ImportEvent for PELVAVIOArticle data aimed at the "PELVAVIOArticles" database,
        /// sets the owner level from the selected source, stores its ImportGUID so later status
        /// events can be matched, and publishes ImportRequested. Exceptions are swallowed, so a
        /// failed request shows nothing.
        /// </summary>
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null) _ImportCommand = new RelayCommand(param =>
                {
                    try
                    {
                        ImportEvent ie = new ImportEvent();
                        ie.ImportDataType = typeof(PELVAVIOArticle);
                        ie.ImportableDatabase = "PELVAVIOArticles";
                        ie.WaitForExitBlockingMessage = false;

                        switch (_SelectedSecuredList.SelectedType)
                        {
                            case DatabaseTypes.Empty: break;
                            case DatabaseTypes.Global: ie.GroupUserGlobal = ImportSecuirtyLevel.Global; break;
                            // The combined view imports as the first User entry in
                            // SecuredSourceList; with no such entry, or a null ID, the import is
                            // global.
                            case DatabaseTypes.GlobalUserGroup: if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Count() > 0) { ie.GroupUserGlobal = ImportSecuirtyLevel.User; ie.GroupUserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID; if (ie.GroupUserId == null) ie.GroupUserGlobal = ImportSecuirtyLevel.Global; } else { ie.GroupUserGlobal = ImportSecuirtyLevel.Global; } break;
                            case DatabaseTypes.Group: ie.GroupUserGlobal = ImportSecuirtyLevel.Group; ie.GroupUserId = _SelectedSecuredList.ID; break;
                            case DatabaseTypes.User: ie.GroupUserGlobal = ImportSecuirtyLevel.User; ie.GroupUserId = _SelectedSecuredList.ID; break;
                        }

                        // The resolved provider is passed as the import's storage; the cast throws
                        // if it does not implement IImportableProvider, and the catch below
                        // swallows that.
                        ie.StorageProvider = (IImportableProvider)_container.Resolve<ITNTArticlesProvider>();

                        _ImportGUID = ie.ImportGUID;
                        this._eventaggregator.GetEvent<ImportRequested>().Publish(ie);
                    }
                    catch (Exception ex)
                    {
                        string er = ex.Message.ToString();
                    }
                }, param => true);
                return _ImportCommand;
            }
        }

        /// <summary>
        /// Exports exactly the rows now in Items, so the result depends on the selected source and
        /// on whether a load has finished.
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null) _ExportCommand = new RelayCommand(param =>
                {
                    try
                    {
                        List<object> lat = new List<object>();
                        foreach (DatabaseItem i in _Items) { lat.Add(i.Item); }

                        ExportEvent ee = new ExportEvent();
                        ee.DataTableToExport = null;
                        ee.ExportObjectType = ExportEvent.ExportTypes.List;
                        ee.ExportType = typeof(PELVAVIOArticle);
                        ee.ItemsToExport = lat;
                        ee.ItemToExport = null;
                        _eventaggregator.GetEvent<ExportRequested>().Publish(ee);
                    }
                    catch (Exception ex)
                    {
                        string er = ex.Message.ToString();
                    }
                }, param => true);
                return _ExportCommand;
            }
        }

        /// <summary>
        /// Validates the form article and, when Validate returns text, shows it and stops. In
        /// insert mode it adds a new article and appends its row; in update mode it updates the
        /// article picked by EditCommand and swaps its grid row in place. Either way the form is
        /// cleared and UpdateArticleIDsEvent is published with an empty string; provider errors are
        /// shown under Resources.DatabaseError.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null) _AddCommand = new RelayCommand(param =>
                {
                    try
                    {
                        // Each read of CurrentItem builds a new article from the form fields.
                        if (CurrentItem.Validate().Length > 0)
                        {
                            Message m = new Message();
                            m.MessageContents = CurrentItem.Validate();
                            m.Title = "Invalid Entry";
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            return;
                        }
                        _Database = _container.Resolve<ITNTArticlesProvider>();
                        if (CanEditName)
                        {
                            int? UserId = null, GroupId = null;
                            switch (_SelectedSecuredList.SelectedType)
                            {
                                case DatabaseTypes.Empty: break;
                                case DatabaseTypes.Global: break;
                                // A new article is owned by the first User entry in both the User
                                // and the combined view, by the selected group in the Group view,
                                // and by nobody in the Global or Empty view. Example: with Group
                                // ID 4 selected, Insert is called with UserId null and GroupId 4.
                                case DatabaseTypes.User: case DatabaseTypes.GlobalUserGroup: if (_SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).Count() > 0) UserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID; break;
                                case DatabaseTypes.Group: GroupId = _SelectedSecuredList.ID; break;
                            }

                            PELVAVIOArticle di = CurrentItem;
                            // Insert returns the new key, which is kept on the article so its row
                            // can later be deleted or updated.
                            di.DatabaseID= _Database.Insert(di, UserId, GroupId);
                            DatabaseItem dl = new DatabaseItem(di, Editable: true);
                            if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup) { dl.Owner = "User"; } else { dl.Owner = _SelectedSecuredList.Name; }
                            Items.Add(dl);
                        }
                        else
                        {
                            int i = 0;
                            DatabaseItem di;
                            string os = "";

                            PELVAVIOArticle ab = CurrentItem;
                            // CurrentItem does not carry the database key, so _EditID supplies it
                            // before Update.
                            ab.DatabaseID = _EditID;
                            _Database.Update(ab);

                            // Finds the edited row by _EditingID and remembers its index and
                            // owner. If no row matches, or more than one does, Single throws, the
                            // catch ignores it, and the updated row is inserted at index 0 with an
                            // empty owner.
                            try { i = _Items.IndexOf(_Items.Single(k => k.ID == _EditingID)); di = _Items[i]; os = di.Owner; Items.Remove(di); }
                            catch (Exception ex) { }
                            di = new DatabaseItem(ab, Editable: true);
                            di.Owner = os;
                            Items.Insert(i, di);
                        }
                        ClearEntry();
                        _eventaggregator.GetEvent<UpdateArticleIDsEvent>().Publish("");
                    }
                    catch (Exception ex)
                    {
                        Message m = new Message();
                        m.MessageContents = ex.Message.ToString();
                        m.Title = Resources.DatabaseError;
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                    }
                }, param => true);
                return _AddCommand;
            }
        }

        /// <summary>
        /// Resets the form to a blank new article and leaves edit mode: "Add" caption, insert mode,
        /// no edit keys, the locale's country, the first packing group and the Item weight type.
        /// Errors from the field resets are swallowed, so IDFocused is still set at the end.
        /// </summary>
        private void ClearEntry()
        {
            CanEditName = true;
            AddCommandButtonName = "Add";
            AddButtonEnabled = true;
            _EditingID = null;
            _EditID = null;

            try
            {
                Code = "";
                Description = "";
                Quantity = null;
                UnitOfMeasure = UnitOfMeasure.E;
                ItemWeight = null;
                ItemValue = null;
                Currency = new CountryCurrency();
                HarmonizedCode = "";
                // The country is preset only when the list has entries.
                if (_Countries.Count > 0) SetCountryCode();
                ExportLicense = "";
                ExportExpireDate = null;
                UNNumber = "";
                PackingGroup = PackingGroups[0];
                InvoiceDescription1 = "";
                InvoiceDescription2 = "";
                InvoiceDescription3 = "";
                WeightType = WeightType.Item;
            }
            catch (Exception ex) { string er = ex.Message.ToString(); }

            IDFocused = true;
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null) _ClearCommand = new RelayCommand(param =>
                {
                    try
                    {
                        ClearEntry();
                    }
                    catch (Exception ex)
                    {
                        string er = ex.Message.ToString();
                    }
                }, param => true);
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Shows the confirmation through DialogBoxService on a background task. On the UI thread
        /// it then deletes the article from the database when it has a DatabaseID and removes its
        /// row either way. Parameters that are not a DatabaseItem are ignored.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null) _DeleteCommand = new RelayCommand(param =>
                {
                    try
                    {
                        if (param is DatabaseItem)
                        {
                            DatabaseItem item = (DatabaseItem)param;
                            PELVAVIOArticle db = (PELVAVIOArticle)item.Item;
                            _Database = _container.Resolve<ITNTArticlesProvider>();
                            // The prompt names the article by its Code.
                            DialogBox d = new DialogBox() { Title = Resources.DeletePELVAVIOArticle, Message = Resources.AreYouSureYouWishToDelete + " `" + db.Code + "`?" };
                            d.Buttons.Yes = true;
                            d.Buttons.No = true;
                            DialogBoxStatus dbs = DialogBoxStatus.Cancel;

                            Exception exOutput = null;
                            System.Threading.Tasks.Task.Run(() =>
                            {
                                try
                                {
                                    var dialogBoxService = _container.Resolve<DialogBoxService>();
                                    dbs = dialogBoxService.Show(d);
                                }
                                catch (Exception ex)
                                {
                                    exOutput = ex;
                                }
                            }).ContinueWith(antecedent =>
                            {
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    if (dbs == DialogBoxStatus.Yes)
                                    {
                                        try
                                        {
                                            if (db.DatabaseID!=null) _Database.Delete((int)db.DatabaseID);
                                            Items.Remove(item);
                                        }
                                        catch (Exception ex) { }
                                    }
                                }));

                                if (exOutput != null)
                                {
                                    string currentMethod = MethodBase.GetCurrentMethod().Name;
                                    _logger.Log(currentMethod + Environment.NewLine + exOutput.Message, "PELVAVIO Database GUI", Priority.None, 0, TraceEventType.Error);
                                }
                            }, System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion);
                        }
                    }
                    catch (Exception ex)
                    {
                        string er = ex.Message.ToString();
                    }
                    // Runs as soon as the confirmation task starts, before the user answers, so
                    // the form is cleared whether or not the delete goes ahead.
                    ClearEntry();
                }, param => true);
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// Loads the chosen row into the form and switches to update mode. The edit keys, the
        /// caption and CanEditName are set after CurrentItem because its setter calls ClearEntry,
        /// which would reset them.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null) _EditCommand = new RelayCommand(param =>
                {
                    try
                    {
                        if (param is DatabaseItem)
                        {
                            ClearEntry();
                            PELVAVIOArticle di = (PELVAVIOArticle)((DatabaseItem)param).Item;
                            CurrentItem = di;
                            _EditID = di.DatabaseID;
                            AddCommandButtonName = Resources.Update;
                            // ClearEntry sets this back to true when the edit ends.
                            AddButtonEnabled = false;
                            _EditingID = ((DatabaseItem)param).ID;

                            CanEditName = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        string er = ex.Message.ToString();
                    }
                }, param => true);
                return _EditCommand;
            }
        }

        /// <summary>
        /// Copies the chosen article into the form with an empty Code and stays in insert mode,
        /// because the CurrentItem setter's ClearEntry has cleared the edit keys, so Add saves it
        /// as a new article.
        /// </summary>
        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null) _DuplicateCommand = new RelayCommand(param =>
                {
                    try
                    {
                        if (param is DatabaseItem)
                        {
                            IDFocused = false;
                            ClearEntry();
                            CurrentItem = (PELVAVIOArticle)((DatabaseItem)param).Item;
                            Code = "";
                            IDFocused = true;
                            CanEditName = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        string er = ex.Message.ToString();
                    }
                }, param => true);
                return _DuplicateCommand;
            }
        }

        #endregion Voids

        #region Accessors

        /// <summary>
        /// The setter clears the form and copies the article's fields into the bound properties,
        /// and the getter builds a new PELVAVIOArticle from them. Neither touches the edit keys,
        /// which EditCommand and AddCommand keep in _EditID and _EditingID.
        /// </summary>
        private PELVAVIOArticle CurrentItem
        {
            set
            {
                #region value
                // The setter reads value.ItemValue and value.ExportLicense members directly, so
                // both must be non-null on the incoming article.
                ClearEntry();
                Code = value.Code;
                Description = value.Description;
                Quantity = value.Quantity;
                ItemWeight = value.ItemWeight;
                // Set to Item whatever article is loaded.
                WeightType = WeightType.Item;

                ItemValue = value.ItemValue.Amount;
                Currency = value.ItemValue.Currency;
                HarmonizedCode = value.HarmonizedCode;
                // A code not found in Countries leaves Country as an empty Country.
                SetCountry(value.OriginCountryCode);
                // A blank license number leaves ExportLicense at the empty string ClearEntry set.
                if (value.ExportLicense.LicenseNumber != null && value.ExportLicense.LicenseNumber.Trim() != "") { ExportLicense = value.ExportLicense.LicenseNumber; }

                UNNumber = value.UNNumber;
                InvoiceDescription1 = value.InvoiceDescription1;
                InvoiceDescription2 = value.InvoiceDescription2;
                InvoiceDescription3 = value.InvoiceDescription3;
                PackingGroup = value.PackingGroup;
                #endregion value
            }

            get
            {
                #region Getter
                PELVAVIOArticle a = new PELVAVIOArticle();
                a.Code = Code;
                a.Description = Description;
                // Quantity is copied only when it is positive; a null, zero or negative value
                // leaves the new article's default.
                if (Quantity!=null && Quantity > 0) a.Quantity = (int)Quantity;
                if (ItemWeight != null) a.ItemWeight = (double)ItemWeight;

                // Currency is stored only together with an amount; an empty value field keeps the
                // article's default ItemValue.
                if (ItemValue != null) { a.ItemValue.Amount = (decimal)ItemValue; a.ItemValue.Currency = Currency; }

                a.HarmonizedCode = HarmonizedCode;

                a.OriginCountryCode = Country.Code;

                // An empty license field leaves the article's ExportLicense as constructed.
                if (ExportLicense != "")
                {
                    a.ExportLicense.LicenseNumber = ExportLicense;
                }

                a.UNNumber = UNNumber;

                a.PackingGroup = PackingGroup;

                a.InvoiceDescription1 = InvoiceDescription1;
                a.InvoiceDescription2 = InvoiceDescription2;
                a.InvoiceDescription3 = InvoiceDescription3;
                #endregion Getter

                return a;
            }
        }

        public List<Country> Countries
        {
            get => _Countries;

            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        /// <summary>
        /// Selects the Countries entry whose Code equals code. When none matches, or several do,
        /// Single throws and Country becomes a new, empty Country; for example a code that the
        /// location provider did not return gives the empty Country.
        /// </summary>
        public void SetCountry(string code)
        {
            try { Country = Countries.Single(k => k.Code == code); }
            catch (Exception ex) { Country = new Country(); }
        }

        /// <summary>
        /// Unsubscribes the handlers registered in the constructor, then empties Countries and
        /// Items and sets both to null.
        /// </summary>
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

        public DateTime? ExportExpireDate
        {
            get => _ExportExpireDate;

            set
            {
                _ExportExpireDate = value;
                OnPropertyChanged("ExportExpireDate");
            }
        }

        public string ExportLicense
        {
            get => _ExportLicense;

            set
            {
                _ExportLicense = value;
                OnPropertyChanged("ExportLicense");
            }
        }

        public string UNNumber
        {
            get => _UNNumber;

            set
            {
                _UNNumber = value;
                OnPropertyChanged("UNNumber");
            }
        }

        public List<string> PackingGroups
        {
            get => _PackingGroups;

            set
            {
                _PackingGroups = value;
                OnPropertyChanged("PackingGroups");
            }
        }

        public string PackingGroup
        {
            get => _PackingGroup;

            set
            {
                _PackingGroup = value;
                OnPropertyChanged("PackingGroup");
            }
        }

        public string HarmonizedCode
        {
            get => _HarmonizedCode;

            set
            {
                _HarmonizedCode = value;
                OnPropertyChanged("HarmonizedCode");
            }
        }

        public WeightType WeightType
        {
            get => _WeightType;

            set
            {
                _WeightType = value;
                OnPropertyChanged("WeightType");
            }
        }

        public double? ItemWeight
        {
            get => _ItemWeight;

            set
            {
                _ItemWeight = value;
                OnPropertyChanged("ItemWeight");
            }
        }

        public CountryCurrency Currency
        {
            get => _Currency;

            set
            {
                _Currency = value;
                OnPropertyChanged("Currency");
            }
        }

        public decimal? ItemValue
        {
            get => _ItemValue;

            set
            {
                _ItemValue = value;
                OnPropertyChanged("ItemValue");
            }
        }

        public UnitOfMeasure UnitOfMeasure
        {
            get => _UnitOfMeasure;

            set
            {
                _UnitOfMeasure = value;
                OnPropertyChanged("UnitOfMeasure");
            }
        }

        public int? Quantity
        {
            get => _Quantity;

            set
            {
                _Quantity = value;
                OnPropertyChanged("Quantity");
            }
        }

        public string Description
        {
            get => _Description;

            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        public Country Country
        {
            get => _Country;

            set
            {
                _Country = value;
                OnPropertyChanged("Country");
            }
        }

        public string Code
        {
            get => _Code;

            set
            {
                _Code = value;
                OnPropertyChanged("Code");
            }
        }

        public string InvoiceDescription1
        {
            get => _InvoiceDescription1;

            set
            {
                _InvoiceDescription1 = value;
                OnPropertyChanged("InvoiceDescription1");
            }
        }

        public string InvoiceDescription2
        {
            get => _InvoiceDescription2;

            set
            {
                _InvoiceDescription2 = value;
                OnPropertyChanged("InvoiceDescription2");
            }
        }

        public string InvoiceDescription3
        {
            get => _InvoiceDescription3;

            set
            {
                _InvoiceDescription3 = value;
                OnPropertyChanged("InvoiceDescription3");
            }
        }

        public bool IDFocused
        {
            get => _IDFocused;

            set
            {
                _IDFocused = value;
                OnPropertyChanged("IDFocused");
            }
        }

        /// <summary>
        /// Preselects the country reported by ILocaleService through SetCountry, which falls back
        /// to an empty Country if that code is not listed.
        /// </summary>
        private void SetCountryCode()
        {
            ILocaleService localeService = _container.Resolve<ILocaleService>();
            SetCountry(localeService.CountryCode);
        }

        #endregion Accessors
    }
}
