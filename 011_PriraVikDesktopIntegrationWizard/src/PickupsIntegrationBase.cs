using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Pickup.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Pickups.Integration
{
    /// <summary>
    /// Entry point for pickup integrations, as ShippingIntegrationBase is for shipping ones.
    /// Subclasses override the virtual Before and After hooks, which do nothing here; in a Before
    /// hook, setting proceed to false asks the pickup screen to stop the action.
    /// </summary>
    public class PickupsIntegrationBase : IntegrationBase
    {
        public PickupsIntegrationBase(IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry)
        {
        }

        public virtual void AfterClearScreen(string screenName)
        {
        }

        public virtual void BeforeCreatePickup(ref CreatePickupRequest request, ref bool proceed)
        {
        }

        public virtual void AfterCreatePickup(Pickup request, PriraVik.BusinessObjects.Pickup.Models.IntegrationReply reply)
        {
        }

        public virtual void BeforeCancelPickup(ref CancelPickupRequest request, ref bool proceed)
        {
        }

        public virtual void AfterCancelPickup(CancelPickupRequest request, CancelPickupReply reply)
        {
        }

        public virtual void BeforePickupAvailability(ref PickupAvailabilityRequest request, ref bool proceed)
        {
        }

        public virtual void AfterPickupAvailability(PickupAvailabilityRequest request, PickupAvailabilityReply reply)
        {
        }

        public virtual void BeforeBatch(ref Pickup pickup, ref bool proceed)
        {
        }

        public virtual void AfterBatch(Pickup pickup, PriraVik.BusinessObjects.Pickup.Models.IntegrationReply reply)
        {
        }
    }
}
