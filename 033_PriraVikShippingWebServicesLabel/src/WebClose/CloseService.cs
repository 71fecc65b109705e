// The close service's data classes and messages, which ClosePortTypeClient and
// ShipmentConversion use.
namespace PriraVik.Shipping.WebServices.Labels.WebClose
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class CloseWithDocumentsReply
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class CloseWithDocumentsRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class GroundCloseDocumentsReply
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class GroundCloseReply
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class GroundCloseReportsReprintReply
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class GroundCloseReportsReprintRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class GroundCloseRequest
    {
        public ClientDetail ClientDetail { get; set; }
        public System.DateTime TimeUpToWhichShipmentsAreToBeClosed { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class GroundCloseWithDocumentsRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class Localization
    {
        public string LanguageCode { get; set; }
        public string LocaleCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class ReprintGroundCloseDocumentsRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class SmartPostCloseReply
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class SmartPostCloseRequest
    {
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
        public Localization Localization { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class VersionId
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/close/v5")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }
        public WebAuthenticationCredential UserCredential { get; set; }
    }

}
