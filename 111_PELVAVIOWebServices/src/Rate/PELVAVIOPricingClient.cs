/*
 * Fetches shipping prices from a remote pricing service over HTTPS and reports each call to the
 * host's transaction hooks, logger and event aggregator. Callers must set a user name and password
 * first; without both, GetPrice makes no call and returns a Document holding an error. Otherwise
 * GetPrice serializes the request and fires the before-hooks. It then delegates the HTTP POST to
 * GetPriceUnitTest, serializes the reply, and fires the after-hooks and timing event.
 * GetPriceUnitTest posts with Basic authentication and turns either an HTML page or XML into a
 * Document.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using System.Xml.Serialization;
using PELVAVIO.WebServices.Utilities;
using PELVAVIO.Shipping.BusinessObjects.Rate.Request;
using PELVAVIO.Shipping.BusinessObjects.Rate.Response;

namespace PELVAVIO.WebServices.Rate
{
    public class PELVAVIOPricingClient : PELVAVIOClientBase, ITNTPricingAPIManager
    {        
        /// <summary>
        /// Both stay empty until the setters receive non-blank text, and the remote call is skipped
        /// while either is blank.
        /// </summary>
        string _UserName = string.Empty;
        string _Password = string.Empty;

        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="container">Represents the UnityContainer for handling dependency injection.</param>
        [InjectionConstructor]
        public PELVAVIOPricingClient(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            this._Container = container;
            this._Logger = logger;
            this._EventAggregator = eventAggregator;
            // Built after the three fields are assigned, so the handler receives the same
            // container, logger and event aggregator this client uses.
            _TransactionLogger = new TransactionLoggingHandler(_Container, _Logger, _EventAggregator);
        }

        #endregion

        #region APIManager

        public void SetUserName(string userName)
        {
            // Blank or whitespace input is ignored, so the earlier user name stays and cannot be
            // cleared through this method.
            if (!string.IsNullOrWhiteSpace(userName))
            {
                this._UserName = userName;
            }
        }

        public void SetPassword(string password)
        {
            if (!string.IsNullOrWhiteSpace(password))
            {
                this._Password = password;
            }
        }

        /// <summary>
        /// Calls the get price API from PELVAVIO
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Shipping.BusinessObjects.Rate.Response.Document GetPrice(PriceRequest request)
        {
            Document responseDocument = null;

            // The request must be present and both credentials non-blank; otherwise the else
            // branch answers without any network call.
            if (request != null && (!string.IsNullOrWhiteSpace(_UserName) && !string.IsNullOrWhiteSpace(_Password)))
            {
                try
                {
                    // One GUID is passed to every hook call below so the before and after
                    // notifications of this call can be matched.
                    var GUID = System.Guid.NewGuid().ToString();
                    string name = "GET RATES";

                    var strRequest = SerializeObject(request);

                    _TransactionLogger.BeforeTransactionCreated(name, GUID, request);
                    _TransactionLogger.BeforeSendTransaction(name, GUID, request, strRequest);
                                         
                    _Logger.Log(strRequest, "PELVAVIO WebServices", Priority.Info, 0, TraceEventType.Information);
                    _TransactionLogger.TransactionSent(strRequest, TransacationType.Transaction);

                    TransactionProcessingTimePayload payload = new TransactionProcessingTimePayload();
                    payload.Engine = "PELVAVIO";
                    payload.Gateway = "This is our PELVAVIO Gateway not PriraVik gateway";
                    payload.TransactionName = "GET RATES";

                    // GetPriceUnitTest repeats the credential check and performs the actual POST;
                    // its Document is what this method returns.
                    responseDocument = GetPriceUnitTest(request);


                    var strResponse = SerializeObject(responseDocument);


                    payload.EndTime = DateTime.Now;
                    _EventAggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(payload);

                    _TransactionLogger.AfterSendTransaction(name, GUID, request, strRequest, strResponse);
                    _TransactionLogger.AfterTransactionConvertedToObject(name, GUID, request, strRequest, strResponse, responseDocument);

                    _Logger.Log(strResponse, "PELVAVIO WebServices", Priority.Info, 0, TraceEventType.Information);
                    _TransactionLogger.TransactionSent(strResponse, TransacationType.Response);
                }
                catch(Exception e)
                {
                    // After the base handler runs, the method returns whatever responseDocument
                    // held: null if the failure came before GetPriceUnitTest returned.
                    base.HandleException(e);
                }

            }
            else
            {
                // A missing request or credential yields a Document whose only content is a
                // run-time error asking for credentials.
                responseDocument = new Document();
                var msg = "Credentials required - Enter in PELVAVIO Settings";
                responseDocument.Errors = BuildHTMLErrorResponse(msg);
            }
     
            return responseDocument;
        }

        public Document GetPriceUnitTest(PriceRequest request)
        {
            Document document = new Document();

            if (request != null && (!string.IsNullOrWhiteSpace(_UserName) && !string.IsNullOrWhiteSpace(_Password)))
            {
                using (HttpClient client = new HttpClient())
                {
                    var strRequest = this.SerializeObject(request);              

                    string usernamePassword = string.Format("{0}:{1}", this._UserName, this._Password);
                    // Basic authentication encodes user:password as ASCII, then Base64; for
                    // example user a and password b give a:b, encoded as YTpi.
                    var base64EncodedusernamePassword = Convert.ToBase64String(Encoding.ASCII.GetBytes(usernamePassword));

                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));

                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", base64EncodedusernamePassword);

                    // Twenty seconds; a slower server makes the POST throw, and the exception
                    // reaches the catch block in GetPrice.
                    client.Timeout = new TimeSpan(0, 0, 20);

                    HttpContent content = new StringContent(strRequest);
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");

                    string url = "https://express.pelvavio.com/expressconnect/pricing/getprice";

                    // Blocks on Result until the reply arrives; only the body text below decides
                    // the outcome, whatever the status code.
                    HttpResponseMessage multi = client.PostAsync(url, content).Result;

                    string responseInString = multi.Content.ReadAsStringAsync().Result;
                    // A reply beginning with <html is taken as an error page whose whole text
                    // becomes the error reason; anything else is parsed as XML.
                    if (responseInString.StartsWith("<html"))
                    {
                        document.Errors = BuildHTMLErrorResponse(responseInString);
                    }
                    else
                    {
                        document = this.DeserializeXml<Document>(responseInString);
                    }
                }
            }

            return document;
        }

        /// <summary>
        /// Wraps a message as the ErrReason of a RunTimeError; used both for missing credentials
        /// and for HTML replies.
        /// </summary>
        private Errors BuildHTMLErrorResponse(string msg)
        {
            Errors error = new Errors();

            error.RunTime = new RunTimeError() { ErrReason = msg };

            return error;
        }

        #endregion

    }
}
