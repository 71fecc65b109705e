/*
 * Holds the state and commands of a tracking search popup and turns the user's choices into a
 * tracking request and a list of result rows. The constructor fills the option lists and defaults,
 * SubmitValues restores saved choices, and the property setters keep the visibility flags in step
 * with the chosen tracking type and date range. SubmitCommand validates the choices, then starts
 * PELVAVIOTrackRequest, which builds a TrackRequest on a BackgroundWorker, calls the resolved
 * IPelvavioTrack service and converts each returned consignment into a TrackReply in
 * ParsePELVAVIOReply. The completion handler adds those replies to Items. The command then merges
 * profile defaults into a snapshot of the settings and publishes it. The fields req, results,
 * resultItems and rItem are written on the worker and read back in the completion handler.
 */
using  PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.BusinessObjects.Tracking.PELVAVIO;
using PriraVik.BusinessObjects.Tracking.PELVAVIO.Response;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.EnumHelpers;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Tracking.Events;
using PriraVik.Desktop.Tracking.Models;
using PriraVik.Desktop.Tracking.Views;
using PriraVik.Encryption;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Country = PriraVik.BusinessObjects.Country;
using TrackRequest = PriraVik.BusinessObjects.Tracking.PELVAVIO.TrackRequest;


namespace PriraVik.Desktop.Tracking.ViewModels
{
    /// <summary>
    /// PELVAVIOPopupViewModel
    /// </summary>
    public class PELVAVIOPopupViewModel : PopupViewModelBase, ITNTPopupViewModel
    {
        /// <summary>
        /// _eventAggregator
        /// </summary>
        IEventAggregator _eventAggregator;

        /// <summary>
        /// _container
        /// </summary>
        IUnityContainer _container;

        /// <summary>
        /// _logger
        /// </summary>
        ILogger _logger;

        /// <summary>
        /// _securityRegistry
        /// </summary>
        IUserSecurityPermissions _securityRegistry;


        /// <summary>
        /// _Accounts: Collection of Third Part Acounts 
        /// </summary>
        private ObservableCollection<ThirdPartyAccount> _Accounts;

        /// <summary>
        /// _SelectedAccount: Selected Third Party Account
        /// </summary>
        private ThirdPartyAccount _SelectedAccount;

        /// <summary>
        /// _processID: Job id of the status dialog
        /// </summary>
        private string _processID;

        /// <summary>
        /// PELVAVIOPopupViewModel
        /// </summary>
        public PELVAVIOPopupViewModel(ITNTPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "PELVAVIO Tracking", "Tracking", "PELVAVIOTracking", PopupWindowState.Closed)
        {
            // Only references are stored here. The Unity container is kept so that ICurrentSender,
            // ILocationProvider and ITransactionStore can be resolved each time they are needed
            // instead of once.
            _eventAggregator = eventaggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;

            // Every option list must exist before LoadPELVAVIOComboBoxes runs at the end of the
            // constructor, because that method adds to these instances rather than replacing them.
            PELVAVIOTrackingTypes = new List<PELVAVIOTrackingType>();
            PELVAVIOReferenceTrackingTypes = new List<PELVAVIOReferenceTrackingType>();
            // This setter runs its NotSent branch now: it resets SelectedAccountCountry and calls
            // SetAccountCountry with an empty code while Countries is still null, so the lookup is
            // skipped.
            PELVAVIOReferenceTrackingType = PELVAVIOReferenceTrackingType.NotSent;
            MarketTypes = new List<MarketType>();
            DateRanges = new List<DateRangeType>();
            Details = new List<DetailType>();
            TrackByAccountNumber = false;
            DateToVisible = false;
            DateNumberVisible = false;
            SearchDays = new ObservableCollection<String>();
            // This matches the first entry the combo box loop later generates ("+-" + 1 + "
            // Days"), so the initial selection is one of the listed items.
            SelectedSearchDays = "+-1 Days";
            Items = new ObservableCollection<TrackResultItem>();
            Countries = new List<Country>();
            SelectedAccountCountry = new Country();
            // This Country holds only the code "SE". LoadCountryList later replaces it with the
            // matching entry from the loaded list, if exactly one entry has that code.
            SelectedOriginCountry = new Country { Code = "SE" };
            // The default window runs from this time yesterday to now. In account mode,
            // AddSearchElement sends SelectedDateFrom as DateFrom whatever the range, and sends
            // SelectedDateTo only for SpecifiedDates.
            SelectedDateFrom = DateTime.Now.AddDays(-1);
            SelectedDateTo = DateTime.Now;
            // The SubmitValues setter copies this object's fields into the view properties.
            // Because it runs before LoadPELVAVIOComboBoxes, the market type, date range and
            // detail level picked there (O, TodayOnly, Complete) replace the values copied here.
            SubmitValues = new PELVAVIORequestSettings();

            // This must run last, because it selects defaults through setters that read the flags
            // and lists set up above.
            LoadPELVAVIOComboBoxes();
        }

        /// <summary>
        /// PopulateCredentials reads this value. Only an exact empty string makes it fall back to
        /// the built-in decrypted user name.
        /// </summary>
        public string TrackUserName
        {
            get
            {
                return _TrackUserName;
            }
            set
            {
                _TrackUserName = value;
                OnPropertyChanged("TrackUserName");
            }
        }

        /// <summary>
        /// This is the password counterpart of TrackUserName. PopulateCredentials passes it to the
        /// service unless it is exactly empty.
        /// </summary>
        public string TrackPwd
        {
            get
            {
                return _TrackPwd;
            }
            set
            {
                _TrackPwd = value;
                OnPropertyChanged("TrackPwd");
            }
        }

        private string _TrackUserName;
        private string _TrackPwd;

        /// <summary>
        /// _SelectedPELVAVIOTrackingType: Consignment no | Reference No | Account
        /// </summary>
        private PELVAVIOTrackingType _SelectedPELVAVIOTrackingType;

        /// <summary>
        /// SelectedPELVAVIOTrackingType: Consignment no | Reference No | Account
        /// </summary>
        public PELVAVIOTrackingType SelectedPELVAVIOTrackingType
        {
            // The setter below also drives the account panel and the date controls. Changing the
            // tracking type is the only path, besides SelectedDateRange, that updates
            // DateToVisible and DateNumberVisible.
            get
            {
                return _SelectedPELVAVIOTrackingType;
            }
            set
            {
                _SelectedPELVAVIOTrackingType = value;
                OnPropertyChanged("SelectedPELVAVIOTrackingType");
                // Account mode shows the account panel and one date control, chosen from the
                // current date range. For example, Account with NumberOfDays gives DateToVisible
                // false and DateNumberVisible true. With TodayOnly, neither branch runs and both
                // flags keep their earlier values.
                if (value == PELVAVIOTrackingType.Account)
                {
                    TrackByAccountNumber = true;
                    if (SelectedDateRange == DateRangeType.SpecifiedDates) { DateToVisible = true; DateNumberVisible = false; }
                    else if (SelectedDateRange == DateRangeType.NumberOfDays) { DateToVisible = false; DateNumberVisible = true; }
                }
                else
                {
                    // Consignment and reference searches use no date window, so every account and
                    // date control is hidden together.
                    TrackByAccountNumber = false; DateToVisible = false; DateNumberVisible = false;
                }
            }
        }

        /// <summary>
        /// _PELVAVIOTrackingTypes: collection of Consignment no | Reference No | Account
        /// </summary>
        private List<PELVAVIOTrackingType> _PELVAVIOTrackingTypes;

        /// <summary>
        /// _PELVAVIOTrackingTypes: collection of Consignment no | Reference No | Account
        /// </summary>
        public List<PELVAVIOTrackingType> PELVAVIOTrackingTypes
        {
            get
            {
                return _PELVAVIOTrackingTypes;
            }
            set
            {
                // Only this setter raises a change notification.
                // LoadPELVAVIOTrackingTypeAccountOnly clears and refills the existing List in
                // place, and a plain List raises no change events for that.
                _PELVAVIOTrackingTypes = value;
                OnPropertyChanged("PELVAVIOTrackingTypes");
            }
        }

        /// <summary>
        /// _SelectedMarketType: Domestic | Inbound| ...
        /// </summary>
        private MarketType _SelectedMarketType;

        /// <summary>
        /// SelectedMarketType: Domestic | Inbound| ...
        /// </summary>
        public MarketType SelectedMarketType
        {
            get
            {
                return _SelectedMarketType;
            }
            set
            {
                // AddSearchElement sends the MemberName of this value as Search.MarketType.
                // LoadPELVAVIOComboBoxes makes O the initial choice.
                _SelectedMarketType = value;
                OnPropertyChanged("SelectedMarketType");
            }
        }

        /// <summary>
        /// _MarketTypes: Domestic | Inbound| ...
        /// </summary>
        private List<MarketType> _MarketTypes;

        /// <summary>
        /// _MarketTypes: Domestic | Inbound| ...
        /// </summary>
        public List<MarketType> MarketTypes
        {
            get
            {
                return _MarketTypes;
            }
            set
            {
                _MarketTypes = value;
                OnPropertyChanged("MarketTypes");
            }
        }

