using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Pickup.Models;

namespace PriraVik.BusinessObjects.Pickup.Integration
{
    /// <summary>
    /// The pickup hooks of the Link wizard integration, which the module registers as one shared
    /// instance for the pickup screen to call.
    /// </summary>
    public interface IWizard
    {
        void AfterClearScreen(string screenName);
        void BeforeCreatePickup(ref CreatePickupRequest request, ref bool proceed);
        void AfterCreatePickup(PriraVik.BusinessObjects.Pickup.Models.Pickup request, IntegrationReply reply);
        void BeforeCancelPickup(ref CancelPickupRequest request, ref bool proceed);
        void AfterCancelPickup(CancelPickupRequest request, CancelPickupReply reply);
        void BeforePickupAvailability(ref PickupAvailabilityRequest request, ref bool proceed);
        void AfterPickupAvailability(PickupAvailabilityRequest request, PickupAvailabilityReply reply);
        void BeforeBatch(ref PriraVik.BusinessObjects.Pickup.Models.Pickup pickup, ref bool proceed);
        void AfterBatch(PriraVik.BusinessObjects.Pickup.Models.Pickup pickup, IntegrationReply reply);
    }
}
