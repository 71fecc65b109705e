/*
 * Downloads a freight document as PDF bytes through the tracking web service and returns it in a
 * reply. The document is a signed proof of delivery, a bill of lading or a freight invoice. The
 * public Download builds a tracking-documents request from the current sender's account, the
 * locale service and the requested document type. It logs the request without credentials, calls
 * the service and logs the reply. When the service reports an error or returns no content, the
 * private Download overload tracks the number through the registered track provider and turns the
 * result into a notice PDF; if that also yields nothing, an error PDF is written instead.
 * Exceptions are caught and returned as an error reply rather than thrown.
 */
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Tracking.BusinessObjects;
using PriraVik.Transaction.WebServices.Tracking.WebServicesTracking;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net;


namespace PriraVik.Transaction.WebServices.Tracking
{
    using BusinessObjects = PriraVik.BusinessObjects.Tracking;

    public class DownloadFreight : BusinessObjects.IDownloadFreight
    {
        /// <summary>
        /// Set from the arguments at the start of each public Download call and read by it
        /// afterwards, so these hold only the most recent call's services.
        /// </summary>
        IUnityContainer _container;
        ILogger _logger;
        IEventAggregator _eventaggregator;
        WSSettings _wsSettings;
        string _JobGUID = "";

        /// <summary>
        /// Fills Error and Message on the reply. Letter holds the service's document bytes on
        /// success, or a generated notice or error PDF when the service fails.
        /// </summary>
        public BusinessObjects.FreightReply Download(BusinessObjects.FreightRequest req, IUnityContainer container,
            ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, String JobGUID = "")
        {
            _container = container;
            _logger = logger;
            _eventaggregator = eventaggregator;
            _JobGUID = JobGUID;
            _wsSettings = wsSettings;
            BusinessObjects.FreightReply reply = new BusinessObjects.FreightReply();
            try
            {
                // Senders without a web-services meter account (a null sender, a null meter or a
                // blank account) get an error reply before any request is built or sent.
                var currentSender = container.Resolve<ICurrentSender>();
                if (currentSender.CurrentSender == null || currentSender.CurrentSender.WebServicesMeter == null ||
                    string.IsNullOrWhiteSpace(currentSender.CurrentSender.WebServicesMeter.Account))
                {
                    string Message = "Current sender is not web services enabled.  Please edit this sender and assign a web service meter.";
                    reply.Error = true;
                    reply.Message = Message;
                    return reply;
                }

                // The account supplies the user key and password, the account and meter numbers,
                // and the endpoint address that is checked for the beta host further down.
                var account = PriraVik.Client.Infrastructure.Transaction.WebServices.GetAccount(container, currentSender.CurrentSender.AccountNumber);

                var webServicesReply = new WebServicesTracking.GetTrackingDocumentsReply();

                var webServicesRequest = new WebServicesTracking.GetTrackingDocumentsRequest();
                webServicesRequest.WebAuthenticationDetail = new WebServicesTracking.WebAuthenticationDetail();
                webServicesRequest.WebAuthenticationDetail.UserCredential = new WebServicesTracking.WebAuthenticationCredential();
                webServicesRequest.WebAuthenticationDetail.UserCredential.Key = account.UserKey;
                webServicesRequest.WebAuthenticationDetail.UserCredential.Password = account.UserPassword;

                // The parent credential comes from the fixed WebServiceKeys values, not from the
                // sender's account.
                webServicesRequest.WebAuthenticationDetail.ParentCredential = new WebServicesTracking.WebAuthenticationCredential();
                webServicesRequest.WebAuthenticationDetail.ParentCredential.Key = WebServiceKeys.Key;
                webServicesRequest.WebAuthenticationDetail.ParentCredential.Password = WebServiceKeys.Password;

                webServicesRequest.ClientDetail = new WebServicesTracking.ClientDetail();
                webServicesRequest.ClientDetail.AccountNumber = account.AccountNumber;
                webServicesRequest.ClientDetail.MeterNumber = account.Meter;
                webServicesRequest.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
                webServicesRequest.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;


                webServicesRequest.Version = new WebServicesTracking.VersionId();

                webServicesRequest.TransactionDetail = new WebServicesTracking.TransactionDetail();

                // Holds exactly one document type; the switch below fills slot 0 and the matching
                // detail block.
                webServicesRequest.TrackingDocumentSpecification = new WebServicesTracking.TrackingDocumentSpecification();
                webServicesRequest.TrackingDocumentSpecification.DocumentTypes =
                    new WebServicesTracking.TrackingDocumentType[1];

                webServicesRequest.ClientDetail.Localization = new WebServicesTracking.Localization();
                var localeService = _container.Resolve<ILocaleService>();
                webServicesRequest.ClientDetail.Localization = new WebServicesTracking.Localization();
                webServicesRequest.ClientDetail.Localization.LanguageCode = localeService.LanguageCode;
                webServicesRequest.ClientDetail.Localization.LocaleCode = localeService.LocaleCode;
                // Only the exact pair of language EN with an empty locale is defaulted to US, and
                // only for the client-level localization. The per-document localizations in the
                // switch copy the locale service's codes directly, so they still carry the empty
                // locale.
                if (localeService.LanguageCode == "EN" && localeService.LocaleCode == "")
                {
                    webServicesRequest.ClientDetail.Localization.LocaleCode = "US";
                }


                // Each case tags the transaction id with a prefix plus the tracking number and
                // asks for one document returned inline as a PDF. A document type outside these
                // three cases leaves slot 0 null and sets no transaction id.
                switch (req.FreightDocumentType)
                {
                    case BusinessObjects.FreightDocumentType.DELIVERY_DOCUMENTS:
                        // For tracking number 123 the id is built from DeliveryDocs_123; the other
                        // cases use BOL_ and Invoice_ the same way.
                        webServicesRequest.TransactionDetail.CustomerTransactionId = TransactionID.ID("DeliveryDocs_" + req.TrackingNumber);
                        webServicesRequest.TrackingDocumentSpecification.DocumentTypes[0] = WebServicesTracking.TrackingDocumentType.SIGNATURE_PROOF_OF_DELIVERY;

                        webServicesRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail = new WebServicesTracking.TrackingSignatureProofOfDeliveryDetail();
                        webServicesRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat = new WebServicesTracking.TrackingDocumentFormat();
                        webServicesRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.Dispositions = new WebServicesTracking.TrackingDocumentDispositionDetail[1];
                        webServicesRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.Dispositions[0] = new WebServicesTracking.TrackingDocumentDispositionDetail();
                        webServicesRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.Dispositions[0].DispositionType = WebServicesTracking.TrackingDocumentDispositionType.RETURN;
                        webServicesRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.Dispositions[0].DispositionTypeSpecified = true;
                        webServicesRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.ImageType = WebServicesTracking.TrackingDocumentImageType.PDF;
                        webServicesRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.ImageTypeSpecified = true;
                        webServicesRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.Localization = new WebServicesTracking.Localization();
                        webServicesRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.Localization.LanguageCode = localeService.LanguageCode;
                        webServicesRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.Localization.LocaleCode = localeService.LocaleCode;
                        break;

                    case BusinessObjects.FreightDocumentType.BILL_OF_LADING:

                        webServicesRequest.TransactionDetail.CustomerTransactionId = TransactionID.ID("BOL_" + req.TrackingNumber);
                        webServicesRequest.TrackingDocumentSpecification.DocumentTypes[0] = WebServicesTracking.TrackingDocumentType.BILL_OF_LADING;

                        webServicesRequest.TrackingDocumentSpecification.BillOfLadingDocumentDetail = new WebServicesTracking.TrackingBillOfLadingDocumentDetail();
                        webServicesRequest.TrackingDocumentSpecification.BillOfLadingDocumentDetail.DocumentFormat = new WebServicesTracking.TrackingDocumentFormat();
                        webServicesRequest.TrackingDocumentSpecification.BillOfLadingDocumentDetail.DocumentFormat.Dispositions = new WebServicesTracking.TrackingDocumentDispositionDetail[1];
                        webServicesRequest.TrackingDocumentSpecification.BillOfLadingDocumentDetail.DocumentFormat.Dispositions[0] = new WebServicesTracking.TrackingDocumentDispositionDetail();
                        webServicesRequest.TrackingDocumentSpecification.BillOfLadingDocumentDetail.DocumentFormat.Dispositions[0].DispositionType = WebServicesTracking.TrackingDocumentDispositionType.RETURN;
                        webServicesRequest.TrackingDocumentSpecification.BillOfLadingDocumentDetail.DocumentFormat.Dispositions[0].DispositionTypeSpecified = true;
                        webServicesRequest.TrackingDocumentSpecification.BillOfLadingDocumentDetail.DocumentFormat.ImageType = WebServicesTracking.TrackingDocumentImageType.PDF;
                        webServicesRequest.TrackingDocumentSpecification.BillOfLadingDocumentDetail.DocumentFormat.ImageTypeSpecified = true;
                        webServicesRequest.TrackingDocumentSpecification.BillOfLadingDocumentDetail.DocumentFormat.Localization = new WebServicesTracking.Localization();
                        webServicesRequest.TrackingDocumentSpecification.BillOfLadingDocumentDetail.DocumentFormat.Localization.LanguageCode = localeService.LanguageCode;
                        webServicesRequest.TrackingDocumentSpecification.BillOfLadingDocumentDetail.DocumentFormat.Localization.LocaleCode = localeService.LocaleCode;
                        break;

                    case BusinessObjects.FreightDocumentType.LTL_INVOICE:
                        webServicesRequest.TransactionDetail.CustomerTransactionId = TransactionID.ID("Invoice_" + req.TrackingNumber);
                        webServicesRequest.TrackingDocumentSpecification.DocumentTypes[0] = WebServicesTracking.TrackingDocumentType.FREIGHT_BILLING_DOCUMENT;

                        webServicesRequest.TrackingDocumentSpecification.FreightBillingDocumentDetail = new WebServicesTracking.TrackingFreightBillingDocumentDetail();
                        webServicesRequest.TrackingDocumentSpecification.FreightBillingDocumentDetail.DocumentFormat = new WebServicesTracking.TrackingDocumentFormat();
                        webServicesRequest.TrackingDocumentSpecification.FreightBillingDocumentDetail.DocumentFormat.Dispositions = new WebServicesTracking.TrackingDocumentDispositionDetail[1];
                        webServicesRequest.TrackingDocumentSpecification.FreightBillingDocumentDetail.DocumentFormat.Dispositions[0] = new WebServicesTracking.TrackingDocumentDispositionDetail();
                        webServicesRequest.TrackingDocumentSpecification.FreightBillingDocumentDetail.DocumentFormat.Dispositions[0].DispositionType = WebServicesTracking.TrackingDocumentDispositionType.RETURN;
                        webServicesRequest.TrackingDocumentSpecification.FreightBillingDocumentDetail.DocumentFormat.Dispositions[0].DispositionTypeSpecified = true;
                        webServicesRequest.TrackingDocumentSpecification.FreightBillingDocumentDetail.DocumentFormat.ImageType = WebServicesTracking.TrackingDocumentImageType.PDF;
                        webServicesRequest.TrackingDocumentSpecification.FreightBillingDocumentDetail.DocumentFormat.ImageTypeSpecified = true;
                        webServicesRequest.TrackingDocumentSpecification.FreightBillingDocumentDetail.DocumentFormat.Localization = new WebServicesTracking.Localization();
                        webServicesRequest.TrackingDocumentSpecification.FreightBillingDocumentDetail.DocumentFormat.Localization.LanguageCode = localeService.LanguageCode;
                        webServicesRequest.TrackingDocumentSpecification.FreightBillingDocumentDetail.DocumentFormat.Localization.LocaleCode = localeService.LocaleCode;

                        break;
                }


                webServicesRequest.SelectionDetails = new WebServicesTracking.TrackSelectionDetail[1];
                webServicesRequest.SelectionDetails[0] = new WebServicesTracking.TrackSelectionDetail();
                webServicesRequest.SelectionDetails[0].PackageIdentifier = new WebServicesTracking.TrackPackageIdentifier();
                // An empty freight account falls back to the sender's own account number for the
                // secured proof-of-delivery lookup.
                if (req.FreightAccount != "")
                {
                    webServicesRequest.SelectionDetails[0].SecureSpodAccount = req.FreightAccount;
                }
                else //just in case
                {
                    webServicesRequest.SelectionDetails[0].SecureSpodAccount = account.AccountNumber;
                }
                // When a ship date is given it only sets the start of the search range; without it
                // the range is left unspecified.
                if (req.ShipDate.HasValue)
                {
                    webServicesRequest.SelectionDetails[0].ShipDateRangeBegin = req.ShipDate.Value;
                    webServicesRequest.SelectionDetails[0].ShipDateRangeBeginSpecified = true;
                }

                // Value-typed fields are sent only when their matching Specified flag is true, as
                // with the disposition and image type above, so each assignment here sets both.
                webServicesRequest.SelectionDetails[0].CarrierCode = WebServicesTracking.CarrierCodeType.FXFR;
                webServicesRequest.SelectionDetails[0].CarrierCodeSpecified = true;
                webServicesRequest.SelectionDetails[0].OperatingCompany = WebServicesTracking.OperatingCompanyType.PRIRAVIK_FREIGHT;
                webServicesRequest.SelectionDetails[0].OperatingCompanySpecified = true;
                webServicesRequest.SelectionDetails[0].PackageIdentifier.Value = req.TrackingNumber;
                webServicesRequest.SelectionDetails[0].PackageIdentifier.Type = WebServicesTracking.TrackIdentifierType.TRACKING_NUMBER_OR_DOORTAG;

                EndpointAddress endpoint = new EndpointAddress("https://ws.carrier.example:443/web-services/track");
                // An account endpoint containing BETA in any letter case, such as one with beta in
                // its host name, switches to the beta tracking host; otherwise the production host
                // is used.
                if (account.EndPointAddress.ToUpper().Contains("BETA")) endpoint = new EndpointAddress("https://wsbeta.carrier.example:443/web-services/track");

                // Timing payload for the transaction-processing-time event; its end time is
                // stamped and it is published further down, after the inner try block.
                var transactionProcessingTimePayload = new TransactionProcessingTimePayload();
                transactionProcessingTimePayload.Engine = "Web Services";
                transactionProcessingTimePayload.Gateway = endpoint.ToString();
                transactionProcessingTimePayload.TransactionName = "Freight Download";

                WebServicesTracking.TrackPortTypeClient svc =
                    new WebServicesTracking.TrackPortTypeClient(new BasicHttpsBinding(), endpoint);

                //Set up Connection Defaults
                if (_wsSettings != null)
                {
                    // Enabling the proxy sets the process-wide WebRequest.DefaultWebProxy, so the
                    // setting reaches every later request in the process that uses the default
                    // proxy, not just this client.
                    if (_wsSettings.ProxyEnabled)
                    {
                        BasicHttpsBinding ph = svc.Endpoint.Binding as BasicHttpsBinding;
                        ph.UseDefaultWebProxy = true;
                        WebRequest.DefaultWebProxy = _wsSettings.Proxy;
                    }
                    // The message size limit and receive timeout come from the settings; with no
                    // settings object the binding keeps its defaults.
                    BasicHttpsBinding bb = svc.Endpoint.Binding as BasicHttpsBinding;
                    bb.MaxReceivedMessageSize = _wsSettings.MaxLength;
                    bb.ReceiveTimeout = _wsSettings.RecieveTimeOut;
                }

                try
                {
                    // The authentication detail is detached only while the request is logged, so
                    // the log holds no user or parent key or password. It must be restored before
                    // the call, otherwise the service receives no credentials.
                    var authenticationDetail = webServicesRequest.WebAuthenticationDetail;
                    webServicesRequest.WebAuthenticationDetail = null;
                    LogTransacation.Log(TransacationType.Send, _logger, _eventaggregator, webServicesRequest,
                        "Web Services", "Tracking Web Services Provider", svc.Endpoint.Address.ToString());
                    webServicesRequest.WebAuthenticationDetail = authenticationDetail;

                    webServicesReply = svc.getTrackingDocuments(webServicesRequest);

                    try
                    {
                        // Notification texts are appended to the reply's existing message with two
                        // spaces before each, then trimmed, so notifications A and B give "A  B".
                        // Any exception here, such as a null notification list, is ignored and the
                        // message stays as built so far.
                        foreach (Notification notification in webServicesReply.Notifications)
                        {
                            reply.Message = reply.Message + "  " + notification.Message.ToString();
                        }
                        reply.Message = reply.Message.Trim();
                    }
                    catch (Exception)
                    {

                    }


                    // On error or failure severity the reply stays marked as an error, even when
                    // the fallback returns a notice PDF built from tracking data.
                    if (webServicesReply.HighestSeverity == WebServicesTracking.NotificationSeverityType.ERROR || webServicesReply.HighestSeverity == WebServicesTracking.NotificationSeverityType.FAILURE)
                    {
                        reply.Letter = Download(req.TrackingNumber, container, logger, eventaggregator, wsSettings);
                        reply.Error = true;
                        if (reply.Letter == null)
                        {
                            // Invalid language code notifications are dropped so they do not
                            // appear in the error PDF text.
                            if (reply.Message.ToLower().Contains("invalid language code")) reply.Message = ""; //do not display

                            string sMessage = "Tracking Number: " + req.TrackingNumber + "\n\nError Downloading Freight.\nPlease try again at another time.\n\n";
                            reply.Letter = ErrorPDF.WriteErrorPDF(sMessage + reply.Message);
                            reply.Error = true;

                        }

                    }
                    else
                    {
                        // Only the first part of the first document is read. A null content there
                        // is handled like a failed request, but Error is set to true only if the
                        // fallback also returns nothing.
                        if (webServicesReply.Documents[0].Parts[0].Content == null)
                        { // This is an internal or structural failure of the request
                            reply.Letter = Download(req.TrackingNumber, container, logger, eventaggregator, wsSettings);
                            if (reply.Letter == null)
                            {
                                string sMessage = "Tracking Number: " + req.TrackingNumber + "\n\nError Downloading Freight.\nPlease try again at another time.\n\n";
                                if (reply.Message.ToLower().Contains("invalid language code")) reply.Message = ""; //do not display
                                reply.Letter = ErrorPDF.WriteErrorPDF(sMessage + reply.Message);
                                reply.Error = true;
                            }
                        }
                        else
                        {
                            // The service's document bytes are passed through unchanged as the
                            // letter.
                            reply.Letter = webServicesReply.Documents[0].Parts[0].Content;
                            reply.Error = false;
                        }
                    }

                    // The tracking number is copied onto every reply that reaches this point, and
                    // it is this reply, not the raw service response, that gets logged as
                    // received.
                    reply.TrackingNumber = req.TrackingNumber;

                    LogTransacation.Log(TransacationType.Receive, _logger, _eventaggregator, reply,
                        "Web Services", "Tracking Web Services Provider", svc.Endpoint.Address.ToString());

                    return reply;
                }
                catch (Exception ex)
                {
                    // A failure in logging, in the service call or in reading the documents
                    // becomes an error reply carrying the message and stack trace. Execution then
                    // continues to the timing publish and the final return.
                    reply.Error = true;
                    reply.Message = ex.Message + "\n" + ex.StackTrace;
                }


                transactionProcessingTimePayload.EndTime = DateTime.Now;
                _eventaggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(transactionProcessingTimePayload);

            }
            catch (Exception ex)
            {
                // Failures outside the inner block, such as resolving services, reading the
                // account or building the request, also become an error reply with message and
                // stack trace.
                reply.Error = true;
                reply.Message = ex.Message + "\n" + ex.StackTrace;
            }
            return reply;


        }



