/*
 * Base class that gives tracking clients XML conversion and error reporting over shared container,
 * logger, event and transaction-logger fields. A derived class must set these fields before use.
 * SerializeObject and DeserializeXml move objects to and from XML text. HandleException logs a
 * failure, picks a handler by exception type to build a detail exception, and publishes a
 * user-facing message on DisplayMessageEvent.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Net;
using System.Net.Http;
using PELVAVIO.Tracking.WebServices.Models;

namespace PELVAVIO.Tracking.WebServices.Utilities
{
    public class PELVAVIOClientBase
    {
        /// <summary>
        /// Internal so a derived client in this assembly can assign them in its constructor;
        /// _Logger, _TransactionLogger and _EventAggregator must be set before HandleException
        /// runs.
        /// </summary>
        internal IUnityContainer _Container;
        internal ILogger _Logger;
        internal IEventAggregator _EventAggregator;
        internal TransactionLoggingHandler _TransactionLogger;

        /// <summary>
        /// Serialize to xml string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string SerializeObject<T>(object obj)
        {
            string serializeString = string.Empty;
            // The single empty namespace entry keeps the serializer from adding its default xsi
            // and xsd namespace declarations to the root element.
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
            XmlSerializer ItemSerializer;
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = false,
                Encoding = Encoding.UTF8
            };

            ItemSerializer = new XmlSerializer(typeof(T));

            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    ItemSerializer.Serialize(xmlWriter, obj, namespaces);
                    // A StringWriter reports UTF-16, so the declaration says utf-16 despite the
                    // UTF-8 setting; the Replace turns every "utf-16" in the text, in the
                    // declaration or in data, into "utf-8".
                    serializeString = textWriter.ToString().Replace(Constants.SERIALIZE_UTF_REPLACE, Constants.SERIALIZE_UTF_REPLACE_WITH);
                }
            }

            return serializeString;
        }

        /// <summary>
        /// Deserialize Xml to object type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public T DeserializeXml<T>(string value)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            using (StringReader textReader = new StringReader(value))
            {
                // Parses the whole string as T; malformed XML or a different root element makes
                // Deserialize throw InvalidOperationException.
                return (T)xmlSerializer.Deserialize(textReader);
            }
        }

        /// <summary>
        /// Handle an general exception and send to the display message event
        /// </summary>
        /// <param name="ex"></param>
        internal void HandleException(Exception ex)
        {
            _Logger.Log(ex.ToString(), ModuleName.Name, Priority.Highest, 0, TraceEventType.Error);

            Type type = ex.GetType();
            // Starts as an empty exception; the handlers replace it with a response body or the
            // innermost inner message when one is found, and its text ends up in the displayed
            // message.
            Exception tempEx = new Exception();

            if (ex is WebException)
            {
                HandleWebException(ex as WebException, ref tempEx);
            }
            else if (ex is HttpRequestException)
            {
                HandleHHTPRequestException(ex as HttpRequestException, ref tempEx);
            }
            else if (ex is TimeoutException)
            {
                // Timeouts only log the fixed message, so tempEx stays empty for them.
                _Logger.Log(Constants.TIMEOUTMESSAGE, ModuleName.Name, Priority.Highest, 0, TraceEventType.Critical);
            }
            else
            {
                HandleNormalException(ex, ref tempEx);
            }

            _Logger.Log(ex.Message, ModuleName.Name, Priority.Highest, 0, TraceEventType.Critical);

            Message errorMessage = new Message();
            // GetCurrentMethod names the running method, so the title is always "Method:
            // HandleException".
            errorMessage.Title = "Method: " + MethodBase.GetCurrentMethod().Name;
            errorMessage.MessageContents = "Error from PELVAVIO Tracking API" + Environment.NewLine + tempEx.ToString() + Environment.NewLine + ex.Message;

            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);

        }

        /// <summary>
        /// Handle normal exception including inner
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="tempEx"></param>
        private void HandleNormalException(Exception ex, ref Exception tempEx)
        {
            string rawResponse = string.Empty;

            // rawResponse is never filled here, so the log entry and the inbound transaction event
            // below carry an empty string.
            if (ex.InnerException != null)
            {
                HandleInnerException(ex.InnerException, ref tempEx);
            }

            _Logger.Log(rawResponse, ModuleName.Name, Priority.Highest, 0, TraceEventType.Critical);
            _TransactionLogger.TransactionSent(rawResponse, TransacationType.In);
        }

        /// <summary>
        /// Handle HTTP Request exception including its inner
        /// </summary>
        /// <param name="rex"></param>
        /// <param name="tempEx"></param>
        private void HandleHHTPRequestException(HttpRequestException rex, ref Exception tempEx)
        {
            string rawResponse = string.Empty;

            if (rex.InnerException != null)
            {
                HandleInnerException(rex.InnerException, ref tempEx);
            }

            _Logger.Log(rawResponse, ModuleName.Name, Priority.Highest, 0, TraceEventType.Critical);
            _TransactionLogger.TransactionSent(rawResponse, TransacationType.In);


        }

        /// <summary>
        /// Handle Web Exceptions
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="tempEx"></param>
        private void HandleWebException(WebException ex, ref Exception tempEx)
        {
            string rawResponse = string.Empty;

            if (ex.Response != null)
            {
                // The body text becomes tempEx's message and is logged and published as an inbound
                // transaction; with no response, nothing is read and tempEx stays empty.
                if (ex.Response.GetResponseStream() != null)
                {
                    using (var stream = new StreamReader(ex.Response.GetResponseStream()))
                    {
                        rawResponse = stream.ReadToEnd();
                        tempEx = new Exception(rawResponse);
                    }

                    _Logger.Log(rawResponse, ModuleName.Name, Priority.Highest, 0, TraceEventType.Error);
                    _TransactionLogger.TransactionSent(rawResponse, TransacationType.In);
                }
            }
        }

        /// <summary>
        /// Handle Inner exceptions of any exception
        /// </summary>
        /// <param name="inner"></param>
        /// <param name="tempEx"></param>
        private void HandleInnerException(Exception inner, ref Exception tempEx)
        {
            string rawResponse = string.Empty;

            // Recurses to the deepest inner exception: if A wraps B and B wraps C, tempEx becomes
            // a new exception with C's message, and B's message is not kept.
            if (inner.InnerException != null)
            {
                HandleInnerException(inner.InnerException, ref tempEx);
            }
            else
            {
                rawResponse = inner.Message;
                tempEx = new Exception(rawResponse);
            }


        }
    }
}
