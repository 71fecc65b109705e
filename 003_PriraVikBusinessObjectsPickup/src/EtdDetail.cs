using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class EtdDetail
    {
        public bool ConfirmationSpecified { get; set; }
        public EtdConfirmationType Confirmation { get; set; }
        public UploadDocumentReferenceDetail[] DocumentReferences { get; set; }
        public UploadDocumentDetail[] Documents { get; set; }
        public RequestedShippingDocumentType[] RequestedDocumentCopies { get; set; }
    }
}
