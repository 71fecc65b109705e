// Data classes, port type and message contracts of the carrier's registration SOAP service (v7),
// beside the data classes and client in this folder. They hold only the members that Subscription
// builds and reads, and the member types the other files here name.
namespace PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public enum ExpressRegionCode
    {
        US,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
        public string ClientProductId { get; set; }
        public string ClientProductVersion { get; set; }
        public ExpressRegionCode Region { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RegionSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class VersionId
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class Notification
    {
        public NotificationSeverityType Severity { get; set; }
        public string Message { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class ParsedPersonName
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class ParsedContact
    {
        public ParsedPersonName PersonName { get; set; }
        public string CompanyName { get; set; }
        public string PhoneNumber { get; set; }
        public string EMailAddress { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class ParsedContactAndAddress
    {
        public ParsedContact Contact { get; set; }
        public Address Address { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class Contact
    {
        public string PersonName { get; set; }
        public string CompanyName { get; set; }
        public string PhoneNumber { get; set; }
        public string EMailAddress { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class Party
    {
        public string AccountNumber { get; set; }
        public Contact Contact { get; set; }
        public Address Address { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class UserDetail
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class SegmentDetail
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class GroupReferenceDetail
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public enum UploadType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public enum CspType
    {
        TRADITIONAL_API,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class RegisterWebUserRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public Address ShippingAddress { get; set; }
        public ParsedContactAndAddress UserContactAndAddress { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class RegisterWebUserReply
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class MeterDetail
    {
        public string MeterNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class SubscriptionRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public CspType CspType { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CspTypeSpecified { get; set; }
        public string CspSolutionId { get; set; }
        public Party Subscriber { get; set; }
        public Address AccountShippingAddress { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class SubscriptionReply
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
        public MeterDetail MeterDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class VersionCaptureRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public string OriginLocationId { get; set; }
        public string VendorProductPlatform { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
    public partial class VersionCaptureReply
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
    }

    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://priravik.com/ws/registration/v7", ConfigurationName = "WebServicesRegistration.RegistrationPortType")]
    public interface RegistrationPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/registration/v7/registerWebUser", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        registerWebUserResponse registerWebUser(registerWebUserRequest1 request);
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/registration/v7/subscription", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        subscriptionResponse subscription(subscriptionRequest1 request);
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/registration/v7/versionCapture", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        versionCaptureResponse versionCapture(versionCaptureRequest1 request);
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class registerWebUserRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/registration/v7", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
        public RegisterWebUserRequest RegisterWebUserRequest;

        public registerWebUserRequest1()
        {
        }

        public registerWebUserRequest1(RegisterWebUserRequest RegisterWebUserRequest)
        {
            this.RegisterWebUserRequest = RegisterWebUserRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class registerWebUserResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/registration/v7", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
        public RegisterWebUserReply RegisterWebUserReply;

        public registerWebUserResponse()
        {
        }

        public registerWebUserResponse(RegisterWebUserReply RegisterWebUserReply)
        {
            this.RegisterWebUserReply = RegisterWebUserReply;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class subscriptionRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/registration/v7", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
        public SubscriptionRequest SubscriptionRequest;

        public subscriptionRequest1()
        {
        }

        public subscriptionRequest1(SubscriptionRequest SubscriptionRequest)
        {
            this.SubscriptionRequest = SubscriptionRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class subscriptionResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/registration/v7", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
        public SubscriptionReply SubscriptionReply;

        public subscriptionResponse()
        {
        }

        public subscriptionResponse(SubscriptionReply SubscriptionReply)
        {
            this.SubscriptionReply = SubscriptionReply;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class versionCaptureRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/registration/v7", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
        public VersionCaptureRequest VersionCaptureRequest;

        public versionCaptureRequest1()
        {
        }

        public versionCaptureRequest1(VersionCaptureRequest VersionCaptureRequest)
        {
            this.VersionCaptureRequest = VersionCaptureRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class versionCaptureResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/registration/v7", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/registration/v7")]
        public VersionCaptureReply VersionCaptureReply;

        public versionCaptureResponse()
        {
        }

        public versionCaptureResponse(VersionCaptureReply VersionCaptureReply)
        {
            this.VersionCaptureReply = VersionCaptureReply;
        }
    }
}
