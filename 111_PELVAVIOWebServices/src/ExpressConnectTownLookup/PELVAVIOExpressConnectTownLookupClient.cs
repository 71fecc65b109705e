using System;
using PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Request;
using PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using PELVAVIO.WebServices.Utilities;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Events;

namespace PELVAVIO.WebServices.ExpressConnectTownLookup
{
    /// <summary>
    /// Town lookup client. Calls are skipped and an empty Response is returned until both a user
    /// name and a password have been set.
    /// </summary>
    public class PELVAVIOExpressConnectTownLookupClient : PELVAVIOClientBase
    {
        #region Member Variables

        /// <summary>
        /// Sent as HTTP Basic credentials on every lookup.
        /// </summary>
        private string _UserName = string.Empty;
        private string _Password = string.Empty;

        #endregion // Member Variables

        #region Constructors

        

        /// <summary>
        /// This constructor is used to create a PELVAVIO AP Connect Client object instance, dependency injection
        /// </summary>
        /// <param name="container">Dependency Injection object instance</param>
        /// <param name="logger">Logger instance</param>
        /// <param name="eventAggregator">Event aggregator instance</param>
        public PELVAVIOExpressConnectTownLookupClient(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            _Container = container;
            _Logger = logger;
            _EventAggregator = eventAggregator;
            _TransactionLogger = new TransactionLoggingHandler(_Container, _Logger, _EventAggregator);
        } // End of constructor

        #endregion // Constructors

        #region Public Methods

        /// <summary>
        /// This method is to be used to set the user name for the PELVAVIO Post Ship Town Search Query.
        /// </summary>
        /// <param name="userName">The user name</param>
        public void SetUserName(string userName)
        {
            // Blank values are ignored, so a set name can't be cleared back to empty through this
            // method.
            if (!string.IsNullOrWhiteSpace(userName))
            {
                _UserName = userName;
            } // End of if ()
        }

        /// <summary>
        /// This method is to be used to set the password for the PELVAVIO Post Ship Town Search Query.
        /// </summary>
        /// <param name="password">The password</param>
        public void SetPassword(string password)
        {
            // Blank values are ignored, the same as for the user name.
            if (!string.IsNullOrWhiteSpace(password))
            {
                _Password = password;
            } // End of if ()
        }

        /// <summary>
        /// This method is to be used to query the Town Query result.
        /// </summary>
        /// <param name="request">PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Request.TownSearchRequest instance</param>
        /// <param name="sender">PriraVik.BusinessObjects.Sender instance. Used to log the transaction</param>
        /// <returns>PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response.Response instance</returns>
        public PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response.Response GetTownLookup(PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Request.TownSearchRequest request, PriraVik.BusinessObjects.Sender sender)
        {
            // Never null; on skipped or failed calls both TownSearchResults and ErrorResponse stay
            // null.
            Response response = new Response();

            if ((sender != null) && (request != null) && (!string.IsNullOrWhiteSpace(_UserName)) && (!string.IsNullOrWhiteSpace(_Password)))
            {
                try
                {
                    string transactionID = System.Guid.NewGuid().ToString();
                    string transactionName = "TOWN LOOKUP";

                    // Serializing object to XML
                    var pelvavioReq = SerializeObject<TownSearchRequest>(request);

                    _TransactionLogger.BeforeTransactionCreated(transactionName, transactionID, request, 0);
                    _TransactionLogger.BeforeSendTransaction(transactionName, transactionID, request, pelvavioReq, 0);
                    _Logger.Log(pelvavioReq, "PELVAVIO WebServices", Priority.Medium, 0, TraceEventType.Information);
                    _TransactionLogger.TransactionSent(pelvavioReq, TransacationType.Request);

                    var accountInfo = PriraVik.Client.Infrastructure.Transaction.WebServices.GetAccount(_Container, sender.AccountNumber);

                    TransactionProcessingTimePayload timingPayload = new TransactionProcessingTimePayload();
                    timingPayload.Engine = "PELVAVIO";
                    timingPayload.Gateway = accountInfo.EndPointAddress;
                    timingPayload.TransactionName = transactionName;

                    // Send the transaction
                    response = GetTownLookupUnitTest(request);

                    string rspResult = string.Empty;

                    // When neither error text was found, the search results are logged, and these
                    // can be null if the body was empty.
                    if (response.ErrorResponse != null)
                    {
                        rspResult = SerializeObject<ErrorResponse>(response.ErrorResponse);
                    }
                    else
                    {
                        rspResult = SerializeObject<TownSearchResults>(response.TownSearchResults);
                    }

                    // Raise the event for the timing transaction
                    timingPayload.EndTime = DateTime.Now;
                    _EventAggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(timingPayload);

                    _TransactionLogger.AfterSendTransaction(transactionName, transactionID, request, pelvavioReq, rspResult, 0);
                    _TransactionLogger.AfterTransactionConvertedToObject(transactionName, transactionID, request, pelvavioReq, rspResult, response, 0);

                    _Logger.Log(rspResult, "PELVAVIO WebServices", Priority.Medium, 0, TraceEventType.Information);
                    _TransactionLogger.TransactionSent(rspResult, TransacationType.Response);

                }
                catch (Exception ex)
                {
                    HandleException(ex);
                } // End of try/catch
            } // End of if ()

            return response;
        } // End of GetTownLookup()

