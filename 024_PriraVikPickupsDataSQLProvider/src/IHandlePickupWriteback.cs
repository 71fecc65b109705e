using PriraVik.BusinessObjects.Pickup.Events;

namespace PriraVik.Pickups.Data.SQLProvider
{
    /// <summary>
    /// The pickup write-back queue: writes created and deleted pickups, published as events, to
    /// the local pickups database.
    /// </summary>
    public interface IHandlePickupWriteback
    {
        void PickupWriteback(AfterCreatePickupEventPayload writebackData);
        void PickupDelete(DeletetPickupArgs args);
    }
}
