using International = PriraVik.Desktop.Shipping.Models.International;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Shipping.Models;
using PriraVik.Shipping.Integration;
using Dimensions = PriraVik.BusinessObjects.Shipping.Dimensions;
using Money = PriraVik.BusinessObjects.Shipping.Money;
using Recipient = PriraVik.Shipping.Integration.Recipient;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// The screen's bound properties over the fields that ShippingViewModel.cs declares: each
    /// returns its field and raises PropertyChanged when set.
    /// </summary>
    public partial class ShippingViewModel
    {
        public ObservableCollection<ThirdPartyAccount> Accounts
        {
            get { return _Accounts; }
            set { _Accounts = value; OnPropertyChanged("Accounts"); }
        }

        public ObservableCollection<string> AddressBookIDs
        {
            get { return _AddressBookIDs; }
            set { _AddressBookIDs = value; OnPropertyChanged("AddressBookIDs"); }
        }

        public bool AddressBookVisible
        {
            get { return _AddressBookVisible; }
            set { _AddressBookVisible = value; OnPropertyChanged("AddressBookVisible"); }
        }

        public string BatchFromHoldButtonText
        {
            get { return _BatchFromHoldButtonText; }
            set { _BatchFromHoldButtonText = value; OnPropertyChanged("BatchFromHoldButtonText"); }
        }

        public bool BatchFromHoldProcessing
        {
            get { return _BatchFromHoldProcessing; }
            set { _BatchFromHoldProcessing = value; OnPropertyChanged("BatchFromHoldProcessing"); }
        }

        public ObservableCollection<Boxes> BoxList
        {
            get { return _BoxList; }
            set { _BoxList = value; OnPropertyChanged("BoxList"); }
        }

        public List<City> CityNames
        {
            get { return _CityNames; }
            set { _CityNames = value; OnPropertyChanged("CityNames"); }
        }

        public bool CityProviderAvailable
        {
            get { return _CityProviderAvailable; }
            set { _CityProviderAvailable = value; OnPropertyChanged("CityProviderAvailable"); }
        }

        public bool CityStZipCheckOK
        {
            get { return _CityStZipCheckOK; }
            set { _CityStZipCheckOK = value; OnPropertyChanged("CityStZipCheckOK"); }
        }

        public bool CityStateZipCheckEnabled
        {
            get { return _CityStateZipCheckEnabled; }
            set { _CityStateZipCheckEnabled = value; OnPropertyChanged("CityStateZipCheckEnabled"); }
        }

        public List<Country> Countries
        {
            get { return _Countries; }
            set { _Countries = value; OnPropertyChanged("Countries"); }
        }

        /// <summary>The order number typed in the integration ID field or imported; the ship writes it back.</summary>
        public string IntegrationID
        {
            get { return _IntegrationID; }
            set { _IntegrationID = value; OnPropertyChanged("IntegrationID"); }
        }

        public string CurrentAddressIntegrationNameLTL
        {
            get { return _CurrentAddressIntegrationNameLTL; }
            set { _CurrentAddressIntegrationNameLTL = value; OnPropertyChanged("CurrentAddressIntegrationNameLTL"); }
        }

        public string CurrentAddressIntegrationNameReturns
        {
            get { return _CurrentAddressIntegrationNameReturns; }
            set { _CurrentAddressIntegrationNameReturns = value; OnPropertyChanged("CurrentAddressIntegrationNameReturns"); }
        }

        public Sender CurrentSender
        {
            get { return _CurrentSender; }
            set { _CurrentSender = value; OnPropertyChanged("CurrentSender"); }
        }

        public string CustomerReferenceLabelText
        {
            get { return _CustomerReferenceLabelText; }
            set { _CustomerReferenceLabelText = value; OnPropertyChanged("CustomerReferenceLabelText"); }
        }

        // The Ship tab's reference fields, which the shipment's package carries (the department
        // reference goes on the sender).
        public string Reference { get { return _Reference; } set { _Reference = value; OnPropertyChanged("Reference"); } }
        public string PONumber { get { return _PONumber; } set { _PONumber = value; OnPropertyChanged("PONumber"); } }
        public string InvoiceNumber { get { return _InvoiceNumber; } set { _InvoiceNumber = value; OnPropertyChanged("InvoiceNumber"); } }
        public string Department { get { return _Department; } set { _Department = value; OnPropertyChanged("Department"); } }

        // The Returns tab's reference fields, which the return carries.
        public string ReferenceReturn { get { return _ReferenceReturn; } set { _ReferenceReturn = value; OnPropertyChanged("ReferenceReturn"); } }
        public string PONumberReturn { get { return _PONumberReturn; } set { _PONumberReturn = value; OnPropertyChanged("PONumberReturn"); } }
        public string InvoiceNumberReturn { get { return _InvoiceNumberReturn; } set { _InvoiceNumberReturn = value; OnPropertyChanged("InvoiceNumberReturn"); } }
        public string RMAReturn { get { return _RMAReturn; } set { _RMAReturn = value; OnPropertyChanged("RMAReturn"); } }

        /// <summary>The recipient is written to the address book once shipped.</summary>
        public bool UpdateAddressBook { get { return _UpdateAddressBook; } set { _UpdateAddressBook = value; OnPropertyChanged("UpdateAddressBook"); } }

        public string DateForegroundColor
        {
            get { return _DateForegroundColor; }
            set { _DateForegroundColor = value; OnPropertyChanged("DateForegroundColor"); }
        }

        public string DepartmentNotesLabelText
        {
            get { return _DepartmentNotesLabelText; }
            set { _DepartmentNotesLabelText = value; OnPropertyChanged("DepartmentNotesLabelText"); }
        }

        public ObservableCollection<string> Departments
        {
            get { return _Departments; }
            set { _Departments = value; OnPropertyChanged("Departments"); }
        }

        public Dimensions Dimensions
        {
            get { return _Dimensions; }
            set { _Dimensions = value; OnPropertyChanged("Dimensions"); }
        }

        public ObservableCollection<Dimensions> DimensionList
        {
            get { return _DimensionList; }
            set { _DimensionList = value; OnPropertyChanged("DimensionList"); }
        }

        /// <summary>A saved size picked from the dimensions list becomes the package's dimensions.</summary>
        public Dimensions SelectedDimensionItem
        {
            get { return _SelectedDimensionItem; }
            set { _SelectedDimensionItem = value; OnPropertyChanged("SelectedDimensionItem"); if (value != null) Dimensions = value.CloneObject(); }
        }

        public ObservableCollection<PriraVik.BusinessObjects.Shipping.DimensionMeasurementType> DimensionTypes
        {
            get { return _DimensionTypes; }
            set { _DimensionTypes = value; OnPropertyChanged("DimensionTypes"); }
        }

        public string DisplayedSenderAddressHeader
        {
            get { return _DisplayedSenderAddressHeader; }
            set { _DisplayedSenderAddressHeader = value; OnPropertyChanged("DisplayedSenderAddressHeader"); }
        }

        public string DutiesTaxesAccountNumber
        {
            get { return _DutiesTaxesAccountNumber; }
            set { _DutiesTaxesAccountNumber = value; OnPropertyChanged("DutiesTaxesAccountNumber"); }
        }

        /// <summary>Who pays an international shipment's duties and taxes, and its choices.</summary>
        public DutyTaxPaymentTypes InternationalPaymentType
        {
            get { return _InternationalPaymentType; }
            set { _InternationalPaymentType = value; OnPropertyChanged("InternationalPaymentType"); }
        }

        public ObservableCollection<DutyTaxPaymentTypes> InternationalPaymentTypes
        {
            get { return _InternationalPaymentTypes; }
            set { _InternationalPaymentTypes = value; OnPropertyChanged("InternationalPaymentTypes"); }
        }

        public string ExtendedKeysLabelText
        {
            get { return _ExtendedKeysLabelText; }
            set { _ExtendedKeysLabelText = value; OnPropertyChanged("ExtendedKeysLabelText"); }
        }

        public bool FIMSAllowed
        {
            get { return _FIMSAllowed; }
            set { _FIMSAllowed = value; OnPropertyChanged("FIMSAllowed"); }
        }

        public ObservableCollection<PriraVik.BusinessObjects.Shipping.Enums.FIMS_Declaration> FIMSDeclarations
        {
            get { return _FIMSDeclarations; }
            set { _FIMSDeclarations = value; OnPropertyChanged("FIMSDeclarations"); }
        }

        public ObservableCollection<HoldFileShipment> HoldFileGridList
        {
            get { return _HoldFileGridList; }
            set { _HoldFileGridList = value; OnPropertyChanged("HoldFileGridList"); }
        }

        public ObservableCollection<string> HoldFileIDs
        {
            get { return _HoldFileIDs; }
            set { _HoldFileIDs = value; OnPropertyChanged("HoldFileIDs"); }
        }

        public ObservableCollection<string> HoldFileLTLIDs
        {
            get { return _HoldFileLTLIDs; }
            set { _HoldFileLTLIDs = value; OnPropertyChanged("HoldFileLTLIDs"); }
        }

        public ObservableCollection<string> HoldFileReturnsIDs
        {
            get { return _HoldFileReturnsIDs; }
            set { _HoldFileReturnsIDs = value; OnPropertyChanged("HoldFileReturnsIDs"); }
        }

        public ExtendedInformation IntegrationExtendedInformation
        {
            get { return _IntegrationExtendedInformation; }
            set { _IntegrationExtendedInformation = value; OnPropertyChanged("IntegrationExtendedInformation"); }
        }

        public bool IntegrationVisible
        {
            get { return _IntegrationVisible; }
            set { _IntegrationVisible = value; OnPropertyChanged("IntegrationVisible"); }
        }

        public bool InternationalCommodities
        {
            get { return _InternationalCommodities; }
            set { _InternationalCommodities = value; OnPropertyChanged("InternationalCommodities"); }
        }

        public string InvoiceNumberLabelText
        {
            get { return _InvoiceNumberLabelText; }
            set { _InvoiceNumberLabelText = value; OnPropertyChanged("InvoiceNumberLabelText"); }
        }

        public ObservableCollection<string> InvoiceNumbers
        {
            get { return _InvoiceNumbers; }
            set { _InvoiceNumbers = value; OnPropertyChanged("InvoiceNumbers"); }
        }

        public bool LANNEVELAllowed
        {
            get { return _LANNEVELAllowed; }
            set { _LANNEVELAllowed = value; OnPropertyChanged("LANNEVELAllowed"); }
        }

        public string LTLAccountNumber
        {
            get { return _LTLAccountNumber; }
            set { _LTLAccountNumber = value; OnPropertyChanged("LTLAccountNumber"); }
        }

        public string LTLBOLNumber
        {
            get { return _LTLBOLNumber; }
            set { _LTLBOLNumber = value; OnPropertyChanged("LTLBOLNumber"); }
        }

        public int LTLBOLNumberOfCopies
        {
            get { return _LTLBOLNumberOfCopies; }
            set { _LTLBOLNumberOfCopies = value; OnPropertyChanged("LTLBOLNumberOfCopies"); }
        }

        public LTLBOLFormat LTLBOLType
        {
            get { return _LTLBOLType; }
            set { _LTLBOLType = value; OnPropertyChanged("LTLBOLType"); }
        }

        public decimal? LTLDeclaredValue
        {
            get { return _LTLDeclaredValue; }
            set { _LTLDeclaredValue = value; OnPropertyChanged("LTLDeclaredValue"); }
        }

        public string LTLDeclaredValueUnits
        {
            get { return _LTLDeclaredValueUnits; }
            set { _LTLDeclaredValueUnits = value; OnPropertyChanged("LTLDeclaredValueUnits"); }
        }

        public decimal? LTLExcessLiabilityAmount
        {
            get { return _LTLExcessLiabilityAmount; }
            set { _LTLExcessLiabilityAmount = value; OnPropertyChanged("LTLExcessLiabilityAmount"); }
        }

        public bool LTLIntegrationVisible
        {
            get { return _LTLIntegrationVisible; }
            set { _LTLIntegrationVisible = value; OnPropertyChanged("LTLIntegrationVisible"); }
        }

        public ObservableCollection<LTLLineItem> LTLItemsList
        {
            get { return _LTLItemsList; }
            set { _LTLItemsList = value; OnPropertyChanged("LTLItemsList"); }
        }

        public int LTLLabelNumberOfCopies
        {
            get { return _LTLLabelNumberOfCopies; }
            set { _LTLLabelNumberOfCopies = value; OnPropertyChanged("LTLLabelNumberOfCopies"); }
        }

        public ObservableCollection<LTLLineItem> LTLLineItems
        {
            get { return _LTLLineItems; }
            set { _LTLLineItems = value; OnPropertyChanged("LTLLineItems"); }
        }

        public bool LTLPackagingEnabled
        {
            get { return _LTLPackagingEnabled; }
            set { _LTLPackagingEnabled = value; OnPropertyChanged("LTLPackagingEnabled"); }
        }

        public PaymentTypesLTL LTLPaymentType
        {
            get { return _LTLPaymentType; }
            set { _LTLPaymentType = value; OnPropertyChanged("LTLPaymentType"); }
        }

        public FreightPayorRoleType LTLPayorRoleType
        {
            get { return _LTLPayorRoleType; }
            set { _LTLPayorRoleType = value; OnPropertyChanged("LTLPayorRoleType"); }
        }

        public ObservableCollection<ServiceType> LTLServiceTypes
        {
            get { return _LTLServiceTypes; }
            set { _LTLServiceTypes = value; OnPropertyChanged("LTLServiceTypes"); }
        }

        public string LTLShipperNumber1
        {
            get { return _LTLShipperNumber1; }
            set { _LTLShipperNumber1 = value; OnPropertyChanged("LTLShipperNumber1"); }
        }

        public string LTLShipperNumber2
        {
            get { return _LTLShipperNumber2; }
            set { _LTLShipperNumber2 = value; OnPropertyChanged("LTLShipperNumber2"); }
        }

        public string LTLTabVisible
        {
            get { return _LTLTabVisible; }
            set { _LTLTabVisible = value; OnPropertyChanged("LTLTabVisible"); }
        }

        public int LTLTotalHandlingUnits
        {
            get { return _LTLTotalHandlingUnits; }
            set { _LTLTotalHandlingUnits = value; OnPropertyChanged("LTLTotalHandlingUnits"); }
        }

        public ObservableCollection<ImageItem> LetterheadImages
        {
            get { return _LetterheadImages; }
            set { _LetterheadImages = value; OnPropertyChanged("LetterheadImages"); }
        }

        public bool OneRateEnabled
        {
            get { return _OneRateEnabled; }
            set { _OneRateEnabled = value; OnPropertyChanged("OneRateEnabled"); }
        }

        public ObservableCollection<string> PONumbers
        {
            get { return _PONumbers; }
            set { _PONumbers = value; OnPropertyChanged("PONumbers"); }
        }

        public string PurchaseOrderNumberLabelText
        {
            get { return _PurchaseOrderNumberLabelText; }
            set { _PurchaseOrderNumberLabelText = value; OnPropertyChanged("PurchaseOrderNumberLabelText"); }
        }

        public string RMANumberLabelText
        {
            get { return _RMANumberLabelText; }
            set { _RMANumberLabelText = value; OnPropertyChanged("RMANumberLabelText"); }
        }

        public ObservableCollection<string> RMANumbers
        {
            get { return _RMANumbers; }
            set { _RMANumbers = value; OnPropertyChanged("RMANumbers"); }
        }

        public Recipient Recipient
        {
            get { return _Recipient; }
            set { _Recipient = value; OnPropertyChanged("Recipient"); }
        }

        public bool ReturnIntegrationVisible
        {
            get { return _ReturnIntegrationVisible; }
            set { _ReturnIntegrationVisible = value; OnPropertyChanged("ReturnIntegrationVisible"); }
        }

        public Returns ReturnItem
        {
            get { return _ReturnItem; }
            set { _ReturnItem = value; OnPropertyChanged("ReturnItem"); }
        }

        public string ScreenLocksTabVisible
        {
            get { return _ScreenLocksTabVisible; }
            set { _ScreenLocksTabVisible = value; OnPropertyChanged("ScreenLocksTabVisible"); }
        }

        public bool SearchHistoryOnTabSelected
        {
            get { return _SearchHistoryOnTabSelected; }
            set { _SearchHistoryOnTabSelected = value; OnPropertyChanged("SearchHistoryOnTabSelected"); }
        }

        public ObservableCollection<BatchItem> Batches
        {
            get { return _Batches; }
            set { _Batches = value; OnPropertyChanged("Batches"); }
        }

        public BatchItem SelectedBatch
        {
            get { return _SelectedBatch; }
            set { _SelectedBatch = value; OnPropertyChanged("SelectedBatch"); }
        }

        public DateTime ShipDate
        {
            get { return _ShipDate; }
            set { _ShipDate = value; OnPropertyChanged("ShipDate"); }
        }

        public ShipScreenFocus ShipScreenFocusManager
        {
            get { return _ShipScreenFocusManager; }
            set { _ShipScreenFocusManager = value; OnPropertyChanged("ShipScreenFocusManager"); }
        }

        public ObservableCollection<ImageItem> SignatureImages
        {
            get { return _SignatureImages; }
            set { _SignatureImages = value; OnPropertyChanged("SignatureImages"); }
        }

        public bool SmartPostSupported
        {
            get { return _SmartPostSupported; }
            set { _SmartPostSupported = value; OnPropertyChanged("SmartPostSupported"); }
        }

        public ObservableCollection<State> States
        {
            get { return _States; }
            set { _States = value; OnPropertyChanged("States"); }
        }

        public bool TabBatchEnabled
        {
            get { return _TabBatchEnabled; }
            set { _TabBatchEnabled = value; OnPropertyChanged("TabBatchEnabled"); }
        }

        public bool TabBatchSelected
        {
            get { return _TabBatchSelected; }
            set { _TabBatchSelected = value; OnPropertyChanged("TabBatchSelected"); }
        }

        public bool TabHistoryEnabled
        {
            get { return _TabHistoryEnabled; }
            set { _TabHistoryEnabled = value; OnPropertyChanged("TabHistoryEnabled"); }
        }

        public bool TabLTLEnabled
        {
            get { return _TabLTLEnabled; }
            set { _TabLTLEnabled = value; OnPropertyChanged("TabLTLEnabled"); }
        }

        public bool TabLTLSelected
        {
            get { return _TabLTLSelected; }
            set { _TabLTLSelected = value; OnPropertyChanged("TabLTLSelected"); }
        }

        public bool TabReturnsEnabled
        {
            get { return _TabReturnsEnabled; }
            set { _TabReturnsEnabled = value; OnPropertyChanged("TabReturnsEnabled"); }
        }

        public bool TabReturnsSelected
        {
            get { return _TabReturnsSelected; }
            set { _TabReturnsSelected = value; OnPropertyChanged("TabReturnsSelected"); }
        }

        public bool TabShipEnabled
        {
            get { return _TabShipEnabled; }
            set { _TabShipEnabled = value; OnPropertyChanged("TabShipEnabled"); }
        }

        public bool TabShippingSelected
        {
            get { return _TabShippingSelected; }
            set { _TabShippingSelected = value; OnPropertyChanged("TabShippingSelected"); }
        }

        public string VisibilityCustomLabelsLink
        {
            get { return _VisibilityCustomLabelsLink; }
            set { _VisibilityCustomLabelsLink = value; OnPropertyChanged("VisibilityCustomLabelsLink"); }
        }

        public string VisibilityExtendedKeysLink
        {
            get { return _VisibilityExtendedKeysLink; }
            set { _VisibilityExtendedKeysLink = value; OnPropertyChanged("VisibilityExtendedKeysLink"); }
        }

            public ObservableCollection<BatchSuccess> BatchSuccess
        {
            get { return _BatchSuccess; }
            set { _BatchSuccess = value; OnPropertyChanged("BatchSuccess"); }
        }

        public CustomDocTab CustomDocTab
        {
            get { return _CustomDocTab; }
            set { _CustomDocTab = value; OnPropertyChanged("CustomDocTab"); }
        }

        public CustomLabel CustomLabel
        {
            get { return _CustomLabel; }
            set { _CustomLabel = value; OnPropertyChanged("CustomLabel"); }
        }

        public FIMS FIMS
        {
            get { return _FIMS; }
            set { _FIMS = value; OnPropertyChanged("FIMS"); }
        }

        public International International
        {
            get { return _International; }
            set { _International = value; OnPropertyChanged("International"); }
        }

        public bool InternationalDocuments
        {
            get { return _InternationalDocuments; }
            set { _InternationalDocuments = value; OnPropertyChanged("InternationalDocuments"); }
        }

        public LTL LTL
        {
            get { return _LTL; }
            set { _LTL = value; OnPropertyChanged("LTL"); }
        }

        public LTLLineItem LTLLineItem
        {
            get { return _LTLLineItem; }
            set { _LTLLineItem = value; OnPropertyChanged("LTLLineItem"); }
        }

        public LTLPickup LTLPickup
        {
            get { return _LTLPickup; }
            set { _LTLPickup = value; OnPropertyChanged("LTLPickup"); }
        }

        public LTLSpecialServices LTLSpecialServices
        {
            get { return _LTLSpecialServices; }
            set { _LTLSpecialServices = value; OnPropertyChanged("LTLSpecialServices"); }
        }

        public LTLVolumeType LTLVolumeType
        {
            get { return _LTLVolumeType; }
            set { _LTLVolumeType = value; OnPropertyChanged("LTLVolumeType"); }
        }

        public ObservableCollection<LANNEVELPackage> Packages
        {
            get { return _Packages; }
            set { _Packages = value; OnPropertyChanged("Packages"); }
        }

        public ObservableCollection<string> References
        {
            get { return _References; }
            set { _References = value; OnPropertyChanged("References"); }
        }

        public ShipmentSpecialServices ShipmentSpecialServices
        {
            get { return _ShipmentSpecialServices; }
            set { _ShipmentSpecialServices = value; OnPropertyChanged("ShipmentSpecialServices"); }
        }

        public ObservableCollection<ShipmentTrackingNumbers> TrackingNumbers
        {
            get { return _TrackingNumbers; }
            set { _TrackingNumbers = value; OnPropertyChanged("TrackingNumbers"); }
        }

        public WeightType WeightType
        {
            get { return _WeightType; }
            set { _WeightType = value; OnPropertyChanged("WeightType"); }
        }

        public ObservableCollection<WeightType> WeightTypes
        {
            get { return _WeightTypes; }
            set { _WeightTypes = value; OnPropertyChanged("WeightTypes"); }
        }

        // The history criteria field and the return states field are declared under other names.
        public ShipmentHistorySearch ShippingHistorySearchCriteria
        {
            get { return _ShippingHistoryCriteria; }
            set { _ShippingHistoryCriteria = value; OnPropertyChanged("ShippingHistorySearchCriteria"); }
        }

        public HoldFileSearch HoldFileSearchCriteria
        {
            get { return _HoldFileSearchCriteria; }
            set { _HoldFileSearchCriteria = value; OnPropertyChanged("HoldFileSearchCriteria"); }
        }

        public ObservableCollection<State> ReturnStates
        {
            get { return _ReturnStatues; }
            set { _ReturnStatues = value; OnPropertyChanged("ReturnStates"); }
        }

        // The service, package type and payment the ship reads (BuildShipment), with their lists.
        public ServiceType ServiceType
        {
            get { return _ServiceType; }
            set { _ServiceType = value; OnPropertyChanged("ServiceType"); }
        }

        public Enum PackageType
        {
            get { return _PackageType; }
            set { _PackageType = value; OnPropertyChanged("PackageType"); }
        }

        public ObservableCollection<Enum> PackageTypes
        {
            get { return _PackageTypes; }
            set { _PackageTypes = value; OnPropertyChanged("PackageTypes"); }
        }

        public PaymentTypes PaymentType
        {
            get { return _PaymentType; }
            set { _PaymentType = value; OnPropertyChanged("PaymentType"); }
        }

        public ObservableCollection<PaymentTypes> PaymentTypes
        {
            get { return _PaymentTypes; }
            set { _PaymentTypes = value; OnPropertyChanged("PaymentTypes"); }
        }

        public string AccountNumber
        {
            get { return _AccountNumber; }
            set { _AccountNumber = value; OnPropertyChanged("AccountNumber"); }
        }

        public ServiceType LTLServiceType
        {
            get { return _LTLServiceType; }
            set { _LTLServiceType = value; OnPropertyChanged("LTLServiceType"); }
        }

        public List<PriraVik.BusinessObjects.Shipping.Enums.AmPm> AmPms { get { return _AmPms; } }

        // The choices of the commodity and freight line item fields.
        public Array UnitsOfMeasureTypes { get { return Enum.GetValues(typeof(UnitOfMeasure)); } }
        public Array LTLPackagingTypes { get { return PriraVik.BusinessObjects.Enums.EnumValues.Of(typeof(LTLPackaging)); } }
        public Array LTLNMFCClasses { get { return PriraVik.BusinessObjects.Enums.EnumValues.Of(typeof(LTLNMFCClassType)); } }
        // The choices of the commercial invoice and B13A fields of the documents tab.
        public Array TermsOfSaleTypes { get { return PriraVik.BusinessObjects.Enums.EnumValues.Of(typeof(TermsOfSale)); } }
        public Array PurposeTypes { get { return PriraVik.BusinessObjects.Enums.EnumValues.Of(typeof(CIPurposeOfShipment)); } }
        public Array MiscellaneousChargeTypes { get { return PriraVik.BusinessObjects.Enums.EnumValues.Of(typeof(CIMiscellaneousCharges)); } }
        public ObservableCollection<B13AFilingOptions> B13AFilingOptions
        {
            get { return _B13AFilingOptions ?? (_B13AFilingOptions = new ObservableCollection<B13AFilingOptions>((B13AFilingOptions[])PriraVik.BusinessObjects.Enums.EnumValues.Of(typeof(B13AFilingOptions)))); }
        }

        public B13AFilingOptions B13AFilingOption
        {
            get { return _B13AFilingOption; }
            set { _B13AFilingOption = value; OnPropertyChanged("B13AFilingOption"); }
        }

        public string ExportStatementData
        {
            get { return _ExportStatementData; }
            set { _ExportStatementData = value; OnPropertyChanged("ExportStatementData"); }
        }

        public string CanadianExportPermit
        {
            get { return _CanadianExportPermit; }
            set { _CanadianExportPermit = value; OnPropertyChanged("CanadianExportPermit"); }
        }
    }
}
