/*
 * Implements IIntegrateable for the Pickups module. Lookup uses none of its arguments (object,
 * GUID, container, event aggregator, logger) and returns a new IntegrationReply left in its
 * default state.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Integration;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Pickups
{

    public class PickupIntegrationService : IIntegrateable
    {

        public IntegrationReply Lookup(object o, string GUID, IUnityContainer _container, IEventAggregator eventaggregator,ILogger logger, object additionalInformation = null)
        {
            var results = new IntegrationReply();

            return results;
        }

    }
}
