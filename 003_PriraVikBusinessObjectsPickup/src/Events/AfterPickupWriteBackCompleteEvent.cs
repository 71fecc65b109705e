using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Pickup.Events
{
    /// <summary>
    /// Published with the confirmation code once a booked pickup was written to the database.
    /// </summary>
    public class AfterPickupWriteBackCompleteEvent : CompositePresentationEvent<string>
    {
    }
}
