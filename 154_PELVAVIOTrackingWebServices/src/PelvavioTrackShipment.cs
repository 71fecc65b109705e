/*
 * Sends tracking requests to the carrier endpoint and collects every page of replies.
 * PelvavioTrack checks the credentials and the current sender, then loops. Each pass serializes
 * the request, raises the before-send hooks and logs, posts through GetPelvavioTrackReply, raises
 * a timing event and the after-send hooks, and adds the reply to the list. When a reply carries a
 * continuation key, the next pass copies that key into the same request through RebuildRequest.
 * SetUserName and SetPassword must both be called with non-blank values before tracking, or
 * nothing is sent.
 */
using System;
using System.Threading.Tasks;
using PELVAVIO.Tracking.WebServices.Models;
using System.Net.Http;
using System.Text;
using PriraVik.BusinessObjects.Tracking.PELVAVIO;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Net.Http.Headers;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.BusinessObjects.Tracking.PELVAVIO.Response;
using PELVAVIO.Tracking.WebServices.Utilities;
using PriraVik.BusinessObjects.Tracking;
using TrackRequest = PriraVik.BusinessObjects.Tracking.PELVAVIO.TrackRequest;
using ModuleName = PELVAVIO.Tracking.WebServices.Models.ModuleName;

namespace PELVAVIO.Tracking.WebServices
{
    public class PelvavioTrackShipment : PELVAVIOClientBase, IPelvavioTrack
    {
        #region Private Fields

        /// <summary>
        /// Full text of credential
        /// </summary>
        private string _UserName = string.Empty;
        /// <summary>
        /// full text of key
        /// </summary>
        private string _Password = string.Empty;

        #endregion Private Fields



        #region Constructor

        /// <summary>
        /// Fills the fields inherited from PELVAVIOClientBase; the transaction logger is built from
        /// the same container, logger and aggregator, so its hooks and events go through the same
        /// services.
        /// </summary>
        public PelvavioTrackShipment(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            _Container = container;
            _Logger = logger;
            _EventAggregator = eventAggregator;
            _TransactionLogger = new TransactionLoggingHandler(_Container, _Logger, _EventAggregator);
        }

        /// <summary>
        /// Set username
        /// </summary>
        /// <param name="userName"></param>
        public void SetUserName(string userName)
        {
            // Blank or whitespace input is ignored and the earlier value (or the empty default)
            // stays; PelvavioTrack sends nothing while either credential is blank.
            if (!string.IsNullOrWhiteSpace(userName))
            {
                _UserName = userName;
            }
        }

        /// <summary>
        /// Set Password
        /// </summary>
        /// <param name="password"></param>
        public void SetPassword(string password)
        {
            if (!string.IsNullOrWhiteSpace(password))
            {
                _Password = password;
            }
        }

        #endregion Constructor

        #region ITNTTrack Members

