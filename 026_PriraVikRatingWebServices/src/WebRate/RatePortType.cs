// The rate service's contract and client, as WebServicesRating calls them: one document/literal
// operation that takes a RateRequest and returns a RateReply.
namespace PriraVik.Rating.WebServices.WebRate
{
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://priravik.com/ws/rate/v19", ConfigurationName = "WebRate.RatePortType")]
    public interface RatePortType
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/rate/v19/getRates", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        getRatesResponse getRates(getRatesRequest request);
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class getRatesRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/rate/v19", Order = 0)]
        public RateRequest RateRequest;

        public getRatesRequest()
        {
        }

        public getRatesRequest(RateRequest RateRequest)
        {
            this.RateRequest = RateRequest;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class getRatesResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://priravik.com/ws/rate/v19", Order = 0)]
        public RateReply RateReply;

        public getRatesResponse()
        {
        }

        public getRatesResponse(RateReply RateReply)
        {
            this.RateReply = RateReply;
        }
    }

    public partial class RatePortTypeClient : System.ServiceModel.ClientBase<RatePortType>, RatePortType
    {
        public RatePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        getRatesResponse RatePortType.getRates(getRatesRequest request)
        {
            return base.Channel.getRates(request);
        }

        public RateReply getRates(RateRequest RateRequest)
        {
            return ((RatePortType)this).getRates(new getRatesRequest(RateRequest)).RateReply;
        }
    }
}
