using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class FreightPickupLineItem
    {
        public string Description { get; set; }
        public Address Destination { get; set; }
        public bool JustOneMore { get; set; }
        public bool JustOneMoreSpecified { get; set; }
        public bool PackagingSpecified { get; set; }
        public PhysicalPackagingType Packaging { get; set; }
        public bool PiecesSpecified { get; set; }
        public int Pieces { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string SequenceNumber { get; set; }
        public bool ServiceSpecified { get; set; }
        public PickupServiceType Service { get; set; }
        public ShipmentSpecialServicesRequested SpecialServicesRequested { get; set; }
        public bool TotalHandlingUnitsSpecified { get; set; }
        public int TotalHandlingUnits { get; set; }
        public Weight Weight { get; set; }
    }
}
