using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using Unity;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.BusinessObjects;
using System.Net.Http;
using PELVAVIO.WebServices.Utilities;
using System.Xml.Serialization;
using System.Reflection;
using ConsignmentBatch = PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.ConsignmentBatch;


namespace PELVAVIO.WebServices.ExpressConnect
{
    /// <summary>
    /// Client for the shipping endpoint. Every public call has a logged form taking a Sender and a
    /// "UnitTest" form that only posts and parses. The logged form never throws: exceptions go to
    /// HandleException and the caller gets the value built so far.
    /// </summary>
    public class PELVAVIOExpressConnectClient : PELVAVIOClientBase
    {
        #region Constructors

        /// <summary>
        /// This constructor is used to create a PELVAVIO AP Connect Client object instance, dependency injection
        /// </summary>
        /// <param name="container">Dependency Injection object instance</param>
        /// <param name="logger">Logger instance</param>
        /// <param name="eventAggregator">Event aggregator instance</param>
        public PELVAVIOExpressConnectClient(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            _Container = container;
            _Logger = logger;
            _EventAggregator = eventAggregator;
            _TransactionLogger = new TransactionLoggingHandler(_Container, _Logger, _EventAggregator);
        }

        #endregion // Constructors

        #region Public Methods

        /// <summary>
        /// The method is used to send the transaction to the PELVAVIO AP Connect
        /// </summary>
        /// <param name="request">Request shipment object instance</param>
        /// <param name="sender">The object instance of the current user</param>
        /// <returns>A PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.InitialConsignmentResponse instance</returns>
        public InitialConsignmentResponse StartConsignment(ExpressConnectRequest request, PriraVik.BusinessObjects.Sender sender)
        {
            // Stays null when sender or request is null, when an exception is caught, or when the
            // reply has neither "COMPLETE" nor "runtime_error" in it.
            InitialConsignmentResponse consignmentResponse = null;

            if (sender != null && request != null)
            {
                try
                {
                    string transactionID = System.Guid.NewGuid().ToString();
                    string transactionName = "START CONSIGNMENT";

                    // Serializing object to XML
                    var pelvavioReq = SerializeObject<ExpressConnectRequest>(request);

                    // The request is logged before the account lookup, so a failed lookup still
                    // leaves a request entry with no response entry.
                    _TransactionLogger.BeforeTransactionCreated(transactionName, transactionID, request, 0);
                    _TransactionLogger.BeforeSendTransaction(transactionName, transactionID, request, pelvavioReq, 0);
                    _Logger.Log(pelvavioReq, "PELVAVIO WebServices", Priority.Medium, 0, TraceEventType.Information);
                    _TransactionLogger.TransactionSent(pelvavioReq, TransacationType.Request);

                    // Only the account's endpoint address is used here, for the timing event; the
                    // post itself always goes to the fixed URL in SendTransaction.
                    var accountInfo = PriraVik.Client.Infrastructure.Transaction.WebServices.GetAccount(_Container, sender.AccountNumber);

                    // The payload's start time is never set here, so the published duration
                    // depends on how TransactionProcessingTimePayload starts its clock.
                    TransactionProcessingTimePayload timingPayload = new TransactionProcessingTimePayload();
                    timingPayload.Engine = "PELVAVIO";
                    timingPayload.Gateway = accountInfo.EndPointAddress;
                    timingPayload.TransactionName = "START CONSIGNMENT";

                    // Send the transaction
                    consignmentResponse = StartConsignmentUnitTest(request);

                    // Raw string of the result, the error takes precedence over the access ID
                    string rspResult = string.Empty;

                    if (consignmentResponse != null)
                    {
                        // Both fields can be set on one response, so the error is checked second
                        // and overwrites the access ID text in the log.
                        if (!string.IsNullOrWhiteSpace(consignmentResponse.AccessID))
                        {
                            rspResult = "AccessID:" + consignmentResponse.AccessID;
                        }

                        if (consignmentResponse.Error != null)
                        {
                            rspResult = SerializeObject<PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.Error>(consignmentResponse.Error);
                        }
                    } // End of if ()

                    // Raise the event for the timing transaction
                    timingPayload.EndTime = DateTime.Now;
                    // The timing event is published before the after-send log calls, so a failure
                    // in logging still leaves the timing recorded.
                    _EventAggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(timingPayload);

                    //Log the transaction 
                    _TransactionLogger.AfterSendTransaction(transactionName, transactionID, request, pelvavioReq, rspResult, 0);
                    _TransactionLogger.AfterTransactionConvertedToObject(transactionName, transactionID, request, pelvavioReq, rspResult, consignmentResponse, 0);

                    _Logger.Log(rspResult, "PELVAVIO WebServices", Priority.Medium, 0, TraceEventType.Information);
                    _TransactionLogger.TransactionSent(rspResult, TransacationType.Response);
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                } // End of try-catch
            } // End of if ()

            return consignmentResponse;
        } // End of method StartConsignment()