        /// <summary>
        /// _Countries: Collection of all countries
        /// </summary>
        private List<Country> _Countries;

        /// <summary>
        /// _Countries: Collection of all countries
        /// </summary>
        public List<Country> Countries
        {
            get
            {
                return _Countries;
            }
            set
            {
                // LoadCountryList assigns this twice: first with the provider's list, then with
                // the same items ordered by Code. SetOriginCountry, SetAccountCountry and
                // LoadProfileSettings all look codes up here.
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        /// <summary>
        /// _SelectedOriginCountry:
        /// </summary>
        private Country _SelectedOriginCountry;

        /// <summary>
        /// _SelectedOriginCountry
        /// </summary>
        public Country SelectedOriginCountry
        {
            get
            {
                return _SelectedOriginCountry;
            }
            set
            {
                // Its Code is sent as Search.OriginCountry for every tracking type. The
                // SubmitValues setter and SetOriginCountry replace it only with an entry from
                // Countries.
                _SelectedOriginCountry = value;
                OnPropertyChanged("SelectedOriginCountry");
            }
        }

        /// <summary>
        /// _SelectedAccountCountry
        /// </summary>
        private Country _SelectedAccountCountry;

        /// <summary>
        /// _SelectedAccountCountry
        /// </summary>
        public Country SelectedAccountCountry
        {
            get
            {
                return _SelectedAccountCountry;
            }
            set
            {
                // Its Code becomes Account.CountryCode whenever an account number is sent.
                // ValidateAccount rejects an exactly empty code, and ValidateNonAccount rejects a
                // blank code unless the reference type is NotSent.
                _SelectedAccountCountry = value;
                OnPropertyChanged("SelectedAccountCountry");
            }
        }

        /// <summary>
        /// _Accounts: Collection of Third Part Acounts 
        /// </summary>
        public ObservableCollection<ThirdPartyAccount> Accounts
        {
            get
            {
                return _Accounts;
            }
            set
            {
                // This class reads the collection but never assigns it. The reference type setter
                // uses its first element as a fallback, and LoadProfileSettings looks up the
                // profile's account by Name.
                _Accounts = value;
                OnPropertyChanged("Accounts");
            }
        }

        /// <summary>
        /// _SelectedAccount: Selected Third Party Account
        /// </summary>
        public ThirdPartyAccount SelectedAccount
        {
            get
            {
                return _SelectedAccount;
            }
            set
            {
                // Its AccountNumber is sent only when the reference type is SelectedAccount. Both
                // validators require that number to be non-blank in that case.
                _SelectedAccount = value;
                OnPropertyChanged("SelectedAccount");
            }
        }

        /// <summary>
        /// _TrackByThirdPartyAccount: Is selected account a third party account 
        /// </summary>
        private bool _TrackByThirdPartyAccount;

        /// <summary>
        /// _TrackByThirdPartyAccount: Is selected account a third party account 
        /// </summary>
        public bool TrackByThirdPartyAccount
        {
            get
            {
                return _TrackByThirdPartyAccount;
            }
            set
            {
                // The reference type setter sets this to true only for SelectedAccount, so it
                // marks whether the third-party account picker is in use.
                _TrackByThirdPartyAccount = value;
                OnPropertyChanged("TrackByThirdPartyAccount");
            }
        }

        /// <summary>
        /// _TrackByManualAccountEntry: Is selected account is a manually entered account
        /// </summary>
        private bool _TrackByManualAccountEntry;

        /// <summary>
        /// _TrackByManualAccountEntry: Is selected account is a manually entered account
        /// </summary>
        public bool TrackByManualAccountEntry
        {
            get
            {
                return _TrackByManualAccountEntry;
            }
            set
            {
                // The reference type setter sets this to true only for ManualAccount. It mirrors
                // TrackByThirdPartyAccount for the free-text account field.
                _TrackByManualAccountEntry = value;
                OnPropertyChanged("TrackByManualAccountEntry");
            }
        }

        /// <summary>
        /// _ManualEntryAccount: Account entered manually
        /// </summary>
        private string _ManualEntryAccount;

        /// <summary>
        /// _ManualEntryAccount: Account entered manually
        /// </summary>
        public string ManualEntryAccount
        {
            get
            {
                return _ManualEntryAccount;
            }
            set
            {
                // PopulateAccount sends this as the account number only when it is not null or
                // whitespace. The SubmitValues setter restores it from saved settings.
                _ManualEntryAccount = value;
                OnPropertyChanged("ManualEntryAccount");
            }
        }

        /// <summary>
        /// _TrackByAccountNumber
        /// </summary>
        private bool _TrackByAccountNumber;

        /// <summary>
        /// _TrackByAccountNumber
        /// </summary>
        public bool TrackByAccountNumber
        {
            get
            {
                return _TrackByAccountNumber;
            }
            set
            {
                // Only the SelectedPELVAVIOTrackingType setter writes this flag. The
                // SelectedDateRange setter reads it to decide which date control to show.
                _TrackByAccountNumber = value;
                OnPropertyChanged("TrackByAccountNumber");
            }
        }

        /// <summary>
        /// _PELVAVIOReferenceTrackingTypes: NotSent | Sender Account | Selected Account | Manually Entered Account
        /// </summary>
        private List<PELVAVIOReferenceTrackingType> _PELVAVIOReferenceTrackingTypes;

        /// <summary>
        /// _PELVAVIOReferenceTrackingTypes: NotSent | Sender Account | Selected Account | Manually Entered Account
        /// </summary>
        public List<PELVAVIOReferenceTrackingType> PELVAVIOReferenceTrackingTypes
        {
            get
            {
                return _PELVAVIOReferenceTrackingTypes;
            }
            set
            {
                _PELVAVIOReferenceTrackingTypes = value;
                OnPropertyChanged("PELVAVIOReferenceTrackingTypes");
            }
        }

        /// <summary>
        /// _PELVAVIOReferenceTrackingType : NotSent | Sender Account | Selected Account | Manually Entered Account
        /// </summary>
        private PELVAVIOReferenceTrackingType _PELVAVIOReferenceTrackingType;

        /// <summary>
        /// _PELVAVIOReferenceTrackingType : NotSent | Sender Account | Selected Account | Manually Entered Account
        /// </summary>
        public PELVAVIOReferenceTrackingType PELVAVIOReferenceTrackingType
        {
            get
            {
                return _PELVAVIOReferenceTrackingType;
            }
            set
            {
                // The branches below switch the account-entry flags and, for NotSent and
                // SenderAccount, also reset or derive SelectedAccountCountry. Setting this
                // property can therefore overwrite an account country chosen earlier.
                _PELVAVIOReferenceTrackingType = value;
                OnPropertyChanged("PELVAVIOReferenceTrackingType");

                // NotSent first clears the country to an empty Country, then selects the list
                // entry whose Code is empty, but only if exactly one such entry exists.
                if (value == PELVAVIOReferenceTrackingType.NotSent)
                {
                    TrackByManualAccountEntry = false;
                    TrackByThirdPartyAccount = false;

                    SelectedAccountCountry = new Country();
                    SetAccountCountry("");


                }
                else if (value == PELVAVIOReferenceTrackingType.SelectedAccount)
                {
                    TrackByManualAccountEntry = false;
                    TrackByThirdPartyAccount = true;

                    // When the current account has an empty number, the first account becomes the
                    // default. The Count check keeps an empty collection from being indexed.
                    if (Accounts.Count > 0 && SelectedAccount.AccountNumber == "")
                    {
                        SelectedAccount = Accounts[0];
                    }

                }
                else if (value == PELVAVIOReferenceTrackingType.ManualAccount)
                {
                    TrackByManualAccountEntry = true;
                    TrackByThirdPartyAccount = false;

                }
                else if (value == PELVAVIOReferenceTrackingType.SenderAccount)
                {
                    // The sender's own account is used, so the account country follows the current
                    // sender's Country code instead of a manual choice.
                    TrackByManualAccountEntry = false;
                    TrackByThirdPartyAccount = false;

                    DetermineAccountCountry();
                }

            }
        }


        private void DetermineAccountCountry()
        {
            // The sender service is resolved on each call. If it or its CurrentSender is null, the
            // account country is left as it was. A code that matches zero or several entries also
            // leaves it unchanged, through SetAccountCountry.
            ICurrentSender currentSender = _container.Resolve<ICurrentSender>();

            if (currentSender != null && currentSender.CurrentSender != null)
            {
                SetAccountCountry(currentSender.CurrentSender.Country);
            }
        }

        /// <summary>
        /// _SelectedDateRange: SpecifiedDates | TodayOnly | NumberOfDays
        /// </summary>
        private DateRangeType _SelectedDateRange;

        /// <summary>
        /// _SelectedDateRange: SpecifiedDates | TodayOnly | NumberOfDays
        /// </summary>
        public DateRangeType SelectedDateRange
        {
            get
            {
                return _SelectedDateRange;
            }
            set
            {
                // With account mode on and the range switched from SpecifiedDates to TodayOnly,
                // neither account branch matches, so DateToVisible stays true until another range
                // or tracking type is chosen.
                _SelectedDateRange = value;
                OnPropertyChanged("SelectedDateRange");
                // This has to stay in step with the SelectedPELVAVIOTrackingType setter. Outside
                // account mode only TodayOnly touches the flags; the other ranges leave them as
                // the tracking type setter left them, which is hidden.
                if (TrackByAccountNumber)
                {
                    if (value == DateRangeType.SpecifiedDates) { DateToVisible = true; DateNumberVisible = false; }
                    else if (value == DateRangeType.NumberOfDays) { DateToVisible = false; DateNumberVisible = true; }
                }
                else
                {
                    if (value == DateRangeType.TodayOnly) { DateToVisible = false; DateNumberVisible = false; }
                }
            }
        }

        /// <summary>
        /// _DateRanges: Collection of Specified Dates | TodayOnly | NumberOfDays
        /// </summary>
        private List<DateRangeType> _DateRanges;

        /// <summary>
        /// _DateRanges: Collection of Specified Dates | TodayOnly | NumberOfDays
        /// </summary>
        public List<DateRangeType> DateRanges
        {
            get
            {
                return _DateRanges;
            }
            set
            {
                _DateRanges = value;
                OnPropertyChanged("DateRanges");
            }
        }

        /// <summary>
        /// _DateToVisible
        /// </summary>
        private bool _DateToVisible;

        /// <summary>
        /// _DateToVisible
        /// </summary>
        public bool DateToVisible
        {
            get
            {
                return _DateToVisible;
            }
            set
            {
                // This flag is true only in account mode with SpecifiedDates. It changes no
                // request values itself.
                _DateToVisible = value;
                OnPropertyChanged("DateToVisible");
            }
        }

        /// <summary>
        /// _DateNumberVisible
        /// </summary>
        private bool _DateNumberVisible;

        /// <summary>
        /// _DateNumberVisible
        /// </summary>
        public bool DateNumberVisible
        {
            get
            {
                return _DateNumberVisible;
            }
            set
            {
                // This flag is true only in account mode with NumberOfDays. The value it exposes,
                // SelectedSearchDays, is parsed in AddSearchElement.
                _DateNumberVisible = value;
                OnPropertyChanged("DateNumberVisible");
            }
        }

        /// <summary>
        /// _SelectedLevelOfDetail: Summary | Complete
        /// </summary>
        private DetailType _SelectedLevelOfDetail;

        /// <summary>
        /// _SelectedLevelOfDetail: Summary | Complete
        /// </summary>
        public DetailType SelectedLevelOfDetail
        {
            get
            {
                return _SelectedLevelOfDetail;
            }
            set
            {
                // AddDetailElement branches on this value: Complete asks for addresses, package
                // and shipment details and a POD URL, and any other value sends only a summary
                // name.
                _SelectedLevelOfDetail = value;
                OnPropertyChanged("SelectedLevelOfDetail");
            }
        }

        /// <summary>
        /// _Details: Collection of Summary | Complete
        /// </summary>
        private List<DetailType> _Details;

        /// <summary>
        /// _Details: Collection of Summary | Complete
        /// </summary>
        public List<DetailType> Details
        {
            get
            {
                return _Details;
            }
            set
            {
                _Details = value;
                OnPropertyChanged("Details");
            }
        }

        /// <summary>
        /// _SearchDays
        /// </summary>
        private ObservableCollection<String> _SearchDays;

        /// <summary>
        /// _SearchDays
        /// </summary>
        public ObservableCollection<String> SearchDays
        {
            get
            {
                return _SearchDays;
            }
            set
            {
                // The constructor fills this with three entries, "+-1 Days" through "+-3 Days".
                // AddSearchElement depends on that "+-N Days" shape when it extracts the number.
                _SearchDays = value;
                OnPropertyChanged("SearchDays");
            }
        }

        /// <summary>
        /// _SelectedSearchDays
        /// </summary>
        private String _SelectedSearchDays;

        /// <summary>
        /// _SelectedSearchDays
        /// </summary>
        public String SelectedSearchDays
        {
            get
            {
                return _SelectedSearchDays;
            }
            set
            {
                // This is stored as display text. AddSearchElement removes "+-" and "Days" and
                // parses what remains, so "+-3 Days" becomes 3.
                _SelectedSearchDays = value;
                OnPropertyChanged("SelectedSearchDays");
            }
        }

        /// <summary>
        /// _SelectedDateFrom
        /// </summary>
        private DateTime _SelectedDateFrom;

        /// <summary>
        /// _SelectedDateFrom
        /// </summary>
        public DateTime SelectedDateFrom
        {
            get
            {
                return _SelectedDateFrom;
            }
            set
            {
                // This is formatted as yyyyMMdd for Period.DateFrom. It is sent for every account
                // search, including NumberOfDays, where it sets the start of the day count.
                _SelectedDateFrom = value;
                OnPropertyChanged("SelectedDateFrom");
            }
        }

        /// <summary>
        /// _SelectedDateTo
        /// </summary>
        private DateTime _SelectedDateTo;

        /// <summary>
        /// _SelectedDateTo
        /// </summary>
        public DateTime SelectedDateTo
        {
            get
            {
                return _SelectedDateTo;
            }
            set
            {
                // This is sent, formatted as yyyyMMdd, only when the date range is SpecifiedDates.
                _SelectedDateTo = value;
                OnPropertyChanged("SelectedDateTo");
            }
        }

        /// <summary>
        /// This class reads the list but never assigns it. When it is null, ProfileGetString
        /// returns an empty string for every key, so LoadProfileSettings keeps its defaults.
        /// </summary>
        public List<ProfileItem> trackProfileItems { get; set; }

        /// <summary>
        /// This is passed unchanged to PelvavioTrack on the worker thread. This class never assigns
        /// it.
        /// </summary>
        public WSSettings webSvcSettings { get; set; }

        /// <summary>
        /// _Items
        /// </summary>
        private ObservableCollection<TrackResultItem> _Items;

        /// <summary>
        /// _Items
        /// </summary>
        public ObservableCollection<TrackResultItem> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                // The completion handler appends rows here. This class never clears the
                // collection, so each submit adds to the rows already shown.
                _Items = value;
                OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// ParsePELVAVIOReply uses this as a scratch reply. Each error entry and each consignment
        /// gets a new TrackReply assigned here before it is added to resultItems.
        /// </summary>
        public TrackReply rItem { get; set; }

        /// <summary>
        /// _TrackingNumbers
        /// </summary>
        private string[] _TrackingNumbers;

        /// <summary>
        /// _TrackingNumbers
        /// </summary>
        public string[] TrackingNumbers
        {
            get
            {
                return _TrackingNumbers;
            }
            set
            {
                // An empty array means no numbers to search by, so the type list is cut to Account
                // alone and Account is selected. A non-empty array leaves the list as it is.
                _TrackingNumbers = value;
                OnPropertyChanged("TrackingNumbers");
                if (value.Count() == 0)
                {
                    LoadPELVAVIOTrackingTypeAccountOnly();
                }
            }
        }

        /// <summary>
        /// The worker assigns this from the service call, and ParsePELVAVIOReply then reads it.
        /// </summary>
        public List<TrackResponse> results { get; private set; }

        /// <summary>
        /// PELVAVIOTrackRequest resets this to an empty request, and the worker then replaces it
        /// with the built request. The search request event carries that final object.
        /// </summary>
        public TrackRequest req { get; set; }

        /// <summary>
        /// A new list is created for each request before the worker starts. The worker fills it
        /// while parsing, and the completion handler turns its entries into Items.
        /// </summary>
        public List<TrackReply> resultItems { get; set; }


        /// <summary>
        /// _SubmitValues
        /// </summary>
        private PELVAVIORequestSettings _SubmitValues;

        /// <summary>
        /// _SubmitValues
        /// </summary>
        public PELVAVIORequestSettings SubmitValues
        {
            get
            {
                return _SubmitValues;
            }
            set
            {
                // The block below restores a saved settings object into the view properties. Its
                // order matters because several setters have side effects on the properties after
                // them.
                _SubmitValues = value;
                OnPropertyChanged("SubmitValues");
                if (value != null)
                {
                    // With an empty (not null) TrackingNumbers array, the TrackingNumbers setter
                    // has already cut the list to Account, so its first element is Account. This
                    // assumes TrackingNumbers is set before SubmitValues.
                    if (TrackingNumbers != null && TrackingNumbers.Length == 0 && PELVAVIOTrackingTypes.Count > 0)
                    {
                        SelectedPELVAVIOTrackingType = PELVAVIOTrackingTypes[0];
                    }
                    else
                    {
                        // In every other case the saved tracking type is used, and its setter
                        // recomputes the account flags and date visibility.
                        SelectedPELVAVIOTrackingType = value.SelectedTrkType;
                    }

                    SelectedMarketType = value.SelectedMkt;
                    // The saved origin code is applied only if it is non-blank and matches exactly
                    // one entry in Countries. Otherwise the current origin stays.
                    if (!string.IsNullOrWhiteSpace(value.SelectedOrigCntry.Code))
                    {
                        SetOriginCountry(value.SelectedOrigCntry.Code);
                    }
                    // The reference type setter may reset or derive the account country, so the
                    // saved account country is applied after it and takes precedence.
                    PELVAVIOReferenceTrackingType = value.RefTrkType;
                    ManualEntryAccount = value.ManualAcct;
                    if (!string.IsNullOrWhiteSpace(value.SelectedAcctCntry.Code))
                    {
                        SetAccountCountry(value.SelectedAcctCntry.Code);
                    }
                    // SelectedDateRange is set after the tracking type, so its setter sees the
                    // TrackByAccountNumber value that the tracking type just set.
                    SelectedDateFrom = value.SelectedDteFrom;
                    SelectedDateRange = value.SelectedDteRange;
                    SelectedDateTo = value.SelectedDteTo;
                    SelectedSearchDays = value.SelectedDaysToSearch;
                    SelectedLevelOfDetail = value.SelectedLOD;
                    
                }
            }
        }

        /// <summary>
        /// _CloseCommand
        /// </summary>
        private RelayCommand _CloseCommand;

        /// <summary>
        /// _CloseCommand
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    // Closing only sets WindowState. The base class is left to react to the
                    // change, and no pending request is cancelled.
                    _CloseCommand = new RelayCommand(

                    param =>
                    {
                        WindowState = PopupWindowState.Closed;
                    },

                    param => true);
                }

                return _CloseCommand;
            }
        }

