using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    /// <summary>
    /// The SOAP call behind the UK postcode lookup. The service address is the appSettings entry
    /// UKAddressLookupUrl of the program's configuration. The reply comes back with its namespaces
    /// removed, so UKAddressLookupService can walk it by plain element names.
    /// </summary>
    public static class AddressLookupWebCalls
    {
        public const string URL_SETTING_KEY = "UKAddressLookupUrl";
        private const string SOAP_ENVELOPE_NAMESPACE = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Posts GetAddressDetails2 for the postcode with the account's codes and returns the reply
        /// envelope. Throws when no address is configured or the service answers with an error.
        /// </summary>
        public static string CallWebService(string postalCode, UKAddressLookupProviderSetting settings)
        {
            string url = ConfigurationManager.AppSettings[URL_SETTING_KEY];
            if (string.IsNullOrWhiteSpace(url))
                throw new Exception("No UK address lookup service is configured (appSettings " + URL_SETTING_KEY + ").");

            XNamespace soap = SOAP_ENVELOPE_NAMESPACE;
            XDocument request = new XDocument(
                new XElement(soap + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soap", SOAP_ENVELOPE_NAMESPACE),
                    new XElement(soap + "Body",
                        new XElement("GetAddressDetails2",
                            new XElement("PostCode", postalCode ?? ""),
                            new XElement("ApplicationCode", settings.ApplicationCode ?? ""),
                            new XElement("PassPhrase", settings.PassPhrase ?? ""),
                            new XElement("AccountCode", settings.AccountCode ?? "")))));

            using (HttpClient client = new HttpClient())
            {
                StringContent content = new StringContent(request.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml");
                content.Headers.Add("SOAPAction", "GetAddressDetails2");
                HttpResponseMessage response = client.PostAsync(url, content).Result;
                string reply = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                    throw new Exception("UK address lookup failed: " + (int)response.StatusCode + " " + response.ReasonPhrase);
                return RemoveNamespaces(reply);
            }
        }

        /// <summary>
        /// One row per node, one text column per child element name, in the order first seen.
        /// </summary>
        public static DataTable ConvertXmlNodeListToDataTable(XmlNodeList nodes)
        {
            DataTable table = new DataTable();
            var records = nodes.Cast<XmlNode>().Where(n => n.NodeType == XmlNodeType.Element).ToList();
            foreach (XmlNode node in records)
                foreach (XmlNode field in node.ChildNodes)
                    if (field.NodeType == XmlNodeType.Element && !table.Columns.Contains(field.LocalName))
                        table.Columns.Add(field.LocalName, typeof(string));

            foreach (XmlNode node in records)
            {
                DataRow row = table.NewRow();
                foreach (XmlNode field in node.ChildNodes)
                    if (field.NodeType == XmlNodeType.Element)
                        row[field.LocalName] = field.InnerText;
                table.Rows.Add(row);
            }
            return table;
        }

        private static string RemoveNamespaces(string xml)
        {
            XElement root = XElement.Parse(xml);
            foreach (XElement e in root.DescendantsAndSelf())
            {
                e.Name = e.Name.LocalName;
                e.ReplaceAttributes(e.Attributes().Where(a => !a.IsNamespaceDeclaration)
                    .Select(a => new XAttribute(a.Name.LocalName, a.Value)));
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }
    }
}
