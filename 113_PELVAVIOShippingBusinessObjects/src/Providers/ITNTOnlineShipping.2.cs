/*
 * Ships a shipment and returns a ShipmentReply. It exposes a Prism event aggregator, a Unity
 * container and a logger, all settable, so they can be assigned before Ship is called.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;

namespace PELVAVIO.Shipping.BusinessObjects.Providers
{
    public interface ITNTOnlineShipping
    {
        ShipmentReply Ship(Shipment shipment);

        IEventAggregator EventAggregator { get; set; }
        IUnityContainer Container { get; set; }
        ILogger Logger { get; set; }
    }
}
