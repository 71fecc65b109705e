using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class CodDetail
    {
        public CodAddTransportationChargesDetail AddTransportationChargesDetail { get; set; }
        public Money CodCollectionAmount { get; set; }
        public Party CodRecipient { get; set; }
        public bool CollectionTypeSpecified { get; set; }
        public CodCollectionType CollectionType { get; set; }
        public ContactAndAddress FinancialInstitutionContactAndAddress { get; set; }
        public bool ReferenceIndicatorSpecified { get; set; }
        public CodReturnReferenceIndicatorType ReferenceIndicator { get; set; }
        public string RemitToName { get; set; }
        public TrackingId ReturnTrackingId { get; set; }
    }
}
