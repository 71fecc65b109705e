/*
 * Same parameter shape as the writeback interface, named Lookup; additionalInformation may be
 * omitted and then defaults to null.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Client.Infrastructure.Integration
{
    public interface IIntegrateable
    {
        IntegrationReply Lookup(object o, string GUID, IUnityContainer _container, IEventAggregator eventaggregator, ILogger logger, object additionalInformation = null);
    }
}
