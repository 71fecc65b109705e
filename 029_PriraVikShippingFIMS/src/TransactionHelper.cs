/*
 * Builds a FIMS label request as a SOAP message, posts it to a fixed web service and turns the XML
 * reply into a labelResponseType; it can also write label bytes to disk. GetLabel serializes the
 * request, removes its XML declaration and namespaces, renames the root tag, wraps it with
 * AddSoapEnvelope and sends it through POST. Both the outgoing SOAP text and the raw reply are
 * published on the injected event aggregator before the reply is parsed. The constructor must
 * supply the aggregator, because GetLabel uses it on every call.
 */
using PriraVik.Shipping.FIMS.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Shipping.FIMS
{
    [Description("Class to send request and save files to disk.")]
    public class TransactionHelper : ITransactionHelper
    {
        /// <summary>
        /// Static service address that POST sends every request to, shared by all instances.
        /// </summary>
        private static string ENDPOINT = "https://www.shipfims.com/pkgPriravik3/pkgFormService";

        IEventAggregator _eventaggregator;
        IUnityContainer _container;

        /// <summary>
        /// Returns a response in every case: failures are reported through errors rather than
        /// thrown.
        /// </summary>
        public labelResponseType GetLabel(labelRequestType request)
        {
            labelResponseType Response = new labelResponseType();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(labelRequestType));
                string XMLResult = SerializeHelper.SerializeObject(request);

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(XMLResult);
                // A declaration may only start a document, so it is removed before the XML is
                // placed inside the SOAP body.
                if (xmlDocument.FirstChild.NodeType == XmlNodeType.XmlDeclaration)
                    xmlDocument.RemoveChild(xmlDocument.FirstChild);
                var xelement = SerializeHelper.StripNamespaces(System.Xml.Linq.XElement.Parse(xmlDocument.InnerXml));
                string result = xelement.ToString();
                // Renames every tag ending in "labelRequestType>", so <labelRequestType> becomes
                // <labelRequest> and </labelRequestType> becomes </labelRequest>.
                result = result.Replace("labelRequestType>", "labelRequest>");

                result = AddSoapEnvelope(result);
                var reply = POST(result);


                //Save Transacation Sent and Received Events
                TransactionEventArgs Transaction = new TransactionEventArgs();
                // The same event object is filled and published twice, first for the sent text and
                // then for the reply.
                Transaction.Transacation = result; ///Soap
                Transaction.TransacationSource = "FIMS";
                Transaction.TransacationType = TransacationType.Sent;
                Transaction.Server = "";

                _eventaggregator.GetEvent<TransacationSentReceivedEvent>().Publish(Transaction);

                Transaction.Transacation = reply; ///Soap
                Transaction.TransacationSource = "FIMS";
                Transaction.TransacationType = TransacationType.Received;
                Transaction.Server = "";

                _eventaggregator.GetEvent<TransacationSentReceivedEvent>().Publish(Transaction);

 
                // If POST failed, reply holds an exception message rather than XML, so LoadXml
                // throws and the outer catch records the parse error.
                xmlDocument.LoadXml(reply);
                xelement = SerializeHelper.StripNamespaces(System.Xml.Linq.XElement.Parse(xmlDocument.InnerXml));

                // Reloaded after namespaces are stripped so the unqualified XPath queries below
                // match.
                xmlDocument.LoadXml(xelement.ToString());
                var responseFormat = xmlDocument.SelectSingleNode("//responseFormat");
                // An unrecognized code leaves responseFormat at its default, PDF, since that is
                // the enum's first member.
                switch (responseFormat.InnerText)
                {
                    case "P":
                        Response.responseFormat = labelResponseTypeResponseFormat.PDF;
                        break;
                    case "I":
                        Response.responseFormat = labelResponseTypeResponseFormat.PNG;
                        break;
                    case "Z":
                        Response.responseFormat = labelResponseTypeResponseFormat.ZPL;
                        break;
                }
                
                // A missing node makes SelectSingleNode return null, so InnerText throws and the
                // outer catch replaces errors with that one message.
                responseFormat = xmlDocument.SelectSingleNode("//parcelId");
                Response.parcelId = responseFormat.InnerText;
                
                responseFormat = xmlDocument.SelectSingleNode("//responseCode");
                Response.responseCode = responseFormat.InnerText;

                responseFormat = xmlDocument.SelectSingleNode("//trackingNo");
                Response.trackingNo = responseFormat.InnerText;

                //PDF File
                try
                {
                    responseFormat = xmlDocument.SelectSingleNode("//attached_label");
                    // Stores the UTF-8 bytes of the element's text as is, without decoding it; a
                    // missing element leaves attached_label null.
                    Response.attached_label = Encoding.UTF8.GetBytes(responseFormat.InnerText);
                }
                catch
                {
                    //No File Returned
                }

                //Get Errors
                XmlNodeList Nodes = xmlDocument.SelectNodes("//error");
                List<string> errors = new List<string>();
                foreach (XmlNode node in Nodes)
                {
                    errors.Add(node.InnerText);
                }
                Response.errors = errors.ToArray();
            }
            catch (Exception exception)
            {
                // Fields assigned before the failure keep their values; only errors is replaced.
                Response.errors = new string[1];
                Response.errors[0] = exception.Message;
            }
            return Response;
        }

        [Description("Adds a SOAP envelope to XML.")]
        private static string AddSoapEnvelope(string body)
        {
            // Wraps the body in a SOAP 1.1 envelope with an empty header, separating the parts
            // with newlines.
            body = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\">" + Environment.NewLine +
                "<soapenv:Header/>" + Environment.NewLine +
                "<soapenv:Body>" + Environment.NewLine +
                body + Environment.NewLine +
                "</soapenv:Body>" + Environment.NewLine +
                "</soapenv:Envelope>";
            return body;
        }

        private static string POST(string SoapRequest)
        {
            var xmlResult = "";

            try
            {
                using (WebClient wc = new WebClient())
                {
                    ///Xml SoapRequest
                    var data = Encoding.UTF8.GetBytes(SoapRequest);
                    // WebClient's UploadData uses POST by default and returns the raw response
                    // bytes, which are read as UTF-8.
                    var responseArray = wc.UploadData(ENDPOINT, data);
                    xmlResult = Encoding.UTF8.GetString(responseArray);
                }
            }
            catch (Exception exception)
            {
                //Create Result XML
                xmlResult = exception.Message;
            }

            return xmlResult;
        }

        [Description("Saves The \"labelResponseType.decoded_byteLabel\" to a file.")]
        public void SaveFile(labelResponseType response, string fileName)
        {
            try
            {
                // Writes the decoded_byteLabel bytes; any exception from ByteHelper is rethrown to
                // the caller.
                ByteHelper.SaveBytesToFile(response.decoded_byteLabel, fileName);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public void SaveFile(string labelBuffer, string fileName)
        {
            try
            {
                // ASCII encoding replaces each character outside 0–127 with '?', so the buffer is
                // expected to be plain ASCII such as ZPL text.
                var bytesArray = Encoding.ASCII.GetBytes(labelBuffer);
                ByteHelper.SaveBytesToFile(bytesArray, fileName);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }


        /// <summary>
        /// Both dependencies come from the container when the helper is resolved.
        /// </summary>
        public TransactionHelper(IEventAggregator eventaggregator,IUnityContainer container)
        {
            _eventaggregator = eventaggregator;
            _container = container;
        }

     
    }
}