        /// <summary>
        /// The result is never null. It is the trimmed Value of the first item with key ID when
        /// that item's Behaviour is DefaultAndForce or DefaultAndView. A null profile, a missing
        /// key or any other behaviour gives an empty string.
        /// </summary>
        private string ProfileGetString(string ID, List<ProfileItem> profile)
        {
            string s = "";
            if (profile != null)
            {
                // When several items share a key, only the first is read, so later duplicates have
                // no effect.
                if (profile.Count(k => k.Key == ID) > 0)
                {
                    ProfileItem item = profile.First(k => k.Key == ID);
                    if (item.Behaviour == Behaviours.DefaultAndForce || item.Behaviour == Behaviours.DefaultAndView)
                        s = item.Value.Trim();
                }
            }
            return s;
        }


        /// <summary>
        /// _SubmitCommand
        /// </summary>
        private RelayCommand _SubmitCommand;

        /// <summary>
        /// _SubmitCommand
        /// </summary>
        public ICommand SubmitCommand
        {
            get
            {
                if (_SubmitCommand == null)
                {
                    // Execution order: validate, start the background request, snapshot the
                    // current choices, merge profile defaults and publish them, then close. The
                    // window closes right after RunWorkerAsync returns, while the download may
                    // still be running.
                    _SubmitCommand = new RelayCommand(

                     param =>
                     {
                         //ValidateSubmission Settings

                         string msg = ValidateSubmission();

                         // Each failed rule adds one line ending in a newline. A non-empty message
                         // is shown as "Submit Error", and the popup stays open without sending
                         // anything.
                         if (msg.Length > 0)
                         {
                             Message displayMessage = new Message { Title = "Submit Error", MessageContents = msg };
                             _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(displayMessage);

                         }
                         else
                         {
                             //Define Request Params

                             PELVAVIOTrackRequest(this.TrackingNumbers);

                             // The fields of the object returned by CloneObject are overwritten
                             // with the current selections, so the published settings reflect this
                             // submit and not the values loaded earlier.
                             PELVAVIORequestSettings req = this.SubmitValues.CloneObject();
                             req.SelectedTrkType = this.SelectedPELVAVIOTrackingType;
                             req.SelectedMkt = this.SelectedMarketType;
                             req.SelectedOrigCntry = this.SelectedOriginCountry;
                             req.RefTrkType = this.PELVAVIOReferenceTrackingType;
                             req.SelectedAcct = this.SelectedAccount;
                             req.ManualAcct = this.ManualEntryAccount;
                             req.SelectedAcctCntry = this.SelectedAccountCountry;
                             req.SelectedDteFrom = this.SelectedDateFrom;
                             req.SelectedDteRange = this.SelectedDateRange;
                             req.SelectedDteTo = this.SelectedDateTo;
                             req.SelectedDaysToSearch = this.SelectedSearchDays;
                             req.SelectedLOD = this.SelectedLevelOfDetail;

                             // The profile values can still override market type, account type,
                             // date range, search days and the countries in req before it is
                             // published.
                             LoadProfileSettings(req);

                             // Closing here does not wait for the worker. Results and the status
                             // dialog close are handled in the worker's completion handler.
                             this.WindowState = PopupWindowState.Closed;
                         }

                     },

                    param => true);
                }

                return _SubmitCommand;
            }
        }

