using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class PickupAvailabilityRequest
    {
        public AssociatedAccount AccountNumber { get; set; }
        public CarrierCodeType[] Carriers { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public bool CustomerCloseTimeSpecified { get; set; }
        public DateTime CustomerCloseTime { get; set; }
        public bool DispatchDateSpecified { get; set; }
        public DateTime DispatchDate { get; set; }
        public int NumberOfBusinessDays { get; set; }
        public bool PackageReadyTimeSpecified { get; set; }
        public DateTime PackageReadyTime { get; set; }
        public Address PickupAddress { get; set; }
        public PickupRequestType[] PickupRequestType { get; set; }
        public PickupShipmentAttributes ShipmentAttributes { get; set; }
    }
}
