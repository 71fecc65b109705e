// The rate service's data classes (namespace http://priravik.com/ws/rate/v19). Their members are
// those the request builder and the reply parser use.
namespace PriraVik.Rating.WebServices.WebRate
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class AncillaryFeeAndTax
    {
        public Money Amount { get; set; }
        public AncillaryFeeAndTaxType Type { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum AncillaryFeeAndTaxType
    {
        CLEARANCE_ENTRY_FEE,
        GOODS_AND_SERVICES_TAX,
        HARMONIZED_SALES_TAX,
        OTHER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class AssociatedFreightLineItemDetail
    {
        public string Id { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class BrokerDetail
    {
        public Party Broker { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum CarrierCodeType
    {
        FXFR,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum ClearanceBrokerageType
    {
        BROKER_INCLUSIVE,
        BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER,
        BROKER_SELECT,
        BROKER_SELECT_NON_RESIDENT_IMPORTER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string ClientProductId { get; set; }
        public string ClientProductVersion { get; set; }
        public string MeterNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum CodCollectionType
    {
        ANY,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class CodDetail
    {
        public Money CodCollectionAmount { get; set; }
        public CodCollectionType CollectionType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollectionTypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class CommercialInvoice
    {
        public PurposeOfShipmentType Purpose { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PurposeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class Commodity
    {
        public string CountryOfManufacture { get; set; }
        public Money CustomsValue { get; set; }
        public string Description { get; set; }
        public string HarmonizedCode { get; set; }
        public string NumberOfPieces { get; set; }
        public decimal Quantity { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantitySpecified { get; set; }
        public string QuantityUnits { get; set; }
        public Money UnitPrice { get; set; }
        public Weight Weight { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class Contact
    {
        public string CompanyName { get; set; }
        public string EMailAddress { get; set; }
        public string FaxNumber { get; set; }
        public string PersonName { get; set; }
        public string PhoneExtension { get; set; }
        public string PhoneNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class ContactAndAddress
    {
        public Address Address { get; set; }
        public Contact Contact { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class CustomerReference
    {
        public CustomerReferenceType CustomerReferenceType { get; set; }
        public string Value { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum CustomerReferenceType
    {
        CUSTOMER_REFERENCE,
        INVOICE_NUMBER,
        P_O_NUMBER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class CustomsClearanceDetail
    {
        public BrokerDetail[] Brokers { get; set; }
        public ClearanceBrokerageType ClearanceBrokerage { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClearanceBrokerageSpecified { get; set; }
        public CommercialInvoice CommercialInvoice { get; set; }
        public Commodity[] Commodities { get; set; }
        public Money CustomsValue { get; set; }
        public InternationalDocumentContentType DocumentContent { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentContentSpecified { get; set; }
        public Payment DutiesPayment { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum DangerousGoodsAccessibilityType
    {
        ACCESSIBLE,
        INACCESSIBLE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class DangerousGoodsContainer
    {
        public HazardousCommodityContent[] HazardousCommodities { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class DangerousGoodsDetail
    {
        public DangerousGoodsAccessibilityType Accessibility { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccessibilitySpecified { get; set; }
        public DangerousGoodsContainer[] Containers { get; set; }
        public HazardousCommodityOptionType[] Options { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum DayOfWeekType
    {
        FRI,
        MON,
        SAT,
        SUN,
        THU,
        TUE,
        WED,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class Dimensions
    {
        public string Height { get; set; }
        public string Length { get; set; }
        public LinearUnits Units { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsSpecified { get; set; }
        public string Width { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum DropoffType
    {
        BUSINESS_SERVICE_CENTER,
        DROP_BOX,
        REGULAR_PICKUP,
        REQUEST_COURIER,
        STATION,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class EdtCommodityTax
    {
        public EdtTaxDetail[] Taxes { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum EdtRequestType
    {
        ALL,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class EdtTaxDetail
    {
        public Money Amount { get; set; }
        public string Name { get; set; }
        public EdtTaxType TaxType { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum EdtTaxType
    {
        ADDITIONAL_TAXES,
        CONSULAR_INVOICE_FEE,
        CUSTOMS_SURCHARGES,
        DUTY,
        EXCISE_TAX,
        FOREIGN_EXCHANGE_TAX,
        GENERAL_SALES_TAX,
        IMPORT_LICENSE_FEE,
        INTERNAL_ADDITIONAL_TAXES,
        INTERNAL_SENSITIVE_PRODUCTS_TAX,
        OTHER,
        SENSITIVE_PRODUCTS_TAX,
        STAMP_TAX,
        STATISTICAL_TAX,
        TRANSPORT_FACILITIES_TAX,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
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

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum FreightCollectTermsType
    {
        NON_RECOURSE_SHIPPER_SIGNED,
        STANDARD,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class FreightGuaranteeDetail
    {
        public FreightGuaranteeType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum FreightGuaranteeType
    {
        GUARANTEED_DATE,
        GUARANTEED_MORNING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class FreightRateDetail
    {
        public FreightRateNotation[] Notations { get; set; }
        public string QuoteNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class FreightRateNotation
    {
        public string Description { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class FreightShipmentDetail
    {
        public Party AlternateBilling { get; set; }
        public FreightCollectTermsType CollectTermsType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollectTermsTypeSpecified { get; set; }
        public LiabilityCoverageDetail LiabilityCoverageDetail { get; set; }
        public FreightShipmentLineItem[] LineItems { get; set; }
        public string PriraVikFreightAccountNumber { get; set; }
        public ContactAndAddress PriraVikFreightBillingContactAndAddress { get; set; }
        public FreightShipmentRoleType Role { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoleSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class FreightShipmentLineItem
    {
        public Dimensions Dimensions { get; set; }
        public FreightClassType FreightClass { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FreightClassSpecified { get; set; }
        public string HandlingUnits { get; set; }
        public string Id { get; set; }
        public PhysicalPackagingType Packaging { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackagingSpecified { get; set; }
        public string Pieces { get; set; }
        public Weight Weight { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum FreightShipmentRoleType
    {
        CONSIGNEE,
        SHIPPER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class HazardousCommodityContent
    {
        public HazardousCommodityDescription Description { get; set; }
        public HazardousCommodityOptionDetail Options { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class HazardousCommodityDescription
    {
        public string HazardClass { get; set; }
        public string Id { get; set; }
        public string LabelText { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum HazardousCommodityLabelTextOptionType
    {
        STANDARD,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class HazardousCommodityOptionDetail
    {
        public string CustomerSuppliedLabelText { get; set; }
        public HazardousCommodityLabelTextOptionType LabelTextOption { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LabelTextOptionSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum HazardousCommodityOptionType
    {
        HAZARDOUS_MATERIALS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class HoldAtLocationDetail
    {
        public ContactAndAddress LocationContactAndAddress { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class HomeDeliveryPremiumDetail
    {
        public HomeDeliveryPremiumType HomeDeliveryPremiumType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HomeDeliveryPremiumTypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum HomeDeliveryPremiumType
    {
        APPOINTMENT,
        DATE_CERTAIN,
        EVENING,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum InternationalDocumentContentType
    {
        DOCUMENTS_ONLY,
        NON_DOCUMENTS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class LiabilityCoverageDetail
    {
        public Money CoverageAmount { get; set; }
        public LiabilityCoverageType CoverageType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CoverageTypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum LiabilityCoverageType
    {
        NEW,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum LinearUnits
    {
        CM,
        IN,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class Money
    {
        public string Amount { get; set; }
        public string Currency { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class Notification
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public NotificationSeverityType Severity { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class PackageSpecialServicesRequested
    {
        public CodDetail CodDetail { get; set; }
        public DangerousGoodsDetail DangerousGoodsDetail { get; set; }
        public Weight DryIceWeight { get; set; }
        public PriorityAlertDetail PriorityAlertDetail { get; set; }
        public SignatureOptionDetail SignatureOptionDetail { get; set; }
        public string[] SpecialServiceTypes { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class Party
    {
        public string AccountNumber { get; set; }
        public Address Address { get; set; }
        public Contact Contact { get; set; }
        public TaxpayerIdentification[] Tins { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class Payment
    {
        public PaymentType PaymentType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaymentTypeSpecified { get; set; }
        public Payor Payor { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum PaymentType
    {
        RECIPIENT,
        SENDER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class Payor
    {
        public Party ResponsibleParty { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class PendingShipmentDetail
    {
        public PendingShipmentType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum PendingShipmentType
    {
        EMAIL,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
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
        CRATE,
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class PriorityAlertDetail
    {
        public PriorityAlertEnhancementType[] EnhancementTypes { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum PriorityAlertEnhancementType
    {
        PRIORITY_ALERT_PLUS,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum PurposeOfShipmentType
    {
        SAMPLE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class RateDiscount
    {
        public Money Amount { get; set; }
        public string Description { get; set; }
        public RateDiscountType RateDiscountType { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum RateDiscountType
    {
        BONUS,
        COUPON,
        EARNED,
        OTHER,
        VOLUME,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum RateElementBasisType
    {
        BASE_CHARGE,
        NET_CHARGE,
        NET_FREIGHT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class RateReply
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        public Notification[] Notifications { get; set; }
        public RateReplyDetail[] RateReplyDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class RateReplyDetail
    {
        public DayOfWeekType DeliveryDayOfWeek { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryDayOfWeekSpecified { get; set; }
        public System.DateTime DeliveryTimestamp { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryTimestampSpecified { get; set; }
        public bool IneligibleForMoneyBackGuarantee { get; set; }
        public RatedShipmentDetail[] RatedShipmentDetails { get; set; }
        public string ServiceType { get; set; }
        public TransitTimeType TransitTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TransitTimeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class RateRequest
    {
        public CarrierCodeType[] CarrierCodes { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public RequestedShipment RequestedShipment { get; set; }
        public bool ReturnTransitAndCommit { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnTransitAndCommitSpecified { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public ServiceOptionType[] VariableOptions { get; set; }
        public VersionId Version { get; set; }
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum RateRequestType
    {
        LIST,
        NONE,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum RateTypeBasisType
    {
        ACCOUNT,
        LIST,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class RatedShipmentDetail
    {
        public ShipmentRateDetail ShipmentRateDetail { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum RatedWeightMethod
    {
        DIM,
        MIXED,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class RequestedPackageLineItem
    {
        public AssociatedFreightLineItemDetail[] AssociatedFreightLineItems { get; set; }
        public CustomerReference[] CustomerReferences { get; set; }
        public Dimensions Dimensions { get; set; }
        public string GroupPackageCount { get; set; }
        public Money InsuredValue { get; set; }
        public string ItemDescription { get; set; }
        public PhysicalPackagingType PhysicalPackaging { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhysicalPackagingSpecified { get; set; }
        public string SequenceNumber { get; set; }
        public PackageSpecialServicesRequested SpecialServicesRequested { get; set; }
        public VariableHandlingChargeDetail VariableHandlingChargeDetail { get; set; }
        public Weight Weight { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class RequestedShipment
    {
        public CustomsClearanceDetail CustomsClearanceDetail { get; set; }
        public DropoffType DropoffType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DropoffTypeSpecified { get; set; }
        public EdtRequestType EdtRequestType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EdtRequestTypeSpecified { get; set; }
        public FreightShipmentDetail FreightShipmentDetail { get; set; }
        public string PackageCount { get; set; }
        public string PackagingType { get; set; }
        public string PreferredCurrency { get; set; }
        public RateRequestType[] RateRequestTypes { get; set; }
        public Party Recipient { get; set; }
        public RequestedPackageLineItem[] RequestedPackageLineItems { get; set; }
        public string ServiceType { get; set; }
        public System.DateTime ShipTimestamp { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipTimestampSpecified { get; set; }
        public ShipmentOnlyFieldsType[] ShipmentOnlyFields { get; set; }
        public Party Shipper { get; set; }
        public Payment ShippingChargesPayment { get; set; }
        public SmartPostShipmentDetail SmartPostDetail { get; set; }
        public ShipmentSpecialServicesRequested SpecialServicesRequested { get; set; }
        public Money TotalInsuredValue { get; set; }
        public Weight TotalWeight { get; set; }
        public VariableHandlingChargeDetail VariableHandlingChargeDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class ReturnShipmentDetail
    {
        public ReturnType ReturnType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnTypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum ReturnType
    {
        PENDING,
        PRINT_RETURN_LABEL,
        PRIRAVIK_TAG,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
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

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum ServiceOptionType
    {
        FREIGHT_GUARANTEE,
        PRIRAVIK_ONE_RATE,
        SATURDAY_DELIVERY,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum ShipmentOnlyFieldsType
    {
        INSURED_VALUE,
        WEIGHT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class ShipmentRateDetail
    {
        public AncillaryFeeAndTax[] AncillaryFeesAndTaxes { get; set; }
        public EdtCommodityTax[] DutiesAndTaxes { get; set; }
        public RateDiscount[] FreightDiscounts { get; set; }
        public FreightRateDetail FreightRateDetail { get; set; }
        public string RateScale { get; set; }
        public ReturnedRateType RateType { get; set; }
        public string RateZone { get; set; }
        public RatedWeightMethod RatedWeightMethod { get; set; }
        public SpecialRating[] SpecialRatingApplied { get; set; }
        public Surcharge[] Surcharges { get; set; }
        public Tax[] Taxes { get; set; }
        public Money TotalBaseCharge { get; set; }
        public Weight TotalBillingWeight { get; set; }
        public Money TotalFreightDiscounts { get; set; }
        public Money TotalNetFreight { get; set; }
        public Money TotalNetPriraVikCharge { get; set; }
        public Money TotalSurcharges { get; set; }
        public VariableHandlingCharges TotalVariableHandlingCharges { get; set; }
        public VariableHandlingCharges VariableHandlingCharges { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class ShipmentSpecialServicesRequested
    {
        public CodDetail CodDetail { get; set; }
        public FreightGuaranteeDetail FreightGuaranteeDetail { get; set; }
        public HoldAtLocationDetail HoldAtLocationDetail { get; set; }
        public HomeDeliveryPremiumDetail HomeDeliveryPremiumDetail { get; set; }
        public PendingShipmentDetail PendingShipmentDetail { get; set; }
        public ReturnShipmentDetail ReturnShipmentDetail { get; set; }
        public string[] SpecialServiceTypes { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class SignatureOptionDetail
    {
        public SignatureOptionType OptionType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OptionTypeSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum SignatureOptionType
    {
        ADULT,
        DIRECT,
        INDIRECT,
        NO_SIGNATURE_REQUIRED,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum SmartPostAncillaryEndorsementType
    {
        ADDRESS_CORRECTION,
        CARRIER_LEAVE_IF_NO_RESPONSE,
        CHANGE_SERVICE,
        FORWARDING_SERVICE,
        RETURN_SERVICE,
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum SmartPostIndiciaType
    {
        MEDIA_MAIL,
        PARCEL_RETURN,
        PARCEL_SELECT,
        PRESORTED_BOUND_PRINTED_MATTER,
        PRESORTED_STANDARD,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class SmartPostShipmentDetail
    {
        public SmartPostAncillaryEndorsementType AncillaryEndorsement { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AncillaryEndorsementSpecified { get; set; }
        public string CustomerManifestId { get; set; }
        public string HubId { get; set; }
        public SmartPostIndiciaType Indicia { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IndiciaSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum SpecialRating
    {
        ONE_RATE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class Surcharge
    {
        public Money Amount { get; set; }
        public string Description { get; set; }
        public SurchargeType SurchargeType { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum SurchargeType
    {
        ADDITIONAL_HANDLING,
        ANCILLARY_FEE,
        APPOINTMENT_DELIVERY,
        BROKER_SELECT_OPTION,
        CANADIAN_DESTINATION,
        CLEARANCE_ENTRY_FEE,
        COD,
        CUT_FLOWERS,
        DANGEROUS_GOODS,
        DELIVERY_AREA,
        DELIVERY_CONFIRMATION,
        DOCUMENTATION_FEE,
        DRY_ICE,
        EMAIL_LABEL,
        EUROPE_FIRST,
        EXCESS_VALUE,
        EXHIBITION,
        EXPORT,
        EXTREME_LENGTH,
        FICE,
        FLATBED,
        FREIGHT_GUARANTEE,
        FREIGHT_ON_VALUE,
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
        PRIRAVIK_TAG,
        PROTECTION_FROM_FREEZING,
        REGIONAL_MALL_DELIVERY,
        REGIONAL_MALL_PICKUP,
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class Tax
    {
        public Money Amount { get; set; }
        public TaxType TaxType { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum TaxType
    {
        EXPORT,
        GST,
        HST,
        INTRACOUNTRY,
        OTHER,
        PST,
        VAT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class TaxpayerIdentification
    {
        public string Number { get; set; }
        public TinType TinType { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum TinType
    {
        BUSINESS_NATIONAL,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum TransitTimeType
    {
        EIGHTEEN_DAYS,
        EIGHT_DAYS,
        ELEVEN_DAYS,
        FIFTEEN_DAYS,
        FIVE_DAYS,
        FOURTEEN_DAYS,
        FOUR_DAYS,
        NINETEEN_DAYS,
        NINE_DAYS,
        ONE_DAY,
        SEVENTEEN_DAYS,
        SEVEN_DAYS,
        SIXTEEN_DAYS,
        SIX_DAYS,
        TEN_DAYS,
        THIRTEEN_DAYS,
        THREE_DAYS,
        TWELVE_DAYS,
        TWENTY_DAYS,
        TWO_DAYS,
        UNKNOWN,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class VariableHandlingCharges
    {
        public Money VariableHandlingCharge { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class VersionId
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public partial class Weight
    {
        public WeightUnits Units { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsSpecified { get; set; }
        public decimal Value { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/rate/v19")]
    public enum WeightUnits
    {
        KG,
        LB,
    }

}