        /// <summary>
        /// The locals hold defaults for the parse calls. Each profile key replaces the matching
        /// field in rs only when its value is non-empty. Search days are always written.
        /// </summary>
        private void LoadProfileSettings(PELVAVIORequestSettings rs)
        {

            MarketType mts = MarketType.D;
            PELVAVIOReferenceTrackingType refType = PELVAVIOReferenceTrackingType.SenderAccount;
            DateRangeType dateRange = DateRangeType.SpecifiedDates;
            String sDays = "+-1 Days";

            //Third Party Account
            string prof_thirdPartyAcct = ProfileGetString("Trk_ThirdPtyAccte_20171004", trackProfileItems);
            // A profile account name is applied only when more than one account exists. It changes
            // the view's SelectedAccount, not a field of rs.
            if (Accounts.Count > 1)
            {

                if (prof_thirdPartyAcct != null && prof_thirdPartyAcct != "")
                {
                    SelectedAccount = Accounts.Single<ThirdPartyAccount>(k => k.Name == prof_thirdPartyAcct);
                }
            }


            //Market type
            string prof_MktType = ProfileGetString("PELVAVIO_MktType_20200605", trackProfileItems);
            string prof_accountType = ProfileGetString("PELVAVIO_AccountType_20200605", trackProfileItems);
            string prof_dateRangeType = ProfileGetString("PELVAVIO_DateRangeType_20200605", trackProfileItems);
            string prof_DetailType = ProfileGetString("PELVAVIO_DetailType_20200605", trackProfileItems);
            string prof_searchDays = ProfileGetString("PELVAVIO_SearchDays_20200605", trackProfileItems);

            // Enum.TryParse sets its out value to the enum's zero value when parsing fails, and
            // that value is still assigned. So an unreadable profile string does not keep
            // MarketType.D here, and the same holds for the two parses below.
            if (prof_MktType != null && prof_MktType != "")
            {
                Enum.TryParse<MarketType>(prof_MktType, out mts);
                rs.SelectedMkt = mts;
            }
            if (prof_accountType != null && prof_accountType != "")
            {
                Enum.TryParse<PELVAVIOReferenceTrackingType>(prof_accountType, out refType);
                rs.RefTrkType = refType;
            }
            if (prof_dateRangeType != null && prof_dateRangeType != "")
            {
                Enum.TryParse<DateRangeType>(prof_dateRangeType, out dateRange);
                rs.SelectedDteRange = dateRange;
            }

            // A blank profile value gives "+-1 Days". Otherwise the profile text is used verbatim
            // and replaces the days the user chose.
            if (prof_searchDays == null || prof_searchDays.Trim() == "")
            {
                sDays = "+-1 Days";
            }
            else
            {
                sDays = prof_searchDays;
            }
            rs.SelectedDaysToSearch = sDays;


            string prof_originCountry = ProfileGetString("PELVAVIO_OriginCountry_20200605", trackProfileItems);
            // Only the first two characters are used as the country code, and they must match
            // exactly one entry in Countries. For example, "SE-Sweden" gives "SE". A value shorter
            // than two characters is ignored. Length is safe because ProfileGetString never
            // returns null.
            if (prof_originCountry.Length > 1)
            {
                string code = prof_originCountry.Substring(0, 2);
                if (Countries.Count(k => k.Code == code) == 1)
                {
                    rs.SelectedOrigCntry = Countries.Single<Country>(k => k.Code == code);
                }
            }

            string prof_accountCountry = ProfileGetString("PELVAVIO_AccountCountry_20200708", trackProfileItems);
            // This is the same two-character rule as for origin, applied to the account country
            // that rs sends in Account.CountryCode on later restores.
            if (prof_accountCountry.Length > 1)
            {
                string code = prof_accountCountry.Substring(0, 2);
                if (Countries.Count(k => k.Code == code) == 1)
                {
                    rs.SelectedAcctCntry = Countries.Single<Country>(k => k.Code == code);
                }
            }

            // The merged settings go out on PELVAVIOSubmitSettingsEvent. This method publishes them; it
            // does not store them.
            _eventAggregator.GetEvent<PELVAVIOSubmitSettingsEvent>().Publish(rs);



        }



        /// <summary>
        /// LoadPELVAVIOTrackingTypeAccountOnly: Restricts tracking to the Account type
        /// </summary>
        private void LoadPELVAVIOTrackingTypeAccountOnly()
        {
            // The list is changed in place, so any reference taken earlier now holds only Account.
            // Selecting Account afterwards turns on the account panel and date flags through the
            // tracking type setter.
            PELVAVIOTrackingTypes.Clear();
            
            PELVAVIOTrackingTypes.Add(PELVAVIOTrackingType.Account);

            SelectedPELVAVIOTrackingType = PELVAVIOTrackingType.Account;
        }