        /// <summary>
        /// This method is used to send the transaction to PELVAVIO AP Connect web services in Unit test environment.  It 
        /// mostly is used to debug and examine what is the call and what contents being sent and received.
        /// </summary>
        /// <param name="request">PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request.ExpressConnectRequest instance</param>
        /// <returns>A PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.InitialConsignmentResponse instance</returns>
        public InitialConsignmentResponse StartConsignmentUnitTest(PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request.ExpressConnectRequest request)
        {
            // Null is returned when the request is null or the reply matches neither branch;
            // callers must check for null.
            InitialConsignmentResponse consignmentResponse = null;

            if (request != null)
            {

                // Serializing object to XML
                var pelvavioReq = SerializeObject<ExpressConnectRequest>(request);
                // Sending to web service
                string result=SendTransaction(pelvavioReq);

                // A success reply is expected as "COMPLETE:<id>". Only the piece after the first
                // colon is kept, so "COMPLETE:ABC" gives "ABC". A reply with "COMPLETE" but no
                // colon throws an index exception.
                if (result.Contains("COMPLETE"))
                {
                    consignmentResponse = new InitialConsignmentResponse();
                    consignmentResponse.AccessID = result.Split(":".ToCharArray())[1].Trim();
                }                                                                      
                                       
                // This runs after the COMPLETE check and replaces the whole object, so an error
                // reply drops any access ID parsed above.
                if (result.Contains("runtime_error"))
                {
                    consignmentResponse = new InitialConsignmentResponse();
                    consignmentResponse.Error = HandleError(result);
                } // End of if ()

            } // End of if

            return consignmentResponse;
        } // End of method StartConsignmentUnitTest()


        /// <summary>
        /// This method is used to get the response from PELVAVIO
        /// </summary>
        /// <param name="sender">PriraVik.BusinessObjects.Sender instance</param>
        /// <param name="accessID">The access ID return from the PELVAVIO previous method call</param>
        /// <returns>A PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.ExpressConnectResponse instance</returns>
        public ExpressConnectResponse CompleteConsignment(PriraVik.BusinessObjects.Sender sender, string accessID)
        {
            // Unlike StartConsignment, this returns an empty response, not null, when the sender
            // or access ID is missing.
            ExpressConnectResponse consignmentResponse = new ExpressConnectResponse();

            if ((sender != null) && !string.IsNullOrWhiteSpace(accessID))
            {
                try
                {
                    string transactionID = System.Guid.NewGuid().ToString();
                    string transactionName = "COMPLETE CONSIGNMENT";
                    // This text only goes to the logs; the string actually sent is built in
                    // CompleteConsignmentUnitTest with a "GET_RESULT:" prefix.
                    string requestTransaction = "AccessID:" + accessID;

                    _TransactionLogger.BeforeTransactionCreated(transactionName, transactionID, sender);
                    _TransactionLogger.BeforeSendTransaction(transactionName, transactionID, sender, requestTransaction);
                    _Logger.Log(requestTransaction, "PELVAVIO WebServices", Priority.Medium, 0, TraceEventType.Information);
                    _TransactionLogger.TransactionSent(requestTransaction, TransacationType.Request);

                    var accountInfo = PriraVik.Client.Infrastructure.Transaction.WebServices.GetAccount(_Container, sender.AccountNumber);

                    TransactionProcessingTimePayload timingPayload = new TransactionProcessingTimePayload();
                    timingPayload.Engine = "PELVAVIO";
                    timingPayload.Gateway = accountInfo.EndPointAddress;
                    timingPayload.TransactionName = "COMPLETE CONSIGNMENT";

                    consignmentResponse = CompleteConsignmentUnitTest(accessID);

                    // The whole response is serialized for the log, including an Error set from a
                    // runtime or parse error.
                    string responseTransaction = SerializeObject<ExpressConnectResponse>(consignmentResponse);

                    // Raise the event for the timing transaction
                    timingPayload.EndTime = DateTime.Now;
                    _EventAggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(timingPayload);

                    _TransactionLogger.AfterSendTransaction(transactionName, transactionID, sender, requestTransaction, responseTransaction);
                    _TransactionLogger.AfterTransactionConvertedToObject(transactionName, transactionID, sender, requestTransaction, responseTransaction, consignmentResponse);

                    _Logger.Log(responseTransaction, "PELVAVIO WebServices", Priority.Medium, 0, TraceEventType.Information);
                    _TransactionLogger.TransactionSent(responseTransaction, TransacationType.Response);
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                } // End of try/catch
            } // End of if ()

            return consignmentResponse;
        } // End of method CompleteConsignment()

