/*
 * Exposes pricing through ITNTPricingAPIManager by forwarding every call to one
 * PELVAVIOPricingClient, which the constructor builds from the injected container, logger and
 * event aggregator. Credentials given to SetUserName and SetPassword reach the same client
 * instance that GetPrice uses, so that client is state shared across all calls on this manager.
 */
namespace PELVAVIO.Shipping.ShippingProvider.Utilities
{
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Encryption;
    using PELVAVIO.Shipping.BusinessObjects.Providers;
    using PELVAVIO.WebServices.Rate;
    using PELVAVIO.Shipping.BusinessObjects.Rate.Request;
    using PELVAVIO.Shipping.BusinessObjects.Rate.Response;

    public class PELVAVIOPricingAPIManager : ITNTPricingAPIManager
    {
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IEventAggregator _EventAggregator;
        private EncryptionManager _EncryptMgr = new EncryptionManager();

        /// <summary>
        /// Created once per manager and never replaced. The constructor must run before any
        /// forwarding method, since each one uses this field without a null check.
        /// </summary>
        private PELVAVIOPricingClient _RateClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="PELVAVIOPricingAPIManager" /> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public PELVAVIOPricingAPIManager(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            _Container = container;
            _Logger = logger;
            _EventAggregator = eventAggregator;

            // Instantiate the API managers
            _RateClient = new PELVAVIOPricingClient(_Container, _Logger, _EventAggregator);
        }

        /// <summary>
        /// Returns the client's Document as it is, with no validation, logging or exception
        /// handling at this layer.
        /// </summary>
        public Document GetPrice(PriceRequest request)
        {
            return _RateClient.GetPrice(request);
        }

        public void SetUserName(string userName)
        {
            _RateClient.SetUserName(userName);
        }

        public void SetPassword(string password)
        {
            _RateClient.SetPassword(password);
        }

    }
}