        /// <summary>
        /// ValidateSubmission
        /// </summary>
        private string ValidateSubmission()
        {
            // Each helper gets the empty msg and returns it with its own lines appended, so +=
            // leaves one copy. For example, "" plus the returned "Account Type required \n" gives
            // that one line. A tracking type outside the three cases passes with an empty message.
            string msg = string.Empty;

            switch (SelectedPELVAVIOTrackingType)
            {
                case PELVAVIOTrackingType.ConsignmentNo:
                    {
                        msg += ValidateNonAccount(msg);
                        break;
                    }
                case PELVAVIOTrackingType.ReferenceNo:
                    {
                        msg += ValidateNonAccount(msg);
                        break;
                    }
                case PELVAVIOTrackingType.Account:
                    {
                        msg += ValidateAccount(msg);
                        break;
                    }
            }

            return msg;
        }

        /// <summary>
        /// ValidateAccount
        /// </summary>
        private string ValidateAccount(string msg)
        {
            // Account searches need a real account source. NotSent is rejected here, though
            // ValidateNonAccount allows it.
            if (PELVAVIOReferenceTrackingType == PELVAVIOReferenceTrackingType.NotSent)
            {
                msg += "Account Type required \n";
            }

            if (PELVAVIOReferenceTrackingType == PELVAVIOReferenceTrackingType.ManualAccount 
                && string.IsNullOrWhiteSpace(ManualEntryAccount))
            {
                msg += "Please enter the manual account \n";
            }

            if (PELVAVIOReferenceTrackingType == PELVAVIOReferenceTrackingType.SelectedAccount 
                && string.IsNullOrWhiteSpace(SelectedAccount.AccountNumber.Trim()))
            {
                msg += "Please select a Third Party Account \n";
            }

            // This check compares with an exact empty string, so a whitespace-only code passes
            // here but fails ValidateNonAccount's blank check.
            if (SelectedAccountCountry.Code == "")
            {
                msg += "Account Country required \n";
            }

            // Account searches accept only SpecifiedDates or NumberOfDays. TodayOnly, the
            // constructor default, must be changed before an account submit can go through.
            if (SelectedDateRange == DateRangeType.TodayOnly)
            {
                msg += "Please choose a date range \n";
            }

            return msg;
        }

        /// <summary>
        /// ValidateNonAccount
        /// </summary>
        private string ValidateNonAccount(string msg)
        {
            // At least one consignment or reference number is required. The account filter is
            // optional here, but when one is chosen its country and number must be filled.
            if (this.TrackingNumbers.Count() == 0)
            {
                msg += "Please enter one or more Consignment/Customer Reference numbers \n";
            }
            if (PELVAVIOReferenceTrackingType != PELVAVIOReferenceTrackingType.NotSent)
            {
                if (string.IsNullOrWhiteSpace(SelectedAccountCountry.Code))
                {
                    msg += "Account Country required for filtering by an Account number \n";
                }
            }
            if (PELVAVIOReferenceTrackingType == PELVAVIOReferenceTrackingType.ManualAccount && string.IsNullOrWhiteSpace(ManualEntryAccount))
            {
                msg += "Please enter the manual account \n";
            }
            if (PELVAVIOReferenceTrackingType == PELVAVIOReferenceTrackingType.SelectedAccount && string.IsNullOrWhiteSpace(SelectedAccount.AccountNumber.Trim()))
            {
                msg += "Please select a Third Party Account \n";
            }

            return msg;
        }




        /// <summary>
        /// LoadPELVAVIOComboBoxes: Populates PELVAVIO Tracking Combo Boxes
        /// </summary>
        private void LoadPELVAVIOComboBoxes()
        {
            // The order of these lists is the order shown in the combo boxes.
            // LoadPELVAVIOTrackingTypeAccountOnly later clears this list in place.
            PELVAVIOTrackingTypes.Add(PELVAVIOTrackingType.ConsignmentNo);
            // The order added here is the order shown in the combo box. SubmitValues uses the
            // first element as the default when there are no tracking numbers.
            PELVAVIOTrackingTypes.Add(PELVAVIOTrackingType.ReferenceNo);
            PELVAVIOTrackingTypes.Add(PELVAVIOTrackingType.Account);

            MarketTypes.Add(MarketType.D);
            MarketTypes.Add(MarketType.O);

            if (MarketTypes != null && MarketTypes.Count > 0) 
            { 
                // O is chosen as the initial market, overriding whatever the constructor's
                // SubmitValues assignment set.
                SelectedMarketType = MarketTypes.FirstOrDefault(k => k.Equals(MarketType.O)); 
            }

            // NotSent comes first, matching the constructor's initial reference type, so the combo
            // box opens on "not sent".
            PELVAVIOReferenceTrackingTypes.Add(PELVAVIOReferenceTrackingType.NotSent);
            PELVAVIOReferenceTrackingTypes.Add(PELVAVIOReferenceTrackingType.SenderAccount);
            PELVAVIOReferenceTrackingTypes.Add(PELVAVIOReferenceTrackingType.SelectedAccount);
            PELVAVIOReferenceTrackingTypes.Add(PELVAVIOReferenceTrackingType.ManualAccount);

            DateRanges.Add(DateRangeType.TodayOnly);
            DateRanges.Add(DateRangeType.SpecifiedDates);
            DateRanges.Add(DateRangeType.NumberOfDays);

            if (DateRanges != null && DateRanges.Count > 0) 
            { 
                // Selecting TodayOnly while TrackByAccountNumber is still false runs the setter's
                // non-account branch and hides both date controls.
                SelectedDateRange = DateRanges.FirstOrDefault(k => k.Equals(DateRangeType.TodayOnly)); 
            }

            Details.Add(DetailType.Summary);
            Details.Add(DetailType.Complete);
            if (Details != null && Details.Count > 0) 
            { 
                // Complete is the default detail level, so a new request asks for addresses,
                // package data and a POD URL.
                SelectedLevelOfDetail = Details.FirstOrDefault(k => k.Equals(DetailType.Complete)); 
            }

            // i runs 1, 2, 3 and gives "+-1 Days", "+-2 Days" and "+-3 Days". AddSearchElement
            // strips the text around the number when it parses these.
            for (int i = 1; i < 4; i++)
            {
                SearchDays.Add("+-" + i.ToString() + " Days"); 
            }

            // Countries are loaded last, so the origin and account country defaults are set
            // against the populated list.
            LoadCountryList();
        }

