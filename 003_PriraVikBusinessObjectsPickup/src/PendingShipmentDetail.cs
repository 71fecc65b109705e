using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class PendingShipmentDetail
    {
        public UploadDocumentReferenceDetail[] DocumentReferences { get; set; }
        public EMailLabelDetail EmailLabelDetail { get; set; }
        public bool ExpirationDateSpecified { get; set; }
        public DateTime ExpirationDate { get; set; }
        public PendingShipmentProcessingOptionType[] ProcessingOptions { get; set; }
        public RecommendedDocumentType[] RecommendedDocumentSpecification { get; set; }
        public bool TypeSpecified { get; set; }
        public PendingShipmentType Type { get; set; }
    }
}
