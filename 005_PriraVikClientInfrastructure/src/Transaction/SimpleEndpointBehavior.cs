/*
 * Attaches a logging message inspector to WCF client endpoints. SimpleEndpointBehavior acts only
 * on the client side: it adds one SimpleMessageInspector holding its logger, and its other three
 * hooks are empty. SimpleBehaviorExtensionElement builds the behavior from configuration and hands
 * it whatever logger the element was constructed with.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace PriraVik.Client.Infrastructure.Transaction
{
    public class SimpleEndpointBehavior : IEndpointBehavior
    {
        private ILogger _Logger;

        public SimpleEndpointBehavior(ILogger logger)
        {
            _Logger = logger;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// WCF calls this while the client channel is being built. Each call adds one more
        /// inspector to the runtime, so every message sent or received on the endpoint passes
        /// through it.
        /// </summary>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(new SimpleMessageInspector(_Logger));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }

    /// <summary>
    /// Configuration element for the behavior. Every behavior it creates receives the logger passed
    /// to this element's constructor, if one was passed.
    /// </summary>
    public class SimpleBehaviorExtensionElement : System.ServiceModel.Configuration.BehaviorExtensionElement
    {
        /// <summary>
        /// Logging Object
        /// </summary>
        private ILogger _Logger;

        /// <summary>
        /// Elements created through this constructor give their behaviors a null logger. The
        /// inspector's null checks then skip all logging.
        /// </summary>
        public SimpleBehaviorExtensionElement()
        {
        }

        public SimpleBehaviorExtensionElement(ILogger logger)
        {
            _Logger = logger;
        }

        public override Type BehaviorType
        {
            get { return typeof(SimpleEndpointBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new SimpleEndpointBehavior(_Logger);
        }
    }
}
