using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.WebServices.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using Unity;

namespace PELVAVIO.WebServices.Utilities
{
    /// <summary>
    /// Shared XML handling and error reporting for this module's web service clients (express label,
    /// express connect, town lookup, pricing), as the tracking module's client base does for tracking.
    /// The derived class sets the container, logger, event aggregator and transaction logger.
    /// </summary>
    public class PELVAVIOClientBase
    {
        internal IUnityContainer _Container;
        internal ILogger _Logger;
        internal IEventAggregator _EventAggregator;
        internal TransactionLoggingHandler _TransactionLogger;
        internal ITNTShipmentProcessLogging _PELVAVIOServiceLogger;

        /// <summary>
        /// Serialize to an xml string as the object's own type
        /// </summary>
        public string SerializeObject(object obj)
        {
            return Serialize(obj.GetType(), obj);
        }

        /// <summary>
        /// Serialize to an xml string as type T
        /// </summary>
        public string SerializeObject<T>(object obj)
        {
            return Serialize(typeof(T), obj);
        }

        private string Serialize(Type type, object obj)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = false, Encoding = Encoding.UTF8 };

            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    new XmlSerializer(type).Serialize(xmlWriter, obj, namespaces);
                }
                // A StringWriter declares utf-16; what is posted is utf-8. Escaped markup held in text (CDATA) goes out as markup.
                return textWriter.ToString().Replace(Constants.SERIALIZE_UTF_REPLACE, Constants.SERIALIZE_UTF_REPLACE_WITH)
                    .Replace(Constants.SERIALIZE_LESS_THAN_REPLACE, Constants.SERIALIZE_LESS_THAN_REPLACE_WITH)
                    .Replace(Constants.SERIALIZE_GREATER_THAN_REPLACE, Constants.SERIALIZE_GREATER_THAN_REPLACE_WITH);
            }
        }

        /// <summary>
        /// Deserialize Xml to object type
        /// </summary>
        public T DeserializeXml<T>(string value)
        {
            using (StringReader textReader = new StringReader(value))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(textReader);
            }
        }

        /// <summary>
        /// Log the exception, record the error body (or innermost message) as the reply and show it to the user
        /// </summary>
        internal void HandleException(Exception ex)
        {
            _Logger.Log(ex.ToString(), ModuleName.Name, Priority.Highest, 0, TraceEventType.Error);

            string rawResponse = string.Empty;
            WebException webException = ex as WebException;
            if (webException != null && webException.Response != null && webException.Response.GetResponseStream() != null)
            {
                using (var stream = new StreamReader(webException.Response.GetResponseStream()))
                {
                    rawResponse = stream.ReadToEnd();
                }
            }
            else
            {
                Exception inner = ex;
                while (inner.InnerException != null)
                {
                    inner = inner.InnerException;
                }
                rawResponse = inner.Message;
            }

            _Logger.Log(rawResponse, ModuleName.Name, Priority.Highest, 0, TraceEventType.Critical);
            if (_TransactionLogger != null)
            {
                _TransactionLogger.TransactionSent(rawResponse, TransacationType.Response);
            }

            Message errorMessage = new Message();
            errorMessage.Title = "Method: " + MethodBase.GetCurrentMethod().Name;
            errorMessage.MessageContents = "Error from PELVAVIO API" + Environment.NewLine + rawResponse + Environment.NewLine + ex.Message;
            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
        }
    }
}
