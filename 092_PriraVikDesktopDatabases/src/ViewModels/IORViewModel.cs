/*
 * Backs the importer-of-record database screen. It loads the records for the chosen security
 * source (global, group, user or combined) on background workers and shows them as DatabaseItem
 * rows with an owner label. It also drives an entry form that adds, updates, duplicates and
 * deletes records. The form fields are plain properties; CurrentItem packs them into an
 * ImporterOfRecord and unpacks one back, while country, state and postal-code lookups keep the
 * address consistent. Import, purge and status traffic flows over the event aggregator and is
 * matched to this instance by GUIDs it generated itself.
 */
namespace PriraVik.Desktop.Databases.ViewModels
{
    #region Namespace

    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Authentication;
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.BusinessObjects;
    using PriraVik.Desktop.Databases.Events;
    using PriraVik.Desktop.Databases.Models;
    using PriraVik.Desktop.Databases.Views;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Input;

    using Microsoft.Practices.Prism.Events;
    using Unity;

    #endregion


    /// <summary>
    /// The view model for the importer of record database.
    /// </summary>
    public class IORViewModel : ViewModelBase, IIORViewModel, IViewModel, IDisposable
    {
        #region Variables

        /// <summary>
        /// Used to publish popups, messages, imports and exports, and to subscribe to the import,
        /// purge and update events that Dispose unsubscribes.
        /// </summary>
        private IEventAggregator
            _eventaggregator;
        private IUnityContainer
            _container;
        private ILogger
            _logger;
        private IUserSecurityPermissions
            _securityRegistry;
        private ObservableCollection<Models.DatabaseItem>
            _Items;
        private bool
            _LoadingDatabase;
        /// <summary>
        /// Set when LoadItems is called while a load is running. The completion handler clears it
        /// and runs one more load, so several calls during one load collapse into a single reload.
        /// </summary>
        private bool
            _ReloadPending;
        /// <summary>
        /// GUID of the import this view model requested. Status, started and completed events
        /// carrying any other job ID are ignored.
        /// </summary>
        private string
            _ImportGUID;
        private bool
            _CanAdd;
        private bool
            _CanEdit;
        /// <summary>
        /// Sources the user may access, each with a type (User, Group, Global or combined) and an
        /// ID. LoadItems, LoadBrokerList, ImportCommand and AddCommand read it to resolve user and
        /// group IDs.
        /// </summary>
        private ObservableCollection<DatabaseType>
            _SecuredSourceList;
        private DatabaseType
            _SelectedSecuredList;
        /// <summary>
        /// Row ID (DatabaseItem.ID) of the record being edited, used to find and replace its row in
        /// Items; null in add mode.
        /// </summary>
        private string
            _EditingID;
        /// <summary>
        /// Re-resolved from the container by LoadItems, AddCommand and DeleteCommand before each
        /// use.
        /// </summary>
        private IIORProvider
            _Database;
        private RelayCommand
            _ImportCommand;
        private RelayCommand
            _ExportCommand;
        private RelayCommand
            _AddCommand;
        private RelayCommand
            _DeleteCommand;
        private RelayCommand
            _EditCommand;
        private RelayCommand
            _DuplicateCommand;
        private RelayCommand
            _ClearCommand;
        /// <summary>
        /// A fresh GUID for each purge prompt; Purge acts only on payloads that echo it.
        /// </summary>
        private string
            _PurgeID;
        private RelayCommand
            _PurgeCommand;
        /// <summary>
        /// False when resolving ICityService from the container threw; LookupCitySate then starts
        /// no lookup.
        /// </summary>
        private bool
            _CityServiceEnabled;
        private ICityService
            _CityService;
        private RelayCommand
            _CountryCommand;
        private List<City>
            _CityNames;
        private string
            _ImportMessage;
        private bool
            _ImportInProgress;
        private RelayCommand
            _CancelImportCommand;
        private List<ImporterOfRecord>
            _IORS;
        private ObservableCollection<string>
            _BrokerNames;
        private string
            _BrokerName;
        private string
            _BrokerPhone;
        private string
            _ThirdPartyAccount;
        /// <summary>
        /// Brokers loaded for the current source, matched by name in the BrokerName setter.
        /// </summary>
        private List<Broker>
            _Brokers;
        /// <summary>
        /// Database ID of the record being edited, written back onto the item before Update; null
        /// in add mode.
        /// </summary>
        private int?
            _EditID;
        /// <summary>
        /// Every state from the location provider; LoadStateList filters it by the selected country
        /// into States.
        /// </summary>
        private List<State>
            _FullStateList;
        private List<Country>
            _Countries;
        private ObservableCollection<State>
            _States;
        private bool
            _StateEditable;
        private string
            _ID;
        private string
            _PostalCode;
        private string
            _City;
        private string
            _Contact;
        private string
            _Company;
        private string
            _Address1;
        private string
            _Address2;
        private string
            _AccountNumber;
        private string
            _PhoneNumber;
        private string
            _PhoneNumberExtension;
        private State
            _State;
        private Country
            _Country;
        private string
            _TaxID;
        private bool
            _IDFocused;
        private bool
            _ContactFocused;
        /// <summary>
        /// True in add mode, where Add inserts a new record; false in edit mode, where Add updates
        /// the record at _EditID.
        /// </summary>
        private bool
            _CanEditName = true;
        private string
            _AddCommandButtonName = "Add";
        private bool
            _CancelCommandVisible = true;

        #endregion

        /// <summary>
        /// Wires up services, fills the lookup lists and subscribes to events, in an order that
        /// matters. Countries and the full state list load first because setting Country rebuilds
        /// States. The first LoadItems call returns early because no source is selected yet;
        /// PopulateUserGroupList then selects the first source, and that setter loads the items and
        /// clears the form. LoadBrokerList runs after this because its worker reads the secured
        /// source list and the selected source.
        /// </summary>
        public IORViewModel(IIORView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Importer Of Record Database")
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
            Items = new ObservableCollection<Models.DatabaseItem>();

            //Determines if the Zip City Lookup service is running also, if it is its enabled for the database
            try
            {
                // Resolve throws when no city service is registered; the catch turns that into a
                // disabled lookup instead of a failed construction.
                _CityService = _container.Resolve<ICityService>();
                _CityServiceEnabled = true;
            }
            catch (Exception e)
            {
                _CityServiceEnabled = false;
            }

            _StateEditable = true;

            // LoadCountryList rethrows any provider failure, so construction fails when countries
            // can't be loaded.
            LoadCountryList();
            LoadStateList("US");

            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            LoadItems();
            // Runs before any source is selected. BrokerName is set to null here, so the setter's
            // broker match, which reads _Brokers, is skipped.
            ClearEntry();
            PopulateUserGroupList();
            ClearEntry();
            LoadBrokerList();
            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(DatabaseUpdates);

            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Subscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Subscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Subscribe(ImportComplete);
            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Subscribe(Purge);
        }


