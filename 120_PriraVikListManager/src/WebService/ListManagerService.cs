/*
 * Sends reference maintenance requests to a remote preference-and-privileges SOAP service. Each
 * request either upserts a reference with its selected reference types or deletes one by ID. Each
 * public call builds a full ReferenceMaintenanceRequest from the current sender's account, company
 * ID and UUID, and sends it through a freshly configured client. FAILURE or ERROR notifications,
 * or any exception, are folded into the returned ListManagerData and never thrown to the caller.
 * Failures are logged, appended to a daily error file and announced through the event aggregator.
 * The request, with its credentials stripped, and the reply are published as transaction events.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.ListManager.WebServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Channels;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.ListManager.WebServices.PrefAndPrivWS;
using PriraVik.Client.Infrastructure.Settings;
using System.ServiceModel;
using PriraVik.LargeBatch.BusinessObjects.Services;
using PriraVik.LargeBatch.BusinessObjects.SALM;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Security;
using Localization = PriraVik.ListManager.WebServices.PrefAndPrivWS.Localization;
using WebServiceSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings;

namespace PriraVik.ListManager.WebService
{
    public class ListManagerService : IListManagerService
    {
        //List Manager Web Service Settings
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Read once in the constructor and possibly null; when it is null, configuredEndPoint
        /// leaves the binding at its defaults.
        /// </summary>
        readonly WSSettings _WebServiceSettings;
        /// <summary>
        /// Resolved once, but SAUID, CompanyID and Account read CurrentSender through it on every
        /// access, so they reflect whichever sender is current at call time.
        /// </summary>
        readonly ICurrentSender _CurrentSender;

        public ListManagerService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _WebServiceSettings = WebServiceSettings.GetSettings(_Container);
            _CurrentSender = _Container.Resolve<ICurrentSender>();
            
        }
        /// <summary>
        /// Takes the first extended-information entry whose key contains "SALM_UUID" as a
        /// substring, not an exact match, and falls back to "NotSetInSender" when that entry's
        /// Value is null.
        /// </summary>
        private string SAUID
        {
            get
            {
                var SULM_Information = _CurrentSender.CurrentSender.SenderExtendedInformation;
                return SULM_Information.FirstOrDefault(k => k.Key.Contains("SALM_UUID")).Value ?? "NotSetInSender";
            }
        }
        /// <summary>
        /// Same lookup as SAUID but for keys containing "SALM_CUSTID"; the fallback text is sent to
        /// the service as the company ID rather than stopping the call.
        /// </summary>
        private string CompanyID
        {
            get
            {
                var SULM_Information = _CurrentSender.CurrentSender.SenderExtendedInformation;
                return SULM_Information.FirstOrDefault(k => k.Key.Contains("SALM_CUSTID")).Value ?? "NotSetInSender";
            }
        }
        /// <summary>
        /// Looks the account up again on every read, so UploadReference and DeleteReference copy it
        /// into a local, while configuredEndPoint performs its own separate lookup for the endpoint
        /// URI.
        /// </summary>
        private WebServicesAccount Account
        {
            get
            {
                var AccountNumber = _CurrentSender.CurrentSender.AccountNumber;
                return PriraVik.Client.Infrastructure.Transaction.WebServices.GetAccount(_Container, AccountNumber);
            }
        }
        /// <summary>
        /// Returns ListManagerData whose ErrorFlag, ErrorMessage and ErrorCode describe any
        /// failure; the reference passed in is echoed back unchanged.
        /// </summary>
        public ListManagerData UploadReference(PriraVik.LargeBatch.BusinessObjects.SALM.Reference reference) 
        {
            //Make Sure we are using SSL when connecting to the Web Services
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            //Services to call
            ListManagerData returnlistData = new ListManagerData();
            // Created before the try block so the logging after it always has a reply object to
            // serialize, even when the call throws before the service answers.
            ReferenceMaintenanceReply reply_referenceMaintenance = new ReferenceMaintenanceReply();
            ReferenceMaintenanceRequest request_referenceMaintenance = new ReferenceMaintenanceRequest();
            
            // SaveListManagerErrors writes this Reference's fields into the error file, so it must
            // be attached before anything can fail.
            returnlistData.Reference = reference;
           

            Log("Begin ListManagerService.UploadReference");
            try
            {
                var account = Account;

                // Build a request object
                request_referenceMaintenance.WebAuthenticationDetail = new WebAuthenticationDetail();
                // The user credential and parent credential are both taken from the account;
                // SerializeWithoutCredentials removes this whole block before the request is
                // logged.
                request_referenceMaintenance.WebAuthenticationDetail.UserCredential = new WebAuthenticationCredential();
                request_referenceMaintenance.WebAuthenticationDetail.UserCredential.Key = account.UserKey;
                request_referenceMaintenance.WebAuthenticationDetail.UserCredential.Password = account.UserPassword;
                request_referenceMaintenance.WebAuthenticationDetail.ParentCredential = new WebAuthenticationCredential();
                request_referenceMaintenance.WebAuthenticationDetail.ParentCredential.Key = account.CSPKey;
                request_referenceMaintenance.WebAuthenticationDetail.ParentCredential.Password = account.CSPPassword;

                //Account Number and Meter
                ClientDetail clientDetail = new ClientDetail();
                clientDetail.AccountNumber = account.AccountNumber;
                clientDetail.MeterNumber = account.Meter;
                clientDetail.Region = ExpressRegionCode.US;

                // Localization
                clientDetail.Localization = new Localization();
                clientDetail.Localization.LanguageCode = "EN";
                clientDetail.Localization.LocaleCode = "EN";

                request_referenceMaintenance.ClientDetail = clientDetail;
                request_referenceMaintenance.CompanyId = CompanyID;
                
                // The sender's UUID is passed as the request context's alternate identifier.
                AlternateIdentifierType sauid = new AlternateIdentifierType();
                sauid.Type = AlternateIdentifierEnumType.UUID;
                sauid.Value = SAUID;

                RequestContextType requestContext = new RequestContextType();
                requestContext.Item = sauid;
                requestContext.ClientTransactionId = "6435436";
                requestContext.OriginSourceId = "123456";
                requestContext.BatchTransactionId = "4232323";
                // In XmlSerializer, TraceSpecified must be true for Trace to be written at all, so
                // false is sent explicitly rather than omitted.
                requestContext.TraceSpecified = true;
                requestContext.Trace = false;
                request_referenceMaintenance.RequestContext = requestContext;

                // TransactionDetail
                TransactionDetail transactionDetail = new TransactionDetail();
                transactionDetail.CustomerTransactionId = "SALM321";

                // Localization
                transactionDetail.Localization = new Localization();
                transactionDetail.Localization.LanguageCode = "EN";
                transactionDetail.Localization.LocaleCode = "EN";

                request_referenceMaintenance.TransactionDetail = transactionDetail;

                request_referenceMaintenance.Version = new VersionId();
                request_referenceMaintenance.Version.ServiceId = "epp";
                request_referenceMaintenance.Version.Major = 1;
                request_referenceMaintenance.Version.Minor = 0;
                request_referenceMaintenance.Version.Intermediate = 0;

                // This is used for references - Upsert
                //UPSERT REFERENCE
                System.Collections.Generic.List<ReferenceType> refTypeList = new System.Collections.Generic.List<ReferenceType>();
                // Adds one ReferenceType per true flag, in the fixed order invoice, your
                // reference, department, purchase order; for example, InvoiceNumber and PONumber
                // true gives [INVOICE_NUMBER, PURCHASE_ORDER_NUMBER], and all false sends an empty
                // array.
                if (reference.InvoiceNumber)
                {
                    ReferenceType refTypeNew1 = new ReferenceType();
                    refTypeNew1.Name = "INVOICE_NUMBER";
                    refTypeNew1.OpCo = new string[] { "FX" };
                    refTypeList.Add(refTypeNew1);
                }
                if (reference.YourReference)
                {
                    ReferenceType refTypeNew1 = new ReferenceType();
                    refTypeNew1.Name = "YOUR_REFERENCE";
                    refTypeNew1.OpCo = new string[] { "FX" };
                    refTypeList.Add(refTypeNew1);
                }

                if (reference.DeptNumber)
                {
                    ReferenceType refTypeNew1 = new ReferenceType();
                    refTypeNew1.Name = "DEPARTMENT_NUMBER";
                    refTypeNew1.OpCo = new string[] { "FX" };
                    refTypeList.Add(refTypeNew1);
                }

                if (reference.PONumber)
                {
                    ReferenceType refTypeNew1 = new ReferenceType();
                    refTypeNew1.Name = "PURCHASE_ORDER_NUMBER";
                    refTypeNew1.OpCo = new string[] { "FX" };
                    refTypeList.Add(refTypeNew1);
                }

                PriraVik.ListManager.WebServices.PrefAndPrivWS.Reference reference_1 = new PriraVik.ListManager.WebServices.PrefAndPrivWS.Reference();
                reference_1.Description = reference.ReferenceDescription;
                reference_1.Id = reference.ReferenceID;

                //Have to set it to array
                reference_1.Type = refTypeList.ToArray();

                // The upsert wrapper tells the service to create or update the reference under its
                // Id.
                UpsertType upsertType_1 = new UpsertType();
                upsertType_1.Reference = reference_1;

                //Set it to array
                request_referenceMaintenance.Item = new ItemType[1];
                // The request carries exactly one operation, wrapped in a single ItemType.
                request_referenceMaintenance.Item[0] = new ItemType();
                request_referenceMaintenance.Item[0].Item = upsertType_1;

                //Call Web API
                PreferenceAndPrivilegesPortTypeClient port_referenceMaintenance = configuredEndPoint;
                // configuredEndPoint builds a new client for this call, reading the account again
                // for its URI.
                reply_referenceMaintenance = port_referenceMaintenance.referenceMaintenance(request_referenceMaintenance);

                // Each FAILURE or ERROR notification sets the flag and appends its message with no
                // separator, while the code keeps only the last one: errors "A" (code 1) then "B"
                // (code 2) give "AB" and 2. A null Notifications collection throws here and is
                // handled by the catch below.
                foreach (var reply in reply_referenceMaintenance.Notifications)
                {
                    if (reply.Severity == NotificationSeverityType.FAILURE || reply.Severity == NotificationSeverityType.ERROR)
                    {
                        returnlistData.ErrorFlag = true;
                        returnlistData.ErrorMessage = returnlistData.ErrorMessage + reply.Message;
                        returnlistData.ErrorCode = reply.Code;
                    }
                }

                // Service-reported errors are recorded only after every notification has been
                // read, so the log line and file line hold the combined message.
                if (returnlistData.ErrorFlag)
                {
                    Log("Error Uploading Reference. Error: " + returnlistData.ErrorMessage + " Error Code: " + returnlistData.ErrorCode);
                    SaveListManagerErrors(returnlistData, "U");
                }
            }
            catch (Exception ex)
            {
                // ErrorCode holds the exception's Source, so callers see either a service
                // notification code or an exception source in the same field.
                returnlistData.ErrorFlag = true;
                returnlistData.ErrorMessage = ex.Message;
                returnlistData.ErrorCode = ex.Source;
                Log("Error Uploading Reference. Error: " + ex.Message + " Error Source: " + ex.Source);
                SaveListManagerErrors(returnlistData, "U");

            }

            // Runs after both success and failure, so every upload publishes a send event with the
            // credential-free request and a receive event with the reply. The reply is still empty
            // when the call threw.
            TransEditLogging(SerializeWithoutCredentials(request_referenceMaintenance));
            TransEditLogging(SerializationHelper.SerializeObject(reply_referenceMaintenance), PriraVik.Client.Infrastructure.Events.TransacationType.Receive);

            return returnlistData;
        }
        /// <summary>
        /// Builds a new client over BasicHttpsBinding on each read, pointed at the current
        /// account's endpoint.
        /// </summary>
        private PreferenceAndPrivilegesPortTypeClient configuredEndPoint
        {
            get
            {
                var endPoint = new EndpointAddress(Account.Endpoint.Uri);
                var listmanagerService = new PreferenceAndPrivilegesPortTypeClient(new BasicHttpsBinding(), endPoint);
                if (_WebServiceSettings != null)
                {
                    // Setting WebRequest.DefaultWebProxy is process-wide, so it also affects other
                    // HTTP traffic in the application.
                    if (_WebServiceSettings.ProxyEnabled)
                    {
                        var binding = listmanagerService.Endpoint.Binding as BasicHttpsBinding;
                        binding.UseDefaultWebProxy = true;
                        System.Net.WebRequest.DefaultWebProxy = _WebServiceSettings.Proxy;
                    }

                    var bind = (BasicHttpsBinding)listmanagerService.Endpoint.Binding;
                    // A MaxLength of zero or less keeps the binding's default message size limit.
                    if(_WebServiceSettings.MaxLength > 0)
                        bind.MaxReceivedMessageSize = _WebServiceSettings.MaxLength;
                    // Unlike MaxLength, the receive timeout is copied whenever settings exist,
                    // with no range check.
                    bind.ReceiveTimeout = _WebServiceSettings.RecieveTimeOut;
                }
                return listmanagerService;
            }
        }

        /// <summary>
        /// Same request shape as UploadReference, except for the request context identifiers and a
        /// DeleteType item carrying only the reference ID; the result is reported the same way.
        /// </summary>
        public ListManagerData DeleteReference(string referenceID)
        {
             //Make Sure we are using SSL when connecting to the Web Services
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            //Services to call
            ListManagerData returnlistData = new ListManagerData();
            ReferenceMaintenanceReply reply_referenceMaintenance = new ReferenceMaintenanceReply();
            ReferenceMaintenanceRequest request_referenceMaintenance = new ReferenceMaintenanceRequest();
            // Only the ID is filled, so a delete error line carries this ID alongside whatever the
            // other Reference fields hold.
            returnlistData.Reference.ReferenceID = referenceID;

            try
            {
                var account = Account;

                // Build a request object
                request_referenceMaintenance.WebAuthenticationDetail = new WebAuthenticationDetail();
                request_referenceMaintenance.WebAuthenticationDetail.UserCredential = new WebAuthenticationCredential();
                request_referenceMaintenance.WebAuthenticationDetail.UserCredential.Key = account.UserKey;
                request_referenceMaintenance.WebAuthenticationDetail.UserCredential.Password = account.UserPassword;
                request_referenceMaintenance.WebAuthenticationDetail.ParentCredential = new WebAuthenticationCredential();
                request_referenceMaintenance.WebAuthenticationDetail.ParentCredential.Key = account.CSPKey;
                request_referenceMaintenance.WebAuthenticationDetail.ParentCredential.Password = account.CSPPassword;

                //Account Number and Meter
                ClientDetail clientDetail = new ClientDetail();
                clientDetail.AccountNumber = account.AccountNumber;
                clientDetail.MeterNumber = account.Meter;
                clientDetail.Region = ExpressRegionCode.US;

                // Localization
                clientDetail.Localization = new Localization();
                clientDetail.Localization.LanguageCode = "EN";
                clientDetail.Localization.LocaleCode = "EN";

                request_referenceMaintenance.ClientDetail = clientDetail;
                request_referenceMaintenance.CompanyId = CompanyID;

                AlternateIdentifierType sauid = new AlternateIdentifierType();
                sauid.Type = AlternateIdentifierEnumType.UUID;
                sauid.Value = SAUID;

                // RequestContext
                RequestContextType requestContext = new RequestContextType();
                requestContext.Item = sauid;
                requestContext.ClientTransactionId = "SALM301";
                requestContext.OriginSourceId = "SALM301";
                requestContext.BatchTransactionId = "SALM301";
                requestContext.TraceSpecified = true;
                requestContext.Trace = false;
                request_referenceMaintenance.RequestContext = requestContext;

                // TransactionDetail
                TransactionDetail transactionDetail = new TransactionDetail();
                transactionDetail.CustomerTransactionId = "SALM301";

                // Localization
                transactionDetail.Localization = new Localization();
                transactionDetail.Localization.LanguageCode = "EN";
                transactionDetail.Localization.LocaleCode = "EN";

                request_referenceMaintenance.TransactionDetail = transactionDetail;

                request_referenceMaintenance.Version = new VersionId();
                request_referenceMaintenance.Version.ServiceId = "epp";
                request_referenceMaintenance.Version.Major = 1;
                request_referenceMaintenance.Version.Minor = 0;
                request_referenceMaintenance.Version.Intermediate = 0;

                // Delete Reference
                DeleteType deleteType_1 = new DeleteType();
                // A delete identifies the reference by ID alone; no types or description are sent.
                deleteType_1.ReferenceId = referenceID;

                request_referenceMaintenance.Item = new ItemType[1];
                request_referenceMaintenance.Item[0] = new ItemType();
                request_referenceMaintenance.Item[0].Item = deleteType_1;

                // Logging sits inside the try here. The request is published just before sending
                // and the reply only on success, so an exception during the call leaves no receive
                // event, and one earlier leaves no event at all.
                TransEditLogging(SerializeWithoutCredentials(request_referenceMaintenance));
                PreferenceAndPrivilegesPortTypeClient port_referenceMaintenance = configuredEndPoint;
                reply_referenceMaintenance = port_referenceMaintenance.referenceMaintenance(request_referenceMaintenance);
                TransEditLogging(SerializationHelper.SerializeObject(reply_referenceMaintenance), PriraVik.Client.Infrastructure.Events.TransacationType.Receive);

                // Same accumulation as in UploadReference: messages concatenated, last code kept.
                foreach (var reply in reply_referenceMaintenance.Notifications)
                {
                    if (reply.Severity == NotificationSeverityType.FAILURE || reply.Severity == NotificationSeverityType.ERROR)
                    {
                        returnlistData.ErrorFlag = true;
                        returnlistData.ErrorMessage = returnlistData.ErrorMessage + reply.Message;
                        returnlistData.ErrorCode = reply.Code;
                    }
                }

                if (returnlistData.ErrorFlag)
                {
                    Log("Error Deleting Reference. Error: " + returnlistData.ErrorMessage + " Error Code: " + returnlistData.ErrorCode);
                    // "D" makes the error file line end in "Delete".
                    SaveListManagerErrors(returnlistData, "D");
                }
            }
            catch (Exception ex)
            {
                returnlistData.ErrorFlag = true;
                returnlistData.ErrorMessage = ex.Message;
                returnlistData.ErrorCode = ex.Source;
                Log("Error Deleting Reference. Error: " + ex.Message + " Error Source: " + ex.Source);
                SaveListManagerErrors(returnlistData, "D");

            }

            return returnlistData;
        }
        /// <summary>
        /// Detaches the authentication block for the duration of serialization so the logged XML
        /// carries no keys or passwords, then puts it back.
        /// </summary>
        private static string SerializeWithoutCredentials(ReferenceMaintenanceRequest request)
        {
            var authentication = request.WebAuthenticationDetail;
            request.WebAuthenticationDetail = null;
            try
            {
                return SerializationHelper.SerializeObject(request);
            }
            finally
            {
                // Restored in finally so the caller's request keeps its credentials even if
                // serialization throws; this matters in DeleteReference, which sends the request
                // after logging it.
                request.WebAuthenticationDetail = authentication;
            }
        }
        /// <summary>
        /// Wraps the serialized XML in a TransactionEventArgs marked as coming from "WS" and
        /// publishes it; transactionType defaults to Send, so callers pass Receive for replies.
        /// </summary>
        internal void TransEditLogging(string transaction, TransacationType transactionType = TransacationType.Send, ReportingServiceData reportData = null)
        {
            var data = new TransactionEventArgs
            {
                TransacationSource = "WS", 
                Transacation = transaction, 
                TransacationType = transactionType, 
                Server = string.Empty
            };
            // Every event from this class is reported under the same module name and source, with
            // a count of one.
            data.ReportingServiceData.ModuleName = "List Manager Upload";
            data.ReportingServiceData.Source = "LM";
            data.ReportingServiceData.Count = 1;
            data.ReportingServiceData.IsEnabled = true;

            // Subscribers to TransacationSentReceivedEvent receive the payload synchronously or
            // asynchronously according to their own subscription, not this call.
            _EventAggregator.GetEvent<TransacationSentReceivedEvent>()
               .Publish(data);

        }
        /// <summary>
        /// Every message goes to the "Ship Admin Web Service" log at High priority, matching
        /// ModuleName.Name.
        /// </summary>
        private void Log(string msg)
        {
            _Logger.Log(msg, "Ship Admin Web Service", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High);
        }
        /// <summary>
        /// Appends one comma-separated line for a failed upload or delete and then raises a
        /// notification-area message. Any failure in either step is caught here, so error recording
        /// never throws back into UploadReference or DeleteReference.
        /// </summary>
        private void SaveListManagerErrors(ListManagerData data, string type)
        {
            try
            {
                string saveFolder = Paths.LoggingPath;
                if (!System.IO.Directory.Exists(saveFolder))
                    System.IO.Directory.CreateDirectory(saveFolder);

                // Only "U" maps to "Upload"; any other code is written as "Delete".
                type = type == "U" ? "Upload" : "Delete";
                // One file per calendar day, named with the yyyyMMdd pattern, so all failures from
                // the same day share a file.
                string filename = "ListManagerErrors_" + DateTime.Now.Date.ToString("yyyyMMdd") + ".txt";
                // The second argument opens the file in append mode, keeping earlier lines from
                // the same day.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(saveFolder + "\\" + filename,true))
                {
                    // Line layout: ID, description, the four flags as True/False in the order your
                    // reference, department, invoice, purchase order, then the error message and
                    // the operation name.
                    string timeStampAndText = data.Reference.ReferenceID + ",";
                    timeStampAndText += data.Reference.ReferenceDescription + ",";
                    timeStampAndText += data.Reference.YourReference.ToString() + ",";
                    timeStampAndText += data.Reference.DeptNumber.ToString() + ",";
                    timeStampAndText += data.Reference.InvoiceNumber.ToString() + ",";
                    timeStampAndText += data.Reference.PONumber.ToString() + ",";
                    timeStampAndText += data.ErrorMessage + ",";
                    timeStampAndText += type;
                    sw.WriteLine(timeStampAndText);
                    sw.Close();
                    sw.Dispose();
                }

                // The user sees a generic "Processing Error" entry whose expanded text points to
                // the logging folder and file name.
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(
                     new NotificationAreaPayload()
                     {
                         ReadMoreText = "Processing errors written to: " + saveFolder + filename,
                         ReadMoreTextTitle = "Processing Error",
                         Text = "Processing Error"
                     });
            }
            catch (Exception ex)
            {
                string logMessage = ex.Message;
            }
        }
    }
}
