/*
 * Supplies the IIntegrateable provider that this module's Integration entries use; its single
 * Lookup method returns an empty reply.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.Shipping
{
    using Microsoft.Practices.Prism.Events;
    using Unity;

    public class ShippingIntegrationService : IIntegrateable
    {
        /// <summary>
        /// Ignores every argument and returns a new IntegrationReply with nothing set on it.
        /// </summary>
        public IntegrationReply Lookup(object o, string GUID, IUnityContainer _container, IEventAggregator eventaggregator, ILogger logger, object additionalInformation = null)
        {
            var ir = new IntegrationReply();

            return ir;
        }
    }
}
