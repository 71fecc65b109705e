/*
 * Declares a single writeback call that takes an object, a GUID, container, event aggregator and
 * logger, and returns an IntegrationReply.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Client.Infrastructure.Integration
{
    public interface IInegrateableWriteback
    {
        IntegrationReply Writeback(object o, string GUID, IUnityContainer _container, IEventAggregator eventaggregator, ILogger logger, object additionalInformation = null);
    }
}
