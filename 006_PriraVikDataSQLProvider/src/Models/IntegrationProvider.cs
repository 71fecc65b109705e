/*
 * Supplies the lookup for the sender export entry. Lookup ignores all of its arguments and returns
 * a new, empty IntegrationReply.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Data.SQLProvider.Models
{
    public class IntegrationProvider : IIntegrateable
    {
        public IntegrationReply Lookup(
            object o,
            string GUID,
            IUnityContainer _container,
            IEventAggregator eventaggregator,
            ILogger logger,
            object additionalInformation = null)
        {
            var ret = new IntegrationReply();


            return ret;
        }
    }
}
