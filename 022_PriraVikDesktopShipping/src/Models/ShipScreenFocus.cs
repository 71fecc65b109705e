/*
 * Holds a large set of boolean flags, each exposed as a public property whose setter stores the
 * value and then passes that property's own name to the inherited OnPropertyChanged. The flags
 * carry no logic between them. Setting one never changes another, except where two properties read
 * and write the same backing field. Clear sets to false each flag it names, going through those
 * setters, so every reset also raises a notification. The constructor runs Clear once. Flags fall
 * into groups by name prefix (LTL_, Returns_, LANNEVEL_ and an unprefixed main set), and each
 * group keeps its own fields even where member names match.
 */
using PriraVik.BusinessObjects.Shipping;
namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Within this class, the only member used from BaseModel is OnPropertyChanged. There is no
    /// bulk setter other than Clear, so copying the state of one instance to another means reading
    /// and assigning each property in turn.
    /// </summary>
    public class ShipScreenFocus : BaseModel
    {

		/// <summary>
		/// Backs UploadETDEdit and is independent of _UploadETD further down. Clear resets
		/// UploadETD but never UploadETDEdit, so after a Clear the two can hold different values.
		/// </summary>
		private bool _UploadETDEdit;
		/// <summary>
		/// Backs the unprefixed HoldFileLookup. The LTL_ and Returns_ groups each have their own
		/// hold-file field, so setting or clearing one leaves the other two as they were.
		/// </summary>
		private bool _HoldFileLookup;
		/// <summary>
		/// The Returns_ fields that follow back the Returns_ region properties. They are declared
		/// in a different order from the properties, which has no effect because each field is read
		/// and written only by its own property.
		/// </summary>
		private bool _Returns_EmailMessage;
		/// <summary>
		/// Declared among the Returns_ fields, but it backs the unprefixed ConfirmEdit_Weight.
		/// Where a field is declared says nothing about which group its property belongs to.
		/// </summary>
		private bool _ConfirmEdit_Weight;
		private bool _Returns_AddressId;
		private bool _Returns_HoldFileLookup;
		private bool _Returns_IntegrationId;
		private bool _Returns_AddressVerificationButton;
		private bool _Returns_PostalCode;
		private bool _Returns_State;
		private bool _Returns_Phone;
		private bool _Returns_Country;
		private bool _Returns_Contact;
		private bool _Returns_Company;
		private bool _Returns_Address1;
		private bool _Returns_Address2;
		private bool _Returns_City;
		private bool _Returns_Residential;
		private bool _Returns_MailerID;
		private bool _Returns_Reference;
		private bool _Returns_PONumber;
		private bool _Returns_InvoiceNumber;
		private bool _Returns_Department;
		private bool _Returns_RMANumber;
		private bool _Returns_RecipientAddress;
		private bool _Returns_NumberOfPackages;
		private bool _Returns_IdenticalPackages;
		private bool _Returns_PackageWeight;
		private bool _Returns_WeightTypes;
		private bool _Returns_ServiceType;
		private bool _Returns_PackageType;
		private bool _Returns_Length;
		private bool _Returns_DimensionType;
		private bool _Returns_DimensionsDatabaseDropDown;
		private bool _Returns_DeclaredValueAmount;
		private bool _Returns_DeclaredValueCurrency;
		private bool _Returns_PaymentType;
		private bool _Returns_PaymentAccountNumber;
		private bool _Returns_ItemDescription;
		private bool _Returns_PickupDate;
		private bool _Returns_PickupInstructions;
		private bool _Returns_ReadyTime;
		private bool _Returns_CloseTime;
		private bool _Returns_EmailAddress;
		private bool _Returns_ExpireDate;
		private bool _Returns_EmailReturnMessage;
		private bool _Returns_MerchantPhoneNumber;
		private bool _Returns_Type;
		/// <summary>
		/// _B13AFilingOption, _ExportStatmentData and _CanadianExportPermit get no assignment in
		/// Clear. They start false only through the bool default, and afterwards keep whatever
		/// value a caller last set.
		/// </summary>
		private bool _B13AFilingOption;
		/// <summary>
		/// Backs the property ExportStatementData. The field and property are spelled differently,
		/// so a text search for one name will not find the other.
		/// </summary>
		private bool _ExportStatmentData;
		private bool _CanadianExportPermit;
		/// <summary>
		/// LTL fields begin here. Some put an underscore after LTL and some do not; this is only
		/// naming. Each field is read and written by exactly one LTL property.
		/// </summary>
		private bool _LTL_ShipperNumber1;
		private bool _LTL_ShipperNumber2;
		private bool _LTL_BOLNumber;
		private bool _LTL_DeclaredValueUnits;
		private bool _LTL_AddressID;
		private bool _LTL_HoldFileLookup;
		private bool _LTL_IntegrationId;
		private bool _LTL_ContactName;
		private bool _LTL_CompanyName;
		private bool _LTL_Address1;
		private bool _LTL_Address2;
		private bool _LTL_State;
		private bool _LTL_City;
		private bool _LTL_PostalCode;
		private bool _LTL_Phone;
		private bool _LTL_AddressVerificationButton;
		private bool _LTL_Residential;
		private bool _LTL_AddToAddressBookFlag;
		private bool _LTL_ServiceType;
		private bool _LTL_DeclaredValueAmount;
		private bool _LTL_DeclaredValueCurrency;
		private bool _LTLExcessLiability;
		private bool _LTLLineItemID;
		private bool _LTLLineItemDescription;
		private bool _LTL_WeightMeasurementType;
		private bool _LTL_PackageType;
		private bool _LTLLineItemHandlingUnits;
		private bool _LTL_NumberOfPackages;
		private bool _LTLLineItemNMFCClass;
		private bool _LTLLineItemNMFCItemNumber;
		private bool _LTLVolumeTypes;
		private bool _LTL_Length;
		private bool _LTL_Height;
		private bool _LTL_Width;
		private bool _LTL_DimensionsMeasurementType;
		private bool _LTL_DimensionsDatabaseDropDown;
		private bool _LTL_PONumber;
		/// <summary>
		/// Unlike every other LTL field, this one is never assigned by Clear. It starts false from
		/// the bool default and then holds the last value given to LTL_InsidePickupTerms.
		/// </summary>
		private bool _LTL_InsidePickupTerms;
		private bool _LTLBOLType;
		/// <summary>
		/// Declared apart from the other Returns_ fields but used the same way. Clear resets
		/// Returns_Height and Returns_Width inside the Returns_ block, between Returns_Length and
		/// Returns_PackageType.
		/// </summary>
		private bool _Returns_Height;
		private bool _Returns_Width;
		/// <summary>
		/// The main-screen fields start here. Each is separate from its LTL_ and Returns_
		/// namesakes, so _Length, _LTL_Length and _Returns_Length can all hold different values at
		/// the same moment.
		/// </summary>
		private bool _AddressId;
		private bool _IntegrationId;
		private bool _ContactName;
		private bool _CompanyName;
		private bool _Address1;
		private bool _Address2;
		private bool _PostalCode;
		private bool _State;
		private bool _City;
		private bool _Phone;
		private bool _Residential;
		private bool _TaxId;
		private bool _LocationNo;
		private bool _Reference;
		private bool _PONumber;
		private bool _InvoiceNumber;
		private bool _Department;
		/// <summary>
		/// Backs the main-set ReturnAddress flag. It has no link to the Returns_ group or to
		/// AddToAddressBookReturnsFlag; all three are stored and notified separately.
		/// </summary>
		private bool _ReturnAddress;
		private bool _NumberOfPackages;
		private bool _IdenticalPackages;
		private bool _PackageWeight;
		private bool _ServiceType;
		private bool _PackageType;
		/// <summary>
		/// Kept apart from _PackageType. Setting PackageType leaves AdmissibilityPackageType
		/// unchanged, and the reverse.
		/// </summary>
		private bool _AdmissibilityPackageType;
		private bool _Length;
		private bool _Width;
		private bool _Height;
		private bool _DimensionsMeasurementType;
		private bool _WeightMeasurementType;
		private bool _ShipDate;
		private bool _DeclaredValueAmount;
		private bool _DeclaredValueCurrency;
		private bool _PaymentType;
		private bool _AccountNumber;
		private bool _IORFacilityCode;
		private bool _Country;
		private bool _AddressVerificationButton;
		private bool _EmailAlertsButton;
		private bool _AddToAddressBookFlag;
		private bool _AddToAddressBookReturnsFlag;
		private bool _DimensionsDatabaseDropDown;
		/// <summary>
		/// _LANNEVELButton has no underscore after the prefix and is a different flag from every
		/// _LANNEVEL_ field that follows. Clear resets it in the main block, before any of the
		/// _LANNEVEL_ flags.
		/// </summary>
		private bool _LANNEVELButton;
		private bool _LANNEVEL_Weight;
		private bool _LANNEVEL_PackageCount;
		private bool _LANNEVEL_Length;
		private bool _LANNEVEL_Width;
		private bool _LANNEVEL_Height;
		private bool _LANNEVEL_DimensionDatabase;
		private bool _LANNEVEL_DeclaredValue;
		private bool _LANNEVEL_SignatureOptions;
		private bool _LANNEVEL_NonStandardPackage;
		private bool _LANNEVEL_SQE;
		private bool _LANNEVEL_NonMachinable;
		private bool _LANNEVEL_LithiumBattery;
		private bool _LANNEVEL_DryIce;
		private bool _LANNEVEL_ORMD;
		private bool _LANNEVEL_HazMat;
		private bool _LANNEVEL_Reference;
		private bool _LANNEVEL_PONumber;
		private bool _LANNEVEL_InvoiceNumber;
		private bool _LANNEVEL_RMA;
		private bool _LANNEVEL_PrintButton;
		private bool _LANNEVEL_CloseButton;
		private bool _LANNEVEL_ConfirmButton;
		private bool _LANNEVEL_ShipButton;
		private bool _LANNEVEL_DeleteAllButton;
		private bool _LANNEVEL_PrintAsYouGo;
		private bool _LANNEVEL_AddButton;
		private bool _LANNEVEL_ShipPrintAsYouGoButton;
		private bool _LANNEVEL_ClosePrintAsYouGoButton;
		/// <summary>
		/// Duty, NAFTA, commodity, export-filing and commercial-invoice fields start here. Clear
		/// resets most of them together, between the Print-As-You-Go flags and the Returns_ group.
		/// </summary>
		private bool _DutyTaxPaymentType;
		private bool _DutyTaxAccountNumber;
		private bool _PartiesRelated;
		private bool _NAFTAApplies;
		private bool _NAFTARole;
		private bool _CommodityID;
		private bool _CommodityDescription;
		private bool _NumberOfUnits;
		private bool _UnitValue;
		private bool _CustomsValue;
		private bool _CommodityWeight;
		private bool _CommodityIndividualWeight;
		private bool _CountryOfManufacture;
		private bool _HarmonizedCode;
		private bool _CommodityPartNumber;
		private bool _CommodityMarksAndNumbers;
		private bool _CommoditySmartPostDescriptiveURL;
		private bool _CommodityExportLicenseNumber;
		private bool _CommodityExportLicenseDate;
		private bool _CommodityAddToShipment;
		private bool _CommodityAddNew;
		private bool _AESCitationNumber;
		private bool _B13ARequired;
		/// <summary>
		/// This field and the next four (_PurposeOfShipment, _FreightCharge, _InsuranceCharge,
		/// _MiscCharge) each back two public properties: a plain name and a
		/// CommercialInvoice-prefixed alias. Whichever property was written last decides what both
		/// read.
		/// </summary>
		private bool _TermsOfSale;
		private bool _PurposeOfShipment;
		private bool _FreightCharge;
		private bool _InsuranceCharge;
		private bool _MiscCharge;
		private bool _DocumentDescription;
		private bool _DocumentCountryOfManufacture;
		private bool _CommodityUnitOfMeasure;
		private bool _MiscChargeType;
		private bool _CommercialInvoiceInsertSignature;
		private bool _CommercialInvoiceInsertLetterhead;
		private bool _AESFillingType;
		private bool _FTRExemptionType;
		private bool _AESCitationNumberType;
		/// <summary>
		/// Backs UploadETD, which Clear resets. The look-alike _UploadETDEdit at the top of the
		/// field list is separate and is not reset by Clear.
		/// </summary>
		private bool _UploadETD;
		private bool _CommercialInvoiceComment1;
		private bool _CommercialInvoiceComment2;
		private bool _CommercialInvoiceComment3;
		private bool _InternationalDocumentsToPrintCommercialInvoice;
		private bool _InternationalDocumentsToPrintProformaInvoice;
		private bool _InternationalDocumentsToPrintCertificateOfOrigin;
		private bool _InternationalDocumentsToPrintShipmentDetail;
		private bool _InternationalDocumentsToPrintNAFTACertificateOfOrigin;
		/// <summary>
		/// Declared last but reset first in Clear. Declaration order and reset order are unrelated;
		/// only the order of lines inside Clear decides which notification comes first.
		/// </summary>
		private bool _ConfirmEdit_TrackingNumber;
		/// <summary>
		/// Every setter in this class follows this pattern: store the value, then call
		/// OnPropertyChanged with the property name. There is no equality check, so assigning false
		/// to a flag already false still raises a notification. This is why Clear reports each flag
		/// it touches even on a fresh object.
		/// </summary>
		public bool B13AFilingOption { get { return _B13AFilingOption; } set { _B13AFilingOption = value; OnPropertyChanged("B13AFilingOption"); } }
		/// <summary>
		/// Notifies under the property name ExportStatementData, not under the field's spelling.
		/// Anything matching on the name string must use this spelling.
		/// </summary>
		public bool ExportStatementData { get { return _ExportStatmentData; } set { _ExportStatmentData = value; OnPropertyChanged("ExportStatementData"); } }
		/// <summary>
		/// Like B13AFilingOption and ExportStatementData, this flag is absent from Clear. Returning
		/// it to false takes a direct assignment of false to this property.
		/// </summary>
		public bool CanadianExportPermit { get { return _CanadianExportPermit; } set { _CanadianExportPermit = value; OnPropertyChanged("CanadianExportPermit"); } }
		#region LTL properties

		/// <summary>
		/// The LTL region mirrors many main-screen names, but each property writes only its own
		/// field. For example, setting LTL_City = true leaves City and Returns_City at their
		/// earlier values.
		/// </summary>
		public bool LTL_ShipperNumber1 { get { return _LTL_ShipperNumber1; } set { _LTL_ShipperNumber1 = value; OnPropertyChanged("LTL_ShipperNumber1"); } }
		public bool LTL_ShipperNumber2 { get { return _LTL_ShipperNumber2; } set { _LTL_ShipperNumber2 = value; OnPropertyChanged("LTL_ShipperNumber2"); } }
		public bool LTL_BOLNumber { get { return _LTL_BOLNumber; } set { _LTL_BOLNumber = value; OnPropertyChanged("LTL_BOLNumber"); } }
		public bool LTL_DeclaredValueUnits { get { return _LTL_DeclaredValueUnits; } set { _LTL_DeclaredValueUnits = value; OnPropertyChanged("LTL_DeclaredValueUnits"); } }

		/// <summary>
		/// Spelled AddressID here but AddressId in the main and Returns_ groups. The notification
		/// string repeats this exact spelling, "LTL_AddressID", so name-based listeners must match
		/// it letter for letter.
		/// </summary>
		public bool LTL_AddressID { get { return _LTL_AddressID; } set { _LTL_AddressID = value; OnPropertyChanged("LTL_AddressID"); } }
		public bool LTL_HoldFileLookup { get { return _LTL_HoldFileLookup; } set { _LTL_HoldFileLookup = value; OnPropertyChanged("LTL_HoldFileLookup"); } }
		public bool LTL_IntegrationId { get { return _LTL_IntegrationId; } set { _LTL_IntegrationId = value; OnPropertyChanged("LTL_IntegrationId"); } }
		public bool LTL_ContactName { get { return _LTL_ContactName; } set { _LTL_ContactName = value; OnPropertyChanged("LTL_ContactName"); } }
		public bool LTL_CompanyName { get { return _LTL_CompanyName; } set { _LTL_CompanyName = value; OnPropertyChanged("LTL_CompanyName"); } }
		public bool LTL_Address1 { get { return _LTL_Address1; } set { _LTL_Address1 = value; OnPropertyChanged("LTL_Address1"); } }
		public bool LTL_Address2 { get { return _LTL_Address2; } set { _LTL_Address2 = value; OnPropertyChanged("LTL_Address2"); } }
		public bool LTL_State { get { return _LTL_State; } set { _LTL_State = value; OnPropertyChanged("LTL_State"); } }
		public bool LTL_City { get { return _LTL_City; } set { _LTL_City = value; OnPropertyChanged("LTL_City"); } }
		public bool LTL_PostalCode { get { return _LTL_PostalCode; } set { _LTL_PostalCode = value; OnPropertyChanged("LTL_PostalCode"); } }
		public bool LTL_Phone { get { return _LTL_Phone; } set { _LTL_Phone = value; OnPropertyChanged("LTL_Phone"); } }
		/// <summary>
		/// The LTL address-verification flag is independent of AddressVerificationButton and
		/// Returns_AddressVerificationButton. Focusing or clearing one of the three never changes
		/// the other two.
		/// </summary>
		public bool LTL_AddressVerificationButton { get { return _LTL_AddressVerificationButton; } set { _LTL_AddressVerificationButton = value; OnPropertyChanged("LTL_AddressVerificationButton"); } }
		public bool LTL_Residential { get { return _LTL_Residential; } set { _LTL_Residential = value; OnPropertyChanged("LTL_Residential"); } }
		/// <summary>
		/// One of three separate address-book flags, alongside AddToAddressBookFlag and
		/// AddToAddressBookReturnsFlag. Each has its own field and its own notification name.
		/// </summary>
		public bool LTL_AddToAddressBookFlag { get { return _LTL_AddToAddressBookFlag; } set { _LTL_AddToAddressBookFlag = value; OnPropertyChanged("LTL_AddToAddressBookFlag"); } }
		public bool LTL_ServiceType { get { return _LTL_ServiceType; } set { _LTL_ServiceType = value; OnPropertyChanged("LTL_ServiceType"); } }
		public bool LTL_DeclaredValueAmount { get { return _LTL_DeclaredValueAmount; } set { _LTL_DeclaredValueAmount = value; OnPropertyChanged("LTL_DeclaredValueAmount"); } }
		public bool LTL_DeclaredValueCurrency { get { return _LTL_DeclaredValueCurrency; } set { _LTL_DeclaredValueCurrency = value; OnPropertyChanged("LTL_DeclaredValueCurrency"); } }
		/// <summary>
		/// From here the LTL names switch between LTL_ and LTL with no underscore. Each
		/// notification string repeats the property's exact spelling; for example, this one raises
		/// "LTLExcessLiability".
		/// </summary>
		public bool LTLExcessLiability { get { return _LTLExcessLiability; } set { _LTLExcessLiability = value; OnPropertyChanged("LTLExcessLiability"); } }
		public bool LTLLineItemID { get { return _LTLLineItemID; } set { _LTLLineItemID = value; OnPropertyChanged("LTLLineItemID"); } }
		public bool LTLLineItemDescription { get { return _LTLLineItemDescription; } set { _LTLLineItemDescription = value; OnPropertyChanged("LTLLineItemDescription"); } }
		public bool LTL_WeightMeasurementType { get { return _LTL_WeightMeasurementType; } set { _LTL_WeightMeasurementType = value; OnPropertyChanged("LTL_WeightMeasurementType"); } }
		public bool LTL_PackageType { get { return _LTL_PackageType; } set { _LTL_PackageType = value; OnPropertyChanged("LTL_PackageType"); } }
		public bool LTLLineItemHandlingUnits { get { return _LTLLineItemHandlingUnits; } set { _LTLLineItemHandlingUnits = value; OnPropertyChanged("LTLLineItemHandlingUnits"); } }
		public bool LTL_NumberOfPackages { get { return _LTL_NumberOfPackages; } set { _LTL_NumberOfPackages = value; OnPropertyChanged("LTL_NumberOfPackages"); } }
		public bool LTLLineItemNMFCClass { get { return _LTLLineItemNMFCClass; } set { _LTLLineItemNMFCClass = value; OnPropertyChanged("LTLLineItemNMFCClass"); } }
		public bool LTLLineItemNMFCItemNumber { get { return _LTLLineItemNMFCItemNumber; } set { _LTLLineItemNMFCItemNumber = value; OnPropertyChanged("LTLLineItemNMFCItemNumber"); } }
		/// <summary>
		/// Has no counterpart in the main or Returns_ groups. It is set and reset like every other
		/// flag, and Clear assigns it in the LTL block.
		/// </summary>
		public bool LTLVolumeTypes { get { return _LTLVolumeTypes; } set { _LTLVolumeTypes = value; OnPropertyChanged("LTLVolumeTypes"); } }
		public bool LTL_Length { get { return _LTL_Length; } set { _LTL_Length = value; OnPropertyChanged("LTL_Length"); } }
		public bool LTL_Height { get { return _LTL_Height; } set { _LTL_Height = value; OnPropertyChanged("LTL_Height"); } }
		public bool LTL_Width { get { return _LTL_Width; } set { _LTL_Width = value; OnPropertyChanged("LTL_Width"); } }
		/// <summary>
		/// Counterpart of DimensionsMeasurementType in the main set. Its field is separate, so both
		/// can be true at once.
		/// </summary>
		public bool LTL_DimensionsMeasurementType { get { return _LTL_DimensionsMeasurementType; } set { _LTL_DimensionsMeasurementType = value; OnPropertyChanged("LTL_DimensionsMeasurementType"); } }
		public bool LTL_DimensionsDatabaseDropDown { get { return _LTL_DimensionsDatabaseDropDown; } set { _LTL_DimensionsDatabaseDropDown = value; OnPropertyChanged("LTL_DimensionsDatabaseDropDown"); } }
		public bool LTL_PONumber { get { return _LTL_PONumber; } set { _LTL_PONumber = value; OnPropertyChanged("LTL_PONumber"); } }
		/// <summary>
		/// Clear has no line for this property, so a reset through Clear leaves an earlier true in
		/// place. Assigning false here directly is the only way this class returns it to false.
		/// </summary>
		public bool LTL_InsidePickupTerms { get { return _LTL_InsidePickupTerms; } set { _LTL_InsidePickupTerms = value; OnPropertyChanged("LTL_InsidePickupTerms"); } }
		/// <summary>
		/// Clear resets this early in the LTL block, right after the LTL measurement and width
		/// flags and before the line-item flags.
		/// </summary>
		public bool LTLBOLType { get { return _LTLBOLType; } set { _LTLBOLType = value; OnPropertyChanged("LTLBOLType"); } }

		#endregion

		#region Return properties

		/// <summary>
		/// The Returns_ properties are listed in reverse of their field order. Clear follows this
		/// property order, so Returns_EmailMessage is the first Returns_ notification Clear raises
		/// and Returns_AddressId the last.
		/// </summary>
		public bool Returns_EmailMessage { get { return _Returns_EmailMessage; } set { _Returns_EmailMessage = value; OnPropertyChanged("Returns_EmailMessage"); } }
		public bool Returns_Type { get { return _Returns_Type; } set { _Returns_Type = value; OnPropertyChanged("Returns_Type"); } }
		public bool Returns_MerchantPhoneNumber { get { return _Returns_MerchantPhoneNumber; } set { _Returns_MerchantPhoneNumber = value; OnPropertyChanged("Returns_MerchantPhoneNumber"); } }
		/// <summary>
		/// A different flag from Returns_EmailMessage. Each has its own field, so both can be true
		/// together, and clearing one leaves the other.
		/// </summary>
		public bool Returns_EmailReturnMessage { get { return _Returns_EmailReturnMessage; } set { _Returns_EmailReturnMessage = value; OnPropertyChanged("Returns_EmailReturnMessage"); } }
		public bool Returns_ExpireDate { get { return _Returns_ExpireDate; } set { _Returns_ExpireDate = value; OnPropertyChanged("Returns_ExpireDate"); } }
		public bool Returns_EmailAddress { get { return _Returns_EmailAddress; } set { _Returns_EmailAddress = value; OnPropertyChanged("Returns_EmailAddress"); } }
		public bool Returns_CloseTime { get { return _Returns_CloseTime; } set { _Returns_CloseTime = value; OnPropertyChanged("Returns_CloseTime"); } }
		public bool Returns_ReadyTime { get { return _Returns_ReadyTime; } set { _Returns_ReadyTime = value; OnPropertyChanged("Returns_ReadyTime"); } }
		public bool Returns_PickupInstructions { get { return _Returns_PickupInstructions; } set { _Returns_PickupInstructions = value; OnPropertyChanged("Returns_PickupInstructions"); } }
		public bool Returns_PickupDate { get { return _Returns_PickupDate; } set { _Returns_PickupDate = value; OnPropertyChanged("Returns_PickupDate"); } }
		public bool Returns_ItemDescription { get { return _Returns_ItemDescription; } set { _Returns_ItemDescription = value; OnPropertyChanged("Returns_ItemDescription"); } }
		public bool Returns_PaymentAccountNumber { get { return _Returns_PaymentAccountNumber; } set { _Returns_PaymentAccountNumber = value; OnPropertyChanged("Returns_PaymentAccountNumber"); } }
		public bool Returns_PaymentType { get { return _Returns_PaymentType; } set { _Returns_PaymentType = value; OnPropertyChanged("Returns_PaymentType"); } }
		public bool Returns_DeclaredValueCurrency { get { return _Returns_DeclaredValueCurrency; } set { _Returns_DeclaredValueCurrency = value; OnPropertyChanged("Returns_DeclaredValueCurrency"); } }
		public bool Returns_DeclaredValueAmount { get { return _Returns_DeclaredValueAmount; } set { _Returns_DeclaredValueAmount = value; OnPropertyChanged("Returns_DeclaredValueAmount"); } }
		public bool Returns_DimensionsDatabaseDropDown { get { return _Returns_DimensionsDatabaseDropDown; } set { _Returns_DimensionsDatabaseDropDown = value; OnPropertyChanged("Returns_DimensionsDatabaseDropDown"); } }
		/// <summary>
		/// Named DimensionType, where the main and LTL groups say DimensionsMeasurementType. Only
		/// the name differs; the setter follows the same store-then-notify pattern.
		/// </summary>
		public bool Returns_DimensionType { get { return _Returns_DimensionType; } set { _Returns_DimensionType = value; OnPropertyChanged("Returns_DimensionType"); } }
		public bool Returns_Length { get { return _Returns_Length; } set { _Returns_Length = value; OnPropertyChanged("Returns_Length"); } }
		public bool Returns_Height { get { return _Returns_Height; } set { _Returns_Height = value; OnPropertyChanged("Returns_Height"); } }
		public bool Returns_Width { get { return _Returns_Width; } set { _Returns_Width = value; OnPropertyChanged("Returns_Width"); } }
		public bool Returns_PackageType { get { return _Returns_PackageType; } set { _Returns_PackageType = value; OnPropertyChanged("Returns_PackageType"); } }
		public bool Returns_ServiceType { get { return _Returns_ServiceType; } set { _Returns_ServiceType = value; OnPropertyChanged("Returns_ServiceType"); } }
		/// <summary>
		/// Plural name, separate from WeightMeasurementType and LTL_WeightMeasurementType. A
		/// listener on one of these names is not told when the others change.
		/// </summary>
		public bool Returns_WeightTypes { get { return _Returns_WeightTypes; } set { _Returns_WeightTypes = value; OnPropertyChanged("Returns_WeightTypes"); } }
		public bool Returns_PackageWeight { get { return _Returns_PackageWeight; } set { _Returns_PackageWeight = value; OnPropertyChanged("Returns_PackageWeight"); } }
		public bool Returns_IdenticalPackages { get { return _Returns_IdenticalPackages; } set { _Returns_IdenticalPackages = value; OnPropertyChanged("Returns_IdenticalPackages"); } }
		public bool Returns_NumberOfPackages { get { return _Returns_NumberOfPackages; } set { _Returns_NumberOfPackages = value; OnPropertyChanged("Returns_NumberOfPackages"); } }
		/// <summary>
		/// A Returns_-only flag. The main set's ReturnAddress is a different property with its own
		/// field, and neither one affects the other.
		/// </summary>
		public bool Returns_RecipientAddress { get { return _Returns_RecipientAddress; } set { _Returns_RecipientAddress = value; OnPropertyChanged("Returns_RecipientAddress"); } }
		public bool Returns_RMANumber { get { return _Returns_RMANumber; } set { _Returns_RMANumber = value; OnPropertyChanged("Returns_RMANumber"); } }
		public bool Returns_Department { get { return _Returns_Department; } set { _Returns_Department = value; OnPropertyChanged("Returns_Department"); } }
		public bool Returns_InvoiceNumber { get { return _Returns_InvoiceNumber; } set { _Returns_InvoiceNumber = value; OnPropertyChanged("Returns_InvoiceNumber"); } }
		public bool Returns_PONumber { get { return _Returns_PONumber; } set { _Returns_PONumber = value; OnPropertyChanged("Returns_PONumber"); } }
		public bool Returns_Reference { get { return _Returns_Reference; } set { _Returns_Reference = value; OnPropertyChanged("Returns_Reference"); } }
		/// <summary>
		/// Exists only in the Returns_ group. Clear resets it between Returns_Reference and
		/// Returns_Residential.
		/// </summary>
		public bool Returns_MailerID { get { return _Returns_MailerID; } set { _Returns_MailerID = value; OnPropertyChanged("Returns_MailerID"); } }
		public bool Returns_Residential { get { return _Returns_Residential; } set { _Returns_Residential = value; OnPropertyChanged("Returns_Residential"); } }
		public bool Returns_City { get { return _Returns_City; } set { _Returns_City = value; OnPropertyChanged("Returns_City"); } }
		public bool Returns_Address2 { get { return _Returns_Address2; } set { _Returns_Address2 = value; OnPropertyChanged("Returns_Address2"); } }
		public bool Returns_Address1 { get { return _Returns_Address1; } set { _Returns_Address1 = value; OnPropertyChanged("Returns_Address1"); } }
		public bool Returns_Company { get { return _Returns_Company; } set { _Returns_Company = value; OnPropertyChanged("Returns_Company"); } }
		public bool Returns_Contact { get { return _Returns_Contact; } set { _Returns_Contact = value; OnPropertyChanged("Returns_Contact"); } }
		public bool Returns_Country { get { return _Returns_Country; } set { _Returns_Country = value; OnPropertyChanged("Returns_Country"); } }
		public bool Returns_Phone { get { return _Returns_Phone; } set { _Returns_Phone = value; OnPropertyChanged("Returns_Phone"); } }
		public bool Returns_State { get { return _Returns_State; } set { _Returns_State = value; OnPropertyChanged("Returns_State"); } }
		public bool Returns_PostalCode { get { return _Returns_PostalCode; } set { _Returns_PostalCode = value; OnPropertyChanged("Returns_PostalCode"); } }
		public bool Returns_AddressVerificationButton { get { return _Returns_AddressVerificationButton; } set { _Returns_AddressVerificationButton = value; OnPropertyChanged("Returns_AddressVerificationButton"); } }
		public bool Returns_IntegrationId { get { return _Returns_IntegrationId; } set { _Returns_IntegrationId = value; OnPropertyChanged("Returns_IntegrationId"); } }
		public bool Returns_HoldFileLookup { get { return _Returns_HoldFileLookup; } set { _Returns_HoldFileLookup = value; OnPropertyChanged("Returns_HoldFileLookup"); } }
		/// <summary>
		/// Spelled AddressId like the main-set flag, unlike LTL_AddressID. It is the last flag
		/// reset in the Returns_ block of Clear.
		/// </summary>
		public bool Returns_AddressId { get { return _Returns_AddressId; } set { _Returns_AddressId = value; OnPropertyChanged("Returns_AddressId"); } }
		#endregion
		/// <summary>
		/// First of the unregioned main-screen properties. Clear resets it third, right after the
		/// two ConfirmEdit flags and before the address flags.
		/// </summary>
		public bool HoldFileLookup { get { return _HoldFileLookup; } set { _HoldFileLookup = value; OnPropertyChanged("HoldFileLookup"); } }
		public bool DocumentDescription { get { return _DocumentDescription; } set { _DocumentDescription = value; OnPropertyChanged("DocumentDescription"); } }
		/// <summary>
		/// Clear resets UploadETD but has no line for UploadETDEdit. After a Clear that follows
		/// UploadETDEdit = true, UploadETD reads false while UploadETDEdit still reads true.
		/// </summary>
		public bool UploadETDEdit { get { return _UploadETDEdit; } set { _UploadETDEdit = value; OnPropertyChanged("UploadETDEdit"); } }
		public bool DocumentCountryOfManufacture { get { return _DocumentCountryOfManufacture; } set { _DocumentCountryOfManufacture = value; OnPropertyChanged("DocumentCountryOfManufacture"); } }
		/// <summary>
		/// Shares _TermsOfSale with CommercialInvoiceTermsOfSale. Setting this property notifies
		/// only "TermsOfSale", so a listener keyed on the alias name is not told, even though the
		/// alias now reads the new value.
		/// </summary>
		public bool TermsOfSale { get { return _TermsOfSale; } set { _TermsOfSale = value; OnPropertyChanged("TermsOfSale"); } }
		public bool PurposeOfShipment { get { return _PurposeOfShipment; } set { _PurposeOfShipment = value; OnPropertyChanged("PurposeOfShipment"); } }
		/// <summary>
		/// Shares _FreightCharge with CommercialInvoiceFreightCharge. Either property's getter
		/// returns whatever the other setter wrote last.
		/// </summary>
		public bool FreightCharge { get { return _FreightCharge; } set { _FreightCharge = value; OnPropertyChanged("FreightCharge"); } }
		public bool InsuranceCharge { get { return _InsuranceCharge; } set { _InsuranceCharge = value; OnPropertyChanged("InsuranceCharge"); } }
		/// <summary>
		/// Clear resets the shared _MiscCharge through this property. The reset is therefore
		/// announced as "MiscCharge" and never as "CommercialInvoiceMiscCharge".
		/// </summary>
		public bool MiscCharge { get { return _MiscCharge; } set { _MiscCharge = value; OnPropertyChanged("MiscCharge"); } }
		/// <summary>
		/// Clear resets this flag near the end of the customs block. The separate UploadETDEdit
		/// flag is not part of that reset.
		/// </summary>
		public bool UploadETD { get { return _UploadETD; } set { _UploadETD = value; OnPropertyChanged("UploadETD"); } }
		public bool AESCitationNumberType { get { return _AESCitationNumberType; } set { _AESCitationNumberType = value; OnPropertyChanged("AESCitationNumberType"); } }
		public bool FTRExemptionType { get { return _FTRExemptionType; } set { _FTRExemptionType = value; OnPropertyChanged("FTRExemptionType"); } }
		/// <summary>
		/// The name is used as it stands. It is stored, notified and reset like any other flag in
		/// the customs group.
		/// </summary>
		public bool AESFillingType { get { return _AESFillingType; } set { _AESFillingType = value; OnPropertyChanged("AESFillingType"); } }
		public bool CommercialInvoiceInsertLetterhead { get { return _CommercialInvoiceInsertLetterhead; } set { _CommercialInvoiceInsertLetterhead = value; OnPropertyChanged("CommercialInvoiceInsertLetterhead"); } }
		public bool CommercialInvoiceInsertSignature { get { return _CommercialInvoiceInsertSignature; } set { _CommercialInvoiceInsertSignature = value; OnPropertyChanged("CommercialInvoiceInsertSignature"); } }
		public bool MiscChargeType { get { return _MiscChargeType; } set { _MiscChargeType = value; OnPropertyChanged("MiscChargeType"); } }
		public bool CommodityUnitOfMeasure { get { return _CommodityUnitOfMeasure; } set { _CommodityUnitOfMeasure = value; OnPropertyChanged("CommodityUnitOfMeasure"); } }
		public bool CommodityAddToShipment { get { return _CommodityAddToShipment; } set { _CommodityAddToShipment = value; OnPropertyChanged("CommodityAddToShipment"); } }
		/// <summary>
		/// Declared among the customs flags, but Clear resets it in the main block, between
		/// AddressVerificationButton and AddToAddressBookFlag.
		/// </summary>
		public bool EmailAlertsButton { get { return _EmailAlertsButton; } set { _EmailAlertsButton = value; OnPropertyChanged("EmailAlertsButton"); } }
		/// <summary>
		/// Alias over _MiscCharge. After CommercialInvoiceMiscCharge = true, MiscCharge also reads
		/// true, but only "CommercialInvoiceMiscCharge" is raised. If MiscCharge is then set false,
		/// this property reads false and only "MiscCharge" is raised.
		/// </summary>
		public bool CommercialInvoiceMiscCharge { get { return _MiscCharge; } set { _MiscCharge = value; OnPropertyChanged("CommercialInvoiceMiscCharge"); } }
		/// <summary>
		/// The five InternationalDocumentsToPrint flags are independent, so any mix of them can be
		/// true at once. Clear sets all five false one after another, starting with the
		/// commercial-invoice flag.
		/// </summary>
		public bool InternationalDocumentsToPrintNAFTACertificateOfOrigin { get { return _InternationalDocumentsToPrintNAFTACertificateOfOrigin; } set { _InternationalDocumentsToPrintNAFTACertificateOfOrigin = value; OnPropertyChanged("InternationalDocumentsToPrintNAFTACertificateOfOrigin"); } }
		public bool InternationalDocumentsToPrintShipmentDetail { get { return _InternationalDocumentsToPrintShipmentDetail; } set { _InternationalDocumentsToPrintShipmentDetail = value; OnPropertyChanged("InternationalDocumentsToPrintShipmentDetail"); } }
		public bool InternationalDocumentsToPrintCertificateOfOrigin { get { return _InternationalDocumentsToPrintCertificateOfOrigin; } set { _InternationalDocumentsToPrintCertificateOfOrigin = value; OnPropertyChanged("InternationalDocumentsToPrintCertificateOfOrigin"); } }
		public bool InternationalDocumentsToPrintProformaInvoice { get { return _InternationalDocumentsToPrintProformaInvoice; } set { _InternationalDocumentsToPrintProformaInvoice = value; OnPropertyChanged("InternationalDocumentsToPrintProformaInvoice"); } }
		public bool InternationalDocumentsToPrintCommercialInvoice { get { return _InternationalDocumentsToPrintCommercialInvoice; } set { _InternationalDocumentsToPrintCommercialInvoice = value; OnPropertyChanged("InternationalDocumentsToPrintCommercialInvoice"); } }
		/// <summary>
		/// The three CommercialInvoiceComment flags each have their own field. Clear resets them in
		/// ascending order, 1 then 2 then 3, although they are declared here in descending order.
		/// </summary>
		public bool CommercialInvoiceComment3 { get { return _CommercialInvoiceComment3; } set { _CommercialInvoiceComment3 = value; OnPropertyChanged("CommercialInvoiceComment3"); } }
		public bool CommercialInvoiceComment2 { get { return _CommercialInvoiceComment2; } set { _CommercialInvoiceComment2 = value; OnPropertyChanged("CommercialInvoiceComment2"); } }
		public bool CommercialInvoiceComment1 { get { return _CommercialInvoiceComment1; } set { _CommercialInvoiceComment1 = value; OnPropertyChanged("CommercialInvoiceComment1"); } }
		/// <summary>
		/// Alias over _InsuranceCharge, paired with InsuranceCharge. Writing either changes what
		/// both read, but the notification names only the property that was written.
		/// </summary>
		public bool CommercialInvoiceInsuranceCharge { get { return _InsuranceCharge; } set { _InsuranceCharge = value; OnPropertyChanged("CommercialInvoiceInsuranceCharge"); } }
		/// <summary>
		/// Alias over _FreightCharge. Setting CommercialInvoiceFreightCharge = false also makes
		/// FreightCharge read false, with only "CommercialInvoiceFreightCharge" raised.
		/// </summary>
		public bool CommercialInvoiceFreightCharge { get { return _FreightCharge; } set { _FreightCharge = value; OnPropertyChanged("CommercialInvoiceFreightCharge"); } }
		/// <summary>
		/// Alias over _PurposeOfShipment. Clear reaches this value only through PurposeOfShipment,
		/// so the alias name receives no notification during a Clear.
		/// </summary>
		public bool CommercialInvoicePurposeOfShipment { get { return _PurposeOfShipment; } set { _PurposeOfShipment = value; OnPropertyChanged("CommercialInvoicePurposeOfShipment"); } }
		/// <summary>
		/// Alias over _TermsOfSale, the counterpart of TermsOfSale. The last write through either
		/// name wins.
		/// </summary>
		public bool CommercialInvoiceTermsOfSale { get { return _TermsOfSale; } set { _TermsOfSale = value; OnPropertyChanged("CommercialInvoiceTermsOfSale"); } }
		/// <summary>
		/// Reset by Clear, unlike B13AFilingOption. After a Clear, B13ARequired reads false while
		/// B13AFilingOption keeps whatever was last set.
		/// </summary>
		public bool B13ARequired { get { return _B13ARequired; } set { _B13ARequired = value; OnPropertyChanged("B13ARequired"); } }
		public bool AESCitationNumber { get { return _AESCitationNumber; } set { _AESCitationNumber = value; OnPropertyChanged("AESCitationNumber"); } }
		/// <summary>
		/// CommodityAddNew and CommodityAddToShipment are separate flags. Clear resets
		/// CommodityAddToShipment first, then CommodityAddNew.
		/// </summary>
		public bool CommodityAddNew { get { return _CommodityAddNew; } set { _CommodityAddNew = value; OnPropertyChanged("CommodityAddNew"); } }
		public bool CommodityExportLicenseDate { get { return _CommodityExportLicenseDate; } set { _CommodityExportLicenseDate = value; OnPropertyChanged("CommodityExportLicenseDate"); } }
		public bool CommodityExportLicenseNumber { get { return _CommodityExportLicenseNumber; } set { _CommodityExportLicenseNumber = value; OnPropertyChanged("CommodityExportLicenseNumber"); } }
		public bool CommoditySmartPostDescriptiveURL { get { return _CommoditySmartPostDescriptiveURL; } set { _CommoditySmartPostDescriptiveURL = value; OnPropertyChanged("CommoditySmartPostDescriptiveURL"); } }
		public bool CommodityMarksAndNumbers { get { return _CommodityMarksAndNumbers; } set { _CommodityMarksAndNumbers = value; OnPropertyChanged("CommodityMarksAndNumbers"); } }
		public bool CommodityPartNumber { get { return _CommodityPartNumber; } set { _CommodityPartNumber = value; OnPropertyChanged("CommodityPartNumber"); } }
		public bool HarmonizedCode { get { return _HarmonizedCode; } set { _HarmonizedCode = value; OnPropertyChanged("HarmonizedCode"); } }
		public bool CountryOfManufacture { get { return _CountryOfManufacture; } set { _CountryOfManufacture = value; OnPropertyChanged("CountryOfManufacture"); } }
		/// <summary>
		/// Separate from CommodityWeight; the two fields never influence each other. Clear resets
		/// CommodityWeight first and this one right after.
		/// </summary>
		public bool CommodityIndividualWeight { get { return _CommodityIndividualWeight; } set { _CommodityIndividualWeight = value; OnPropertyChanged("CommodityIndividualWeight"); } }
		public bool CommodityWeight { get { return _CommodityWeight; } set { _CommodityWeight = value; OnPropertyChanged("CommodityWeight"); } }
		public bool CustomsValue { get { return _CustomsValue; } set { _CustomsValue = value; OnPropertyChanged("CustomsValue"); } }
		public bool UnitValue { get { return _UnitValue; } set { _UnitValue = value; OnPropertyChanged("UnitValue"); } }
		public bool NumberOfUnits { get { return _NumberOfUnits; } set { _NumberOfUnits = value; OnPropertyChanged("NumberOfUnits"); } }
		public bool CommodityDescription { get { return _CommodityDescription; } set { _CommodityDescription = value; OnPropertyChanged("CommodityDescription"); } }
		public bool CommodityID { get { return _CommodityID; } set { _CommodityID = value; OnPropertyChanged("CommodityID"); } }
		/// <summary>
		/// NAFTAApplies and NAFTARole have their own fields. This flag does not drive NAFTARole;
		/// each is set independently.
		/// </summary>
		public bool NAFTAApplies { get { return _NAFTAApplies; } set { _NAFTAApplies = value; OnPropertyChanged("NAFTAApplies"); } }

		public bool NAFTARole { get { return _NAFTARole; } set { _NAFTARole = value; OnPropertyChanged("NAFTARole"); } }
		public bool PartiesRelated { get { return _PartiesRelated; } set { _PartiesRelated = value; OnPropertyChanged("PartiesRelated"); } }
		public bool DutyTaxAccountNumber { get { return _DutyTaxAccountNumber; } set { _DutyTaxAccountNumber = value; OnPropertyChanged("DutyTaxAccountNumber"); } }
		/// <summary>
		/// Separate from the main PaymentType and from Returns_PaymentType. Clear resets
		/// DutyTaxPaymentType first in the customs block, before DutyTaxAccountNumber.
		/// </summary>
		public bool DutyTaxPaymentType { get { return _DutyTaxPaymentType; } set { _DutyTaxPaymentType = value; OnPropertyChanged("DutyTaxPaymentType"); } }
		/// <summary>
		/// The Print-As-You-Go buttons are separate flags from the ordinary LANNEVEL Ship and Close
		/// buttons. Focusing one of these does not affect the others.
		/// </summary>
		public bool LANNEVEL_ClosePrintAsYouGoButton { get { return _LANNEVEL_ClosePrintAsYouGoButton; } set { _LANNEVEL_ClosePrintAsYouGoButton = value; OnPropertyChanged("LANNEVEL_ClosePrintAsYouGoButton"); } }
		/// <summary>
		/// Clear resets this flag after LANNEVEL_AddButton and before
		/// LANNEVEL_ClosePrintAsYouGoButton, in the Print-As-You-Go block.
		/// </summary>
		public bool LANNEVEL_ShipPrintAsYouGoButton { get { return _LANNEVEL_ShipPrintAsYouGoButton; } set { _LANNEVEL_ShipPrintAsYouGoButton = value; OnPropertyChanged("LANNEVEL_ShipPrintAsYouGoButton"); } }
		/// <summary>
		/// Part of the Print-As-You-Go reset block in Clear, right after LANNEVEL_PrintAsYouGo. Its
		/// value is kept apart from every other button flag.
		/// </summary>
		public bool LANNEVEL_AddButton { get { return _LANNEVEL_AddButton; } set { _LANNEVEL_AddButton = value; OnPropertyChanged("LANNEVEL_AddButton"); } }
		/// <summary>
		/// The LANNEVEL package property flags cover the multi-piece package grid. They are apart from
		/// the single-package Length, Width, Height and PackageWeight flags.
		/// </summary>
		public bool LANNEVEL_Weight { get { return _LANNEVEL_Weight; } set { _LANNEVEL_Weight = value; OnPropertyChanged("LANNEVEL_Weight"); } }
		/// <summary>
		/// Separate from NumberOfPackages, LTL_NumberOfPackages and Returns_NumberOfPackages.
		/// Setting this count flag leaves all three of those alone.
		/// </summary>
		public bool LANNEVEL_PackageCount { get { return _LANNEVEL_PackageCount; } set { _LANNEVEL_PackageCount = value; OnPropertyChanged("LANNEVEL_PackageCount"); } }
		public bool LANNEVEL_Length { get { return _LANNEVEL_Length; } set { _LANNEVEL_Length = value; OnPropertyChanged("LANNEVEL_Length"); } }
		public bool LANNEVEL_Width { get { return _LANNEVEL_Width; } set { _LANNEVEL_Width = value; OnPropertyChanged("LANNEVEL_Width"); } }
		public bool LANNEVEL_Height { get { return _LANNEVEL_Height; } set { _LANNEVEL_Height = value; OnPropertyChanged("LANNEVEL_Height"); } }
		/// <summary>
		/// Singular "Dimension" here, while the main, LTL and Returns_ flags say
		/// DimensionsDatabaseDropDown. The names differ and so do the fields.
		/// </summary>
		public bool LANNEVEL_DimensionDatabase { get { return _LANNEVEL_DimensionDatabase; } set { _LANNEVEL_DimensionDatabase = value; OnPropertyChanged("LANNEVEL_DimensionDatabase"); } }
		public bool LANNEVEL_DeclaredValue { get { return _LANNEVEL_DeclaredValue; } set { _LANNEVEL_DeclaredValue = value; OnPropertyChanged("LANNEVEL_DeclaredValue"); } }
		public bool LANNEVEL_SignatureOptions { get { return _LANNEVEL_SignatureOptions; } set { _LANNEVEL_SignatureOptions = value; OnPropertyChanged("LANNEVEL_SignatureOptions"); } }
		public bool LANNEVEL_NonStandardPackage { get { return _LANNEVEL_NonStandardPackage; } set { _LANNEVEL_NonStandardPackage = value; OnPropertyChanged("LANNEVEL_NonStandardPackage"); } }
		/// <summary>
		/// The name is used as it stands. It is stored, notified and reset the same way as the
		/// neighbouring LANNEVEL_ package flags.
		/// </summary>
		public bool LANNEVEL_SQE { get { return _LANNEVEL_SQE; } set { _LANNEVEL_SQE = value; OnPropertyChanged("LANNEVEL_SQE"); } }
		public bool LANNEVEL_NonMachinable { get { return _LANNEVEL_NonMachinable; } set { _LANNEVEL_NonMachinable = value; OnPropertyChanged("LANNEVEL_NonMachinable"); } }
		public bool LANNEVEL_LithiumBattery { get { return _LANNEVEL_LithiumBattery; } set { _LANNEVEL_LithiumBattery = value; OnPropertyChanged("LANNEVEL_LithiumBattery"); } }
		public bool LANNEVEL_DryIce { get { return _LANNEVEL_DryIce; } set { _LANNEVEL_DryIce = value; OnPropertyChanged("LANNEVEL_DryIce"); } }
		public bool LANNEVEL_ORMD { get { return _LANNEVEL_ORMD; } set { _LANNEVEL_ORMD = value; OnPropertyChanged("LANNEVEL_ORMD"); } }
		/// <summary>
		/// LANNEVEL_LithiumBattery, LANNEVEL_DryIce, LANNEVEL_ORMD and this flag are independent of
		/// one another. Any combination can be true, and Clear sets each false in turn.
		/// </summary>
		public bool LANNEVEL_HazMat { get { return _LANNEVEL_HazMat; } set { _LANNEVEL_HazMat = value; OnPropertyChanged("LANNEVEL_HazMat"); } }
		public bool LANNEVEL_Reference { get { return _LANNEVEL_Reference; } set { _LANNEVEL_Reference = value; OnPropertyChanged("LANNEVEL_Reference"); } }
		public bool LANNEVEL_PONumber { get { return _LANNEVEL_PONumber; } set { _LANNEVEL_PONumber = value; OnPropertyChanged("LANNEVEL_PONumber"); } }
		public bool LANNEVEL_InvoiceNumber { get { return _LANNEVEL_InvoiceNumber; } set { _LANNEVEL_InvoiceNumber = value; OnPropertyChanged("LANNEVEL_InvoiceNumber"); } }
		public bool LANNEVEL_RMA { get { return _LANNEVEL_RMA; } set { _LANNEVEL_RMA = value; OnPropertyChanged("LANNEVEL_RMA"); } }
		/// <summary>
		/// A flag of its own, not derived from the Print-As-You-Go buttons. Setting it does not
		/// change LANNEVEL_ShipPrintAsYouGoButton or LANNEVEL_ClosePrintAsYouGoButton.
		/// </summary>
		public bool LANNEVEL_PrintAsYouGo { get { return _LANNEVEL_PrintAsYouGo; } set { _LANNEVEL_PrintAsYouGo = value; OnPropertyChanged("LANNEVEL_PrintAsYouGo"); } }

		#region LANNEVEL buttons properties
		/// <summary>
		/// The five LANNEVEL button flags are independent. Clear resets them in this declared
		/// order: Print, Close, Confirm, Ship, then DeleteAll.
		/// </summary>
		public bool LANNEVEL_PrintButton { get { return _LANNEVEL_PrintButton; } set { _LANNEVEL_PrintButton = value; OnPropertyChanged("LANNEVEL_PrintButton"); } }
		public bool LANNEVEL_CloseButton { get { return _LANNEVEL_CloseButton; } set { _LANNEVEL_CloseButton = value; OnPropertyChanged("LANNEVEL_CloseButton"); } }
		public bool LANNEVEL_ConfirmButton { get { return _LANNEVEL_ConfirmButton; } set { _LANNEVEL_ConfirmButton = value; OnPropertyChanged("LANNEVEL_ConfirmButton"); } }
		public bool LANNEVEL_ShipButton { get { return _LANNEVEL_ShipButton; } set { _LANNEVEL_ShipButton = value; OnPropertyChanged("LANNEVEL_ShipButton"); } }
		public bool LANNEVEL_DeleteAllButton { get { return _LANNEVEL_DeleteAllButton; } set { _LANNEVEL_DeleteAllButton = value; OnPropertyChanged("LANNEVEL_DeleteAllButton"); } }
		#endregion

		/// <summary>
		/// This flag is the button that opens the multi-piece area. It is separate from the LANNEVEL_
		/// flags for controls inside it.
		/// </summary>
		public bool LANNEVELButton { get { return _LANNEVELButton; } set { _LANNEVELButton = value; OnPropertyChanged("LANNEVELButton"); } }
        /// <summary>
        /// Main-set dimensions flag. The LTL_ and Returns_ DimensionsDatabaseDropDown flags and
        /// LANNEVEL_DimensionDatabase each have separate fields.
        /// </summary>
        public bool DimensionsDatabaseDropDown { get { return _DimensionsDatabaseDropDown; } set { _DimensionsDatabaseDropDown = value; OnPropertyChanged("DimensionsDatabaseDropDown"); } }
        public bool AddToAddressBookFlag { get { return _AddToAddressBookFlag; } set { _AddToAddressBookFlag = value; OnPropertyChanged("AddToAddressBookFlag"); } }
        /// <summary>
        /// Independent of AddToAddressBookFlag. Clear resets AddToAddressBookFlag first and this
        /// one next.
        /// </summary>
        public bool AddToAddressBookReturnsFlag { get { return _AddToAddressBookReturnsFlag; } set { _AddToAddressBookReturnsFlag = value; OnPropertyChanged("AddToAddressBookReturnsFlag"); } }
        public bool AddressVerificationButton { get { return _AddressVerificationButton; } set { _AddressVerificationButton = value; OnPropertyChanged("AddressVerificationButton"); } }
        /// <summary>
        /// Main-set Country, separate from Returns_Country. The LTL group declares no Country flag
        /// at all.
        /// </summary>
        public bool Country { get { return _Country; } set {  _Country = value; OnPropertyChanged("Country"); } }
        /// <summary>
        /// First address flag that Clear resets, right after HoldFileLookup. The address flags from
        /// here to LocationNo are reset in the same order they are declared.
        /// </summary>
        public bool AddressId { get { return _AddressId; } set {  _AddressId = value; OnPropertyChanged("AddressId"); } }
        public bool IntegrationId { get { return _IntegrationId; } set {  _IntegrationId = value; OnPropertyChanged("IntegrationId"); } }
        public bool ContactName { get { return _ContactName; } set { _ContactName = value; OnPropertyChanged("ContactName"); } }
        public bool CompanyName { get { return _CompanyName; } set {  _CompanyName = value; OnPropertyChanged("CompanyName"); } }
        public bool Address1 { get { return _Address1; } set { _Address1 = value; OnPropertyChanged("Address1"); } }
        public bool Address2 { get { return _Address2; } set { _Address2 = value; OnPropertyChanged("Address2"); } }
        public bool PostalCode { get { return _PostalCode; } set { _PostalCode = value; OnPropertyChanged("PostalCode"); } }
        public bool State { get { return _State; } set { _State = value; OnPropertyChanged("State"); } }
        public bool City { get { return _City; } set { _City = value; OnPropertyChanged("City"); } }
        public bool Phone { get { return _Phone; } set { _Phone = value; OnPropertyChanged("Phone"); } }
        public bool Residential { get { return _Residential; } set {  _Residential = value; OnPropertyChanged("Residential"); } }
        /// <summary>
        /// TaxId and LocationNo exist only in the main set; neither the LTL_ nor the Returns_ group
        /// has them.
        /// </summary>
        public bool TaxId { get { return _TaxId; } set {  _TaxId = value; OnPropertyChanged("TaxId"); } }
        public bool LocationNo { get { return _LocationNo; } set { _LocationNo = value; OnPropertyChanged("LocationNo"); } }
        public bool Reference { get { return _Reference; } set { _Reference = value; OnPropertyChanged("Reference"); } }
        public bool PONumber { get { return _PONumber; } set { _PONumber = value; OnPropertyChanged("PONumber"); } }
        public bool InvoiceNumber { get { return _InvoiceNumber; } set { _InvoiceNumber = value; OnPropertyChanged("InvoiceNumber"); } }
        public bool Department { get { return _Department; } set { _Department = value; OnPropertyChanged("Department"); } }
        /// <summary>
        /// Reset by Clear among the main address and reference flags, between Department and
        /// NumberOfPackages. No Returns_ flag is touched by it.
        /// </summary>
        public bool ReturnAddress { get { return _ReturnAddress; } set {  _ReturnAddress = value; OnPropertyChanged("ReturnAddress"); } }
        public bool NumberOfPackages { get { return _NumberOfPackages; } set { _NumberOfPackages = value; OnPropertyChanged("NumberOfPackages"); } }
        public bool IdenticalPackages { get { return _IdenticalPackages; } set { _IdenticalPackages = value; OnPropertyChanged("IdenticalPackages"); } }
        public bool PackageWeight { get { return _PackageWeight; } set { _PackageWeight = value; OnPropertyChanged("PackageWeight"); } }
        public bool ServiceType { get { return _ServiceType; } set { _ServiceType = value; OnPropertyChanged("ServiceType"); } }
        public bool PackageType { get { return _PackageType; } set {  _PackageType = value; OnPropertyChanged("PackageType"); } }
        /// <summary>
        /// Reset by Clear right after PackageType. Neither flag's setter writes the other's field.
        /// </summary>
        public bool AdmissibilityPackageType { get { return _AdmissibilityPackageType; } set {  _AdmissibilityPackageType = value; OnPropertyChanged("AdmissibilityPackageType"); } }
        public bool Length { get { return _Length; } set { _Length = value; OnPropertyChanged("Length"); } }
        public bool Width { get { return _Width; } set { _Width = value; OnPropertyChanged("Width"); } }
        public bool Height { get { return _Height; } set { _Height = value; OnPropertyChanged("Height"); } }
        public bool DimensionsMeasurementType { get { return _DimensionsMeasurementType; } set { _DimensionsMeasurementType = value; OnPropertyChanged("DimensionsMeasurementType"); } }
        public bool WeightMeasurementType { get { return _WeightMeasurementType; } set { _WeightMeasurementType = value; OnPropertyChanged("WeightMeasurementType"); } }
        /// <summary>
        /// A main-set-only flag. The Returns_ date flags (Returns_PickupDate, Returns_ExpireDate)
        /// are separate and are not changed when this one is set.
        /// </summary>
        public bool ShipDate { get { return _ShipDate; } set {  _ShipDate = value; OnPropertyChanged("ShipDate"); } }
        public bool DeclaredValueAmount { get { return _DeclaredValueAmount; } set { _DeclaredValueAmount = value; OnPropertyChanged("DeclaredValueAmount"); } }
        public bool DeclaredValueCurrency { get { return _DeclaredValueCurrency; } set { _DeclaredValueCurrency = value; OnPropertyChanged("DeclaredValueCurrency"); } }
        public bool PaymentType { get { return _PaymentType; } set { _PaymentType = value; OnPropertyChanged("PaymentType"); } }
        public bool AccountNumber { get { return _AccountNumber; } set {  _AccountNumber = value; OnPropertyChanged("AccountNumber"); } }
        /// <summary>
        /// The last of the main package and payment flags. Clear resets it just before Country.
        /// </summary>
        public bool IORFacilityCode { get { return _IORFacilityCode; } set {  _IORFacilityCode = value; OnPropertyChanged("IORFacilityCode"); } }
        /// <summary>
        /// Separate from PackageWeight, LTL weight flags and Returns_PackageWeight. Clear resets it
        /// second, after ConfirmEdit_TrackingNumber.
        /// </summary>
        public bool ConfirmEdit_Weight { get { return _ConfirmEdit_Weight; } set { _ConfirmEdit_Weight = value; OnPropertyChanged("ConfirmEdit_Weight"); } }
        /// <summary>
        /// Declared last among the properties but reset first by Clear. Its notification is the
        /// first one any listener sees during a Clear.
        /// </summary>
        public bool ConfirmEdit_TrackingNumber { get { return _ConfirmEdit_TrackingNumber; } set { _ConfirmEdit_TrackingNumber = value; OnPropertyChanged("ConfirmEdit_TrackingNumber"); } }
        /// <summary>
        /// Assigns false through each property's setter rather than the fields, so every flag it
        /// names raises its own notification, one per line, in the order written. It does not check
        /// current values, so a fully cleared object raises the same full set again. It leaves
        /// B13AFilingOption, ExportStatementData, CanadianExportPermit, UploadETDEdit and
        /// LTL_InsidePickupTerms untouched.
        /// </summary>
        public void Clear()
        {
            // Resets happen one at a time, so a listener reacting to this first notification still
            // sees every later flag holding its old value until its own line runs.
            ConfirmEdit_TrackingNumber = false;
            ConfirmEdit_Weight = false;
            // HoldFileLookup is reset here with the main set. LTL_HoldFileLookup and
            // Returns_HoldFileLookup are reset later, in their own blocks.
            HoldFileLookup = false;
            // The address, reference and package flags from here to IORFacilityCode follow their
            // declaration order, so their notifications arrive in that order.
            AddressId = false;
            IntegrationId = false;
            ContactName = false;
            CompanyName = false;
            Address1 = false;
            Address2 = false;
            PostalCode = false;
            State = false;
            City = false;
            Phone = false;
            Residential = false;
            TaxId = false;
            LocationNo = false;
            Reference = false;
            PONumber = false;
            InvoiceNumber = false;
            Department = false;
            ReturnAddress = false;
            NumberOfPackages = false;
            IdenticalPackages = false;
            PackageWeight = false;
            ServiceType = false;
            PackageType = false;
            AdmissibilityPackageType = false;
            Length = false;
            Width = false;
            Height = false;
            DimensionsMeasurementType = false;
            WeightMeasurementType = false;
            ShipDate = false;
            DeclaredValueAmount = false;
            DeclaredValueCurrency = false;
            PaymentType = false;
            AccountNumber = false;
            IORFacilityCode = false;
            // Order inside Clear affects only the order of notifications, not the final state. No
            // setter reads or writes another flag's field.
            Country = false;
            AddressVerificationButton = false;
            EmailAlertsButton = false;
            AddToAddressBookFlag = false;
            AddToAddressBookReturnsFlag = false;
            DimensionsDatabaseDropDown = false;
            // LANNEVELButton is reset before any LANNEVEL_ flag. A listener on it therefore runs
            // while the LANNEVEL_ flags may still be true.
            LANNEVELButton = false;

            //LANNEVEL Shipments - "Package Properties" booleans

            LANNEVEL_Weight = false;
            LANNEVEL_PackageCount = false;
            LANNEVEL_Length = false;
            LANNEVEL_Width = false;
            LANNEVEL_Height = false;
            LANNEVEL_DimensionDatabase = false;
            LANNEVEL_DeclaredValue = false;
            LANNEVEL_SignatureOptions = false;
            LANNEVEL_NonStandardPackage = false;
            LANNEVEL_SQE = false;
            LANNEVEL_NonMachinable = false;
            LANNEVEL_LithiumBattery = false;
            LANNEVEL_DryIce = false;
            LANNEVEL_ORMD = false;
            LANNEVEL_HazMat = false;
            LANNEVEL_Reference = false;
            LANNEVEL_PONumber = false;
            LANNEVEL_InvoiceNumber = false;
            LANNEVEL_RMA = false;

            //LANNEVEL Shipments - Buttons booleans

            LANNEVEL_PrintButton = false;
            // Each button flag is reset on its own; resetting LANNEVEL_CloseButton does not reset
            // LANNEVEL_ClosePrintAsYouGoButton, which has its own line below.
            LANNEVEL_CloseButton = false;
            LANNEVEL_ConfirmButton = false;
            LANNEVEL_ShipButton = false;
            LANNEVEL_DeleteAllButton = false;

            //Print-As-You-Go Properties
            LANNEVEL_PrintAsYouGo = false;
            // The Print-As-You-Go group resets LANNEVEL_PrintAsYouGo first, then these three
            // buttons, in the order written.
            LANNEVEL_AddButton = false;
            LANNEVEL_ShipPrintAsYouGoButton = false;
            LANNEVEL_ClosePrintAsYouGoButton = false;

            // Customs and commercial-invoice flags are reset from here to
            // DocumentCountryOfManufacture. B13AFilingOption, ExportStatementData and
            // CanadianExportPermit are not in this block.
            DutyTaxPaymentType = false;
            DutyTaxAccountNumber = false;
            PartiesRelated = false;
            NAFTAApplies = false;
            NAFTARole = false;
            CommodityID = false;
            CommodityDescription = false;
            NumberOfUnits = false;
            UnitValue = false;
            CustomsValue = false;
            CommodityWeight = false;
            CommodityIndividualWeight = false;
            CountryOfManufacture = false;
            HarmonizedCode = false;
            CommodityPartNumber = false;
            CommodityMarksAndNumbers = false;
            CommoditySmartPostDescriptiveURL = false;
            CommodityExportLicenseNumber = false;
            CommodityExportLicenseDate = false;
            CommodityAddToShipment = false;
            CommodityAddNew = false;
            AESCitationNumber = false;
            // B13ARequired is reset here. B13AFilingOption, though related by name, has no line in
            // Clear.
            B13ARequired = false;
            // TermsOfSale through MiscCharge reset the five shared fields, so the
            // CommercialInvoice aliases also read false afterwards. Their own names receive no
            // notification from this method.
            TermsOfSale = false;
            PurposeOfShipment = false;
            FreightCharge = false;
            InsuranceCharge = false;
            MiscCharge = false;
            CommodityUnitOfMeasure = false;
            MiscChargeType = false;
            CommercialInvoiceInsertSignature = false;
            CommercialInvoiceInsertLetterhead = false;
            AESFillingType = false;
            FTRExemptionType = false;
            AESCitationNumberType = false;
            // Only UploadETD is reset here; UploadETDEdit keeps its value through Clear.
            UploadETD = false;
            CommercialInvoiceComment1 = false;
            CommercialInvoiceComment2 = false;
            CommercialInvoiceComment3 = false;
            InternationalDocumentsToPrintCommercialInvoice = false;
            InternationalDocumentsToPrintProformaInvoice = false;
            InternationalDocumentsToPrintCertificateOfOrigin = false;
            InternationalDocumentsToPrintShipmentDetail = false;
            InternationalDocumentsToPrintNAFTACertificateOfOrigin = false;
            // DocumentDescription and DocumentCountryOfManufacture are reset last in the customs
            // block. They are separate from CommodityDescription and CountryOfManufacture, which
            // were reset earlier.
            DocumentDescription = false;
            DocumentCountryOfManufacture = false;
            // The Returns_ block matches the Returns_ property order, from Returns_EmailMessage
            // down to Returns_AddressId. Each line touches only its own field.
            Returns_EmailMessage = false;
            Returns_Type = false;
            Returns_MerchantPhoneNumber = false;
            Returns_EmailReturnMessage = false;
            Returns_ExpireDate = false;
            Returns_EmailAddress = false;
            Returns_CloseTime = false;
            Returns_ReadyTime = false;
            Returns_PickupInstructions = false;
            Returns_PickupDate = false;
            Returns_ItemDescription = false;
            Returns_PaymentAccountNumber = false;
            Returns_PaymentType = false;
            Returns_DeclaredValueCurrency = false;
            Returns_DeclaredValueAmount = false;
            Returns_DimensionsDatabaseDropDown = false;
            Returns_DimensionType = false;
            Returns_Length = false;
            Returns_Height = false;
            Returns_Width = false;
            Returns_PackageType = false;
            Returns_ServiceType = false;
            Returns_WeightTypes = false;
            Returns_PackageWeight = false;
            Returns_IdenticalPackages = false;
            Returns_NumberOfPackages = false;
            Returns_RecipientAddress = false;
            Returns_RMANumber = false;
            Returns_Department = false;
            Returns_InvoiceNumber = false;
            Returns_PONumber = false;
            Returns_Reference = false;
            Returns_MailerID = false;
            Returns_Residential = false;
            Returns_City = false;
            Returns_Address2 = false;
            Returns_Address1 = false;
            Returns_Company = false;
            Returns_Contact = false;
            Returns_Country = false;
            Returns_Phone = false;
            Returns_State = false;
            Returns_PostalCode = false;
            Returns_AddressVerificationButton = false;
            Returns_IntegrationId = false;
            Returns_HoldFileLookup = false;
            Returns_AddressId = false;
            // The LTL block uses its own order, mostly alphabetical, and not the LTL property
            // order. It has no line for LTL_InsidePickupTerms, which keeps its value.
            LTL_AddressID = false;
            LTL_Address1 = false;
            LTL_Address2 = false;
            LTL_AddressVerificationButton = false;
            LTL_AddToAddressBookFlag = false;
            LTL_City = false;
            LTL_CompanyName = false;
            LTL_ContactName = false;
            LTL_DeclaredValueAmount = false;
            LTL_DeclaredValueCurrency = false;
            LTL_DeclaredValueUnits = false;
            LTL_DimensionsDatabaseDropDown = false;
            LTL_DimensionsMeasurementType = false;
            LTL_Height = false;
            LTL_HoldFileLookup = false;
            LTL_IntegrationId = false;
            LTL_Length = false;
            LTL_NumberOfPackages = false;
            LTL_PackageType = false;
            LTL_Phone = false;
            LTL_PONumber = false;
            LTL_PostalCode = false;
            LTL_Residential = false;
            LTL_ServiceType = false;
            LTL_State = false;
            LTL_WeightMeasurementType = false;
            LTL_Width = false;
            // The unseparated LTL names (LTLBOLType through LTLVolumeTypes) are reset together
            // here, after the LTL_ flags with an underscore.
            LTLBOLType = false;
            LTLExcessLiability = false;
            LTLLineItemDescription = false;
            LTLLineItemHandlingUnits = false;
            LTLLineItemID = false;
            LTLLineItemNMFCClass = false;
            LTLLineItemNMFCItemNumber = false;
            LTLVolumeTypes = false;
            // The last three LTL resets are the shipper-number and BOL-number flags. LTL_BOLNumber
            // is the final notification any Clear raises.
            LTL_ShipperNumber1 = false;
            LTL_ShipperNumber2 = false;
            LTL_BOLNumber = false;
        }

        /// <summary>
        /// Fields already default to false, so the Clear call here changes no value. Its only
        /// effect is one notification per flag Clear names, raised before any outside code holds a
        /// reference to the new object.
        /// </summary>
        public ShipScreenFocus()
        {
            Clear();
        }
    }
}
