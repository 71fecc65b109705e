/*
 * Builds, sends and checks express routing-label requests. ValidateGetRoutingLabelRequest checks
 * an outgoing ExpressLabelRequest and returns readable error strings. GetRoutingLabel wraps the
 * HTTP call made by GetRoutingLabelUnitTest with transaction logging and a processing-time event,
 * and ValidateRoutingLabel checks the returned ExpressLabelResponse. SetUserName and SetPassword
 * must both receive non-blank values before either call method does any work, because the pair
 * forms the Basic authorization header. Each small validator returns a fresh message list that its
 * caller prefixes with context and merges, and some validators rewrite the values they inspect,
 * such as piece dimensions and weight display text.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.WebServices.Utilities;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using PELVAVIO.Shipping.BusinessObjects.Services;
using System.Net.Http;


namespace PELVAVIO.WebServices.ExpressLabel
{
    public class PELVAVIOExpressLabelClient : PELVAVIOClientBase
    {
        /// <summary>
        /// Credentials start empty and stay empty until a setter supplies a non-blank value; both
        /// GetRoutingLabel and GetRoutingLabelUnitTest skip the service call while either one is
        /// blank.
        /// </summary>
        private string _UserName = string.Empty;
        private string _Password = string.Empty;

        #region ctor

        /// <summary>
        /// The transaction logger is built from the same container, logger and aggregator that were
        /// just stored, so those three fields must be assigned before it is created.
        /// </summary>
        public PELVAVIOExpressLabelClient(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            this._Container = container;
            this._Logger = logger;
            this._EventAggregator = eventAggregator;
            this._TransactionLogger = new TransactionLoggingHandler(this._Container, this._Logger, this._EventAggregator);

            // Resolving through TryResolve lets construction succeed even when no shipment-process
            // logger is registered; the field is then left at its default and LogPerformance
            // checks for that.
            this._PELVAVIOServiceLogger = TryResolve<ITNTShipmentProcessLogging>();
        }

        /// <summary>
        /// Swallows every exception from the container and returns default(T), which is null for
        /// interfaces and classes, so callers must treat the result as optional.
        /// </summary>
        private T TryResolve<T>()
        {
            try
            {
                return this._Container.Resolve<T>();
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        #endregion ctor

        #region Log

        /// <summary>
        /// Writes only when a process logger was resolved and the message is non-empty; otherwise
        /// the call does nothing and never throws for a missing logger.
        /// </summary>
        public void LogPerformance(string msg)
        {
            if (_PELVAVIOServiceLogger != null
                 && !String.IsNullOrEmpty(msg))
            {
                _PELVAVIOServiceLogger.LogMessage("WebServices.PELVAVIOExpressLabelClient", msg);
            }
        }
        #endregion Log

        #region Set UserName/Password

        /// <summary>
        /// A null, empty or whitespace value is ignored rather than stored, so calling this with a
        /// blank value keeps any name set earlier.
        /// </summary>
        public void SetUserName(string userName)
        {
            if (!string.IsNullOrWhiteSpace(userName))
            {
                _UserName = userName;
            }
        }

        /// <summary>
        /// Same rule as SetUserName: a blank password leaves the previous value in place instead of
        /// clearing it.
        /// </summary>
        public void SetPassword(string password)
        {
            if (!string.IsNullOrWhiteSpace(password))
            {
                _Password = password;
            }
        }
        #endregion Set UserName/Password

        #region GetRoutingLabel
        
        /// <summary>
        /// This function will call GetRoutingLabel web service method to process the request and
        /// return a ExpressLabelResponse object.
        /// </summary>
        public ExpressLabelResponse GetRoutingLabel(ExpressLabelRequest request, PriraVik.BusinessObjects.Sender sender, ReportingServiceData reportData = null)
        {
            LogPerformance("Start GetRoutingLabel");
            // Stays null when the guard below fails or when an exception is thrown before the
            // service call returns, so callers must handle a null result.
            ExpressLabelResponse expressLabelResponse = null;
            // All four conditions are required; with a null sender or request, or blank
            // credentials, nothing is logged or sent and null is returned.
            if (sender != null && request != null && !string.IsNullOrWhiteSpace(_UserName) && !string.IsNullOrWhiteSpace(_Password))
            {
                #region TransLog

                try
                {

                    // A new GUID per call ties together every transaction-log entry written for
                    // this single request and its response.
                    string transactionGUID = System.Guid.NewGuid().ToString();
                    string transactionName = "GET EL ROUTING LABEL";
                    // The request is serialized once here, and the same XML text is passed to
                    // every before-and-after logging call for this transaction.
                    string requestXML = SerializeObject(request);
                    // Before Transaction
                    _TransactionLogger.BeforeTransactionCreated(transactionName, transactionGUID, request, 0);
                    // Before Transaction 
                    _TransactionLogger.BeforeSendTransaction(transactionName, transactionGUID, request, requestXML, 0);
                    // Log Message
                    _Logger.Log(requestXML, "PELVAVIO WebServices", Priority.Medium, 0, TraceEventType.Information);
                    // After request been sent
                    _TransactionLogger.TransactionSent(requestXML);


                    // The account looked up from the sender's account number only supplies the
                    // gateway address recorded in the performance payload.
                    WebServicesAccount account = PriraVik.Client.Infrastructure.Transaction.WebServices.GetAccount(_Container, sender.AccountNumber);

                    // Measure Transaction Processing time
                    TransactionProcessingTimePayload perf = new TransactionProcessingTimePayload();
                    perf.Engine = "PELVAVIO";
                    perf.Gateway = account.EndPointAddress;
                    perf.TransactionName = "GET EL ROUTING LABEL";

                    // GetRoutingLabelUnitTest performs the actual HTTP post and returns either a
                    // deserialized response or one carrying a broken rule built from an error
                    // reply.
                    expressLabelResponse = GetRoutingLabelUnitTest(request);

                    string responseXML = SerializeObject(expressLabelResponse);

                    // The end time is taken after the response has been serialized, so the
                    // published processing time also covers that serialization.
                    perf.EndTime = DateTime.Now;
                    _EventAggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(perf);


                    

                    // After Transaction
                    _TransactionLogger.AfterSendTransaction(transactionName, transactionGUID, request, requestXML, responseXML, 0);
                    // Logged after AfterSendTransaction so that the raw-XML stage is recorded
                    // before the stage carrying the converted response object.
                    _TransactionLogger.AfterTransactionConvertedToObject(transactionName, transactionGUID, request, requestXML, responseXML, expressLabelResponse, 0);
                    // After Transaction      
                    // Log Message
                    _Logger.Log(responseXML, "PELVAVIO WebServices", Priority.Medium, 0, TraceEventType.Information);
                    // The response entry is the only logging call that receives reportData, so any
                    // reporting data reaches only the response side of the transaction log.
                    _TransactionLogger.TransactionSent(responseXML, TransacationType.Response, reportData);
                    #endregion TransLog
                   
                }
                catch (Exception e)
                {
                    // Any exception from logging, account lookup, the HTTP call or deserialization
                    // ends up here; the method then returns whatever response had been assigned,
                    // which may still be null.
                    HandleException(e);
                }
            }
            LogPerformance("End GetRoutingLabel");
            return expressLabelResponse;
        }

        public ExpressLabelResponse GetRoutingLabelUnitTest(ExpressLabelRequest request)
        {
            LogPerformance("Start GetRoutingLabelUnitTest");
            // Unlike GetRoutingLabel, this method returns an empty non-null response when the
            // request is null or the credentials are blank.
            ExpressLabelResponse expressLabelResponse = new ExpressLabelResponse();

            if (request != null && !string.IsNullOrWhiteSpace(_UserName) && !string.IsNullOrWhiteSpace(_Password))
            {
                // A new HttpClient is created and disposed for every call, and the calls below
                // block on .Result until the post and the body read complete.
                using (var client = new HttpClient())
                {
                    string xmlReq = SerializeObject(request);
                    // Removes every "amp;" in the serialized XML, so an escaped "&amp;" becomes a
                    // bare "&" before the text is posted.
                    if (xmlReq.Contains("amp;"))
                    {
                        xmlReq = xmlReq.Replace("amp;", "");
                    }

                    // The colon-joined pair, for example user "u1" and password "p1" giving
                    // "u1:p1", is the text that is Base64-encoded below.
                    string valueToEncode = string.Format("{0}:{1}", _UserName,_Password);
                    // The Basic credential is the Base64 of "user:password", built with
                    // Encoding.UTF8 bytes.
                    string authorization = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(valueToEncode));

                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", authorization);
                    
                    // StringContent carries the XML text, and its content type is then overwritten
                    // with the form-urlencoded media type.
                    HttpContent content = new StringContent(xmlReq);
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");

                    HttpResponseMessage response = client.PostAsync("https://express.carrier.example/expresslabel/documentation/getlabel", content).Result;

                    // The HTTP status code is not examined; only the body text decides between the
                    // error path and deserialization.
                    string xmlStr = response.Content.ReadAsStringAsync().Result;
                    // The service reports processing errors as plain text starting with "Error"
                    // instead of XML, and that text is parsed by BuildXMLProcessingError.
                    if (xmlStr.StartsWith("Error"))
                    {
                        expressLabelResponse = BuildXMLProcessingError(xmlStr);
                    }
                    else
                    {
                        expressLabelResponse = DeserializeXml<ExpressLabelResponse>(xmlStr);
                    }
                }
            }
            LogPerformance("End GetRoutingLabelUnitTest");
            return expressLabelResponse;
        }

        /// <summary>
        /// Build a ExpressLabelResponse object based on the error message from Web service response.
        /// Error message format: ErrorCode : PieceReference : CustomerReference : ConsignmentNo : ErrorCode Spec
        /// Example: CON187:CUST0001 - PIECE 1:CUST0001:1111111:Piece reference already exists on different consignment.
        /// </summary>
        private ExpressLabelResponse BuildXMLProcessingError(string msg)
        {
            ExpressLabelResponse res = new ExpressLabelResponse();
            res.BrokenRules = new List<BrokenRule>();
            // Splitting on ':' yields the code in part 0 and the four details in parts 1 to 4; any
            // parts after the fifth are dropped, and a message with fewer than five parts throws
            // IndexOutOfRangeException.
            string[] values = msg.Split(':');
            // For the summary example this gives "CUST0001 - PIECE 1 ; CUST0001 ; 1111111 ; Piece
            // reference already exists on different consignment." with ErrorCode "CON187".
            string desc = ModifyElement(values[1]) + " ; " + ModifyElement(values[2]) + " ; " + ModifyElement(values[3]) + " ; " + ModifyElement(values[4]);
            // Exactly one broken rule is produced per error message, and it always uses the key
            // "CON1".
            res.BrokenRules.Add(new BrokenRule() { Key = "CON1", ErrorCode = values[0], ErrorDescription = desc });
            return res;
        }

        /// <summary>
        /// Replace \n by space
        /// </summary>
        private string ModifyElement(string element)
        {
            // Only "\n" is replaced; a "\r" from a CRLF line ending stays in the text.
            return element.Replace("\n", " ");
        }

        /// <summary>
        /// This function will validate the request before calling the service
        /// and return a list of validation error message.
        /// </summary>
        public List<string> ValidateGetRoutingLabelRequest(ExpressLabelRequest request)
        {
            LogPerformance("Start ValidateGetRoutingLabelRequest");
            List<string> errorMsgs = new List<string>();
            // A missing request or an empty consignment list returns a single message at once,
            // without checking anything further.
            if (request == null || request.Consignments == null || request.Consignments.Count <= 0)
            {
                string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_NOROUTINGLABEL_MESSAGE;
                errorMsgs.Add(errorMsg);
                return errorMsgs;
            }
            else if (request.Consignments.Count > 5)
            {
                errorMsgs.Add(PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_MORETHAN5SHIPMENTS_MESSAGE);
                return errorMsgs;
            }

            List<string> temp = new List<string>();
            // Most messages gathered for a consignment are prefixed with its consignment number
            // and "-", for example "C1-" followed by a sender-prefixed field message; the
            // missing-section messages for Sender, Delivery, Product and Account are added without
            // that prefix.
            foreach (PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.Consignment consignment in request.Consignments)
            {
                // A null identity and a blank consignment number both add the same missing-number
                // message.
                if (consignment.ConsignmentIdentity == null
                    || string.IsNullOrWhiteSpace(consignment.ConsignmentIdentity.ConsignmentNumber))
                {
                    errorMsgs.Add(PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_NOCONSIGNMENTNUMBER_MESSAGE);
                }

                // A consignment without an identity has no number to prefix errors with, so all of
                // its other checks are skipped after the message above.
                if (consignment.ConsignmentIdentity == null)
                {
                    continue;
                }

                // CustomerReference is optional, but when present it may be at most 24 characters.
                if (consignment.ConsignmentIdentity != null && !string.IsNullOrWhiteSpace(consignment.ConsignmentIdentity.CustomerReference))
                {
                    temp = ValidateItem(consignment.ConsignmentIdentity.CustomerReference, "CustomerReference", 24);
                    AppendErrorsForConsignment(errorMsgs, temp, consignment.ConsignmentIdentity.ConsignmentNumber);
                }
                // CollectionDateTime is optional and, when present, is checked only for being
                // blank once CDATA markers are removed, with no length or format rule.
                if (!string.IsNullOrWhiteSpace(consignment.CollectionDateTime))
                {
                    temp = ValidateItem(consignment.CollectionDateTime, "CollectionDateTime");
                    AppendErrorsForConsignment(errorMsgs, temp, consignment.ConsignmentIdentity.ConsignmentNumber);
                }


                // The sender address is required and validated with the sender prefix; a missing
                // sender adds the empty message with "Sender" as the field name.
                if (consignment.Sender != null)
                {
                    temp = ValidateContact(consignment.Sender, true);
                    AppendErrorsForConsignment(errorMsgs, temp, consignment.ConsignmentIdentity.ConsignmentNumber);
                }
                else
                {
                    string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_ISEMPTY_MESSAGE;
                    errorMsg = errorMsg.Replace("{PLACEHOLDER1}", "Sender");
                    errorMsgs.Add(errorMsg);
                }

                if (consignment.Delivery != null)
                {
                    temp = ValidateContact(consignment.Delivery, false);
                    AppendErrorsForConsignment(errorMsgs, temp, consignment.ConsignmentIdentity.ConsignmentNumber);
                }
                else
                {
                    string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_ISEMPTY_MESSAGE;
                    errorMsg = errorMsg.Replace("{PLACEHOLDER1}", "Delivery");
                    errorMsgs.Add(errorMsg);
                }

                // DeliveryContact is optional, and no message is added when it is null.
                if (consignment.DeliveryContact != null)
                {
                    temp = ValidateDeliveryContact(consignment.DeliveryContact);
                    AppendErrorsForConsignment(errorMsgs, temp, consignment.ConsignmentIdentity.ConsignmentNumber);
                }

                if (consignment.Product != null)
                {
                    temp = ValidateProduct(consignment.Product);
                    AppendErrorsForConsignment(errorMsgs, temp, consignment.ConsignmentIdentity.ConsignmentNumber);
                }
                else
                {
                    string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_ISEMPTY_MESSAGE;
                    errorMsg = errorMsg.Replace("{PLACEHOLDER1}", "Product");
                    errorMsgs.Add(errorMsg);
                }
                if (consignment.Account != null)
                {
                    temp = ValidateAccount(consignment.Account);
                    AppendErrorsForConsignment(errorMsgs, temp, consignment.ConsignmentIdentity.ConsignmentNumber);
                }
                else
                {
                    string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_ISEMPTY_MESSAGE;
                    errorMsg = errorMsg.Replace("{PLACEHOLDER1}", "Account");
                    errorMsgs.Add(errorMsg);
                }

                //TotalNumberOfPieces
                temp = ValidateItem(consignment.TotalNumberOfPieces, "TotalNumberOfPieces", 3, true);
                AppendErrorsForConsignment(errorMsgs, temp, consignment.ConsignmentIdentity.ConsignmentNumber);

                // At least one piece line is required; otherwise a single no-package message is
                // added and no piece checks run.
                if (consignment.PieceLines == null
                    || !(consignment.PieceLines.Count > 0))
                {
                    errorMsgs.Add(PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_NOPACKAGEINFORMATION_MESSAGE);
                }
                else
                {
                    for (int i = 0; i < consignment.PieceLines.Count; i++)
                    {
                        // Piece lines are numbered from 1 in messages, so a fault in the second
                        // line is reported as "PieceLine 2-…".
                        temp = ValidatePieceLine(consignment.PieceLines[i], i + 1);
                        AppendErrorsForConsignment(errorMsgs, temp, consignment.ConsignmentIdentity.ConsignmentNumber);
                    }
                }
            }
            LogPerformance("End ValidateGetRoutingLabelRequest");
            return errorMsgs;
        }


        /// <summary>
        /// Every delivery-contact field is optional; only non-blank fields are checked, against the
        /// limits of 22 for the name, 50 for the email address and 16 for the telephone number.
        /// </summary>
        private List<string> ValidateDeliveryContact(Contact dc)
        {
            List<string> errorMsgs = new List<string>();
            List<string> temp = new List<string>();
            if (!string.IsNullOrWhiteSpace(dc.Name))
            {
                temp = ValidateItem(dc.Name, "Name", 22);
                AppendErrors(errorMsgs, temp);
            }
            if (!string.IsNullOrWhiteSpace(dc.EmailAddress))
            {
                temp = ValidateItem(dc.EmailAddress, "EmailAddress", 50);
                AppendErrors(errorMsgs, temp);
            }
            if (!string.IsNullOrWhiteSpace(dc.TelephoneNumber))
            {
                temp = ValidateItem(dc.TelephoneNumber, "TelephoneNumber", 16);
                AppendErrors(errorMsgs, temp);
            }

            if (errorMsgs.Count > 0)
            {
                for (int i = 0; i < errorMsgs.Count; i++)
                {
                    // The delivery-contact prefix is added here, before the caller adds the
                    // consignment number, so the number comes first in the final message.
                    errorMsgs[i] = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_DELIVERYCONTACT_PREFIX + errorMsgs[i];
                }
            }
            return errorMsgs;
        }



        /// <summary>
        /// Validates one piece line and rewrites its measurements in place; index is the 1-based
        /// position used in the "PieceLine n-" prefix.
        /// </summary>
        private List<string> ValidatePieceLine(PieceLine pl, int index)
        {
            List<string> errorMsgs = new List<string>();
            List<string> temp = new List<string>();

            // Identifier is required, digits only, and at most 2 characters.
            temp = ValidateItem(pl.Identifier, "Identifier", 2, true);
            AppendErrors(errorMsgs, temp);

                // GoodsDescription is required and limited to 30 characters.
                temp = ValidateItem(pl.GoodsDescription, "GoodsDescription", 30);
                AppendErrors(errorMsgs, temp);

            if (pl.PieceMeasurement == null)
            {
                errorMsgs.Add(PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_NOPIECELINEMEASURMENTINFORMATION_MESSAGE);
            }
            else
            {
                // The returned value is written back, so a dimension below 0.01 is stored as 0.01
                // on the request even though no message is added for it.
                pl.PieceMeasurement.Length = ValidateDimension(pl.PieceMeasurement.Length, "Length", ref temp);
                AppendErrors(errorMsgs, temp);

                pl.PieceMeasurement.Width = ValidateDimension(pl.PieceMeasurement.Width, "Width", ref temp);
                AppendErrors(errorMsgs, temp);

                pl.PieceMeasurement.Height = ValidateDimension(pl.PieceMeasurement.Height, "Height", ref temp);
                AppendErrors(errorMsgs, temp);

                // ValidateWeight may replace temp with a new list through its ref parameter, and
                // the following AppendErrors reads whichever list temp then refers to.
                pl.PieceMeasurement.Weight = ValidateWeight(pl.PieceMeasurement.Weight, "Weight", ref temp);
                AppendErrors(errorMsgs, temp);
            }
          
            // Each piece line needs at least one piece; pieces are validated with 1-based indexes
            // under the piece-line prefix.
            if (pl.Pieces == null
                || !(pl.Pieces.Count > 0))
            {
                errorMsgs.Add(PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_NOPIECEINFORMATION_MESSAGE);
            }
            else
            {
                for (int i = 0; i < pl.Pieces.Count; i++)
                {
                    temp = ValidatePiece(pl.Pieces[i], i + 1);
                    AppendErrors(errorMsgs, temp);
                }
            }

            if (errorMsgs.Count > 0)
            {
                for (int i = 0; i < errorMsgs.Count; i++)
                {
                    errorMsgs[i] = "PieceLine " + index.ToString() + "-" + errorMsgs[i];
                }
            }
            return errorMsgs;
        }



        private List<string> ValidatePiece(Piece p, int index)
        {
            List<string> errorMsgs = new List<string>();
            List<string> temp = new List<string>();

            // A maxWidth of 0 turns off the length check, so SequenceNumbers must only be
            // non-blank and all digits, with no length limit.
            temp = ValidateItem(p.SequenceNumbers, "SequenceNumbers", 0, true);
            AppendErrors(errorMsgs, temp);

            // PieceReference is optional and, when present, limited to 24 characters.
            if (!string.IsNullOrWhiteSpace(p.PieceReference))
            {
                temp = ValidateItem(p.PieceReference, "PieceReference", 24);
                AppendErrors(errorMsgs, temp);
            }

            

            if (errorMsgs.Count > 0)
            {
                for (int i = 0; i < errorMsgs.Count; i++)
                {
                    errorMsgs[i] = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_PIECE_PREFIX + index.ToString() + "-" + errorMsgs[i];
                }
            }

            return errorMsgs;
        }

        /// <summary>
        /// Errors from here are not prefixed; the caller adds the consignment number.
        /// </summary>
        private List<string> ValidateAccount(Account account)
        {
            List<string> errorMsgs = new List<string>();
            List<string> temp = new List<string>();

            // AccountNumber must be digits only and at most 10 characters; AccountCountryCode must
            // be at most 2 characters of any kind.
            temp = ValidateItem(account.AccountNumber, "AccountNumber", 10, true);
            AppendErrors(errorMsgs, temp);

            temp = ValidateItem(account.AccountCountryCode, "AccountCountryCode", 2);
            AppendErrors(errorMsgs, temp);

            return errorMsgs;
        }

        /// <summary>
        /// Each of GroupId, SubGroupId and LineOfBusiness must be exactly one digit, while ID
        /// allows up to 4 characters and Type 1, with no digit rule for either.
        /// </summary>
        private List<string> ValidateProduct(Product product)
        {
            List<string> errorMsgs = new List<string>();
            List<string> temp = new List<string>();


			temp = ValidateItem(product.GroupId, "GroupId", 1, true);
            AppendErrors(errorMsgs, temp);


			temp = ValidateItem(product.SubGroupId, "SubGroupId", 1, true);
            AppendErrors(errorMsgs, temp);

			temp = ValidateItem(product.LineOfBusiness, "LineOfBusiness", 1, true);
			AppendErrors(errorMsgs, temp);
            
            temp = ValidateItem(product.ID, "ID", 4);
            AppendErrors(errorMsgs, temp);

            temp = ValidateItem(product.Type, "Type", 1);
            AppendErrors(errorMsgs, temp);

            // A null or empty option list is accepted; otherwise every option must be non-blank
            // and at most 3 characters.
            if (product.Option != null
                && product.Option.Count > 0)
            {
                foreach (string o in product.Option)
                {
                    temp = ValidateItem(o, "Option", 3);
                    AppendErrors(errorMsgs, temp);
                }
            }

            return errorMsgs;
        }

        /// <summary>
        /// Name, AddressLine1, Town and CountryCode are required; AddressLine2, AddressLine3,
        /// Province and Postalcode are checked only when non-blank, with the limits given in each
        /// call.
        /// </summary>
        private List<string> ValidateContact(ContactAddress contact, bool isSender)
        {
            List<string> errorMsgs = new List<string>();
            List<string> temp = new List<string>();

            temp = ValidateItem(contact.Name, "Name", 40);
            AppendErrors(errorMsgs, temp);

            temp = ValidateItem(contact.AddressLine1, "AddressLine1", 30);
            AppendErrors(errorMsgs, temp);

            if (!string.IsNullOrWhiteSpace(contact.AddressLine2))
            {
                temp = ValidateItem(contact.AddressLine2, "AddressLine2", 30);
                AppendErrors(errorMsgs, temp);
            }
            if (!string.IsNullOrWhiteSpace(contact.AddressLine3))
            {
                temp = ValidateItem(contact.AddressLine3, "AddressLine3", 30);
                AppendErrors(errorMsgs, temp);
            }

            temp = ValidateItem(contact.Town, "Town", 30);
            AppendErrors(errorMsgs, temp);

            if (!string.IsNullOrWhiteSpace(contact.Province))
            {
                temp = ValidateItem(contact.Province, "Province", 30);
                AppendErrors(errorMsgs, temp);
            }

            if (!string.IsNullOrWhiteSpace(contact.Postalcode))
            {
                temp = ValidateItem(contact.Postalcode, "Postalcode", 9);
                AppendErrors(errorMsgs, temp);
            }

            temp = ValidateItem(contact.CountryCode, "CountryCode", 2);
            AppendErrors(errorMsgs, temp);

            if (errorMsgs.Count > 0)
            {
                for (int i = 0; i < errorMsgs.Count; i++)
                {
                    // isSender selects the prefix, so the same address rules serve both the sender
                    // and the delivery address.
                    if (isSender)
                    {
                        errorMsgs[i] = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_SENDER_PREFIX + errorMsgs[i];
                    }
                    else
                    {
                        errorMsgs[i] = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_DELIVERY_PREFIX + errorMsgs[i];
                    }
                }
            }

            return errorMsgs;
        }

        /// <summary>
        /// Central field check that returns zero to three messages: empty, too long, or not
        /// numeric. A blank input yields only the empty message, while the length and numeric
        /// messages can both appear for one value.
        /// </summary>
        private List<string> ValidateItem(string item, string name, int maxWidth = 0, bool isNumeric = false)
        {
            List<string> errorMsgs = new List<string>();
            if (!string.IsNullOrWhiteSpace(item))
            {
                // CDATA wrappers are stripped before measuring, so "<![CDATA[ABC]]>" counts as 3
                // characters and "<![CDATA[ ]]>" counts as empty.
                string realString = item.Replace("<![CDATA[", "").Replace("]]>","");
                if (string.IsNullOrWhiteSpace(realString))
                {
                    string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_ISEMPTY_MESSAGE;
                    errorMsg = errorMsg.Replace("{PLACEHOLDER1}", name);
                    errorMsgs.Add(errorMsg);
                }
                else
                {
                    // The limit is inclusive: with maxWidth 24 a 24-character value passes and a
                    // 25-character value fails; a maxWidth of 0 or less skips the check.
                    if (maxWidth > 0
                        && realString.Length > maxWidth)
                    {
                        string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_EXCEEDMAXLENGTH_MESSAGE;
                        errorMsg = errorMsg.Replace("{PLACEHOLDER1}", name);
                        errorMsg = errorMsg.Replace("{PLACEHOLDER2}", maxWidth.ToString());
                        errorMsgs.Add(errorMsg);
                    }

                    // Every character must satisfy Char.IsDigit, so signs, decimal points and
                    // spaces fail, for example "-1", "1.5" or "1 2".
                    if (isNumeric
                        && !realString.All(Char.IsDigit))
                    {
                        string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_NUMERICVALUE_MESSAGE;
                        errorMsg = errorMsg.Replace("{PLACEHOLDER1}", name);
                        errorMsgs.Add(errorMsg);
                    }
                }                
            }
            else
            {
                string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_ISEMPTY_MESSAGE;
                errorMsg = errorMsg.Replace("{PLACEHOLDER1}", name);
                errorMsgs.Add(errorMsg);
            }
            return errorMsgs;
        }

        /// <summary>
        /// Check if Dimension is greater than 9.99 and automically setting dimension to 0.01 for all dimension less than 0.01
        /// </summary>
        private double ValidateDimension(double dimension, string name, ref List<string> errors)
        {
            // Above 9.99 an error is added and the value is returned unchanged; below 0.01,
            // including zero and negatives, the value is raised to 0.01 with no message. For
            // example 0.004 becomes 0.01, and 12 stays 12 with an error.
            if (dimension > 9.99)
            {
                string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_DIMENSION_EXCEEDS999CM;
                errorMsg = errorMsg.Replace("{PLACEHOLDER1}", name);
                errors.Add(errorMsg);
            }
            else if (dimension < 0.01)
            {
                dimension = 0.01;
            }
            
            return dimension;
        }
        /// <summary>
        /// Returns the possibly rounded weight, and through errors either appends range messages or
        /// replaces the caller's list with the result of a length check.
        /// </summary>
        private double ValidateWeight(double weight, string name, ref List<string> errors)
        {
            List<string> temp = null;
            // Only positive weights are rounded to 3 decimals and range-checked, for example
            // 1.23456 becomes 1.235. Zero or negative weights skip both steps.
            if (weight > 0)
            {
                 weight = Math.Round(weight,3);
                 temp = ValidateWeightInRange(weight, name);
               
            }

            if (temp != null && temp.Count > 0)
            {
                AppendErrors(errors, temp);
            }
            else
            {
                // Assigning through ref replaces the caller's list object rather than adding to
                // it; the weight's default ToString text must then fit in 8 characters, so
                // "1234.567" passes.
                errors = ValidateItem(weight.ToString(), name, 8);
            }
            
            return weight;
        }
        private List<string> ValidateWeightInRange(double weight, string name)
        {
             List<string> errorMsgs = new List<string>();
            // The accepted range is 0.009 to 10000 inclusive, applied to the already rounded
            // value, so 0.0085 rounds to 0.009 and is accepted.
            if (weight < 0.009)
            {
                string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_WEIGHT_LESSTHANMINIMUM;
                errorMsgs.Add(errorMsg);
            }
            else if (weight > 10000)
            {
                string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_WEIGHT_GREATERTHANMAXIMUM;
                errorMsgs.Add(errorMsg);
            }
            return errorMsgs;
        }

        /// <summary>
        /// Append and remove error of temp list to errors list
        /// </summary>
        private void AppendErrors(List<string> errors, List<string> temp)
        {
            // AddRange copies the messages before Clear empties temp, so clearing does not remove
            // anything from errors.
            if (temp != null && temp.Count > 0)
            {
                errors.AddRange(temp);
                temp.Clear();
            }
        }
        private void AppendErrorsForConsignment(List<string> errors, List<string> temp, string consignmentNumber)
        {
            if (temp != null && temp.Count > 0)
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    // Each message gets the consignment number and "-" in front, for example
                    // "C123-" + message; a null number leaves just "-" in front.
                    temp[i] = consignmentNumber + "-" + temp[i];
                }
                errors.AddRange(temp);
                temp.Clear();
            }
        }
        #endregion GetRoutingLabel


        #region Validate RoutingLabel

        /// <summary>
        /// Validate ExpressLabelResponse
        /// </summary>
        public List<string> ValidateRoutingLabel(ExpressLabelResponse label, bool isRouting)
        {
            LogPerformance("Start ValidateRoutingLabel");
            List<string> errorMsgs = new List<string>();
            // When there is no label data, isRouting selects the no-address-label message and
            // otherwise the no-routing-label message.
            if (label == null || label.Consignments == null || label.Consignments.Count <= 0)
            {
                string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_NOROUTINGLABEL_MESSAGE;
                if (isRouting)
                {
                    errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_NOADDRESSLABEL_MESSAGE;
                }
                errorMsgs.Add(errorMsg);
                return errorMsgs;
            }
            else if (label.Consignments.Count > 5)
            {
                errorMsgs.Add(PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_MORETHAN5SHIPMENTS_MESSAGE);
                return errorMsgs;
            }
            List<string> temp = new List<string>();

            // Errors from piece and consignment labels are merged without a consignment-number
            // prefix; each list carries its own label-type prefix and 1-based index.
            foreach (PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response.Consignment c in label.Consignments)
            {
                // Each consignment needs at least one piece label and at least one consignment
                // label, and a missing list adds one message each.
                if (c.PieceLabels == null
                    || !(c.PieceLabels.Count > 0))
                {
                    errorMsgs.Add(PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_NOPIECELABEL_MESSAGE);
                }
                else
                {
                    for (int i = 0; i < c.PieceLabels.Count; i++)
                    {
                        temp = ValidatePieceLabel(c.PieceLabels[i], i + 1);
                        AppendErrors(errorMsgs, temp);
                    }
                }


                if (c.ConsignmentLabels == null
                    || !(c.ConsignmentLabels.Count > 0))
                {
                    errorMsgs.Add(PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_NOCONSIGNMENTLABEL_MESSAGE);
                }
                else
                {
                    for (int i = 0; i < c.ConsignmentLabels.Count; i++)
                    {
                        temp = ValidateConsignmentLabel(c.ConsignmentLabels[i], i + 1);
                        AppendErrors(errorMsgs, temp);
                    }
                }

               
            }
            LogPerformance("End ValidateRoutingLabel");
            return errorMsgs;
        }

        /// <summary>
        /// Sender, delivery and account messages get the consignment number first and then, like
        /// all messages here, the consignment-label prefix and index; for example prefix + "1-" +
        /// "C123-" + sender prefix + message.
        /// </summary>
        private List<string> ValidateConsignmentLabel(ConsignmentLabel cl, int index)
        {
            List<string> errorMsgs = new List<string>();
            List<string> temp = new List<string>();

            //ConsignmentNumber
            temp = ValidateItem(cl.ConsignmentNumber, "ConsignmentNumber", 15);
            AppendErrors(errorMsgs, temp);


            //CustomerReference
            if (!string.IsNullOrWhiteSpace(cl.CustomerReference))
            {
                temp = ValidateItem(cl.CustomerReference, "CustomerReference", 24);
                AppendErrors(errorMsgs, temp);
            }

            //TotalNumberofPieces
            temp = ValidateItem(cl.TotalNumberofPieces, "TotalNumberofPieces", 3, true);
            AppendErrors(errorMsgs, temp);

            //CollectionDate
            temp = ValidateItem(cl.CollectionDate, "CollectionDate", 30);
            AppendErrors(errorMsgs, temp);

            #region Validate Product
            // Product is read through its Value without a null check on Product itself, and that
            // value is limited to 25 characters.
            temp = ValidateItem(cl.Product.Value, "Product", 25);
            AppendErrors(errorMsgs, temp);
            #endregion Validate Product


            #region Validate Sender

            if (cl.Sender != null)
            {
                temp = ValidateContact(cl.Sender, true);
                AppendErrorsForConsignment(errorMsgs, temp, cl.ConsignmentNumber);
            }
            else
            {
                string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_ISEMPTY_MESSAGE;
                errorMsg = errorMsg.Replace("{PLACEHOLDER1}", "Sender");
                errorMsgs.Add(errorMsg);
            }

            #endregion Validate Sender

            #region Validate Delivery

            if (cl.Delivery != null)
            {
                temp = ValidateContact(cl.Delivery, false);
                AppendErrorsForConsignment(errorMsgs, temp, cl.ConsignmentNumber);
            }
            else
            {
                string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_ISEMPTY_MESSAGE;
                errorMsg = errorMsg.Replace("{PLACEHOLDER1}", "Delivery");
                errorMsgs.Add(errorMsg);
            }

            #endregion Validate Delivery

            #region Validate Account
            if (cl.Account != null)
            {
                temp = ValidateAccount(cl.Account);
                AppendErrorsForConsignment(errorMsgs, temp, cl.ConsignmentNumber);
            }
            else
            {
                string errorMsg = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_ISEMPTY_MESSAGE;
                errorMsg = errorMsg.Replace("{PLACEHOLDER1}", "Account");
                errorMsgs.Add(errorMsg);
            }
            #endregion Validate Account


            if (errorMsgs.Count > 0)
            {
                for (int i = 0; i < errorMsgs.Count; i++)
                {
                    errorMsgs[i] = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_CONSIGNMENTLABEL_PREFIX + index.ToString() + "-" + errorMsgs[i];
                }
            }
            return errorMsgs;
        }

        /// <summary>
        /// PieceNumber must be digits only, up to 4 characters; the weight display is normalized
        /// and checked next, then the optional PieceReference.
        /// </summary>
        private List<string> ValidatePieceLabel(PieceLabel pl, int index)
        {
            List<string> errorMsgs = new List<string>();
            List<string> temp = new List<string>();
            temp = ValidateItem(pl.PieceNumber, "PieceNumber", 4, true);
            AppendErrors(errorMsgs, temp);

            // temp may come back as a different list because ValidateWeightDisplay can reassign it
            // through ref.
            ValidateWeightDisplay(ref pl, ref temp);
            AppendErrors(errorMsgs, temp);
       

            //PieceReference
            if (!string.IsNullOrWhiteSpace(pl.PieceReference))
            {
                temp = ValidateItem(pl.PieceReference, "PieceReference", 24);
                AppendErrors(errorMsgs, temp);
            }

            if (errorMsgs.Count > 0)
            {
                for (int i = 0; i < errorMsgs.Count; i++)
                {
                    errorMsgs[i] = PriraVik.Languages.Resources.PELVAVIOWebServices.VALIDATE_PIECELABEL_PREFIX + index.ToString() + "-" + errorMsgs[i];
                }
            }

            return errorMsgs;
        }

        /// <summary>
        /// Runs only when a weight display with a non-blank value exists, and rewrites both Code
        /// and Value on the label. For example Code "3.14159" becomes "3.142" and Value "2.5kg"
        /// becomes "2.50kg".
        /// </summary>
        private void ValidateWeightDisplay(ref PieceLabel pl, ref List<string> errors)
        {
            if (pl.WeightDisplay != null && !string.IsNullOrWhiteSpace(pl.WeightDisplay.Value))
            {
                double dimCode = Math.Round(Convert.ToDouble(pl.WeightDisplay.Code), 3);
                double dimValue = Math.Round(Convert.ToDouble(pl.WeightDisplay.Value.Replace("kg","")), 3);
                pl.WeightDisplay.Code = dimCode.ToString();
                pl.WeightDisplay.Value = dimValue.ToString("F2") + "kg";
                // The range check uses the value rounded to 3 decimals, not the 2-decimal display
                // text written above.
                List<string> temp = ValidateWeightInRange(dimValue, "WeightDisplay");

                if (temp != null && temp.Count > 0)
                {
                    AppendErrors(errors, temp);
                }
                else
                {
                    // Assigning through ref replaces the caller's list with the result of the
                    // 20-character check on the rewritten display text.
                    errors = ValidateItem(pl.WeightDisplay.Value, "WeightDisplay", 20);
                }
            }
        }
        #endregion Validate RoutingLabel
    }
}
