/*
 * Wraps a PELVAVIOPrintManager that the constructor obtains from the Unity container, and forwards
 * printing, template, option, version and Base64 calls to it. PrintDocuments is the logged entry
 * point: it serializes the request list to XML for a verbose log entry, delegates through
 * PrintDocumentsUnitTest, then logs a non-empty response list the same way. PrintDocuments,
 * PrintDocumentsUnitTest and SetCustomOptions stop on null or empty input without calling the
 * print manager.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using PELVAVIO.Shipping.BusinessObjects.Print;

#region Extension

using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Print;
#endregion

namespace PELVAVIO.Shipping.ShippingProvider.Utilities
{
    public class PrintManager : IPrintManager
    {
        #region Fields

        private IUnityContainer _Container;
        private ILogger _Logger;
        private IEventAggregator _EventAggregator;
        private ITNTPrintManager _PELVAVIOPrint;

        #endregion Fields

        #region Constructors

        public PrintManager(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            _Container = container;
            _Logger = logger;
            _EventAggregator = eventAggregator;

            // Maps ITNTPrintManager to PELVAVIOPrintManager for later resolutions from this
            // container. The next line resolves the concrete type directly, which Unity can build
            // without a registration, injecting its constructor dependencies.
            _Container.RegisterType<ITNTPrintManager, PELVAVIOPrintManager>();
            _PELVAVIOPrint = _Container.Resolve<PELVAVIOPrintManager>();

        }

        #endregion Constructors       

        public List<PrintResponse> PrintDocuments(List<PrintItem> requests)
        {
            List<PrintResponse> Response = new List<PrintResponse>();
            // Null or empty input skips both logging and printing, and returns the empty list
            // created above.
            if(requests != null && requests.Count > 0)
            {
                try
                {
                    _Logger.Log(SerializeObject<List<PrintItem>>(requests), "PELVAVIO Shipping Provider", Priority.Medium, 0, TraceEventType.Verbose);
                    Response = PrintDocumentsUnitTest(requests);
                    // Only a response with items is logged; a null or empty result from the print
                    // manager is returned without a second log entry.
                    if (Response != null && Response.Count > 0)
                        _Logger.Log(SerializeObject<List<PrintResponse>>(Response), "PELVAVIO Shipping Provider", Priority.Medium, 0, TraceEventType.Verbose);
                }
                catch (Exception ex)
                {
                    // Any failure, including one from the XML serialization used for logging, is
                    // logged at high priority. It is then rethrown as a plain Exception that
                    // carries only the original message, so callers see neither the original
                    // exception type nor an inner exception.
                    _Logger.Log(ex.ToString(), "PELVAVIO Shipping Provider", Priority.High, 0, TraceEventType.Verbose);
                    throw new Exception(ex.Message);
                }     
            }
            return Response;
        }

        public List<PrintResponse> PrintDocumentsUnitTest(List<PrintItem> requests)
        {
            List<PrintResponse> Response = new List<PrintResponse>();
            if (requests != null && requests.Count > 0)
            {
                Response = _PELVAVIOPrint.GetPrintDocuments(requests);
            }
            return Response;
        }

        public void BuildSampleExtendedTemplate()
        {
            _PELVAVIOPrint.BuildSampleExtendedTemplate();
        }

        public void SetCustomOptions(List<CustomOption> options)
        {
            // A null or empty option list is ignored rather than passed on to the print manager.
            if (options != null && options.Count > 0)
            {
                _PELVAVIOPrint.SetCustomOptions(options);
            }
        }

        public string GetVersion()
        {
            // Whatever value the print manager reports as its DLL version is turned into text with
            // ToString.
            return _PELVAVIOPrint.GetPelvavioDllVersion().ToString();
        }

        public string GetBase64Encode(string plainText)
        {
            return _PELVAVIOPrint.GetBase64Encode(plainText);
        }

        public string GetBase64Decode(string base64EncodedData)
        {
            return _PELVAVIOPrint.GetBase64Decode(base64EncodedData);
        }

        /// <summary>
        /// Map object to string.
        /// </summary>
        private string SerializeObject<T>(Object obj)
        {
            // The serializer is built for T rather than for obj's runtime type, so callers pass
            // the matching list type as T. The empty namespace entry keeps the default xsi and xsd
            // declarations off the root element.
            string XMLString = string.Empty;

            // Map to use custom namespaces.
            XmlSerializerNamespaces NamespacesObject = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });

            // Format the XML output so that it is more legible.
            XmlWriterSettings XMLSettings = new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = false,
                Encoding = System.Text.Encoding.UTF8
            };

            // Convert the map object to an XML document format.
            XmlSerializer Serializer = new XmlSerializer(typeof(T));

            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, XMLSettings))
                {
                    // Serialize the XML based on the mapped data.
                    Serializer.Serialize(xmlWriter, obj, NamespacesObject);
                }
                // This runs only after the inner using has disposed the XmlWriter, which flushes
                // its buffered output into textWriter; reading any earlier could return incomplete
                // XML.
                XMLString = textWriter.ToString();
            }
            return XMLString;
        }

    }
}
