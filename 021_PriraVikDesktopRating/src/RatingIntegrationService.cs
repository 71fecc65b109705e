// The rates screen's lookup provider, one of a kind with the other screens'
// (ShippingIntegrationService in 022, PickupIntegrationService in 019).
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Rating
{
    /// <summary>
    /// Lookup provider of the "Rating Import" entry (RegisterBatch). Like the shipping and pickup
    /// providers, it reads none of its arguments and returns an empty reply.
    /// </summary>
    public class RatingIntegrationService : IIntegrateable
    {
        public IntegrationReply Lookup(object o, string GUID, IUnityContainer _container, IEventAggregator eventaggregator, ILogger logger, object additionalInformation = null)
        {
            var results = new IntegrationReply();
            return results;
        }
    }
}
