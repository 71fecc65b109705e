using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Pickup.Events
{
    /// <summary>
    /// Asks the pickups data provider to delete the stored pickup the arguments name.
    /// </summary>
    public class DeletePickupFromDatabaseEvent : CompositePresentationEvent<DeletetPickupArgs>
    {
    }

    /// <summary>
    /// Published by the data provider once the stored pickup was deleted.
    /// </summary>
    public class DeletePickupFromDatabaseCompleted : CompositePresentationEvent<DeletetPickupArgs>
    {
    }

    /// <summary>
    /// A stored pickup is found by its confirmation code together with its location.
    /// </summary>
    public class DeletetPickupArgs
    {
        public string ConfirmationCode { get; set; }

        public string Location { get; set; }

        public DeletetPickupArgs()
        {
            ConfirmationCode = "";
            Location = "";
        }
    }
}
