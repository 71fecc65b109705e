/*
 * Declares the private state of the ShippingViewModel partial class. This includes references to
 * the event aggregator, Unity container, logger, security registry, web service settings and
 * shipping integration objects. It also holds backing values for the standard, LTL and returns
 * screens, lookup lists, batch and history results, RelayCommand slots, tab flags and two timers.
 * Apart from the constant IntegrationKeyWord and the explicit false on _CityProviderAvailable, no
 * field has an initializer, so until assigned, references are null, numbers zero, bools false,
 * nullable values null and DateTime fields DateTime.MinValue. Because the class is partial, every
 * part of it compiled together shares these fields.
 */
using International = PriraVik.Desktop.Shipping.Models.International;
using Dimensions = PriraVik.BusinessObjects.Shipping.Dimensions;
using Money = PriraVik.BusinessObjects.Shipping.Money;
using WeightType = PriraVik.BusinessObjects.Shipping.WeightType;
using DimensionMeasurementType = PriraVik.BusinessObjects.Shipping.DimensionMeasurementType;
using SignatureTypes = PriraVik.BusinessObjects.Shipping.SignatureTypes;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Packaging;
using System.Printing;
using System.Threading;
using System.Timers;

using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.BillingNotes;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.PriraVikTools;
using PriraVik.Client.Infrastructure.Adapters.IO;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Adapters.Reports;
using PriraVik.Client.Infrastructure.Adapters.Validation;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Helpers;
using PriraVik.Client.Infrastructure.Printer;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Utilities;
using PriraVik.Client.Infrastructure.Utilities.Status;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Models;
using PriraVik.Shipping.DataAccess;
using PriraVik.Shipping.FMSServices;
using PriraVik.Shipping.Integration;
using PriraVik.Shipping.PrintUtilities;
using TextRange = System.Windows.Documents.TextRange;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public partial class ShippingViewModel : ViewModelBase, IShippingViewModel
    {

        #region Private variables

        /// <summary>
        /// Within this part of the class the field is read only through the _EventAggregator
        /// property, which returns it unchanged; nothing here assigns it, so it is null until some
        /// other code does.
        /// </summary>
        private IEventAggregator
            _eventaggregator;
        private IUnityContainer _container;		
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        /// <summary>
        /// This field is typed as a class and _integration below as an interface; nothing in these
        /// declarations ties the two to the same object, so each has to be assigned on its own.
        /// </summary>
        private WSSettings _webServiceSettings;
        private ShippingIntegrationBase _baseIntegration;
        private IShippingIntegrationInteractions _integration;
        
        /// <summary>
        /// Address book and hold file IDs are kept in separate collections for the standard, LTL
        /// and returns screens, so filling one list leaves the others untouched.
        /// </summary>
        private ObservableCollection<string> _AddressBookIDs;
        private ObservableCollection<string> _HoldFileIDs;
        private ObservableCollection<string> _HoldFileLTLIDs;
        private ObservableCollection<string> _HoldFileReturnsIDs;
        private string _AddressBookReturnLookupID;
        private string _AddressBookLookupID;
        private string _ShipFKey;
        private LTL _LTL;
        private LTLPickup _LTLPickup;
        private ObservableCollection<string> _Hours;
        private ObservableCollection<string> _Minutes;
        private string _PickupStatusMessage;
        private string _PickupStatusMessageColor;
        private string _LTLShipperNumber1;
        private string _LTLShipperNumber2;
        private string _LTLDeclaredValueUnits;
        private LTLArticleType _LTLGoodsType;
        private ObservableCollection<LTLGuaranteedServicesUpgrade> _GuaranteedServiceTypes;
        private ObservableCollection<LTLOtherTerms> _LTLTermsItems;
        private LTLSpecialServices _LTLSpecialServices;
        private LTLLineItem _LTLLineItem;
        private string _LTLBOLNumber;
        private ObservableCollection<LTLLineItem> _LTLLineItems;
        /// <summary>
        /// These counters are plain ints, so they read zero rather than empty until set.
        /// </summary>
        private int _LTLTotalHandlingUnits;
        private int _LTLLabelNumberOfCopies;
        private int _LTLBOLNumberOfCopies;
        private LTLVolumeType _LTLVolumeType;
        private ObservableCollection<LTLVolumeType> _LTLVolumeTypes;
        private ObservableCollection<LTLPackaging> _LTLPackageTypes;
        private ObservableCollection<LTLNMFCClassType> _LTLNMFCClassTypes;
        private ObservableCollection<ServiceType> _LTLServiceTypes;
        private PaymentTypesLTL _LTLPaymentType;
        private ObservableCollection<PaymentTypesLTL> _LTLPaymentTypes;
        private FreightPayorRoleType _LTLPayorRoleType;
        private string _DisplayedSenderAddressHeader;
        private string _DisplayedLTLBillingAddressHeader;
        private bool _LTLConsigneePayorRoleSelected;
        private bool _LTLBillingAddressLinkVisible;
        private ObservableCollection<FreightPayorRoleType> _LTLPayorRoleTypes;
        private LTLBOLFormat _LTLBOLType;
        private ObservableCollection<LTLBOLFormat> _LTLBOLTypes;
        /// <summary>
        /// Nullable decimals let an unentered amount stay null, which is distinct from an entered
        /// value of zero.
        /// </summary>
        private decimal? _LTLExcessLiabilityAmount;
        private decimal? _LTLDeclaredValue;
        private RelayCommand _AddLTLLineItemCommand;
        private ICityService _CityService;
        private List<City> _CityNames;
        /// <summary>
        /// The explicit false matches the default a bool field already gets, so the city provider
        /// counts as unavailable until this is set to true.
        /// </summary>
        private bool _CityProviderAvailable = false;
        private RelayCommand _CountryCommand;
        private ObservableCollection<BatchSuccess> _BatchSuccess;
        private ExtendedInformation _IntegrationExtendedInformation;
        private bool _ReturnStatesEditable;
        private ObservableCollection<Batches> _BatchFailList;
        private Batches _SelectedFailedBatch;
        private RelayCommand _PurgeAllBatchErrorsCommand;
        private RelayCommand _PurgeBatchErrorsCommand;
        private bool _TabLTLSelected;
        private bool _TabLTLDetailsSelected;
        private bool _TabBatchFailureSelected;
        private bool _TabBatchSuccessesSelected;
        /// <summary>
        /// Unlike the fields around it, this one is public, so code outside the class can read and
        /// replace it directly as a plain field.
        /// </summary>
        public BatchErrorItem _CurrentBatchErrorItem;
        private RelayCommand _EditBatchFailureCommand;
        private RelayCommand _DeleteBatchFailureCommand;
        private ObservableCollection<BatchErrorItem> _BatchErrors;
        private bool _EnableBatchDeleteButton;
        private bool _EnableBatchDeleteAllButton;
        private ObservableCollection<BatchItem> _Batches;
        private BatchItem _SelectedBatch;
        /// <summary>
        /// The batch row count, error, shipped and processed totals are held as strings, so they
        /// are display text; any arithmetic on them first needs a parse.
        /// </summary>
        private string _BatchRowCount;
        private string _BatchShipErrors;
        private string _BatchShipped;
        private string _BatchTotalProcessed;
        private RelayCommand _ExpressTagCheckCommand;
        private RelayCommand _DisplayChargesCommand;
        private string _ShipmentStatusMessage;
        private RelayCommand _RateCommand;
        private RelayCommand _RateAllCommand;
        /// <summary>
        /// The ObservableCollection fields raise CollectionChanged when items are added or removed,
        /// which a bound list relies on to refresh; the List fields such as _CityNames and
        /// _Countries raise nothing.
        /// </summary>
        private ObservableCollection<ShipmentTrackingNumbers> _TrackingNumbers;
        private string _DisplayedTrackingNumber;
        private string _DisplayedCharges;
        private DisplayedCharges _Charges;
        private RelayCommand _DisplayTrackingNumbersCommand;
        /// <summary>
        /// Selection flags for each tab are kept apart from the Tab...Enabled flags declared
        /// further down, so a tab can be enabled without being selected.
        /// </summary>
        private bool _TabShippingSelected;
        private bool _TabCommoditesSelected;
        private bool _TabDocumentsSelected;
        private bool _TabCustomsSelected;
        private bool _TabReturnsSelected;
        private bool _TabShippingHistorySelected;
        private bool _TabInputSelected;
        private bool _TabShipHistoryProcessedSelected;
        private bool _TabShipHistoryHoldFileSelected;
        private RelayCommand _PrintCommand;
        private RelayCommand _ExportCommand;
        private RelayCommand _ConfirmCommand;
        private RelayCommand _LabelReprintCommand;
        private string _SelectedGrid;
        private RelayCommand _DeleteCommand;
        private string _BatchFromHoldButtonText;
        private bool _BatchFromHoldProcessing;
        private RelayCommand _BatchFromHoldCommand;
        private RelayCommand _HoldFileSelectionChangedCommand;
        private RelayCommand _TrackHistoryLANNEVELCommand;
        private RelayCommand _CloseCommand;
        private RelayCommand _TrackCommand;
        private RelayCommand _TrackHistoryItemCommand;
        private RelayCommand _PostalCommand;
        private string _TransactionID;
        private ObservableCollection<AddressBookItem> _AddressBook;
        private Printers _Printers;
        private Printer _PrintersIntegration;
        private Recipient _Recipient;
        private EmailAlert _EmailAlerts;
        private string _IORCode;
        private PackageLevelSpecialServices _PackageLevelSpecialServices;
        private ShipmentSpecialServices _ShipmentSpecialServices;
        private bool _LTLBillToAccount;
        private ObservableCollection<SmartPostEndorsementTypes> _SmartPostAddressServices;
        private ObservableCollection<ReturnType> _ReturnTypes;
        private ShipmentHistorySearch _ShippingHistoryCriteria;
        private HoldFileSearch _HoldFileSearchCriteria;
        private ObservableCollection<LANNEVELPackage> _Packages;
        private Sender _CurrentSender;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread pool thread unless a
        /// SynchronizingObject is set, so any handler work that touches WPF objects has to go
        /// through the dispatcher.
        /// </summary>
        private System.Timers.Timer _timer;
        private RelayCommand _DeleteHistoryItemCommand;
        private RelayCommand _AddHistoryItemCommand;
        private RelayCommand _ConfirmHistoryItemCommand;
        private bool _PrintAsYouGoLANNEVEL;
        private bool _ShipmentBeingProcessed;
        private RelayCommand _ShipCommand;
        private RelayCommand _AddressCheckerReturnsCommand;
        private RelayCommand _RepeatCommand;
        /// <summary>
        /// As a const, the value is fixed at compile time and copied into every place that uses it.
        /// </summary>
        private const string IntegrationKeyWord = "Integration";
        private bool _BatchProgressBarVisible;
        private string _BatchProgressBarMessage;
        private string _BatchProcessingGUID;
        private string _BatchProcessingGUIDLink;
        private RelayCommand _CancelBatchCommand;
        private bool _CityStZipCheckOK;
        private bool _CityStateZipCheckEnabled;
        private RelayCommand _EditDocumentCommand;        
        private Sender _LTLShippingAddress;
        private RelayCommand _LTLBillingAddressCommand;
        private RelayCommand _OnCheckedCommand;
        private RelayCommand _SpecialServiceCommand;
        private bool _HoldFileEnabled;
        private RelayCommand _SaveShipmentLookupCommand;
        private RelayCommand _CreateIORCommand;
        private RelayCommand _AddressBookCommand;
        private RelayCommand _IntegrationAddressBookCommand;
        private string _CurrentAddressIntegrationName;
        private bool _AddressBookVisible;
        private bool _IntegrationVisible;
        /// <summary>
        /// _Statez is a plain List, while _States two lines below is an ObservableCollection of the
        /// same State type; only the latter notifies a bound view when its contents change.
        /// </summary>
        private List<State> _Statez;
        private List<Country> _Countries;
        private ObservableCollection<State> _States;
        private bool _StateEditable;
        /// <summary>
        /// Nullable, so a package count that has not been entered is null rather than zero.
        /// </summary>
        private int? _NumberOfPackages;
        private bool _IdenticalPackages;
        private List<ReferenceItem> _referenceDatabase;
        /// <summary>
        /// Nullable, so an empty weight stays null; a weight of 0.0 is a separate, real value.
        /// </summary>
        private double? _Weight;
        private WeightType _WeightType;
        private Dimensions _Dimensions;
        /// <summary>
        /// A DateTime field defaults to DateTime.MinValue, not today, so the ship date holds that
        /// minimum until it is assigned; _HistoryShipDate behaves the same way.
        /// </summary>
        private DateTime _ShipDate;
        private Money _DeclaredValue;
        private string _CurrentFSMSName;
        private Dimensions _SelectedDimensionItemReturn;
        private Dimensions _SelectedDimensionItem;
        private Boxes _SelectedBoxItem;
        private Boxes _SelectedBoxItemLTL;
        private Boxes _SelectedBoxItemReturn;
        private bool _PrintPackagesAsAdded;        
        private string _DateForegroundColor;
        private ServiceType _ServiceType;
        /// <summary>
        /// Typed as System.Enum, so it can hold a boxed value of any enum type; _PackageTypes is
        /// likewise a collection of Enum and may mix values from different enum types.
        /// </summary>
        private Enum _PackageType;
        private bool _UpdateAddressBook;
        private bool _UpdateAddressBookReturns;
        private string _Reference;
        private string _PONumber;
        private string _InvoiceNumber;
        private string _Department;
        private bool _AccountNumberVisible;
        private string _AccountNumber;
        private string _DisplayedReturnAddress;
        private CustomLabel _CustomLabel;
        private CustomDocTab _CustomDocTab;
        private PaymentTypes _PaymentType;
        private SmartPost _SmartPost;
        private bool _DimensionsVisible;
        private bool _IORCodeVisible;
        /// <summary>
        /// Third-party accounts are held three ways: this List of ThirdPartyAccount objects, the
        /// string collection _ThirdPartyAccounts and the ObservableCollection _Accounts, each
        /// assigned independently.
        /// </summary>
        private List<ThirdPartyAccount> _ThirdPartyAccountList;
        private ObservableCollection<string> _ThirdPartyAccounts;
        private ObservableCollection<ImageItem> _SignatureImages; 
        private ObservableCollection<ImageItem> _LetterheadImages;
        private ObservableCollection<string> _References;
        private ObservableCollection<string> _PONumbers;
        private ObservableCollection<string> _InvoiceNumbers;
        private ObservableCollection<string> _Departments;
        private ObservableCollection<Dimensions> _DimensionList;
        private ObservableCollection<ThirdPartyAccount> _Accounts;
        private ObservableCollection<ServiceType> _Services;
        private ObservableCollection<Enum> _PackageTypes;
        private ObservableCollection<WeightType> _WeightTypes;
        private ObservableCollection<DimensionMeasurementType> _DimensionTypes;
        private ObservableCollection<CurrencyOptions> _DeclaredValueCurrencyTypes;
        private ObservableCollection<PaymentTypes> _PaymentTypes;
        private ObservableCollection<DutyTaxPaymentTypes> _InternationalPaymentTypes;
        private string _DisplayedSenderAddress;
        private string _DisplayedLTLSenderAddress;
        private string _DisplayedLTLBillingAddress;
        private string _LTLAccountNumber;
        private bool _LTLPackagingEnabled;
        private bool _LTLFreightBoxShipment;
        private ObservableCollection<TaxIDType> _TaxIDTypes;
        private ObservableCollection<TermsOfSale> _TermsOfSaleTypes;
        private ObservableCollection<CIPurposeOfShipment> _PurposeOfShipmentTypes;
        private ObservableCollection<CIMiscellaneousCharges> _MiscChargeType;
        private string _SelectedAddressCode;
        private ObservableCollection<UnitOfMeasure> _UnitsOfMeasureTypes;
        private ObservableCollection<AESFilingTypes> _AESFilingTypes;
        private ObservableCollection<FTRExemptionTypes> _FTRExeptionTypes;
        private ObservableCollection<InternationalDocumentDescriptions> _DocumentTypes;
        private ObservableCollection<NAFTARoles> _NAFTARoles;
        private ServiceType _LTLServiceType;
        private string _DeclaredValueName;
        private string _WeightName;        
        private bool _LANNEVELEnabled;
        private string _TotalWeight;
        private string _TotalDV;
        private HoldFileShipment _SelectedHoldFileItem;
        private string _SelectedHoldFileID;
        private string _SelectedHoldFileReturnsID;
        private string _SelectedHoldFileLTLID;
        private HoldFileShipment _SelectedHoldFileItemReturn;
        private HoldFileShipment _SelectedHoldFileItemLTL;
        private string _SelectedAddressCodeReturns;
        private List<Sender> _Senders;
        /// <summary>
        /// Senders and return addresses are separate lists of the same Sender type, and
        /// _AlternateReturnAddress holds a single Sender on its own.
        /// </summary>
        private List<Sender> _ReturnAddresses;        
        private Sender _AlternateReturnAddress;
        private SpecialServicesVisibility _AllowedSpecialServices;
        private ObservableCollection<LTLLineItem> _LTLItemsList;
        private ObservableCollection<Boxes> _BoxList;
        private ObservableCollection<string> _RMANumbers;
        private string _CurrentAddressIntegrationNameReturns;
        private string _LTLPONumber;
        private string _ReferenceReturn;
        private string _PONumberReturn;
        private string _InvoiceNumberReturn;
        private string _DepartmentReturn;
        private string _RMAReturn;
        private bool _HoldFileVisible;
        /// <summary>
        /// The name is used as it stands. This collection of State is distinct from _States, so the
        /// returns screen can hold its own state list.
        /// </summary>
        private ObservableCollection<State> _ReturnStatues;
        private bool _LANNEVELAllowed;
        private ObservableCollection<SignatureTypes> _SignatureOptions;
        /// <summary>
        /// The per-tab enabled flags all start false, so every tab counts as disabled until its
        /// flag is set.
        /// </summary>
        private bool _TabCommoditiesEnabled;
        private bool _TabCustomsEnabled;
        private bool _TabDocumentsEnabled;
        private bool _TabShipEnabled;
        private bool _TabLTLEnabled;
        private bool _TabReturnsEnabled;
        private bool _TabHistoryEnabled;
        private bool _TabBatchEnabled;
        private bool _InternationalDocuments;
        private bool _InternationalCommodities;
        private bool _StandardRate;
        private bool _OneRate;
        private bool _OneRateEnabled;
        private bool _OneRateVisible;
        private string _DutiesTaxesAccountNumber;
        private DutyTaxPaymentTypes _InternationalPaymentType;
        private bool _InternationalAccontNumberVisible;
        /// <summary>
        /// Fully qualified because both PriraVik.BusinessObjects and PriraVik.Desktop.Shipping.Models
        /// are imported and each declares a Commodity type. This field is the Models type, while
        /// _Commodities holds the BusinessObjects type.
        /// </summary>
        private PriraVik.Desktop.Shipping.Models.Commodity _CurrentCommodity;
        private Returns _ReturnItem;
        private RelayCommand _IntegrationAddressBookReturnCommand;
        private bool _ReturnAddressBookVisible;
        private bool _ReturnHoldFileVisible;        
        private bool _ReturnIntegrationVisible;
        private RelayCommand _IntegrationAddressBookLTLCommand;
        private string _CurrentAddressIntegrationNameLTL;
        private bool _LTLHoldFileEnabled;
        private bool _LTLAddressBookVisible;
        private bool _LTLHoldFileVisible;
        private bool _LTLIntegrationVisible;
        /// <summary>
        /// Unlike the bool visibility flags around it, _LTLTabVisible and _ScreenLocksTabVisible
        /// are strings, so their values are text rather than true or false.
        /// </summary>
        private string _LTLTabVisible;
        private string _ScreenLocksTabVisible;
        /// <summary>
        /// Hold file combo lists are separate for the standard, LTL and returns screens, matching
        /// the three separate ID collections and selected items.
        /// </summary>
        private ObservableCollection<HoldFileShipment> _HoldFileComboList;
        private ObservableCollection<HoldFileShipment> _HoldFileComboListLTL;
        private ObservableCollection<HoldFileShipment> _HoldFileComboListReturns; 
        private RelayCommand _AddressBookReturnsCommand;
        private RelayCommand _AddressBookLTLCommand;
        private bool _InternationalVisible;
        private bool _AddCommodityToDatabase;
        private RelayCommand _CommodityAddCommand;
        private RelayCommand _LTLLineItemDeleteCommand;
        private RelayCommand _LTLLineItemEditCommand;
        private RelayCommand _CommodityDeleteCommand;
        private RelayCommand _CommodityEditCommand;
        private RelayCommand _AddressCheckerCommand;
        private RelayCommand _LANNEVELFormReturnsCommand;
        private RelayCommand _LANNEVELFormCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Holds PriraVik.BusinessObjects.Commodity, which is a different type from
        /// _CurrentCommodity. Moving data between the two needs an explicit copy.
        /// </summary>
        private List<PriraVik.BusinessObjects.Commodity> _Commodities;
        private ObservableCollection<SmartPostHub> _SmartPostHubs;
        private ObservableCollection<string> _IORFacilityCodes;
        private string _IORFacilityCode;
        private ImageItem _EmptyImage;
        private string _SelectedCommodityCode;
        private string _SelectedLTLLineItemID;
        private International _International;
        private ObservableCollection<Profile> _ShippingProfiles;
        private Profile _ShippingProfile;
        private IProfileSettingsService _ProfileService;
        private List<ProfileItem> _ShippingProfileItems;
        private ShipScreenFocus _ShipScreenFocusManager;        
        private bool _AddressCheckerVisible;
        private bool _TrackingVisible;
        private string _CurrentShipmentID;        
        private bool _AddPackageFromShippingHistory;
        /// <summary>
        /// The integration ID is tracked separately for the standard, LTL and returns screens, so a
        /// value set on one screen does not carry over to another.
        /// </summary>
        private string _IntegrationID;
        private string _IntegrationIDLTL;
        private string _IntegrationIDReturns;
        private ObservableCollection<ShipmentWriteBackInformation> _ShippingHistory;
        private ShipmentWriteBackInformation _SelectedHistoryItem;
        private ObservableCollection<HoldFileShipment> _HoldFileGridList;
        /// <summary>
        /// Hold file and history record totals are ints, so they read zero until a search sets
        /// them.
        /// </summary>
        private int _HoldFileTotalRecords;        
        private RelayCommand _HistorySearchCommand;
        private RelayCommand _HoldFileSearchCommand;
        private RelayCommand _DeleteHoldFileCommand;
        private RelayCommand _ShipHoldFileItemCommand;
        private RelayCommand _EditHoldFileItemCommand;
        private RelayCommand _DuplicateHoldFileItemCommand;
        private RelayCommand _StatusHoldFileItemCommand;
        private RelayCommand _DeleteHoldFileItemCommand;
        /// <summary>
        /// Loading flags for history and the hold file are separate bools, so one load can be in
        /// progress while the other is not.
        /// </summary>
        private bool _LoadingShipmentHistory;
        private bool _LoadingHoldFile;
        private bool _SearchHistoryOnTabSelected;
        private int _TotalRecords;
        private ObservableCollection<B13AFilingOptions> _B13AFilingOptions;
        private B13AFilingOptions _B13AFilingOption;
        private string _ExportStatementData;
        private string _CanadianExportPermit;
        private bool _CanadianExport;
        private bool _TabBatchSelected;
        private RelayCommand _EditBatchCommand;
        private RelayCommand _RunBatchCommand;
        private string _ReadWeight;
        private RelayCommand _EditOpenShipmentCommand;
        private bool _SmartPostSupported;
        private bool _UseIPDPortRouting;
        private DateTime _HistoryShipDate;
        private SearchType _HistorySearchType;
        private DatabasesType _HistoryDatabaseType;
        private HistoryShipmentStatusTypes _HistoryShipmentStatus;
        private bool _ScaleEnabled;
        /// <summary>
        /// Fully qualified because System.Windows.Threading is not imported. A DispatcherTimer
        /// raises Tick on the thread of its dispatcher, unlike the System.Timers.Timer in _timer.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _scaleTimer;
        /// <summary>
        /// The flags for the standard and returns screens are separate, so marking a typed-in
        /// weight on one screen does not affect scale reads on the other.
        /// </summary>
        private bool _WeightManuallyTypedInIgnoreScaleRead;
        private bool _WeightManuallyTypedInIgnoreScaleReadReturns;
        private RelayCommand _WeightKeyPressedCommand;
        private string _CustomerReferenceLabelText;
        private string _PurchaseOrderNumberLabelText;
        private string _InvoiceNumberLabelText;
        private string _DepartmentNotesLabelText;
        private string _RMANumberLabelText;
        private string _ExtendedKeysLabelText;
        /// <summary>
        /// Like _VisibilityExtendedKeysLink below, this is held as a string rather than a bool.
        /// </summary>
        private string _VisibilityCustomLabelsLink;
        
        private string _ReadWeightReturns;
        private bool _LabelDriveFilePrinting;
        private string _VisibilityExtendedKeysLink;
        private bool _FIMSAllowed;
        private FIMS _FIMS;
        /// <summary>
        /// Fully qualified because the Enums namespace is not imported, while
        /// PriraVik.BusinessObjects.Shipping, which is imported, does not bring in its nested
        /// namespaces.
        /// </summary>
        private ObservableCollection<PriraVik.BusinessObjects.Shipping.Enums.FIMS_Declaration> _FIMSDeclarations;
        /// <summary>
        /// This is a property despite the field-style name. It has only a getter returning a
        /// literal, so every read yields the same string and it cannot be reassigned.
        /// </summary>
        private string _ModuleGUID { get { return "389CF5CA-434F-4B22-96D1-F85C2D7516DB"; } }

        #endregion private

        /// <summary>
        /// this is the model reference for the Event aggregrator
        /// </summary>
        private IEventAggregator _EventAggregator { get { return _eventaggregator; } }
    }
}
