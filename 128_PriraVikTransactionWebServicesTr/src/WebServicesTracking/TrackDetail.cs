namespace PriraVik.Transaction.WebServices.Tracking.WebServicesTracking {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/track/v18")]
    public class TrackDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Notification notificationField;
        
        private string trackingNumberField;
        
        private StringBarcode barcodeField;
        
        private string trackingNumberUniqueIdentifierField;
        
        private TrackStatusDetail statusDetailField;
        
        private TrackInformationNoteDetail[] informationNotesField;
        
        private CustomerExceptionRequestDetail[] customerExceptionRequestsField;
        
        private TrackReconciliation reconciliationField;
        
        private string serviceCommitMessageField;
        
        private string destinationServiceAreaField;
        
        private string destinationServiceAreaDescriptionField;
        
        private CarrierCodeType carrierCodeField;
        
        private bool carrierCodeFieldSpecified;
        
        private OperatingCompanyType operatingCompanyField;
        
        private bool operatingCompanyFieldSpecified;
        
        private string operatingCompanyOrCarrierDescriptionField;
        
        private string cartageAgentCompanyNameField;
        
        private ContactAndAddress productionLocationContactAndAddressField;
        
        private TrackOtherIdentifierDetail[] otherIdentifiersField;
        
        private string formIdField;
        
        private TrackServiceDescriptionDetail serviceField;
        
        private Weight packageWeightField;
        
        private Dimensions packageDimensionsField;
        
        private Weight packageDimensionalWeightField;
        
        private Weight shipmentWeightField;
        
        private TrackPackagingDescriptionDetail packagingField;
        
        private PhysicalPackagingType physicalPackagingTypeField;
        
        private bool physicalPackagingTypeFieldSpecified;
        
        private string packageSequenceNumberField;
        
        private string packageCountField;
        
        private string shipmentContentPieceCountField;
        
        private string packageContentPieceCountField;
        
        private string creatorSoftwareIdField;
        
        private TrackChargeDetail[] chargesField;
        
        private string nickNameField;
        
        private string notesField;
        
        private TrackDetailAttributeType[] attributesField;
        
        private ContentRecord[] shipmentContentsField;
        
        private string[] packageContentsField;
        
        private string clearanceLocationCodeField;
        
        private ClearanceBrokerageType clearanceBrokerageField;
        
        private bool clearanceBrokerageFieldSpecified;
        
        private Commodity[] commoditiesField;
        
        private TrackReturnDetail returnDetailField;
        
        private CustomsOptionDetail[] customsOptionDetailsField;
        
        private TrackAdvanceNotificationDetail advanceNotificationDetailField;
        
        private TrackSpecialHandling[] specialHandlingsField;
        
        private TrackPayment[] paymentsField;
        
        private Contact shipperField;
        
        private TrackPossessionStatusType possessionStatusField;
        
        private bool possessionStatusFieldSpecified;
        
        private Address shipperAddressField;
        
        private Address originLocationAddressField;
        
        private string originStationIdField;
        
        private TrackingDateOrTimestamp[] datesOrTimesField;
        
        private Distance totalTransitDistanceField;
        
        private Distance distanceToDestinationField;
        
        private TrackSpecialInstruction[] specialInstructionsField;
        
        private Contact recipientField;
        
        private Address lastUpdatedDestinationAddressField;
        
        private Address destinationAddressField;
        
        private Contact holdAtLocationContactField;
        
        private Address holdAtLocationAddressField;
        
        private string destinationStationIdField;
        
        private Address destinationLocationAddressField;
        
        private PriraVikLocationType destinationLocationTypeField;
        
        private bool destinationLocationTypeFieldSpecified;
        
        private string destinationLocationTimeZoneOffsetField;
        
        private Address actualDeliveryAddressField;
        
        private OfficeOrderDeliveryMethodType officeOrderDeliveryMethodField;
        
        private bool officeOrderDeliveryMethodFieldSpecified;
        
        private TrackDeliveryLocationType deliveryLocationTypeField;
        
        private bool deliveryLocationTypeFieldSpecified;
        
        private string deliveryLocationDescriptionField;
        
        private string deliveryAttemptsField;
        
        private string deliverySignatureNameField;
        
        private PieceCountVerificationDetail[] pieceCountVerificationDetailsField;
        
        private string totalUniqueAddressCountInConsolidationField;
        
        private AvailableImagesDetail[] availableImagesField;
        
        private SignatureImageDetail signatureField;
        
        private NotificationEventType[] notificationEventsAvailableField;
        
        private TrackSplitShipmentPart[] splitShipmentPartsField;
        
        private DeliveryOptionEligibilityDetail[] deliveryOptionEligibilityDetailsField;
        
        private TrackEvent[] eventsField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Notification Notification {
            get {
                return this.notificationField;
            }
            set {
                this.notificationField = value;
                this.RaisePropertyChanged("Notification");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string TrackingNumber {
            get {
                return this.trackingNumberField;
            }
            set {
                this.trackingNumberField = value;
                this.RaisePropertyChanged("TrackingNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public StringBarcode Barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
                this.RaisePropertyChanged("Barcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string TrackingNumberUniqueIdentifier {
            get {
                return this.trackingNumberUniqueIdentifierField;
            }
            set {
                this.trackingNumberUniqueIdentifierField = value;
                this.RaisePropertyChanged("TrackingNumberUniqueIdentifier");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public TrackStatusDetail StatusDetail {
            get {
                return this.statusDetailField;
            }
            set {
                this.statusDetailField = value;
                this.RaisePropertyChanged("StatusDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InformationNotes", Order=5)]
        public TrackInformationNoteDetail[] InformationNotes {
            get {
                return this.informationNotesField;
            }
            set {
                this.informationNotesField = value;
                this.RaisePropertyChanged("InformationNotes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CustomerExceptionRequests", Order=6)]
        public CustomerExceptionRequestDetail[] CustomerExceptionRequests {
            get {
                return this.customerExceptionRequestsField;
            }
            set {
                this.customerExceptionRequestsField = value;
                this.RaisePropertyChanged("CustomerExceptionRequests");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public TrackReconciliation Reconciliation {
            get {
                return this.reconciliationField;
            }
            set {
                this.reconciliationField = value;
                this.RaisePropertyChanged("Reconciliation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string ServiceCommitMessage {
            get {
                return this.serviceCommitMessageField;
            }
            set {
                this.serviceCommitMessageField = value;
                this.RaisePropertyChanged("ServiceCommitMessage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string DestinationServiceArea {
            get {
                return this.destinationServiceAreaField;
            }
            set {
                this.destinationServiceAreaField = value;
                this.RaisePropertyChanged("DestinationServiceArea");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string DestinationServiceAreaDescription {
            get {
                return this.destinationServiceAreaDescriptionField;
            }
            set {
                this.destinationServiceAreaDescriptionField = value;
                this.RaisePropertyChanged("DestinationServiceAreaDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public CarrierCodeType CarrierCode {
            get {
                return this.carrierCodeField;
            }
            set {
                this.carrierCodeField = value;
                this.RaisePropertyChanged("CarrierCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CarrierCodeSpecified {
            get {
                return this.carrierCodeFieldSpecified;
            }
            set {
                this.carrierCodeFieldSpecified = value;
                this.RaisePropertyChanged("CarrierCodeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public OperatingCompanyType OperatingCompany {
            get {
                return this.operatingCompanyField;
            }
            set {
                this.operatingCompanyField = value;
                this.RaisePropertyChanged("OperatingCompany");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatingCompanySpecified {
            get {
                return this.operatingCompanyFieldSpecified;
            }
            set {
                this.operatingCompanyFieldSpecified = value;
                this.RaisePropertyChanged("OperatingCompanySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string OperatingCompanyOrCarrierDescription {
            get {
                return this.operatingCompanyOrCarrierDescriptionField;
            }
            set {
                this.operatingCompanyOrCarrierDescriptionField = value;
                this.RaisePropertyChanged("OperatingCompanyOrCarrierDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string CartageAgentCompanyName {
            get {
                return this.cartageAgentCompanyNameField;
            }
            set {
                this.cartageAgentCompanyNameField = value;
                this.RaisePropertyChanged("CartageAgentCompanyName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public ContactAndAddress ProductionLocationContactAndAddress {
            get {
                return this.productionLocationContactAndAddressField;
            }
            set {
                this.productionLocationContactAndAddressField = value;
                this.RaisePropertyChanged("ProductionLocationContactAndAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OtherIdentifiers", Order=16)]
        public TrackOtherIdentifierDetail[] OtherIdentifiers {
            get {
                return this.otherIdentifiersField;
            }
            set {
                this.otherIdentifiersField = value;
                this.RaisePropertyChanged("OtherIdentifiers");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string FormId {
            get {
                return this.formIdField;
            }
            set {
                this.formIdField = value;
                this.RaisePropertyChanged("FormId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public TrackServiceDescriptionDetail Service {
            get {
                return this.serviceField;
            }
            set {
                this.serviceField = value;
                this.RaisePropertyChanged("Service");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public Weight PackageWeight {
            get {
                return this.packageWeightField;
            }
            set {
                this.packageWeightField = value;
                this.RaisePropertyChanged("PackageWeight");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public Dimensions PackageDimensions {
            get {
                return this.packageDimensionsField;
            }
            set {
                this.packageDimensionsField = value;
                this.RaisePropertyChanged("PackageDimensions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public Weight PackageDimensionalWeight {
            get {
                return this.packageDimensionalWeightField;
            }
            set {
                this.packageDimensionalWeightField = value;
                this.RaisePropertyChanged("PackageDimensionalWeight");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public Weight ShipmentWeight {
            get {
                return this.shipmentWeightField;
            }
            set {
                this.shipmentWeightField = value;
                this.RaisePropertyChanged("ShipmentWeight");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public TrackPackagingDescriptionDetail Packaging {
            get {
                return this.packagingField;
            }
            set {
                this.packagingField = value;
                this.RaisePropertyChanged("Packaging");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public PhysicalPackagingType PhysicalPackagingType {
            get {
                return this.physicalPackagingTypeField;
            }
            set {
                this.physicalPackagingTypeField = value;
                this.RaisePropertyChanged("PhysicalPackagingType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PhysicalPackagingTypeSpecified {
            get {
                return this.physicalPackagingTypeFieldSpecified;
            }
            set {
                this.physicalPackagingTypeFieldSpecified = value;
                this.RaisePropertyChanged("PhysicalPackagingTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=25)]
        public string PackageSequenceNumber {
            get {
                return this.packageSequenceNumberField;
            }
            set {
                this.packageSequenceNumberField = value;
                this.RaisePropertyChanged("PackageSequenceNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=26)]
        public string PackageCount {
            get {
                return this.packageCountField;
            }
            set {
                this.packageCountField = value;
                this.RaisePropertyChanged("PackageCount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=27)]
        public string ShipmentContentPieceCount {
            get {
                return this.shipmentContentPieceCountField;
            }
            set {
                this.shipmentContentPieceCountField = value;
                this.RaisePropertyChanged("ShipmentContentPieceCount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=28)]
        public string PackageContentPieceCount {
            get {
                return this.packageContentPieceCountField;
            }
            set {
                this.packageContentPieceCountField = value;
                this.RaisePropertyChanged("PackageContentPieceCount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string CreatorSoftwareId {
            get {
                return this.creatorSoftwareIdField;
            }
            set {
                this.creatorSoftwareIdField = value;
                this.RaisePropertyChanged("CreatorSoftwareId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Charges", Order=30)]
        public TrackChargeDetail[] Charges {
            get {
                return this.chargesField;
            }
            set {
                this.chargesField = value;
                this.RaisePropertyChanged("Charges");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string NickName {
            get {
                return this.nickNameField;
            }
            set {
                this.nickNameField = value;
                this.RaisePropertyChanged("NickName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
                this.RaisePropertyChanged("Notes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Attributes", Order=33)]
        public TrackDetailAttributeType[] Attributes {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
                this.RaisePropertyChanged("Attributes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ShipmentContents", Order=34)]
        public ContentRecord[] ShipmentContents {
            get {
                return this.shipmentContentsField;
            }
            set {
                this.shipmentContentsField = value;
                this.RaisePropertyChanged("ShipmentContents");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PackageContents", Order=35)]
        public string[] PackageContents {
            get {
                return this.packageContentsField;
            }
            set {
                this.packageContentsField = value;
                this.RaisePropertyChanged("PackageContents");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string ClearanceLocationCode {
            get {
                return this.clearanceLocationCodeField;
            }
            set {
                this.clearanceLocationCodeField = value;
                this.RaisePropertyChanged("ClearanceLocationCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public ClearanceBrokerageType ClearanceBrokerage {
            get {
                return this.clearanceBrokerageField;
            }
            set {
                this.clearanceBrokerageField = value;
                this.RaisePropertyChanged("ClearanceBrokerage");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClearanceBrokerageSpecified {
            get {
                return this.clearanceBrokerageFieldSpecified;
            }
            set {
                this.clearanceBrokerageFieldSpecified = value;
                this.RaisePropertyChanged("ClearanceBrokerageSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Commodities", Order=38)]
        public Commodity[] Commodities {
            get {
                return this.commoditiesField;
            }
            set {
                this.commoditiesField = value;
                this.RaisePropertyChanged("Commodities");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public TrackReturnDetail ReturnDetail {
            get {
                return this.returnDetailField;
            }
            set {
                this.returnDetailField = value;
                this.RaisePropertyChanged("ReturnDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CustomsOptionDetails", Order=40)]
        public CustomsOptionDetail[] CustomsOptionDetails {
            get {
                return this.customsOptionDetailsField;
            }
            set {
                this.customsOptionDetailsField = value;
                this.RaisePropertyChanged("CustomsOptionDetails");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public TrackAdvanceNotificationDetail AdvanceNotificationDetail {
            get {
                return this.advanceNotificationDetailField;
            }
            set {
                this.advanceNotificationDetailField = value;
                this.RaisePropertyChanged("AdvanceNotificationDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SpecialHandlings", Order=42)]
        public TrackSpecialHandling[] SpecialHandlings {
            get {
                return this.specialHandlingsField;
            }
            set {
                this.specialHandlingsField = value;
                this.RaisePropertyChanged("SpecialHandlings");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Payments", Order=43)]
        public TrackPayment[] Payments {
            get {
                return this.paymentsField;
            }
            set {
                this.paymentsField = value;
                this.RaisePropertyChanged("Payments");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public Contact Shipper {
            get {
                return this.shipperField;
            }
            set {
                this.shipperField = value;
                this.RaisePropertyChanged("Shipper");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public TrackPossessionStatusType PossessionStatus {
            get {
                return this.possessionStatusField;
            }
            set {
                this.possessionStatusField = value;
                this.RaisePropertyChanged("PossessionStatus");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PossessionStatusSpecified {
            get {
                return this.possessionStatusFieldSpecified;
            }
            set {
                this.possessionStatusFieldSpecified = value;
                this.RaisePropertyChanged("PossessionStatusSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public Address ShipperAddress {
            get {
                return this.shipperAddressField;
            }
            set {
                this.shipperAddressField = value;
                this.RaisePropertyChanged("ShipperAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public Address OriginLocationAddress {
            get {
                return this.originLocationAddressField;
            }
            set {
                this.originLocationAddressField = value;
                this.RaisePropertyChanged("OriginLocationAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=48)]
        public string OriginStationId {
            get {
                return this.originStationIdField;
            }
            set {
                this.originStationIdField = value;
                this.RaisePropertyChanged("OriginStationId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DatesOrTimes", Order=49)]
        public TrackingDateOrTimestamp[] DatesOrTimes {
            get {
                return this.datesOrTimesField;
            }
            set {
                this.datesOrTimesField = value;
                this.RaisePropertyChanged("DatesOrTimes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public Distance TotalTransitDistance {
            get {
                return this.totalTransitDistanceField;
            }
            set {
                this.totalTransitDistanceField = value;
                this.RaisePropertyChanged("TotalTransitDistance");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=51)]
        public Distance DistanceToDestination {
            get {
                return this.distanceToDestinationField;
            }
            set {
                this.distanceToDestinationField = value;
                this.RaisePropertyChanged("DistanceToDestination");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SpecialInstructions", Order=52)]
        public TrackSpecialInstruction[] SpecialInstructions {
            get {
                return this.specialInstructionsField;
            }
            set {
                this.specialInstructionsField = value;
                this.RaisePropertyChanged("SpecialInstructions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=53)]
        public Contact Recipient {
            get {
                return this.recipientField;
            }
            set {
                this.recipientField = value;
                this.RaisePropertyChanged("Recipient");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=54)]
        public Address LastUpdatedDestinationAddress {
            get {
                return this.lastUpdatedDestinationAddressField;
            }
            set {
                this.lastUpdatedDestinationAddressField = value;
                this.RaisePropertyChanged("LastUpdatedDestinationAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=55)]
        public Address DestinationAddress {
            get {
                return this.destinationAddressField;
            }
            set {
                this.destinationAddressField = value;
                this.RaisePropertyChanged("DestinationAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=56)]
        public Contact HoldAtLocationContact {
            get {
                return this.holdAtLocationContactField;
            }
            set {
                this.holdAtLocationContactField = value;
                this.RaisePropertyChanged("HoldAtLocationContact");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=57)]
        public Address HoldAtLocationAddress {
            get {
                return this.holdAtLocationAddressField;
            }
            set {
                this.holdAtLocationAddressField = value;
                this.RaisePropertyChanged("HoldAtLocationAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=58)]
        public string DestinationStationId {
            get {
                return this.destinationStationIdField;
            }
            set {
                this.destinationStationIdField = value;
                this.RaisePropertyChanged("DestinationStationId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=59)]
        public Address DestinationLocationAddress {
            get {
                return this.destinationLocationAddressField;
            }
            set {
                this.destinationLocationAddressField = value;
                this.RaisePropertyChanged("DestinationLocationAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=60)]
        public PriraVikLocationType DestinationLocationType {
            get {
                return this.destinationLocationTypeField;
            }
            set {
                this.destinationLocationTypeField = value;
                this.RaisePropertyChanged("DestinationLocationType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DestinationLocationTypeSpecified {
            get {
                return this.destinationLocationTypeFieldSpecified;
            }
            set {
                this.destinationLocationTypeFieldSpecified = value;
                this.RaisePropertyChanged("DestinationLocationTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=61)]
        public string DestinationLocationTimeZoneOffset {
            get {
                return this.destinationLocationTimeZoneOffsetField;
            }
            set {
                this.destinationLocationTimeZoneOffsetField = value;
                this.RaisePropertyChanged("DestinationLocationTimeZoneOffset");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=62)]
        public Address ActualDeliveryAddress {
            get {
                return this.actualDeliveryAddressField;
            }
            set {
                this.actualDeliveryAddressField = value;
                this.RaisePropertyChanged("ActualDeliveryAddress");
            }
        }
        
        // No value of OfficeOrderDeliveryMethodType is known here, and the serializer takes no
        // enum without values, so a reply's element is skipped.
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public OfficeOrderDeliveryMethodType OfficeOrderDeliveryMethod {
            get {
                return this.officeOrderDeliveryMethodField;
            }
            set {
                this.officeOrderDeliveryMethodField = value;
                this.RaisePropertyChanged("OfficeOrderDeliveryMethod");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OfficeOrderDeliveryMethodSpecified {
            get {
                return this.officeOrderDeliveryMethodFieldSpecified;
            }
            set {
                this.officeOrderDeliveryMethodFieldSpecified = value;
                this.RaisePropertyChanged("OfficeOrderDeliveryMethodSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=64)]
        public TrackDeliveryLocationType DeliveryLocationType {
            get {
                return this.deliveryLocationTypeField;
            }
            set {
                this.deliveryLocationTypeField = value;
                this.RaisePropertyChanged("DeliveryLocationType");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryLocationTypeSpecified {
            get {
                return this.deliveryLocationTypeFieldSpecified;
            }
            set {
                this.deliveryLocationTypeFieldSpecified = value;
                this.RaisePropertyChanged("DeliveryLocationTypeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=65)]
        public string DeliveryLocationDescription {
            get {
                return this.deliveryLocationDescriptionField;
            }
            set {
                this.deliveryLocationDescriptionField = value;
                this.RaisePropertyChanged("DeliveryLocationDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=66)]
        public string DeliveryAttempts {
            get {
                return this.deliveryAttemptsField;
            }
            set {
                this.deliveryAttemptsField = value;
                this.RaisePropertyChanged("DeliveryAttempts");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=67)]
        public string DeliverySignatureName {
            get {
                return this.deliverySignatureNameField;
            }
            set {
                this.deliverySignatureNameField = value;
                this.RaisePropertyChanged("DeliverySignatureName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PieceCountVerificationDetails", Order=68)]
        public PieceCountVerificationDetail[] PieceCountVerificationDetails {
            get {
                return this.pieceCountVerificationDetailsField;
            }
            set {
                this.pieceCountVerificationDetailsField = value;
                this.RaisePropertyChanged("PieceCountVerificationDetails");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=69)]
        public string TotalUniqueAddressCountInConsolidation {
            get {
                return this.totalUniqueAddressCountInConsolidationField;
            }
            set {
                this.totalUniqueAddressCountInConsolidationField = value;
                this.RaisePropertyChanged("TotalUniqueAddressCountInConsolidation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AvailableImages", Order=70)]
        public AvailableImagesDetail[] AvailableImages {
            get {
                return this.availableImagesField;
            }
            set {
                this.availableImagesField = value;
                this.RaisePropertyChanged("AvailableImages");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=71)]
        public SignatureImageDetail Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
                this.RaisePropertyChanged("Signature");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("NotificationEventsAvailable", Order=72)]
        public NotificationEventType[] NotificationEventsAvailable {
            get {
                return this.notificationEventsAvailableField;
            }
            set {
                this.notificationEventsAvailableField = value;
                this.RaisePropertyChanged("NotificationEventsAvailable");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SplitShipmentParts", Order=73)]
        public TrackSplitShipmentPart[] SplitShipmentParts {
            get {
                return this.splitShipmentPartsField;
            }
            set {
                this.splitShipmentPartsField = value;
                this.RaisePropertyChanged("SplitShipmentParts");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DeliveryOptionEligibilityDetails", Order=74)]
        public DeliveryOptionEligibilityDetail[] DeliveryOptionEligibilityDetails {
            get {
                return this.deliveryOptionEligibilityDetailsField;
            }
            set {
                this.deliveryOptionEligibilityDetailsField = value;
                this.RaisePropertyChanged("DeliveryOptionEligibilityDetails");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Events", Order=75)]
        public TrackEvent[] Events {
            get {
                return this.eventsField;
            }
            set {
                this.eventsField = value;
                this.RaisePropertyChanged("Events");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
