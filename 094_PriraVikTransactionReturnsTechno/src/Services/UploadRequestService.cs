/*
 * Uploads one returns item to the Returns Technology web API as JSON with an OAuth bearer token
 * and reports the result in a ReturnsTechUploadReply. The constructor resolves the current sender
 * and web-service settings and builds the OAuth settings once: a text file in the settings folder
 * picks production or sandbox endpoints, and the sender's extended information supplies
 * credentials. Each upload posts through a new HttpClient, using the configured proxy when
 * enabled, and maps the HTTP status into the reply. Exceptions are logged, appended to a daily
 * error file and announced; request and reply are then published as transaction events.
 */
#region using statements

using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.BusinessObjects.ReturnsTechnology.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Extensions;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Transaction.ReturnsTechnology.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Newtonsoft.Json;

#endregion

//Namespace
namespace PriraVik.Transaction.ReturnsTechnology.Services
{
    /// <summary>
    /// Endpoints and credentials are fixed when the instance is built, so a changed production file
    /// or sender credential is seen only by a new instance.
    /// </summary>
    public class UploadRequestService : IReturnsTechnologyUpload
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private readonly WSSettings _WebServiceSettings;
        private readonly ICurrentSender _CurrentSender;
        private OAuthSettings _Settings;
        public UploadRequestService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Must be assigned before GetSettings runs, since GetSettings reads credentials from
            // this sender.
            _CurrentSender = _Container.Resolve<ICurrentSender>();
            _WebServiceSettings = Client.Infrastructure.Settings.WebServiceSettings.GetSettings(_Container);
            _Settings = GetSettings();
           
        }

        /// <summary>
        /// Evaluated on each access, so it follows whichever sender is current at that moment.
        /// </summary>
        WebServicesAccount Account => WebServices.GetAccount(_Container, _CurrentSender.CurrentSender.AccountNumber);

        /// <summary>
        /// Returns Technology Upload call. 
        /// </summary>
        /// <param name="item">Item to upload</param>
        /// <param name="production">Production flag</param>
        /// <returns>Upload Reply</returns>
        /// 
        public async Task<ReturnsTechUploadReply> UploadReturnRequest(ReturnsTechnologyUploadItem item, bool production = false)
        {

            OauthTokenService tokenService = new OauthTokenService();
            ReturnsTechUploadReply reply = new ReturnsTechUploadReply();
            HttpClientHandler clientHandler = new HttpClientHandler();
            //Configure new WebRequest object with URI reference
            WebProxy proxy = new WebProxy();
            //Configure new Token WebReqest object with Token Reference
            WebRequest request = WebRequest.Create(_Settings.TokenUrl);
            request.Method = "POST";
            request.ContentType = "application/json";
            // Sets TLS 1.2 process-wide through ServicePointManager before this call opens any
            // connection.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Declared outside the try because the logging after the try/catch converts this JSON
            // to XML.
            string trans = "";
            try
            {
                var account = Account;
                HttpClient client;
                // The proxy is used only when settings exist and ProxyEnabled is true. Both
                // branches build the client on the same handler, so only the proxy branch changes
                // the redirect and proxy settings.
                if (_WebServiceSettings != null && _WebServiceSettings.ProxyEnabled)
                {
                    proxy.Address = new Uri(_WebServiceSettings.Proxy.Address.OriginalString);
                    clientHandler.AllowAutoRedirect = true;
                    clientHandler.Proxy = proxy;
                    client = new HttpClient(clientHandler);
                }
                else
                    client = new HttpClient(clientHandler);

                // Null-valued properties are left out of the body.
                trans = JsonConvert.SerializeObject(item, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                HttpContent transString = new StringContent(trans, Encoding.UTF8, "application/json");

                // A token is fetched on every upload; a failure here falls into the catch, so no
                // post is made.
                string token = await tokenService.GetToken(_WebServiceSettings, _Settings);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

                // Success means any 2xx status; the response body is never read.
                HttpResponseMessage res = await client.PostAsync(_Settings.UploadURL, transString);
                if (res.IsSuccessStatusCode)
                {
                    reply.Status = BusinessObjects.ReturnsTechnology.Enums.UploadStatus.Success;
                    reply.Error = false;
                }
                else
                {
                    // A rejected post is logged but, unlike an exception, is not written to the
                    // error file or shown as a notification.
                    reply.Status = BusinessObjects.ReturnsTechnology.Enums.UploadStatus.Failed;
                    reply.Error = true;
                    reply.Message = "Error Posting JSON: " + res.ReasonPhrase;
                    _Logger.Log("Error Posting JSON: " + res.ReasonPhrase + Environment.NewLine + transString?.ToString(), Models.ModuleName.Name, Priority.High, 0, TraceEventType.Verbose);
                }
            }
            catch (Exception ex)
            {
                // Reached by any exception from serialization, token or post; each gives a Failed
                // reply carrying the exception message.
                reply.Status = BusinessObjects.ReturnsTechnology.Enums.UploadStatus.Failed;
                reply.Error = true;
                reply.Message = "Error Posting JSON: " + ex.Message;
                Log("Error Uploading Reference. Error: " + ex.Message + " Error Source: " + ex.Source);
                SaveUploadErrors(item, ex.Message);
            }
            // Runs after success and failure alike. The sent JSON becomes an XML document, is
            // serialized again and is published as the request; the reply follows as a separate
            // event.
            XmlDocument doc = JsonConvert.DeserializeXmlNode(trans);
            TransEditLogging(Models.SerializationHelper.SerializeObject(doc), TransacationType.Request);
            TransEditLogging(Models.SerializationHelper.SerializeObject(reply), TransacationType.Reply);
            
            return reply;
        }
      
        /// <summary>
        /// Credentials match the first extended-information key containing RT_PASSWORD or
        /// RT_USERNAME. A missing key yields a default pair with a null Value, so the placeholder
        /// "NotSetInSender" is used. The URLs are set first, so if an exception occurs it is logged
        /// and the settings return with the URLs set but possibly null credentials.
        /// </summary>
        OAuthSettings GetSettings()
        {
           // Endpoint choice rests on IsProduction, which falls back to sandbox whenever the flag
           // file is missing or unreadable.
           bool production = false; production = IsProduction();
             OAuthSettings returnValue = new OAuthSettings();
            try
            {
                if (production)
                {
                    returnValue.TokenUrl = "https://connect.supplychain.example/api/fsc/oauth2/token";
                    returnValue.UploadURL = "https://connect.supplychain.example/api/v1/items";
                }
                else
                {
                    returnValue.TokenUrl = "https://api-sandbox.supplychain.example/api/sandbox/fsc/oauth2/token";
                    returnValue.UploadURL = "https://api-sandbox.supplychain.example/api/sandbox/v1/items";
                }
                List<KeyValuePair<string, string>> senderinformation = _CurrentSender.CurrentSender.SenderExtendedInformation;
                // Key matching is a case-sensitive Contains, so a key such as OLD_RT_PASSWORD also
                // matches, while rt_password does not.
                returnValue.Password = senderinformation.FirstOrDefault(k => k.Key.Contains("RT_PASSWORD")).Value ?? "NotSetInSender";
                returnValue.Username = senderinformation.FirstOrDefault(k => k.Key.Contains("RT_USERNAME")).Value ?? "NotSetInSender";
            }
            catch (Exception ex)
            {
                Log("Error reading Returns Technology sender settings. Error: " + ex.Message + " Error Source: " + ex.Source);
            }
            return returnValue;

        }
        /// <summary>
        /// checks for the production flag
        /// </summary>
        /// <returns> true for proudction mode, false for test mode</returns>
        bool IsProduction()
        {
            bool returnValue = false;
            // Only the first line of RTBatch.TXT in the settings folder is read.
            string Filepath = Paths.SettingsPath + "\\RTBatch.TXT"; ;
            try
            {
                if (!System.IO.File.Exists(Filepath))
                {
                    return false;
                }
                string str = "";
                using (var txtReader = new System.IO.StreamReader(Filepath))
                {
                    str = txtReader.ReadLine();
                }
                if (str != "")
                {
                    // ToUpper makes the match case-insensitive, but nothing is trimmed: production
                    // gives true, while PRODUCTION followed by a space, or any other text, gives
                    // false.
                    returnValue = (str.ToUpper() == "PRODUCTION") ? true : false;
                }
            }
            catch (Exception)
            {
            }
            return returnValue;
        } //End Function IsProduction
        
        /// <summary>
        /// Publishes one transaction record through the event aggregator with a fixed source label,
        /// an empty server, the module name, a count of 1 and reporting enabled.
        /// UploadReturnRequest calls it once for the request and once for the reply.
        /// </summary>
        internal void TransEditLogging(string transaction, TransacationType transactionType = TransacationType.Request, ReportingServiceData reportData = null)
        {
            TransactionEventArgs eventArgs = new TransactionEventArgs()
            {
                TransacationSource = "WSDL",
                Transacation = transaction,
                TransacationType = transactionType,
                Server = string.Empty

            };
            // ReportingServiceData is filled in without being created here, so
            // TransactionEventArgs must provide an instance.
            eventArgs.ReportingServiceData.ModuleName = "Returns Technology Upload"; //Add Service Category Key as ModuleName
            eventArgs.ReportingServiceData.Count = 1;
            eventArgs.ReportingServiceData.IsEnabled = true;
            _EventAggregator.GetEvent<TransacationSentReceivedEvent>().Publish(eventArgs);
        }

        private void Log(string msg)
        {
            // Every message from this service is filed under the module's display name, at high
            // priority and with Verbose trace type.
            _Logger.Log(msg, Models.ModuleName.Name, Priority.High, 0, TraceEventType.Verbose);
        }

        /// <summary>
        /// Appends one comma-separated row for the failed item to a daily file in the logging
        /// folder, writing a header first when the folder or file is new. It then posts a
        /// notification naming the file. Any exception inside is caught and the method simply
        /// returns.
        /// </summary>
        private void SaveUploadErrors(ReturnsTechnologyUploadItem item, string message)
        {
            try
            {
                // Path
                string folder = Paths.LoggingPath; // \Logs\Terminal1252
                // Check if directory exist
                bool IsNewFile = false;
                // A folder created now cannot hold the file yet, so the header is needed too.
                if (!System.IO.Directory.Exists(folder)) // \Logs\Terminal1252
                {
                    System.IO.Directory.CreateDirectory(folder);
                    IsNewFile = true;
                }

                // Write to file  // \Logs\Terminal1252\ReturnsTechnologyError_date.text
                string sUploadPathFile = "ReturnsTechnologyErrors_" + DateTime.Now.Date.ToString("yyyyMMdd") + ".txt";
                // The file name carries today's local date as eight digits, year first, so each
                // day starts a new file with its own header.
                if (!System.IO.File.Exists(folder + "\\" + sUploadPathFile))
                {
                    IsNewFile = true;
                }

                // Opened with append set to true, so each failure adds a row instead of replacing
                // the file.
                using (System.IO.StreamWriter output = new System.IO.StreamWriter(folder + "\\" + sUploadPathFile, true))
                {
                    // Add Header if new file
                    if (IsNewFile)
                    {
                        string sHeader = "Description,"; //addded this becuase the line below if error and the description was null then there would be
                                                         // a delimina error acrros the board - so it will always export all fields
                        sHeader += "Name,";
                        sHeader += "SKU,";
                        sHeader += "UPC,";
                        sHeader += "Error";
                        output.WriteLine(sHeader);
                    }

                    // Concatenating a null field yields empty text, so each row keeps the header's
                    // five columns.
                    string sEntry = item.item.dscription + ",";
                    sEntry += item.item.name + ",";
                    sEntry += item.item.sku + ",";
                    sEntry += item.item.upc + ",";
                    sEntry += message;

                    // Write into the Adjustments File
                    output.WriteLine(sEntry);

                    // Close file
                    output.Close();
                    output.Dispose();
                }
              
                // Published only after the row is written; an earlier exception skips it.
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new Client.Infrastructure.Events.NotificationAreaPayload {
                    ReadMoreText = "Processing errors written to: " + folder + "\\" + sUploadPathFile,
                    ReadMoreTextTitle = "Processing Error",
                    Text = "Processing Error" });
            }
            catch (Exception ex)
            {
                string s2 = ex.Message;
            }

        }
    }
}
