/*
 * Cancels a scheduled pickup through the pickup web service. The public CancelPickup stores its
 * collaborators in shared fields, checks that the current sender has a web service meter, loads
 * the account, and calls the private cancelPickup. cancelPickup copies the business request into
 * the service request, adds the account credentials, sends it and logs both legs. A timeout or a
 * null service reply comes back from cancelPickup as a FAILURE reply whose first notification
 * carries a fixed message, which CancelPickup matches by text to report a TIMEOUT; any other reply
 * is copied field by field into the business reply. The LogReply overloads write a reply of each
 * pickup kind to the transaction log.
 */
#region Using Directives

using System;
using System.Linq;

using Unity;

using PriraVik.Client.Infrastructure.Modularity.UnityHelper;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;

using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Pickup;

using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;

#endregion Using Directives

namespace PriraVik.Transaction.WebServices.Pickups
{
    /// <summary>
    /// UDT for Web Services Pickups
    /// </summary>
    public partial class Pickups : IPickup
    {
        /// <summary>
        /// Builds the service request from the business request and the account, then sends it.
        /// Once sending starts, a null reply, a timeout or any other exception comes back as a new
        /// reply with HighestSeverity FAILURE and one notification instead of being thrown. It
        /// reads _logger and _eventaggregator, so CancelPickup must set those fields before calling
        /// it.
        /// </summary>
        private WebServicePickups.CancelPickupReply cancelPickup(CancelPickupRequest udt, WebServicesAccount account, WSSettings wsSettings)
        {
            // Starts as an empty reply so the catch blocks have a value to pass to LogReply when
            // the call never returned.
            WebServicePickups.CancelPickupReply reply = new WebServicePickups.CancelPickupReply();

            #region CreateRequest

            //Build a Pickup WSDL Create request.
            WebServicePickups.CancelPickupRequest request = new WebServicePickups.CancelPickupRequest();

            ///Set the created request equal to the the UDT request.
            if (udt.CarrierCodeSpecified)
            {
                // A carrier of None is treated like no carrier, so the field is marked unspecified
                // and the serializer leaves it out.
                if (udt.CarrierCode == CarrierCodeType.None)
                {
                    request.CarrierCodeSpecified = false;
                }
                else
                {
                    // The business carrier is first mapped to the service's carrier enum and then
                    // parsed by member name. Any exception raised here is outside the try below.
                    WebServicePickups.CarrierCodeType? csType = MapToCarrierCodeWeb(udt.CarrierCode);
                    request.CarrierCode = (WebServicePickups.CarrierCodeType)Enum.Parse(typeof(WebServicePickups.CarrierCodeType), csType.ToString());
                    request.CarrierCodeSpecified = true;
                }
            }
            else
            {
                request.CarrierCodeSpecified = false;
            }

            if (udt.ClientDetail != null)
            {
                request.ClientDetail = new WebServicePickups.ClientDetail();
                request.ClientDetail.AccountNumber = udt.ClientDetail.AccountNumber;
                request.ClientDetail.IntegratorId = udt.ClientDetail.IntegratorId;
                if (udt.ClientDetail.Localization != null)
                {
                    request.ClientDetail.Localization = new WebServicePickups.Localization();
                    request.ClientDetail.Localization.LanguageCode = udt.ClientDetail.Localization.LanguageCode;
                    request.ClientDetail.Localization.LocaleCode = udt.ClientDetail.Localization.LocaleCode;
                }
                request.ClientDetail.MeterInstance = udt.ClientDetail.MeterInstance;
                request.ClientDetail.MeterNumber = udt.ClientDetail.MeterNumber;
                if (udt.ClientDetail.RegionSpecified)
                {
                    // Region is converted by member name between the business and service enums,
                    // so the names must match or Enum.Parse throws.
                    request.ClientDetail.Region = (WebServicePickups.ExpressRegionCode)Enum.Parse(typeof(WebServicePickups.ExpressRegionCode), udt.ClientDetail.Region.ToString());
                }
                request.ClientDetail.RegionSpecified = udt.ClientDetail.RegionSpecified;
            }
            request.ContactName = udt.ContactName;
            // A date is copied only when flagged as specified, but the flag itself is always
            // copied, so an absent date stays out of the serialized request.
            if (udt.EndDateSpecified)
            {
                request.EndDate = udt.EndDate;
            }
            request.EndDateSpecified = udt.EndDateSpecified;

            request.Location = udt.Location;
            request.PhoneExtension = udt.PhoneExtension;

            request.PhoneNumber = udt.PhoneNumber;
            request.PickupConfirmationNumber = udt.PickupConfirmationNumber;
            request.Reason = udt.Reason;
            request.Remarks = udt.Remarks;

            if (udt.ScheduledDateSpecified)
            {
                request.ScheduledDate = udt.ScheduledDate;
            }
            request.ScheduledDateSpecified = udt.ScheduledDateSpecified;

            // The payment value is converted by its name into the service's Payment enum; when it
            // is null, the request field keeps its default.
            if (udt.ShippingChargesPayment != null)
            {
                request.ShippingChargesPayment = (WebServicePickups.Payment)Enum.Parse(typeof(WebServicePickups.Payment), udt.ShippingChargesPayment.ToString());
            }

            // Credentials come from the resolved account, not from the business request. The user
            // key and password form the user credential, and the CSP key and password form the
            // parent credential.
            request.WebAuthenticationDetail = new WebServicePickups.WebAuthenticationDetail();
            request.WebAuthenticationDetail.UserCredential = new WebServicePickups.WebAuthenticationCredential();
            request.WebAuthenticationDetail.UserCredential.Key = account.UserKey;
            request.WebAuthenticationDetail.UserCredential.Password = account.UserPassword;
            request.WebAuthenticationDetail.ParentCredential = new WebServicePickups.WebAuthenticationCredential();
            request.WebAuthenticationDetail.ParentCredential.Key = account.CSPKey;
            request.WebAuthenticationDetail.ParentCredential.Password = account.CSPPassword;
            // Account number and meter come from the account, and the product id and version come
            // from WebServiceKeys constants, all set on a new ClientDetail.
            request.ClientDetail = new WebServicePickups.ClientDetail();
            request.ClientDetail.AccountNumber = account.AccountNumber;
            request.ClientDetail.MeterNumber = account.Meter;
            request.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
            request.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;

            request.Remarks = udt.Reason;
            // Version and TransactionDetail are sent as freshly constructed objects with no values
            // set here.
            request.Version = new WebServicePickups.VersionId();
            request.TransactionDetail = new WebServicePickups.TransactionDetail();

            #endregion CreateRequest

            // The client is created outside the try, so a failure here is not turned into a
            // FAILURE reply by this method and reaches the catch in CancelPickup instead.
            WebServicePickups.PickupPortTypeClient webClient = PortTypeClient(account, wsSettings);

            //Send the request.
            try
            {
                // The outgoing request is logged with the endpoint address before sending, and the
                // reply after it returns, so both legs appear in the transaction log.
                LogTransacation.Log(TransacationType.Send, _logger, this._eventaggregator, request, "Web Services", "Pickups Business Object", webClient.Endpoint.Address.ToString());

                // The payload records engine, gateway and transaction name. EndTime is stamped
                // after the call returns, and the payload is then published on
                // TransactionProcessingTimeEvent.
                TransactionProcessingTimePayload processTimePay = new TransactionProcessingTimePayload();
                processTimePay.Engine = "Web Services";
                processTimePay.Gateway = account.EndPointAddress;
                processTimePay.TransactionName = "Pickup Cancel";

                reply = webClient.cancelPickup(request);

                processTimePay.EndTime = System.DateTime.Now;
                this._eventaggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(processTimePay);

                LogTransacation.Log(TransacationType.Reply, _logger, this._eventaggregator, reply, "Web Services", "Pickups Business Object", webClient.Endpoint.Address.ToString());

                // A null reply from the service is replaced by a FAILURE reply. CancelPickup
                // matches this message text to report a timeout, so the text must stay identical
                // in both places.
                if (reply == null)
                {
                    WebServicePickups.CancelPickupReply r = new WebServicePickups.CancelPickupReply();
                    r.HighestSeverity = WebServicePickups.NotificationSeverityType.FAILURE;
                    WebServicePickups.Notification ntf = new WebServicePickups.Notification();
                    ntf.Message = "No response received from back-end system please try again later.";
                    r.Notifications = new WebServicePickups.Notification[] { ntf };

                    LogReply(_logger, _eventaggregator, reply, webClient);

                    _logger.Log("No response received from back-end system please try again later.", "Pickups",
                        Priority.High, 0, TraceEventType.Error);

                    return r;
                }
                else
                {
                    return reply;
                }
            }
            catch (System.TimeoutException)
            {
                // The timeout message is also matched by text in CancelPickup. Changing it here
                // without changing the check there would let the error pass through as an ordinary
                // FAILURE reply.
                WebServicePickups.CancelPickupReply r = new WebServicePickups.CancelPickupReply();
                r.HighestSeverity = WebServicePickups.NotificationSeverityType.FAILURE;
                WebServicePickups.Notification ntf = new WebServicePickups.Notification();
                ntf.Message = "A timeout has occurred communicating with the back-end system. Please try again later.";
                r.Notifications = new WebServicePickups.Notification[] { ntf };

                LogReply(_logger, _eventaggregator, reply, webClient);

                _logger.Log("A timeout has occurred communicating with the back-end system. " +
                    "Please try again later.", "Pickups",
                    Priority.High, 0, TraceEventType.Error);

                return r;
            }
            catch (System.Exception ex)
            {
                // Any other exception is returned as a FAILURE notification carrying the exception
                // message and stack trace, and it is not logged.
                WebServicePickups.CancelPickupReply r = new WebServicePickups.CancelPickupReply();
                r.HighestSeverity = WebServicePickups.NotificationSeverityType.FAILURE;
                WebServicePickups.Notification ntf = new WebServicePickups.Notification();
                ntf.Message = ex.Message + "\n" + ex.StackTrace;
                r.Notifications = new WebServicePickups.Notification[] { ntf };

                return r;
            }
        }

