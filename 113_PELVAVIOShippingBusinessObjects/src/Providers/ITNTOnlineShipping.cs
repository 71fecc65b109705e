/*
 * A shipping service that exposes its event aggregator, container and logger as settable
 * properties alongside Ship, which returns a ShipmentReply for a shipment.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;

namespace PELVAVIO.Shipping.BusinessObjects.Providers
{
	public interface ITNTOnlineShipping
	{
        IEventAggregator EventAggregator { get; set; }
        IUnityContainer Container { get; set; }
        ILogger Logger { get; set; }

        ShipmentReply Ship(Shipment shipment);
 	}
}
