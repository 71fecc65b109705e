// The upload document service's data classes, which ShipmentConversion builds and reads.
namespace PriraVik.Shipping.WebServices.Labels.WebUpload
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class ImageDetail
    {
        public ImageId Id { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdSpecified { get; set; }
        public byte[] Image { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public enum ImageId
    {
        IMAGE_4,
        IMAGE_5,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class ImageUploadStatusDetail
    {
        public System.Nullable<PriraVik.Shipping.WebServices.Labels.WebUpload.ImageId> Id { get; set; }
        public UploadImageStatusType Status { get; set; }
        public string StatusInfo { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusInfoSpecified { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class Localization
    {
        public string LanguageCode { get; set; }
        public string LocaleCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
        public Localization Localization { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class UploadDocument
    {
        public string DocumentID { get; set; }
        public string DocumentProducer { get; set; }
        public PriraVik.BusinessObjects.Shipping.ElectronicTradeDocumentType DocumentType { get; set; }
        public string ErrorMessage { get; set; }
        public bool UploadSuccess { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class UploadDocumentReply
    {
        public System.Collections.Generic.List<PriraVik.Shipping.WebServices.Labels.WebUpload.UploadDocument> UploadDocuments { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class UploadDocumentStatusDetail
    {
        public string DocumentId { get; set; }
        public string DocumentProducer { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentProducerSpecified { get; set; }
        public PriraVik.Shipping.WebServices.Labels.WebShip.UploadDocumentType DocumentType { get; set; }
        public UploadDocumentStatusType Status { get; set; }
        public string StatusInfo { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusInfoSpecified { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public enum UploadDocumentStatusType
    {
        SUCCESS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class UploadDocumentsReply
    {
        public UploadDocumentStatusDetail[] DocumentStatuses { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class UploadDocumentsRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class UploadImageReply
    {
        public System.Collections.Generic.List<PriraVik.Shipping.WebServices.Labels.UploadImage> UploadImages { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public enum UploadImageStatusType
    {
        SUCCESS,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class UploadImagesReply
    {
        public ImageUploadStatusDetail[] ImageStatuses { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class UploadImagesRequest
    {
        public ClientDetail ClientDetail { get; set; }
        public ImageDetail[] Images { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class VersionId
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/uploaddocument/v8")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

}
