/*
 * Contract for an engine that creates and deletes FIMS shipments. It exposes its web service
 * settings, Unity container, logger and Prism event aggregator; only WebServiceSettings can be
 * assigned from outside.
 */
using System.ComponentModel;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.BusinessObjects.Shipping
{
    public interface IFIMSShippingEngine
    {
        WSSettings WebServiceSettings { get; set; }
        IUnityContainer Container { get; }
        ILogger Logger { get; }
        IEventAggregator EventAggregator { get; }
        ShipmentReply CreateFIMSShipment(Shipment s);
        DeleteReply DeleteFIMSShipment(DeleteShipment shipment);
        
    }
}
