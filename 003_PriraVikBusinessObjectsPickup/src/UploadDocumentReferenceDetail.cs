using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class UploadDocumentReferenceDetail
    {
        public string CustomerReference { get; set; }
        public string Description { get; set; }
        public string DocumentId { get; set; }
        public bool DocumentIdProducerSpecified { get; set; }
        public UploadDocumentIdProducer DocumentIdProducer { get; set; }
        public bool DocumentProducerSpecified { get; set; }
        public UploadDocumentProducerType DocumentProducer { get; set; }
        public bool DocumentTypeSpecified { get; set; }
        public UploadDocumentType DocumentType { get; set; }
        public int LineNumber { get; set; }
    }
}
