/*
 * Contract for LTL freight work: rating, creating and deleting shipments, and adding handling
 * units. It exposes the same settings, container, logger and event aggregator as the other
 * engines, with WebServiceSettings the only settable member.
 */
using System.ComponentModel;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.BusinessObjects.Shipping
{
    public interface IFreightShippingEngine
    {
        WSSettings WebServiceSettings { get; set; }
        IUnityContainer Container { get; }
        ILogger Logger { get; }
        IEventAggregator EventAggregator { get; }
        ShipmentReply CreateLTLShipment(Shipment s);
        DeleteReply DeleteLTLShipment(DeleteShipment shipment);
        ShipmentReply RateLTL(Shipment s);
        ShipmentReply AddLTLHandlingUnit(Shipment s, int sequenceNumber, string masterTrackingNumber);
    }
}
