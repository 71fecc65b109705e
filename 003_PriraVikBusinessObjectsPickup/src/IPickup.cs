/*
 * Contract for a pickup service client with three calls: create, cancel and availability. Each
 * takes its request plus the caller's container, logger, event aggregator and web-service
 * settings, and a job GUID string that only CancelPickup requires; the other two default it to
 * empty. IUnityContainer here comes from the Unity namespace, while IPickupsEngine uses
 * Microsoft.Practices.Unity.
 */
using PriraVik.BusinessObjects.Pickup;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.BusinessObjects.Pickup
{
    public interface IPickup
    {
        CreatePickupReply CreatePickup(CreatePickupRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "");
        CancelPickupReply CancelPickup(CancelPickupRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID);
        PickupAvailabilityReply AvailabilityRequest(PickupAvailabilityRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "");
    }
}