        /// <summary>
        /// Gets the command that opens the purge database prompt.
        /// </summary>
        public ICommand PurgeCommand
        {
            get
            {
                if (_PurgeCommand == null)
                {
                    // Each click makes a new _PurgeID and hands it to the prompt. Purge later
                    // matches the prompt's PurgeDatabaseEvent against it, so a payload carrying an
                    // earlier prompt's ID no longer matches. The prompt starts on the currently
                    // selected source.
                    _PurgeCommand = new RelayCommand(
                        param =>
                        {
                            _PurgeID = Guid.NewGuid().ToString();
                            PurgeDatabasePopupViewModel prompt = _container.Resolve<PurgeDatabasePopupViewModel>();
                            prompt.PurgeID = _PurgeID;
                            prompt.DatabaseName = "Importer of Record";
                            prompt.SetDatabase(_SelectedSecuredList.ID, _SelectedSecuredList.SelectedType);
                            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(prompt);
                            return;
                        },
                        param => { return true; }
                        );
                }
                return _PurgeCommand;
            }
        }

        /// <summary>
        /// Determines whether the cancel command is visible.
        /// </summary>
        public bool CancelCommandVisible
        {
            get { return _CancelCommandVisible; }
            set
            {
                _CancelCommandVisible = value;
                OnPropertyChanged("CancelCommandVisible");
            }
        }

        /// <summary>
        /// Purges the database of the items selected to be purged.
        /// </summary>
        /// <param name="p">The p.</param>
        private void Purge(PurgeDatabasePayload p)
        {
            if (p != null)
            {
                // Payloads whose EventID differs from the ID made by PurgeCommand belong to
                // another prompt and are ignored.
                if (p.EventID == _PurgeID)
                {
                    IImportableProvider database = (IImportableProvider)_container.Resolve<IIORProvider>();

                    int? UserId = null;
                    int? GroupId = null;

                    bool Global = false;
                    // Maps the chosen scope to purge arguments: Global and GlobalUserGroup purge
                    // with all nulls, Group passes the group ID and User passes the user ID. Any
                    // other type leaves all three unset, so the worker purges nothing, but the
                    // progress display and the reload still run.
                    switch (p.DeleteType.SelectedType)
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

                    // The purge reuses the import progress display. The cancel button is hidden
                    // because the worker doesn't support cancellation.
                    ImportInProgress = true;
                    ImportMessage = "Purging Database";
                    CancelCommandVisible = false;
                    try
                    {

                        BackgroundWorker worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = false;
                        // The two calls are exclusive: Global leaves both IDs null, and the scoped
                        // cases leave Global false. An exception thrown here isn't caught by the
                        // surrounding try; BackgroundWorker passes it to RunWorkerCompleted
                        // instead.
                        worker.DoWork += (s, args) =>
                        {
                            if (Global)
                                database.PurgeSource(null, null, null);
                            if (UserId != null || GroupId != null)
                                database.PurgeSource(UserId, GroupId, null);
                        };
                        // Runs whether or not the purge succeeded. It resets the progress display
                        // and reloads the item list so that purged rows disappear.
                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            ImportInProgress = false;
                            ImportMessage = "";
                            CancelCommandVisible = true;
                            LoadItems();
                        };
                        worker.RunWorkerAsync();
                    }
                    catch (Exception e)
                    {
                        // Only failures while setting up or starting the worker reach this point.
                        // The flags are reset so the screen doesn't stay in purge mode.
                        ImportInProgress = false;
                        ImportMessage = "Purging Database";
                        CancelCommandVisible = true;
                    }
                }
            }
        }

        public ICommand CountryCommand
        {
            get
            {
                if (_CountryCommand == null)
                {
                    // Runs the country lookup service on a background worker and, on completion,
                    // selects the returned country code.
                    _CountryCommand = new RelayCommand(
                        param =>
                        {
                            BackgroundWorker worker2 = new BackgroundWorker();
                            worker2.WorkerReportsProgress = true;
                            worker2.WorkerSupportsCancellation = false;
                            CountryLookupInformation lookup = new CountryLookupInformation();
                            // Starts as canceled, so if FindCountry throws and this object stays
                            // in place, the completion handler changes nothing.
                            lookup.Canceled = true;
                            worker2.DoWork += (s, args) =>
                            {
                                ICountryLookupService cs = _container.Resolve<ICountryLookupService>();
                                lookup = cs.FindCountry();

                            };
                            worker2.RunWorkerCompleted += (s, args) =>
                            {
                                if (lookup != null)
                                    if (!lookup.Canceled)
                                    {
                                        // SetCountry falls back to an empty Country when the code
                                        // doesn't match exactly one entry, and the Country setter
                                        // rebuilds the state list in either case.
                                        SetCountry(lookup.CountryCode);
                                    }
                            };


                            worker2.RunWorkerAsync();

                        },
                        param => { return true; }
                        );
                }
                return _CountryCommand;
            }
        } 

