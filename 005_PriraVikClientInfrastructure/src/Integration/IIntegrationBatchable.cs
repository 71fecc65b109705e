/*
 * Processes one batch item per call and returns an IntegrationBatchReply for it.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Client.Infrastructure.Integration
{
    public interface IIntegrationBatchable
    {
        IntegrationBatchReply ProcessItem(BatchInformation item);
    }
}
