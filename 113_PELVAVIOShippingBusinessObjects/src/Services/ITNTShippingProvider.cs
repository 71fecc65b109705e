/*
 * Carries a settable Unity container, logger and Prism event aggregator, so all three can be
 * assigned after construction.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface ITNTShippingProvider
    {
        IUnityContainer Container { get; set; }
        ILogger Logger { get; set; }
        IEventAggregator EventAggregator { get; set; }
    }
}
