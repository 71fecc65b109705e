// The ship service's contract and client, which the Ship engine calls: document/literal
// operations, each taking one request element and returning one reply.
namespace PriraVik.Shipping.WebServices.Labels.WebShip
{
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://priravik.com/ws/ship/v18", ConfigurationName = "WebShip.ShipPortType")]
    public interface ShipPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/ship/v18/processShipment", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        processShipmentResponse processShipment(processShipmentRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/ship/v18/deleteShipment", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        deleteShipmentResponse deleteShipment(deleteShipmentRequest1 request);
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class processShipmentRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/ship/v18", Order = 0)]
        public ProcessShipmentRequest ProcessShipmentRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class processShipmentResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/ship/v18", Order = 0)]
        public ProcessShipmentReply ProcessShipmentReply;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class deleteShipmentRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/ship/v18", Order = 0)]
        public DeleteShipmentRequest DeleteShipmentRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class deleteShipmentResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/ship/v18", Order = 0)]
        public ShipmentReply ShipmentReply;
    }

    public partial class ShipPortTypeClient : System.ServiceModel.ClientBase<ShipPortType>, ShipPortType
    {
        public ShipPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        processShipmentResponse ShipPortType.processShipment(processShipmentRequest1 request)
        {
            return base.Channel.processShipment(request);
        }

        public ProcessShipmentReply processShipment(ProcessShipmentRequest ProcessShipmentRequest)
        {
            processShipmentRequest1 inValue = new processShipmentRequest1();
            inValue.ProcessShipmentRequest = ProcessShipmentRequest;
            return ((ShipPortType)this).processShipment(inValue).ProcessShipmentReply;
        }

        deleteShipmentResponse ShipPortType.deleteShipment(deleteShipmentRequest1 request)
        {
            return base.Channel.deleteShipment(request);
        }

        public ShipmentReply deleteShipment(DeleteShipmentRequest DeleteShipmentRequest)
        {
            deleteShipmentRequest1 inValue = new deleteShipmentRequest1();
            inValue.DeleteShipmentRequest = DeleteShipmentRequest;
            return ((ShipPortType)this).deleteShipment(inValue).ShipmentReply;
        }
    }
}
