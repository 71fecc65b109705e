// The upload document service's contract and client, which the Ship engine calls.
namespace PriraVik.Shipping.WebServices.Labels.WebUpload
{
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8", ConfigurationName = "WebUpload.UploadDocumentPortType")]
    public interface UploadDocumentPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/uploaddocument/v8/uploadImages", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        uploadImagesResponse uploadImages(uploadImagesRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/uploaddocument/v8/uploadDocuments", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        uploadDocumentsResponse uploadDocuments(uploadDocumentsRequest1 request);
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class uploadImagesRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8", Order = 0)]
        public UploadImagesRequest UploadImagesRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class uploadImagesResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8", Order = 0)]
        public UploadImagesReply UploadImagesReply;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class uploadDocumentsRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8", Order = 0)]
        public UploadDocumentsRequest UploadDocumentsRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class uploadDocumentsResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8", Order = 0)]
        public UploadDocumentsReply UploadDocumentsReply;
    }

    public partial class UploadDocumentPortTypeClient : System.ServiceModel.ClientBase<UploadDocumentPortType>, UploadDocumentPortType
    {
        public UploadDocumentPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        uploadImagesResponse UploadDocumentPortType.uploadImages(uploadImagesRequest1 request)
        {
            return base.Channel.uploadImages(request);
        }

        public UploadImagesReply uploadImages(UploadImagesRequest UploadImagesRequest)
        {
            uploadImagesRequest1 inValue = new uploadImagesRequest1();
            inValue.UploadImagesRequest = UploadImagesRequest;
            return ((UploadDocumentPortType)this).uploadImages(inValue).UploadImagesReply;
        }

        uploadDocumentsResponse UploadDocumentPortType.uploadDocuments(uploadDocumentsRequest1 request)
        {
            return base.Channel.uploadDocuments(request);
        }

        public UploadDocumentsReply uploadDocuments(UploadDocumentsRequest UploadDocumentsRequest)
        {
            uploadDocumentsRequest1 inValue = new uploadDocumentsRequest1();
            inValue.UploadDocumentsRequest = UploadDocumentsRequest;
            return ((UploadDocumentPortType)this).uploadDocuments(inValue).UploadDocumentsReply;
        }
    }
}