        /// <summary>
        /// This method is used to get the response from the PELVAVIO web service server
        /// </summary>
        /// <param name="accessID">The optional access ID returned from calling the previous method</param>
        /// <returns>A PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.ExpressConnectResponse instance</returns>
        public ExpressConnectResponse CompleteConsignmentUnitTest(string accessID)
        {
            ExpressConnectResponse consignmentResponse = new ExpressConnectResponse();

            if (!string.IsNullOrWhiteSpace(accessID))
            {

                // For example, access ID "123" sends "GET_RESULT:123" as the xml_in form value.
                string request = "GET_RESULT:" + accessID;
                string result = SendTransaction(request);

                // Any other reply is treated as response XML; a reply that is not valid XML for
                // ExpressConnectResponse fails in DeserializeXml.
                if (result.Contains("runtime_error") || result.Contains("parse_error"))
                {
                    consignmentResponse.Error = HandleError(result);
                }
                else
                {
                    consignmentResponse = DeserializeXml<ExpressConnectResponse>(result);
                } // End of if/else

            } // End of if ()

            return consignmentResponse;
        } // End of CompleteConsignmentUnitTest()

        /// <summary>
        /// This method is used to print the consignment note
        /// </summary>
        /// <param name="sender">PriraVik.BusinessObjects.Sender instance</param>
        /// <param name="transactionName">The GETCN1PELVAVIO<access ID> string</param>
        /// <param name="xmlBody">The XML body of tne CN1 from the web server</param>
        /// <param name="accessID">The access ID obtained from the CompleteConsignment() method</param>
        /// <returns>A PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.ConsignmentBatch object instance</returns>
        public ConsignmentBatch Print(PriraVik.BusinessObjects.Sender sender, string transactionName, string xmlBody, string accessID)
        {
            // The transaction name comes from the caller and is used for both the log entries and
            // the timing event.
            ConsignmentBatch consignmentBatch = new ConsignmentBatch();

            if ((sender != null) && !string.IsNullOrWhiteSpace(xmlBody) && !string.IsNullOrWhiteSpace(accessID))
            {
                try
                {
                    string transactionID = System.Guid.NewGuid().ToString();
                    // This matches the body PrintUnitTest sends, so the logged request is the same
                    // text that is posted.
                    string requestTransaction = xmlBody + accessID;

                    _TransactionLogger.BeforeTransactionCreated(transactionName, transactionID, sender);
                    _TransactionLogger.BeforeSendTransaction(transactionName, transactionID, sender, requestTransaction);
                    _Logger.Log(requestTransaction, "PELVAVIO WebServices", Priority.Medium, 0, TraceEventType.Information);
                    _TransactionLogger.TransactionSent(requestTransaction, TransacationType.Request);

                    var accountInfo = PriraVik.Client.Infrastructure.Transaction.WebServices.GetAccount(_Container, sender.AccountNumber);

                    TransactionProcessingTimePayload timingPayload = new TransactionProcessingTimePayload();
                    timingPayload.Engine = "PELVAVIO";
                    timingPayload.Gateway = accountInfo.EndPointAddress;
                    timingPayload.TransactionName = transactionName;

                    consignmentBatch = PrintUnitTest(xmlBody, accessID);

                    string responseTransaction = SerializeObject<ConsignmentBatch>(consignmentBatch);

                    // Raise the event for the timing transaction
                    timingPayload.EndTime = DateTime.Now;
                    _EventAggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(timingPayload);

                    _TransactionLogger.AfterSendTransaction(transactionName, transactionID, sender, requestTransaction, responseTransaction);
                    _TransactionLogger.AfterTransactionConvertedToObject(transactionName, transactionID, sender, requestTransaction, responseTransaction, consignmentBatch);

                    _Logger.Log(responseTransaction, "PELVAVIO WebServices", Priority.Medium, 0, TraceEventType.Information);
                    _TransactionLogger.TransactionSent(responseTransaction, TransacationType.Response);
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                } // End of try/catch
            } // End of if ()

            return consignmentBatch;
        }

