// Data classes, message contracts and client of the carrier's address validation SOAP service (v3),
// beside AddressValidationRequest.cs. Their members are only those that CheckAddresses builds and
// reads.
namespace PriraVik.Transaction.WebServices.AddressVerification.WebServicesAddressChecker
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential CspCredential { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class Localization
    {
        public string LanguageCode { get; set; }
        public string LocaleCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
        public string ClientProductId { get; set; }
        public string ClientProductVersion { get; set; }
        public Localization Localization { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class VersionId
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class Address
    {
        [System.Xml.Serialization.XmlElementAttribute("StreetLines")]
        public string[] StreetLines { get; set; }
        public string City { get; set; }
        public string StateOrProvinceCode { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public bool Residential { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResidentialSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class Contact
    {
        public string CompanyName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class AddressToValidate
    {
        public string ClientReferenceId { get; set; }
        public Contact Contact { get; set; }
        public Address Address { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class Notification
    {
        public NotificationSeverityType Severity { get; set; }
        public string Message { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public enum PriraVikAddressClassificationType
    {
        BUSINESS,
        MIXED,
        RESIDENTIAL,
        UNKNOWN,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class AddressAttribute
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class AddressValidationResult
    {
        public string ClientReferenceId { get; set; }
        public Address EffectiveAddress { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Attributes")]
        public AddressAttribute[] Attributes { get; set; }
        public PriraVikAddressClassificationType Classification { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClassificationSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
    public partial class AddressValidationReply
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("AddressResults")]
        public AddressValidationResult[] AddressResults { get; set; }
    }

    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3", ConfigurationName = "WebServicesAddressChecker.AddressValidationPortType")]
    public interface AddressValidationPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "addressValidation", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        addressValidationResponse addressValidation(addressValidationRequest1 request);
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class addressValidationRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
        public AddressValidationRequest AddressValidationRequest;

        public addressValidationRequest1()
        {
        }

        public addressValidationRequest1(AddressValidationRequest AddressValidationRequest)
        {
            this.AddressValidationRequest = AddressValidationRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class addressValidationResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/addressvalidation/v3")]
        public AddressValidationReply AddressValidationReply;

        public addressValidationResponse()
        {
        }

        public addressValidationResponse(AddressValidationReply AddressValidationReply)
        {
            this.AddressValidationReply = AddressValidationReply;
        }
    }

    public partial class AddressValidationPortTypeClient : System.ServiceModel.ClientBase<AddressValidationPortType>, AddressValidationPortType
    {
        public AddressValidationPortTypeClient()
        {
        }

        public AddressValidationPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        addressValidationResponse AddressValidationPortType.addressValidation(addressValidationRequest1 request)
        {
            return base.Channel.addressValidation(request);
        }

        public AddressValidationReply addressValidation(AddressValidationRequest AddressValidationRequest)
        {
            addressValidationRequest1 inValue = new addressValidationRequest1(AddressValidationRequest);
            addressValidationResponse retVal = ((AddressValidationPortType)(this)).addressValidation(inValue);
            return retVal.AddressValidationReply;
        }
    }
}
