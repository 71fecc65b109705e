// Data classes, port type and message contracts of the carrier's package movement information
// SOAP service, beside its client. They hold only the members that Subscription builds and reads
// (postal code inquiry); the service availability operation of the client carries no members that
// anything calls.
namespace PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential CspCredential { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
        public string ClientProductId { get; set; }
        public string ClientProductVersion { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public partial class VersionId
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public partial class Notification
    {
        public NotificationSeverityType Severity { get; set; }
        public string Message { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public partial class PostalCodeInquiryRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public partial class PostalCodeServiceAreaDescription
    {
        public string LocationId { get; set; }
        public string StateOrProvinceCode { get; set; }
        public string PostalCode { get; set; }
        public string ServiceArea { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public partial class PostalCodeInquiryReply
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
        public PostalCodeServiceAreaDescription ExpressDescription { get; set; }
        public PostalCodeServiceAreaDescription ExpressFreightDescription { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public partial class ServiceAvailabilityRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
    public partial class ServiceAvailabilityReply
    {
    }

    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5", ConfigurationName = "WebServicesPackageMovement.PackageMovementInformationPortType")]
    public interface PackageMovementInformationPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/packagemovementinformationservice/v5/postalCodeInquiry", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        postalCodeInquiryResponse postalCodeInquiry(postalCodeInquiryRequest1 request);
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/packagemovementinformationservice/v5/serviceAvailability", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        serviceAvailabilityResponse serviceAvailability(serviceAvailabilityRequest1 request);
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class postalCodeInquiryRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
        public PostalCodeInquiryRequest PostalCodeInquiryRequest;

        public postalCodeInquiryRequest1()
        {
        }

        public postalCodeInquiryRequest1(PostalCodeInquiryRequest PostalCodeInquiryRequest)
        {
            this.PostalCodeInquiryRequest = PostalCodeInquiryRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class postalCodeInquiryResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
        public PostalCodeInquiryReply PostalCodeInquiryReply;

        public postalCodeInquiryResponse()
        {
        }

        public postalCodeInquiryResponse(PostalCodeInquiryReply PostalCodeInquiryReply)
        {
            this.PostalCodeInquiryReply = PostalCodeInquiryReply;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class serviceAvailabilityRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
        public ServiceAvailabilityRequest ServiceAvailabilityRequest;

        public serviceAvailabilityRequest1()
        {
        }

        public serviceAvailabilityRequest1(ServiceAvailabilityRequest ServiceAvailabilityRequest)
        {
            this.ServiceAvailabilityRequest = ServiceAvailabilityRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class serviceAvailabilityResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/packagemovementinformationservice/v5")]
        public ServiceAvailabilityReply ServiceAvailabilityReply;

        public serviceAvailabilityResponse()
        {
        }

        public serviceAvailabilityResponse(ServiceAvailabilityReply ServiceAvailabilityReply)
        {
            this.ServiceAvailabilityReply = ServiceAvailabilityReply;
        }
    }
}
