/*
 * Requests a signature proof of delivery document as a PDF from the tracking web service. When the
 * service cannot supply one, it falls back to an ordinary track lookup and wraps that result, or
 * an error text, in a generated PDF. The SPODRequest overload builds a GetTrackingDocumentsRequest
 * from the current sender's account, the locale service and the request fields, sends it through a
 * TrackPortTypeClient, and turns the notifications and returned content into an SPODReply. The
 * byte-array overload is the fallback: it resolves the ITrackShipment provider from the
 * transaction store. Download stores its collaborators in fields on each call, so an instance
 * holds the state of its last call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
#region PriraVik using
using Unity;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Adapters.Communication;
using PriraVik.Client.Infrastructure.Adapters.Data;
using PriraVik.Client.Infrastructure.Adapters.Input;
using PriraVik.Client.Infrastructure.Adapters.EncryptionServices;
using PriraVik.Client.Infrastructure.Adapters.Output;
using System.Diagnostics;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.Utility;
using System.Windows.Input;
using System.Reflection;
using PriraVik.Client.Infrastructure.Common;
using PriraVik.BusinessObjects.Messages;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.BusinessObjects.Security;
using PriraVik.Transaction.WebServices.Tracking.WebServicesTracking;
using TrackRequest = PriraVik.BusinessObjects.Tracking.TrackRequest;
using TrackReply = PriraVik.BusinessObjects.Tracking.TrackReply;
#endregion

namespace PriraVik.Transaction.WebServices.Tracking
{
    #region Download SPOD
    /// <summary>
    /// Registered by WebServicesTrackingModule as the IDownloadSPOD implementation under the web
    /// services SPOD download name.
    /// </summary>
    public class DownloadSPOD : IDownloadSPOD
    {
        /// <summary>
        /// The fields below are overwritten at the start of each SPODRequest call; the locale
        /// service is later resolved through this field rather than through the parameter.
        /// </summary>
        private IUnityContainer _container;

        private ILogger _logger;
        private IEventAggregator _eventaggregator;
        WSSettings _wsSettings;
        /// <summary>
        /// Returns an SPODReply whose Letter holds PDF bytes: the service's document, a fallback
        /// track summary, or an error PDF. Error is set whenever the service reports ERROR or
        /// FAILURE, even if the fallback produces a letter. Exceptions are not thrown to the
        /// caller; they come back as Error with the message and stack trace.
        /// </summary>
        public SPODReply Download(SPODRequest req, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
        {
            _container = container;
            _logger = logger;
            _eventaggregator = eventaggregator;
            _JobGUID = JobGUID;
            _wsSettings = wsSettings;
            SPODReply reply = new SPODReply();

            try
            {
                ICurrentSender objCurrentSender;
                // The sender must be resolvable from the container; a failure here lands in the
                // outer catch.
                objCurrentSender = container.Resolve<ICurrentSender>();
                // check for meter
                if (objCurrentSender.CurrentSender == null || objCurrentSender.CurrentSender.WebServicesMeter == null || string.IsNullOrWhiteSpace(objCurrentSender.CurrentSender.WebServicesMeter.Account))
                {
                    // A null sender, a null meter or a blank or whitespace meter account stops the
                    // call here, before any account lookup or network call.
                    string strmessage = "Current sender is not web services enabled.  Please edit this sender and assign a web service meter.";
                    reply.Error = true;
                    reply.Message = strmessage;
                    return reply;
                }



                // The account supplies the user key and password, the account number, the meter
                // and the endpoint address used below.
                var account = Client.Infrastructure.Transaction.WebServices.GetAccount(container, objCurrentSender.CurrentSender.AccountNumber);

                GetTrackingDocumentsReply getTrackingDocumentsReply = new GetTrackingDocumentsReply();
                // Build the TrackRequest
                GetTrackingDocumentsRequest getTrackingDocumentsRequest = new GetTrackingDocumentsRequest();

                #region Build Web Auth Detail
                // Two credential layers are sent: the user credential comes from the sender's
                // account, and the parent credential comes from the application-wide
                // WebServiceKeys.
                getTrackingDocumentsRequest.WebAuthenticationDetail = new WebAuthenticationDetail();
                getTrackingDocumentsRequest.WebAuthenticationDetail.UserCredential = new WebAuthenticationCredential();
                getTrackingDocumentsRequest.WebAuthenticationDetail.UserCredential.Key = account.UserKey;
                getTrackingDocumentsRequest.WebAuthenticationDetail.UserCredential.Password = account.UserPassword;

                getTrackingDocumentsRequest.WebAuthenticationDetail.ParentCredential = new WebAuthenticationCredential();
                getTrackingDocumentsRequest.WebAuthenticationDetail.ParentCredential.Key = WebServiceKeys.Key;
                getTrackingDocumentsRequest.WebAuthenticationDetail.ParentCredential.Password = WebServiceKeys.Password;
                #endregion

                #region Build Client Detail
                getTrackingDocumentsRequest.ClientDetail = new ClientDetail();
                getTrackingDocumentsRequest.ClientDetail.AccountNumber = account.AccountNumber;
                getTrackingDocumentsRequest.ClientDetail.MeterNumber = account.Meter;
                getTrackingDocumentsRequest.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
                getTrackingDocumentsRequest.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;
                #endregion

                #region Version
                getTrackingDocumentsRequest.Version = new VersionId();
                #endregion

                #region Transaction Detail
                getTrackingDocumentsRequest.TransactionDetail = new TransactionDetail();
                // The customer transaction id is derived from the tracking number with a SPOD_
                // prefix; tracking number 123 is passed to TransactionID.ID as "SPOD_123".
                getTrackingDocumentsRequest.TransactionDetail.CustomerTransactionId = TransactionID.ID("SPOD_" + req.TrackingNumber);
                #endregion

                #region Processing Options

                getTrackingDocumentsRequest.TrackingDocumentSpecification = new TrackingDocumentSpecification();
                // Exactly one document type is requested. The RETURN disposition with the PDF
                // image type asks for the document bytes inside the reply; the Specified flags are
                // set so the optional enum values get serialized.
                getTrackingDocumentsRequest.TrackingDocumentSpecification.DocumentTypes = new TrackingDocumentType[1];
                getTrackingDocumentsRequest.TrackingDocumentSpecification.DocumentTypes[0] = TrackingDocumentType.SIGNATURE_PROOF_OF_DELIVERY;
                getTrackingDocumentsRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail = new TrackingSignatureProofOfDeliveryDetail();
                getTrackingDocumentsRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat = new TrackingDocumentFormat();
                getTrackingDocumentsRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.Dispositions = new TrackingDocumentDispositionDetail[1] { new TrackingDocumentDispositionDetail() };
                getTrackingDocumentsRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.Dispositions[0].DispositionType = TrackingDocumentDispositionType.RETURN;
                getTrackingDocumentsRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.Dispositions[0].DispositionTypeSpecified = true;
                getTrackingDocumentsRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.ImageType = TrackingDocumentImageType.PDF;
                getTrackingDocumentsRequest.TrackingDocumentSpecification.SignatureProofOfDeliveryDetail.DocumentFormat.ImageTypeSpecified = true;


                getTrackingDocumentsRequest.ClientDetail.Localization = new WebServicesTracking.Localization();

                ILocaleService localeService = _container.Resolve<ILocaleService>(); ;


                getTrackingDocumentsRequest.ClientDetail.Localization = new WebServicesTracking.Localization();
                // Language and locale come from the locale service. The comparison is exact, so
                // only language "EN" with an empty locale is sent as locale "US"; "en" or a null
                // locale is passed through unchanged.
                getTrackingDocumentsRequest.ClientDetail.Localization.LanguageCode = localeService.LanguageCode;
                getTrackingDocumentsRequest.ClientDetail.Localization.LocaleCode = localeService.LocaleCode;
                if (localeService.LanguageCode == "EN" && localeService.LocaleCode == "")
                {
                    getTrackingDocumentsRequest.ClientDetail.Localization.LocaleCode = "US";
                }
                #endregion
                #region Build Date/Time SelectionDetail info
                // A single selection detail carries the tracking number. The unique identifier is
                // set only when it differs from the empty string, so a null value is assigned as
                // null.
                getTrackingDocumentsRequest.SelectionDetails = new TrackSelectionDetail[1] { new TrackSelectionDetail() };
                getTrackingDocumentsRequest.SelectionDetails[0].PackageIdentifier = new TrackPackageIdentifier();
                if (req.UniqueIdentifier != "")
                {
                    getTrackingDocumentsRequest.SelectionDetails[0].TrackingNumberUniqueIdentifier = req.UniqueIdentifier;
                }
                // The secure SPOD account is the request's shipment account or SPOD group number
                // when it is not empty; otherwise the sender's own account number is used.
                if (req.ShipmentAccountorSPODGroupNumber != "")
                {
                    getTrackingDocumentsRequest.SelectionDetails[0].SecureSpodAccount = req.ShipmentAccountorSPODGroupNumber;
                }
                else
                {
                    getTrackingDocumentsRequest.SelectionDetails[0].SecureSpodAccount = account.AccountNumber;
                }

                // Without a ship date, the range-begin flag stays false and no date is sent.
                if (req.ShipDate.HasValue)
                {
                    getTrackingDocumentsRequest.SelectionDetails[0].ShipDateRangeBegin = req.ShipDate.Value;
                    getTrackingDocumentsRequest.SelectionDetails[0].ShipDateRangeBeginSpecified = true;
                }
                getTrackingDocumentsRequest.SelectionDetails[0].PackageIdentifier.Value = req.TrackingNumber;
                getTrackingDocumentsRequest.SelectionDetails[0].PackageIdentifier.Type = TrackIdentifierType.TRACKING_NUMBER_OR_DOORTAG;


                #endregion

                #region Make Web Service Call
                System.ServiceModel.EndpointAddress epa = new System.ServiceModel.EndpointAddress("https://ws.carrier.example:443/web-services/track");
                // The default production endpoint is replaced by the beta endpoint when the
                // account's endpoint address contains BETA in any letter case. A null address
                // throws here and is caught by the outer catch.
                if (account.EndPointAddress.ToUpper().Contains("BETA"))
                {
                    epa = new System.ServiceModel.EndpointAddress("https://wsbeta.carrier.example:443/web-services/track");
                }

                // EndTime is stamped and this payload is published only when the inner try ends in
                // an exception, because the successful path returns at the end of that try.
                TransactionProcessingTimePayload payload = new TransactionProcessingTimePayload();
                payload.Engine = "Web Services";
                payload.Gateway = epa.ToString();
                payload.TransactionName = "SPOD Download";





                // A new binding is created for each call; without settings, the binding's defaults
                // apply.
                TrackPortTypeClient client = new TrackPortTypeClient(new System.ServiceModel.BasicHttpsBinding(), epa);
                if (_wsSettings != null)
                {
                    if (_wsSettings.ProxyEnabled)
                    {

                        // Turning on the proxy replaces the process-wide
                        // WebRequest.DefaultWebProxy, so the change also reaches other web
                        // requests in the process. The binding is told to use that default proxy.
                        var o = (client.Endpoint.Binding as System.ServiceModel.BasicHttpsBinding);
                        o.UseDefaultWebProxy = true;
                        WebRequest.DefaultWebProxy = _wsSettings.Proxy;
                    }

                    // The message size limit and receive timeout from the settings apply whether
                    // or not a proxy is used.
                    var c = (client.Endpoint.Binding as System.ServiceModel.BasicHttpsBinding);
                    c.MaxReceivedMessageSize = _wsSettings.MaxLength;
                    c.ReceiveTimeout = _wsSettings.RecieveTimeOut;
                }
                try
                {
                    // The outgoing request is logged together with the endpoint address before the
                    // call is made.
                    LogTransacation.Log(TransacationType.Out, _logger, _eventaggregator, getTrackingDocumentsRequest, "Web Services", "Tracking Web Services Provider", client.Endpoint.Address.ToString());

                    getTrackingDocumentsReply = client.getTrackingDocuments(getTrackingDocumentsRequest);

                    try
                    {
                        // Notification messages are joined with two spaces and then trimmed;
                        // notifications "A" and "B" give "A  B". Any exception in this block, such
                        // as from a null Notifications array, is swallowed, and the message keeps
                        // what was built so far.
                        foreach (Notification n in getTrackingDocumentsReply.Notifications)
                        {
                            reply.Message = reply.Message + "  " + n.Message.ToString();
                        }
                        reply.Message = reply.Message.Trim();
                    }
                    catch (Exception)
                    {
                    }
                    // On ERROR or FAILURE the track-based fallback is tried, and Error stays true
                    // even if it returns a letter. If it returns null, an error PDF is built from
                    // the tracking number and the service messages. An "invalid language code"
                    // message is cleared so that only the generic text appears.
                    if (getTrackingDocumentsReply.HighestSeverity == NotificationSeverityType.ERROR || getTrackingDocumentsReply.HighestSeverity == NotificationSeverityType.FAILURE)
                    {
                        reply.Letter = this.Download(req.TrackingNumber, container, logger, eventaggregator, wsSettings);
                        reply.Error = true;

                        if (reply.Letter == null)
                        {
                            if (reply.Message.ToLower().Contains("invalid language code"))
                                reply.Message = "";
                            string strError = "Tracking Number: " + req.TrackingNumber + "\n\n" + "Error Downloading SPOD.\nPlease try again at another time.\n\n";
                            reply.Letter = ErrorPDF.WriteErrorPDF(strError + reply.Message);
                            reply.Error = true;
                        }
                    }
                    else
                    {
                        // On any other severity, only the first part of the first document is
                        // read. If its content is null, the same fallback runs, and Error is set
                        // only when the fallback also returns null.
                        if (getTrackingDocumentsReply.Documents[0].Parts[0].Content == null)
                        {
                            reply.Letter = this.Download(req.TrackingNumber, container, logger, eventaggregator, wsSettings);
                            if (reply.Letter == null)
                            {
                                string strError = "Tracking Number: " + req.TrackingNumber + "\n\n" + "Error Downloading SPOD.\nPlease try again at another time.\n\n";
                                if (reply.Message.ToLower().Contains("invalid language code"))
                                    reply.Message = "";
                                reply.Letter = ErrorPDF.WriteErrorPDF(strError + reply.Message);
                                reply.Error = true;
                            }
                        }
                        else
                        {
                            // Normal path: the returned PDF bytes become the letter and Error is
                            // cleared.
                            reply.Letter = getTrackingDocumentsReply.Documents[0].Parts[0].Content;
                            reply.Error = false;
                        }
                    }


                    // The tracking number is copied to the reply for every outcome that reaches
                    // this point.
                    reply.TrackingNumber = req.TrackingNumber;


                    // The finished reply, not the raw service reply, is logged as incoming.
                    LogTransacation.Log(TransacationType.In, _logger, _eventaggregator, reply, "Web Services", "Tracking Web Services Provider", client.Endpoint.Address.ToString());

                    return reply;
                }
                catch (Exception ex)
                {
                    // A failure in the call or in reply handling is recorded here; execution then
                    // continues to publish the timing payload and return the reply.
                    reply.Error = true;
                    reply.Message = ex.Message + "\n" + ex.StackTrace;
                }
                #endregion
                payload.EndTime = DateTime.Now;
                _eventaggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(payload);
            }
            catch (System.Exception ex)
            {
                // Covers failures before the call, such as resolving the sender, the account, the
                // endpoint or the locale service.
                reply.Error = true;
                reply.Message = ex.Message + "\n" + ex.StackTrace;
            }

            return reply;
        }
        /// <summary>
        /// Runs a track lookup with detail scans through the ITrackShipment provider registered in
        /// the transaction store. Returns a PDF that states the SPOD image is unavailable, followed
        /// by the track reply's formatted text. Returns null when there are no replies or the first
        /// reply has an error; callers treat null as the signal to build their own error PDF.
        /// </summary>
        public byte[] Download(string trackingNumber, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings)
        {
            byte[] output = new byte[] { };
            ITransactionStore objtransactionstore = container.Resolve<ITransactionStore>();
            ITrackShipment objtrack = (ITrackShipment)objtransactionstore.ResolveTransacationProvider(typeof(ITrackShipment));


            TrackRequest tr = new TrackRequest();
            tr.Identifier = trackingNumber;
            tr.IdentifierType = TrackingTypes.Tracking;
            tr.DetailScans = true;
            List<TrackReply> lstTrackReply = objtrack.Track(tr, container, logger, eventaggregator, wsSettings);
            if (lstTrackReply.Count > 0)
            {
                // Only the first track reply is used; any later replies are ignored.
                TrackReply trReply = lstTrackReply[0];
                if (!trReply.Error)
                {
                    string strMessage = "SPOD image download is not available at this time.\n";
                    strMessage += trReply.FormattedString;
                    return ErrorPDF.WriteErrorPDF(strMessage);
                }
            }

            return null;
        }
        /// <summary>
        /// Keeps only the first 19 characters, so a timestamp followed by a fraction or zone offset
        /// is parsed without them. A shorter string makes Substring throw, and then
        /// Convert.ToDateTime parses the whole string; its own exception propagates.
        /// </summary>
        private DateTime parseDate(string sDate)
        {
            try
            {
                string date = sDate;
                date = date.Substring(0, 19);
                return DateTime.Parse(date);
            }
            catch (Exception)
            {
                return Convert.ToDateTime(sDate);
            }
        }

        /// <summary>
        /// Holds the JobGUID argument of the last SPODRequest call and defaults to empty.
        /// </summary>
        private string _JobGUID = "";
    }
    #endregion
}
