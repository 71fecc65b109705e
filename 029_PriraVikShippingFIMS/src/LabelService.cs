using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;

// The FIMS label service's request and reply, written from the interfaces in TransactionModels.cs
// and from ShipFIMS and TransactionHelper, which build the request, post it as SOAP and read the
// reply by element name; no WSDL is in the repository.
namespace PriraVik.Shipping.FIMS
{
    [Serializable]
    [XmlType(Namespace = "http://www.cargomanager.com/pkgPriravik/schemas/")]
    public class labelRequestType : IlabelRequestType
    {
        public string airWaybill { get; set; }
        public string custCode { get; set; }
        public string serviceId { get; set; }
        public labelRequestTypeShipper shipper { get; set; }
        public labelRequestTypeConsignee consignee { get; set; }
        public string pkgWeight { get; set; }
        public string pkgLength { get; set; }
        public string pkgHeight { get; set; }
        public string pkgWidth { get; set; }
        public string parcelId { get; set; }
        public labelRequestTypeDeclaration declaration { get; set; }
        public labelRequestLabelSize labelSize { get; set; }
        public string labelSource { get; set; }
        public labelRequestTypeLabelType labelType { get; set; }
        public labelRequestTypeResponseFormat responseFormat { get; set; }
        public string shipperReference { get; set; }
        [XmlArrayItem("commodity")]
        public labelRequestTypeCommodity[] commodities { get; set; }

        public void AddCommodity(labelRequestTypeCommodity commodity)
        {
            commodities = (commodities ?? new labelRequestTypeCommodity[0]).Concat(new[] { commodity }).ToArray();
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.cargomanager.com/pkgPriravik/schemas/")]
    public class labelRequestTypeCommodity : IlabelRequestTypeCommodity
    {
        public string currency { get; set; }
        public string description { get; set; }
        public string originCountry { get; set; }
        public string tariffNo { get; set; }
        public string value { get; set; }
        public string weight { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.cargomanager.com/pkgPriravik/schemas/")]
    public class labelRequestTypeConsignee : IlabelRequestTypeConsignee
    {
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string company { get; set; }
        public string country { get; set; }
        public string email { get; set; }
        public string name { get; set; }
        public string phone { get; set; }
        public string preCode { get; set; }
        public string state { get; set; }
        public string zipCode { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.cargomanager.com/pkgPriravik/schemas/")]
    public class labelRequestTypeShipper : IlabelRequestTypeShipper
    {
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string city { get; set; }
        public string company { get; set; }
        public string country { get; set; }
        public string email { get; set; }
        public string name { get; set; }
        public string phone { get; set; }
        public string state { get; set; }
        public string zipCode { get; set; }
        public string taxNo { get; set; }
    }

    /// <summary>
    /// The label reply. attached_label holds the label as the service sent it, base64 text;
    /// decoded_byteLabel is the label file itself and decodedlabel its text (ZPL).
    /// </summary>
    public class labelResponseType : IlabelResponseType
    {
        public byte[] attached_label { get; set; }
        public string[] errors { get; set; }
        public string parcelId { get; set; }
        public string responseCode { get; set; }
        public labelResponseTypeResponseFormat responseFormat { get; set; }
        public string trackingNo { get; set; }

        public byte[] decoded_byteLabel
        {
            get { return attached_label == null ? new byte[0] : Convert.FromBase64String(Encoding.UTF8.GetString(attached_label)); }
        }

        public string decodedlabel
        {
            get { return Encoding.UTF8.GetString(decoded_byteLabel); }
        }

        public string GetErrors()
        {
            return errors == null ? "" : string.Join(Environment.NewLine, errors);
        }
    }

    /// <summary>
    /// The reference tab that ShipFIMS prints on a ZPL label: the shipment values it shows, the label
    /// before and after the tab is added, and the error of adding it.
    /// </summary>
    public class DocTabData
    {
        public string Reference { get; set; }
        public string PO { get; set; }
        public string Invoice { get; set; }
        public string Department { get; set; }
        public string ShipDate { get; set; }
        public string Weight { get; set; }
        public string Contact { get; set; }
        public string Company { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Service { get; set; }
        public string AWB { get; set; }
        public string UPU { get; set; }
        public string PriraVikTrack { get; set; }
        public string CustomsValue { get; set; }
        public string OriginalLabel { get; set; }
        public string ModifiedLabel { get; set; }
        public bool Error { get; set; }
        public string ErrorMsg { get; set; }
    }

    /// <summary>
    /// XML text of the request and namespace-free copies of the request and reply.
    /// </summary>
    public static class SerializeHelper
    {
        public static string SerializeObject(object value)
        {
            XmlSerializer serializer = new XmlSerializer(value.GetType());
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static XElement StripNamespaces(XElement element)
        {
            return new XElement(element.Name.LocalName,
                element.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new XAttribute(a.Name.LocalName, a.Value)),
                element.Nodes().Select(n => n is XElement e ? StripNamespaces(e) : n));
        }
    }

    public static class ByteHelper
    {
        public static void SaveBytesToFile(byte[] bytes, string fileName)
        {
            File.WriteAllBytes(fileName, bytes);
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// The text cut to at most the given length; null stays null.
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            return value == null || value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }
    }
}
