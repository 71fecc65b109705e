/*
 * Implements the integration lookup contract for the large-batch desktop client by answering every
 * lookup request with a newly constructed reply.
 */
using System.Linq;
using Unity;
using PriraVik.Client.Infrastructure.RegionManagement;
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Constants;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Adapters.Storage;
using PriraVik.BusinessObjects.FsmData;

namespace PriraVik.Desktop.LargeBatch.Services
{
    public class IntegrationProvider : PriraVik.Client.Infrastructure.Integration.IIntegrateable
    {
        /// <summary>
        /// No argument is read, so the result is the same whatever object, GUID, container, event
        /// aggregator, logger or additional information is passed in.
        /// </summary>
        public PriraVik.Client.Infrastructure.Integration.IntegrationReply Lookup(object o,string GUID,IUnityContainer _container,IEventAggregator eventaggregator,ILogger logger,object additionalInformation=null)
        {
            // Each call builds a separate reply instance, so callers never share one.
            var reply = new PriraVik.Client.Infrastructure.Integration.IntegrationReply();
            return reply;
        }
    }
}
