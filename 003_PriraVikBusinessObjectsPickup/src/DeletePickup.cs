/*
 * Holds the details of a pickup to be deleted as settable properties, and its constructor gives
 * every property a non-null starting value.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public class DeletePickup
    {
        public string ConfirmationCode { get; set; }
        public string Location { get; set; }
        [Description("Country or Territory")]
        public string CountryCode { get; set; }
        public DateTime PickupDate { get; set; }
        public ServiceType Service { get; set; }
        public string TransactionProvider { get; set; }
        public PickupStatus Status { get; set; }

        /// <summary>
        /// Strings start empty rather than null, PickupDate takes the local current time, and
        /// Service and Status start at NONE and Unknown, so a caller that sets only some properties
        /// still gets a fully filled object.
        /// </summary>
        public DeletePickup()
        {
            ConfirmationCode = "";
            Location = "";
            CountryCode = "";
            PickupDate = DateTime.Now;
            Service = ServiceType.NONE;
            TransactionProvider = "";
            Status = PickupStatus.Unknown;
        }
    }
}
