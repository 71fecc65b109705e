/*
 * Requests pickup availability from a pickup web service for the current sender and converts the
 * service's reply back into business objects. AvailabilityRequest stores its collaborators in
 * shared fields, checks that the resolved sender has a web services meter account, fills in
 * account and meter data, and then calls availabilityRequest. availabilityRequest copies the
 * business request into the service's own types, using MapToCarrierCodeWeb for carriers, adds
 * credentials and client keys, calls the service and logs both the request and the reply. Timeouts
 * and empty responses come back as FAILURE replies with fixed messages, which AvailabilityRequest
 * recognizes by their text and turns into RETRY notifications.
 */
using PriraVik.BusinessObjects.Pickup;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;

namespace PriraVik.Transaction.WebServices.Pickups
{
    public partial class Pickups : IPickup
    {
        /// <summary>
        /// Returns a business PickupAvailabilityReply and reports problems through its
        /// Notifications rather than by throwing. The container must resolve an ICurrentSender, and
        /// the request must already carry the carriers, request types and any address or shipment
        /// data that availabilityRequest copies across.
        /// </summary>
        public PickupAvailabilityReply AvailabilityRequest(BusinessObjects.Pickup.PickupAvailabilityRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID="" )
        {
            // Created before the try block so that the catch below has a reply to attach the
            // exception message to. Any fields already copied from the service reply stay set when
            // that happens.
            PickupAvailabilityReply reply = new PickupAvailabilityReply();

            try
            {
                // These shared fields must be assigned before availabilityRequest runs, because it
                // logs and publishes through _logger and _eventaggregator rather than through
                // parameters.
                _container = container;
                _logger = logger;
                _eventaggregator = eventaggregator;
                _wsSettings = wsSettings;

                ICurrentSender csender = _container.Resolve<ICurrentSender>();

                // Each link is tested in order, so a missing sender, a missing meter, or a blank
                // or whitespace-only account all stop here with a single FAILURE notification and
                // no service call.
                if(csender.CurrentSender == null || csender.CurrentSender.WebServicesMeter == null || string.IsNullOrWhiteSpace(csender.CurrentSender.WebServicesMeter.Account))
                {
                    string msg = "Current sender is not web services enabled.  Please edit this sender and assign a web service meter.";

                    reply = new PickupAvailabilityReply();
                    reply.Notifications = new Notification[]
                    {
                        new Notification()
                        {
                            Message = msg,
                            Severity = NotificationSeverityType.FAILURE
                        }
                    };

                    return reply;
                }

                // The account returned here supplies the account number, meter, endpoint and
                // credentials used for the rest of the call.
                WebServicesAccount account = Client.Infrastructure.Transaction.WebServices.GetAccount(container, csender.CurrentSender.AccountNumber);

                //update the request with account info
                request.ClientDetail = new BusinessObjects.Pickup.ClientDetail();
                // These account values are written into the request object itself, so the caller's
                // request is changed by this call.
                request.ClientDetail.AccountNumber = account.AccountNumber;
                request.ClientDetail.MeterNumber = account.Meter;

                request.AccountNumber = new AssociatedAccount();
                request.AccountNumber.Type = AssociatedAccountNumberType.EXPRESS;
                request.AccountNumber.AccountNumber = account.AccountNumber;

                // Only the end time is set in this method. availabilityRequest publishes its own
                // payload as well, so a call that returns normally publishes
                // TransactionProcessingTimeEvent twice, while a call that throws inside the
                // service client publishes only this one.
                TransactionProcessingTimePayload timingPayload = new TransactionProcessingTimePayload();
                timingPayload.Engine = "Web Services";
                timingPayload.Gateway = account.EndPointAddress;
                timingPayload.TransactionName = "Pickup Availability";


                // availabilityRequest catches errors raised during the service call itself, but an
                // error raised while it builds the service request reaches the catch at the end of
                // this method.
                WebServicePickups.PickupAvailabilityReply webServicesReply = this.availabilityRequest(request, account, _wsSettings);

                timingPayload.EndTime = DateTime.Now;
                _eventaggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(timingPayload);


                // The service reply is only inspected for timeouts when it is a FAILURE with at
                // least one notification, and only its first notification is checked.
                if (webServicesReply.HighestSeverity == WebServicePickups.NotificationSeverityType.FAILURE
                    && webServicesReply.Notifications != null
                    && webServicesReply.Notifications.Count() > 0)
                {
                    //check notification messages for timeout...
                    bool blnIsTimeout = false;
                    bool blnNoResponseReceived = false;
                    // These substrings must match the fixed messages written by
                    // availabilityRequest for a timeout and for a null response; if either text
                    // changes, that case falls through to the general copy below instead.
                    blnIsTimeout = webServicesReply.Notifications[0].Message.Contains("A timeout has occurred communicating with the back-end system. Please try again later.");
                    blnNoResponseReceived = webServicesReply.Notifications[0].Message.Contains("No response received from back-end system please try again later.");
                    if ( blnIsTimeout || blnNoResponseReceived )
                    {
                        //Populate bo object response with timeout occurance message
                        reply = new PickupAvailabilityReply();
                        Notification tempNotification = new Notification();
                        tempNotification.Severity = NotificationSeverityType.FAILURE;
                        tempNotification.Message = webServicesReply.Notifications[0].Message;
                        tempNotification.Severity = NotificationSeverityType.RETRY;
                        // The reply sent back carries the service's message unchanged.
                        reply.Notifications = new Notification[]
                        {
                            tempNotification
                        };
                        return reply;
                    }
                }

                // The service uses the XmlSerializer Specified pattern, so each optional value is
                // copied only when its flag says the service actually sent it.
                if (webServicesReply.CloseTimeSpecified)
                {
                    reply.CloseTime = webServicesReply.CloseTime;
                }

                if (webServicesReply.CloseTimeTypeSpecified)
                {
                    // Enum values are converted between the service type and the business type by
                    // member name. A name with no match makes Enum.Parse throw an
                    // ArgumentException, which the catch below turns into a FAILURE notification.
                    reply.CloseTimeType = (CloseTimeType)(Enum.Parse(typeof(CloseTimeType), webServicesReply.CloseTimeType.ToString()));
                }

                reply.HighestSeverity = (NotificationSeverityType)(Enum.Parse(typeof(WebServicePickups.NotificationSeverityType), webServicesReply.HighestSeverity.ToString()));

                if (webServicesReply.LocalTimeSpecified)
                {
                    reply.LocalTime = webServicesReply.LocalTime;
                }

                // If the service sent no Notifications array this line throws, and the catch
                // returns the partly filled reply with that exception's message as its only
                // notification.
                reply.Notifications = new Notification[webServicesReply.Notifications.Length];
                // Notifications are copied index for index, so the reply keeps the service's order
                // and count.
                for (int i = 0; i < webServicesReply.Notifications.Length; i++)
                {
                    reply.Notifications[i] = new Notification();
                    reply.Notifications[i].Code = webServicesReply.Notifications[i].Code;
                    reply.Notifications[i].Message = webServicesReply.Notifications[i].Message;
                    // When no severity was sent, the business notification keeps its type's
                    // default severity.
                    if (webServicesReply.Notifications[i].SeveritySpecified)
                    {
                        reply.Notifications[i].Severity = (NotificationSeverityType)(Enum.Parse(typeof(NotificationSeverityType), webServicesReply.Notifications[i].Severity.ToString()));
                    }
                    reply.Notifications[i].Source = webServicesReply.Notifications[i].Source;
                }

                // Options may be absent; in that case reply.Options is left unset instead of
                // becoming an empty array.
                if (webServicesReply.Options != null)
                {
                    reply.Options = new PickupScheduleOption[webServicesReply.Options.Length];
                    for (int i = 0; i < webServicesReply.Options.Length; i++)
                    {
                        reply.Options[i] = new PickupScheduleOption();
                        reply.Options[i].AccessTime = webServicesReply.Options[i].AccessTime;
                        if (webServicesReply.Options[i].AvailableSpecified)
                        {
                            reply.Options[i].Available = webServicesReply.Options[i].Available;
                        }
                        if (webServicesReply.Options[i].CarrierSpecified)
                        {
                            reply.Options[i].Carrier = (CarrierCodeType)(Enum.Parse(typeof(CarrierCodeType), webServicesReply.Options[i].Carrier.ToString()));
                        }
                        if (webServicesReply.Options[i].CountryRelationshipSpecified)
                        {
                            reply.Options[i].CountryRelationship = (CountryRelationshipType)(Enum.Parse(typeof(CountryRelationshipType), webServicesReply.Options[i].CountryRelationship.ToString()));
                        }
                        if (webServicesReply.Options[i].CutOffTimeSpecified)
                        {
                            reply.Options[i].CutOffTime = webServicesReply.Options[i].CutOffTime;
                        }
                        reply.Options[i].Description = webServicesReply.Options[i].AccessTime;
                        if (webServicesReply.Options[i].PickupDateSpecified)
                        {
                            reply.Options[i].PickupDate = webServicesReply.Options[i].PickupDate;
                        }
                        if (webServicesReply.Options[i].ResidentialAvailableSpecified)
                        {
                            reply.Options[i].ResidentialAvailable = webServicesReply.Options[i].ResidentialAvailable;
                        }
                        if (webServicesReply.Options[i].ScheduleDaySpecified)
                        {
                            reply.Options[i].ResidentialAvailable = webServicesReply.Options[i].ResidentialAvailable;
                        }
                    }
                }

                if (webServicesReply.RequestTimestampSpecified)
                {
                    reply.RequestTimestamp = webServicesReply.RequestTimestamp;
                }
                // Localization is copied only when the service sent it inside TransactionDetail.
                if (webServicesReply.TransactionDetail != null)
                {
                    reply.TransactionDetail = new BusinessObjects.Pickup.TransactionDetail();
                    reply.TransactionDetail.CustomerTransactionId = webServicesReply.TransactionDetail.CustomerTransactionId;
                    if (webServicesReply.TransactionDetail.Localization != null)
                    {
                        reply.TransactionDetail.Localization = new BusinessObjects.Pickup.Localization();
                        reply.TransactionDetail.Localization.LanguageCode = webServicesReply.TransactionDetail.Localization.LanguageCode;
                        reply.TransactionDetail.Localization.LocaleCode = webServicesReply.TransactionDetail.Localization.LocaleCode;
                    }
                }
                // Version is read without a null check, so a reply without a version throws here
                // and ends up in the catch below.
                reply.Version = new VersionId();
                reply.Version.Intermediate = webServicesReply.Version.Intermediate;
                reply.Version.Major = webServicesReply.Version.Major;
                reply.Version.Minor = webServicesReply.Version.Minor;
                reply.Version.ServiceId = webServicesReply.Version.ServiceId;

                return reply;
            }
            catch (Exception ex)
            {
                // Any exception in the steps above, including a failed mapping, ends here as a
                // single FAILURE notification carrying only the exception message.
                Notification notification = new Notification();
                notification.Severity = NotificationSeverityType.FAILURE;
                notification.Message = ex.Message;

                reply.Notifications = new Notification[]
                {
                    notification
                };

                return reply;
            }
        }