        /// <summary>
        /// This method is to be used to query the Town Query result. The logging method need the sender information object
        /// to log the transaction
        /// </summary>
        /// <param name="request">PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Request.TownSearchRequest instance</param>
        /// <returns></returns>
        public PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response.Response GetTownLookupUnitTest(PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Request.TownSearchRequest request)
        {
            PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response.Response townQueryResult = new PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response.Response();

            // The same guards are repeated here because this method is public and can be called
            // directly.
            if ((request != null) && (!string.IsNullOrWhiteSpace(_UserName)) && (!string.IsNullOrWhiteSpace(_Password)))
            {
                using (var client = new HttpClient())
                {
                    var xml = SerializeObject<TownSearchRequest>(request);

                    // For example, "user" and "pw" become "user:pw", then UTF-8 bytes, then
                    // Base64, as Basic authentication requires.
                    var postData = string.Format("{0}:{1}", _UserName, _Password);
                    var postDataBytes = Encoding.UTF8.GetBytes(postData);
                    string authString = Convert.ToBase64String(postDataBytes);

                    //Adding Accept header
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));

                    //Setting the Authorization Basic header
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authString);

                    // Need to create a string content object so we can specify the content type for the POST
                    HttpContent stringContent = new StringContent(xml);
                    // The XML is posted raw under a form content type; no "xml_in" field is used
                    // here, unlike the shipping endpoint.
                    stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                    var responseMessage = client.PostAsync("https://express.pelvavio.com/expressconnect/pricing/gettownpost", stringContent).Result;
                    var result = responseMessage.Content.ReadAsStringAsync().Result;

                    // Any body with the word "errors" in it, even inside a town name, is taken as
                    // the XML error document.
                    if (result.Contains("errors"))
                    {
                        townQueryResult.ErrorResponse = DeserializeXml<ErrorResponse>(result);
                    }
                    else if (result.StartsWith("Error"))
                    {
                        townQueryResult.ErrorResponse = BuildErrorResponse(result);
                    }
                    else
                    {
                        townQueryResult.TownSearchResults = DeserializeXml<TownSearchResults>(result);
                    }
                }
            } // End of if()

            return townQueryResult;
        } // End of method

        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// This method is used to build the error response from string
        /// </summary>
        /// <param name="msg"></param>
        /// <returns>PELVAVIO.WebServices.ExpressConnectTownLookup.Models.Response.ErrorResponse object instance</returns>
        private ErrorResponse BuildErrorResponse(string msg)
        {
            // Only ParseError.ErrorReason is filled; RunTimeError stays null.
            ErrorResponse response = new ErrorResponse();

            response.Errors = new Errors();

            response.Errors.ParseError = new ParseError()
            {
                ErrorReason = msg
            };

            return response;
        } // End of method

        #endregion // Private Methods
    } // End of class PELVAVIOExpressConnectTownLookupClient

} // End of namespace PELVAVIOExpressConnectTownLookup
