/*
 * Contract for printed returns: create a return, delete a shipment and close, with read-only
 * access to the Unity container, logger and Prism event aggregator.
 */
using System.ComponentModel;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.BusinessObjects.Shipping
{
    public interface IPrintedReturn
    {
        IUnityContainer Container { get; }
        ILogger Logger { get; }
        IEventAggregator EventAggregator { get; }
        CloseReply Close(CloseRequest request);
        DeleteReply DeleteShipment(DeleteShipment shipment);
        ShipmentReply CreateReturn(Shipment s);
    }
    
}