        /// <summary>
        /// Maps business carrier codes to the service's codes. FDXC and FDXE both become FDXE, and
        /// Express Freight's FDEF stays FDEF. Any other code yields null so the caller can skip it.
        /// </summary>
        private WebServicePickups.CarrierCodeType? MapToCarrierCodeWeb(BusinessObjects.Pickup.CarrierCodeType carrierCode)
        {
            // Example: FDXC and FDXE both map to FDXE, FDXG maps to FDXG, and a code not listed
            // falls to the default case.
            switch (carrierCode)
            {
                case BusinessObjects.Pickup.CarrierCodeType.FDEF:
                    return WebServicePickups.CarrierCodeType.FDEF;
                case BusinessObjects.Pickup.CarrierCodeType.FDXG:
                    return WebServicePickups.CarrierCodeType.FDXG;
                case BusinessObjects.Pickup.CarrierCodeType.FXCC:
                    return WebServicePickups.CarrierCodeType.FXCC;
                case BusinessObjects.Pickup.CarrierCodeType.FXFR:
                    return WebServicePickups.CarrierCodeType.FXFR;
                case BusinessObjects.Pickup.CarrierCodeType.FXSP:
                    return WebServicePickups.CarrierCodeType.FXSP;
                case BusinessObjects.Pickup.CarrierCodeType.FDXC:
                case BusinessObjects.Pickup.CarrierCodeType.FDXE:
                    return WebServicePickups.CarrierCodeType.FDXE;
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Builds the service request from the business request udt, sends it with the account's
        /// credentials, and returns the raw service reply. Only exceptions thrown inside the inner
        /// try become FAILURE replies; errors while copying the request propagate to
        /// AvailabilityRequest.
        /// </summary>
        private PriraVik.Transaction.WebServices.Pickups.WebServicePickups.PickupAvailabilityReply availabilityRequest(BusinessObjects.Pickup.PickupAvailabilityRequest udt, WebServicesAccount account, WSSettings wsSettings)
        {
            // Stays as an empty reply unless the service call returns, and is the value passed to
            // LogReply when a timeout occurs.
            WebServicePickups.PickupAvailabilityReply ret = new WebServicePickups.PickupAvailabilityReply();

            WebServicePickups.PickupAvailabilityRequest webServicesRequest = new WebServicePickups.PickupAvailabilityRequest();

            // The account type is copied only when AccountTypeSpecified is set on the business
            // object.
            if (udt.AccountNumber != null)
            {
                webServicesRequest.AccountNumber = new WebServicePickups.AssociatedAccount();
                webServicesRequest.AccountNumber.AccountNumber = udt.AccountNumber.AccountNumber;

                if (udt.AccountNumber.AccountTypeSpecified)
                {
                    webServicesRequest.AccountNumber.Type = (WebServicePickups.AssociatedAccountNumberType)(Enum.Parse(typeof(WebServicePickups.AssociatedAccountNumberType), udt.AccountNumber.Type.ToString()));
                }
                webServicesRequest.AccountNumber.AccountNumber = udt.AccountNumber.AccountNumber;
            }

            // The array has one slot per input carrier. A carrier for which MapToCarrierCodeWeb
            // returns null leaves its slot at the service enum's default value, so the array never
            // gets shorter. udt.Carriers must not be null.
            webServicesRequest.Carriers = new WebServicePickups.CarrierCodeType[udt.Carriers.Length];
            for (int i = 0; i < udt.Carriers.Length; i++)
            {
                WebServicePickups.CarrierCodeType? val = MapToCarrierCodeWeb(udt.Carriers[i]);
                if (val.HasValue)
                {
                    webServicesRequest.Carriers[i] = val.Value;
                }
            }

            // Region is converted by name only when RegionSpecified is set, and the flag is copied
            // as well so the serializer knows whether to send it.
            if (udt.ClientDetail != null)
            {
                webServicesRequest.ClientDetail = new WebServicePickups.ClientDetail();
                webServicesRequest.ClientDetail.AccountNumber = udt.ClientDetail.AccountNumber;
                webServicesRequest.ClientDetail.IntegratorId = udt.ClientDetail.AccountNumber;
                if (udt.ClientDetail.Localization != null)
                {
                    webServicesRequest.ClientDetail.Localization = new WebServicePickups.Localization();
                    webServicesRequest.ClientDetail.Localization.LanguageCode = udt.ClientDetail.Localization.LanguageCode;
                    webServicesRequest.ClientDetail.Localization.LocaleCode = udt.ClientDetail.Localization.LocaleCode;
                }
                webServicesRequest.ClientDetail.MeterInstance = udt.ClientDetail.MeterInstance;
                webServicesRequest.ClientDetail.MeterNumber = udt.ClientDetail.MeterNumber;
                if (udt.ClientDetail.RegionSpecified)
                {
                    webServicesRequest.ClientDetail.Region = (WebServicePickups.ExpressRegionCode)(Enum.Parse(typeof(WebServicePickups.ExpressRegionCode), udt.ClientDetail.Region.ToString()));
                }
                webServicesRequest.ClientDetail.RegionSpecified = udt.ClientDetail.RegionSpecified;
            }

            if (udt.CustomerCloseTimeSpecified)
            {
                // Times go out as 24-hour text; for example, a close time of 5:30 PM becomes
                // "17:30:00". DispatchDate, by contrast, stays a date value.
                webServicesRequest.CustomerCloseTime = udt.CustomerCloseTime.ToString("HH:mm:ss");
            }
            if (udt.DispatchDateSpecified)
            {
                webServicesRequest.DispatchDate = udt.DispatchDate;
            }
            webServicesRequest.DispatchDateSpecified = udt.DispatchDateSpecified;

            // NumberOfBusinessDays is copied as it is, without a Specified check.
            webServicesRequest.NumberOfBusinessDays = udt.NumberOfBusinessDays;

            if (udt.PackageReadyTimeSpecified)
            {
                webServicesRequest.PackageReadyTime = udt.PackageReadyTime.ToString("HH:mm:ss");
            }

            if (udt.PickupAddress != null)
            {
                webServicesRequest.PickupAddress = new WebServicePickups.Address();
                webServicesRequest.PickupAddress.City = udt.PickupAddress.City;
                webServicesRequest.PickupAddress.CountryCode = udt.PickupAddress.CountryCode;
                webServicesRequest.PickupAddress.CountryName = udt.PickupAddress.CountryName;
                webServicesRequest.PickupAddress.PostalCode = udt.PickupAddress.PostalCode;
                if (udt.PickupAddress.ResidentialSpecified)
                {
                    webServicesRequest.PickupAddress.Residential = udt.PickupAddress.Residential;
                }
                webServicesRequest.PickupAddress.ResidentialSpecified = udt.PickupAddress.ResidentialSpecified;
                webServicesRequest.PickupAddress.StateOrProvinceCode = udt.PickupAddress.StateOrProvinceCode;
                // Street lines are copied one by one into a new array of the same length; a null
                // StreetLines array throws here.
                webServicesRequest.PickupAddress.StreetLines = new string[udt.PickupAddress.StreetLines.Length];
                for (int i = 0; i < udt.PickupAddress.StreetLines.Length; i++)
                {
                    webServicesRequest.PickupAddress.StreetLines[i] = udt.PickupAddress.StreetLines[i];
                }
                webServicesRequest.PickupAddress.UrbanizationCode = udt.PickupAddress.UrbanizationCode;
            }

            // Request types are converted by member name, so every business value must have a
            // service counterpart with the same name. udt.PickupRequestType must not be null.
            webServicesRequest.PickupRequestType = new WebServicePickups.PickupRequestType[udt.PickupRequestType.Length];
            for (int i = 0; i < udt.PickupRequestType.Length; i++)
            {
                webServicesRequest.PickupRequestType[i] = (WebServicePickups.PickupRequestType)(Enum.Parse(typeof(WebServicePickups.PickupRequestType), udt.PickupRequestType[i].ToString()));
            }

            if (udt.ShipmentAttributes != null)
            {
                webServicesRequest.ShipmentAttributes = new WebServicePickups.PickupShipmentAttributes();
                if (udt.ShipmentAttributes.Dimensions != null)
                {
                    // Dimensions are sent only when height, width and length are all positive. For
                    // example, 10 by 5 by 0 sends no Dimensions element at all, even though the
                    // units are set on the business object.
                    if (udt.ShipmentAttributes.Dimensions.Height > 0 && udt.ShipmentAttributes.Dimensions.Width > 0 && udt.ShipmentAttributes.Dimensions.Length > 0)
                    {
                        webServicesRequest.ShipmentAttributes.Dimensions = new WebServicePickups.Dimensions();
                        webServicesRequest.ShipmentAttributes.Dimensions.Height = udt.ShipmentAttributes.Dimensions.Height.ToString();
                        webServicesRequest.ShipmentAttributes.Dimensions.Width = udt.ShipmentAttributes.Dimensions.Width.ToString();
                        webServicesRequest.ShipmentAttributes.Dimensions.Length = udt.ShipmentAttributes.Dimensions.Length.ToString();
                        webServicesRequest.ShipmentAttributes.Dimensions.Units = (WebServicePickups.LinearUnits)(Enum.Parse(typeof(WebServicePickups.LinearUnits), udt.ShipmentAttributes.Dimensions.Units.ToString()));
                        webServicesRequest.ShipmentAttributes.Dimensions.UnitsSpecified = true;
                    }

                }
                if (udt.ShipmentAttributes.PackagingTypeSpecified)
                {
                    webServicesRequest.ShipmentAttributes.PackagingType = (WebServicePickups.PackagingType)(Enum.Parse(typeof(WebServicePickups.PackagingType), udt.ShipmentAttributes.PackagingType.ToString()));
                }
                webServicesRequest.ShipmentAttributes.PackagingTypeSpecified = udt.ShipmentAttributes.PackagingTypeSpecified;
                if (udt.ShipmentAttributes.ServiceTypeSpecified)
                {
                    webServicesRequest.ShipmentAttributes.ServiceType = (WebServicePickups.ServiceType)(Enum.Parse(typeof(WebServicePickups.ServiceType), udt.ShipmentAttributes.ServiceType.ToString()));
                }
                webServicesRequest.ShipmentAttributes.ServiceTypeSpecified = udt.ShipmentAttributes.ServiceTypeSpecified;
                if (udt.ShipmentAttributes.Weight != null)
                {
                    webServicesRequest.ShipmentAttributes.Weight = new WebServicePickups.Weight();
                    webServicesRequest.ShipmentAttributes.Weight.Units = (WebServicePickups.WeightUnits)(Enum.Parse(typeof(WebServicePickups.WeightUnits), udt.ShipmentAttributes.Weight.Units.ToString()));
                    // Weight units are always marked as specified, but the value is marked as
                    // specified only when it is above zero. A weight of 0 therefore goes out with
                    // units and without a value.
                    webServicesRequest.ShipmentAttributes.Weight.UnitsSpecified = true;
                    webServicesRequest.ShipmentAttributes.Weight.Value = udt.ShipmentAttributes.Weight.Value;
                    webServicesRequest.ShipmentAttributes.Weight.ValueSpecified = udt.ShipmentAttributes.Weight.Value > 0 ? true : false;
                }
            }

            // Two credential pairs are sent: the account's user key and password, and a parent key
            // and password taken from the CSP fields of the same account.
            webServicesRequest.WebAuthenticationDetail = new WebServicePickups.WebAuthenticationDetail();
            webServicesRequest.WebAuthenticationDetail.UserCredential = new PriraVik.Transaction.WebServices.Pickups.WebServicePickups.WebAuthenticationCredential();
            webServicesRequest.WebAuthenticationDetail.UserCredential.Key = account.UserKey;
            webServicesRequest.WebAuthenticationDetail.UserCredential.Password = account.UserPassword;

            webServicesRequest.WebAuthenticationDetail.ParentCredential = new PriraVik.Transaction.WebServices.Pickups.WebServicePickups.WebAuthenticationCredential();
            webServicesRequest.WebAuthenticationDetail.ParentCredential.Key = account.CSPKey;
            webServicesRequest.WebAuthenticationDetail.ParentCredential.Password = account.CSPPassword;

            // The ClientDetail that goes out carries the account number and meter from the
            // account, together with the product id and version from WebServiceKeys.
            webServicesRequest.ClientDetail = new WebServicePickups.ClientDetail();
            webServicesRequest.ClientDetail.AccountNumber = account.AccountNumber;
            webServicesRequest.ClientDetail.MeterNumber = account.Meter;
            webServicesRequest.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
            webServicesRequest.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;

            // Version and TransactionDetail are sent as empty objects.
            webServicesRequest.Version = new WebServicePickups.VersionId();

            webServicesRequest.TransactionDetail = new WebServicePickups.TransactionDetail();


            //Declare client
            WebServicePickups.PickupPortTypeClient client = PortTypeClient(account, wsSettings);

            try
            {
                // The outgoing request is logged before the call, together with the client's
                // endpoint address.
                LogTransacation.Log(TransacationType.Web_Services_Post, _logger, _eventaggregator, webServicesRequest, "Web Services", "Pickups Business Object", client.Endpoint.Address.ToString());

                TransactionProcessingTimePayload timingPayload = new TransactionProcessingTimePayload();
                timingPayload.Engine = "Web Services";
                timingPayload.Gateway = account.EndPointAddress;
                timingPayload.TransactionName = "Pickup Availability";

                // The timing event and the reply log below run only when this call returns; if it
                // throws, neither one happens.
                ret = client.getPickupAvailability(webServicesRequest);

                timingPayload.EndTime = DateTime.Now;
                _eventaggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(timingPayload);

                LogTransacation.Log(TransacationType.Web_Services_Reply, _logger, _eventaggregator, ret, "Web Services", "Pickups Business Object", client.Endpoint.Address.ToString());

                // A null reply is replaced by a FAILURE reply whose message must stay identical to
                // the text AvailabilityRequest searches for, so that it becomes a RETRY
                // notification.
                if (ret == null) {
                    WebServicePickups.PickupAvailabilityReply tempReply = new WebServicePickups.PickupAvailabilityReply();
                    tempReply.HighestSeverity = WebServicePickups.NotificationSeverityType.FAILURE;
                    WebServicePickups.Notification tempNotification = new WebServicePickups.Notification();
                    tempNotification.Message = "No response received from back-end system please try again later.";
                    tempReply.Notifications = new WebServicePickups.Notification[1] { tempNotification };
                    LogReply(_logger, _eventaggregator, ret, client);
                    _logger.Log("No response received from back-end system please try again later.", "Pickups", Priority.Medium, 0, TraceEventType.Error);
                    return tempReply;
                }
                return ret;
            }
            catch (TimeoutException ex)
            {
                // The fixed timeout text here is likewise matched by AvailabilityRequest, which
                // reports it as RETRY instead of copying the full reply.
                WebServicePickups.PickupAvailabilityReply tempReply = new WebServicePickups.PickupAvailabilityReply();
                tempReply.HighestSeverity = WebServicePickups.NotificationSeverityType.FAILURE;
                WebServicePickups.Notification tempNotification = new WebServicePickups.Notification();
                tempNotification.Message = "A timeout has occurred communicating with the back-end system. Please try again later.";
                tempReply.Notifications = new WebServicePickups.Notification[1] { tempNotification };
                LogReply(_logger, _eventaggregator, ret, client);
                _logger.Log("A timeout has occurred communicating with the back-end system. Please try again later.", "Pickups", Priority.Medium, 0, TraceEventType.Error);
                return tempReply;
            }
            catch (Exception ex)
            {
                // Any other exception from the call becomes a FAILURE reply whose message joins
                // the exception message and stack trace with a newline. AvailabilityRequest copies
                // it into the business notifications as is.
                WebServicePickups.PickupAvailabilityReply tempReply = new WebServicePickups.PickupAvailabilityReply();
                tempReply.HighestSeverity = WebServicePickups.NotificationSeverityType.FAILURE;
                WebServicePickups.Notification tempNotification = new WebServicePickups.Notification();
                tempNotification.Message = ex.Message + "\n" + ex.StackTrace;
                tempReply.Notifications = new WebServicePickups.Notification[1] { tempNotification };
                return tempReply;
            }
        }
    }
}
