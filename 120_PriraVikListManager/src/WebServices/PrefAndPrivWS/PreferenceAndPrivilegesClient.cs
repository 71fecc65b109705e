// The reference maintenance request, its choice members, and the client of the preferences and
// privileges SOAP service, as ListManagerService builds and calls them.
namespace PriraVik.ListManager.WebServices.PrefAndPrivWS
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class RequestContextType
    {
        /// <summary>The identity the request acts for; ListManagerService sends the SALM UUID.</summary>
        [System.Xml.Serialization.XmlElementAttribute("AlternateIdentifier", typeof(AlternateIdentifierType))]
        public object Item { get; set; }
        public string ClientTransactionId { get; set; }
        public string OriginSourceId { get; set; }
        public string BatchTransactionId { get; set; }
        public bool Trace { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TraceSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class ItemType
    {
        /// <summary>One maintenance action: an upsert or a delete of a reference.</summary>
        [System.Xml.Serialization.XmlElementAttribute("Upsert", typeof(UpsertType))]
        [System.Xml.Serialization.XmlElementAttribute("Delete", typeof(DeleteType))]
        public object Item { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/epp/v1")]
    public partial class ReferenceMaintenanceRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public RequestContextType RequestContext { get; set; }
        public string CompanyId { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Item")]
        public ItemType[] Item { get; set; }
    }

    public partial class PreferenceAndPrivilegesPortTypeClient : System.ServiceModel.ClientBase<PreferenceAndPrivilegesPortType>, PreferenceAndPrivilegesPortType
    {
        public PreferenceAndPrivilegesPortTypeClient()
        {
        }

        public PreferenceAndPrivilegesPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        contactCreationResponse PreferenceAndPrivilegesPortType.contactCreation(contactCreationRequest1 request)
        {
            return base.Channel.contactCreation(request);
        }

        System.Threading.Tasks.Task<contactCreationResponse> PreferenceAndPrivilegesPortType.contactCreationAsync(contactCreationRequest1 request)
        {
            return base.Channel.contactCreationAsync(request);
        }

        contactMaintenanceResponse PreferenceAndPrivilegesPortType.contactMaintenance(contactMaintenanceRequest1 request)
        {
            return base.Channel.contactMaintenance(request);
        }

        System.Threading.Tasks.Task<contactMaintenanceResponse> PreferenceAndPrivilegesPortType.contactMaintenanceAsync(contactMaintenanceRequest1 request)
        {
            return base.Channel.contactMaintenanceAsync(request);
        }

        contactRemovalResponse PreferenceAndPrivilegesPortType.contactRemoval(contactRemovalRequest1 request)
        {
            return base.Channel.contactRemoval(request);
        }

        System.Threading.Tasks.Task<contactRemovalResponse> PreferenceAndPrivilegesPortType.contactRemovalAsync(contactRemovalRequest1 request)
        {
            return base.Channel.contactRemovalAsync(request);
        }

        referenceMaintenanceResponse PreferenceAndPrivilegesPortType.referenceMaintenance(referenceMaintenanceRequest1 request)
        {
            return base.Channel.referenceMaintenance(request);
        }

        System.Threading.Tasks.Task<referenceMaintenanceResponse> PreferenceAndPrivilegesPortType.referenceMaintenanceAsync(referenceMaintenanceRequest1 request)
        {
            return base.Channel.referenceMaintenanceAsync(request);
        }

        public ReferenceMaintenanceReply referenceMaintenance(ReferenceMaintenanceRequest ReferenceMaintenanceRequest)
        {
            referenceMaintenanceRequest1 inValue = new referenceMaintenanceRequest1(ReferenceMaintenanceRequest);
            referenceMaintenanceResponse retVal = ((PreferenceAndPrivilegesPortType)(this)).referenceMaintenance(inValue);
            return retVal.ReferenceMaintenanceReply;
        }
    }
}