        /// <summary>
        /// This method is used to print the consignment note
        /// </summary>
        /// <param name="xmlBody">The XML body of the CN1 from the web server</param>
        /// <param name="accessID">The access ID obtained from the CompleteConsignment() method</param>
        /// <returns></returns>
        public ConsignmentBatch PrintUnitTest(string xmlBody, string accessID)
        {
            ConsignmentBatch consignmentBatch = new ConsignmentBatch();

            if (!string.IsNullOrWhiteSpace(xmlBody) && !string.IsNullOrWhiteSpace(accessID))
            {
                // The access ID is appended straight after the body with no separator, so the
                // caller's xmlBody must end with the request prefix.
                xmlBody += accessID;

                string result = SendTransaction(xmlBody);

                if (result.Contains("runtime_error") || result.Contains("parse_error"))
                {
                    consignmentBatch.Error = HandleError(result);
                }
                else
                {
                    consignmentBatch = DeserializeXml<ConsignmentBatch>(result);
                } // End of if/else
            } // End of if

            return consignmentBatch;
        }

        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// This method is used to send the XML transaction to the web server
        /// </summary>
        /// <param name="transaction">The XML transaction about to send</param>
        /// <returns>The result of calling the web service</returns>
        private string SendTransaction(string transaction)
        {
            // Every call opens a new HttpClient and blocks on .Result until the reply arrives, so
            // this method is synchronous.
            string result = string.Empty;

            try
            {
                // Create a new instance of the HttpClient object
                using (var client = new HttpClient())
                {
                    // The service reads the transaction from a form field named "xml_in",
                    // URL-encoded, not from a raw XML body.
                    var requestContent = new Dictionary<string, string>()
                    {
                        {"xml_in", transaction}
                    };

                    var content = new FormUrlEncodedContent(requestContent);
                    // The HTTP status is not checked; an error page body is returned as the result
                    // and parsed by the string checks in the callers.
                    var responseMessage = client.PostAsync("https://express.pelvavio.com/expressconnect/shipping/ship", content).Result;

                    // Grab the response
                    var resultData = responseMessage.Content.ReadAsStringAsync().Result;
                    result = resultData;
                } // End of using
            }
            catch (Exception ex)
            {
                // Only the text of the inner exception is kept; its type is lost, so callers can
                // only catch Exception.
                throw new Exception(ex.ToString());
            }

            return result;
        } // End of method SendTransaction()

        /// <summary>
        /// This method is used to handle the error response from the PELVAVIO web server
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.Error HandleError(string result)
        {
            // When the text holds neither marker, an empty Error is returned.
            Error err = new Error();
            if (result.Contains("runtime_error"))
            {
                var runTimeErr = DeserializeXml<RunTimeError>(result);
                err = HandleRuntimeError(runTimeErr);
            }
            else if (result.Contains("parse_error"))
            {
                var parsErr = DeserializeXml<ParseError>(result);
                // ParseError derives from RunTimeError, so the same converter applies; the line
                // and position fields are not copied.
                err =  HandleRuntimeError(parsErr);
            } // End of if/else

            return err;
        } // End of method(string result)

        /// <summary>
        /// This method is used to convert the runtime or parse error response to the error object instance
        /// </summary>
        /// <param name="error">RunTimeError instance</param>
        /// <returns>Error instance</returns>
        private PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.Error HandleRuntimeError(PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.RunTimeError error)
        {
            // The code is always empty; only the reason and source text are carried across.
            var err = new PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.Error()
            {
                Code = "",
                Description = error.ErrorReason,
                Source = error.ErrorSrcText
            };

            return err;
        }

        #endregion // Private Methods
    } // End of class PELVAVIOExpressConnectClient

} // End of namespace PELVAVIOExpressConnect
