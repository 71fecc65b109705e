using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class CreatePickupRequest
    {
        public PickupOriginDetail OriginDetail { get; set; }
        public FreightPickupDetail FreightPickupDetail { get; set; }
        public AssociatedAccount AssociatedAccountNumber { get; set; }
        public bool CarrierCodeSpecified { get; set; }
        public CarrierCodeType CarrierCode { get; set; }
        public string CommodityDescription { get; set; }
        public bool CountryRelationshipSpecified { get; set; }
        public CountryRelationshipType CountryRelationship { get; set; }
        public ExpressFreightPickupDetail ExpressFreightDetail { get; set; }
        public int OversizePackageCount { get; set; }
        public int PackageCount { get; set; }
        public PickupServiceCategoryType PickupServiceCategory { get; set; }
        public bool PickupServiceCategorySpecified { get; set; }
        public string Remarks { get; set; }
        public Weight TotalWeight { get; set; }
        public string TrackingNumber { get; set; }

        public CreatePickupRequest()
        {
            // Read back after the call to store the pickup, so it is never null.
            TotalWeight = new Weight();
        }
    }
}
