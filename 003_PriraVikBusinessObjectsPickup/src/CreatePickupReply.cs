using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class CreatePickupReply
    {
        public bool Error { get; set; }
        public List<Notification> Notifications { get; set; }
        public DateTime LastAccessTime { get; set; }
        public string Location { get; set; }
        public string Message { get; set; }
        public string MessageCode { get; set; }
        public string PickupConfirmationNumber { get; set; }
        public string PRPControlNumber { get; set; }
        public CompletedFreightPickupDetail CompletedFreightPickupDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }

        public CreatePickupReply()
        {
            // Callers add to Notifications without creating the list first.
            Notifications = new List<Notification>();
        }
    }
}
