using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.BusinessObjects.Tracking;

namespace PriraVik.Transaction.WebServices.Tracking
{
    /// <summary>
    /// Asks the carrier's track service to e-mail shipment notifications for one tracked shipment
    /// (ISendEmailAlert, registered by WebServicesTrackingModule): each address of the
    /// notification gets the events its flags ask for. Failures come back in the reply, not as
    /// exceptions.
    /// </summary>
    public class EmailNotification : ISendEmailAlert
    {
        public TrackingNotificationReply Notify(TrackingNotification r, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
        {
            TrackingNotificationReply reply = new TrackingNotificationReply();
            try
            {
                reply.TrackingNumber = r.TrackingNumber;
                if (r.Recipient != null) reply.RecipientEmailAddress = r.Recipient.Address ?? "";
                if (r.Shipper != null) reply.ShipperEmailAddress = r.Shipper.Address ?? "";
                if (r.Other1 != null) reply.Other1EmailAddress = r.Other1.Address ?? "";
                if (r.Other2 != null) reply.Other2EmailAddress = r.Other2.Address ?? "";
                if (r.Broker != null) reply.BrokerEmailAddress = r.Broker.Address ?? "";
                reply.SenderEmailAddress = r.SenderEmail ?? "";

                ICurrentSender currentSender = container.Resolve<ICurrentSender>();
                if (currentSender.CurrentSender == null || currentSender.CurrentSender.WebServicesMeter == null || string.IsNullOrWhiteSpace(currentSender.CurrentSender.WebServicesMeter.Account))
                {
                    reply.Error = true;
                    reply.Message = "Current sender is not web services enabled.  Please edit this sender and assign a web service meter.";
                    return reply;
                }

                WebServicesTracking.SendNotificationsRequest request = BuildRequest(r, container);
                if (request.EventNotificationDetail.EventNotifications.Length == 0)
                {
                    reply.Error = true;
                    reply.Message = "No e-mail address with a notification selected.";
                    return reply;
                }

                WebServicesAccount account = Client.Infrastructure.Transaction.WebServices.GetAccount(container, currentSender.CurrentSender.AccountNumber);
                request.WebAuthenticationDetail = new WebServicesTracking.WebAuthenticationDetail();
                request.WebAuthenticationDetail.UserCredential = new WebServicesTracking.WebAuthenticationCredential();
                request.WebAuthenticationDetail.UserCredential.Key = account.UserKey;
                request.WebAuthenticationDetail.UserCredential.Password = account.UserPassword;
                request.WebAuthenticationDetail.ParentCredential = new WebServicesTracking.WebAuthenticationCredential();
                request.WebAuthenticationDetail.ParentCredential.Key = WebServiceKeys.Key;
                request.WebAuthenticationDetail.ParentCredential.Password = WebServiceKeys.Password;
                request.ClientDetail.AccountNumber = account.AccountNumber;
                request.ClientDetail.MeterNumber = account.Meter;

                // The same hosts as the other track service calls: beta when the account's
                // endpoint names BETA, production otherwise.
                EndpointAddress endpoint = new EndpointAddress("https://ws.carrier.example:443/web-services/track");
                if (account.EndPointAddress.ToUpper().Contains("BETA")) endpoint = new EndpointAddress("https://wsbeta.carrier.example:443/web-services/track");

                WebServicesTracking.TrackPortTypeClient client = new WebServicesTracking.TrackPortTypeClient(new BasicHttpsBinding(), endpoint);
                if (wsSettings != null)
                {
                    BasicHttpsBinding binding = (BasicHttpsBinding)client.Endpoint.Binding;
                    if (wsSettings.ProxyEnabled)
                    {
                        binding.UseDefaultWebProxy = true;
                        WebRequest.DefaultWebProxy = wsSettings.Proxy;
                    }
                    binding.MaxReceivedMessageSize = wsSettings.MaxLength;
                    binding.ReceiveTimeout = wsSettings.RecieveTimeOut;
                }

                TransactionProcessingTimePayload payload = new TransactionProcessingTimePayload();
                payload.Engine = "Web Services";
                payload.Gateway = endpoint.ToString();
                payload.TransactionName = "Email Notification";

                // The credentials are left out of the logged request.
                WebServicesTracking.WebAuthenticationDetail authentication = request.WebAuthenticationDetail;
                request.WebAuthenticationDetail = null;
                LogTransacation.Log(TransacationType.Send, logger, eventaggregator, request, "Web Services", "Tracking Web Services Provider", client.Endpoint.Address.ToString());
                request.WebAuthenticationDetail = authentication;

                WebServicesTracking.SendNotificationsReply serviceReply = client.sendNotifications(request);
                payload.EndTime = DateTime.Now;
                eventaggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(payload);
                LogTransacation.Log(TransacationType.Reply, logger, eventaggregator, serviceReply, "Web Services", "Tracking Web Services Provider", client.Endpoint.Address.ToString());

                ReadReply(serviceReply, reply);
            }
            catch (TimeoutException)
            {
                reply.Error = true;
                reply.Message = Constants.TIMEOUTMESSAGE;
            }
            catch (Exception ex)
            {
                reply.Error = true;
                reply.Message = "Web Service Error: " + ex.Message;
            }
            return reply;
        }

        /// <summary>
        /// The request without credentials: the shipment, the sender, the personal message and
        /// one notification per e-mail address that asks for at least one event.
        /// </summary>
        internal static WebServicesTracking.SendNotificationsRequest BuildRequest(TrackingNotification r, IUnityContainer container)
        {
            WebServicesTracking.SendNotificationsRequest request = new WebServicesTracking.SendNotificationsRequest();
            ILocaleService localeService = container.Resolve<ILocaleService>();
            WebServicesTracking.Localization localization = new WebServicesTracking.Localization();
            localization.LanguageCode = localeService.LanguageCode;
            localization.LocaleCode = localeService.LocaleCode;
            if (localeService.LanguageCode == "EN" && localeService.LocaleCode == "") localization.LocaleCode = "US";

            request.ClientDetail = new WebServicesTracking.ClientDetail();
            request.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
            request.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;
            request.ClientDetail.Localization = localization;
            request.Version = new WebServicesTracking.VersionId();
            request.TransactionDetail = new WebServicesTracking.TransactionDetail();
            request.TransactionDetail.CustomerTransactionId = TransactionID.ID("Notify_" + r.TrackingNumber);

            request.TrackingNumber = r.TrackingNumber;
            if (!string.IsNullOrWhiteSpace(r.UniqueID)) request.TrackingNumberUniqueId = r.UniqueID;
            if (r.ShipDate.HasValue)
            {
                request.ShipDateRangeBegin = r.ShipDate.Value.Date;
                request.ShipDateRangeBeginSpecified = true;
                request.ShipDateRangeEnd = r.ShipDate.Value.Date;
                request.ShipDateRangeEndSpecified = true;
            }
            request.SenderEmailAddress = r.SenderEmail;
            request.SenderContactName = r.SenderName;

            request.EventNotificationDetail = new WebServicesTracking.ShipmentEventNotificationDetail();
            request.EventNotificationDetail.PersonalMessage = r.PersonalMessage;
            List<WebServicesTracking.ShipmentEventNotificationSpecification> notifications = new List<WebServicesTracking.ShipmentEventNotificationSpecification>();
            foreach (EmailAddress email in r.AllEmails)
            {
                List<WebServicesTracking.NotificationEventType> events = new List<WebServicesTracking.NotificationEventType>();
                if (email.ShipmentNotification) events.Add(WebServicesTracking.NotificationEventType.ON_SHIPMENT);
                if (email.TenderNotification) events.Add(WebServicesTracking.NotificationEventType.ON_TENDER);
                if (email.ExceptionNotification) events.Add(WebServicesTracking.NotificationEventType.ON_EXCEPTION);
                if (email.DeliveryNotification) events.Add(WebServicesTracking.NotificationEventType.ON_DELIVERY);
                if (events.Count == 0) continue;

                WebServicesTracking.ShipmentEventNotificationSpecification notification = new WebServicesTracking.ShipmentEventNotificationSpecification();
                notification.Events = events.ToArray();
                notification.NotificationDetail = new WebServicesTracking.NotificationDetail();
                notification.NotificationDetail.EmailDetail = new WebServicesTracking.EMailDetail();
                notification.NotificationDetail.EmailDetail.EmailAddress = email.Address;
                notification.NotificationDetail.Localization = localization;
                notification.FormatSpecification = new WebServicesTracking.ShipmentNotificationFormatSpecification();
                notification.FormatSpecification.Type = (WebServicesTracking.NotificationFormatType)Enum.Parse(typeof(WebServicesTracking.NotificationFormatType), PriraVik.BusinessObjects.EnumNames.MemberName(email.Format).ToUpper());
                notification.FormatSpecification.TypeSpecified = true;
                notifications.Add(notification);
            }
            request.EventNotificationDetail.EventNotifications = notifications.ToArray();
            return request;
        }

        /// <summary>
        /// ERROR and FAILURE mark the reply as failed; every notification's text is kept, joined
        /// with "; ".
        /// </summary>
        internal static void ReadReply(WebServicesTracking.SendNotificationsReply serviceReply, TrackingNotificationReply reply)
        {
            if (serviceReply == null)
            {
                reply.Error = true;
                reply.Message = Constants.BACKENDSYSTEMDOWN;
                return;
            }
            reply.Error = serviceReply.HighestSeverity == WebServicesTracking.NotificationSeverityType.ERROR || serviceReply.HighestSeverity == WebServicesTracking.NotificationSeverityType.FAILURE;
            if (serviceReply.Notifications != null)
                reply.Message = string.Join("; ", serviceReply.Notifications.Where(n => !string.IsNullOrWhiteSpace(n.Message)).Select(n => n.Message));
        }
    }
}