        /// <summary>
        /// Cities for the current postal code, bound to the city picker. LookupCitySate replaces it
        /// and ClearEntry resets it to an empty list.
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
        /// Fills CityNames from the postal code and the selected country, then sets State and City
        /// from the result. When originalCity is not blank it is reapplied after the lookup, so a
        /// stored or typed city survives. Callers are the PostalCode setter and the CurrentItem
        /// setter. The work runs asynchronously, so City can change after this method returns.
        /// </summary>
        public void LookupCitySate(string originalCity = "")
        {
            try
            {
                // A missing country or postal code becomes an empty string, so neither the switch
                // nor the search criteria sees null.
                string country = "";
                string postalCode = PostalCode;
                if (postalCode == null) postalCode = "";
                if (_Country != null)
                    if (_Country.Code != null) country = _Country.Code;
                // For US, BR, MX and CA an empty postal code leaves nothing to look up: the city
                // list and City are cleared and no worker starts. Other countries, including the
                // empty placeholder, still go to the service with an empty postal code.
                switch (country.ToUpper())
                {
                    case "US":
                    case "BR":
                    case "MX":
                    case "CA":
                        if (postalCode == null || postalCode.Length < 1)
                        {
                            CityNames = new List<City>();
                            City = "";
                            return;
                        }
                        break;
                }
                if (_CityServiceEnabled)
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = true;
                    CitySearchCriteria c = new CitySearchCriteria();
                    c.CountryCode = country;
                    c.PostalCode = postalCode;
                    List<City> cities = new List<City>();
                    City defaultCity = null;
                    worker.DoWork += (s, args) =>
                    {
                        try
                        {
                            // With more than one match, a placeholder named [Select City] is
                            // prepended, carrying the first result's state. For example, three
                            // results become four entries, and City becomes the placeholder unless
                            // originalCity overrides it. A single match is used directly.
                            cities = _CityService.Get(c);

                            if (cities.Count > 1)
                            {
                                defaultCity = new City()
                                {
                                    CountryCode = country,
                                    StateCode = cities[0].StateCode,
                                    StateID = cities[0].StateID,
                                    StateName = cities[0].StateName,
                                    CityName = "[Select City]"
                                };
                                cities.Insert(0, defaultCity);
                            }
                        }
                        catch (Exception e)
                        {
                            // When Get throws, cities keeps the empty list created above, so the
                            // completion handler empties CityNames after this message is
                            // published.
                            Message m = new Message
                            {
                                Title = "City/State Lookup Error",
                                MessageContents = e.Message.ToString()
                            };

                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                    };
                    // Runs on the thread that started the worker. A non-empty state code on the
                    // first entry selects the State, then City takes the first entry's name.
                    worker.RunWorkerCompleted += (s, args) =>
                    {
                        CityNames = cities;
                        if (CityNames.Count > 0)
                        {
                            if (CityNames[0].StateCode != "")
                            {
                                SetState(CityNames[0].StateCode);
                            }
                            City = CityNames[0].CityName;
                        }
                        // A non-blank originalCity wins over the lookup. For example, loading a
                        // record whose stored city isn't the first match keeps the stored city.
                        if (originalCity != null)
                            if (originalCity.Trim() != "")
                                City = originalCity;
                        OnPropertyChanged("CityNames");
                    };

                    worker.RunWorkerAsync();
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Shows progress text only for this view model's import; messages for other job IDs are
        /// dropped.
        /// </summary>
        private void UpdateImportMessage(ImportStatusUpdatePayload p)
        {
            if (p != null)
            {
                if (p.JobID == _ImportGUID)
                {
                    // BeginInvoke posts the change to the application dispatcher, so the bound
                    // ImportMessage is updated on the UI thread whichever thread published the
                    // status.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        //update the user interface


                        ImportMessage = p.Message;
                    }));
                }
            }
        }


        /// <summary>
        /// Handler for ImportStarted. It turns the progress display on only when the started job is
        /// the one ImportCommand requested.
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

        /// <summary>
        /// Text shown in the progress display for imports and purges; the purge completion handler
        /// empties it.
        /// </summary>
        public string ImportMessage
        {
            get { return _ImportMessage; }
            set
            {
                _ImportMessage = value;
                OnPropertyChanged("ImportMessage");
            }
        } 

        /// <summary>
        /// True while this view model's import or purge runs. EnableImport and Purge set it;
        /// ImportComplete and the purge completion handler clear it.
        /// </summary>
        public bool ImportInProgress
        {
            get { return _ImportInProgress; }
            set
            {
                _ImportInProgress = value;
                OnPropertyChanged("ImportInProgress");
            }
        }

