// Request, reply, message contracts and client of the carrier's scan upload SOAP service, whose
// scans are the MasterList records beside this file. They hold only the members that
// ProcessScanItems and DecodeBarcode build and read.
namespace PriraVik.Becaon.WebServices.UploadScan
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1")]
    public partial class NotificationParameter
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1")]
    public partial class Notification
    {
        public NotificationSeverityType Severity { get; set; }
        public string Source { get; set; }
        public string Code { get; set; }
        public string Message { get; set; }
        public string LocalizedMessage { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("MessageParameters")]
        public NotificationParameter[] MessageParameters { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential CspCredential { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1")]
    public partial class VersionId
    {
        public int Major { get; set; }
        public int Intermediate { get; set; }
        public int Minor { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1")]
    public partial class UploadScanRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public VersionId Version { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("MasterList")]
        public MasterList[] MasterList { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1")]
    public partial class UploadScanResponse
    {
        public NotificationSeverityType HighestSeverity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications { get; set; }
    }

    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1", ConfigurationName = "UploadScan.UploadScanPortType")]
    public interface UploadScanPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/uploadscan/v1/uploadScan", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        uploadScanResponse1 uploadScan(uploadScanRequest1 request);
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class uploadScanRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1")]
        public UploadScanRequest UploadScanRequest;

        public uploadScanRequest1()
        {
        }

        public uploadScanRequest1(UploadScanRequest UploadScanRequest)
        {
            this.UploadScanRequest = UploadScanRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class uploadScanResponse1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://priravik.com/ws/uploadscan/v1")]
        public UploadScanResponse UploadScanResponse;

        public uploadScanResponse1()
        {
        }

        public uploadScanResponse1(UploadScanResponse UploadScanResponse)
        {
            this.UploadScanResponse = UploadScanResponse;
        }
    }

    public partial class UploadScanPortTypeClient : System.ServiceModel.ClientBase<UploadScanPortType>, UploadScanPortType
    {
        public UploadScanPortTypeClient()
        {
        }

        public UploadScanPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        uploadScanResponse1 UploadScanPortType.uploadScan(uploadScanRequest1 request)
        {
            return base.Channel.uploadScan(request);
        }

        public UploadScanResponse uploadScan(UploadScanRequest UploadScanRequest)
        {
            uploadScanRequest1 inValue = new uploadScanRequest1(UploadScanRequest);
            uploadScanResponse1 retVal = ((UploadScanPortType)(this)).uploadScan(inValue);
            return retVal.UploadScanResponse;
        }
    }
}
