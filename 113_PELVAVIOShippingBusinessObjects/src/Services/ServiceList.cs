using System.Collections.Generic;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    /// <summary>
    /// model to hold XML element of Services.xml and to deserialize it into list of object
    /// </summary>
    [XmlRoot(ElementName = "ServiceItem")]
    public class ServiceItem
    {
        /// <summary>
        /// The element names must match the XML exactly, including case and underscores, or the
        /// values stay null.
        /// </summary>
        [XmlElement(ElementName = "Service_ENUM")]
        public string Service_ENUM { get; set; }

        [XmlElement(ElementName = "Entity_CODE")]
        public string Entity_CODE { get; set; }

        [XmlElement(ElementName = "Legacy_Service_Code")]
        public string Legacy_Service_Code { get; set; }

        [XmlElement(ElementName = "API_Service_Code")]
        public string API_Service_Code { get; set; }

        [XmlElement(ElementName = "LineOfBusiness")]
        public string LineOfBusiness { get; set; }

        [XmlElement(ElementName = "GroupId")]
        public string GroupId { get; set; }

        [XmlElement(ElementName = "SubgroupId")]
        public string SubgroupId { get; set; }

        [XmlElement(ElementName = "Product")]
        public string Product { get; set; }

        [XmlElement(ElementName = "ShipmentType")]
        public string ShipmentType { get; set; }
    }

    /// <summary>
    /// model to hold whole XML and to deserialize it into list of services
    /// </summary>
    [XmlRoot(ElementName = "ServiceList")]
    public class ServiceList
    {
        /// <summary>
        /// Each ServiceItem element directly under the root goes into this list. There is no
        /// wrapper element.
        /// </summary>
        [XmlElement(ElementName = "ServiceItem")]
        public List<ServiceItem> ServiceItems { get; set; }
    }
}
