// Data classes and message contracts of the carrier's track SOAP service (v18), beside TrackDetail.cs,
// the port type, its client and the enums in this folder. They hold only the members that
// TrackShipment, DownloadSPOD, DownloadFreight and EmailNotification build and read; the enums hold
// the values those callers name, or the values the project's other carrier proxies give the enum
// of the same name.
namespace PriraVik.Transaction.WebServices.Tracking.WebServicesTracking
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class Localization
    {
        public string LanguageCode { get; set; }
        public string LocaleCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
        public string ClientProductId { get; set; }
        public string ClientProductVersion { get; set; }
        public Localization Localization { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class VersionId
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class Notification
    {
        public NotificationSeverityType Severity { get; set; }
        public string Message { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class Address
    {
        [System.Xml.Serialization.XmlElementAttribute("StreetLines")]
        public string[] StreetLines { get; set; }
        public string City { get; set; }
        public string StateOrProvinceCode { get; set; }
        public string PostalCode { get; set; }
        public string UrbanizationCode { get; set; }
        public string CountryCode { get; set; }
        public bool Residential { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResidentialSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class Contact
    {
        public string PersonName { get; set; }
        public string CompanyName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class ContactAndAddress
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class Commodity
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class ContentRecord
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class CustomerExceptionRequestDetail
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class CustomsOptionDetail
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class PieceCountVerificationDetail
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class SignatureImageDetail
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class StringBarcode
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackAdvanceNotificationDetail
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackChargeDetail
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackInformationNoteDetail
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackPayment
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackReconciliation
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackReturnDetail
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackSpecialInstruction
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackSplitShipmentPart
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum CarrierCodeType
    {
        FXFR,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum OperatingCompanyType
    {
        PRIRAVIK_FREIGHT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum ClearanceBrokerageType
    {
        BROKER_INCLUSIVE,
        BROKER_INCLUSIVE_NON_RESIDENT_IMPORTER,
        BROKER_SELECT,
        BROKER_SELECT_NON_RESIDENT_IMPORTER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum PriraVikLocationType
    {
        PRIRAVIK_AUTHORIZED_SHIP_CENTER,
        PRIRAVIK_EXPRESS_STATION,
        PRIRAVIK_FREIGHT_SERVICE_CENTER,
        PRIRAVIK_GROUND_TERMINAL,
        PRIRAVIK_HOME_DELIVERY_STATION,
        PRIRAVIK_OFFICE,
        PRIRAVIK_SMART_POST_HUB,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum OfficeOrderDeliveryMethodType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum TrackDeliveryLocationType
    {
        APARTMENT_OFFICE,
        PRIRAVIK_LOCATION,
        GATE_HOUSE,
        GUARD_OR_SECURITY_STATION,
        IN_BOND_OR_CAGE,
        LEASING_OFFICE,
        MAILROOM,
        MAIN_OFFICE,
        MANAGER_OFFICE,
        OTHER,
        PHARMACY,
        RECEPTIONIST_OR_FRONT_DESK,
        RENTAL_OFFICE,
        RESIDENCE,
        SHIPPING_RECEIVING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum NotificationEventType
    {
        ON_DELIVERY,
        ON_ESTIMATED_DELIVERY,
        ON_EXCEPTION,
        ON_PICKUP_DRIVER_ARRIVED,
        ON_PICKUP_DRIVER_ASSIGNED,
        ON_PICKUP_DRIVER_DEPARTED,
        ON_PICKUP_DRIVER_EN_ROUTE,
        ON_SHIPMENT,
        ON_TENDER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum ArrivalLocationType
    {
        AIRPORT,
        CUSTOMER,
        CUSTOMS_BROKER,
        DELIVERY_LOCATION,
        DESTINATION_AIRPORT,
        DESTINATION_PRIRAVIK_FACILITY,
        DROP_BOX,
        ENROUTE,
        PRIRAVIK_FACILITY,
        PRIRAVIK_OFFICE_LOCATION,
        INTERLINE_CARRIER,
        NON_PRIRAVIK_FACILITY,
        ORIGIN_AIRPORT,
        ORIGIN_PRIRAVIK_FACILITY,
        PICKUP_LOCATION,
        PLANE,
        PORT_OF_ENTRY,
        SHIP_AND_GET_LOCATION,
        SORT_FACILITY,
        TURNPOINT,
        VEHICLE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum AvailableImageType
    {
        BILL_OF_LADING,
        SIGNATURE_PROOF_OF_DELIVERY,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class AvailableImagesDetail
    {
        public AvailableImageType Type { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum DeliveryOptionType
    {
        INDIRECT_SIGNATURE_RELEASE,
        REDIRECT_TO_HOLD_AT_LOCATION,
        REROUTE,
        RESCHEDULE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum EligibilityType
    {
        ELIGIBLE,
        INELIGIBLE,
        POSSIBLY_ELIGIBLE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class DeliveryOptionEligibilityDetail
    {
        public DeliveryOptionType Option { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OptionSpecified { get; set; }
        public EligibilityType Eligibility { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EligibilitySpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class Dimensions
    {
        public string Length { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class Distance
    {
        public decimal Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class Weight
    {
        public WeightUnits Units { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsSpecified { get; set; }
        public decimal Value { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackEvent
    {
        public System.DateTime Timestamp { get; set; }
        public string EventType { get; set; }
        public string EventDescription { get; set; }
        public string StatusExceptionCode { get; set; }
        public string StatusExceptionDescription { get; set; }
        public Address Address { get; set; }
        public ArrivalLocationType ArrivalLocation { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ArrivalLocationSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackPackageIdentifier
    {
        public TrackIdentifierType Type { get; set; }
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackOtherIdentifierDetail
    {
        public TrackPackageIdentifier PackageIdentifier { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackPackagingDescriptionDetail
    {
        public string Description { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackServiceDescriptionDetail
    {
        public string Type { get; set; }
        public string Description { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackSpecialHandling
    {
        public string Description { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackStatusDetail
    {
        public System.DateTime CreationTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CreationTimeSpecified { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public Address Location { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackingDateOrTimestamp
    {
        public TrackingDateOrTimestampType Type { get; set; }
        public string DateOrTimestamp { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class PagingDetail
    {
        public string PagingToken { get; set; }
        public string NumberOfResultsPerPage { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackSelectionDetail
    {
        public CarrierCodeType CarrierCode { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CarrierCodeSpecified { get; set; }
        public OperatingCompanyType OperatingCompany { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingCompanySpecified { get; set; }
        public TrackPackageIdentifier PackageIdentifier { get; set; }
        public string TrackingNumberUniqueIdentifier { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime ShipDateRangeBegin { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipDateRangeBeginSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime ShipDateRangeEnd { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipDateRangeEndSpecified { get; set; }
        public string ShipmentAccountNumber { get; set; }
        public string SecureSpodAccount { get; set; }
        public Address Destination { get; set; }
        public PagingDetail PagingDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("SelectionDetails")]
        public TrackSelectionDetail[] SelectionDetails { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("ProcessingOptions")]
        public TrackRequestProcessingOptionType[] ProcessingOptions { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class CompletedTrackDetail
    {
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
        public bool DuplicateWaybill { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DuplicateWaybillSpecified { get; set; }
        public string PagingToken { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("TrackDetails")]
        public TrackDetail[] TrackDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackReply
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("CompletedTrackDetails")]
        public CompletedTrackDetail[] CompletedTrackDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackingDocumentDispositionDetail
    {
        public TrackingDocumentDispositionType DispositionType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DispositionTypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackingDocumentFormat
    {
        [System.Xml.Serialization.XmlElementAttribute("Dispositions")]
        public TrackingDocumentDispositionDetail[] Dispositions { get; set; }
        public TrackingDocumentImageType ImageType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageTypeSpecified { get; set; }
        public Localization Localization { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackingSignatureProofOfDeliveryDetail
    {
        public TrackingDocumentFormat DocumentFormat { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackingBillOfLadingDocumentDetail
    {
        public TrackingDocumentFormat DocumentFormat { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackingFreightBillingDocumentDetail
    {
        public TrackingDocumentFormat DocumentFormat { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackingDocumentSpecification
    {
        [System.Xml.Serialization.XmlElementAttribute("DocumentTypes")]
        public TrackingDocumentType[] DocumentTypes { get; set; }
        public TrackingSignatureProofOfDeliveryDetail SignatureProofOfDeliveryDetail { get; set; }
        public TrackingBillOfLadingDocumentDetail BillOfLadingDocumentDetail { get; set; }
        public TrackingFreightBillingDocumentDetail FreightBillingDocumentDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class GetTrackingDocumentsRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("SelectionDetails")]
        public TrackSelectionDetail[] SelectionDetails { get; set; }
        public TrackingDocumentSpecification TrackingDocumentSpecification { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackingDocumentPart
    {
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] Content { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class TrackingDocument
    {
        [System.Xml.Serialization.XmlElementAttribute("Parts")]
        public TrackingDocumentPart[] Parts { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class GetTrackingDocumentsReply
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Documents")]
        public TrackingDocument[] Documents { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public enum NotificationFormatType
    {
        HTML,
        TEXT,
        WIRELESS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class ShipmentNotificationFormatSpecification
    {
        public NotificationFormatType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class EMailDetail
    {
        public string EmailAddress { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class NotificationDetail
    {
        public EMailDetail EmailDetail { get; set; }
        public Localization Localization { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class ShipmentEventNotificationSpecification
    {
        [System.Xml.Serialization.XmlElementAttribute("Events")]
        public NotificationEventType[] Events { get; set; }
        public NotificationDetail NotificationDetail { get; set; }
        public ShipmentNotificationFormatSpecification FormatSpecification { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class ShipmentEventNotificationDetail
    {
        public string PersonalMessage { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("EventNotifications")]
        public ShipmentEventNotificationSpecification[] EventNotifications { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class SendNotificationsRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public string TrackingNumber { get; set; }
        public string TrackingNumberUniqueId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime ShipDateRangeBegin { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipDateRangeBeginSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime ShipDateRangeEnd { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipDateRangeEndSpecified { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderContactName { get; set; }
        public ShipmentEventNotificationDetail EventNotificationDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/track/v18")]
    public partial class SendNotificationsReply
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class trackRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/track/v18", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/track/v18")]
        public TrackRequest TrackRequest;

        public trackRequest1()
        {
        }

        public trackRequest1(TrackRequest TrackRequest)
        {
            this.TrackRequest = TrackRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class trackResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/track/v18", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/track/v18")]
        public TrackReply TrackReply;

        public trackResponse()
        {
        }

        public trackResponse(TrackReply TrackReply)
        {
            this.TrackReply = TrackReply;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class getTrackingDocumentsRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/track/v18", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/track/v18")]
        public GetTrackingDocumentsRequest GetTrackingDocumentsRequest;

        public getTrackingDocumentsRequest1()
        {
        }

        public getTrackingDocumentsRequest1(GetTrackingDocumentsRequest GetTrackingDocumentsRequest)
        {
            this.GetTrackingDocumentsRequest = GetTrackingDocumentsRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class getTrackingDocumentsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/track/v18", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/track/v18")]
        public GetTrackingDocumentsReply GetTrackingDocumentsReply;

        public getTrackingDocumentsResponse()
        {
        }

        public getTrackingDocumentsResponse(GetTrackingDocumentsReply GetTrackingDocumentsReply)
        {
            this.GetTrackingDocumentsReply = GetTrackingDocumentsReply;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class sendNotificationsRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/track/v18", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/track/v18")]
        public SendNotificationsRequest SendNotificationsRequest;

        public sendNotificationsRequest1()
        {
        }

        public sendNotificationsRequest1(SendNotificationsRequest SendNotificationsRequest)
        {
            this.SendNotificationsRequest = SendNotificationsRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class sendNotificationsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/track/v18", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/track/v18")]
        public SendNotificationsReply SendNotificationsReply;

        public sendNotificationsResponse()
        {
        }

        public sendNotificationsResponse(SendNotificationsReply SendNotificationsReply)
        {
            this.SendNotificationsReply = SendNotificationsReply;
        }
    }
}