        /// <summary>
        /// Stores the container, logger, event aggregator, settings and job id in fields used by
        /// the private helpers, then returns a business CancelPickupReply. Errors are reported
        /// through notifications rather than thrown, because the whole body is wrapped in a catch
        /// that returns a single FAILURE notification.
        /// </summary>
        public CancelPickupReply CancelPickup(CancelPickupRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID)
        {

            CancelPickupReply reply;

            try
            {
                this._container = container;
                this._logger = logger;
                this._eventaggregator = eventaggregator;
                this._wsSettings = wsSettings;
                this._JobGUID = JobGUID;

                ICurrentSender currentSenderService = container.Resolve<ICurrentSender>();

                // The sender must have a web services meter with a non-blank account. Otherwise
                // the method returns a FAILURE reply before any account lookup or network call.
                if (currentSenderService.CurrentSender == null || currentSenderService.CurrentSender.WebServicesMeter == null
                    || String.IsNullOrWhiteSpace(currentSenderService.CurrentSender.WebServicesMeter.Account))
                {
                    String message = "Current sender is not web services enabled.  Please edit this sender and assign a web service meter.";

                    reply = new CancelPickupReply();
                    reply.Message = message;

                    Notification notify = new Notification();
                    notify.Message = message;
                    notify.Severity = NotificationSeverityType.FAILURE;

                    reply.Notifications = new Notification[] { notify };

                    return reply;
                }

                // The account, which supplies the endpoint and credentials used by cancelPickup,
                // is looked up by the current sender's account number.
                WebServicesAccount account = global::PriraVik.Client.Infrastructure.Transaction.WebServices.GetAccount(container, currentSenderService.CurrentSender.AccountNumber);

                TransactionProcessingTimePayload processTimePay = new TransactionProcessingTimePayload();
                processTimePay.Engine = "Web Services";
                processTimePay.Gateway = account.EndPointAddress;
                processTimePay.TransactionName = "Pickup Cancel";

                WebServicePickups.CancelPickupReply webServiceReply = cancelPickup(request, account, this._wsSettings);

                processTimePay.EndTime = System.DateTime.Now;
                this._eventaggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(processTimePay);

                //check if error is a timeout error and no pending detection is needed
                if (webServiceReply.HighestSeverity == WebServicePickups.NotificationSeverityType.FAILURE && webServiceReply.Notifications != null && webServiceReply.Notifications.Count() > 0)
                {
                    // Only the first notification is inspected. Example: when cancelPickup timed
                    // out, Notifications[0].Message holds the timeout text and timeOutError is
                    // true. The caller then gets a reply with a single notification of severity
                    // TIMEOUT, and HighestSeverity is left unset.
                    bool timeOutError = false;
                    bool noResponseError = false;

                    // Contains is used rather than equality, so a match still holds if the fixed
                    // phrase is surrounded by other text.
                    timeOutError = webServiceReply.Notifications[0].Message.Contains("A timeout has occurred communicating with the back-end system. Please try again later.");
                    noResponseError = webServiceReply.Notifications[0].Message.Contains("No response received from back-end system please try again later.");

                    if (timeOutError || noResponseError)
                    {
                        reply = new CancelPickupReply();

                        Notification n1 = new Notification();
                        n1.Severity = NotificationSeverityType.FAILURE;
                        n1.Message = webServiceReply.Notifications[0].Message;
                        n1.Severity = NotificationSeverityType.TIMEOUT;
                        reply.Notifications = new Notification[] { n1 };

                        return reply;
                    }
                }

                reply = new CancelPickupReply();

                reply.HighestSeverity = (NotificationSeverityType)Enum.Parse(typeof(PriraVik.Transaction.WebServices.Pickups.WebServicePickups.NotificationSeverityType), webServiceReply.HighestSeverity.ToString());

                reply.Message = webServiceReply.Message;

                // Notifications are copied one for one into a new array of the same length.
                // Severity is set only when the service marked it specified; otherwise it keeps
                // its default.
                reply.Notifications = new Notification[webServiceReply.Notifications.Length];

                for (int n = 0; n < webServiceReply.Notifications.Length; n++)
                {
                    reply.Notifications[n] = new Notification();
                    reply.Notifications[n].Code = webServiceReply.Notifications[n].Code;
                    reply.Notifications[n].Message = webServiceReply.Notifications[n].Message;
                    if (webServiceReply.Notifications[n].SeveritySpecified)
                    {
                        reply.Notifications[n].Severity = (NotificationSeverityType)Enum.Parse(typeof(NotificationSeverityType), webServiceReply.Notifications[n].Severity.ToString());
                    }
                    reply.Notifications[n].Source = webServiceReply.Notifications[n].Source;
                }

                // Transaction detail and its localization are copied only when present.
                if (webServiceReply.TransactionDetail != null)
                {
                    reply.TransactionDetail = new BusinessObjects.Pickup.TransactionDetail();
                    reply.TransactionDetail.CustomerTransactionId = webServiceReply.TransactionDetail.CustomerTransactionId;
                    if (webServiceReply.TransactionDetail.Localization != null)
                    {
                        reply.TransactionDetail.Localization = new BusinessObjects.Pickup.Localization();
                        reply.TransactionDetail.Localization.LanguageCode = webServiceReply.TransactionDetail.Localization.LanguageCode;
                        reply.TransactionDetail.Localization.LocaleCode = webServiceReply.TransactionDetail.Localization.LocaleCode;
                    }
                }

                // Version fields are copied straight from the service reply.
                reply.Version = new BusinessObjects.Pickup.VersionId();
                reply.Version.Intermediate = webServiceReply.Version.Intermediate;
                reply.Version.Major = webServiceReply.Version.Major;
                reply.Version.Minor = webServiceReply.Version.Minor;
                reply.Version.ServiceId = webServiceReply.Version.ServiceId;


                return reply;
            }
            catch (Exception e)
            {
                // Any exception, including one from building the request or creating the client,
                // becomes a reply with one FAILURE notification carrying only the exception
                // message.
                reply = new CancelPickupReply();

                Notification noti = new Notification();
                noti.Message = e.Message;
                noti.Severity = NotificationSeverityType.FAILURE;

                reply.Notifications = new Notification[] { noti };

                return reply;
            }
        }

        /// <summary>
        /// The three overloads differ only in reply type, and each logs under the "Pickups" source
        /// with the client's endpoint address.
        /// </summary>
        private void LogReply(ILogger logger, IEventAggregator eventaggregator, WebServicePickups.CreatePickupReply webServiceReply,
            WebServicePickups.PickupPortTypeClient client)
        {
            LogTransacation.Log(TransacationType.Reply, logger, eventaggregator, webServiceReply, "Web Services", "Pickups", client.Endpoint.Address.ToString());
        }

        private void LogReply(ILogger logger, IEventAggregator eventaggregator, WebServicePickups.PickupAvailabilityReply webServiceReply,
            WebServicePickups.PickupPortTypeClient client)
        {
            LogTransacation.Log(TransacationType.Reply, logger, eventaggregator, webServiceReply, "Web Services", "Pickups", client.Endpoint.Address.ToString());
        }

        private void LogReply(ILogger logger, IEventAggregator eventaggregator, WebServicePickups.CancelPickupReply webServiceReply,
            WebServicePickups.PickupPortTypeClient client)
        {
            LogTransacation.Log(TransacationType.Reply, logger, eventaggregator, webServiceReply, "Web Services", "Pickups", client.Endpoint.Address.ToString());
        }
    }
}
