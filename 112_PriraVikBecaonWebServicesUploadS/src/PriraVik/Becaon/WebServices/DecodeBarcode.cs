/*
 * Sends one barcode to the upload-scan web service as a type "90" scan and turns the reply's
 * notifications into a DecodedBarcodeReply. Decode checks the barcode and the current sender, then
 * builds credentials from the sender's account. It sets up an HTTPS client carrying the logging
 * endpoint behavior and the optional proxy, size and timeout settings, and makes the call. A
 * failed call becomes a synthetic FAILURE reply; other errors inside the main try become FAILURE
 * messages on the response rather than exceptions. When req.LoggingEnabled is set, the request
 * (with its credentials cleared) and the reply are serialized to XML files named after the
 * barcode.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;
using System.ServiceModel;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Events;

using PriraVik.Becaon.WebServices.UploadScan;
using UploadScanRequest = PriraVik.Becaon.WebServices.UploadScan.UploadScanRequest;

namespace PriraVik.Becaon.WebServices
{
    public class DecodeBarcode : IDecodeBarcodeRequest
    {
        /// <summary>
        /// Reference to the global event aggregator object
        /// </summary>
        private IEventAggregator _EventAggregator = null;

        /// <summary>
        /// reference to the unity contianer
        /// </summary>
        private IUnityContainer _Container;

        /// <summary>
        /// Reference to any type of logger that implements the ILogger interface within the Unity container
        /// </summary>
        private ILogger _Logger = null;

        /// <summary>
        /// Reference to any current security object that implements IUserSecurityPermissions, used typically for 
        /// security purposes.
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Reference to the Web Service Settings
        /// </summary>
        private WSSettings _WebServiceSettings;

        /// <summary>
        /// The settings field is read from the container through WebServiceSettings.GetSettings. If
        /// that returns null, Decode skips all binding adjustments.
        /// </summary>
        public DecodeBarcode(IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry, WSSettings webServiceSettings)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _WebServiceSettings = WebServiceSettings.GetSettings(_Container);
        }

        /// <summary>
        /// Returns the text between the first "&lt;ns0:tag&gt;" and the first "&lt;/ns0:tag&gt;".
        /// Example: tag "x" and input "&lt;ns0:x&gt;ab&lt;/ns0:x&gt;" give StartIndex 7, EndIndex 9
        /// and the result "ab". Null input, or a missing end tag (negative length), throws inside
        /// the try and yields "".
        /// </summary>
        private string GetTaggedField(string tag, string input)
        {
            string Result = "";

            try
            {
                string StartTag = "<ns0:" + tag + ">";
                string EndTag = "</ns0:" + tag + ">";

                if (input.Contains(StartTag))
                {
                    int StartIndex = input.IndexOf(StartTag) + StartTag.Length;
                    int EndIndex = input.IndexOf(EndTag);

                    Result = input.Substring(StartIndex, EndIndex - StartIndex);
                }
            }
            catch (Exception ex)
            {
            }

            return Result;
        }

        #region IDecodeBarcodeRequest Members

        /// <summary>
        /// The result carries either the parsed reply or a FAILURE message; the caller has to
        /// inspect HighestSeverity and Message.
        /// </summary>
        public DecodedBarcodeReply Decode(DecodeBarcodeRequest req)
        {
            // Setup repsonse
            DecodedBarcodeReply Response = new DecodedBarcodeReply();

            // Setup trans time logging object
            TransactionProcessingTimePayload timePayload = new TransactionProcessingTimePayload();
            var localeService = _Container.Resolve<ILocaleService>();
            // Created up front so the XML logging at the end always has a reply object, even when
            // validation fails before the call.
            var UploadScanResponse = new UploadScanResponse();

            // Request
            var UploadScanRequest = new UploadScanRequest();

            try
            {
                // Any trimmed barcode of 20 or more characters passes; a 19-character barcode is
                // rejected here before any network work.
                if (string.IsNullOrEmpty(req.ASTRABarcode) || req.ASTRABarcode.Trim().Length < 20) throw new Exception("Decode Astra only works for 32/34 digit barcodes.");
                var Sender = _Container.Resolve<ICurrentSender>();
                
                // The sender needs a web-services meter with a non-blank account. Otherwise Decode
                // fails before the account lookup.
                if (Sender.CurrentSender == null || Sender.CurrentSender.WebServicesMeter == null ||
                   string.IsNullOrWhiteSpace(Sender.CurrentSender.WebServicesMeter.Account))
                {
                    throw new Exception("Current sender is not web services enabled.  Please select a WS meter for this sender in the sender database.");
                }

                // Credentials and the endpoint come from the account found by the sender's
                // AccountNumber.
                var Act = PriraVik.Client.Infrastructure.Transaction.WebServices.GetAccount(_Container, Sender.CurrentSender.AccountNumber);

                // The request always declares version 1.1.0.
                var Version = new PriraVik.Becaon.WebServices.UploadScan.VersionId();
                Version.Major = 1;
                Version.Intermediate = 1;
                Version.Minor = 0;
                UploadScanRequest.Version = Version;

                // Both credential pairs come from the account. They are cleared from this object
                // before it is written to the log file.
                UploadScanRequest.WebAuthenticationDetail = new PriraVik.Becaon.WebServices.UploadScan.WebAuthenticationDetail();
                UploadScanRequest.WebAuthenticationDetail.CspCredential = new PriraVik.Becaon.WebServices.UploadScan.WebAuthenticationCredential();
                UploadScanRequest.WebAuthenticationDetail.CspCredential.Key = Act.CSPKey;
                UploadScanRequest.WebAuthenticationDetail.CspCredential.Password = Act.CSPPassword;
                UploadScanRequest.WebAuthenticationDetail.UserCredential = new PriraVik.Becaon.WebServices.UploadScan.WebAuthenticationCredential();
                UploadScanRequest.WebAuthenticationDetail.UserCredential.Key = Act.UserKey;
                UploadScanRequest.WebAuthenticationDetail.UserCredential.Password = Act.UserPassword;
                
                var MasterListRequest = new System.Collections.Generic.List<MasterList>();
                var ItemScan = new MasterList();

                // The track date is written as eight digits (year, month, day). The begin and end
                // times are separate reads of the local clock as four-digit 24-hour hour-minute,
                // so they can differ if a minute boundary falls between them.
                ItemScan.tracktype = "90";
                ItemScan.deviceid = req.DeviceID;
                ItemScan.trackdate = req.TrackDate.ToString("yyyyMMdd");
                ItemScan.tracklocationcode = req.LocationCode;
                ItemScan.employeenumber = req.EmployeeID;
                ItemScan.trackbeginfunctiontime = DateTime.Now.ToString("HHmm");
                ItemScan.trackendfunctiontime = DateTime.Now.ToString("HHmm");
                ItemScan.comments = req.Comments;
                ItemScan.trackitemnumber = req.ASTRABarcode;
                MasterListRequest.Add(ItemScan);

                UploadScanRequest.MasterList = MasterListRequest.ToArray();

                EndpointAddress endpoint = new EndpointAddress(Act.Endpoint.Uri);
                // BasicHttpsBinding accepts only https endpoint addresses.
                UploadScanPortTypeClient client = new UploadScanPortTypeClient(new System.ServiceModel.BasicHttpsBinding(), endpoint);

                // The behavior has to be added before the first call, because WCF applies client
                // behaviors when the channel factory opens.
                client.ChannelFactory.Endpoint.EndpointBehaviors.Add(new SimpleEndpointBehavior(_Logger));

                if (_WebServiceSettings != null)
                {
                    if (_WebServiceSettings.ProxyEnabled)
                    {
                        BasicHttpsBinding BindingHttps = (client.Endpoint.Binding as System.ServiceModel.BasicHttpsBinding);
                        BindingHttps.UseDefaultWebProxy = true;
                        // This replaces the process-wide default proxy, so any other code relying
                        // on WebRequest.DefaultWebProxy picks it up too.
                        WebRequest.DefaultWebProxy = _WebServiceSettings.Proxy;
                    }

                    var BindingB = (System.ServiceModel.BasicHttpsBinding)client.Endpoint.Binding;
                    // A MaxLength of zero or less keeps the binding's default maximum. The receive
                    // timeout is always taken from the settings.
                    if(_WebServiceSettings.MaxLength > 0)
                        BindingB.MaxReceivedMessageSize = (long)_WebServiceSettings.MaxLength;
                    BindingB.ReceiveTimeout = _WebServiceSettings.RecieveTimeOut;
                }

                // Records the outgoing request as a CallbacksOut transaction before the service is
                // called.
                LogTransacation.Log(TransacationType.CallbacksOut, _Logger, _EventAggregator, UploadScanRequest, "Web Services",
                    "Beacon", client.Endpoint.Address.ToString());


                timePayload.Engine = "Web Services";
                timePayload.Gateway = Act.EndPointAddress;
                timePayload.TransactionName = "Upload Scan";
                // StartTime and EndTime bracket only the service call itself.
                timePayload.StartTime = DateTime.Now;

                try
                {
                    // Any exception from the call is turned into a reply with code "RR" and
                    // FAILURE severity. The mapping below therefore handles transport errors like
                    // a failure notification from the service.
                    UploadScanResponse = client.uploadScan(UploadScanRequest);
                }
                catch (Exception e)
                {
                    // create fake response wrapping the error
                    UploadScanResponse = new UploadScanResponse();
                    UploadScanResponse.HighestSeverity = NotificationSeverityType.FAILURE;
                    var Notification = new PriraVik.Becaon.WebServices.UploadScan.Notification();
                    Notification.Code = "RR";
                    Notification.LocalizedMessage = "Error with web services: " + e.Message;
                    Notification.Message = Notification.LocalizedMessage;
                    Notification.Severity = NotificationSeverityType.FAILURE;
                    Notification.Source = "ProcessScan WS Layer";

                    UploadScanResponse.Notifications = new PriraVik.Becaon.WebServices.UploadScan.Notification[] { Notification };
                }

                timePayload.EndTime = DateTime.Now;

                try
                {
                    Response.HighestSeverity = parseSeverity(UploadScanResponse.HighestSeverity);
                    Response.Message = new System.Collections.Generic.List<Messages>();
                    if (UploadScanResponse.Notifications != null)
                    {
                        // Each notification becomes one Messages entry. If several notifications
                        // carry the same parameter id, the last one's value wins on the response.
                        foreach (var No in UploadScanResponse.Notifications)
                        {
                            Messages msg = new Messages();
                            msg.Fields = new System.Collections.Generic.List<NotificationField>();
                            msg.Severity = parseSeverity(No.Severity);
                            if (No.Message != null) msg.Message = No.Message;
                            if (No.Code != null) msg.MessageCode = No.Code;
                            if (No.Source != null) msg.Source = No.Source;
                            if (No.LocalizedMessage != null) No.LocalizedMessage = No.LocalizedMessage;

                            if (No != null && No.MessageParameters != null)
                            {
                                foreach (var np in No.MessageParameters)
                                {
                                    switch (np.Id)
                                    {
                                        case "AWB Number": 
                                            Response.AirWayBillNumber = np.Value;
                                            break;
                                        case "Scan Type": 
                                            Response.ScanType = np.Value;
                                            break;
                                        case "Device ID": 
                                            Response.DeviceID = np.Value;
                                            break;
                                        // This id is matched only to be ignored. Ids not listed
                                        // fall through the switch and reach the response only as
                                        // Fields.
                                        case "referentialData-priravik": break;
                                        case "barcode":
                                            Response.Barcode = np.Value;
                                            break;
                                        case "baseService":
                                            Response.BaseServiceCode = np.Value;
                                            break;
                                        case "packageType":
                                            Response.PackageTypeCode = np.Value;
                                            break;
                                        case "formId":
                                            Response.FormID = np.Value;
                                            break;
                                        case "trackingNbr":
                                            Response.TrackingNumber = np.Value;
                                            break;
                                        case "deliveryHandlingCd":
                                            Response.DeliveryHandlingCode = np.Value;
                                            break;
                                        case "specialHandlingCd":
                                            Response.SpecialDeliveryCode = np.Value;
                                            break;
                                        case "routing":
                                            Response.Routing = np.Value;
                                            break;
                                        case "destAirport":
                                            Response.DestinationAirport = np.Value;
                                            break;
                                        case "destCountry":
                                            Response.DestinationCountry = np.Value;
                                            break;
                                        case "originCountry":
                                            Response.OriginCountry = np.Value;
                                            break;
                                        case "movementDays":
                                            int days = 0;
                                            // A non-numeric or missing value leaves days at 0.
                                            int.TryParse(np.Value, out days);
                                            Response.NumberOfDaysInMovement = days;
                                            break;
                                        case "cleanPostal":
                                            Response.CleanedPostalCode = np.Value;
                                            break;
                                        case "destPostal":
                                            Response.DestinationPostalCode = np.Value;
                                            break;
                                    }
                                }
                            }


                            if (No.MessageParameters != null)
                            {
                                foreach (var np in No.MessageParameters)
                                {
                                    // Every parameter, known or not, is copied as an ID/Value
                                    // field on this message.
                                    msg.Fields.Add(new NotificationField()
                                    {
                                        ID = np.Id,
                                        Value = np.Value
                                    });
                                }
                            }

                            // Notifications whose Message text is already present are dropped.
                            // Example: two notifications both reading "Success" produce one entry.
                            // The dropped one's parameters have still updated the response above.
                            if (Response.Message.Count(k => k.Message == msg.Message) < 1)
                                Response.Message.Add(msg);
                        }
                    }
                }
                catch (Exception errext)
                {
                    // Fields already mapped are kept; one ERROR message is appended and the parsed
                    // HighestSeverity stays as it was.
                    Response.Message.Add(
                      new Messages()
                      {
                          Severity = SeverityType.ERROR,
                          Message = "Error parsing reply: " + errext.Message

                      });
                }

                // Records the reply, real or synthetic, as a CallbacksIn transaction.
                LogTransacation.Log(TransacationType.CallbacksIn, _Logger, _EventAggregator, UploadScanResponse, "Web Services",
                    "Beacon", client.Endpoint.Address.ToString());
            }
            catch (Exception e)
            {

                string err = "";

                // Deserialization failures get a fixed text. Any other error carries the
                // exception's own message.
                if (e.Message.Contains("Error in deserializing"))
                {
                    err = "Web Service Error. deserializing error.  Your request is probably bad!!";
                }
                else
                {
                    err = "Web Service Error: " + e.Message.ToString();
                }



                // Message is still null when the failure came before the reply mapping created the
                // list.
                if (Response.Message == null)
                    Response.Message = new System.Collections.Generic.List<Messages>();

                // This overrides any severity already parsed from the reply.
                Response.HighestSeverity = SeverityType.FAILURE;

                Response.Message.Add(new Messages()
                {
                    Severity = SeverityType.FAILURE,
                    Message = err
                });


            }

            // Log priravik and beacon object
            if (req.LoggingEnabled)
            {
                // Exceptions here are swallowed, so file logging never changes the returned
                // response.
                try
                {
                    if (!Directory.Exists(req.LoggingPath))
                        Directory.CreateDirectory(req.LoggingPath);

                    // The trailing backslash is written back onto req.LoggingPath, so the caller's
                    // request object is changed.
                    if (!req.LoggingPath.EndsWith(@"\"))
                        req.LoggingPath = req.LoggingPath + @"\";

                    // Example: path "logs\" and barcode "ABC" give "logs\ABC_IN.XML" and
                    // "logs\ABC_OUT.XML".
                    string InFile = req.LoggingPath + req.ASTRABarcode + "_IN.XML";
                    string OutFile = req.LoggingPath + req.ASTRABarcode + "_OUT.XML";

                    // A barcode whose resolved path leaves the log folder, for example through
                    // "..\" segments, throws here. Nothing is written, but the folder has already
                    // been created.
                    if (!IsInFolder(req.LoggingPath, InFile) || !IsInFolder(req.LoggingPath, OutFile))
                        throw new InvalidOperationException("Barcode is not a valid log file name.");

                    // Files from an earlier run with the same barcode are replaced.
                    if (File.Exists(InFile)) File.Delete(InFile);
                    if (File.Exists(OutFile)) File.Delete(OutFile);

                    if (UploadScanRequest != null)
                    {
                        // Clearing the credentials changes the request object itself, after it has
                        // been sent and logged.
                        UploadScanRequest.WebAuthenticationDetail = null;
                        using (StreamWriter writer = new StreamWriter(InFile))
                        {
                            XmlSerializer xsz = new XmlSerializer(UploadScanRequest.GetType());
                            xsz.Serialize(writer, UploadScanRequest);
                        }
                    }

                    if (UploadScanResponse != null)
                    {
                        using (StreamWriter writer = new StreamWriter(OutFile))
                        {
                            XmlSerializer xsz = new XmlSerializer(UploadScanResponse.GetType());
                            xsz.Serialize(writer, UploadScanResponse);
                        }
                    }
                }
                catch (Exception e)
                { }
            }

            return Response;
        }

        #endregion

        /// <summary>
        /// Resolves both paths and checks that the file lies under the folder, ignoring case. The
        /// trailing separator matters: "C:\logs" becomes "C:\logs\", so "C:\logs2\a.xml" does not
        /// match.
        /// </summary>
        private static bool IsInFolder(string folder, string file)
        {
            string FullFolder = Path.GetFullPath(folder);
            if (!FullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                FullFolder = FullFolder + Path.DirectorySeparatorChar;

            return Path.GetFullPath(file).StartsWith(FullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Maps the service's severity onto the client's enum. Any value not listed maps to NOTE.
        /// </summary>
        private SeverityType parseSeverity(NotificationSeverityType u)
        {
            switch (u)
            {
                case NotificationSeverityType.ERROR: return SeverityType.ERROR;
                case NotificationSeverityType.FAILURE: return SeverityType.FAILURE;
                case NotificationSeverityType.NOTE: return SeverityType.NOTE;
                case NotificationSeverityType.SUCCESS: return SeverityType.SUCCESS;
                case NotificationSeverityType.WARNING: return SeverityType.WARNING;
                default: return SeverityType.NOTE;
            }
        }
   }
}
