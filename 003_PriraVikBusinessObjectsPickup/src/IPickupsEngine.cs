/*
 * Exposes the engine's container, logger and event aggregator, narrows choices in order (services
 * for an origin, a destination and a residential flag, then package types for one service), and
 * creates or cancels a Pickup model, returning the reply.
 */
using PriraVik.BusinessObjects.Pickup;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Helpers;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    public interface IPickupsEngine
    {
        IUnityContainer Container { get; }

        ILogger Logger { get; }

        IEventAggregator EventAggregator { get; }

        List<ServiceType> AllowedServices(string originCountryCode, string destinationCountryCode, bool Residential);

        List<PackageTypes> AllowedPackageTypes(ServiceType service);

        CancelPickupReply CancelPickup(Models.Pickup pickup);

        CreatePickupReply CreatePickup(Models.Pickup pickup);
    }
}
