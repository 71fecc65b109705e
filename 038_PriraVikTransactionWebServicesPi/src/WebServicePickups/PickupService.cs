// Data classes, message contracts and client of the carrier's pickup SOAP service (v11). Their
// members are only those that Pickups builds and reads (its request builders and reply
// conversions).
namespace PriraVik.Transaction.WebServices.Pickups.WebServicePickups
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class VersionId
    {
        public string ServiceId { get; set; }
        public int Major { get; set; }
        public int Intermediate { get; set; }
        public int Minor { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class CancelPickupReply
    {
        public string Message { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
        public NotificationSeverityType HighestSeverity { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum CarrierCodeType
    {
        ALL,
        FDXE,
        FDEF,
        FDXG,
        FXCC,
        FXFR,
        FXSP,
        FDXC,
        NONE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class CreatePickupReply
    {
        public bool Error { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
        public System.DateTime LastAccessTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastAccessTimeSpecified { get; set; }
        public string Location { get; set; }
        public string Message { get; set; }
        public string MessageCode { get; set; }
        public string PickupConfirmationNumber { get; set; }
        public string PRPControlNumber { get; set; }
        public CompletedFreightPickupDetail CompletedFreightPickupDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public NotificationSeverityType HighestSeverity { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class PickupAvailabilityReply
    {
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
        public System.DateTime CloseTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CloseTimeSpecified { get; set; }
        public CloseTimeType CloseTimeType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CloseTimeTypeSpecified { get; set; }
        public NotificationSeverityType HighestSeverity { get; set; }
        public System.DateTime LocalTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocalTimeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Options")]
        public PickupScheduleOption[] Options { get; set; }
        public System.DateTime RequestTimestamp { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestTimestampSpecified { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum CloseTimeType
    {
        CUSTOMER_SPECIFIED,
        DEFAULT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class CompletedFreightPickupDetail
    {
        [System.Xml.Serialization.XmlElementAttribute("LineItems")]
        public CompletedFreightPickupLineItem[] LineItems { get; set; }
        public FreightServiceCenterDetail Origin { get; set; }
        public PickupEventType Status { get; set; }
        public int TotalHandlingUnits { get; set; }
        public int TotalPieces { get; set; }
        public Weight TotalWeight { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class Notification
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public NotificationSeverityType Severity { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SeveritySpecified { get; set; }
        public string Source { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING,
        RETRY = FAILURE,
        TIMEOUT = FAILURE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class PickupScheduleOption
    {
        public string AccessTime { get; set; }
        public bool Available { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AvailableSpecified { get; set; }
        public CarrierCodeType Carrier { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CarrierSpecified { get; set; }
        public CountryRelationshipType CountryRelationship { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CountryRelationshipSpecified { get; set; }
        public System.DateTime CutOffTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CutOffTimeSpecified { get; set; }
        public string Description { get; set; }
        public System.DateTime PickupDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PickupDateSpecified { get; set; }
        public bool ResidentialAvailable { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResidentialAvailableSpecified { get; set; }
        public DayOfWeekType ScheduleDay { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScheduleDaySpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
        public Localization Localization { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class CompletedFreightPickupLineItem
    {
        public FreightServiceCenterDetail Destination { get; set; }
        public System.DateTime EtaDeliveryTimestamp { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EtaDeliveryTimestampSpecified { get; set; }
        public string SequenceNumber { get; set; }
        public string TotalTravelTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum CountryRelationshipType
    {
        DOMESTIC,
        INTERNATIONAL,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class FreightServiceCenterDetail
    {
        public int AdditionalDays { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdditionalDaysSpecified { get; set; }
        public ContactAndAddress ContactAndAddress { get; set; }
        public string GatewayLocationId { get; set; }
        public string InterlineCarrierCode { get; set; }
        public string InterlineCarrierName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("LimitedServiceDays")]
        public DayOfWeekType[] LimitedServiceDays { get; set; }
        public Distance LocalDistance { get; set; }
        public string LocalDuration { get; set; }
        public ServiceType LocalService { get; set; }
        public FreightServiceSchedulingType LocalServiceScheduling { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocalServiceSchedulingSpecified { get; set; }
        public string Location { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class Localization
    {
        public string LanguageCode { get; set; }
        public string LocaleCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum PickupEventType
    {
        ASSIGNED_TO_DRIVER,
        CANCELED,
        EXCEPTION,
        PICKED_UP,
        SCHEDULED,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ContactAndAddress
    {
        public Contact Contact { get; set; }
        public Address Address { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class Distance
    {
        public DistanceUnits Units { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsSpecified { get; set; }
        public decimal Value { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum FreightServiceSchedulingType
    {
        LIMITED,
        STANDARD,
        WILL_CALL,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum ServiceType
    {
        NONE,
        AllServices,
        EUROPE_FIRST_INTERNATIONAL_PRIORITY,
        PRIRAVIK_1_DAY_FREIGHT,
        PRIRAVIK_2_DAY,
        PRIRAVIK_2_DAY_AM,
        PRIRAVIK_2_DAY_FREIGHT,
        PRIRAVIK_3_DAY_FREIGHT,
        PRIRAVIK_CARGO_AIRPORT_TO_AIRPORT,
        PRIRAVIK_CARGO_FREIGHT_FORWARDING,
        PRIRAVIK_CARGO_INTERNATIONAL_EXPRESS_FREIGHT,
        PRIRAVIK_CARGO_INTERNATIONAL_PREMIUM,
        PRIRAVIK_CARGO_MAIL,
        PRIRAVIK_CARGO_REGISTERED_MAIL,
        PRIRAVIK_CARGO_SURFACE_MAIL,
        PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE,
        PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE_EXCLUSIVE_USE,
        PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE_NETWORK,
        PRIRAVIK_CUSTOM_CRITICAL_CHARTER_AIR,
        PRIRAVIK_CUSTOM_CRITICAL_POINT_TO_POINT,
        PRIRAVIK_CUSTOM_CRITICAL_SURFACE_EXPEDITE,
        PRIRAVIK_CUSTOM_CRITICAL_SURFACE_EXPEDITE_EXCLUSIVE_USE,
        PRIRAVIK_CUSTOM_CRITICAL_TEMP_ASSURE_AIR,
        PRIRAVIK_CUSTOM_CRITICAL_TEMP_ASSURE_VALIDATED_AIR,
        PRIRAVIK_CUSTOM_CRITICAL_WHITE_GLOVE_SERVICES,
        PRIRAVIK_DISTANCE_DEFERRED,
        PRIRAVIK_EXPRESS_SAVER,
        PRIRAVIK_FIRST_FREIGHT,
        PRIRAVIK_FREIGHT_ECONOMY,
        PRIRAVIK_FREIGHT_PRIORITY,
        PRIRAVIK_GROUND,
        PRIRAVIK_INTERNATIONAL_PRIORITY_PLUS,
        PRIRAVIK_NEXT_DAY_AFTERNOON,
        PRIRAVIK_NEXT_DAY_EARLY_MORNING,
        PRIRAVIK_NEXT_DAY_END_OF_DAY,
        PRIRAVIK_NEXT_DAY_FREIGHT,
        PRIRAVIK_NEXT_DAY_MID_MORNING,
        FIRST_OVERNIGHT,
        GROUND_HOME_DELIVERY,
        INTERNATIONAL_DISTRIBUTION_FREIGHT,
        INTERNATIONAL_ECONOMY,
        INTERNATIONAL_ECONOMY_DISTRIBUTION,
        INTERNATIONAL_ECONOMY_FREIGHT,
        INTERNATIONAL_FIRST,
        INTERNATIONAL_PRIORITY,
        INTERNATIONAL_PRIORITY_DISTRIBUTION,
        INTERNATIONAL_PRIORITY_FREIGHT,
        PRIORITY_OVERNIGHT,
        SAME_DAY,
        SAME_DAY_CITY,
        SAME_DAY_METRO_AFTERNOON,
        SAME_DAY_METRO_MORNING,
        SAME_DAY_METRO_RUSH,
        SMART_POST,
        STANDARD_OVERNIGHT,
        TRANSBORDER_DISTRIBUTION_CONSOLIDATION,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum WeightUnits
    {
        KG,
        LB,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class Address
    {
        public string City { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string PostalCode { get; set; }
        public bool Residential { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResidentialSpecified { get; set; }
        public string StateOrProvinceCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("StreetLines")]
        public string[] StreetLines { get; set; }
        public string UrbanizationCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class Contact
    {
        public string CompanyName { get; set; }
        public string ContactId { get; set; }
        public string EMailAddress { get; set; }
        public string FaxNumber { get; set; }
        public string PagerNumber { get; set; }
        public string PersonName { get; set; }
        public string PhoneExtension { get; set; }
        public string PhoneNumber { get; set; }
        public string Title { get; set; }
        public string TollFreePhoneNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum DistanceUnits
    {
        KM,
        MI,
    }

    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://priravik.com/ws/pickup/v11", ConfigurationName = "WebServicePickups.PickupPortType")]
    public interface PickupPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/pickup/v11/createPickup", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        createPickupResponse createPickup(createPickupRequest request);
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/pickup/v11/cancelPickup", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        cancelPickupResponse cancelPickup(cancelPickupRequest request);
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/pickup/v11/getPickupAvailability", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        getPickupAvailabilityResponse getPickupAvailability(getPickupAvailabilityRequest request);
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class createPickupRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/pickup/v11", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
        public CreatePickupRequest CreatePickupRequest;

        public createPickupRequest()
        {
        }

        public createPickupRequest(CreatePickupRequest CreatePickupRequest)
        {
            this.CreatePickupRequest = CreatePickupRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class createPickupResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/pickup/v11", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
        public CreatePickupReply CreatePickupReply;

        public createPickupResponse()
        {
        }

        public createPickupResponse(CreatePickupReply CreatePickupReply)
        {
            this.CreatePickupReply = CreatePickupReply;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class cancelPickupRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/pickup/v11", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
        public CancelPickupRequest CancelPickupRequest;

        public cancelPickupRequest()
        {
        }

        public cancelPickupRequest(CancelPickupRequest CancelPickupRequest)
        {
            this.CancelPickupRequest = CancelPickupRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class cancelPickupResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/pickup/v11", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
        public CancelPickupReply CancelPickupReply;

        public cancelPickupResponse()
        {
        }

        public cancelPickupResponse(CancelPickupReply CancelPickupReply)
        {
            this.CancelPickupReply = CancelPickupReply;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class getPickupAvailabilityRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/pickup/v11", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
        public PickupAvailabilityRequest PickupAvailabilityRequest;

        public getPickupAvailabilityRequest()
        {
        }

        public getPickupAvailabilityRequest(PickupAvailabilityRequest PickupAvailabilityRequest)
        {
            this.PickupAvailabilityRequest = PickupAvailabilityRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class getPickupAvailabilityResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/pickup/v11", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
        public PickupAvailabilityReply PickupAvailabilityReply;

        public getPickupAvailabilityResponse()
        {
        }

        public getPickupAvailabilityResponse(PickupAvailabilityReply PickupAvailabilityReply)
        {
            this.PickupAvailabilityReply = PickupAvailabilityReply;
        }
    }

    public partial class PickupPortTypeClient : System.ServiceModel.ClientBase<PickupPortType>, PickupPortType
    {
        public PickupPortTypeClient()
        {
        }

        public PickupPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        createPickupResponse PickupPortType.createPickup(createPickupRequest request)
        {
            return base.Channel.createPickup(request);
        }

        public CreatePickupReply createPickup(CreatePickupRequest CreatePickupRequest)
        {
            createPickupRequest inValue = new createPickupRequest(CreatePickupRequest);
            createPickupResponse retVal = ((PickupPortType)(this)).createPickup(inValue);
            return retVal.CreatePickupReply;
        }

        cancelPickupResponse PickupPortType.cancelPickup(cancelPickupRequest request)
        {
            return base.Channel.cancelPickup(request);
        }

        public CancelPickupReply cancelPickup(CancelPickupRequest CancelPickupRequest)
        {
            cancelPickupRequest inValue = new cancelPickupRequest(CancelPickupRequest);
            cancelPickupResponse retVal = ((PickupPortType)(this)).cancelPickup(inValue);
            return retVal.CancelPickupReply;
        }

        getPickupAvailabilityResponse PickupPortType.getPickupAvailability(getPickupAvailabilityRequest request)
        {
            return base.Channel.getPickupAvailability(request);
        }

        public PickupAvailabilityReply getPickupAvailability(PickupAvailabilityRequest PickupAvailabilityRequest)
        {
            getPickupAvailabilityRequest inValue = new getPickupAvailabilityRequest(PickupAvailabilityRequest);
            getPickupAvailabilityResponse retVal = ((PickupPortType)(this)).getPickupAvailability(inValue);
            return retVal.PickupAvailabilityReply;
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class CancelPickupRequest
    {
        public CarrierCodeType CarrierCode { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CarrierCodeSpecified { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public string ContactName { get; set; }
        public System.DateTime EndDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndDateSpecified { get; set; }
        public string Location { get; set; }
        public string PhoneExtension { get; set; }
        public string PhoneNumber { get; set; }
        public string PickupConfirmationNumber { get; set; }
        public string Reason { get; set; }
        public string Remarks { get; set; }
        public System.DateTime ScheduledDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScheduledDateSpecified { get; set; }
        public Payment ShippingChargesPayment { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShippingChargesPaymentSpecified { get; set; }
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public VersionId Version { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class CreatePickupRequest
    {
        public PickupOriginDetail OriginDetail { get; set; }
        public FreightPickupDetail FreightPickupDetail { get; set; }
        public AssociatedAccount AssociatedAccountNumber { get; set; }
        public CarrierCodeType CarrierCode { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CarrierCodeSpecified { get; set; }
        public string CommodityDescription { get; set; }
        public CountryRelationshipType CountryRelationship { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CountryRelationshipSpecified { get; set; }
        public ExpressFreightPickupDetail ExpressFreightDetail { get; set; }
        public int OversizePackageCount { get; set; }
        public string PackageCount { get; set; }
        public PickupServiceCategoryType PickupServiceCategory { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PickupServiceCategorySpecified { get; set; }
        public string Remarks { get; set; }
        public Weight TotalWeight { get; set; }
        public string TrackingNumber { get; set; }
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public VersionId Version { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class PickupAvailabilityRequest
    {
        public AssociatedAccount AccountNumber { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Carriers")]
        public CarrierCodeType[] Carriers { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public string CustomerCloseTime { get; set; }
        public System.DateTime DispatchDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DispatchDateSpecified { get; set; }
        public int NumberOfBusinessDays { get; set; }
        public string PackageReadyTime { get; set; }
        public Address PickupAddress { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("PickupRequestType")]
        public PickupRequestType[] PickupRequestType { get; set; }
        public PickupShipmentAttributes ShipmentAttributes { get; set; }
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public VersionId Version { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class AssociatedAccount
    {
        public string AccountNumber { get; set; }
        public bool AccountTypeSpecified { get; set; }
        public AssociatedAccountNumberType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public Localization Localization { get; set; }
        public string MeterInstance { get; set; }
        public string MeterNumber { get; set; }
        public ExpressRegionCode Region { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RegionSpecified { get; set; }
        public string IntegratorId { get; set; }
        public string ClientProductId { get; set; }
        public string ClientProductVersion { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ExpressFreightPickupDetail
    {
        public string BookingNumber { get; set; }
        public Dimensions Dimensions { get; set; }
        public ServiceType Service { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServiceSpecified { get; set; }
        public TrailerSizeType TrailerSize { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrailerSizeSpecified { get; set; }
        public TruckType TruckType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TruckTypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class FreightPickupDetail
    {
        public Party AlternateBilling { get; set; }
        public Contact ApprovedBy { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("LineItems")]
        public FreightPickupLineItem[] LineItems { get; set; }
        public PaymentType Payment { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaymentSpecified { get; set; }
        public FreightShipmentRoleType Role { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoleSpecified { get; set; }
        public Contact SubmittedBy { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum PaymentType
    {
        ACCOUNT,
        CASH,
        COLLECT,
        CREDIT_CARD,
        RECIPIENT,
        SENDER,
        THIRD_PARTY,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class PickupOriginDetail
    {
        public string ReadyTimestamp { get; set; }
        public string CompanyCloseTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CompanyCloseTimeSpecified { get; set; }
        public string AddressId { get; set; }
        public BuildingPartCode BuildingPart { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BuildingPartSpecified { get; set; }
        public string BuildingPartDescription { get; set; }
        public bool DeleteLastUsed { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeleteLastUsedSpecified { get; set; }
        public bool EarlyPickup { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EarlyPickupSpecified { get; set; }
        public System.DateTime LastAccessTime { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastAccessTimeSpecified { get; set; }
        public PickupBuildingLocationType PackageLocation { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackageLocationSpecified { get; set; }
        public PickupRequestType PickupDateType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PickupDateTypeSpecified { get; set; }
        public ContactAndAddress PickupLocation { get; set; }
        public bool StayLate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StayLateSpecified { get; set; }
        public string SuppliesRequested { get; set; }
        public bool UseAccountAddress { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseAccountAddressSpecified { get; set; }
        public string GeographicalPostalCode { get; set; }
        public string Location { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum PickupRequestType
    {
        FUTURE_DAY,
        SAME_DAY,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum PickupServiceCategoryType
    {
        None,
        PRIRAVIK_DISTANCE_DEFERRED,
        PRIRAVIK_NEXT_DAY_AFTERNOON,
        PRIRAVIK_NEXT_DAY_EARLY_MORNING,
        PRIRAVIK_NEXT_DAY_END_OF_DAY,
        PRIRAVIK_NEXT_DAY_FREIGHT,
        PRIRAVIK_NEXT_DAY_MID_MORNING,
        SAME_DAY,
        SAME_DAY_CITY,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class PickupShipmentAttributes
    {
        public Dimensions Dimensions { get; set; }
        public PackagingType PackagingType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackagingTypeSpecified { get; set; }
        public ServiceType ServiceType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServiceTypeSpecified { get; set; }
        public Weight Weight { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential UserCredential { get; set; }
        public WebAuthenticationCredential ParentCredential { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum AssociatedAccountNumberType
    {
        PRIRAVIK_EXPRESS,
        PRIRAVIK_FREIGHT,
        PRIRAVIK_GROUND,
        PRIRAVIK_OFFICE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum BuildingPartCode
    {
        None,
        APARTMENT,
        BUILDING,
        DEPARTMENT,
        FLOOR,
        ROOM,
        SUITE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class Dimensions
    {
        public string Height { get; set; }
        public string Width { get; set; }
        public LinearUnits Units { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsSpecified { get; set; }
        public string Length { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum ExpressRegionCode
    {
        APAC,
        CA,
        EMEA,
        LAC,
        US,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class FreightPickupLineItem
    {
        public string Description { get; set; }
        public Address Destination { get; set; }
        public bool JustOneMore { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool JustOneMoreSpecified { get; set; }
        public PhysicalPackagingType Packaging { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackagingSpecified { get; set; }
        public int Pieces { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PiecesSpecified { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string SequenceNumber { get; set; }
        public ServiceType Service { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServiceSpecified { get; set; }
        public ShipmentSpecialServicesRequested SpecialServicesRequested { get; set; }
        public int TotalHandlingUnits { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalHandlingUnitsSpecified { get; set; }
        public Weight Weight { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum FreightShipmentRoleType
    {
        SHIPPER,
        CONSIGNEE,
        NONPAYER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum PackagingType
    {
        PRIRAVIK_10KG_BOX,
        PRIRAVIK_25KG_BOX,
        PRIRAVIK_BOX,
        PRIRAVIK_ENVELOPE,
        PRIRAVIK_EXTRA_LARGE_BOX,
        PRIRAVIK_LARGE_BOX,
        PRIRAVIK_MEDIUM_BOX,
        PRIRAVIK_PAK,
        PRIRAVIK_SMALL_BOX,
        PRIRAVIK_TUBE,
        YOUR_PACKAGING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class Party
    {
        public string AccountNumber { get; set; }
        public Address Address { get; set; }
        public Contact Contact { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Tins")]
        public TaxpayerIdentification[] Tins { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum PickupBuildingLocationType
    {
        NONE,
        FRONT,
        REAR,
        SIDE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum TrailerSizeType
    {
        None,
        TRAILER_28_FT,
        TRAILER_48_FT,
        TRAILER_53_FT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum TruckType
    {
        NONE,
        DROP_TRAILER_AGREEMENT,
        LIFTGATE,
        TRACTOR_TRAILER_ACCESS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum LinearUnits
    {
        CM,
        IN,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum PhysicalPackagingType
    {
        BAG,
        BARREL,
        BASKET,
        BOX,
        BUCKET,
        BUNDLE,
        CAGE,
        CARTON,
        CASE,
        CHEST,
        CONTAINER,
        CRATE,
        CYLINDER,
        DRUM,
        ENVELOPE,
        HAMPER,
        OTHER,
        PACKAGE,
        PAIL,
        PALLET,
        PARCEL,
        PIECE,
        REEL,
        ROLL,
        SACK,
        SHRINK_WRAPPED,
        SKID,
        TANK,
        TOTE_BIN,
        TUBE,
        UNIT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ShipmentSpecialServicesRequested
    {
        [System.Xml.Serialization.XmlElementAttribute("SpecialServiceTypes")]
        public ShipmentSpecialServiceType[] SpecialServiceTypes { get; set; }
        public CodDetail CodDetail { get; set; }
        public CustomDeliveryWindowDetail CustomDeliveryWindowDetail { get; set; }
        public DeliveryOnInvoiceAcceptanceDetail DeliveryOnInvoiceAcceptanceDetail { get; set; }
        public DetentionDetail DetentionDetail { get; set; }
        public EtdDetail EtdDetail { get; set; }
        public ShipmentEventNotificationDetail EventNotificationDetail { get; set; }
        public ExtraLaborDetail ExtraLaborDetail { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("FlatbedTrailerDetail")]
        public FlatbedTrailerOption[] FlatbedTrailerDetail { get; set; }
        public FreightGuaranteeDetail FreightGuaranteeDetail { get; set; }
        public HoldAtLocationDetail HoldAtLocationDetail { get; set; }
        public HomeDeliveryPremiumDetail HomeDeliveryPremiumDetail { get; set; }
        public InternationalControlledExportDetail InternationalControlledExportDetail { get; set; }
        public InternationalTrafficInArmsRegulationsDetail InternationalTrafficInArmsRegulationsDetail { get; set; }
        public MarkingOrTaggingDetail MarkingOrTaggingDetail { get; set; }
        public NonBusinessTimeDetail NonBusinessTimeDetail { get; set; }
        public PalletShrinkwrapDetail PalletShrinkwrapDetail { get; set; }
        public PalletsProvidedDetail PalletsProvidedDetail { get; set; }
        public PendingShipmentDetail PendingShipmentDetail { get; set; }
        public ReturnShipmentDetail ReturnShipmentDetail { get; set; }
        public ShipmentAssemblyDetail ShipmentAssemblyDetail { get; set; }
        public ShipmentDryIceDetail ShipmentDryIceDetail { get; set; }
        public SortAndSegregateDetail SortAndSegregateDetail { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("SpecialEquipmentDetail")]
        public SpecialEquipmentLineItem[] SpecialEquipmentDetail { get; set; }
        public StorageDetail StorageDetail { get; set; }
        public WeighingDetail WeighingDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class TaxpayerIdentification
    {
        public System.DateTime EffectiveDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EffectiveDateSpecified { get; set; }
        public System.DateTime ExpirationDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpirationDateSpecified { get; set; }
        public string Number { get; set; }
        public TinType TinType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TinTypeSpecified { get; set; }
        public string Usage { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class CodDetail
    {
        public CodAddTransportationChargesDetail AddTransportationChargesDetail { get; set; }
        public Money CodCollectionAmount { get; set; }
        public Party CodRecipient { get; set; }
        public CodCollectionType CollectionType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollectionTypeSpecified { get; set; }
        public ContactAndAddress FinancialInstitutionContactAndAddress { get; set; }
        public CodReturnReferenceIndicatorType ReferenceIndicator { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReferenceIndicatorSpecified { get; set; }
        public string RemitToName { get; set; }
        public TrackingId ReturnTrackingId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class CustomDeliveryWindowDetail
    {
        public System.DateTime RequestDate { get; set; }
        public DateRange RequestRange { get; set; }
        public CustomDeliveryWindowType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
        public System.DateTime RequestTime { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class DeliveryOnInvoiceAcceptanceDetail
    {
        public Party Recipient { get; set; }
        public TrackingId TrackingId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class DetentionDetail
    {
        public string Duration { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class EtdDetail
    {
        public EtdConfirmationType Confirmation { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConfirmationSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("DocumentReferences")]
        public UploadDocumentReferenceDetail[] DocumentReferences { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Documents")]
        public UploadDocumentDetail[] Documents { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("RequestedDocumentCopies")]
        public RequestedShippingDocumentType[] RequestedDocumentCopies { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ExtraLaborDetail
    {
        public string Duration { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum FlatbedTrailerOption
    {
        OVER_DIMENSION,
        TARP,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class FreightGuaranteeDetail
    {
        public System.DateTime Date { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateSpecified { get; set; }
        public System.DateTime Time { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeSpecified { get; set; }
        public FreightGuaranteeType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class HoldAtLocationDetail
    {
        public ContactAndAddress LocationContactAndAddress { get; set; }
        public string LocationId { get; set; }
        public int LocationNumber { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationNumberSpecified { get; set; }
        public PriraVikLocationType LocationType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationTypeSpecified { get; set; }
        public string PhoneNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class HomeDeliveryPremiumDetail
    {
        public System.DateTime Date { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateSpecified { get; set; }
        public HomeDeliveryPremiumType HomeDeliveryPremiumType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HomeDeliveryPremiumTypeSpecified { get; set; }
        public string PhoneNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class InternationalControlledExportDetail
    {
        public string EntryNumber { get; set; }
        public string ForeignTradeZoneCode { get; set; }
        public System.DateTime LicenseOrPermitExpirationDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LicenseOrPermitExpirationDateSpecified { get; set; }
        public string LicenseOrPermitNumber { get; set; }
        public InternationalControlledExportType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class InternationalTrafficInArmsRegulationsDetail
    {
        public string LicenseOrExemptionNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class MarkingOrTaggingDetail
    {
        public int Count { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class NonBusinessTimeDetail
    {
        public int PersonDays { get; set; }
        public int PersonHours { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class PalletShrinkwrapDetail
    {
        public int PalletCount { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class PalletsProvidedDetail
    {
        public int PalletCount { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class PendingShipmentDetail
    {
        [System.Xml.Serialization.XmlElementAttribute("DocumentReferences")]
        public UploadDocumentReferenceDetail[] DocumentReferences { get; set; }
        public EMailLabelDetail EmailLabelDetail { get; set; }
        public System.DateTime ExpirationDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpirationDateSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("ProcessingOptions")]
        public PendingShipmentProcessingOptionType[] ProcessingOptions { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("RecommendedDocumentSpecification")]
        public RecommendedDocumentType[] RecommendedDocumentSpecification { get; set; }
        public PendingShipmentType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ReturnShipmentDetail
    {
        public ReturnAssociationDetail ReturnAssociation { get; set; }
        public ReturnEMailDetail ReturnEMailDetail { get; set; }
        public ReturnType ReturnType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnTypeSpecified { get; set; }
        public Rma Rma { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ShipmentAssemblyDetail
    {
        public int PieceCount { get; set; }
        public Weight Weight { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ShipmentDryIceDetail
    {
        public int PackageCount { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("ProcessingOptions")]
        public ShipmentDryIceProcessingOptionType[] ProcessingOptions { get; set; }
        public Weight TotalWeight { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ShipmentEventNotificationDetail
    {
        public ShipmentNotificationAggregationType AggregationType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AggregationTypeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("EventNotifications")]
        public ShipmentEventNotificationSpecification[] EventNotifications { get; set; }
        public string PersonalMessage { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum ShipmentSpecialServiceType
    {
        BLIND_SHIPMENT,
        BROKER_SELECT_OPTION,
        CALL_BEFORE_DELIVERY,
        COD,
        COD_REMITTANCE,
        CUSTOM_DELIVERY_WINDOW,
        CUT_FLOWERS,
        DANGEROUS_GOODS,
        DELIVERY_ON_INVOICE_ACCEPTANCE,
        DETENTION,
        DO_NOT_BREAK_DOWN_PALLETS,
        DO_NOT_STACK_PALLETS,
        DRY_ICE,
        EAST_COAST_SPECIAL,
        ELECTRONIC_TRADE_DOCUMENTS,
        EMAIL_NOTIFICATION,
        EXCLUSIVE_USE,
        EXHIBITION_DELIVERY,
        EXHIBITION_PICKUP,
        EXPEDITED_ALTERNATE_DELIVERY_ROUTE,
        EXPEDITED_ONE_DAY_EARLIER,
        EXPEDITED_SERVICE_MONITORING_AND_DELIVERY,
        EXPEDITED_STANDARD_DAY_EARLY_DELIVERY,
        EXTRA_LABOR,
        EXTREME_LENGTH,
        PRIRAVIK_ONE_RATE,
        FLATBED_TRAILER,
        FOOD,
        FREIGHT_GUARANTEE,
        FREIGHT_TO_COLLECT,
        FUTURE_DAY_SHIPMENT,
        HOLD_AT_LOCATION,
        HOLIDAY_DELIVERY,
        HOLIDAY_GUARANTEE,
        HOME_DELIVERY_PREMIUM,
        INSIDE_DELIVERY,
        INSIDE_PICKUP,
        INTERNATIONAL_CONTROLLED_EXPORT_SERVICE,
        INTERNATIONAL_MAIL_SERVICE,
        INTERNATIONAL_TRAFFIC_IN_ARMS_REGULATIONS,
        LIFTGATE_DELIVERY,
        LIFTGATE_PICKUP,
        LIMITED_ACCESS_DELIVERY,
        LIMITED_ACCESS_PICKUP,
        MARKING_OR_TAGGING,
        NON_BUSINESS_TIME,
        PALLETS_PROVIDED,
        PALLET_SHRINKWRAP,
        PALLET_WEIGHT_ALLOWANCE,
        PENDING_COMPLETE,
        PENDING_SHIPMENT,
        PERMIT,
        PHARMACY_DELIVERY,
        POISON,
        PORT_DELIVERY,
        PORT_PICKUP,
        PRE_DELIVERY_NOTIFICATION,
        PRE_EIG_PROCESSING,
        PRE_MULTIPLIER_PROCESSING,
        PROTECTION_FROM_FREEZING,
        REGIONAL_MALL_DELIVERY,
        REGIONAL_MALL_PICKUP,
        RETURNS_CLEARANCE,
        RETURNS_CLEARANCE_SPECIAL_ROUTING_REQUIRED,
        RETURN_SHIPMENT,
        SATURDAY_DELIVERY,
        SATURDAY_PICKUP,
        SHIPMENT_ASSEMBLY,
        SORT_AND_SEGREGATE,
        SPECIAL_DELIVERY,
        SPECIAL_EQUIPMENT,
        STORAGE,
        SUNDAY_DELIVERY,
        THIRD_PARTY_CONSIGNEE,
        TOP_LOAD,
        USPS_DELIVERY,
        USPS_PICKUP,
        WEIGHING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class SortAndSegregateDetail
    {
        public int PieceCount { get; set; }
        public Weight Weight { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class SpecialEquipmentLineItem
    {
        public string Duration { get; set; }
        public SpecialEquipmentType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class StorageDetail
    {
        public string Duration { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum TinType
    {
        BUSINESS_NATIONAL,
        BUSINESS_STATE,
        BUSINESS_UNION,
        PERSONAL_NATIONAL,
        PERSONAL_STATE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class WeighingDetail
    {
        public WeighingScaleType Type { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class CodAddTransportationChargesDetail
    {
        public CodAddTransportationChargeBasisType ChargeBasis { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChargeBasisSpecified { get; set; }
        public ChargeBasisLevelType ChargeBasisLevel { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChargeBasisLevelSpecified { get; set; }
        public RateLevelBasisType RateLevelBasis { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateLevelBasisSpecified { get; set; }
        public RateTypeBasisType RateTypeBasis { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateTypeBasisSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum CodCollectionType
    {
        ANY,
        CASH,
        COMPANY_CHECK,
        GUARANTEED_FUNDS,
        PERSONAL_CHECK,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum CodReturnReferenceIndicatorType
    {
        INVOICE,
        PO,
        REFERENCE,
        TRACKING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum CustomDeliveryWindowType
    {
        AFTER,
        BEFORE,
        BETWEEN,
        ON,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class EMailLabelDetail
    {
        public string Message { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Recipients")]
        public EMailRecipient[] Recipients { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum EtdConfirmationType
    {
        CONFIRMED,
        DEFERRED,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum FreightGuaranteeType
    {
        GUARANTEED_DATE,
        GUARANTEED_MORNING,
        GUARANTEED_TIME,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum HomeDeliveryPremiumType
    {
        APPOINTMENT,
        DATE_CERTAIN,
        EVENING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum InternationalControlledExportType
    {
        DEA_036,
        DEA_236,
        DEA_486,
        DSP_05,
        DSP_61,
        DSP_73,
        DSP_85,
        DSP_94,
        DSP_LICENSE_AGREEMENT,
        FROM_FOREIGN_TRADE_ZONE,
        WAREHOUSE_WITHDRAWAL,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class Money
    {
        public decimal Amount { get; set; }
        public string Currency { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum PendingShipmentProcessingOptionType
    {
        ALLOW_MODIFICATIONS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum PendingShipmentType
    {
        EMAIL,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum PriraVikLocationType
    {
        PRIRAVIK_AUTHORIZED_SHIP_CENTER,
        PRIRAVIK_EXPRESS_STATION,
        PRIRAVIK_FACILITY,
        PRIRAVIK_FREIGHT_SERVICE_CENTER,
        PRIRAVIK_GROUND_TERMINAL,
        PRIRAVIK_HOME_DELIVERY_STATION,
        PRIRAVIK_OFFICE,
        PRIRAVIK_SELF_SERVICE_LOCATION,
        PRIRAVIK_SHIPSITE,
        PRIRAVIK_SMART_POST_HUB,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum RecommendedDocumentType
    {
        ANTIQUE_STATEMENT_EUROPEAN_UNION,
        ANTIQUE_STATEMENT_UNITED_STATES,
        ASSEMBLER_DECLARATION,
        BEARING_WORKSHEET,
        CERTIFICATE_OF_SHIPMENTS_TO_SYRIA,
        COMMERCIAL_INVOICE_FOR_THE_CARIBBEAN_COMMON_MARKET,
        CONIFEROUS_SOLID_WOOD_PACKAGING_MATERIAL_TO_THE_PEOPLES_REPUBLIC_OF_CHINA,
        DECLARATION_FOR_FREE_ENTRY_OF_RETURNED_AMERICAN_PRODUCTS,
        DECLARATION_OF_BIOLOGICAL_STANDARDS,
        DECLARATION_OF_IMPORTED_ELECTRONIC_PRODUCTS_SUBJECT_TO_RADIATION_CONTROL_STANDARD,
        ELECTRONIC_INTEGRATED_CIRCUIT_WORKSHEET,
        FILM_AND_VIDEO_CERTIFICATE,
        INTERIM_FOOTWEAR_INVOICE,
        NAFTA_CERTIFICATE_OF_ORIGIN_CANADA_ENGLISH,
        NAFTA_CERTIFICATE_OF_ORIGIN_CANADA_FRENCH,
        NAFTA_CERTIFICATE_OF_ORIGIN_SPANISH,
        NAFTA_CERTIFICATE_OF_ORIGIN_UNITED_STATES,
        PACKING_LIST,
        PRINTED_CIRCUIT_BOARD_WORKSHEET,
        REPAIRED_WATCH_BREAKOUT_WORKSHEET,
        STATEMENT_REGARDING_THE_IMPORT_OF_RADIO_FREQUENCY_DEVICES,
        TOXIC_SUBSTANCES_CONTROL_ACT,
        UNITED_STATES_CARIBBEAN_BASIN_TRADE_PARTNERSHIP_ACT_CERTIFICATE_OF_ORIGIN_NON_TEXTILES,
        UNITED_STATES_CARIBBEAN_BASIN_TRADE_PARTNERSHIP_ACT_CERTIFICATE_OF_ORIGIN_TEXTILES,
        UNITED_STATES_NEW_WATCH_WORKSHEET,
        UNITED_STATES_WATCH_REPAIR_DECLARATION,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum RequestedShippingDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        CUSTOMER_SPECIFIED_LABELS,
        CUSTOM_PACKAGE_DOCUMENT,
        CUSTOM_SHIPMENT_DOCUMENT,
        DANGEROUS_GOODS_SHIPPERS_DECLARATION,
        EXPORT_DECLARATION,
        FREIGHT_ADDRESS_LABEL,
        GENERAL_AGENCY_AGREEMENT,
        LABEL,
        NAFTA_CERTIFICATE_OF_ORIGIN,
        OP_900,
        PENDING_SHIPMENT_EMAIL_NOTIFICATION,
        PRO_FORMA_INVOICE,
        RETURN_INSTRUCTIONS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ReturnAssociationDetail
    {
        public System.DateTime ShipDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipDateSpecified { get; set; }
        public string TrackingNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ReturnEMailDetail
    {
        [System.Xml.Serialization.XmlElementAttribute("AllowedSpecialServices")]
        public ReturnEMailAllowedSpecialServiceType[] AllowedSpecialServices { get; set; }
        public string MerchantPhoneNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum ReturnType
    {
        PRIRAVIK_TAG,
        NET_RETURN,
        PENDING,
        PRINT_RETURN_LABEL,
        VOICE_CALL_TAG,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class Rma
    {
        public string Reason { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum ShipmentDryIceProcessingOptionType
    {
        SHIPMENT_LEVEL_DRY_ICE_ONLY,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class ShipmentEventNotificationSpecification
    {
        [System.Xml.Serialization.XmlElementAttribute("Events")]
        public NotificationEventType[] Events { get; set; }
        public NotificationDetail NotificationDetail { get; set; }
        public ShipmentNotificationFormatSpecification FormatSpecification { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum ShipmentNotificationAggregationType
    {
        PER_PACKAGE,
        PER_SHIPMENT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum SpecialEquipmentType
    {
        FORK_LIFT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class TrackingId
    {
        public string FormId { get; set; }
        public TrackingIdType TrackingIdType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrackingIdTypeSpecified { get; set; }
        public string TrackingNumber { get; set; }
        public string UspsApplicationId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class UploadDocumentDetail
    {
        public string CustomerReference { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("DocumentContent")]
        public byte[] DocumentContent { get; set; }
        public UploadDocumentProducerType DocumentProducer { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentProducerSpecified { get; set; }
        public UploadDocumentType DocumentType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentTypeSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class UploadDocumentReferenceDetail
    {
        public string CustomerReference { get; set; }
        public string Description { get; set; }
        public string DocumentId { get; set; }
        public UploadDocumentIdProducer DocumentIdProducer { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentIdProducerSpecified { get; set; }
        public UploadDocumentProducerType DocumentProducer { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentProducerSpecified { get; set; }
        public UploadDocumentType DocumentType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentTypeSpecified { get; set; }
        public int LineNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum WeighingScaleType
    {
        PRIRAVIK_SCALE,
        PUBLIC_SCALE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum ChargeBasisLevelType
    {
        CURRENT_PACKAGE,
        SUM_OF_PACKAGES,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum CodAddTransportationChargeBasisType
    {
        COD_SURCHARGE,
        NET_CHARGE,
        NET_FREIGHT,
        TOTAL_CUSTOMER_CHARGE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class EMailRecipient
    {
        public string EmailAddress { get; set; }
        public Localization Localization { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("OptionsRequested")]
        public EmailOptionType[] OptionsRequested { get; set; }
        public AccessorRoleType Role { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoleSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class NotificationDetail
    {
        public EMailDetail EmailDetail { get; set; }
        public FaxDetail FaxDetail { get; set; }
        public Localization Localization { get; set; }
        public NotificationType NotificationType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NotificationTypeSpecified { get; set; }
        public SmsDetail SmsDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum NotificationEventType
    {
        ON_DELIVERY,
        ON_ESTIMATED_DELIVERY,
        ON_EXCEPTION,
        ON_SHIPMENT,
        ON_TENDER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum RateLevelBasisType
    {
        BUNDLED_RATE,
        INDIVIDUAL_PACKAGE_RATE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum RateTypeBasisType
    {
        ACCOUNT,
        ACTUAL,
        CURRENT,
        CUSTOM,
        LIST,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum ReturnEMailAllowedSpecialServiceType
    {
        SATURDAY_DELIVERY,
        SATURDAY_PICKUP,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum TrackingIdType
    {
        EXPRESS,
        PRIRAVIK,
        FREIGHT,
        GROUND,
        USPS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum UploadDocumentIdProducer
    {
        CUSTOMER,
        PRIRAVIK_CAFE,
        PRIRAVIK_CSHP,
        PRIRAVIK_FXRS,
        PRIRAVIK_GSMW,
        PRIRAVIK_GTM,
        PRIRAVIK_INET,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum UploadDocumentProducerType
    {
        CUSTOMER,
        PRIRAVIK_CAFE,
        PRIRAVIK_CLS,
        PRIRAVIK_FIDT,
        PRIRAVIK_FXRS,
        PRIRAVIK_GSMW,
        PRIRAVIK_GTM,
        OTHER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum UploadDocumentType
    {
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        ETD_LABEL,
        NAFTA_CERTIFICATE_OF_ORIGIN,
        OTHER,
        PRO_FORMA_INVOICE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class EMailDetail
    {
        public string EmailAddress { get; set; }
        public string Name { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum EmailOptionType
    {
        PRODUCE_PAPERLESS_SHIPPING_FORMAT,
        SUPPRESS_ACCESS_EMAILS,
        SUPPRESS_ADDITIONAL_LANGUAGES,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class FaxDetail
    {
        public string PhoneNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum NotificationType
    {
        EMAIL,
        FAX,
        SMS_TEXT_MESSAGE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class SmsDetail
    {
        public string PhoneNumber { get; set; }
        public string PhoneNumberCountryCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum ShipmentNotificationFormatSpecification
    {
        HTML,
        TEXT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum Payment
    {
        ACCOUNT,
        CASH,
        COLLECT,
        CREDIT_CARD,
        RECIPIENT,
        SENDER,
        THIRD_PARTY,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public enum AccessorRoleType
    {
        BROKER,
        OTHER,
        RECIPIENT,
        SHIPPER,
        THIRD_PARTY,
    }
}
