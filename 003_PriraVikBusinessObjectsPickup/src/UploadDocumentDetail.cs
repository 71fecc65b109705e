using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class UploadDocumentDetail
    {
        public string CustomerReference { get; set; }
        public byte[] DocumentContent { get; set; }
        public bool DocumentProducerSpecified { get; set; }
        public UploadDocumentProducerType DocumentProducer { get; set; }
        public bool DocumentTypeSpecified { get; set; }
        public UploadDocumentType DocumentType { get; set; }
    }
}
