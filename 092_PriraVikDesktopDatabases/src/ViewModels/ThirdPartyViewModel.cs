/*
 * Drives a screen that lists third-party account records for one security scope and edits one
 * record at a time through bound form fields. The scope chosen from SecuredSourceList decides
 * which records LoadItems fetches on a BackgroundWorker, what CanAdd and CanEdit allow, and which
 * user or group new records, imports and purges belong to. CurrentItem flattens the form fields
 * into a ThirdPartyAccount and back. Changes to Country and PostalCode, and the postal and country
 * commands, chain into state list reloads and background city lookups. Import, export, purge and
 * message display go through event aggregator events matched by job IDs, and Dispose removes the
 * handlers the constructor subscribed.
 */
using System;
using Unity;
using System.Windows.Input;
using System.Collections.ObjectModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Desktop.Databases.Views;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Databases.Models;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using PriraVik.Client.Infrastructure.Services;
using PostalCodeLookup = PriraVik.Client.Infrastructure.Services.PostalCodeLookup;
using PriraVik.Client.Infrastructure.Authentication;
using System.Data;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// Implements IDisposable so the event aggregator subscriptions made in the constructor are
    /// removed and the bound collections are emptied when the owner disposes the screen.
    /// </summary>
    public class ThirdPartyViewModel : ViewModelBase, IThirdPartyViewModel, IDisposable
    {
        /// <summary>
        /// Shared message bus used for subscribing to import and purge events and for publishing
        /// messages, popups, import and export requests.
        /// </summary>
        private readonly IEventAggregator _eventaggregator;
        /// <summary>
        /// Container from which providers and services are resolved when they are needed, not once
        /// up front, so each command gets whatever is registered at that moment.
        /// </summary>
        private readonly IUnityContainer _container;
        private readonly ILogger _logger;

        private IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// Rows shown in the list; each wraps a ThirdPartyAccount together with its owner label and
        /// an edit flag, and is filled only on the UI thread in the load completion handler.
        /// </summary>
        private ObservableCollection<DatabaseItem> _Items;

        /// <summary>
        /// Together with _ReloadPending this merges overlapping LoadItems calls: while a load runs,
        /// any number of further requests set the pending flag, and exactly one reload follows when
        /// the running load finishes.
        /// </summary>
        private bool _LoadingDatabase = false;
        private bool _ReloadPending = false;

        /// <summary>
        /// ID of the import this screen last requested; start, status and completion events that
        /// carry any other job ID are ignored.
        /// </summary>
        private string _ImportGUID;

        /// <summary>
        /// Rights for the selected scope, copied from the result of
        /// DatabaseSecurity.GetItemSecurity on each LoadItems call.
        /// </summary>
        private bool _CanAdd = false;
        private bool _CanEdit = false;

        /// <summary>
        /// Scopes the current user may pick (global, global plus user and group, a user, a group);
        /// the selected one steers loading, inserting, importing and purging.
        /// </summary>
        private ObservableCollection<DatabaseType> _SecuredSourceList;
        private DatabaseType _SelectedSecuredList = null;

        /// <summary>
        /// Record provider, resolved again in LoadItems, AddCommand and DeleteCommand instead of
        /// being injected.
        /// </summary>
        private IThirdPartyAccountProvider _Database;

        #region General Properties

        /// <summary>
        /// _EditingID is the DatabaseItem.ID of the row being edited, used to find and replace that
        /// row after an update; _EditID is the stored DatabaseID written back by Update. ClearEntry
        /// sets both to null, which means add mode.
        /// </summary>
        private string _EditingID = null;
        private int? _EditID;

        /// <summary>
        /// Construction order matters: Items must exist before the first LoadItems, the country and
        /// state lists must exist before SetCountry, and the scope list must be filled before the
        /// form is reset, because selecting a scope itself reloads and clears.
        /// </summary>
        public ThirdPartyViewModel(IThirdPartyAccountView view, IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Third Party Accounts")
        {
            #region MEF / Event Aggregator Handling

            // The permissions service is only stored here.
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;

            // Created before the first LoadItems, which calls Items.Clear only after a scope has
            // been selected.
            Items = new ObservableCollection<DatabaseItem>();

            // Resolution is attempted inside try so that a missing city service registration only
            // turns off postal city lookups instead of failing construction.
            try
            {
                _CityService = _container.Resolve<ICityService>();
                _CityServiceEnabled = true;
            }
            catch (Exception)
            {
                _CityServiceEnabled = false;
            }

            // Purge and ImportComplete only act on payloads whose IDs match _PurgeID or
            // _ImportGUID.
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(Purge);

            // No scope is selected yet, so this call only checks that the provider resolves
            // (publishing a message if it does not) and then returns at the null-scope check; the
            // first real load happens when PopulateUserGroupList sets SelectedSecuredList.
            LoadItems("");

            #endregion

            #region View Specifics

            // These collections are created before LoadCountryList because the Country setter
            // reloads States from _FullStateList as soon as a country is assigned.
            _FullStateList = new List<State>();
            States = new ObservableCollection<State>();
            Countries = new List<Country>();
            // LoadCountryList already selects US; the second SetCountry("US") returns the same
            // list entry, and the Country setter compares by reference, so no second state reload
            // occurs.
            LoadCountryList();
            SetCountry("US");
            // Assigning the first scope triggers LoadItems and ClearEntry through the
            // SelectedSecuredList setter.
            PopulateUserGroupList();

            // Pushes a blank account through the CurrentItem setter so every form field is set
            // from an empty record, then ClearEntry applies the defaults: locale country, first
            // state entry and add mode.
            CurrentItem = new ThirdPartyAccount();
            ClearEntry();

            #endregion

            // Import start and status events update the progress text only when their ID matches
            // _ImportGUID.
            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);

            // Tells listeners on QuickLinksClosed to close, as soon as this screen is built.
            _eventaggregator.GetEvent<QuickLinksClosed>().Publish("Close");
        }

        /// <summary>
        /// True when the selected country has no entries in the state list, so the view can take a
        /// typed state instead of a pick list; only LoadStateList changes it.
        /// </summary>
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

        public string Contact
        {
            get
            {
                return _Contact;
            }
            set
            {
                _Contact = value;
                OnPropertyChanged("Contact");
            }
        }

        public string Company
        {
            get
            {
                return _Company;
            }
            set
            {
                _Company = value;
                OnPropertyChanged("Company");
            }
        }

        public string Address1
        {
            get
            {
                return _Address1;
            }
            set
            {
                _Address1 = value;
                OnPropertyChanged("Address1");
            }
        }

        public string Address2
        {
            get
            {
                return _Address2;
            }
            set
            {
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        }

        /// <summary>
        /// Setting City starts no lookup; only PostalCode does, passing the city in place as the
        /// value to keep.
        /// </summary>
        public string City
        {
            get
            {
                return _City;
            }
            set
            {
                _City = value;
                OnPropertyChanged("City");
            }
        }

        /// <summary>
        /// Holds a State object; SetState stores a new State carrying only the code when the code
        /// is not found in the list for the current country.
        /// </summary>
        public State State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
                OnPropertyChanged("State");
            }
        }

        /// <summary>
        /// The state list is reloaded only when the new value is not null and is a different object
        /// from the old one, so re-assigning the same list entry keeps States and the chosen state
        /// as they are.
        /// </summary>
        public Country Country
        {
            get
            {
                return _Country;
            }
            set
            {
                Country tempCountry = _Country;
                _Country = value;
                OnPropertyChanged("Country");
                if(_Country != null && tempCountry != _Country)
                {
                    LoadStateList(value.Code);
                }
            }
        }

        /// <summary>
        /// Every assignment, including the empty string from ClearEntry, starts LookupCitySate with
        /// the current city as the value to keep, so typing a code can replace CityNames, City and
        /// State.
        /// </summary>
        public string PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                _PostalCode = value;
                OnPropertyChanged("PostalCode");
                LookupCitySate((City ?? ""));
            }
        }

        public string PhoneNumber
        {
            get
            {
                return _PhoneNumber;
            }
            set
            {
                _PhoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        }

        /// <summary>
        /// Set in the constructor depending on whether ICityService resolved; when false,
        /// LookupCitySate does nothing past its country check.
        /// </summary>
        private bool _CityServiceEnabled;
        private ICityService _CityService;

        /// <summary>
        /// Choices for the city field, replaced as a whole by each finished lookup.
        /// </summary>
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
        /// Looks up cities for the current country and postal code on a BackgroundWorker, then
        /// fills CityNames and applies the first result's state and city, keeping originalCity when
        /// the results contain it or when nothing was found. For US, BR, MX and CA an empty code
        /// clears CityNames and City and stops. Other countries, and non-empty codes, go on to the
        /// service query. Errors raised before the worker starts are caught and ignored, so a
        /// failed lookup leaves the fields as they were.
        /// </summary>
        public void LookupCitySate(string originalCity = "")
        {
            try
            {
                // With no country or no country code, the switch sees an empty string, falls to
                // default and still queries the service with an empty country code.
                string country = "";
                string pcode = (PostalCode ?? "");
                if ((_Country != null) && (_Country.Code != null))
                    country = _Country.Code;

                switch (country.ToUpper())
                {
                    case "US":
                    case "BR":
                    case "MX":
                    case "CA":
                        // pcode cannot be null after the ?? above, so this really only tests for a
                        // non-empty code.
                        if ((pcode != null) && (pcode.Length >= 1))
                        {
                            break;
                        }
                        // For these four countries a blank code empties the city choices and the
                        // city field without calling the service.
                        CityNames = new List<City>();
                        City = "";
                        return;
                    default:
                        break;
                }

                // When the service is disabled, nothing else happens: CityNames, City and State
                // keep their values.
                if (_CityServiceEnabled)
                {
                    BackgroundWorker pLookup = new BackgroundWorker();
                    pLookup.WorkerReportsProgress = true;
                    pLookup.WorkerSupportsCancellation = true;

                    CitySearchCriteria search = new CitySearchCriteria();
                    search.CountryCode = country;
                    search.PostalCode = pcode;

                    // Both lambdas capture these locals: DoWork assigns them on the worker thread,
                    // and the completion handler reads them on the thread that started the worker.
                    List<City> ci = new List<City>();
                    City defaultCity = null;

                    pLookup.DoWork += (s, args) => {

                        try
                        {
                            ci = _CityService.Get(search);
                            // Example: with three matches, the list becomes four entries, a
                            // "[Select City]" placeholder carrying the first match's state and
                            // then the three cities; with a single match no placeholder is added,
                            // so that city is picked directly.
                            if (ci.Count > 1)
                            {
                                defaultCity = new City()
                                {
                                    CountryCode = country,
                                    StateCode = ci[0].StateCode,
                                    StateID = ci[0].StateID,
                                    StateName = ci[0].StateName,
                                    CityName = "[Select City]"
                                };
                                ci.Insert(0,defaultCity);
                            }
                        }
                        catch(Exception e)
                        {
                            // If Get throws, ci keeps its empty list, so the completion handler
                            // treats the failure as "nothing found" after this message is
                            // published from the worker thread.
                            Message cMessage = new Message()
                            {
                                Title = "City/State Lookup Error",
                                MessageContents = e.Message.ToString()
                            };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(cMessage);
                        }
                    };
                    pLookup.RunWorkerCompleted += (s, args) =>
                    {
                        // Replaces the choices even when the list is empty, which clears the city
                        // drop-down after a failed or empty lookup.
                        CityNames = ci;
                        if (CityNames.Count > 0)
                        {
                            // With several matches this is the placeholder's state, copied from
                            // the first match, so the state is still filled in while the city
                            // waits for a choice.
                            if (CityNames[0].StateCode != "")
                            {
                                SetState(CityNames[0].StateCode);
                            }
                            // Defaults to the first entry, which is "[Select City]" when several
                            // cities matched.
                            City = CityNames[0].CityName;
                            //If the (form-defaulted) original value in the City field is found
                            //in the returned lookup list, use it.
                            if ((originalCity != null) && (originalCity.Trim() != String.Empty))
                            {
                                foreach (City i in CityNames)
                                {
                                    // Example: original "Springfield" with results "[Select
                                    // City]", "Springfield", "Riverton" ends with City set to
                                    // "Springfield" instead of the placeholder.
                                    if (i.CityName == originalCity)
                                        City = originalCity;
                                }
                            }
                        }
                        //If the lookup by zip/postal code returns nothing, use the original value
                        // in the City field.  The user will have to figure out the state/province.
                        else
                        {
                            if ((originalCity != null) && (originalCity.Trim() != String.Empty))
                            {
                                City = originalCity;
                            }
                        }
                        OnPropertyChanged("CityNames");
                    };
                    // Starts the query; this method returns at once, and City, State and CityNames
                    // change only when the worker completes.
                    pLookup.RunWorkerAsync();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same collection instance for the life of the screen; LoadStateList clears and refills it
        /// in place.
        /// </summary>
        public ObservableCollection<State> States
        {
            get { return _States; }
            set
            {
                _States = value;
                OnPropertyChanged("States");
            }
        }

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
        /// Picks the state with this code for the current country. Single throws when no entry or
        /// more than one entry matches, or when _Country is null; each such case falls back to a
        /// new State holding just the code, so an unknown code still reaches
        /// CurrentItem.Address.State unchanged.
        /// </summary>
        public void SetState(string code)
        {
            try
            {
                State = _States.Single(k => k.CountryCode == _Country.Code && k.Code == code);
            }
            catch (Exception)
            {
                State n = new State();
                n.Code = code;
                State = n;
            }
        }

        /// <summary>
        /// Picks the country entry with this code; a missing or ambiguous code falls back to a new,
        /// empty Country. Because that object differs from the previous one, the Country setter
        /// then reloads the state list for its code.
        /// </summary>
        public void SetCountry(string code)
        {
            try
            {
                Country = _Countries.Single(k => k.Code == code);
            }
            catch (Exception)
            {
                Country = new Country();
            }
        }

        /// <summary>
        /// Rebuilds States from _FullStateList, keeping only the given country's states, sorted by
        /// code. When any match, a "Select" entry with an empty code goes first, and the previous
        /// State is reapplied if there was one, otherwise the placeholder is chosen. When none
        /// match, the state field becomes free text with a blank State.
        /// </summary>
        private void LoadStateList(string code)
        {
            // Captured before the rebuild so the current choice can be restored afterwards.
            State cS = State;

            if (_States == null)
                _States = new ObservableCollection<State>();

            // Cleared and refilled in place instead of replaced, so views bound to the States
            // collection keep the same instance.
            _States.Clear();
            foreach (State s in _FullStateList.Where(k => k.CountryCode == code).OrderBy(k => k.Code))
            {
                _States.Add(s);
            }

            if (_States.Count > 0)
            {
                State f = new State();
                f.Code = "";
                f.Name = "Select";
                _States.Insert(0, f);
                if (cS != null)
                    State = cS;
                else
                    State = f;
            }

            // Example: a country with no entries in _FullStateList leaves the count at zero, so
            // the "Select" entry is not added and StateEditable turns true.
            if (_States.Count == 0)
            {
                StateEditable = true;
                State = new State();
            }
            else
                StateEditable = false;
        }

        /// <summary>
        /// Fills Countries from ILocationProvider, sorted by code, with a "Select Country" entry
        /// with an empty code placed first, then loads the state source list and selects US. At
        /// construction Country is still null, so State_Get() with no argument fills
        /// _FullStateList, and LoadStateList filters it by country. Any failure, including a null
        /// provider, is rethrown as one exception with the provider-missing text, so the
        /// constructor fails too.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                var pLocation = _container.Resolve<ILocationProvider>();

                if (pLocation == null)
                    throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");

                Countries = pLocation.Country_Get();
                // Assigned twice, raising the Countries notification each time; the final list is
                // the sorted copy.
                Countries = Countries.OrderBy(k => k.Code).ToList();
                Countries.Insert(0, new Country() { Code = "", Name = "Select Country", ZipCityLookup = false });
                if ((Country != null) && (!(Country.Code == "")))
                {
                    _FullStateList = pLocation.State_Get(Country.Code);
                }
                else
                {
                    _FullStateList = pLocation.State_Get();
                }
                // Selecting US here triggers the first LoadStateList, since Country is still null
                // before this call.
                SetCountry("US");
            }
            catch (Exception e)
            {
                throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.\n\n" + e.Message.ToString());
            }
        }
        #endregion

        #region Purge
        /// <summary>
        /// Fresh GUID for each purge request; Purge reacts only to a PurgeDatabaseEvent whose
        /// EventID equals it.
        /// </summary>
        private string _PurgeID;
        private RelayCommand _PurgeCommand;
        /// <summary>
        /// Opens the purge popup, a view model resolved from the container, with this screen's
        /// purge ID, database name and the selected scope's ID and type; the purge itself starts
        /// only when the popup publishes a matching PurgeDatabaseEvent.
        /// </summary>
        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                {
                    _PurgeCommand = new RelayCommand(
                        param =>
                        {
                            _PurgeID = Guid.NewGuid().ToString();
                            var m = _container.Resolve<PurgeDatabasePopupViewModel>();
                            m.PurgeID = _PurgeID;
                            m.DatabaseName = "Third Party Accounts";
                            m.SetDatabase(_SelectedSecuredList.ID, _SelectedSecuredList.SelectedType);
                            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(m);

                        },
                        param => true);
                }
                return _PurgeCommand;
            }
        }

        /// <summary>
        /// Hidden while a purge runs, since the purge worker does not support cancellation.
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
        /// Maps the payload's scope to PurgeSource arguments and runs the purge in the background,
        /// showing progress through the import fields and reloading the list afterwards. Global,
        /// GlobalUserGroup and any unlisted type purge only records with no owner; User or Group
        /// purge that ID's records. Example: DeleteType User with ID 7 calls PurgeSource(7, null,
        /// AddressType.Rate); Global calls PurgeSource(null, null, AddressType.Rate).
        /// </summary>
        private void Purge(PurgeDatabasePayload p)
        {
            if (p != null)
            {
                if (p.EventID == _PurgeID)
                {
                    int? UserId;
                    int? GroupId;
                    IImportableProvider database = (IImportableProvider)_container.Resolve<IThirdPartyAccountProvider>();
                    UserId = null;
                    GroupId = null;
                    bool Global = false;

                    // The default label shares the global branch, so an unrecognised type is
                    // handled as a global purge.
                    switch (p.DeleteType.SelectedType)
                    {
                        case DatabaseTypes.Global:
                        case DatabaseTypes.GlobalUserGroup:
                        default:
                            Global = true;
                            UserId = null;
                            GroupId = null;
                            break;
                        case DatabaseTypes.User:
                            UserId = p.DeleteType.ID;
                            break;
                        case DatabaseTypes.Group:
                            GroupId = p.DeleteType.ID;
                            break;
                    }

                    // ImportInProgress and ImportMessage serve as a shared busy indicator for
                    // imports and purges.
                    ImportInProgress = true;
                    ImportMessage = "Purging Database";
                    CancelCommandVisible = false;

                    try
                    {
                        BackgroundWorker DataBaseLoader = new BackgroundWorker();
                        DataBaseLoader.WorkerReportsProgress = true;
                        DataBaseLoader.WorkerSupportsCancellation = false;
                        DataBaseLoader.DoWork += (s, args) =>
                        {
                            if (Global)
                                database.PurgeSource(null, null, AddressType.Rate);

                            // For a global purge both IDs are null, so only the first call runs.
                            if (UserId != null || GroupId != null)
                                database.PurgeSource(UserId, GroupId, AddressType.Rate);
                        };
                        // Runs on the starting thread after the worker ends, also when PurgeSource
                        // threw; LoadItems then shows what remains.
                        DataBaseLoader.RunWorkerCompleted += (s, args) =>
                        {
                            ImportInProgress = false;
                            ImportMessage = "";
                            CancelCommandVisible = true;
                            LoadItems();
                        };

                        DataBaseLoader.RunWorkerAsync();
                    }
                    catch (Exception) {
                        ImportInProgress = false;
                        ImportMessage = "Purging Database";
                        CancelCommandVisible = true;
                    }
                }
            }
        }
        #endregion

        #region Import

        /// <summary>
        /// Only status for the import this screen requested is shown. The assignment is queued on
        /// the application dispatcher, so the bound property changes on the UI thread whichever
        /// thread published the event.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null)
            {
                if (p.JobID == _ImportGUID)
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        ImportMessage = p.Message;
                    }), null);
                }
            }
        }
        /// <summary>
        /// Reacts only to the start of this screen's own import, identified by _ImportGUID.
        /// </summary>
        private void EnableImport(string id)
        {
            if (_ImportGUID == id)
            {
                ImportMessage = "Import Started.";
                ImportInProgress = true;
            }
        }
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

        /// <summary>
        /// Publishes both a cancel and a status-dialog cancel for the current _ImportGUID; before
        /// any import was requested, that ID is null.
        /// </summary>
        private RelayCommand _CancelImportCommand;
        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    _CancelImportCommand = new RelayCommand(
                        param =>
                        {
                            //Force An Import Cancel
                            _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });
                        },
                        param => true);
                }
                return _CancelImportCommand;
            }
        }

        #endregion

        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get
            {
                return _SecuredSourceList;
            }
            set
            {
                _SecuredSourceList = value;
                OnPropertyChanged("SecuredSourceList");
            }
        }
        /// <summary>
        /// Changing the scope reloads the list and resets the form, so any edit in progress is
        /// dropped.
        /// </summary>
        public DatabaseType SelectedSecuredList
        {
            get
            {
                return _SelectedSecuredList;
            }
            set
            {
                _SelectedSecuredList = value;
                OnPropertyChanged("SelectedSecuredList");
                LoadItems("");
                ClearEntry();
            }
        }

        /// <summary>
        /// Builds the scope list for the given user (null from the constructor) and selects its
        /// first entry, which requires the list to be non-empty; the selection triggers the first
        /// LoadItems.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_container, u);
            SelectedSecuredList = SecuredSourceList[0];
        }

        /// <summary>
        /// Reloads the list when this screen's import finishes; ImportMessage is left as it was.
        /// </summary>
        private void ImportComplete(string id)
        {
            if (id == _ImportGUID)
            {
                LoadItems("");
                ImportInProgress = false;
            }
        }

        /// <summary>
        /// Loads the records for the selected scope in the background and wraps each as a
        /// DatabaseItem row with an owner label and an edit flag. A call made while a load is
        /// running returns at once, and one reload runs when that load completes.
        /// </summary>
        private void LoadItems(string loadID = "")
        {
            // Example: three calls arriving during one load set the flag three times, yet only one
            // extra load runs when the current one completes.
            if (LoadingDatabase == true)
            {
                _ReloadPending = true;
                return;
            }

            // Cleared before the checks below, so a missing provider or scope leaves adding
            // disabled.
            CanAdd = false;

            _Database = _container.Resolve<IThirdPartyAccountProvider>();

            if (_Database == null)
            {
                Message sMessage = new Message();
                sMessage.MessageContents = "The data provider could not be found.  Please verify that the module exists in the framework.";
                sMessage.Title = "Data Provider Missing?";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(sMessage);
                return;
            }

            // True during the constructor's first call, before the scope list exists.
            if (_SelectedSecuredList == null)
                return;

            // The secured-item name selects this screen's rights in GetItemSecurity; the result
            // gives the add and edit rights, the user ID and group IDs passed to Get below, and
            // the per-row editability check.
            string securedItemName = "ThirdPartyAccountAdmin_BB2DB11A25EF_";
            var send = DatabaseSecurity.GetItemSecurity(_container, securedItemName, _SelectedSecuredList, SecuredSourceList.ToList());
            CanEdit = send.CanEdit;
            CanAdd = send.CanAdd;
            // Emptied before the worker starts, so the list stays blank until the load completes.
            Items.Clear();

            BackgroundWorker InventoryLoader = new BackgroundWorker();
            InventoryLoader.WorkerReportsProgress = true;
            InventoryLoader.WorkerSupportsCancellation = true;

            List<ThirdPartyAccount> itemz = new List<ThirdPartyAccount>();
            LoadingDatabase = true;

            InventoryLoader.DoWork += (s, args) => {
                // Example: a Group scope with ID 4 calls Get(null, [4], false); GlobalUserGroup
                // passes the user and groups from the security result with true; an unlisted type
                // leaves itemz empty.
                switch (_SelectedSecuredList.SelectedType)
                {
                    case DatabaseTypes.Global:
                        itemz = _Database.Get(null, new List<int>(), true);
                        break;
                    case DatabaseTypes.GlobalUserGroup:
                        itemz = _Database.Get(send.UserID, send.Groups, true);
                        break;
                    case DatabaseTypes.Group:
                        List<int> gids = new List<int>();
                        gids.Add(_SelectedSecuredList.ID);
                        itemz = _Database.Get(null, gids, false);
                        break;
                    case DatabaseTypes.User:
                        itemz = _Database.Get(send.UserID, new List<int>(), false);
                        break;
                    default:
                        break;
                }
            };
            InventoryLoader.RunWorkerCompleted += (s, args) =>
            {
                // A failed Get is shown as a message; itemz then stays empty, so the loop below
                // adds nothing.
                if (args.Error != null)
                {
                    Message loadError = new Message();
                    loadError.MessageContents = args.Error.Message;
                    loadError.Title = "Database Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(loadError);
                }
                foreach (ThirdPartyAccount f in itemz)
                {
                    // UserID is checked before GroupID, so a record carrying both is labelled by
                    // its user; a record with neither keeps "Global". Example: GroupID 3 missing
                    // from the scope list gives "Illegal Group Access".
                    bool userGroupEditable = send.GlobalUserGroupEditable(_SelectedSecuredList.SelectedType, f.UserID, f.GroupID);
                    string owner = "Global";
                    if (f.UserID != null)
                    {
                        if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User && k.ID == f.UserID) > 0)
                        {
                            owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == f.UserID).ToList()[0].DisplayName;
                        }
                        else
                        {
                            owner = "Illegal User Access";
                        }
                    }
                    else if (f.GroupID != null)
                    {
                        if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.Group && k.ID == f.GroupID) > 0)
                        {
                            owner = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == f.GroupID).ToList()[0].DisplayName;
                        }
                        else
                        {
                            owner = "Illegal Group Access";
                        }
                    }
                    DatabaseItem newItem = new DatabaseItem(f, userGroupEditable);
                    newItem.Owner = owner;

                    Items.Add(newItem);
                }
                // Reset before the pending check so that the nested LoadItems call gets past the
                // busy guard.
                LoadingDatabase = false;
                if (_ReloadPending)
                {
                    _ReloadPending = false;
                    LoadItems();
                }
            };
            InventoryLoader.RunWorkerAsync();
        }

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

        public bool LoadingDatabase
        {
            get
            {
                return _LoadingDatabase;
            }
            set
            {
                _LoadingDatabase = value;
                OnPropertyChanged("LoadingDatabase");
            }
        }

        public ObservableCollection<DatabaseItem> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// Shows "Add" in add mode and "Update" in edit mode; EditCommand and ClearEntry switch it.
        /// </summary>
        private string _AddCommandButtonName = "Add";
        public string AddCommandButtonName
        {
            get
            {
                return _AddCommandButtonName;
            }
            set
            {
                _AddCommandButtonName = value;
                OnPropertyChanged("AddCommandButtonName");
            }
        }

        /// <summary>
        /// True in add mode and false in edit mode; AddCommand uses it to choose between Insert and
        /// Update.
        /// </summary>
        private bool _CanEditName = true;
        public bool CanEditName
        {
            get
            {
                return _CanEditName;
            }
            set
            {
                _CanEditName = value;
                OnPropertyChanged("CanEditName");
            }
        }

        #region Commands

        /// <summary>
        /// Publishes an ImportRequested event for ThirdPartyAccount records, with the ownership
        /// level taken from the selected scope and the record provider as storage. For
        /// GlobalUserGroup the first User entry of the scope list is used, falling back to Global
        /// when there is none or its ID has no value. Exceptions are caught and dropped.
        /// </summary>
        private RelayCommand _ImportCommand;
        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    _ImportCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                ImportEvent e = new ImportEvent();
                                e.ImportDataType = typeof(ThirdPartyAccount);
                                e.ImportableDatabase = "Third Party Accounts";
                                e.WaitForExitBlockingMessage = false;
                                switch (_SelectedSecuredList.SelectedType)
                                {
                                    case DatabaseTypes.Global:
                                        e.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                        break;
                                    case DatabaseTypes.GlobalUserGroup:
                                        if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                                        {
                                            e.GroupUserGlobal = ImportSecuirtyLevel.User;
                                            e.GroupUserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                            if(!e.GroupUserId.HasValue)
                                                e.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                        }
                                        else
                                        {
                                            e.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                        }
                                        break;
                                    case DatabaseTypes.Group:
                                        e.GroupUserGlobal = ImportSecuirtyLevel.Group;
                                        e.GroupUserId = _SelectedSecuredList.ID;
                                        break;
                                    case DatabaseTypes.User:
                                        e.GroupUserGlobal = ImportSecuirtyLevel.User;
                                        e.GroupUserId = _SelectedSecuredList.ID;
                                        break;
                                    default:
                                        break;
                                }
                                // The account provider is cast to IImportableProvider, the
                                // interface the import uses for storage.
                                e.StorageProvider = (IImportableProvider)_container.Resolve<IThirdPartyAccountProvider>();
                                // Stored before publishing, so start and status events raised
                                // during the publish call already match this job.
                                _ImportGUID = e.ImportGUID;
                                _eventaggregator.GetEvent<ImportRequested>().Publish(e);
                            }
                            catch (Exception ex)
                            {
                                string exM = ex.Message.ToString();
                            }

                        });
                }
                return _ImportCommand;
            }
        }
        /// <summary>
        /// Publishes an export of the records behind the rows currently loaded, as a plain object
        /// list; the DataTable and single-item fields stay null in this mode.
        /// </summary>
        private RelayCommand _ExportCommand;
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                List<object> itemsToExport = new List<object>();
                                foreach (DatabaseItem i in _Items)
                                {
                                    itemsToExport.Add(i.Item);
                                }

                                ExportEvent e = new ExportEvent();
                                e.DataTableToExport = null;
                                e.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                                e.ExportType = typeof(ThirdPartyAccount);
                                e.ItemsToExport = itemsToExport;
                                e.ItemToExport = null;

                                _eventaggregator.GetEvent<ExportRequested>().Publish(e);
                            }
                            catch (Exception ex)
                            {
                                string exM = ex.Message.ToString();
                            }

                        });
                }
                return _ExportCommand;
            }
        }
        /// <summary>
        /// Validates the form and then either inserts a new record owned according to the scope
        /// (add mode) or updates the record being edited and replaces its row in place (edit mode),
        /// finally resetting the form. Validation text is shown as "Invalid Entry"; provider
        /// exceptions are shown as "Database Error", and the form is kept so the entry can be
        /// retried.
        /// </summary>
        private RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                // Validate returns an empty string when the entry is valid; it is
                                // called again to build the message text.
                                if (CurrentItem.Validate().Length > 0)
                                {
                                    string sMessage = "";
                                    Message s = new Message();
                                    s.MessageContents = sMessage + CurrentItem.Validate();
                                    s.Title = "Invalid Entry";
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(s);
                                }
                                else
                                {
                                    _Database = _container.Resolve<IThirdPartyAccountProvider>();
                                    if (CanEditName)
                                    {
                                        int? UserId;
                                        int? GroupId;
                                        UserId = null;
                                        GroupId = null;
                                        // Global inserts with no owner; User and GlobalUserGroup
                                        // take the ID of the first User entry in the scope list,
                                        // or no owner when there is none; Group uses the selected
                                        // group's ID.
                                        switch (_SelectedSecuredList.SelectedType)
                                        {
                                            case DatabaseTypes.Global:
                                                break;
                                            case DatabaseTypes.User:
                                            case DatabaseTypes.GlobalUserGroup:
                                                if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                                                    UserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                                break;
                                            case DatabaseTypes.Group:
                                                GroupId = _SelectedSecuredList.ID;
                                                break;
                                            default:
                                                break;
                                        }

                                        ThirdPartyAccount s = CurrentItem;
                                        // Insert returns the new stored ID, which is put on the
                                        // record so later edits and deletes of this row can use
                                        // it.
                                        s.DatabaseID = _Database.Insert(s, UserId, GroupId);
                                        DatabaseItem itemToAdd = new DatabaseItem(s, true);
                                        // Rows added while the combined scope is selected are
                                        // labelled "User", matching the user ownership chosen
                                        // above.
                                        if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
                                        {
                                            itemToAdd.Owner = "User";
                                        }
                                        else
                                        {
                                            itemToAdd.Owner = _SelectedSecuredList.Name;
                                        }
                                        Items.Add(itemToAdd);
                                    }
                                    else
                                    {
                                        // g starts at 0, so when the edited row is not found the
                                        // updated row is put at the top with an empty owner label.
                                        int g = 0;
                                        DatabaseItem selItem;
                                        string owner = "";
                                        ThirdPartyAccount s = CurrentItem;
                                        s.DatabaseID = _EditID;
                                        // Stored before the row swap; if Update throws, the outer
                                        // catch reports it and the list and form stay untouched.
                                        _Database.Update(s);
                                        try
                                        {
                                            g = _Items.IndexOf(_Items.Single(k => k.ID == _EditingID));
                                            selItem = Items[g];
                                            owner = selItem.Owner;
                                            Items.Remove(selItem);
                                        }
                                        catch (Exception) { }
                                        selItem = new DatabaseItem(s, true);
                                        selItem.Owner = owner;
                                        Items.Insert(g, selItem);
                                    }
                                    // Returns to add mode with empty fields after either an insert
                                    // or an update.
                                    ClearEntry();
                                }
                            }
                            catch (Exception e)
                            {
                                Message sMessage = new Message();
                                sMessage.MessageContents = e.Message.ToString();
                                sMessage.Title = "Database Error";
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(sMessage);
                            }
                        });
                }
                return _AddCommand;
            }
        }

        /// <summary>
        /// Runs the postal code service with the current code, country, state and city on a worker,
        /// and applies the result only when Selected is true. Reading Country.Code and State.Code
        /// requires both to be set, as the constructor and ClearEntry arrange.
        /// </summary>
        private RelayCommand _PostalCommand;
        public ICommand PostalCommand
        {
            get
            {
                if (_PostalCommand == null)
                {
                    _PostalCommand = new RelayCommand(
                        param =>
                        {
                            var postalService = _container.Resolve<IPostalCodeService>();
                            PostalCodeSelected results = new PostalCodeSelected();
                            PostalCodeLookup lookup = new PostalCodeLookup();

                            lookup.PostalCode = this.PostalCode;
                            lookup.CountryCode = this.Country.Code;
                            lookup.StateCode = this.State.Code;
                            lookup.CityName = this.City;

                            BackgroundWorker j = new System.ComponentModel.BackgroundWorker();
                            j.WorkerReportsProgress = true;
                            j.WorkerSupportsCancellation = false;

                            j.DoWork += (s, args) => {
                                results = postalService.Lookup(lookup);
                            };
                            j.RunWorkerCompleted += (s, args) =>
                            {
                                if (results.Selected)
                                {
                                    SetCountry(results.CountryCode);
                                    SetState(results.StateCode);
                                    City = results.CityName;
                                    // The backing field is written directly and the city lookup is
                                    // started once, explicitly, with the chosen city as the value
                                    // to keep.
                                    _PostalCode = results.PostalCode;
                                    OnPropertyChanged("PostalCode");
                                    LookupCitySate(results.CityName);
                                }
                            };
                            j.RunWorkerAsync();                            
                        },
                        param => true);
                }
                return _PostalCommand;
            }
        }

        private RelayCommand _CountryCommand;
        public ICommand CountryCommand
        {
            get
            {
                if (_CountryCommand == null)
                {
                    _CountryCommand = new RelayCommand(
                        param =>
                        {
                            BackgroundWorker j = new BackgroundWorker();
                            j.WorkerReportsProgress = true;
                            j.WorkerSupportsCancellation = false;

                            // Starts out as canceled, so if FindCountry throws in the worker, the
                            // completion handler sees a canceled lookup and changes nothing.
                            var lookup = new CountryLookupInformation();
                            lookup.Canceled = true;


                            j.DoWork += (s, args) => {

                                var pCountryLookup = _container.Resolve<ICountryLookupService>();
                                lookup = pCountryLookup.FindCountry();     
                                
                            };
                            j.RunWorkerCompleted += (s, args) =>
                            {
                                // A null result or a canceled search leaves the country as it is.
                                if ((lookup != null) && (!lookup.Canceled))
                                {
                                    SetCountry(lookup.CountryCode);
                                }
                            };
                            j.RunWorkerAsync();
                           
                        },
                       param => true);
                }
                return _CountryCommand;
            }
        }

        /// <summary>
        /// Selects the locale's country; a code missing from Countries gives an empty Country
        /// through SetCountry.
        /// </summary>
        private void SetCountryCode()
        {
            var pLocale = _container.Resolve<ILocaleService>();
            SetCountry(pLocale.CountryCode);
        }
        /// <summary>
        /// Resets the form to add mode with empty fields, the first state entry and the locale
        /// country. Clearing PostalCode starts a city lookup as a side effect. Exceptions from the
        /// field resets are caught so the focus flag is still raised. The focus field is cleared
        /// without a notification, and the final assignment notifies the view with true after every
        /// clear.
        /// </summary>
        private void ClearEntry()
        {
            CanEditName = true;
            AddCommandButtonName = "Add";
            _EditingID = null;
            _EditID = null;
            try
            {
                AccountName = "";
                AccountNumber = "";
                TrackingOnly = false;

                _IDFocused = false;
                Address1 = "";
                Address2 = "";
                City = "";
                // State is reset before PostalCode and Country, whose lookup and state reload may
                // replace it again.
                if (States.Count > 0)
                    State = States[0];
                PostalCode = "";
                // Skipped when no countries were loaded, leaving the previous country in place.
                if (_Countries.Count > 0)
                    SetCountryCode();
                Company = "";
                Contact = "";
                PhoneNumber = "";
            }
            catch (Exception e)
            {
                string m = e.Message.ToString();
            }
            IDFocused = true;
        }

        /// <summary>
        /// Unsubscribes every handler the constructor attached and empties the collections before
        /// dropping them, so bound views see them cleared.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Unsubscribe(Purge);

            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            if (_Items != null)
                _Items.Clear();
            if (_SecuredSourceList != null)
                _SecuredSourceList.Clear();
            Items = null;
            SecuredSourceList = null;
        }

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                ClearEntry();

                            }
                            catch (Exception e)
                            {
                                string ex = e.Message.ToString();
                            }
                        });
                }
                return _ClearCommand;
            }
        }
        /// <summary>
        /// Asks for confirmation through DialogBoxService on a worker and, on Yes, deletes the
        /// stored record when it has a DatabaseID and removes the row; a row without an ID is only
        /// removed from the list. Delete errors are ignored, and the row then stays.
        /// </summary>
        private RelayCommand _DeleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is DatabaseItem)
                                {
                                    DatabaseItem item = (DatabaseItem)param;
                                    ThirdPartyAccount di = (ThirdPartyAccount)item.Item;

                                    _Database = _container.Resolve<IThirdPartyAccountProvider>();

                                    DialogBox db = new DialogBox()
                                    {
                                        Title = "Delete Account?",
                                        Message = "Are you sure you wish to delete  `" + di.Name + "`?"
                                    };
                                    db.Buttons.Yes = true;
                                    db.Buttons.No = true;
                                    // Stays Canceled when the dialog service throws, so nothing is
                                    // deleted in that case.
                                    DialogBoxStatus status = DialogBoxStatus.Canceled;

                                    BackgroundWorker j = new BackgroundWorker();
                                    j.WorkerReportsProgress = true;
                                    j.WorkerSupportsCancellation = false;

                                    j.DoWork += (s, args) => {

                                        var pDialog = _container.Resolve<DialogBoxService>();
                                        status = pDialog.Show(db);
                                    };
                                    j.RunWorkerCompleted += (s, args) =>
                                    {
                                        if (status == DialogBoxStatus.Yes)
                                        {
                                            try
                                            {
                                                if (di.DatabaseID.HasValue)
                                                    _Database.Delete(di.DatabaseID.Value);
                                                Items.Remove(item);
                                            }
                                            catch (Exception) { }
                                        }
                                    };
                                    j.RunWorkerAsync();
                                }
                            }
                            catch (Exception e)
                            {
                                string ex = e.Message.ToString();
                            }
                            // Runs right after the confirmation worker starts, before the answer,
                            // so the form resets whether or not the delete goes ahead.
                            ClearEntry();
                        });
                }
                return _DeleteCommand;
            }
        }
        /// <summary>
        /// Loads the chosen row into the form and switches to update mode, remembering the row ID
        /// for the in-place swap and the stored DatabaseID for Update; anything other than a
        /// DatabaseItem is ignored.
        /// </summary>
        private RelayCommand _EditCommand;
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is DatabaseItem)
                                {
                                    ClearEntry();
                                    DatabaseItem item = (DatabaseItem)param;
                                    ThirdPartyAccount di = (ThirdPartyAccount)item.Item;
                                    CurrentItem = di;
                                    AddCommandButtonName = "Update";
                                    _EditingID = item.ID;
                                    _EditID = di.DatabaseID;
                                    CanEditName = false;
                                }
                            }
                            catch (Exception e)
                            {
                                string ex = e.Message.ToString();
                            }
                        });
                }
                return _EditCommand;
            }
        }
        /// <summary>
        /// Copies the chosen row's values into the form with a blank account name and stays in add
        /// mode, so Add inserts a new record instead of updating the source.
        /// </summary>
        private RelayCommand _DuplicateCommand;
        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                {
                    _DuplicateCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is DatabaseItem)
                                {
                                    IDFocused = false;
                                    ClearEntry();
                                    CurrentItem = (ThirdPartyAccount)((DatabaseItem)param).Item;
                                    AccountName = "";
                                    IDFocused = true;
                                    CanEditName = true;
                                }
                            }
                            catch (Exception e)
                            {
                                string ex = e.Message.ToString();
                            }
                        });
                }
                return _DuplicateCommand;
            }
        }
        #endregion

        /// <summary>
        /// Each read builds a new ThirdPartyAccount from the form fields, so two reads give
        /// separate objects and the DatabaseID is left for the caller to set. State and Country
        /// must be non-null, because their codes are read.
        /// </summary>
        private ThirdPartyAccount CurrentItem
        {
            get
            {
                ThirdPartyAccount s = new ThirdPartyAccount();
                s.Address = new Address();

                s.Name = AccountName;
                s.AccountNumber = AccountNumber;
                s.TrackingOnly = TrackingOnly;

                s.Address.Address1 = Address1;
                s.Address.Address2 = Address2;
                s.Address.City = City;
                s.Address.State = State.Code;
                s.Address.PostalCode = PostalCode;
                s.Address.Country = Country.Code;
                s.Address.Company = Company;
                s.Address.Contact = Contact;
                s.PhoneNumber.PhoneNumber = PhoneNumber;
                return s;
            }
            set
            {
                // Clears first, which also resets edit mode, so callers that enter edit mode must
                // set their flags after this setter returns. City is set before PostalCode so that
                // the postal lookup gets the stored city as its original value. The stored country
                // is applied first, so SetState searches that country's state list and the postal
                // lookup runs against that country.
                ClearEntry();

                AccountName = value.Name;
                AccountNumber = value.AccountNumber;
                TrackingOnly = value.TrackingOnly;

                Address1 = value.Address.Address1;
                Address2 = value.Address.Address2;
                SetCountry(value.Address.Country);
                City = value.Address.City;
                SetState(value.Address.State);
                PostalCode = value.Address.PostalCode;
                Company = value.Address.Company;
                Contact = value.Address.Contact;
                if (value.PhoneNumber != null)
                    PhoneNumber = value.PhoneNumber.PhoneNumber;
            }
        }
        #region General Properties

        private bool _StateEditable;
        private string _Contact;
        private string _Company;
        private string _Address1;
        private string _Address2;
        private string _City;
        private State _State;
        private Country _Country;
        private string _PostalCode;
        private string _PhoneNumber;

        private List<City> _CityNames;
        private List<State> _FullStateList;

        private ObservableCollection<State> _States;
        private List<Country> _Countries;

        private string _AccountNumber;
        private bool _TrackingOnly;
        private string _AccountName;
        /// <summary>
        /// Bound to the view's focus on the account ID field; ClearEntry and DuplicateCommand
        /// change it around a form reset.
        /// </summary>
        private bool _IDFocused;
        public string AccountNumber
        {
            get
            {
                return _AccountNumber;
            }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }
        public bool TrackingOnly
        {
            get
            {
                return _TrackingOnly;
            }
            set
            {
                _TrackingOnly = value;
                OnPropertyChanged("TrackingOnly");
            }
        }
        public string AccountName
        {
            get
            {
                return _AccountName;
            }
            set
            {
                _AccountName = value;
                OnPropertyChanged("AccountName");
            }
        }
        public bool IDFocused
        {
            get
            {
                return _IDFocused;
            }
            set
            {
                _IDFocused = value;
                OnPropertyChanged("IDFocused");
            }
        }
        #endregion
    }
}
