// The ship service's data classes (namespace http://priravik.com/ws/ship/v18), which
// ShipmentConversion builds and reads.
namespace PriraVik.Shipping.WebServices.Labels.WebShip
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Address
    {
        public string City { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
        public bool Residential { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResidentialSpecified { get; set; }
        public string StateOrProvinceCode { get; set; }
        public string[] StreetLines { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class AlcoholDetail
    {
        public AlcoholRecipientType RecipientType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RecipientTypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum AlcoholRecipientType
    {
        CONSUMER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class AssociatedFreightLineItemDetail
    {
        public string Id { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class AssociatedShipmentDetail
    {
        public ShippingDocument Label { get; set; }
        public string Type { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum B13AFilingOptionType
    {
        FILED_ELECTRONICALLY,
        MANUALLY_ATTACHED,
        NOT_REQUIRED,
        SUMMARY_REPORTING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class BinaryBarcode
    {
        public BinaryBarcodeType Type { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum BinaryBarcodeType
    {
        ADDRESS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class BrokerDetail
    {
        public Party Broker { get; set; }
        public BrokerType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum BrokerType
    {
        IMPORT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CertificateOfOriginDetail
    {
        public CustomerImageUsage[] CustomerImageUsages { get; set; }
        public ShippingDocumentFormat DocumentFormat { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum ChargeBasisLevelType
    {
        CURRENT_PACKAGE,
        SUM_OF_PACKAGES,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public Localization Localization { get; set; }
        public string MeterNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum CodAddTransportationChargeBasisType
    {
        COD_SURCHARGE,
        NET_CHARGE,
        TOTAL_CUSTOMER_CHARGE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CodAddTransportationChargesDetail
    {
        public CodAddTransportationChargeBasisType ChargeBasis { get; set; }
        public ChargeBasisLevelType ChargeBasisLevel { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChargeBasisLevelSpecified { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChargeBasisSpecified { get; set; }
        public RateTypeBasisType RateTypeBasis { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateTypeBasisSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum CodCollectionType
    {
        ANY,
        CASH,
        COMPANY_CHECK,
        GUARANTEED_FUNDS,
        PERSONAL_CHECK,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CodDetail
    {
        public CodAddTransportationChargesDetail AddTransportationChargesDetail { get; set; }
        public Money CodCollectionAmount { get; set; }
        public Party CodRecipient { get; set; }
        public CodCollectionType CollectionType { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CodReturnPackageDetail
    {
        public ShippingDocument Label { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CommercialInvoice
    {
        public string[] Comments { get; set; }
        public Money FreightCharge { get; set; }
        public PurposeOfShipmentType Purpose { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PurposeSpecified { get; set; }
        public Money TaxesOrMiscellaneousCharge { get; set; }
        public string TermsOfSale { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CommercialInvoiceDetail
    {
        public CustomerImageUsage[] CustomerImageUsages { get; set; }
        public ShippingDocumentFormat Format { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Commodity
    {
        public string CIMarksAndNumbers { get; set; }
        public string CountryOfManufacture { get; set; }
        public Money CustomsValue { get; set; }
        public string Description { get; set; }
        public System.DateTime ExportLicenseExpirationDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExportLicenseExpirationDateSpecified { get; set; }
        public string ExportLicenseNumber { get; set; }
        public string HarmonizedCode { get; set; }
        public string NumberOfPieces { get; set; }
        public string PartNumber { get; set; }
        public decimal Quantity { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantitySpecified { get; set; }
        public string QuantityUnits { get; set; }
        public Money UnitPrice { get; set; }
        public Weight Weight { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CompletedHazardousPackageDetail
    {
        public ValidatedHazardousContainer[] Containers { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CompletedPackageDetail
    {
        public CodReturnPackageDetail CodReturnDetail { get; set; }
        public Weight DryIceWeight { get; set; }
        public CompletedHazardousPackageDetail HazardousPackageDetail { get; set; }
        public ShippingDocument Label { get; set; }
        public PackageOperationalDetail OperationalDetail { get; set; }
        public ShippingDocument[] PackageDocuments { get; set; }
        public PackageRating PackageRating { get; set; }
        public TrackingId[] TrackingIds { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CompletedShipmentDetail
    {
        public AssociatedShipmentDetail[] AssociatedShipments { get; set; }
        public CompletedPackageDetail[] CompletedPackageDetails { get; set; }
        public TrackingId MasterTrackingId { get; set; }
        public ShipmentOperationalDetail OperationalDetail { get; set; }
        public ShippingDocument[] ShipmentDocuments { get; set; }
        public ShipmentRating ShipmentRating { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Contact
    {
        public string CompanyName { get; set; }
        public string EMailAddress { get; set; }
        public string FaxNumber { get; set; }
        public string PagerNumber { get; set; }
        public string PersonName { get; set; }
        public string PhoneExtension { get; set; }
        public string PhoneNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ContactAndAddress
    {
        public Address Address { get; set; }
        public Contact Contact { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CustomDeliveryWindowDetail
    {
        public System.DateTime RequestDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestDateSpecified { get; set; }
        public DateRange RequestRange { get; set; }
        public System.DateTime RequestTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestTimeSpecified { get; set; }
        public CustomDeliveryWindowType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum CustomDeliveryWindowType
    {
        AFTER,
        BEFORE,
        BETWEEN,
        ON,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CustomDocumentDetail
    {
        public CustomLabelDetail CustomContent { get; set; }
        public ShippingDocumentFormat Format { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CustomLabelDetail
    {
        public CustomLabelTextBoxEntry[] TextBoxEntries { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CustomLabelPosition
    {
        public string X { get; set; }
        public int Y { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CustomLabelTextBoxEntry
    {
        public CustomLabelPosition BottomRightCorner { get; set; }
        public string[] DataFields { get; set; }
        public string FontSize { get; set; }
        public CustomLabelPosition Position { get; set; }
        public RotationType Rotation { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RotationSpecified { get; set; }
        public CustomLabelPosition TopLeftCorner { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CustomerImageUsage
    {
        public ImageId Id { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdSpecified { get; set; }
        public CustomerImageUsageType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum CustomerImageUsageType
    {
        LETTER_HEAD,
        SIGNATURE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CustomerReference
    {
        public CustomerReferenceType CustomerReferenceType { get; set; }
        public string Value { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum CustomerReferenceType
    {
        BILL_OF_LADING,
        CUSTOMER_REFERENCE,
        DEPARTMENT_NUMBER,
        INVOICE_NUMBER,
        P_O_NUMBER,
        RMA_ASSOCIATION,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CustomerSpecifiedLabelDetail
    {
        public LabelMaskableDataType[] MaskedData { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CustomsClearanceDetail
    {
        public BrokerDetail[] Brokers { get; set; }
        public CommercialInvoice CommercialInvoice { get; set; }
        public Commodity[] Commodities { get; set; }
        public CustomsOptionDetail CustomsOptions { get; set; }
        public Money CustomsValue { get; set; }
        public InternationalDocumentContentType DocumentContent { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentContentSpecified { get; set; }
        public Payment DutiesPayment { get; set; }
        public ExportDetail ExportDetail { get; set; }
        public Party ImporterOfRecord { get; set; }
        public Money InsuranceCharges { get; set; }
        public bool PartiesToTransactionAreRelated { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PartiesToTransactionAreRelatedSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class CustomsOptionDetail
    {
        public string Description { get; set; }
        public CustomsOptionType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum CustomsOptionType
    {
        EXHIBITION_TRADE_SHOW,
        FAULTY_ITEM,
        FOR_REPAIR,
        ITEM_FOR_LOAN,
        OTHER,
        REJECTED,
        TRIAL,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class DangerousGoodsContainer
    {
        public HazardousCommodityContent[] HazardousCommodities { get; set; }
        public string NumberOfContainers { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class DangerousGoodsDetail
    {
        public DangerousGoodsContainer[] Containers { get; set; }
        public string EmergencyContactNumber { get; set; }
        public string Offeror { get; set; }
        public HazardousCommodityOptionType[] Options { get; set; }
        public HazardousCommodityPackagingDetail Packaging { get; set; }
        public DangerousGoodsSignatory Signatory { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class DangerousGoodsSignatory
    {
        public string ContactName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class DateRange
    {
        public System.DateTime Begins { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BeginsSpecified { get; set; }
        public System.DateTime Ends { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndsSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class DeleteShipmentRequest
    {
        public ClientDetail ClientDetail { get; set; }
        public DeletionControlType DeletionControl { get; set; }
        public System.DateTime ShipTimestamp { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipTimestampSpecified { get; set; }
        public TrackingId TrackingId { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum DeletionControlType
    {
        DELETE_ALL_PACKAGES,
        DELETE_ONE_PACKAGE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Dimensions
    {
        public string Height { get; set; }
        public string Length { get; set; }
        public LinearUnits Units { get; set; }
        public string Width { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum DropoffType
    {
        BUSINESS_SERVICE_CENTER,
        DROP_BOX,
        REGULAR_PICKUP,
        REQUEST_COURIER,
        STATION,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class EMailDetail
    {
        public string EmailAddress { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class EMailLabelDetail
    {
        public string NotificationEMailAddress { get; set; }
        public string NotificationMessage { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum EMailNotificationRecipientType
    {
        BROKER,
        OTHER,
        RECIPIENT,
        SHIPPER,
        THIRD_PARTY,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class EtdDetail
    {
        public UploadDocumentReferenceDetail[] DocumentReferences { get; set; }
        public RequestedShippingDocumentType[] RequestedDocumentCopies { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ExportDetail
    {
        public B13AFilingOptionType B13AFilingOption { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool B13AFilingOptionSpecified { get; set; }
        public string ExportComplianceStatement { get; set; }
        public string PermitNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ExpressFreightDetail
    {
        public string BookingConfirmationNumber { get; set; }
        public int ShippersLoadAndCount { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class FreightBillOfLadingDetail
    {
        public ShippingDocumentFormat Format { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum FreightClassType
    {
        CLASS_050,
        CLASS_055,
        CLASS_060,
        CLASS_065,
        CLASS_070,
        CLASS_077_5,
        CLASS_085,
        CLASS_092_5,
        CLASS_100,
        CLASS_110,
        CLASS_125,
        CLASS_150,
        CLASS_175,
        CLASS_200,
        CLASS_250,
        CLASS_300,
        CLASS_400,
        CLASS_500,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum FreightCollectTermsType
    {
        NON_RECOURSE_SHIPPER_SIGNED,
        STANDARD,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class FreightGuaranteeDetail
    {
        public FreightGuaranteeType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum FreightGuaranteeType
    {
        GUARANTEED_DATE,
        GUARANTEED_MORNING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class FreightRateDetail
    {
        public string QuoteNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class FreightShipmentDetail
    {
        public Party AlternateBilling { get; set; }
        public FreightCollectTermsType CollectTermsType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollectTermsTypeSpecified { get; set; }
        public Money DeclaredValuePerUnit { get; set; }
        public string HazardousMaterialsEmergencyContactNumber { get; set; }
        public string HazardousMaterialsOfferor { get; set; }
        public LiabilityCoverageDetail LiabilityCoverageDetail { get; set; }
        public FreightShipmentLineItem[] LineItems { get; set; }
        public PrintedReference[] PrintedReferences { get; set; }
        public string PriraVikFreightAccountNumber { get; set; }
        public ContactAndAddress PriraVikFreightBillingContactAndAddress { get; set; }
        public FreightShipmentRoleType Role { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoleSpecified { get; set; }
        public FreightSpecialServicePayment[] SpecialServicePayments { get; set; }
        public string TotalHandlingUnits { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class FreightShipmentLineItem
    {
        public string Description { get; set; }
        public Dimensions Dimensions { get; set; }
        public FreightClassType FreightClass { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FreightClassSpecified { get; set; }
        public string HandlingUnits { get; set; }
        public HazardousCommodityOptionType HazardousMaterials { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HazardousMaterialsSpecified { get; set; }
        public string Id { get; set; }
        public string NmfcCode { get; set; }
        public PhysicalPackagingType Packaging { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackagingSpecified { get; set; }
        public string Pieces { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public Weight Weight { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum FreightShipmentRoleType
    {
        CONSIGNEE,
        // The receiving party that pays under collect terms: the consignee.
        RECIPIENT = CONSIGNEE,
        SHIPPER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class FreightSpecialServicePayment
    {
        public FreightShipmentRoleType PaymentType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaymentTypeSpecified { get; set; }
        public string SpecialService { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class HazardousCommodityContent
    {
        public HazardousCommodityDescription Description { get; set; }
        public HazardousCommodityQuantityDetail Quantity { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class HazardousCommodityDescription
    {
        public string HazardClass { get; set; }
        public string Id { get; set; }
        public string LabelText { get; set; }
        public HazardousCommodityPackingGroupType PackingGroup { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackingGroupSpecified { get; set; }
        public string ProperShippingName { get; set; }
        public string SequenceNumber { get; set; }
        public string[] SubsidiaryClasses { get; set; }
        public string TechnicalName { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum HazardousCommodityOptionType
    {
        BATTERY,
        HAZARDOUS_MATERIALS,
        ORM_D,
        SMALL_QUANTITY_EXCEPTION,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class HazardousCommodityPackagingDetail
    {
        public string Count { get; set; }
        public string Units { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum HazardousCommodityPackingGroupType
    {
        DEFAULT,
        I,
        II,
        III,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class HazardousCommodityQuantityDetail
    {
        public decimal Amount { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AmountSpecified { get; set; }
        public bool QuantityTypeSpecified { get; set; }
        public string Units { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class HoldAtLocationDetail
    {
        public ContactAndAddress LocationContactAndAddress { get; set; }
        public string LocationId { get; set; }
        public PriraVikLocationType LocationType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationTypeSpecified { get; set; }
        public string PhoneNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class HomeDeliveryPremiumDetail
    {
        public System.Nullable<System.DateTime> Date { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateSpecified { get; set; }
        public HomeDeliveryPremiumType HomeDeliveryPremiumType { get; set; }
        public string PhoneNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum HomeDeliveryPremiumType
    {
        APPOINTMENT,
        DATE_CERTAIN,
        EVENING,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum ImageId
    {
        IMAGE_1,
        IMAGE_4,
        IMAGE_5,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum InternationalDocumentContentType
    {
        DERIVED,
        DOCUMENTS_ONLY,
        NON_DOCUMENTS,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum LabelFormatType
    {
        COMMON2D,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum LabelMaskableDataType
    {
        TERMS_AND_CONDITIONS,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum LabelPrintingOrientationType
    {
        BOTTOM_EDGE_OF_TEXT_FIRST,
        TOP_EDGE_OF_TEXT_FIRST,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class LabelSpecification
    {
        public CustomerSpecifiedLabelDetail CustomerSpecifiedDetail { get; set; }
        public ShippingDocumentDispositionDetail[] Dispositions { get; set; }
        public ShippingDocumentImageType ImageType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageTypeSpecified { get; set; }
        public LabelFormatType LabelFormatType { get; set; }
        public LabelPrintingOrientationType LabelPrintingOrientation { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LabelPrintingOrientationSpecified { get; set; }
        public LabelStockType LabelStockType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LabelStockTypeSpecified { get; set; }
        public ContactAndAddress PrintedLabelOrigin { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum LabelStockType
    {
        PAPER_4X6,
        PAPER_4X8,
        PAPER_4X9,
        PAPER_85X11_BOTTOM_HALF_LABEL,
        PAPER_85X11_TOP_HALF_LABEL,
        STOCK_4X6,
        STOCK_4X675_LEADING_DOC_TAB,
        STOCK_4X675_TRAILING_DOC_TAB,
        STOCK_4X8,
        STOCK_4X9_LEADING_DOC_TAB,
        STOCK_4X9_TRAILING_DOC_TAB,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class LiabilityCoverageDetail
    {
        public Money CoverageAmount { get; set; }
        public LiabilityCoverageType CoverageType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CoverageTypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum LiabilityCoverageType
    {
        NEW,
        USED_OR_RECONDITIONED,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum LinearUnits
    {
        CM,
        IN,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Localization
    {
        public string LanguageCode { get; set; }
        public string LocaleCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Money
    {
        public decimal Amount { get; set; }
        public string Currency { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class NotificationDetail
    {
        public EMailDetail EmailDetail { get; set; }
        public Localization Localization { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum NotificationEventType
    {
        ON_DELIVERY,
        ON_EXCEPTION,
        ON_SHIPMENT,
        ON_TENDER,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum NotificationFormatType
    {
        HTML,
        TEXT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Op900Detail
    {
        public CustomerImageUsage[] CustomerImageUsages { get; set; }
        public ShippingDocumentFormat Format { get; set; }
        public CustomerReferenceType Reference { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReferenceSpecified { get; set; }
        public string SignatureName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class PackageBarcodes
    {
        public BinaryBarcode[] BinaryBarcodes { get; set; }
        public StringBarcode[] StringBarcodes { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class PackageOperationalDetail
    {
        public PackageBarcodes Barcodes { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class PackageRateDetail
    {
        public Weight BillingWeight { get; set; }
        public Money NetCharge { get; set; }
        public Surcharge[] Surcharges { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class PackageRating
    {
        public PackageRateDetail[] PackageRateDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class PackageSpecialServicesRequested
    {
        public AlcoholDetail AlcoholDetail { get; set; }
        public CodDetail CodDetail { get; set; }
        public DangerousGoodsDetail DangerousGoodsDetail { get; set; }
        public Weight DryIceWeight { get; set; }
        public PriorityAlertDetail PriorityAlertDetail { get; set; }
        public SignatureOptionDetail SignatureOptionDetail { get; set; }
        public string[] SpecialServiceTypes { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Party
    {
        public string AccountNumber { get; set; }
        public Address Address { get; set; }
        public Contact Contact { get; set; }
        public TaxpayerIdentification[] Tins { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Payment
    {
        public PaymentType PaymentType { get; set; }
        public Payor Payor { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum PaymentType
    {
        ACCOUNT,
        COLLECT,
        RECIPIENT,
        SENDER,
        THIRD_PARTY,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Payor
    {
        public Party ResponsibleParty { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class PendingShipmentDetail
    {
        public EMailLabelDetail EmailLabelDetail { get; set; }
        public System.DateTime ExpirationDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpirationDateSpecified { get; set; }
        public PendingShipmentType Type { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum PendingShipmentType
    {
        EMAIL,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum PhysicalPackagingType
    {
        BAG,
        BARREL,
        BASKET,
        BOX,
        BUCKET,
        BUNDLE,
        CARTON,
        CASE,
        CONTAINER,
        CYLINDER,
        DRUM,
        ENVELOPE,
        HAMPER,
        OTHER,
        PAIL,
        PALLET,
        PIECE,
        REEL,
        ROLL,
        SKID,
        TANK,
        TUBE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class PrintedReference
    {
        public PrintedReferenceType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
        public string Value { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum PrintedReferenceType
    {
        BILL_OF_LADING,
        SHIPPER_ID_NUMBER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class PriorityAlertDetail
    {
        public string[] Content { get; set; }
        public PriorityAlertEnhancementType[] EnhancementTypes { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum PriorityAlertEnhancementType
    {
        PRIORITY_ALERT_PLUS,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum PriraVikLocationType
    {
        PRIRAVIK_EXPRESS_STATION,
        PRIRAVIK_OFFICE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ProcessShipmentReply
    {
        public CompletedShipmentDetail CompletedShipmentDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ProcessShipmentRequest
    {
        public ClientDetail ClientDetail { get; set; }
        public RequestedShipment RequestedShipment { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum PurposeOfShipmentType
    {
        GIFT,
        NOT_SOLD,
        PERSONAL_EFFECTS,
        REPAIR_AND_RETURN,
        SAMPLE,
        SOLD,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class RateDiscount
    {
        public Money Amount { get; set; }
        public RateDiscountType RateDiscountType { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum RateDiscountType
    {
        BONUS,
        COUPON,
        EARNED,
        INCENTIVE,
        VOLUME,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum RateElementBasisType
    {
        NET_CHARGE,
        NET_CHARGE_EXCLUDING_TAXES,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum RateRequestType
    {
        LIST,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum RateTypeBasisType
    {
        ACCOUNT,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum RatedWeightMethod
    {
        DIM,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class RequestedPackageLineItem
    {
        public AssociatedFreightLineItemDetail[] AssociatedFreightLineItems { get; set; }
        public CustomerReference[] CustomerReferences { get; set; }
        public Dimensions Dimensions { get; set; }
        public PhysicalPackagingType PhysicalPackaging { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhysicalPackagingSpecified { get; set; }
        public string SequenceNumber { get; set; }
        public PackageSpecialServicesRequested SpecialServicesRequested { get; set; }
        public Weight Weight { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class RequestedShipment
    {
        public bool BlockInsightVisibility { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BlockInsightVisibilitySpecified { get; set; }
        public CustomsClearanceDetail CustomsClearanceDetail { get; set; }
        public string DeliveryInstructions { get; set; }
        public DropoffType DropoffType { get; set; }
        public ExpressFreightDetail ExpressFreightDetail { get; set; }
        public FreightShipmentDetail FreightShipmentDetail { get; set; }
        public LabelSpecification LabelSpecification { get; set; }
        public TrackingId MasterTrackingId { get; set; }
        public string PackagingType { get; set; }
        public ShipmentProcessingOptionsRequested ProcessingOptionsRequested { get; set; }
        public RateRequestType[] RateRequestTypes { get; set; }
        public Party Recipient { get; set; }
        public RequestedPackageLineItem[] RequestedPackageLineItems { get; set; }
        public string ServiceType { get; set; }
        public System.DateTime ShipTimestamp { get; set; }
        public Party Shipper { get; set; }
        public Payment ShippingChargesPayment { get; set; }
        public ShippingDocumentSpecification ShippingDocumentSpecification { get; set; }
        public SmartPostShipmentDetail SmartPostDetail { get; set; }
        public ShipmentSpecialServicesRequested SpecialServicesRequested { get; set; }
        public Money TotalInsuredValue { get; set; }
        public Weight TotalWeight { get; set; }
        public VariableHandlingChargeDetail VariableHandlingChargeDetail { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum RequestedShippingDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        CUSTOM_SHIPMENT_DOCUMENT,
        OP_900,
        PRIRAVIK_FREIGHT_STRAIGHT_BILL_OF_LADING,
        PRO_FORMA_INVOICE,
        RETURN_INSTRUCTIONS,
        VICS_BILL_OF_LADING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ReturnAssociationDetail
    {
        public System.DateTime ShipDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipDateSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ReturnInstructionsDetail
    {
        public string CustomText { get; set; }
        public ShippingDocumentFormat Format { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ReturnShipmentDetail
    {
        public ReturnAssociationDetail ReturnAssociation { get; set; }
        public ReturnType ReturnType { get; set; }
        public Rma Rma { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum ReturnType
    {
        PENDING,
        PRINT_RETURN_LABEL,
        PRIRAVIK_TAG,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum ReturnedRateType
    {
        PAYOR_ACCOUNT_PACKAGE,
        PAYOR_ACCOUNT_SHIPMENT,
        PAYOR_LIST_PACKAGE,
        PAYOR_LIST_SHIPMENT,
        PREFERRED_ACCOUNT_PACKAGE,
        PREFERRED_ACCOUNT_SHIPMENT,
        PREFERRED_LIST_PACKAGE,
        PREFERRED_LIST_SHIPMENT,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum ReturnedShippingDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        FREIGHT_ADDRESS_LABEL,
        OP_900,
        PRIRAVIK_FREIGHT_STRAIGHT_BILL_OF_LADING,
        PRO_FORMA_INVOICE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Rma
    {
        public string Reason { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum RotationType
    {
        LEFT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShipmentEventNotificationDetail
    {
        public ShipmentNotificationAggregationType AggregationType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AggregationTypeSpecified { get; set; }
        public ShipmentEventNotificationSpecification[] EventNotifications { get; set; }
        public string PersonalMessage { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShipmentEventNotificationSpecification
    {
        public NotificationEventType[] Events { get; set; }
        public ShipmentNotificationFormatSpecification FormatSpecification { get; set; }
        public NotificationDetail NotificationDetail { get; set; }
        public ShipmentNotificationRoleType Role { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoleSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum ShipmentNotificationAggregationType
    {
        PER_PACKAGE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShipmentNotificationFormatSpecification
    {
        public NotificationFormatType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum ShipmentNotificationRoleType
    {
        BROKER,
        OTHER,
        RECIPIENT,
        SHIPPER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShipmentOperationalDetail
    {
        public System.DateTime DeliveryDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryDateSpecified { get; set; }
        public string DeliveryDay { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryDaySpecified { get; set; }
        public string UrsaPrefixCode { get; set; }
        public string UrsaSuffixCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum ShipmentProcessingOptionType
    {
        FUTURE_DAY_SHIPMENT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShipmentProcessingOptionsRequested
    {
        public ShipmentProcessingOptionType[] Options { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShipmentRateDetail
    {
        public RateDiscount[] FreightDiscounts { get; set; }
        public FreightRateDetail FreightRateDetail { get; set; }
        public ReturnedRateType RateType { get; set; }
        public string RateZone { get; set; }
        public RatedWeightMethod RatedWeightMethod { get; set; }
        public SpecialRatingAppliedType[] SpecialRatingApplied { get; set; }
        public Surcharge[] Surcharges { get; set; }
        public Tax[] Taxes { get; set; }
        public Money TotalBaseCharge { get; set; }
        public Weight TotalBillingWeight { get; set; }
        public Money TotalFreightDiscounts { get; set; }
        public Money TotalNetCharge { get; set; }
        public Money TotalNetFreight { get; set; }
        public Money TotalNetPriraVikCharge { get; set; }
        public Money TotalSurcharges { get; set; }
        public VariableHandlingCharges VariableHandlingCharges { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShipmentRating
    {
        public ShipmentRateDetail[] ShipmentRateDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShipmentReply
    {
        public TransactionDetail TransactionDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShipmentSpecialServicesRequested
    {
        public CodDetail CodDetail { get; set; }
        public CustomDeliveryWindowDetail CustomDeliveryWindowDetail { get; set; }
        public EtdDetail EtdDetail { get; set; }
        public ShipmentEventNotificationDetail EventNotificationDetail { get; set; }
        public FreightGuaranteeDetail FreightGuaranteeDetail { get; set; }
        public HoldAtLocationDetail HoldAtLocationDetail { get; set; }
        public HomeDeliveryPremiumDetail HomeDeliveryPremiumDetail { get; set; }
        public PendingShipmentDetail PendingShipmentDetail { get; set; }
        public ReturnShipmentDetail ReturnShipmentDetail { get; set; }
        public string[] SpecialServiceTypes { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShippingDocument
    {
        public ShippingDocumentImageType ImageType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageTypeSpecified { get; set; }
        public ShippingDocumentPart[] Parts { get; set; }
        public ReturnedShippingDocumentType Type { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShippingDocumentDispositionDetail
    {
        public ShippingDocumentDispositionType DispositionType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DispositionTypeSpecified { get; set; }
        public ShippingDocumentEMailDetail EMailDetail { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum ShippingDocumentDispositionType
    {
        EMAILED,
        RETURNED,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShippingDocumentEMailDetail
    {
        public ShippingDocumentEMailRecipient[] EMailRecipients { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShippingDocumentEMailRecipient
    {
        public string Address { get; set; }
        public EMailNotificationRecipientType RecipientType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RecipientTypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShippingDocumentFormat
    {
        public ShippingDocumentDispositionDetail[] Dispositions { get; set; }
        public ShippingDocumentImageType ImageType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageTypeSpecified { get; set; }
        public Localization Localization { get; set; }
        public bool ProvideInstructions { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProvideInstructionsSpecified { get; set; }
        public ShippingDocumentStockType StockType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StockTypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum ShippingDocumentImageType
    {
        EPL2,
        PDF,
        PNG,
        ZPLII,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShippingDocumentPart
    {
        public byte[] Image { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ShippingDocumentSpecification
    {
        public CertificateOfOriginDetail CertificateOfOrigin { get; set; }
        public CommercialInvoiceDetail CommercialInvoiceDetail { get; set; }
        public CustomDocumentDetail[] CustomShipmentDocumentDetail { get; set; }
        public FreightBillOfLadingDetail FreightBillOfLadingDetail { get; set; }
        public Op900Detail Op900Detail { get; set; }
        public ReturnInstructionsDetail ReturnInstructionsDetail { get; set; }
        public RequestedShippingDocumentType[] ShippingDocumentTypes { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum ShippingDocumentStockType
    {
        OP_900_LL_B,
        PAPER_4X6,
        PAPER_LETTER,
        STOCK_4X6,
        STOCK_4X675_LEADING_DOC_TAB,
        STOCK_4X675_TRAILING_DOC_TAB,
        STOCK_4X8,
        STOCK_4X9_LEADING_DOC_TAB,
        STOCK_4X9_TRAILING_DOC_TAB,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class SignatureOptionDetail
    {
        public SignatureOptionType OptionType { get; set; }
        public string SignatureReleaseNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum SignatureOptionType
    {
        ADULT,
        DIRECT,
        INDIRECT,
        NO_SIGNATURE_REQUIRED,
        SERVICE_DEFAULT,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum SmartPostAncillaryEndorsementType
    {
        ADDRESS_CORRECTION,
        CARRIER_LEAVE_IF_NO_RESPONSE,
        CHANGE_SERVICE,
        FORWARDING_SERVICE,
        RETURN_SERVICE,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum SmartPostIndiciaType
    {
        MEDIA_MAIL,
        PARCEL_RETURN,
        PARCEL_SELECT,
        PRESORTED_BOUND_PRINTED_MATTER,
        PRESORTED_STANDARD,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class SmartPostShipmentDetail
    {
        public SmartPostAncillaryEndorsementType AncillaryEndorsement { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AncillaryEndorsementSpecified { get; set; }
        public string HubId { get; set; }
        public SmartPostIndiciaType Indicia { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IndiciaSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum SpecialRatingAppliedType
    {
        PRIRAVIK_ONE_RATE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class StringBarcode
    {
        public StringBarcodeType Type { get; set; }
        public string Value { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum StringBarcodeType
    {
        ADDRESS,
        ASTRA,
        GROUND,
        POSTAL,
        PRIRAVIK_1D,
        USPS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Surcharge
    {
        public Money Amount { get; set; }
        public string Description { get; set; }
        public SurchargeType SurchargeType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SurchargeTypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum SurchargeType
    {
        ADDITIONAL_HANDLING,
        ANCILLARY_FEE,
        APPOINTMENT_DELIVERY,
        BROKER_SELECT_OPTION,
        CANADIAN_DESTINATION,
        COD,
        CUT_FLOWERS,
        DANGEROUS_GOODS,
        DELIVERY_AREA,
        DELIVERY_CONFIRMATION,
        DELIVERY_ON_INVOICE_ACCEPTANCE,
        DOCUMENTATION_FEE,
        DRY_ICE,
        EMAIL_LABEL,
        EUROPE_FIRST,
        EXCESS_VALUE,
        EXHIBITION,
        EXPORT,
        EXTRA_SURFACE_HANDLING_CHARGE,
        EXTREME_LENGTH,
        FICE,
        FLATBED,
        FREIGHT_GUARANTEE,
        FREIGHT_ON_VALUE,
        FREIGHT_TO_COLLECT,
        FUEL,
        HOLD_AT_LOCATION,
        HOME_DELIVERY_APPOINTMENT,
        HOME_DELIVERY_DATE_CERTAIN,
        HOME_DELIVERY_EVENING,
        INSIDE_DELIVERY,
        INSIDE_PICKUP,
        INSURED_VALUE,
        INTERHAWAII,
        LIFTGATE_DELIVERY,
        LIFTGATE_PICKUP,
        LIMITED_ACCESS_DELIVERY,
        LIMITED_ACCESS_PICKUP,
        METRO_DELIVERY,
        METRO_PICKUP,
        NON_MACHINABLE,
        OFFSHORE,
        ON_CALL_PICKUP,
        OTHER,
        OUT_OF_DELIVERY_AREA,
        OUT_OF_PICKUP_AREA,
        OVERSIZE,
        OVER_DIMENSION,
        PIECE_COUNT_VERIFICATION,
        PRE_DELIVERY_NOTIFICATION,
        PRIORITY_ALERT,
        PRIRAVIK_INTRACOUNTRY_FEES,
        PRIRAVIK_TAG,
        PROTECTION_FROM_FREEZING,
        REGIONAL_MALL_DELIVERY,
        REGIONAL_MALL_PICKUP,
        REROUTE,
        RESCHEDULE,
        RESIDENTIAL_DELIVERY,
        RESIDENTIAL_PICKUP,
        RETURN_LABEL,
        SATURDAY_DELIVERY,
        SATURDAY_PICKUP,
        SIGNATURE_OPTION,
        TARP,
        THIRD_PARTY_CONSIGNEE,
        TRANSMART_SERVICE_FEE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Tax
    {
        public Money Amount { get; set; }
        public TaxType TaxType { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum TaxType
    {
        GST,
        HST,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum TaxesOrMiscellaneousChargeType
    {
        COMMISSIONS,
        DISCOUNTS,
        HANDLING_FEES,
        OTHER,
        ROYALTIES_AND_LICENSE_FEES,
        TAXES,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class TaxpayerIdentification
    {
        public string Number { get; set; }
        public TinType TinType { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum TinType
    {
        BUSINESS_NATIONAL,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class TrackingId
    {
        public string FormId { get; set; }
        public TrackingIdType TrackingIdType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrackingIdTypeSpecified { get; set; }
        public string TrackingNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum TrackingIdType
    {
        EXPRESS,
        FREIGHT,
        GROUND,
        PRIRAVIK,
        USPS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
        public Localization Localization { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class UploadDocumentReferenceDetail
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum UploadDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        NAFTA_CERTIFICATE_OF_ORIGIN,
        OTHER,
        PRO_FORMA_INVOICE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class ValidatedHazardousContainer
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class VariableHandlingChargeDetail
    {
        public Money FixedValue { get; set; }
        public decimal PercentValue { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PercentValueSpecified { get; set; }
        public RateElementBasisType RateElementBasis { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateElementBasisSpecified { get; set; }
        public RateTypeBasisType RateTypeBasis { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateTypeBasisSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class VariableHandlingCharges
    {
        public Money TotalCustomerCharge { get; set; }
        public Money VariableHandlingCharge { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class VersionId
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum VolumeUnits
    {
        CUBIC_FT,
        CUBIC_M,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public partial class Weight
    {
        public WeightUnits Units { get; set; }
        public decimal Value { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/ship/v18")]
    public enum WeightUnits
    {
        KG,
        LB,
    }

}
