/*
 * Implements the integration lookup contract with a Lookup that ignores every argument, including
 * the object, GUID, container, event aggregator, logger and extra information. It always returns a
 * new IntegrationReply with no properties set.
 */
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PELVAVIO.Shipping.BusinessObjects.Rate;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Rate.Response;

namespace PELVAVIO.Shipping.BusinessObjects.Integration {
    public class PELVAVIOShippingIntegrationService : IIntegrateable {

        public IntegrationReply Lookup(object o, string GUID, IUnityContainer _container, IEventAggregator eventaggregator, ILogger logger, object additionalInformation = null) {
            var response = new IntegrationReply() {                
            };
            return response;
        }
    }
}