        /// <summary>
        /// Fallback for when no document comes back. It tracks the number as freight, with detail
        /// scans, through the track provider registered in the transaction store. A successful
        /// first result becomes a PDF notice saying the image is unavailable, followed by that
        /// result's formatted text. An error result or an empty list returns null, which tells the
        /// caller to write its own error PDF.
        /// </summary>
        private byte[] Download(String trackingNumber, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings)
        {
            var transactionStore = container.Resolve<ITransactionStore>();
            // The resolved provider is cast directly. A provider of another type throws here, and
            // the exception reaches the caller's inner catch as an error reply.
            BusinessObjects.ITrackShipment tracker = (BusinessObjects.ITrackShipment)transactionStore.ResolveTransacationProvider(typeof(BusinessObjects.ITrackShipment));



            BusinessObjects.TrackRequest req = new BusinessObjects.TrackRequest();
            req.Identifier = trackingNumber;
            req.IdentifierType = BusinessObjects.TrackingTypes.Freight;
            req.DetailScans = true;

            // The caller's container, logger, event aggregator and settings are passed through,
            // with an empty job id.
            List<BusinessObjects.TrackReply> reply = tracker.Track(req, container, logger, eventaggregator, wsSettings, "");

            // Only the first track reply is considered; any later entries are ignored.
            if (reply.Count > 0)
            {
                BusinessObjects.TrackReply t = reply[0];
                if (t.Error == true)
                {
                    return null;
                }
                else
                {
                    // The notice text is followed directly by the track result's formatted string
                    // and rendered with the same PDF writer used for error messages.
                    String sMessage = "Freight image download is not available at this time.\n";
                    sMessage += t.FormattedString;
                    byte[] file = ErrorPDF.WriteErrorPDF(sMessage);

                    return file;
                }

            }
            return null;
        }




    }
}
