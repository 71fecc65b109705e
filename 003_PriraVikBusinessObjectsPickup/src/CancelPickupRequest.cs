using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class CancelPickupRequest
    {
        public bool CarrierCodeSpecified { get; set; }
        public CarrierCodeType CarrierCode { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public string ContactName { get; set; }
        public bool EndDateSpecified { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }
        public string PhoneExtension { get; set; }
        public string PhoneNumber { get; set; }
        public string PickupConfirmationNumber { get; set; }
        public string Reason { get; set; }
        public string Remarks { get; set; }
        public bool ScheduledDateSpecified { get; set; }
        public DateTime ScheduledDate { get; set; }
        public PaymentType? ShippingChargesPayment { get; set; }
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public VersionId Version { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
    }
}
