using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class PickupOriginDetail
    {
        public bool ReadyTimestampSpecified { get; set; }
        public DateTime ReadyTimestamp { get; set; }
        public bool CompanyCloseTimeSpecified { get; set; }
        public DateTime CompanyCloseTime { get; set; }
        public string AddressId { get; set; }
        public BuildingPartCode BuildingPart { get; set; }
        public string BuildingPartDescription { get; set; }
        public bool BuildingPartSpecified { get; set; }
        public bool DeleteLastUsedSpecified { get; set; }
        public bool DeleteLastUsed { get; set; }
        public bool EarlyPickupSpecified { get; set; }
        public bool EarlyPickup { get; set; }
        public bool LastAccessTimeSpecified { get; set; }
        public DateTime LastAccessTime { get; set; }
        public bool PackageLocationSpecified { get; set; }
        public PickupBuildingLocationType PackageLocation { get; set; }
        public bool PickupDateTypeSpecified { get; set; }
        public PickupRequestType PickupDateType { get; set; }
        public ContactAndAddress PickupLocation { get; set; }
        public bool StayLateSpecified { get; set; }
        public bool StayLate { get; set; }
        public string SuppliesRequested { get; set; }
        public bool UseAccountAddressSpecified { get; set; }
        public bool UseAccountAddress { get; set; }
    }
}
