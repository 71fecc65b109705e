/*
 * Holds the construction and bindable state of the rating screen's view model. The constructor
 * keeps the injected aggregator, container, logger and permission registry, and wires handlers to
 * aggregator events. It then gives every bound collection and visibility flag a starting value,
 * builds the profile settings handler and resolves the city service. Only after that does it run
 * LoadUserSettings, GetFSQSettings and LoadRatingScreen, in that order. Most properties store a
 * value and raise a change notice, but a few also act: picking a commodity code loads that
 * commodity, and entering an address code loads that address. Several setters name their own
 * change notice by trimming the accessor prefix from the running method's name.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Rating;
using PriraVik.Desktop.Rating.Batches;
using PriraVik.Desktop.Rating.Common;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Properties;
using PriraVik.Desktop.Rating.Services;
using PriraVik.Desktop.Rating.UI.Utilities;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.FreightSpotQuote;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Rating.BusinessObjects.Commodities;
using PriraVik.Rating.BusinessObjects.Controls;
using PriraVik.Rating.BusinessObjects.Controls.Services;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.FSSF;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Rating.BusinessObjects.Profiles;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Documents;
using PriraVik.Desktop.Rating.UI.Dialogs;
using PriraVik.Desktop.Controls;
using PriraVik.Desktop.Rating.Events.Settings;
using PriraVik.FreightSpotQuote.RequestObjects;
using RatingRequestObjects = PriraVik.Rating.BusinessObjects.FSSF;
using System.Reflection;
using PriraVik.Client.Infrastructure.Localization;
using System.Printing;
using PriraVik.BusinessObjects.Commodities;
using PriraVik.Rating.ControlsHelpers;

using Message = PriraVik.Client.Infrastructure.Message;
using AddressBookItem = PELVAVIO.Shipping.BusinessObjects.AddressBookItem;
namespace PriraVik.Desktop.Rating.ViewModels
{
    public partial class RatingViewModel : PriraVik.Client.Infrastructure.ViewModelBase, IRatingViewModel, PriraVik.Client.Infrastructure.IViewModel, System.IDisposable
    {
        #region Private
        /// <summary>
        /// The aggregator, container, logger and permission registry below are set once, in the
        /// constructor, from its parameters.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Stays null when resolving ICityService from the container throws, because the assignment
        /// never completes.
        /// </summary>
        private ICityService _CityService;
        /// <summary>
        /// These three helpers come from field initializers, so they already exist before the
        /// constructor body starts.
        /// </summary>
        private PriraVik.Rating.BusinessObjects.Profiles.ProfileParser _Parser = new PriraVik.Rating.BusinessObjects.Profiles.ProfileParser();
        private Utilities.ShipmentLiteToShipmentConverter _Converter = new Utilities.ShipmentLiteToShipmentConverter();
        /// <summary>
        /// Built in the constructor only after all starting values are set, from the same container
        /// and aggregator this view model holds.
        /// </summary>
        private ProfileSettingsHandler _ProfileSettings;
        private Utilities.HandlingChargeHandler _Handling = new Utilities.HandlingChargeHandler();
        private List<ProfileItem> _RatingProfileItems;
        private bool _LoadingProfiles = false;
        private string _SwitchSenderCity;
        private string _SwitchRecipientCity;
        private List<Sender> _SenderAccountList;
        private FSQOptionalService _SelectedFSQOptionalService;
        private ObservableCollection<FSQOptionalService> _FreightSpotQuoteOptionalServices;
        private bool _TabFSQSelected;
        private string _FSQTabVisible;
        private bool _RecipientCityStateVisible;
        private bool _SenderCityStateVisible;
        private List<LTLFreightCapacity> _LTLCapacityItems;
        private string _IntegrationID;
        private ObservableCollection<string> _AddressBookIDs;
        private string _AddressBookORIntegrationCityState;
        private string _AddressBookORIntegrationCityState_Sender;
        private bool _DropOffTypeVisible;
        private List<RatingPackageBoxItem> _RatingPackageList;
        private bool _IsDetailedAndNotFreightBox;
        private bool _IsFSMSRateEngine;
        private bool _IntlSenderCityVisible;
        private bool _IntlRecipientCityVisible;
        private bool _IntegrationVisible;
        private string _CurrentAddressIntegrationName;
        private bool _UpdateAddressBook;
        private string _SelectedAddressCode;
        private ObservableCollection<AddressBookItem> _AddressBook;
        private bool _AddressBookVisible;
        private bool _IDFocused;
        private bool _SenderZipFocused;
        private RatingScreenBatchInformation _BatchInfo;
        private RatingScreenComboBoxCollections _ScreenCollections;
        private RatingScreenInformation _ScreenInformation;
        private PriraVik.Rating.BusinessObjects.Models.ShipmentLite _Shipment;
        private ObservableCollection<BatchItem> _Batches;
        private BatchItem _SelectedBatch;
        private bool _YourPackagingVisible;
        private bool _CustomValueVisible;
        private bool _LTLFreightVisible;
        private bool _LTLFreightClassVisible;
        private SortedObservableCollection<RatingSpecialService> _SpecialServices;
        private RatingSpecialService _SelectedSpecialService;
        private bool _SmartPostDetailIsChecked;
        private bool _SmartPostRateLimitVisible;
        private ObservableCollection<PriraVik.BusinessObjects.UserProfile.Profile> _RatingProfiles;
        private PriraVik.BusinessObjects.UserProfile.Profile _SelectedRatingProfile;
        private PriraVik.Rating.BusinessObjects.Models.LTLAlternateBillingAddressLite _AlternateLTLBillingAddress;
        private PriraVik.Client.Infrastructure.RelayCommand _AddressBookCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _SwitchSenderRecipientCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _AddressBookCommandSender;
        private PriraVik.Client.Infrastructure.RelayCommand _IntegrationAddressBookCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _ClearCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _RecipientCountryCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _SenderCountryCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _QuoteCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _QuoteFSQCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _PackageDeleteCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _AddPackageCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _SpecialServiceHyperLinkCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _OnCheckedCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _SmartPostRateLimitsCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _HandlingChargeViewCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _QuickSheetCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _CancelBatchCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _EditBatchCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _RunBatchCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _ClearBatchCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _PrintBatchCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _ExportBatchCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _CommodityAddCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _CommodityDeleteCommand;
        private PriraVik.Client.Infrastructure.RelayCommand _CommodityEditCommand;
        /// <summary>
        /// Label texts for the ID field in address-book mode and in integration mode, set by
        /// initializer before the constructor body runs.
        /// </summary>
        private string _AddressBookName = "Address ID";
        private string _IntegrationName = "Integration ID";
        #endregion Private

        #region Public
        /// <summary>
        /// Backing field for Message; nothing in the constructor assigns it, so it starts null.
        /// </summary>
        private Message message;
        /// <summary>
        /// Passes the view, the container and the fixed text "Rates" to the base view model. The
        /// body then works in three stages: event subscriptions, starting values, and finally the
        /// three loaders, which run only after every starting value below is in place.
        /// </summary>
        public RatingViewModel(PriraVik.Desktop.Rating.Views.IRatingView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Rates")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Prism's Subscribe with only an action holds the handler by weak reference and calls
            // it on the publishing thread. Each handler below therefore runs synchronously inside
            // the publisher's Publish call.
            _EventAggregator.GetEvent<UpdateSmartPostDetailEvent>().Subscribe(UpdateSmartPostDetail);
            _EventAggregator.GetEvent<SelectedSenderIDChanged>().Subscribe(SenderChanged);
            _EventAggregator.GetEvent<UserProfileReloadList>().Subscribe(ReloadRatingProfile);
            _EventAggregator.GetEvent<UserProfileReloadProfile>().Subscribe(UpdateProfile);
            _EventAggregator.GetEvent<UpdateHandlingChargeEvent>().Subscribe(UpdateHandlingCharge);
            _EventAggregator.GetEvent<AddressBookSendAddressToScreen>().Subscribe(AddressSendToScreen);
            _EventAggregator.GetEvent<AddressBookReloadCompleted>().Subscribe(RebindAddressBook);     
            // ReloadSettingsEvent goes to LoadFSQSettings while SettingsSaved goes to
            // ReloadSettings, so these two settings events reach different methods.
            _EventAggregator.GetEvent<BrokerEvent>().Subscribe(UpdateClearanceBrokerage);
            _EventAggregator.GetEvent<SpotQuoteEulaCancelledEvent>().Subscribe(CollapseSpotQuoteTab);
            _EventAggregator.GetEvent<DatabaseUpdateEvent>().Subscribe(HandleDatabaseUpdate);
            _EventAggregator.GetEvent<ReloadSettingsEvent>().Subscribe(LoadFSQSettings);
            _EventAggregator.GetEvent<IntegrationWizardObjectLoadedEvent>().Subscribe(LoadIntegrationWizardObject);
            _EventAggregator.GetEvent<SettingsSaved>().Subscribe(ReloadSettings);
            // Batch status, start, completion and per-item events each get their own handler.
            // ReloadBatchListEvent reuses LoadBatches, the same method the constructor calls next
            // with the text "Constructor", so that event's payload is the same parameter type.
            _EventAggregator.GetEvent<BatchStatusUpdateEvent>().Subscribe(UpdateBatchStatus);
            _EventAggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);
            _EventAggregator.GetEvent<BatchItemProcessed>().Subscribe(BatchRecordProcessed);
            _EventAggregator.GetEvent<ReloadBatchListEvent>().Subscribe(LoadBatches);

            LoadBatches("Constructor");
            // Every bound collection and selection object starts as a new empty instance rather
            // than null, so the view binds to empty lists from the first moment.
            this.AddressBookIDs = new ObservableCollection<string>();
            this.Commodities = new List<PriraVik.BusinessObjects.Commodity>();
            this.CommodityScreenFocusManager = new CommodityScreenFocus();
            this.ScreenCollections = new RatingScreenComboBoxCollections();
            // Starting layout: own packaging is shown, while custom value, LTL freight, LTL
            // freight class and the detailed-not-freight-box area are hidden.
            YourPackagingVisible = true;
            CustomValueVisible = false;
            LTLFreightVisible = false;
            LTLFreightClassVisible = false;
            IsDetailedAndNotFreightBox = false;
            // The selected special service, the selected FSQ optional service and the selected
            // batch start as blank objects, not null, so bindings to their members have something
            // to read.
            this.SelectedSpecialService = new RatingSpecialService();
            this.ShipmentSpecialServices = new SortedObservableCollection<RatingSpecialService>();
            this.SelectedFSQOptionalService = new FSQOptionalService();
            this.FreightSpotQuoteOptionalServices = new ObservableCollection<FSQOptionalService>();
            this.SenderAccountList = new List<Sender>();
            this.Packages = new ObservableCollection<RatingPackage>();
            this.Shipment = new ShipmentLite();
            this.ScreenInformation = new RatingScreenInformation();
            this.Batches = new ObservableCollection<BatchItem>();
            this.SelectedBatch = new BatchItem();
            this.BatchInfo = new RatingScreenBatchInformation();
            // Address-book mode starts on and integration mode off. The domestic city/state rows
            // show while both international city fields stay hidden.
            this.AddressBookVisible = true;
            this.IntegrationVisible = false;
            this.IntlRecipientCityVisible = false;
            this.IntlSenderCityVisible = false;
            this.RecipientCityStateVisible = true;
            this.SenderCityStateVisible = true;
            // Tab visibility is kept as text. Both the FSQ tab and the commodities tab start as
            // "Collapsed", and the commodities tab also starts disabled and unselected.
            this.FSQTabVisible = "Collapsed";
            // Starts on the non-FSMS engine with the drop-off type box visible.
            this.IsFSMSRateEngine = false;
            this.DropOffTypeVisible = true;
            // FSQ settings start disabled with an empty test environment text; GetFSQSettings is
            // called only at the end of the constructor.
            this.FSQSettingsEnabled = false;
            this.FSQTestEnvironment = string.Empty;
            this.AddressBookORIntegrationCityState = string.Empty;
            this.AddressBookORIntegrationCityState_Sender = string.Empty;
            this.CommoditiesTabVisible = "Collapsed";
            this.TabCommoditiesEnabled = false;
            this.TabCommoditesSelected = false;
            this.LTLCapacityItems = new List<LTLFreightCapacity>();
            SwitchSenderCity = string.Empty;
            SwitchRecipientCity = string.Empty;

            // Created after all starting values are set, and given the same container and
            // aggregator this view model uses.
            _ProfileSettings = new Utilities.ProfileSettingsHandler(_Container, _EventAggregator);

            // Publishes QuickLinksClosed with a fixed text payload. Subscribers that use Prism's
            // default publisher-thread option run right here, inside this constructor.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("test");

            // Any exception from Resolve, such as the service not being registered, is caught, so
            // construction carries on without a city provider.
            try
            {
                _CityService = _Container.Resolve<ICityService>();
                // A resolve that returns null is treated the same as one that throws: the provider
                // is marked unavailable.
                if (_CityService != null)
                { _CityProviderAvailable = true; }
                else
                { _CityProviderAvailable = false; }
            }
            catch
            {
                _CityProviderAvailable = false;
            }
            // The three loaders run last and in this fixed order: user settings, then
            // GetFSQSettings, then the screen itself.
            LoadUserSettings();
            GetFSQSettings();
            LoadRatingScreen();
        }

        /// <summary>
        /// Unlike IntegrationID, this setter raises a notice on every assignment, even when the
        /// value has not changed.
        /// </summary>
        public string SwitchSenderCity
        {
            get
            {
                return this._SwitchSenderCity;
            }
            set
            {
                this._SwitchSenderCity = value;
                base.OnPropertyChanged("SwitchSenderCity");
            }
        }

        public string SwitchRecipientCity
        {
            get
            {
                return this._SwitchRecipientCity;
            }
            set
            {
                this._SwitchRecipientCity = value;
                base.OnPropertyChanged("SwitchRecipientCity");
            }
        }

        /// <summary>
        /// Acts only when the payload's Module equals "Rate" exactly, since the string == compare
        /// is ordinal and case-sensitive. In that case it runs QuoteCommand with AreRatesViewable
        /// as the command parameter; any other module value does nothing.
        /// </summary>
        private void DisplayCapacityRates(CapacityMessagePayload obj)
        {
            if (obj.Module == "Rate")
            {
                QuoteCommand.Execute(obj.AreRatesViewable);
            }
        }

        /// <summary>
        /// The getter carries DebuggerStepThrough, so the debugger steps over it; the setter raises
        /// "Message" on every assignment.
        /// </summary>
        public Message Message
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.message;
            }
            set
            {
                this.message = value;
                base.OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// Determines if a batch is currently being processed using IndependentBatchProcessor
        /// </summary>
        public string BatchProcessingGUID
        {
            // Reads _batchProcessingGUID, which starts as string.Empty from its initializer; the
            // setter notifies even when the same text is set again.
            get
            {
                return this._batchProcessingGUID;
            }
            set
            {
                this._batchProcessingGUID = value;
                base.OnPropertyChanged("BatchProcessingGUID");
            }
        }

        #region Properties
        #region Special Services and Packaging

        /// <summary>
        /// Indication whether Shipment TypeTotals should be enabled or not, used to enable or disable Shipment Type totals radiobuttons in Rating UI.
        /// </summary>
        /// only enabled for LTL
        private bool _ShipmentTypeTotalsEnabled = false;

        /// <summary>
        /// Indicates whether profile has handling charge modified for single rate
        /// </summary>
        private bool _IsProfileHandlingchargeModified;

        /// <summary>
        /// Gets or sets if the "IncludeExpressFreight" checkbox is enabled
        /// </summary>
        /// <remarks> 
        ///     Note: This property cannot be set to true if the "IncludeLTLFreight" box is checked as only one checkbox can be checked at a time
        /// </remarks>
        private bool _IncludeExpressFreightEnabled = false;

        /// <summary>
        /// Gets or sets if the "IncludeLTLFreight" checkbox is enabled
        /// </summary>
        /// <remarks> 
        ///     Note: This property cannot be set to true if the "IncludeExpressFreight" box is checked as only one checkbox can be checked at a time
        /// </remarks>
        private bool _IncludeLTLFreightEnabled = false;

        private SortedObservableCollection<RatingSpecialService> _ShipmentSpecialServices;

        private ObservableCollection<RatingPackage> _Packages;

        private bool _TotalRatePropertiesVisible;
        /// <summary>
        /// Set in the constructor from the ICityService resolve. It ends up false both when
        /// resolving throws and when it returns null, and true only for a non-null service.
        /// </summary>
        private bool _CityProviderAvailable = false;

        /// <summary>
        /// A computed property that returns the same constant text on every read, so it cannot be
        /// reassigned.
        /// </summary>
        private string _ModuleGUID
        {
            get
            {
                return "33305b88-a3ea-4c21-b0e9-47ea02f7c02e";
            }
        }

        /// <summary>
        /// Fixed identifier texts for the main screen area and the sender screen area, set once by
        /// initializer.
        /// </summary>
        private string _RatingScreenGUID = "RateCoreDC07E690-C191-48EE-8E25-4333BF08C5A7";
        private string _RatingSenderScreenGUID = "RateSenderCore-C191-48EE-8E25-4333BF08C5A7";

        //determines if a batch is currently being processed using IndependentBatchProcessor
        private string _batchProcessingGUID = string.Empty;

        /// <summary>
        /// Accurate shell object for included services - Sender or Recipient Casing
        /// </summary>
        private string _ShellProductCode = string.Empty;

        #region Commodities
        /// <summary>
        /// Current commodity object
        /// </summary>
        public PriraVik.Desktop.Rating.Models.Commodity CurrentCommodity
        {
            get
            {
                return this._CurrentCommodity;
            }
            // LoadCommodity assigns a new wrapper object here on every successful lookup rather
            // than editing the current one.
            set
            {
                this._CurrentCommodity = value;
                base.OnPropertyChanged("CurrentCommodity");
            }
        }

        /// <summary>
        /// Collection to hold all commodities for the user
        /// </summary>
        public List<PriraVik.BusinessObjects.Commodity> Commodities
        {
            // The constructor starts this as an empty list. Because it is a List and not an
            // observable collection, adding or removing items raises no notice; only assigning a
            // new list does.
            get
            {
                return this._Commodities;
            }
            set
            {
                this._Commodities = value;
                base.OnPropertyChanged("Commodities");
            }
        }

        /// <summary>
        /// Whether the Commodities tab should be enabled. This property is set when the commodities tab is enabled in user settings, internationally enabled, and the "add commodities" checkbox is checked.
        /// </summary>
        public bool TabCommoditiesEnabled
        {
            get
            {
                return this._TabCommoditiesEnabled;
            }
            // Also gates LoadCommodity: an unknown code yields a blank commodity only while this
            // flag and TabCommoditesSelected are both true.
            set
            {
                this._TabCommoditiesEnabled = value;
                base.OnPropertyChanged("TabCommoditiesEnabled");
            }
        }

        /// <summary>
        /// Whether the Commodities tab is selected or being edited.
        /// </summary>
        public bool TabCommoditesSelected
        {
            get
            {
                return this._TabCommoditesSelected;
            }
            set
            {
                this._TabCommoditesSelected = value;
                base.OnPropertyChanged("TabCommoditesSelected");
            }
        }

        /// <summary>
        /// The Visibility of the Commodities tab
        /// </summary>
        public string CommoditiesTabVisible
        {
            // Visibility held as text; the constructor sets it to "Collapsed".
            get { return this._CommoditiesTabVisible; }
            set
            {
                this._CommoditiesTabVisible = value;
                base.OnPropertyChanged("CommoditiesTabVisible");

            }
        }

        /// <summary>
        /// Object to check whether a commodity is loaded on the screen, in order to manage focus changes.
        /// </summary>
        public CommodityScreenFocus CommodityScreenFocusManager
        {
            // Created once in the constructor; replacing the whole object raises a notice so the
            // view picks up the new one.
            get { return _CommodityScreenFocusManager; }
            set
            {
                _CommodityScreenFocusManager = value;
                base.OnPropertyChanged("CommodityScreenFocusManager");
            }
        }

        public string SelectedCommodityCode
        {
            get
            {
                return this._SelectedCommodityCode;
            }
            set
            {
                this._SelectedCommodityCode = value;
                base.OnPropertyChanged("SelectedCommodityCode");
                // Null or empty codes skip the lookup and leave CurrentCommodity as it was. For
                // example, clearing the code to "" still stores and announces the empty code, but
                // loads nothing.
                if (value != null && value != "")
                {
                    LoadCommodity(value);
                }
                // UnitsOfMeasureTypes is announced after every assignment, whether or not a
                // commodity was found, so the view re-reads that list even though this setter
                // never changes it.
                base.OnPropertyChanged("UnitsOfMeasureTypes");
            }
        }

        /// <summary>
        /// Matches the code against each commodity's ID by exact string equality, and does nothing
        /// at all when _Commodities is null.
        /// </summary>
        private void LoadCommodity(string value)
        {
            if (this._Commodities != null)
            {
                // When IDs repeat, the first match in list order wins. For example, with IDs "A",
                // "B", "A" and code "A", element 0 is the one loaded.
                var commodity = (from k in _Commodities where k.ID == value select k).ToList();
                if (commodity != null && commodity.Count > 0)
                {

                    // Wraps the stored commodity together with ScreenCollections.Countries, then
                    // marks it as not to be added to the database, since it came from the existing
                    // list.
                    this.CurrentCommodity = new Models.Commodity(commodity[0], ScreenCollections.Countries);
                    this.AddCommodityToDatabase = false;
                }
                else
                {
                    // A code with no match resets CurrentCommodity to a blank one only while the
                    // commodities tab is both enabled and selected. Otherwise the previously shown
                    // commodity stays as it was.
                    if (this.TabCommoditiesEnabled && this.TabCommoditesSelected)
                    {
                        this.CurrentCommodity = new Models.Commodity();
                    }
                }
            }
        }

        public ObservableCollection<UnitOfMeasure> UnitsOfMeasureTypes
        {
            get
            {
                return this._UnitsOfMeasureTypes;
            }
            set
            {
                this._UnitsOfMeasureTypes = value;
                base.OnPropertyChanged("UnitsOfMeasureTypes");
            }
        }
        /// <summary>
        /// Starts true from its field initializer.
        /// </summary>
        public bool CanAddCommodity
        {
            get
            {
                return this._CanAddCommodity;
            }
            set
            {
                this._CanAddCommodity = value;
                base.OnPropertyChanged("CanAddCommodity");
            }
        }
        /// <summary>
        /// LoadCommodity sets this false whenever it loads a commodity that already exists in
        /// Commodities.
        /// </summary>
        public bool AddCommodityToDatabase
        {
            get
            {
                return this._AddCommodityToDatabase;
            }
            set
            {
                this._AddCommodityToDatabase = value;
                base.OnPropertyChanged("AddCommodityToDatabase");
            }
        }
        #endregion

        /// <summary>
        /// The constructor sets this false before GetFSQSettings is called.
        /// </summary>
        public bool FSQSettingsEnabled
        {
            get
            {
                return _FSQSettingsEnabled;
            }
            set
            {
                _FSQSettingsEnabled = value;
                OnPropertyChanged("FSQSettingsEnabled");
            }
        }

        /// <summary>
        /// The constructor starts this as string.Empty.
        /// </summary>
        public string FSQTestEnvironment
        {
            get
            {
                return _FSQTestEnvironment;
            }
            set
            {
                _FSQTestEnvironment = value;
                OnPropertyChanged("FSQTestEnvironment");
            }
        }

        private bool _AddCommodityToDatabase;
        private bool _CanAddCommodity = true;
        private PriraVik.Desktop.Rating.Models.Commodity _CurrentCommodity;

        /// List of Commodities created using the Add/Edit Commodity User Control
        private List<PriraVik.BusinessObjects.Commodity> _Commodities;

        private bool _InsertCommoditesAtUserLevel = false;

        /// Flag to determine whether the Commodities Tab is available to Edit
        /// As stated above, this is TRUE only when the settings and selection are appropriate
        private bool _TabCommoditiesEnabled;

        /// Flag to determine whether the Commodities Tab is Selected to Edit
        private bool _TabCommoditesSelected;

        /// <summary>
        /// Flag Toggle for visibility of Commodities Tab
        /// </summary>
        private string _CommoditiesTabVisible;

        private CommodityScreenFocus _CommodityScreenFocusManager;

        private string _SelectedCommodityCode;

        private ObservableCollection<UnitOfMeasure> _UnitsOfMeasureTypes;
        private bool _FSQSettingsEnabled;
        private string _FSQTestEnvironment;
        /// <summary>
        /// Replaced as a whole list. As with Commodities, changing its contents in place raises no
        /// notice.
        /// </summary>
        public List<Sender> SenderAccountList
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._SenderAccountList;
            }
            set
            {
                this._SenderAccountList = value;
                OnPropertyChanged("SenderAccountList");
            }
        }
        /// <summary>
        /// Starts as a new, blank FSQOptionalService rather than null.
        /// </summary>
        public FSQOptionalService SelectedFSQOptionalService
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._SelectedFSQOptionalService;
            }
            set
            {
                this._SelectedFSQOptionalService = value;
                OnPropertyChanged("SelectedFSQOptionalService");
            }
        }
        /// <summary>
        /// Because this is an ObservableCollection, adding or removing services reaches the view
        /// without reassigning the property; reassigning raises a separate notice.
        /// </summary>
        public ObservableCollection<FSQOptionalService> FreightSpotQuoteOptionalServices
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._FreightSpotQuoteOptionalServices;
            }
            set
            {
                this._FreightSpotQuoteOptionalServices = value;
                OnPropertyChanged("FreightSpotQuoteOptionalServices");
            }
        }
        public bool TabFSQSelected
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._TabFSQSelected;
            }
            set
            {
                this._TabFSQSelected = value;
                OnPropertyChanged("TabFSQSelected");
            }
        }
        public string FSQTabVisible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._FSQTabVisible;
            }
            set
            {
                this._FSQTabVisible = value;
                OnPropertyChanged("FSQTabVisible");
            }
        }
        /// <summary>
        /// Starts true. IntlRecipientCityVisible, its international counterpart, starts false.
        /// </summary>
        public bool RecipientCityStateVisible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._RecipientCityStateVisible;
            }
            set
            {
                this._RecipientCityStateVisible = value;
                this.OnPropertyChanged("RecipientCityStateVisible");
            }
        }

        public bool SenderCityStateVisible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._SenderCityStateVisible;
            }
            set
            {
                this._SenderCityStateVisible = value;
                this.OnPropertyChanged("SenderCityStateVisible");
            }
        }

        /// <summary>
        /// Gets or sets the list of LTLFreightCapacity items
        /// </summary>
        /// <remarks>
        /// Example usage: 
        ///     Get the magazine capacity string value of the OOB capacity item"LTLCapacityItems.Where<LTLFreightCapacity>(c => c.Capacity == Capacity.OOBX100).ToList()[0].DisplayString;"
        /// </remarks>
        public List<LTLFreightCapacity> LTLCapacityItems
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._LTLCapacityItems;
            }
            set
            {
                this._LTLCapacityItems = value;
                // The notice name comes from the running accessor. GetCurrentMethod().Name is
                // "set_LTLCapacityItems", and Substring(4) drops the four-character "set_" prefix,
                // giving "LTLCapacityItems". The name stays in step with the property, but this
                // relies on the accessor's runtime name keeping that prefix.
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string IntegrationID
        {
            get
            {
                return _IntegrationID;
            }

            set
            {
                // An assignment equal to the current value neither stores nor notifies; the string
                // compare is ordinal, and null equals null. For example, setting "A" twice raises
                // one notice, not two.
                bool notify = true;
                if (value == _IntegrationID)
                {
                    notify = false;
                }

                if (notify == true)
                {
                    _IntegrationID = value;
                    OnPropertyChanged("IntegrationID");
                }
            }
        }

        /// <summary>
        /// Starts as an empty collection. Replacing it raises a notice, and changes made in place
        /// notify through the collection itself.
        /// </summary>
        public ObservableCollection<string> AddressBookIDs
        {
            get
            {
                return _AddressBookIDs;
            }

            set
            {
                _AddressBookIDs = value;
                OnPropertyChanged("AddressBookIDs");
            }
        }

        #region FSMS
        /// <summary>
        /// Gets or sets the recipient information between City and State.
        /// </summary>
        public string AddressBookORIntegrationCityState
        {
            get
            {
                return this._AddressBookORIntegrationCityState;
            }
            set
            {
                this._AddressBookORIntegrationCityState = value;
                OnPropertyChanged("AddressBookORIntegrationCityState");
            }
        }

        /// <summary>
        /// Sender counterpart of the text above; the constructor also starts it as string.Empty.
        /// </summary>
        public string AddressBookORIntegrationCityState_Sender
        {
            get
            {
                return this._AddressBookORIntegrationCityState_Sender;
            }
            set
            {
                this._AddressBookORIntegrationCityState_Sender = value;
                OnPropertyChanged("AddressBookORIntegrationCityState_Sender");
            }
        }

        /// <summary>
        /// Drop-off type combobox visibility status.
        /// </summary>
        public bool DropOffTypeVisible
        {
            get
            {
                return this._DropOffTypeVisible;
            }
            set
            {
                this._DropOffTypeVisible = value;
                OnPropertyChanged("DropOffTypeVisible");
            }
        }

        /// <summary>
        /// Gets or sets the RatingPackage list for FSMS.
        /// </summary>
        public List<RatingPackageBoxItem> RatingPackageList
        {
            // The constructor gives this no starting value, so it stays null until something
            // assigns it.
            get { return _RatingPackageList; }

            set
            {
                _RatingPackageList = value;
                OnPropertyChanged("RatingPackageList");
            }
        }

        /// <summary>
        /// Gets or sets if the current packagetype is "Detailed" and not "FreightBox"
        /// </summary>
        public bool IsDetailedAndNotFreightBox
        {
            get { return _IsDetailedAndNotFreightBox; }

            set
            {
                _IsDetailedAndNotFreightBox = value;
                OnPropertyChanged("IsDetailedAndNotFreightBox");
            }
        }

        /// <summary>
        /// Starts false while DropOffTypeVisible starts true, matching the non-FSMS starting
        /// layout.
        /// </summary>
        public bool IsFSMSRateEngine
        {
            get
            {
                return this._IsFSMSRateEngine;
            }
            set
            {
                this._IsFSMSRateEngine = value;
                OnPropertyChanged("IsFSMSRateEngine");
            }
        }
        /// <summary>
        /// Intl sender city visibility status.
        /// </summary>
        public bool IntlSenderCityVisible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._IntlSenderCityVisible;
            }
            set
            {
                this._IntlSenderCityVisible = value;
                // Uses the same self-naming pattern as LTLCapacityItems, so the notice raised is
                // "IntlSenderCityVisible".
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Intl recipient city visibility status.
        /// </summary>
        public bool IntlRecipientCityVisible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._IntlRecipientCityVisible;
            }
            set
            {
                this._IntlRecipientCityVisible = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Integration grid visibility status.
        /// </summary>
        public bool IntegrationVisible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._IntegrationVisible;
            }
            set
            {
                this._IntegrationVisible = value;
                // Starts false while AddressBookVisible starts true, so address-book mode is the
                // one shown first.
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Gets or sets the recipient's Integration name.
        /// </summary>
        public string CurrentAddressIntegrationName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._CurrentAddressIntegrationName;
            }
            set
            {
                this._CurrentAddressIntegrationName = value;
                // The constructor never sets this, so it stays null until assigned.
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Gets or sets flag to indicate if the Save (Update) Button is enabled on the Address Book grid.
        /// </summary>
        public bool UpdateAddressBook
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._UpdateAddressBook;
            }
            set
            {
                this._UpdateAddressBook = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Gets or sets manually entered address book/integration IDs.
        /// </summary>
        public string SelectedAddressCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._SelectedAddressCode;
            }
            set
            {
                // LoadAddress runs before the new code is stored, so during that call this
                // property still returns the previous code. A code equal to the current one, null
                // or empty skips the load but is still stored and announced. Example: with current
                // "X", setting "Y" calls LoadAddress("Y", false) and then stores "Y".
                if (this.SelectedAddressCode != value && value != null && value != "")
                {
                    LoadAddress(value, false);
                }
                this._SelectedAddressCode = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Gets or sets the address book.
        /// </summary>
        public ObservableCollection<AddressBookItem> AddressBook
        {
            // Null until assigned; the constructor creates AddressBookIDs but not this collection.
            get
            {
                return _AddressBook;
            }

            set
            {
                _AddressBook = value;
                OnPropertyChanged("AddressBook");
            }
        }

        /// <summary>
        /// Gets or sets the address book visibility status.
        /// </summary>
        public bool AddressBookVisible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._AddressBookVisible;
            }
            set
            {
                this._AddressBookVisible = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Gets or sets the ID Focus status.
        /// </summary>
        public bool IDFocused
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._IDFocused;
            }
            set
            {
                this._IDFocused = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Gets or sets to see if Sender Zip has focus.
        /// This will prevent the Destination info from showing up while typing (course of business).
        /// </summary>
        public bool SenderZipFocused
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._SenderZipFocused;
            }
            set
            {
                this._SenderZipFocused = value;
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        #endregion FSMS

        /// <summary>
        /// Gets or sets the batch visibility status.
        /// </summary>
        public RatingScreenBatchInformation BatchInfo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._BatchInfo;
            }
            set
            {
                this._BatchInfo = value;
                // The constructor creates this as a new RatingScreenBatchInformation; the
                // self-naming pattern raises "BatchInfo" on replacement.
                this.OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Gets or sets the ScreenCollections object
        /// </summary>
        public RatingScreenComboBoxCollections ScreenCollections
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._ScreenCollections;
            }
            set
            {
                // LoadCommodity reads the Countries list from this object whenever it finds a
                // match, so it must be non-null by then; the constructor creates it.
                this._ScreenCollections = value;
                OnPropertyChanged("ScreenCollections");
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
