/*
 * Implements the lookup interface with a Lookup that reads none of its arguments and returns a
 * new, empty IntegrationReply.
 */
using System.Linq;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.ReturnTechnology.Batch.Models
{
    public class  IntegrationProvider : IIntegrateable
    {
        #region IIntegrateable Members

        public IntegrationReply Lookup(object o, string GUID, IUnityContainer _container, IEventAggregator eventaggregator, ILogger logger, object additionalInformation = null)
        {
            IntegrationReply reply = new IntegrationReply();

      
            return reply;
        }

        #endregion
    }
}