        /// <summary>
        /// LoadCountryList
        /// </summary>
        private void LoadCountryList()
        {
            // Populate country lists
            try
            {
                // The provider is resolved each time. The list is then replaced with a copy
                // ordered by Code, so the country combo boxes list entries in code order.
                ILocationProvider locationProvider = _container.Resolve<ILocationProvider>();
                Countries = locationProvider.Country_Get();
                Countries = Countries.OrderBy(k => k.Code).ToList();

                // The origin defaults to the "SE" entry and the account country to the entry with
                // an empty code. Each is set only if exactly one entry matches.
                SetOriginCountry("SE");
                SetAccountCountry("");

            }
            catch (Exception ex)
            {
                // The title includes the current method's name from reflection. The full exception
                // text goes to the log while the user sees only its message.
                Message displayMessage = new Message { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(displayMessage);
                _logger.Log(ex.ToString(), "Tracking", Priority.Medium, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// SetAccountCountry: Sets the default country code
        /// </summary>
        private void SetAccountCountry(string code)
        {
            // Exactly one entry must match the code. Zero or several matches leave
            // SelectedAccountCountry unchanged, and the null check covers calls made before
            // Countries is assigned.
            if (Countries != null)
            {
                if (Countries.Count(k => k.Code == code) == 1)
                {
                    SelectedAccountCountry = Countries.Single<Country>(k => k.Code == code);
                }
            }
        }

        /// <summary>
        /// SetOriginCountry
        /// </summary>
        private void SetOriginCountry(string code)
        {
            // As with SetAccountCountry, only a single exact code match replaces the selection.
            // Otherwise the current origin stays.
            if (Countries.Count(k => k.Code == code) == 1)
            {
                SelectedOriginCountry = Countries.Single<Country>(k => k.Code == code);
            }
        }

        /// <summary>
        /// PELVAVIOTrackRequest
        /// </summary>
        private void PELVAVIOTrackRequest(String[] trackingNumbers)
        {
            // A new job GUID ties the StatusDialogOpen event to the StatusDialogCanceled event
            // that later closes the dialog. The dialog opens without a cancel option.
            try
            {
                _processID = Guid.NewGuid().ToString();
                OpenStatusEvent request = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = _processID,
                    Message = "Downloading PELVAVIO Shipments",
                    Title = "Downloading PELVAVIO Shipments"
                };
                _eventAggregator.GetEvent<StatusDialogOpen>().Publish(request);


               

                // The provider is resolved on the calling thread before the worker starts, so a
                // missing store or service is caught by this method's catch block.
                IPelvavioTrack expressConnectService = ResolvePelvavioTrackProvider();

                // The shared request and result list are reset before the worker runs, so the
                // completion handler never sees rows from an earlier request.
                req = new TrackRequest();
                resultItems = new List<TrackReply>();

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;
                // The worker reads the current selections (tracking type, account, dates, detail)
                // as they are when it runs, not when the command was invoked.
                worker.DoWork += (s, args) =>
                {


                    // The request is built on the worker from the trackingNumbers argument. A null
                    // array yields a request with no search criteria.
                    req = BuildPELVAVIOTrackRequest(trackingNumbers);

                    // Credentials are set on the service instance before each call, so a changed
                    // TrackUserName or TrackPwd takes effect on the next submit.
                    PopulateCredentials(expressConnectService);

                    // The service gets the container, logger, aggregator and web service settings
                    // along with the request. It returns one TrackResponse per reply, and
                    // ParsePELVAVIOReply walks them.
                    results = expressConnectService.PelvavioTrack(req, _container, _logger, _eventAggregator, webSvcSettings, "");


                    // Parsing catches its own exceptions, so a malformed reply ends parsing
                    // without setting args.Error. The replies parsed before the failure remain in
                    // resultItems.
                    ParsePELVAVIOReply(req, results);

                    // The event carries the built request and the tracking type that was active
                    // when the worker ran, for subscribers to use.
                    _eventAggregator.GetEvent<PELVAVIOSearchRequestEvent>()
                               .Publish(new PELVAVIOSearchRequestPayload()
                               {
                                   PELVAVIOSearchRequest = req,
                                   PELVAVIOSearchType = SelectedPELVAVIOTrackingType
                               });

                };

               

                // BackgroundWorker raises this event on the thread that called RunWorkerAsync when
                // that thread has a synchronization context, so Items is updated on the UI thread.
                worker.RunWorkerCompleted += (s, args) =>
                {
                    // An exception thrown inside DoWork arrives here as args.Error. It is shown to
                    // the user, and any rows gathered before it are still added below.
                    if (args.Error != null)
                    {
                        Message errorMessage = new Message { Title = "Error- PELVAVIO Track Request ", MessageContents = args.Error.Message };
                        _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                    }

                    foreach (TrackReply result in resultItems)
                    {
                        if (result == null)
                        {
                            result.Error = true;
                            result.Message = result.Message + "Null results were returned.  Not all tracking results are displayed." + Environment.NewLine;
                        }
                        Items.Add(new TrackResultItem(result));
                    }
                    
                    // The status dialog closes with the same GUID after both success and failure,
                    // because this handler runs in either case.
                    StatusCancel request = new StatusCancel { JobGUID = _processID };
                    _eventAggregator.GetEvent<StatusDialogCanceled>().Publish(request);
                };


                // This returns at once. The command then closes the popup, and results arrive
                // later through the completion handler.
                worker.RunWorkerAsync();

            }
            catch (Exception ex)
            {
                // Only exceptions thrown before the worker starts land here, such as a missing
                // provider or a failed event publish. The dialog opened above is closed with the
                // same GUID.
                Message displayMessage = new Message { Title = "Error- PELVAVIO Track Request ", MessageContents = ex.Message };
                _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(displayMessage);

                _logger.Log(ex.ToString(), "Tracking", Priority.Medium, 0, TraceEventType.Error);

                StatusCancel request = new StatusCancel { JobGUID = _processID };
                _eventAggregator.GetEvent<StatusDialogCanceled>().Publish(request);

            }
        }

        /// <summary>
        /// Each response can produce one error reply plus one reply per consignment, all appended
        /// to resultItems in response order.
        /// </summary>
        private void ParsePELVAVIOReply(TrackRequest req,List<TrackResponse> results)
        {
            try
            {
                foreach (TrackResponse data in results)
                {
                    // An error is recorded as a reply whose Status holds the error message, error
                    // code and the current time. The consignments in the same response are still
                    // processed.
                    if (data.Error != null)
                    {
                        rItem =new TrackReply();
                        rItem.Status = new StatusDetail()
                        {
                            Description = data.Error.Message,
                            EventCode = data.Error.Code,
                            LastUpdate = DateTime.Now
                        };
                        resultItems.Add(rItem);
                    }
                    // The index restarts at zero for each response, so Index counts consignments
                    // within one response, not across the whole result.
                    int index = 0;

                    if(data.Consignment.Count > 0)
                    {
                        for(int cn = 0; cn < data.Consignment.Count; cn++)
                        {
                            // Each consignment gets a new reply with an empty References object,
                            // so its identifiers are kept apart from those of other consignments.
                            rItem =new TrackReply();
                            rItem.References = new References();
                            
                            rItem.Index = index;


                            /* --------Populate Shipment Identifying information----------*/
                            if (data.Consignment[cn].ConsignmentNumber != null)
                            {
                                // The consignment number becomes TrackingNumber. The customer
                                // reference and origin depot go into ShipmentIdentifiers as typed
                                // references.
                                rItem.TrackingNumber = data.Consignment[cn].ConsignmentNumber; 
                            }

                            if (data.Consignment[cn].CustomerReference != null)
                            {
                                TrackRefenece refCustomer = new TrackRefenece();
                                refCustomer.Type = ReturnedTrackingIdenfitiers.CUSTOMER_REFERENCE;
                                refCustomer.Value = data.Consignment[cn].CustomerReference;
                                rItem.References.ShipmentIdentifiers.Add(refCustomer);
                            }
                            // Both depot code and name must be present. The value joins them as
                            // code, space, name in parentheses, for example "ABC (Town)".
                            if (data.Consignment[cn].OriginDepot != null && data.Consignment[cn].OriginDepotName != null)
                            {
                               TrackRefenece refOrigin = new TrackRefenece();
                                refOrigin.Type = ReturnedTrackingIdenfitiers.ORIGIN_CONSIGNMENT;
                                refOrigin.Value = data.Consignment[cn].OriginDepot + " (" + data.Consignment[cn].OriginDepotName + ")";
                                rItem.References.ShipmentIdentifiers.Add(refOrigin);
                            }
                            
                            /* --------Populate Destination Information ----------*/
                            if (data.Consignment[cn].DeliveryTown != null)
                            {
                                // DeliveryTown is the first value for the destination city. A
                                // DESTINATION address with a City, handled further down, replaces
                                // it.
                                rItem.Destination.City = data.Consignment[cn].DeliveryTown;
                            }
                            if (data.Consignment[cn].DestinationCountry != null)
                            {
                                // The country code and name come from the consignment's
                                // destination country. A destination address with a country code
                                // later replaces the code.
                                rItem.Destination.CountryCode = data.Consignment[cn].DestinationCountry.CountryCode;
                            }
                            if (data.Consignment[cn].DestinationCountry != null)
                            {
                                rItem.Destination.Country = data.Consignment[cn].DestinationCountry.CountryName;
                            }
                            
                            /* --------Populate Origin Information ----------*/
                            if (data.Consignment[cn].OriginCountry != null)
                            {
                                // The shipper's country starts from the consignment's origin
                                // country and can be replaced by an ORIGIN address later in the
                                // loop.
                                rItem.Shipper.CountryCode = data.Consignment[cn].OriginCountry.CountryCode;
                            }
                            if (data.Consignment[cn].OriginCountry != null)
                            {
                                rItem.Shipper.Country = data.Consignment[cn].OriginCountry.CountryName;
                            }

                            /* -------Populate Signature Information --------------*/
                            if (data.Consignment[cn].SummaryCode != null)
                            {
                                // The raw summary code is always kept as EventCode. Only EXC, INT,
                                // DEL and CNF also get a description from SummaryCodeType, and any
                                // other code is left without one here.
                                rItem.Status.EventCode = data.Consignment[cn].SummaryCode;
                               switch (rItem.Status.EventCode)
                               {
                                   case "EXC":
                                       {
                                           rItem.Status.Description = SummaryCodeType.EXC.GetDescription();
                                           break;
                                       }
                                   case "INT":
                                       {
                                           rItem.Status.Description = SummaryCodeType.INT.GetDescription();
                                           break;
                                       }
                                   case "DEL":
                                       {
                                           rItem.Status.Description = SummaryCodeType.DEL.GetDescription();
                                           break;
                                       }
                                   case "CNF":
                                       {
                                           rItem.Status.Description = SummaryCodeType.CNF.GetDescription();
                                           break;
                                       }
                               }
                            }
                            if (data.Consignment[cn].Signatory != null)
                            {
                                 rItem.SignBy = data.Consignment[cn].Signatory;
                            }
                            if (data.Consignment[cn].CollectionDate != null)
                            {
                                // CollectionDate must be eight digits in yyyyMMdd form. Anything
                                // else makes ParseDate return null, so ShipDate is null and no
                                // exception is raised.
                                rItem.ShipDate = ParseDate(data.Consignment[cn].CollectionDate.Value);
                            }

                            if (data.Consignment[cn].DeliveryDate != null 
                                && data.Consignment[cn].DeliveryTime != null)
                            {
                                // Date and time are concatenated, eight date digits plus four time
                                // digits, to fit the yyyyMMddHHmm pattern. Delivered is set to
                                // true whenever a delivery date exists, even if parsing yields
                                // null.
                                rItem.ActualDeliveryDate = ParseDateTime(data.Consignment[cn].DeliveryDate 
                                + data.Consignment[cn].DeliveryTime);
                                rItem.Delivered = true;
                            }
                            else if (data.Consignment[cn].DeliveryDate != null )
                            {
                                rItem.ActualDeliveryDate = ParseDate(data.Consignment[cn].DeliveryDate);
                                rItem.Delivered = true;
                            }
                            

                            /* -------Populate Package Information --------------*/
                            if (data.Consignment[cn].PieceQuantity != null)
                            {
                                // PieceQuantity is the first piece count.
                                // PackageSummary.NumberOfPieces replaces it when present.
                                rItem.PackageCount = data.Consignment[cn].PieceQuantity;
                            }

                            /* ------- Populate Scan Information --------------*/
                            List<TrackScans> scans  = new List<TrackScans>();
                            if(data.Consignment[cn].Statuses != null && data.Consignment[cn].Statuses.Count > 0)
                            {
                                string allScans = "";

                                // Each status becomes one scan with its code, description, local
                                // date and time joined for ParseDateTime, and depot code and name
                                // separated by ": ".
                                for(int statusNo = 0; statusNo < data.Consignment[cn].Statuses.Count; statusNo++)
                                {
                                    TrackScans scan = new TrackScans();
                                    scan.EventType = data.Consignment[cn].Statuses[statusNo].StatusCode;
                                    scan.EventDescription = data.Consignment[cn].Statuses[statusNo].StatusDescription;

                                    scan.ScanDate = ParseDateTime(data.Consignment[cn].Statuses[statusNo].LocalEventDate.Value
                                        + data.Consignment[cn].Statuses[statusNo].LocalEventTime.Value);

                                    scan.StatusExceptionDescription = data.Consignment[cn].Statuses[statusNo].Depot + ": " + data.Consignment[cn].Statuses[statusNo].DepotName;

                                    scans.Add(scan);
                                    // The same list is assigned on every pass, so after the loop
                                    // Scans holds all statuses in the order received.
                                    rItem.Scans.Scans = scans;
                                    // Each formatted scan is followed by "|", giving one string of
                                    // all scans for the AllScans field.
                                    allScans = allScans + scan.FormattedScan + "|";
                                }
                                allScans= allScans.Substring(0, allScans.Length - 2);
                                rItem.AllScans = allScans;
                            }
                            if (data.Consignment[cn].PackageSummary != null)
                            {
                                if (data.Consignment[cn].PackageSummary.NumberOfPieces != null)
                                {
                                    rItem.PackageCount = data.Consignment[cn].PackageSummary.NumberOfPieces;
                                }
                                if (data.Consignment[cn].PackageSummary.Weight != null)
                                {
                                    rItem.Weight = new Weight();
                                    // The weight value is converted to decimal. Units are mapped
                                    // only for the exact lowercase strings "kgs" and "lbs", and
                                    // any other text leaves Units unset.
                                    rItem.Weight.Amount = Convert.ToDecimal(data.Consignment[cn].PackageSummary.Weight.Value);
                                    if (data.Consignment[cn].PackageSummary.Weight.Units != null)
                                    {
                                        if (data.Consignment[cn].PackageSummary.Weight.Units == "kgs")
                                        {
                                            rItem.Weight.Units = WeightUnits.KG;
                                        }
                                        if (data.Consignment[cn].PackageSummary.Weight.Units == "lbs")
                                        {
                                            rItem.Weight.Units = WeightUnits.LBS;
                                        }
                                    }
                                }
                                if (data.Consignment[cn].PackageSummary.PackageDescription != null)
                                {
                                    // The package description becomes PackageType, and
                                    // ShipmentSummary.Service below becomes ServiceType. Each is
                                    // copied only when present.
                                    rItem.PackageType = data.Consignment[cn].PackageSummary.PackageDescription;
                                }
                            }
                            if (data.Consignment[cn].ShipmentSummary != null)
                            {
                                if (data.Consignment[cn].ShipmentSummary.Service != null)
                                {
                                    rItem.ServiceType = data.Consignment[cn].ShipmentSummary.Service;
                                }
                            }
                            /* -------Populate Addresses --------------*/
                            if (data.Consignment[cn].Addresses != null)
                            {
                                if (data.Consignment[cn].Addresses.Address != null && data.Consignment[cn].Addresses.Address.Count > 0)
                                {
                                    for (int j = 0; j < data.Consignment[cn].Addresses.Address.Count; j++)
                                    {
                                        // The address party is upper-cased and compared with the
                                        // AddressType enum names, so only DESTINATION and ORIGIN
                                        // entries are used and other parties are skipped.
                                        string adType = data.Consignment[cn].Addresses.Address[j].AddressParty.ToString().ToUpper();
                                        if (adType == AddressType.DESTINATION.ToString())
                                        {
                                            if (data.Consignment[cn].Addresses.Address[j].AddressLine != null)
                                            {
                                                // Destination address fields replace the
                                                // consignment-level city and country code set
                                                // earlier. Name and contact go to Recipient.
                                                rItem.Destination.Address1 = data.Consignment[cn].Addresses.Address[j].AddressLine;
                                            }
                                            if (data.Consignment[cn].Addresses.Address[j].City != null)
                                            {
                                                rItem.Destination.City = data.Consignment[cn].Addresses.Address[j].City;
                                            }
                                            if (data.Consignment[cn].Addresses.Address[j].PostCode != null)
                                            {
                                                rItem.Destination.PostalCode = data.Consignment[cn].Addresses.Address[j].PostCode; 
                                            }
                                            if (data.Consignment[cn].Addresses.Address[j].Country.CountryCode != null)
                                            {
                                                rItem.Destination.CountryCode = data.Consignment[cn].Addresses.Address[j].Country.CountryCode; 
                                            }
                                            if (data.Consignment[cn].Addresses.Address[j].Name != null)
                                            {
                                                rItem.Recipient.CompanyName = data.Consignment[cn].Addresses.Address[j].Name;
                                            }
                                            if (data.Consignment[cn].Addresses.Address[j].ContactName != null)
                                            {
                                                rItem.Recipient.PersonName = data.Consignment[cn].Addresses.Address[j].ContactName;
                                            }
                                           
                                        }
                                        if (adType == AddressType.ORIGIN.ToString())
                                        {
                                            if (data.Consignment[cn].Addresses.Address[j].AddressLine != null)
                                            {
                                                // Origin address fields fill Shipper and can replace
                                                // the origin country code taken from OriginCountry.
                                                // Name and contact go to Sender.
                                                rItem.Shipper.Address1 = data.Consignment[cn].Addresses.Address[j].AddressLine;
                                            }
                                            if (data.Consignment[cn].Addresses.Address[j].City != null)
                                            {
                                                rItem.Shipper.City = data.Consignment[cn].Addresses.Address[j].City;
                                            }
                                            if (data.Consignment[cn].Addresses.Address[j].PostCode != null)
                                            {
                                                rItem.Shipper.PostalCode = data.Consignment[cn].Addresses.Address[j].PostCode;
                                            }
                                            if (data.Consignment[cn].Addresses.Address[j].Country.CountryCode != null)
                                            {
                                                rItem.Shipper.CountryCode = data.Consignment[cn].Addresses.Address[j].Country.CountryCode;
                                            }
                                            if (data.Consignment[cn].Addresses.Address[j].Name != null)
                                            {
                                                rItem.Sender.CompanyName = data.Consignment[cn].Addresses.Address[j].Name;
                                            }
                                            if (data.Consignment[cn].Addresses.Address[j].ContactName != null)
                                            {
                                                rItem.Sender.PersonName = data.Consignment[cn].Addresses.Address[j].ContactName;
                                            }
                                            
                                        }
                                    }
                                }
                            }
                            // A non-empty POD value is kept as the proof-of-delivery URL and marks
                            // the signature proof as available. No download happens here.
                            if (data.Consignment[cn].POD != null && data.Consignment[cn].POD != "")
                            {
                                rItem.PODUrl = data.Consignment[cn].POD;
                                rItem.SignatureProofOfDelivery.Available = true;
                                rItem.SignatureProofOfDelivery.DownloadStatus = "POD URL returned";
                            }
                            index++;

                            // The reply is added only after every field is filled, so an exception
                            // midway drops that consignment and the rest of the batch.
                            resultItems.Add(rItem);
                        }
                    }
                    
                }
            }
            catch(Exception ex)
            {
                // Any failure ends the parse of all remaining responses. The error is shown and
                // logged from the worker thread, and the replies added so far are kept.
                Message displayMessage = new Message { Title = "Error- Parse PELVAVIO Reply ", MessageContents = ex.Message };
                _eventAggregator.GetEvent<DisplayMessageEvent>().Publish(displayMessage);

                _logger.Log(ex.ToString(), "Tracking", Priority.Medium, 0, TraceEventType.Error);
            }
        }
        
        private DateTime? ParseDateTime(string dateTime)
        {
            try
            {
                // Only the exact twelve-digit yyyyMMddHHmm form under the invariant culture is
                // accepted. Null, wrong length or an invalid date all give null.
                return DateTime.ParseExact(dateTime, "yyyyMMddHHmm", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            { return null; }
        }

        private DateTime? ParseDate(string dt)
        {
            try
            {
                // This is the date-only form of ParseDateTime: eight digits as yyyyMMdd, with any
                // failure returning null.
                return DateTime.ParseExact(dt, "yyyyMMdd", CultureInfo.InvariantCulture);
            }
            catch (Exception)
            { return null; }
        }

        private TrackRequest BuildPELVAVIOTrackRequest(String[] trackingNumbers)
        {
            // With null tracking numbers the request stays empty (no locale, version, search or
            // detail). Otherwise the locale and version are fixed values and the criteria come
            // from the current selections.
            TrackRequest req = new TrackRequest();

            if (trackingNumbers != null)
            {
                req.Locale = "en_US";
                req.Version = "3.1";

                // AddSearchElement ignores the incoming object and returns a new Search.
                // AddDetailElement treats LevelOfDetail the same way.
                req.SearchCriteria = AddSearchElement(req.SearchCriteria, trackingNumbers);

                //Detail
                req.LevelOfDetail = AddDetailElement(req.LevelOfDetail);
            }

            return req;
        }

        /// <summary>
        /// AddDetailElement: Set up lod criteria in request
        /// </summary>
        private Level AddDetailElement(Level lod)
        {
            lod = new Level();

            // Complete sets four detail flags to the string "true" and asks for the POD as a URL.
            // Any other level sends only the name that MemberName returns for
            // SelectedLevelOfDetail.
            if (SelectedLevelOfDetail == DetailType.Complete)
            {
                lod.Complete = new Detail();
                lod.Complete.DestAddress = "true";
                lod.Complete.OriginAddress = "true";
                lod.Complete.Package = "true";
                lod.Complete.Shipment = "true";

                lod.POD = new POD();
                lod.POD.Format = "URL";
            }
            else
            {
                lod.Summary = SelectedLevelOfDetail.MemberName();
            }

            return lod;
        }

        /// <summary>
        /// AddSearchElement: Set up search parameters in request
        /// </summary>
        private Search AddSearchElement(Search r, String[] trkNumbers)
        {
            // Market type and origin country are set for every tracking type. The switch below
            // adds numbers, account filter and period.
            r = new Search();
            r.MarketType = SelectedMarketType.MemberName();
            r.OriginCountry = SelectedOriginCountry.Code;

            switch (SelectedPELVAVIOTrackingType)
            {
                // Each consignment number has quotes, backticks, commas and semicolons removed
                // before it is sent. The account filter is added as well, and stays empty for
                // NotSent.
                case PELVAVIOTrackingType.ConsignmentNo:
                    {
                        r.ConsignmentNumbers = new List<String>();

                        foreach (string ct in trkNumbers)
                        {
                            string value = RemoveSpecCharacter(ct);

                            r.ConsignmentNumbers.Add(value);
                        }
                        PopulateAccount(r);

                        break;
                    }
                // Reference searches send the cleaned numbers as CustomerReferences instead of
                // ConsignmentNumbers. Everything else matches the consignment case.
                case PELVAVIOTrackingType.ReferenceNo:
                    {
                        r.CustomerReferences = new List<String>();

                        foreach (string rt in trkNumbers)
                        {
                            string value = RemoveSpecCharacter(rt);

                            r.CustomerReferences.Add(value);
                        }
                        PopulateAccount(r);

                        break;
                    }
                // Account searches send no numbers, only the account and a period starting at
                // SelectedDateFrom. TodayOnly adds neither DateTo nor NumberOfDays, and the
                // validation rejects it for this type anyway.
                case PELVAVIOTrackingType.Account:
                    {
                        PopulateAccount(r);

                        r.Period = new PriraVik.BusinessObjects.Tracking.PELVAVIO.Period();
                        r.Period.DateFrom = SelectedDateFrom.ToString("yyyyMMdd");

                        if (SelectedDateRange == DateRangeType.SpecifiedDates)
                        {
                            r.Period.DateTo = SelectedDateTo.ToString("yyyyMMdd");
                        }
                        else if (SelectedDateRange == DateRangeType.NumberOfDays)
                        {
                            int days = 1;

                            // "+-2 Days" becomes "2" after the replaces and trim, so days is 2.
                            // When parsing fails, TryParse sets days to 0, replacing the initial
                            // 1, so "0" is sent.
                            Int32.TryParse(this.SelectedSearchDays.Replace("+-", "").Replace("Days", "").Trim(), out days);

                            r.Period.NumberOfDays = days.ToString();
                        }
                        break;

                    }
            }


            return r;
        }

        /// <summary>
        /// RemoveSpecCharacter
        /// </summary>
        private string RemoveSpecCharacter(string t)
        {
            // These five characters are removed anywhere in the value, so "12,345;" becomes
            // "12345". Spaces and other characters are kept as they are.
            t = t.Replace("'", ""); // remove '.
            t = t.Replace("\"", ""); // remove ".
            t = t.Replace("`", ""); // remove `.
            t = t.Replace(",", ""); // remove ,.
            t = t.Replace(";", ""); // remove ;.
            return t;
        }

        /// <summary>
        /// PopulateAccount
        /// </summary>
        private void PopulateAccount(Search r)
        {
            // An Account object is always attached, even for NotSent, where it stays empty. The
            // sender service is resolved on every call.
            r.Account = new PriraVik.BusinessObjects.Tracking.PELVAVIO.Account();
            ICurrentSender sender = _container.Resolve<ICurrentSender>();

            switch (PELVAVIOReferenceTrackingType)
            {
                case PELVAVIOReferenceTrackingType.NotSent:
                    {
                        break;
                    }
                case PELVAVIOReferenceTrackingType.SenderAccount:
                    {
                        // For SenderAccount the number comes from the current sender if there is
                        // one. The country code is set whenever the sender service resolves, even
                        // when it has no CurrentSender.
                        if (sender != null)
                        {
                            if (sender.CurrentSender != null)
                            {
                                r.Account.Number = sender.CurrentSender.AccountNumber;
                            }

                            r.Account.CountryCode = SelectedAccountCountry.Code;
                        }

                        break;
                    }
                case PELVAVIOReferenceTrackingType.SelectedAccount:
                    {
                        // The selected third-party account's number and the chosen account country
                        // are sent together.
                        r.Account.Number = SelectedAccount.AccountNumber;
                        r.Account.CountryCode = SelectedAccountCountry.Code;
                        break;
                    }
                case PELVAVIOReferenceTrackingType.ManualAccount:
                    {
                        // A blank manual entry sends an empty Account, though both validators
                        // reject that case before this runs.
                        if (!string.IsNullOrWhiteSpace(ManualEntryAccount))
                        {
                            r.Account.Number = ManualEntryAccount;
                            r.Account.CountryCode = SelectedAccountCountry.Code;
                        }

                        break;
                    }
            }


        }

        /// <summary>
        /// ResolvePelvavioTrackProvider
        /// </summary>
        private IPelvavioTrack ResolvePelvavioTrackProvider()
        {
            // Both failures throw. The caller runs this before the worker starts, so the message
            // reaches the user through PELVAVIOTrackRequest's catch.
            ITransactionStore transactionStore = _container.Resolve<ITransactionStore>();
            if (transactionStore == null)
            { throw new Exception("The Transaction Store is missing, please verify the module is in the framework."); }

            // An explicit cast passes null through to the check below, but a provider of some
            // other type would throw InvalidCastException here instead.
            IPelvavioTrack geodisInterface = (IPelvavioTrack)transactionStore.ResolveTransacationProvider(typeof(IPelvavioTrack));
            if (geodisInterface == null)
            { throw new Exception("The PELVAVIO Track service is missing, please verify the module is in the framework."); }

            return geodisInterface;
        }

        private void PopulateCredentials(IPelvavioTrack expressConnectService)
        {
            // This runs on the worker for each request. A new EncryptionManager is created per
            // call, and its decryption runs only for a value that is exactly empty.
            string Username = "";
            string Password = "";



            EncryptionManager encManager = new EncryptionManager();



            // Only an empty string falls back to the decrypted default, which is decrypted only
            // then. A null user name is passed on as it is. The same applies to the password below.
            if (TrackUserName == "")
                Username = encManager.DecryptTextRijndael("EXPRESSCONNECT_USERNAME", "ENCRYPTED_USERNAME_PLACEHOLDER");
            else
                Username = TrackUserName;

            if (TrackPwd == "")
                Password = encManager.DecryptTextRijndael("EXPRESSCONNECT_PASSWORD", "ENCRYPTED_PASSWORD_PLACEHOLDER");
            else
                Password = TrackPwd;


            // The name and password are stored on the service instance, and PelvavioTrack, called
            // right after, uses them.
            expressConnectService.SetUserName(Username);
            expressConnectService.SetPassword(Password);

        }

    }
}
