// Data classes and message contracts of the carrier's preferences and privileges SOAP service,
// beside ReferenceMaintenanceService_v1.cs (its enums and port type). They hold only the members
// that ListManagerService builds and reads; the contact operations of the port type carry no
// members that anything calls.
namespace PriraVik.ListManager.WebServices.PrefAndPrivWS
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class Localization
    {
        public string LanguageCode { get; set; }
        public string LocaleCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
        public Localization Localization { get; set; }
        public ExpressRegionCode Region { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
        public Localization Localization { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class VersionId
    {
        public string ServiceId { get; set; }
        public int Major { get; set; }
        public int Intermediate { get; set; }
        public int Minor { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class Notification
    {
        public NotificationSeverityType Severity { get; set; }
        public string Code { get; set; }
        public string Message { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class AlternateIdentifierType
    {
        public AlternateIdentifierEnumType Type { get; set; }
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class ReferenceType
    {
        public string Name { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("OpCo")]
        public string[] OpCo { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class Reference
    {
        public string Id { get; set; }
        public string Description { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Type")]
        public ReferenceType[] Type { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class UpsertType
    {
        public Reference Reference { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class DeleteType
    {
        public string ReferenceId { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class ContactCreationRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class ContactCreationReply
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class ContactMaintenanceRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class ContactMaintenanceReply
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class ContactRemovalRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class ContactRemovalReply
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class ReferenceMaintenanceReply
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class contactCreationRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/epp/v1", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
        public ContactCreationRequest ContactCreationRequest;

        public contactCreationRequest1()
        {
        }

        public contactCreationRequest1(ContactCreationRequest ContactCreationRequest)
        {
            this.ContactCreationRequest = ContactCreationRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class contactCreationResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/epp/v1", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
        public ContactCreationReply ContactCreationReply;

        public contactCreationResponse()
        {
        }

        public contactCreationResponse(ContactCreationReply ContactCreationReply)
        {
            this.ContactCreationReply = ContactCreationReply;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class contactMaintenanceRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/epp/v1", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
        public ContactMaintenanceRequest ContactMaintenanceRequest;

        public contactMaintenanceRequest1()
        {
        }

        public contactMaintenanceRequest1(ContactMaintenanceRequest ContactMaintenanceRequest)
        {
            this.ContactMaintenanceRequest = ContactMaintenanceRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class contactMaintenanceResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/epp/v1", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
        public ContactMaintenanceReply ContactMaintenanceReply;

        public contactMaintenanceResponse()
        {
        }

        public contactMaintenanceResponse(ContactMaintenanceReply ContactMaintenanceReply)
        {
            this.ContactMaintenanceReply = ContactMaintenanceReply;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class contactRemovalRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/epp/v1", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
        public ContactRemovalRequest ContactRemovalRequest;

        public contactRemovalRequest1()
        {
        }

        public contactRemovalRequest1(ContactRemovalRequest ContactRemovalRequest)
        {
            this.ContactRemovalRequest = ContactRemovalRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class contactRemovalResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/epp/v1", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
        public ContactRemovalReply ContactRemovalReply;

        public contactRemovalResponse()
        {
        }

        public contactRemovalResponse(ContactRemovalReply ContactRemovalReply)
        {
            this.ContactRemovalReply = ContactRemovalReply;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class referenceMaintenanceRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/epp/v1", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
        public ReferenceMaintenanceRequest ReferenceMaintenanceRequest;

        public referenceMaintenanceRequest1()
        {
        }

        public referenceMaintenanceRequest1(ReferenceMaintenanceRequest ReferenceMaintenanceRequest)
        {
            this.ReferenceMaintenanceRequest = ReferenceMaintenanceRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class referenceMaintenanceResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/epp/v1", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
        public ReferenceMaintenanceReply ReferenceMaintenanceReply;

        public referenceMaintenanceResponse()
        {
        }

        public referenceMaintenanceResponse(ReferenceMaintenanceReply ReferenceMaintenanceReply)
        {
            this.ReferenceMaintenanceReply = ReferenceMaintenanceReply;
        }
    }
}