        public ICommand CancelImportCommand
        {
            get
            {
                if (_CancelImportCommand == null)
                {
                    // Asks the importer to cancel the current job by publishing its GUID on two
                    // events. If no import was requested, _ImportGUID is null and null is what
                    // gets published.
                    _CancelImportCommand = new RelayCommand(
                        param =>
                        {
                            _eventaggregator.GetEvent<ImportCanceledEvent>().Publish(_ImportGUID);
                            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = _ImportGUID });
                        },
                        param => { return true; }
                        );
                }
                return _CancelImportCommand;
            }
        }

        /// <summary>
        /// Reloads the broker list when the broker database reports a change. The name check is an
        /// exact, case-sensitive match on BROKER; updates for other databases are ignored.
        /// </summary>
        private void DatabaseUpdates(DatabaseUpdatePayload d)
        {
            if (d != null)
            {
                if (d.DatabaseName == "BROKER")
                {
                    LoadBrokerList();
                }
            }
        }

        /// <summary>
        /// Loads the countries and the full state list, then selects US. _FullStateList must be
        /// filled before SetCountry, because the Country setter calls LoadStateList, which filters
        /// that list.
        /// </summary>
        private void LoadCountryList()
        {
            try
            {
                ILocationProvider provider = _container.Resolve<ILocationProvider>();
                if (provider == null) throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.");
                Countries = provider.Country_Get();
                // Sorted by code, then an empty-code placeholder named Select Country goes first.
                Countries = Countries.OrderBy(k => k.Code).ToList();
                Countries.Insert(0, new PriraVik.BusinessObjects.Country() { Code = "", Name = "Select Country", ZipCityLookup = false });
                _FullStateList = provider.State_Get();
                SetCountry("US");
            }
            catch (Exception e)
            {
                // Every failure, including the null-provider check above, is rethrown with the
                // provider message prepended, so the constructor fails.
                throw new Exception("The country provider is missing. Validate that the data provider is loaded in the framework.\n\n" + e.Message.ToString());
            }
        }
        public List<ImporterOfRecord> IORS
        {
            get { return _IORS; }
            set
            {
                _IORS = value;
                OnPropertyChanged("IORS");
            }
        } 

        public ObservableCollection<string> BrokerNames
        {
            get { return _BrokerNames; }
            set
            {
                _BrokerNames = value;
                OnPropertyChanged("BrokerNames");
            }
        } 
        /// <summary>
        /// A name that matches a loaded broker, ignoring case and surrounding spaces, fills
        /// BrokerPhone with that broker's cleaned number followed by its cleaned extension. For
        /// example, " north freight " matches a broker named NORTH FREIGHT. A null, blank or
        /// unmatched name leaves BrokerPhone unchanged.
        /// </summary>
        public string BrokerName
        {
            get { return _BrokerName; }
            set
            {
                _BrokerName = value;
                OnPropertyChanged("BrokerName");
                if (value != null)
                    if (value.Trim() != "")
                        if (_Brokers.Count(k => k.Name.ToUpper().Trim() == value.ToUpper().Trim()) > 0)
                        {
                            Broker broker = _Brokers.FirstOrDefault(k => k.Name.ToUpper().Trim() == value.ToUpper().Trim());
                            BrokerPhone = broker.PhoneNumber.CleanPhoneNumber + broker.PhoneNumber.CleanExtension;
                        }
            }
        } 

        public string BrokerPhone
        {
            get { return _BrokerPhone; }
            set
            {
                _BrokerPhone = value;
                OnPropertyChanged("BrokerPhone");
            }
        } 

        public string ThirdPartyAccount
        {
            get { return _ThirdPartyAccount; }
            set
            {
                _ThirdPartyAccount = value;
                OnPropertyChanged("ThirdPartyAccount");
            }
        }

        /// <summary>
        /// Fetches the brokers for the selected source on a background worker and refills
        /// BrokerNames. It is called from the constructor and for BROKER update events only, so
        /// changing the selected source doesn't refresh it.
        /// </summary>
        private void LoadBrokerList()
        {
            try
            {

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;

                List<Broker> iors = new List<Broker>();
                worker.DoWork += (s, args) =>
                {
                    IBrokerProvider provider = _container.Resolve<IBrokerProvider>();
                    int? userId = null;
                    List<int> groups = new List<int>();

                    // The user ID comes from the User entry in the source list (the last one if
                    // there are several), and every Group entry's ID is collected. The selected
                    // entry only decides which of these are passed on.
                    foreach (var item in _SecuredSourceList)
                    {
                        if (item.SelectedType == DatabaseTypes.User)
                            userId = item.ID;
                        else if (item.SelectedType == DatabaseTypes.Group)
                            groups.Add(item.ID);
                    }

                    // Global asks for global brokers only. GlobalUserGroup asks for global brokers
                    // plus those of the user and all groups. Group asks for the selected group,
                    // and User for the user taken from the source list.
                    switch (SelectedSecuredList.SelectedType)
                    {
                        case DatabaseTypes.Global:
                            #region Global
                            iors = provider.Get(null, new List<int>(), true);
                            break;
                        #endregion
                        case DatabaseTypes.GlobalUserGroup:
                            #region All
                            iors = provider.Get(userId, groups, true);
                            break;
                        #endregion
                        case DatabaseTypes.Group:
                            #region Group
                            List<int> g = new List<int>();
                            g.Add(_SelectedSecuredList.ID);
                            iors = provider.Get(null, g, false);
                            break;
                        #endregion
                        case DatabaseTypes.User:
                            #region user
                            iors = provider.Get(userId, new List<int>(), false);
                            break;
                            #endregion
                    }
                };
                // If the worker threw, iors is still the empty list created above, so the names
                // are cleared. A null result from the provider leaves the old names in place.
                worker.RunWorkerCompleted += (s, args) =>
                {
                    if (BrokerNames == null) BrokerNames = new ObservableCollection<string>();
                    _Brokers = iors;
                    if (_Brokers != null)
                    {
                        BrokerNames.Clear();
                        foreach (Broker i in _Brokers)
                        {
                            BrokerNames.Add(i.Name);
                        }
                    }
                };

                worker.RunWorkerAsync();
            }
            catch (Exception e)
            {
            }
        }


        /// <summary>
        /// Gets or sets the list of sources the user may access.
        /// </summary>
        /// <value>
        /// The secured source list.
        /// </value>
        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get { return _SecuredSourceList; }
            set
            {
                _SecuredSourceList = value;
                OnPropertyChanged("SecuredSourceList");
            }
        } 

        /// <summary>
        /// Gets or sets the selected source.
        /// </summary>
        /// <value>
        /// The selected source.
        /// </value>
        public DatabaseType SelectedSecuredList
        {
            get { return _SelectedSecuredList; }
            // Changing the source reloads the item list and resets the form, which discards any
            // half-entered values or edit in progress.
            set
            {
                _SelectedSecuredList = value;
                OnPropertyChanged("SelectedSecuredList");
                LoadItems();
                ClearEntry();
            }
        } 

        /// <summary>
        /// Builds the accessible sources and selects the first, whose setter loads the items. An
        /// empty source list makes the index throw.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            SecuredSourceList = Models.DatabaseSecurity.PopulateUserGroupList(_container, u);
            SelectedSecuredList = SecuredSourceList[0];
        }

        /// <summary>
        /// Reloads the items when this view model's import finishes; completions for other jobs are
        /// ignored.
        /// </summary>
        private void ImportComplete(string id)
        {
            if (id == _ImportGUID)
            {
                LoadItems();
                ImportInProgress = false;
            }
        }

        private void LoadItems(string loadID = "")
        {
            // A call made while a load is running is queued and runs once that load completes.
            // LoadingDatabase is cleared only in the completion handler.
            if (LoadingDatabase) { _ReloadPending = true; return; }
            // Adding stays disabled until the security check below runs. If the provider or the
            // selection is missing, it stays disabled.
            CanAdd = false;
            _Database = _container.Resolve<IIORProvider>();
            if (_Database == null)
            {
                Message message = new Message();
                message.MessageContents = "The data provider could not be found.  Please verify that the module exists in the framework.";
                message.Title = "Data Provider Missing?";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                return;
            }

            // True on the constructor's first call, before PopulateUserGroupList has chosen a
            // source.
            if (SelectedSecuredList == null)
                return;

            // Resolves what the selected source permits, together with the user ID and group IDs
            // used by the combined and user fetches below.
            SelectedSecuredItem sItem = DatabaseSecurity.GetItemSecurity(_container, "IOR_FC49124G95F1_", SelectedSecuredList, SecuredSourceList.ToList());

            CanEdit = sItem.CanEdit;
            CanAdd = sItem.CanAdd;

            // Emptied before the worker starts, so the list shows nothing while loading.
            Items.Clear();

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            List<ImporterOfRecord> items = new List<ImporterOfRecord>();
            LoadingDatabase = true;
            worker.DoWork += (s, args) =>
            {
                // Global fetches global records only. GlobalUserGroup fetches global records plus
                // the user's and groups' records from the security item. Group fetches the
                // selected group, and User fetches the security item's user.
                switch (SelectedSecuredList.SelectedType)
                {
                    case DatabaseTypes.Global:
                        #region Global
                        items = _Database.Get(null, new List<int>(), true);
                        break;
                    #endregion
                    case DatabaseTypes.GlobalUserGroup:
                        #region All
                        items = _Database.Get(sItem.UserID, sItem.Groups, true);
                        break;
                    #endregion
                    case DatabaseTypes.Group:
                        #region Group
                        List<int> g = new List<int>();
                        g.Add(_SelectedSecuredList.ID);
                        items = _Database.Get(null, g, false);
                        break;
                    #endregion
                    case DatabaseTypes.User:
                        #region user
                        items = _Database.Get(sItem.UserID, new List<int>(), false);
                        break;
                        #endregion
                }
            };
            // RunWorkerCompleted also runs if Get threw. The error is then shown, Items stays empty
            // and the loading flag is still cleared.
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (args.Error != null)
                {
                    Message loadError = new Message();
                    loadError.MessageContents = args.Error.Message;
                    loadError.Title = "Database Error";
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(loadError);
                }
                foreach (ImporterOfRecord item in items)
                {
                    // Edit permission is decided per record from its owning user and group under
                    // the current scope.
                    bool editable = sItem.GlobalUserGroupEditable(SelectedSecuredList.SelectedType, item.UserID, item.GroupID);

                    // Owner label: a user ID wins over a group ID. The ID is looked up among the
                    // accessible sources of the matching kind. A hit gives its display name and a
                    // miss gives Illegal User Access or Illegal Group Access. A record with
                    // neither ID is labelled Global.
                    string name = "Global";
                    if (item.UserID != null)
                    {
                        if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User && k.ID == (int)item.UserID) > 0)
                            name = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User && k.ID == (int)item.UserID).ToList()[0].DisplayName;
                        else
                            name = "Illegal User Access";
                    }
                    else
                        if (item.GroupID != null)
                        {
                            if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.Group && k.ID == (int)item.GroupID) > 0)
                                name = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.Group && k.ID == (int)item.GroupID).ToList()[0].DisplayName;
                            else
                                name = "Illegal Group Access";
                        }
                    PriraVik.Desktop.Databases.Models.DatabaseItem databaseitem = new Models.DatabaseItem(item, editable);
                    databaseitem.Owner = name;
                    Items.Add(databaseitem);
                }
                // Cleared only after Items is filled, so a queued reload starts from a finished
                // list.
                LoadingDatabase = false;
                if (_ReloadPending)
                {
                    _ReloadPending = false;
                    LoadItems();
                }
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Whether the selected source allows editing, taken from the security item in LoadItems.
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

        /// <summary>
        /// Bound to enable adding. It is false while LoadItems resolves security, then takes the
        /// security item's value.
        /// </summary>
        public bool CanAdd
        {
            get { return _CanAdd; }
            set
            {
                _CanAdd = value;
                OnPropertyChanged("CanAdd");
            }
        } 

        public bool LoadingDatabase
        {
            get { return _LoadingDatabase; }
            set
            {
                _LoadingDatabase = value;
                OnPropertyChanged("LoadingDatabase");
            }
        } 

        public ObservableCollection<Models.DatabaseItem> Items
        {
            get { return _Items; }
            set
            {
                _Items = value;
                OnPropertyChanged("Items");
            }
        } 

        /// <summary>
        /// Reads Add in add mode and Update while a record is being edited. EditCommand sets it and
        /// ClearEntry resets it.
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
        /// Also serves as the add/edit switch read by AddCommand: true inserts a new record, false
        /// updates the edited one.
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

        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                {
                    // Builds an ImportEvent scoped to the selected source and publishes it. The
                    // event's GUID is kept in _ImportGUID, so later started, status and completed
                    // events can be matched.
                    _ImportCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {

                                ImportEvent importevent = new ImportEvent();
                                importevent.ImportDataType = typeof(ImporterOfRecord);
                                importevent.ImportableDatabase = "Importer of Record";
                                importevent.WaitForExitBlockingMessage = false;

                                switch (_SelectedSecuredList.SelectedType)
                                {
                                    case DatabaseTypes.Global:
                                        importevent.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                        break;
                                    // For GlobalUserGroup the import goes to the first User entry
                                    // in the source list. With no User entry, or one with a null
                                    // ID, it goes to Global.
                                    case DatabaseTypes.GlobalUserGroup:
                                        if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                                        {
                                            importevent.GroupUserGlobal = ImportSecuirtyLevel.User;
                                            importevent.GroupUserId = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                            if (importevent.GroupUserId == null) importevent.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                        }
                                        else
                                            importevent.GroupUserGlobal = ImportSecuirtyLevel.Global;
                                        break;
                                    case DatabaseTypes.Group:
                                        importevent.GroupUserGlobal = ImportSecuirtyLevel.Group;
                                        importevent.GroupUserId = _SelectedSecuredList.ID;
                                        break;
                                    case DatabaseTypes.User:
                                        importevent.GroupUserGlobal = ImportSecuirtyLevel.User;
                                        importevent.GroupUserId = _SelectedSecuredList.ID;
                                        break;
                                }

                                importevent.StorageProvider = (IImportableProvider)_container.Resolve<IIORProvider>();
                                // Stored before publishing, so any ImportStarted raised during
                                // Publish already matches.
                                _ImportGUID = importevent.ImportGUID;


                                _eventaggregator.GetEvent<ImportRequested>().Publish(importevent);
                            }
                            catch (Exception e)
                            {
                                // Failures are swallowed without showing a message.
                                string k = e.Message.ToString();
                            }
                        }
                        );
                }
                return _ImportCommand;
            }
        }

        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    // Exports the underlying ImporterOfRecord objects of every row currently in
                    // Items as an object list; selection plays no part.
                    _ExportCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {

                                List<object> items = new List<object>();
                                foreach (Models.DatabaseItem item in _Items)
                                    items.Add(item.Item);
                                ExportEvent e = new ExportEvent();
                                e.DataTableToExport = null;
                                e.ExportObjectType = ExportEvent.ExportTypes.ObjectList;
                                e.ExportType = typeof(ImporterOfRecord);
                                e.ItemsToExport = items;
                                e.ItemToExport = null;
                                _eventaggregator.GetEvent<ExportRequested>().Publish(e);
                            }
                            catch (Exception e2)
                            {
                                string kk = e2.Message.ToString();
                            }

                        }
                        );
                }
                return _ExportCommand;
            }
        }

        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    // Saves the form. It validates, then inserts a new record in add mode or
                    // updates the edited one in edit mode. Items is updated in place without a
                    // reload, and the form is cleared. Provider errors are shown under the title
                    // Database Error.
                    _AddCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {

                                // Validate returns an empty string when the form is valid;
                                // otherwise its text becomes the message shown.
                                if (CurrentItem.Validate().Length > 0)
                                {
                                    Message m = new Message();
                                    m.MessageContents = CurrentItem.Validate();
                                    m.Title = "Invalid Entry";
                                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                    return;
                                }
                                _Database = (IIORProvider)_container.Resolve<IIORProvider>();

                                if (CanEditName)
                                {
                                    int? userid = null;
                                    int? groupid = null;
                                    // Owner of a new record: nobody for Global, the first User
                                    // entry of the source list for User and GlobalUserGroup, and
                                    // the selected group for Group.
                                    switch (_SelectedSecuredList.SelectedType)
                                    {
                                        case DatabaseTypes.Global:
                                            userid = null;
                                            groupid = null;
                                            break;
                                        case DatabaseTypes.User:
                                        case DatabaseTypes.GlobalUserGroup:
                                            if (_SecuredSourceList.Count(k => k.SelectedType == DatabaseTypes.User) > 0)
                                                userid = _SecuredSourceList.Where(k => k.SelectedType == DatabaseTypes.User).ToList()[0].ID;
                                            break;
                                        case DatabaseTypes.Group:
                                            groupid = _SelectedSecuredList.ID;
                                            break;
                                    }

                                    ImporterOfRecord item = CurrentItem;
                                    // Insert returns the new database ID. It is stored on the item
                                    // so a later Edit or Delete can address the record.
                                    item.DatabaseID = _Database.Insert(item, userid, groupid);
                                    // New rows are always marked editable.
                                    Models.DatabaseItem ditem = new Models.DatabaseItem(item, true);
                                    // Rows added under the combined scope are labelled User; other
                                    // scopes use the selected source's name.
                                    if (_SelectedSecuredList.SelectedType == DatabaseTypes.GlobalUserGroup)
                                    {
                                        ditem.Owner = "User";
                                    }
                                    else
                                    {
                                        ditem.Owner = _SelectedSecuredList.Name;
                                    }
                                    Items.Add(ditem);
                                }
                                else
                                {
                                    int index = 0;
                                    string owner = "";
                                    ImporterOfRecord item = CurrentItem;
                                    // The record keeps the database ID captured by EditCommand, so
                                    // Update targets the same record.
                                    item.DatabaseID = _EditID;
                                    _Database.Update(item);
                                    try
                                    {
                                        // Single finds the row by _EditingID and throws if none or
                                        // several match. That exception is swallowed, leaving
                                        // index 0 and an empty owner, so the updated row is then
                                        // inserted at the top.
                                        index = _Items.IndexOf(_Items.Single(k => k.ID == _EditingID));
                                        Models.DatabaseItem ditem = Items[index];
                                        owner = ditem.Owner;
                                        Items.Remove(ditem);
                                    }
                                    catch (Exception e)
                                    { }
                                    Models.DatabaseItem xitem = new Models.DatabaseItem(item, true);
                                    xitem.Owner = owner;
                                    // Reinserted at the old position with the old owner label, so
                                    // the list order doesn't jump.
                                    Items.Insert(index, xitem);
                                }

                                ClearEntry();
                            }
                            catch (Exception e)
                            {
                                PriraVik.Client.Infrastructure.Message m = new Message();
                                m.MessageContents = e.Message.ToString();
                                m.Title = "Database Error";
                                _eventaggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                            }
                        }
                        );
                }
                return _AddCommand;
            }
        }

        /// <summary>
        /// Returns the form to add mode with empty fields, US as the country and the state
        /// placeholder selected. Several paths call it, including the CurrentItem setter, so any
        /// edit-mode state must be set after such a call.
        /// </summary>
        private void ClearEntry()
        {
            ContactFocused = false;
            CanEditName = true;
            AddCommandButtonName = "Add";
            _EditingID = null;
            _EditID = null;
            try
            {
                #region Clear Entry
                ID = "";
                Contact = "";
                Company = "";
                Address1 = "";
                Address2 = "";
                City = "";
                // Cleared through the field, so the PostalCode setter's city lookup doesn't run.
                _PostalCode = "";
                OnPropertyChanged("PostalCode");
                City = "";
                CityNames = new List<City>();
                // Setting Country rebuilds States, so the state choice below must come after it.
                // Single throws unless exactly one US entry exists; the catch then skips the
                // remaining fields.
                if (_Countries.Count > 0)
                    Country = _Countries.Single(k => k.Code == "US");
                AccountNumber = "";
                PhoneNumber = "";
                PhoneNumberExtension = "";
                TaxID = "";
                ThirdPartyAccount = "";
                // A null value skips the broker-phone match in the BrokerName setter.
                BrokerName = null;
                BrokerPhone = "";
                if (_States.Count > 0)
                {
                    // Picks the Select placeholder that LoadStateList prepends. If States has no
                    // single empty-code entry, Single throws and the catch ends the reset.
                    State = _States.Single(k => k.Code == "");
                }
                else
                {
                    State = new State();
                    OnPropertyChanged("State");
                }
                #endregion
            }
            catch (Exception e)
            {
                string k = e.Message.ToString();
            }
            // Outside the try, so the ID field is focused again even if a reset step threw.
            IDFocused = true;
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Performs the same reset as ClearEntry, with any exception swallowed.
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                ClearEntry();
                            }
                            catch (Exception e)
                            {
                                string amessage = e.Message.ToString();
                            }
                        }
                        );
                }
                return _ClearCommand;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    // Asks for confirmation and then deletes the row's record. The dialog
                    // service's Show runs on a background worker and its answer is read in the
                    // completion handler, which deletes by database ID and removes the row.
                    _DeleteCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is Models.DatabaseItem)
                                {
                                    ImporterOfRecord di = (ImporterOfRecord)((Models.DatabaseItem)param).Item;
                                    _Database = (IIORProvider)_container.Resolve<IIORProvider>();

                                    DialogBox db = new DialogBox();
                                    db.Title = "Delete IOR?";
                                    db.Message = "Are you sure you wish to delete  `" + di.BusinessCode + "`?";
                                    db.Buttons.Yes = true;
                                    db.Buttons.No = true;
                                    DialogBoxStatus status = DialogBoxStatus.NotAnswered;


                                    BackgroundWorker worker2 = new BackgroundWorker();
                                    worker2.WorkerReportsProgress = true;

                                    worker2.WorkerSupportsCancellation = false;
                                    worker2.DoWork += (s, args) =>
                                    {
                                        DialogBoxService dialogservice2 = _container.Resolve<DialogBoxService>();
                                        status = dialogservice2.Show(db);
                                    };
                                    worker2.RunWorkerCompleted += (s, args) =>
                                    {
                                        if (status == DialogBoxStatus.Yes)
                                        {
                                            try
                                            {
                                                // A record without a database ID is only removed
                                                // from the list.
                                                if (di.DatabaseID != null) _Database.Delete((int)di.DatabaseID);
                                                Items.Remove((Models.DatabaseItem)param);
                                            }
                                            catch (Exception e)
                                            {
                                            }
                                        }
                                    };

                                    worker2.RunWorkerAsync();
                                }
                            }
                            catch (Exception e)
                            {
                                string amessage = e.Message.ToString();
                            }
                            // Runs right after the worker starts, so the form is cleared before
                            // the user answers. It also runs for a parameter that isn't a
                            // DatabaseItem.
                            ClearEntry();
                        }
                        );
                }
                return _DeleteCommand;
            }
        }

        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    // Loads a row into the form for editing. The CurrentItem setter calls
                    // ClearEntry, which resets edit mode, so the Update caption, both IDs and
                    // CanEditName=false are set after it; AddCommand then updates instead of
                    // inserting.
                    _EditCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is Models.DatabaseItem)
                                {
                                    ClearEntry();
                                    ImporterOfRecord item = (ImporterOfRecord)((Models.DatabaseItem)param).Item;
                                    CurrentItem = item;
                                    AddCommandButtonName = "Update";
                                    // _EditingID locates the row in Items; _EditID is the database
                                    // ID passed to Update.
                                    _EditingID = ((Models.DatabaseItem)param).ID;
                                    _EditID = item.DatabaseID;
                                    CanEditName = false;
                                    ContactFocused = true;
                                }
                            }
                            catch (Exception e)
                            {
                                string amessage = e.Message.ToString();
                            }
                        }
                        );
                }
                return _EditCommand;
            }
        }

        public ICommand DuplicateCommand
        {
            get
            {
                if (_DuplicateCommand == null)
                {
                    // Copies a row into the form as a new record. The ID is blanked and
                    // CanEditName stays true, so Add inserts a copy.
                    _DuplicateCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is Models.DatabaseItem)
                                {
                                    // Set to false, then back to true after the copy, so bindings
                                    // see a false-to-true change.
                                    IDFocused = false;
                                    ClearEntry();
                                    CurrentItem = (ImporterOfRecord)((Models.DatabaseItem)param).Item;
                                    ID = "";
                                    IDFocused = true;
                                    CanEditName = true;
                                }
                            }
                            catch (Exception e) { string amessage = e.Message.ToString(); }
                        }
                        );
                }
                return _DuplicateCommand;
            }
        }

        /// <summary>
        /// Converts between the form fields and an ImporterOfRecord. The getter builds a new object
        /// on each call, so changing that object doesn't touch the form. The setter clears the form
        /// and loads the given object into it.
        /// </summary>
        private ImporterOfRecord CurrentItem
        {
            get
            {
                ImporterOfRecord item = new ImporterOfRecord();
                #region currentitem
                item.AccountNumber = AccountNumber;
                item.Address1 = Address1;
                item.Address2 = Address2;
                item.City = City;
                item.Company = Company;
                item.Contact = Contact;
                item.Country = Country.Code;
                item.ThirdPartyAccountNumber = ThirdPartyAccount;

                item.BrokerName = BrokerName;
                // The broker phone is saved as a Telephone built from the form's string; the
                // setter turns it back into the cleaned number followed by the cleaned extension.
                item.BrokerPhoneNumber = new Telephone(BrokerPhone);
                item.BusinessCode = ID;
                item.PhoneNumber.PhoneNumber = PhoneNumber;
                item.PhoneNumber.Extension = PhoneNumberExtension;
                item.PostalCode = PostalCode;
                // A null broker name and a missing state are saved as empty strings.
                if (item.BrokerName == null) item.BrokerName = "";
                if (State == null || State.Code == null) item.State = ""; else item.State = State.Code;
                item.TaxID = TaxID;
                #endregion

                return item;
            }
            set
            {
                #region currentitem
                ClearEntry();
                // Country goes before State because the Country setter rebuilds States, which
                // would drop a state chosen earlier.
                SetCountry(value.Country);
                SetState(value.State);
                AccountNumber = value.AccountNumber;
                Address1 = value.Address1;
                Address2 = value.Address2;
                City = value.City;
                Company = value.Company;
                Contact = value.Contact;
                ID = value.BusinessCode;

                // The BrokerName setter may fill BrokerPhone from the broker list; the next line
                // overwrites that with the record's own phone.
                BrokerName = value.BrokerName;
                BrokerPhone = value.BrokerPhoneNumber.CleanPhoneNumber + value.BrokerPhoneNumber.CleanExtension;
                ThirdPartyAccount = value.ThirdPartyAccountNumber;


                PhoneNumber = value.PhoneNumber.PhoneNumber;
                PhoneNumberExtension = value.PhoneNumber.Extension;
                TaxID = value.TaxID;
                // Written through the field to avoid the PostalCode setter's lookup.
                // LookupCitySate then runs once with the stored city, so that city is kept over
                // the first match.
                _PostalCode = value.PostalCode;
                OnPropertyChanged("PostalCode");
                LookupCitySate(value.City);
                // The lookup can clear City at once for an empty US, BR, MX or CA postal code,
                // skips everything when the city service is disabled, and otherwise finishes
                // later; this line restores the stored city right away.
                City = value.City;
                #endregion
            }
        }



        /// <summary>
        /// States of the selected country with a Select placeholder first; LoadStateList rebuilds
        /// it in place.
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

        /// <summary>
        /// True when the selected country has no states in the list, false when a state must be
        /// picked from States.
        /// </summary>
        public bool StateEditable
        {
            get { return _StateEditable; }
            set
            {
                _StateEditable = value;
                OnPropertyChanged("StateEditable");
            }
        }
        /// <summary>
        /// Loads the state list for the current country.
        /// </summary>
        /// <param name="code">The country code.</param>
        private void LoadStateList(string code)
        {
            // The collection is reused rather than replaced, so bindings to States keep the same
            // instance.
            if (_States == null) _States = new ObservableCollection<State>();
            _States.Clear();
            // Filtered by the currently selected Country's code and sorted by state code.
            foreach (State s in _FullStateList.Where(k => k.CountryCode == _Country.Code).OrderBy(k => k.Code))
            {
                _States.Add(s);
            }
            // For example, a country with 50 states ends up with 51 entries, the first being the
            // empty-code Select entry, which becomes the selected State.
            if (_States.Count > 0)
            {
                State select = new State() { Code = "", Name = "Select" };
                _States.Insert(0, select);
                State = select;
            }
            // With no states, State becomes an empty State and StateEditable is turned on.
            if (_States.Count == 0)
            {
                StateEditable = true;
                State = new State();
            }
            else
                StateEditable = false;
        }

        /// <summary>
        /// Country list with an empty-code placeholder first, filled by LoadCountryList.
        /// </summary>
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
        /// Selects the state with this code in the current country. Single throws when nothing
        /// matches or several entries match, and either case selects an empty State instead.
        /// </summary>
        public void SetState(string code)
        {
            try
            {
                State = _States.Single(k => k.CountryCode == _Country.Code && k.Code == code);
            }
            catch (Exception e)
            {
                State x = new State();
                State = x;
                this.OnPropertyChanged("State");
            }
        }

        /// <summary>
        /// Selects the country with exactly this code, otherwise an empty Country. Either way the
        /// Country setter rebuilds the state list.
        /// </summary>
        public void SetCountry(string code)
        {
            try
            {
                Country = _Countries.Single(k => k.Code == code);
            }
            catch (Exception e)
            {
                Country = new Country();
            }
        }

        /// <summary>
        /// Unsubscribes every handler the constructor added, then empties and drops the bound
        /// collections. The lists are cleared in place before being dropped, so anything else
        /// holding the same instances sees them empty too.
        /// </summary>
        public void Dispose()
        {
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);
            _eventaggregator.GetEvent<DatabaseUpdateEvent>().Unsubscribe(DatabaseUpdates);

            _eventaggregator.GetEvent<ImportStatusUpdateEvent>().Unsubscribe(UpdateImportMessage);
            _eventaggregator.GetEvent<ImportStarted>().Unsubscribe(EnableImport);
            _eventaggregator.GetEvent<ImportCompleted>().Unsubscribe(ImportComplete);

            _eventaggregator.GetEvent<PurgeDatabaseEvent>().Unsubscribe(Purge);

            if (BrokerNames != null)
                BrokerNames.Clear();
            if (CityNames != null)
                CityNames.Clear();
            if (Countries != null)
                Countries.Clear();
            if (IORS != null)
                IORS.Clear();
            if (Items != null)
                Items.Clear();
            if (SecuredSourceList != null)
                SecuredSourceList.Clear();
            if (States != null)
                States.Clear();

            BrokerNames = null;
            CityNames = null;
            Countries = null;
            IORS = null;
            Items = null;
            SecuredSourceList = null;
            State = null;
        }
        #region business code
        public State State
        {
            get { return _State; }
            // Selected state; CurrentItem saves its Code, or an empty string when it or its Code
            // is null.
            set
            {
                _State = value;
                OnPropertyChanged("State");
            }
        } 

        /// <summary>
        /// Every non-null assignment, even of the same country, rebuilds States and resets State to
        /// the placeholder or an empty State; null skips the rebuild.
        /// </summary>
        public Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
                if (value != null) LoadStateList(value.Code);
            }
        } 

        public string TaxID
        {
            get { return _TaxID; }
            set
            {
                _TaxID = value;
                OnPropertyChanged("TaxID");
            }
        } 

        public string PhoneNumberExtension
        {
            get { return _PhoneNumberExtension; }
            set
            {
                _PhoneNumberExtension = value;
                OnPropertyChanged("PhoneNumberExtension");
            }
        }

        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set
            {
                _PhoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        } 

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        } 
        
        /// <summary>
        /// Saved as the record's BusinessCode, which the delete prompt also shows.
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        } 

        public string Contact
        {
            get { return _Contact; }
            set
            {
                _Contact = value;
                OnPropertyChanged("Contact");
            }
        } 

        public string Company
        {
            get { return _Company; }
            set
            {
                _Company = value;
                OnPropertyChanged("Company");
            }
        } 

        public string Address1
        {
            get { return _Address1; }
            set
            {
                _Address1 = value;
                OnPropertyChanged("Address1");
            }
        } 

        public string Address2
        {
            get { return _Address2; }
            set
            {
                _Address2 = value;
                OnPropertyChanged("Address2");
            }
        } 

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
        /// Setting it through the property starts a city lookup that keeps the current City when it
        /// isn't blank. ClearEntry and CurrentItem write _PostalCode directly to avoid that.
        /// </summary>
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
        /// Focus request flags for the view: ClearEntry and DuplicateCommand focus the ID field,
        /// and EditCommand focuses the contact field.
        /// </summary>
        public bool IDFocused
        {
            get { return _IDFocused; }
            set
            {
                _IDFocused = value;
                OnPropertyChanged("IDFocused");
            }
        } 

        public bool ContactFocused
        {
            get { return _ContactFocused; }
            set
            {
                _ContactFocused = value;
                OnPropertyChanged("ContactFocused");
            }
        } 
        #endregion

    }
}
