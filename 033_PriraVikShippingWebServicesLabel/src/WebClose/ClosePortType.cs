// The close service's contract and its message wrappers, as ClosePortTypeClient calls them:
// document/literal operations, each taking one request element and returning one reply element.
namespace PriraVik.Shipping.WebServices.Labels.WebClose
{
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://priravik.com/ws/close/v5", ConfigurationName = "WebClose.ClosePortType")]
    public interface ClosePortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/closeWithDocuments", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        closeWithDocumentsResponse closeWithDocuments(closeWithDocumentsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/closeWithDocuments", ReplyAction = "*")]
        System.Threading.Tasks.Task<closeWithDocumentsResponse> closeWithDocumentsAsync(closeWithDocumentsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/smartPostClose", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        smartPostCloseResponse smartPostClose(smartPostCloseRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/smartPostClose", ReplyAction = "*")]
        System.Threading.Tasks.Task<smartPostCloseResponse> smartPostCloseAsync(smartPostCloseRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/groundClose", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        groundCloseResponse groundClose(groundCloseRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/groundClose", ReplyAction = "*")]
        System.Threading.Tasks.Task<groundCloseResponse> groundCloseAsync(groundCloseRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/groundCloseWithDocuments", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        groundCloseWithDocumentsResponse groundCloseWithDocuments(groundCloseWithDocumentsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/groundCloseWithDocuments", ReplyAction = "*")]
        System.Threading.Tasks.Task<groundCloseWithDocumentsResponse> groundCloseWithDocumentsAsync(groundCloseWithDocumentsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/reprintGroundCloseDocuments", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        groundCloseWithDocumentsResponse reprintGroundCloseDocuments(reprintGroundCloseDocumentsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/reprintGroundCloseDocuments", ReplyAction = "*")]
        System.Threading.Tasks.Task<groundCloseWithDocumentsResponse> reprintGroundCloseDocumentsAsync(reprintGroundCloseDocumentsRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/groundCloseReportsReprint", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        groundCloseReportsReprintResponse groundCloseReportsReprint(groundCloseReportsReprintRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/close/v5/groundCloseReportsReprint", ReplyAction = "*")]
        System.Threading.Tasks.Task<groundCloseReportsReprintResponse> groundCloseReportsReprintAsync(groundCloseReportsReprintRequest1 request);
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class closeWithDocumentsRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/close/v5", Order = 0)]
        public CloseWithDocumentsRequest CloseWithDocumentsRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class closeWithDocumentsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/close/v5", Order = 0)]
        public CloseWithDocumentsReply CloseWithDocumentsReply;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class smartPostCloseRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/close/v5", Order = 0)]
        public SmartPostCloseRequest SmartPostCloseRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class smartPostCloseResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/close/v5", Order = 0)]
        public SmartPostCloseReply SmartPostCloseReply;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class groundCloseRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/close/v5", Order = 0)]
        public GroundCloseRequest GroundCloseRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class groundCloseResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/close/v5", Order = 0)]
        public GroundCloseReply GroundCloseReply;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class groundCloseWithDocumentsRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/close/v5", Order = 0)]
        public GroundCloseWithDocumentsRequest GroundCloseWithDocumentsRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class groundCloseWithDocumentsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/close/v5", Order = 0)]
        public GroundCloseDocumentsReply GroundCloseDocumentsReply;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class reprintGroundCloseDocumentsRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/close/v5", Order = 0)]
        public ReprintGroundCloseDocumentsRequest ReprintGroundCloseDocumentsRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class groundCloseReportsReprintRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/close/v5", Order = 0)]
        public GroundCloseReportsReprintRequest GroundCloseReportsReprintRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class groundCloseReportsReprintResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/close/v5", Order = 0)]
        public GroundCloseReportsReprintReply GroundCloseReportsReprintReply;
    }
}