        /// <summary>
        /// Tracking Service 
        /// </summary>
        /// <param name="request"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="wsSettings"></param>
        /// <param name="JobGUID"></param>
        /// <returns></returns>
        public List<TrackResponse> PelvavioTrack(TrackRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
        {
            // Returned on every path: empty for a null request or blank credentials, and holding
            // only the pages received before any exception that HandleException catches.
            List<TrackResponse> responseList = new List<TrackResponse>();
            // Null until the first reply arrives; the cnt > 1 check below keeps the first pass
            // from reading it.
            TrackResponse response = null;

            if (request != null)
            {
                if (!string.IsNullOrWhiteSpace(_UserName) && !string.IsNullOrWhiteSpace(_Password))
                {
                    try
                    {
                        var currentSender = container.Resolve<ICurrentSender>();
                        // A sender without a web services meter account throws here;
                        // HandleException shows the message and the method returns an empty list.
                        if (currentSender.CurrentSender == null || currentSender.CurrentSender.WebServicesMeter == null || string.IsNullOrWhiteSpace(currentSender.CurrentSender.WebServicesMeter.Account))
                        {
                            throw new Exception("Current sender is not web services enabled.  Please edit this sender and assign a web service meter.");
                        }

                        // The account only supplies EndPointAddress for the timing payload; the
                        // post itself goes to the fixed URL in Constants.
                        WebServicesAccount account = PriraVik.Client.Infrastructure.Transaction.WebServices.GetAccount(container, currentSender.CurrentSender.AccountNumber);
                        // Every page of this call shares one GUID and name, so the hook events for
                        // all pages belong to one transaction.
                        var transGUID = Guid.NewGuid().ToString();
                        var transName = "PELVAVIO Tracking";

                        int cnt = 0;
                        // Example: a reply with ContinuationKey "K1" makes the second pass send
                        // the request with ContinuationKey "K1". A reply with a null key is added
                        // and ends the loop, so three pages give three list entries.
                        do
                        {
                            cnt += 1;
                            try
                            {
                                // On passes after the first, the request takes the previous
                                // reply's continuation key before it is serialized; Wait blocks
                                // until that update finishes, and the empty catch drops any
                                // exception from it.
                                var t = Task.Run(() =>
                                {
                                    if (cnt > 1)
                                    {
                                        if (response.ContinuationKey != null)
                                        {
                                            request = RebuildRequest(request, response.ContinuationKey);
                                        }
                                    }
                                });
                                t.Wait();
                            }
                            catch (Exception)
                            {
                            }

                            var rawTrans = SerializeObject<TrackRequest>(request);
                            _TransactionLogger.BeforeTransactionCreated(transName, transGUID, request);
                            _TransactionLogger.BeforeSendTransaction(transName, transGUID, request, rawTrans);

                            _Logger.Log(rawTrans, "PELVAVIO Tracking", Priority.Medium, 0, TraceEventType.Information);
                            _TransactionLogger.TransactionSent(rawTrans, TransacationType.Out);

                            TransactionProcessingTimePayload postData = new TransactionProcessingTimePayload();
                            postData.Engine = Constants.TRANSACTION_TIME_LOGGER_ENGINE;
                            postData.Gateway = account.EndPointAddress;
                            postData.TransactionName = ModuleName.Name;


                            // Any failure throws out of the loop to HandleException, and replies
                            // already in responseList are kept.
                            response = GetPelvavioTrackReply(request);
                            string rawResponse = SerializeObject<TrackResponse>(response);

                            postData.EndTime = DateTime.Now;

                            _EventAggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(postData);

                            _TransactionLogger.AfterSendTransaction(transName, transGUID, request, rawTrans, rawResponse);
                            _TransactionLogger.AfterTransactionConvertedToObject(transName, transGUID, request, rawTrans, rawResponse, response);

                            _Logger.Log(rawResponse, "PELVAVIO Tracking", Priority.Medium, 0, TraceEventType.Information);
                            _TransactionLogger.TransactionSent(rawResponse, TransacationType.In);

                            // The condition reads the key of the reply just added; a null key ends
                            // paging.
                            responseList.Add(response);
                        } while (response.ContinuationKey != null);

                    }
                    catch (Exception ex)
                    {
                        HandleException(ex);
                    }
                }
            }
            return responseList;
        }

        /// <summary>
        /// add continuation key to rebuild request
        /// </summary>
        /// <param name="request"></param>
        /// <param name="continuationKey"></param>
        /// <returns></returns>
        private TrackRequest RebuildRequest(TrackRequest request, string continuationKey)
        {
            // Changes and returns the same object, so the caller's request also keeps the key
            // afterwards.
            request.ContinuationKey = continuationKey;
            return request;
        }

        /// <summary>
        /// Call Tracking service and return a deserialized response
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private TrackResponse GetPelvavioTrackReply(TrackRequest request)
        {
            TrackResponse trackResponse = new TrackResponse();
            if (request != null)
            {
                try
                {
                    using (var client = new HttpClient())
                    {
                        string xmlStringRequest = SerializeObject<TrackRequest>(request);
                        // Basic auth works like this: "user:password" is turned into bytes with
                        // ASCII encoding and then Base64-encoded. For example, user "a" and
                        // password "b" give "a:b" and the header "Basic YTpi".
                        string postCredientials = string.Format(Constants.USER_PASSWORD_STRING_FORMAT, _UserName, _Password);
                        string credentials = Convert.ToBase64String(UTF8Encoding.ASCII.GetBytes(postCredientials));
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(Constants.TRACKING_AUTHORIZATIONTYPE_BASIC, credentials);

                        // The request XML is sent as the single form field xml_in in a URL-encoded
                        // body.
                        var postData = new Dictionary<string, string> { { Constants.XML_IN, xmlStringRequest } };
                        var postBody = new FormUrlEncodedContent(postData);

                        var call = client.PostAsync(Constants.EXPRESS_CONNECT_URL_PRD, postBody);
                        // .Result blocks until the post and the body read finish; the body is
                        // handed to DeserializeXml whatever the HTTP status.
                        HttpResponseMessage responseMessage = call.Result;
                        string xmlStringResponse = responseMessage.Content.ReadAsStringAsync().Result;
                        trackResponse = DeserializeXml<TrackResponse>(xmlStringResponse);

                    }

                }
                catch (Exception trackex)
                {
                    // Every failure is rewrapped as a plain Exception whose message is the full
                    // text of the original, so HandleException treats it as a general exception,
                    // not a WebException or HttpRequestException.
                    throw new Exception(trackex.ToString());
                }
            }

            return trackResponse;
        }
        #endregion IPelvavioTrack Members



    }

}
