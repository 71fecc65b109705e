// Data classes, message contracts and client of the carrier's locations SOAP service (v7).
// Their members are only those that FindLocation builds and reads.
namespace PriraVik.Transaction.WebServices.Locator.WebServicesLocatorService_v7
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class Localization
    {
        public string LanguageCode { get; set; }
        public string LocaleCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
        public string ClientProductId { get; set; }
        public string ClientProductVersion { get; set; }
        public Localization Localization { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class VersionId
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class Address
    {
        [System.Xml.Serialization.XmlElementAttribute("StreetLines")]
        public string[] StreetLines { get; set; }
        public string City { get; set; }
        public string StateOrProvinceCode { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class Contact
    {
        public string CompanyName { get; set; }
        public string PhoneNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class AddressAncillaryDetail
    {
        [System.Xml.Serialization.XmlElementAttribute("AdditionalDescriptions")]
        public string[] AdditionalDescriptions { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class LocationContactAndAddress
    {
        public Contact Contact { get; set; }
        public Address Address { get; set; }
        public AddressAncillaryDetail AddressAncillaryDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class Distance
    {
        public decimal Value { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified { get; set; }
        public DistanceUnits Units { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum DistanceUnits
    {
        KM,
        MI,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class Notification
    {
        public NotificationSeverityType Severity { get; set; }
        public string Message { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum LocationsSearchCriteriaType
    {
        ADDRESS,
        PHONE_NUMBER,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum MultipleMatchesActionType
    {
        RETURN_ALL,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum LocationSortCriteriaType
    {
        DISTANCE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum LocationSortOrderType
    {
        LOWEST_TO_HIGHEST,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class LocationSortDetail
    {
        public LocationSortCriteriaType Criterion { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CriterionSpecified { get; set; }
        public LocationSortOrderType Order { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrderSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum LocationContentOptionType
    {
        HOLIDAYS,
        LOCATION_DROPOFF_TIMES,
        MAP_URL,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum LocationAttributesType
    {
        ACCEPTS_CASH,
        ALREADY_OPEN,
        CLEARANCE_SERVICES,
        COPY_AND_PRINT_SERVICES,
        DANGEROUS_GOODS_SERVICES,
        DIRECT_MAIL_SERVICES,
        DROP_BOX,
        EXPRESS_FREIGHT_DROPOFFS,
        EXPRESS_PARCEL_DROPOFFS,
        PRIRAVIK_FREIGHT_DROPOFFS,
        GROUND_DROPOFFS,
        GROUND_HOME_DELIVERY_DROPOFFS,
        LOCATION_IS_IN_AIRPORT,
        NOTARY_SERVICES,
        OBSERVES_DAY_LIGHT_SAVINGS_TIME,
        OPEN_TWENTY_FOUR_HOURS,
        PACK_AND_SHIP,
        PACKAGING_SUPPLIES,
        PASSPORT_PHOTO_SERVICES,
        RETURNS_SERVICES,
        SAME_DAY_CITY_DROPOFFS,
        SAME_DAY_DROPOFFS,
        SATURDAY_DROPOFFS,
        SATURDAY_EXPRESS_HOLD_AT_LOCATION,
        SHIP_AND_GET,
        SIGNS_AND_BANNERS_SERVICE,
        SONY_PICTURE_STATION,
        VIDEO_CONFERENCING,
        WEEKDAY_EXPRESS_HOLD_AT_LOCATION,
        WEEKDAY_GROUND_HOLD_AT_LOCATION,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum SupportedRedirectToHoldServiceType
    {
        PRIRAVIK_EXPRESS,
        PRIRAVIK_GROUND,
        PRIRAVIK_GROUND_HOME_DELIVERY,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum LocationSearchFilterType
    {
        EXCLUDE_LOCATIONS_OUTSIDE_STATE_OR_PROVINCE,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class SearchLocationConstraints
    {
        public Distance RadiusDistance { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("LocationContentOptions")]
        public LocationContentOptionType[] LocationContentOptions { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("LocationTypesToInclude")]
        public PriraVikLocationType[] LocationTypesToInclude { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("SupportedRedirectToHoldServices")]
        public SupportedRedirectToHoldServiceType[] SupportedRedirectToHoldServices { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("RequiredLocationAttributes")]
        public LocationAttributesType[] RequiredLocationAttributes { get; set; }
        public string ResultsRequested { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("ResultsFilters")]
        public LocationSearchFilterType[] ResultsFilters { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class SearchLocationsRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public System.DateTime EffectiveDate { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EffectiveDateSpecified { get; set; }
        public LocationsSearchCriteriaType LocationsSearchCriterion { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationsSearchCriterionSpecified { get; set; }
        public Address Address { get; set; }
        public string PhoneNumber { get; set; }
        public MultipleMatchesActionType MultipleMatchesAction { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MultipleMatchesActionSpecified { get; set; }
        public LocationSortDetail SortDetail { get; set; }
        public SearchLocationConstraints Constraints { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum DayOfWeekType
    {
        SUN,
        MON,
        TUE,
        WED,
        THU,
        FRI,
        SAT,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum OperationalHoursType
    {
        CLOSED_ALL_DAY,
        OPEN_ALL_DAY,
        OPEN_BY_HOURS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class TimeRange
    {
        [System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
        public System.DateTime Begins { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
        public System.DateTime Ends { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class LocationHours
    {
        public DayOfWeekType DayofWeek { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DayofWeekSpecified { get; set; }
        public OperationalHoursType OperationalHours { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperationalHoursSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Hours")]
        public TimeRange[] Hours { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public enum CarrierCodeType
    {
        FDXE,
        FDXG,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class LatestDropOffDetail
    {
        public DayOfWeekType DayOfWeek { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DayOfWeekSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
        public System.DateTime Time { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class CarrierDetail
    {
        public CarrierCodeType Carrier { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CarrierSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("NormalLatestDropOffDetails")]
        public LatestDropOffDetail[] NormalLatestDropOffDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class LocationDetail
    {
        public string LocationId { get; set; }
        public LocationContactAndAddress LocationContactAndAddress { get; set; }
        public PriraVikLocationType LocationType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LocationTypeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Attributes")]
        public LocationAttributesType[] Attributes { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("NormalHours")]
        public LocationHours[] NormalHours { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("CarrierDetails")]
        public CarrierDetail[] CarrierDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class DistanceAndLocationDetail
    {
        public Distance Distance { get; set; }
        public LocationDetail LocationDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class AddressToLocationRelationshipDetail
    {
        [System.Xml.Serialization.XmlElementAttribute("DistanceAndLocationDetails")]
        public DistanceAndLocationDetail[] DistanceAndLocationDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
    public partial class SearchLocationsReply
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
        public string TotalResultsAvailable { get; set; }
        public string ResultsReturned { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("AddressToLocationRelationships")]
        public AddressToLocationRelationshipDetail[] AddressToLocationRelationships { get; set; }
    }

    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://priravik.com/ws/locs/v7", ConfigurationName = "WebServicesLocatorService_v7.LocationsPortType")]
    public interface LocationsPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/locs/v7/searchLocations", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        searchLocationsResponse searchLocations(searchLocationsRequest request);
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class searchLocationsRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/locs/v7", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
        public SearchLocationsRequest SearchLocationsRequest;

        public searchLocationsRequest()
        {
        }

        public searchLocationsRequest(SearchLocationsRequest SearchLocationsRequest)
        {
            this.SearchLocationsRequest = SearchLocationsRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class searchLocationsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/locs/v7", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/locs/v7")]
        public SearchLocationsReply SearchLocationsReply;

        public searchLocationsResponse()
        {
        }

        public searchLocationsResponse(SearchLocationsReply SearchLocationsReply)
        {
            this.SearchLocationsReply = SearchLocationsReply;
        }
    }

    public partial class LocationsPortTypeClient : System.ServiceModel.ClientBase<LocationsPortType>, LocationsPortType
    {
        public LocationsPortTypeClient()
        {
        }

        public LocationsPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        searchLocationsResponse LocationsPortType.searchLocations(searchLocationsRequest request)
        {
            return base.Channel.searchLocations(request);
        }

        public SearchLocationsReply searchLocations(SearchLocationsRequest SearchLocationsRequest)
        {
            searchLocationsRequest inValue = new searchLocationsRequest(SearchLocationsRequest);
            searchLocationsResponse retVal = ((LocationsPortType)(this)).searchLocations(inValue);
            return retVal.SearchLocationsReply;
        }
    }
}
