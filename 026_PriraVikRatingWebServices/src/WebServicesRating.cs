using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Rating.WebServices.WebRate;
using Unity;

namespace PriraVik.Rating.WebServices
{
    /// <summary>
    /// The IRate engine that the module registers as "Web Services Rating". It builds a rate request
    /// from the shipment, sends it to the rate service at the endpoint of the sender's web services
    /// account, and parses the reply into one ShipmentReply per rated service.
    /// </summary>
    public class WebServicesRating : IRate
    {
        private readonly IUnityContainer _container;

        public WebServicesRating(IUnityContainer container)
        {
            _container = container;
        }

        public List<ShipmentReply> RateAll(Shipment s)
        {
            try
            {
                WebServicesAccount account = Client.Infrastructure.Transaction.WebServices.GetAccount(_container, s.Sender.AccountNumber);
                RateRequest request = new WebServicesRateRequestBuilder().CreateRateRequest(account, s);

                RatePortTypeClient client = new RatePortTypeClient(new BasicHttpsBinding { MaxReceivedMessageSize = int.MaxValue }, account.Endpoint);
                client.Endpoint.EndpointBehaviors.Add(new InspectorBehavior());
                RateReply reply = client.getRates(request);

                return new WebServicesRateReplyParser().ParseWebServiceReply(reply, s);
            }
            catch (Exception ex)
            {
                ShipmentReply error = new ShipmentReply();
                error.Error = true;
                error.Messages.Add(new PriraVik.BusinessObjects.Shipping.Message { Code = "ERROR", Text = ex.Message });
                return new List<ShipmentReply> { error };
            }
        }

        /// <summary>
        /// The reply for the shipment's own service; the first reply when none matches it (an error
        /// reply comes first).
        /// </summary>
        public ShipmentReply Rate(Shipment s)
        {
            List<ShipmentReply> replies = RateAll(s);
            return replies.FirstOrDefault(r => r.Error) ?? replies.FirstOrDefault(r => r.Service == s.Service) ?? replies.FirstOrDefault();
        }
    }

    /// <summary>
    /// Adds the ClientInspector to a client endpoint, so the rate reply gets its namespace back before
    /// the proxy reads it.
    /// </summary>
    public class InspectorBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.ClientMessageInspectors.Add(new ClientInspector());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
