/*
 * Sends a create-pickup request to the carrier's pickup web service and turns the service reply
 * into the application's own CreatePickupReply. CreatePickup first checks that the current sender,
 * resolved from the Unity container, has a web services meter account; if not, it returns an error
 * reply and makes no service call. Otherwise it looks up the account, calls createPickup and
 * copies the reply field by field. Service enums become application enums by name through
 * Enum.Parse, and optional values are copied only when their Specified flag is set. Any exception
 * along the way is returned as an error reply rather than thrown. PortTypeClient builds the
 * service client, picking a beta or production endpoint from the account and applying proxy,
 * message size and timeout settings.
 */
using PriraVik.BusinessObjects.Pickup;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System.Net;

namespace PriraVik.Transaction.WebServices.Pickups
{
    public partial class Pickups : IPickup
    {
        /// <summary>
        /// Dependencies are kept on the instance; each CreatePickup call overwrites these fields
        /// with the values passed to it.
        /// </summary>
        private IUnityContainer _container;
        private ILogger _logger;
        private IEventAggregator _eventaggregator;
        private WSSettings _wsSettings;
        /// <summary>
        /// Starts as an empty string and is not assigned by CreatePickup, even though CreatePickup
        /// takes a JobGUID parameter.
        /// </summary>
        private string _JobGUID = "";
        /// <summary>
        /// Nothing is injected here; every dependency arrives as a CreatePickup argument.
        /// </summary>
        public Pickups()
        {

        }

        /// <summary>
        /// Returns a reply in every case: an error reply when the sender has no meter account, a
        /// warning-style reply for back-end timeouts, a mapped copy of the service reply on success
        /// or service error, or an error reply carrying the exception message if anything throws.
        /// </summary>
        public CreatePickupReply CreatePickup(
            CreatePickupRequest request, 
            IUnityContainer container, 
            ILogger logger,
            IEventAggregator eventaggregator,
            WSSettings wsSettings,
            string JobGUID = "")
        {
            // This reply object is the one filled and returned on the normal path; the early exits
            // and the catch block return fresh objects instead.
            CreatePickupReply processReply = new CreatePickupReply();
            try
            {
                // The fields are set before anything can fail, so they hold this call's
                // dependencies even when the call ends in the catch block.
                _container = container;
                _logger = logger;
                _eventaggregator = eventaggregator;
                _wsSettings = wsSettings;
                
                // ICurrentSender is resolved on every call, so the check below uses whichever
                // sender is current at that moment.
                var sender = container.Resolve<ICurrentSender>();
                // Any one of three gaps rejects the request: no current sender, no meter, or a
                // meter account that is null, empty or whitespace only. For example, an Account of
                // three spaces fails IsNullOrWhiteSpace and leads to the error reply below.
                if (sender.CurrentSender == null || sender.CurrentSender.WebServicesMeter == null || string.IsNullOrWhiteSpace(sender.CurrentSender.WebServicesMeter.Account))
                {
                    // This text goes to the caller as-is, as the message of the only notification
                    // on the reply.
                    string reason = "Current sender is not web services enabled.  Please edit this sender and assign a web service meter.";

                    // Error is set and one ERROR notification is added; no other reply field is
                    // filled.
                    processReply = new CreatePickupReply
                    {
                        Error = true,
                        Notifications =
                        {
                            new Notification()
                            {
                                Message = reason,
                                Severity = NotificationSeverityType.ERROR
                            }
                        }


                    };

                    // Returning here means GetAccount and the service call are never reached for a
                    // sender without a meter.
                    return processReply;
                }

                // The account is looked up by the current sender's AccountNumber, not by the meter
                // account checked above.
                var account = PriraVik.Client.Infrastructure.Transaction.WebServices.GetAccount(container, sender.CurrentSender.AccountNumber);
                // The raw service reply is kept in the service's own types; everything below
                // copies it into the application types.
                WebServicePickups.CreatePickupReply reply = createPickup(request, account, _wsSettings);

                // Both ERROR and FAILURE count as errors. WARNING, NOTE, SUCCESS or any other
                // severity leaves Error as it was.
                if (reply.HighestSeverity == WebServicePickups.NotificationSeverityType.ERROR || reply.HighestSeverity == WebServicePickups.NotificationSeverityType.FAILURE)
                    processReply.Error = true;

                // Only FAILURE replies with at least one notification are checked for the back-end
                // timeout cases; an ERROR reply with the same text takes the normal mapping path.
                if (reply.HighestSeverity == WebServicePickups.NotificationSeverityType.FAILURE && reply.Notifications != null && reply.Notifications.Count() > 0)
                {
                    bool timeout = false;
                    bool noresponse = false;

                    // Only the first notification's message is searched. A FAILURE whose timeout
                    // text sits in the second notification is mapped normally.
                    timeout = reply.Notifications[0].Message.Contains("A timeout has occurred communicating with the back-end system. Please try again later.");
                    noresponse = reply.Notifications[0].Message.Contains("No response received from back-end system please try again later.");
                  
                    // For example, a FAILURE reply whose first message contains the no-response
                    // sentence takes this branch and returns one WARNING notification with Error
                    // still true.
                    if (timeout || noresponse)
                    {
                        // A fresh reply is built, so nothing else from the service reply is
                        // returned on this path; only the first notification's message survives.
                        processReply = new CreatePickupReply();
                        processReply.Error = true;

                        // The severity is lowered to WARNING even though Error is true, which lets
                        // callers treat a back-end timeout differently from a real rejection.
                        processReply.Notifications.Add(new Notification() { Message = reply.Notifications[0].Message, Severity = NotificationSeverityType.WARNING });
                        // Returning here skips all field copying below.
                        return processReply;
                    }
                }

                // XML-serialized optional value types come with a Specified flag; copying only
                // when it is true keeps an absent time from showing up as the type's default
                // value.
                if (reply.LastAccessTimeSpecified)
                    processReply.LastAccessTime = reply.LastAccessTime;

                // Location, Message and MessageCode are copied directly, so a null in the service
                // reply stays null here.
                processReply.Location = reply.Location;
                processReply.Message = reply.Message;
                processReply.MessageCode = reply.MessageCode;
                // A new list replaces whatever Notifications held, so earlier entries on this
                // reply object are dropped.
                processReply.Notifications = new List<Notification>();

                // The loop keeps the service order, so index 0 here matches index 0 of the service
                // notifications.
                foreach (WebServicePickups.Notification notification in reply.Notifications)
                {
                    Notification not = new Notification();
                    not.Code = notification.Code;
                    not.Message = notification.Message;
                    // Severity is converted by enum name. For example, a service WARNING becomes
                    // the text "WARNING", which parses to NotificationSeverityType.WARNING. When
                    // SeveritySpecified is false, Severity is left unassigned.
                    if (notification.SeveritySpecified)
                        not.Severity = (NotificationSeverityType)Enum.Parse(typeof(NotificationSeverityType), notification.Severity.ToString());
                    // Source is copied last; the order of these assignments does not matter
                    // because each sets a separate property.
                    not.Source = notification.Source;

                    processReply.Notifications.Add(not);
                }

                // The confirmation and control numbers are plain copies and are set whatever the
                // severity.
                processReply.PickupConfirmationNumber = reply.PickupConfirmationNumber;
                processReply.PRPControlNumber = reply.PRPControlNumber;



                // When the service sent no completed detail, the whole block below is skipped and
                // the reply's CompletedFreightPickupDetail keeps whatever value the new reply was
                // built with.
                if (reply.CompletedFreightPickupDetail != null)
                {
                    // A new detail object is built rather than reusing the service one, because
                    // the two come from different type families.
                    processReply.CompletedFreightPickupDetail = new CompletedFreightPickupDetail();
                    // The target array is the same length as the service's line items, so index i
                    // in both arrays refers to the same line item.
                    processReply.CompletedFreightPickupDetail.LineItems = new CompletedFreightPickupLineItem[reply.CompletedFreightPickupDetail.LineItems.Length];


                    // Each pass maps one service line item into the slot with the same index.
                    for (int i = 0; i < reply.CompletedFreightPickupDetail.LineItems.Length; i++)
                    {
                        // Every slot gets an object, even when the service line item has no
                        // Destination, so the array never holds null entries.
                        processReply.CompletedFreightPickupDetail.LineItems[i] = new CompletedFreightPickupLineItem();

                        // Without a service Destination, the line item keeps a null Destination
                        // and only the ETA, sequence number and travel time can still be copied
                        // into it.
                        if (reply.CompletedFreightPickupDetail.LineItems[i].Destination != null)
                        {
                            processReply.CompletedFreightPickupDetail.LineItems[i].Destination = new FreightServiceCenterDetail();

                            // AdditionalDays is copied only when flagged as specified here, while
                            // the Origin mapping below copies it without that check.
                            if (reply.CompletedFreightPickupDetail.LineItems[i].Destination.AdditionalDaysSpecified)
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.AdditionalDays = reply.CompletedFreightPickupDetail.LineItems[i].Destination.AdditionalDays;

                            // Address is copied only when the carrier supplied it, so a contact-only
                            // destination keeps a null Address.
                            if (reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress != null)
                            {
                                // A ContactAndAddress is created only when the service sent one,
                                // so a Destination without it keeps a null ContactAndAddress.
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress = new ContactAndAddress();

                                if (reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address != null)
                                {
                                // The Address fields are copied one by one because the service and
                                // application Address types are different classes.
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address = new Address();

                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.City = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.City;
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.CountryCode = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.CountryCode;
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.CountryName = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.CountryName;
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.PostalCode = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.PostalCode;

                                // Residential uses the Specified pattern so an absent value does
                                // not become false.
                                if (reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.ResidentialSpecified)
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.Residential = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.Residential;

                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.StateOrProvinceCode = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.StateOrProvinceCode;
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.UrbanizationCode = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.UrbanizationCode;

                                if (reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.StreetLines != null)
                                {
                                    // A new array is built and filled element by element, so the
                                    // reply does not share the service's StreetLines array.
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.StreetLines = new string[reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.StreetLines.Length];

                                    // Street lines keep their order; line j of the service address
                                    // becomes line j here.
                                    for (int j = 0; j < reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.StreetLines.Length; j++)
                                    {
                                        processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.StreetLines[j] = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Address.StreetLines[j];
                                    }
                                }
                                }

                                // The Contact is built only when present, independently of the
                                // Address, so a destination can have a contact with no address or
                                // the reverse.
                                if (reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact != null)
                                {
                                    // Each contact field is a plain string copy; nulls stay null.
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact = new Contact();
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.CompanyName = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.CompanyName;
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.ContactId = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.ContactId;
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.EMailAddress = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.EMailAddress;
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.FaxNumber = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.FaxNumber;
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.PagerNumber = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.PagerNumber;
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.PersonName = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.PersonName;
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.PhoneExtension = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.PhoneExtension;
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.PhoneNumber = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.PhoneNumber;
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.Title = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.Title;
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.TollFreePhoneNumber = reply.CompletedFreightPickupDetail.LineItems[i].Destination.ContactAndAddress.Contact.TollFreePhoneNumber;
                                }
                            }

                                // Gateway and interline carrier values are copied whatever their
                                // content, including null.
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.GatewayLocationId = reply.CompletedFreightPickupDetail.LineItems[i].Destination.GatewayLocationId;
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.InterlineCarrierCode = reply.CompletedFreightPickupDetail.LineItems[i].Destination.InterlineCarrierCode;
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.InterlineCarrierName = reply.CompletedFreightPickupDetail.LineItems[i].Destination.InterlineCarrierName;

                                // When the service sent no service-day list, LimitedServiceDays
                                // stays null rather than becoming an empty array.
                                if (reply.CompletedFreightPickupDetail.LineItems[i].Destination.LimitedServiceDays != null)
                                {
                                    // The day array has the same length as the service array, so
                                    // day j maps to day j.
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.LimitedServiceDays = new DayOfWeekType[reply.CompletedFreightPickupDetail.LineItems[i].Destination.LimitedServiceDays.Length];

                                    for (int j = 0; j < reply.CompletedFreightPickupDetail.LineItems[i].Destination.LimitedServiceDays.Length; j++)
                                    {
                                        // Each day is converted by name, so a service day whose
                                        // name is missing from DayOfWeekType makes Enum.Parse
                                        // throw and the whole call ends in the catch block.
                                        processReply.CompletedFreightPickupDetail.LineItems[i].Destination.LimitedServiceDays[j] = (DayOfWeekType)Enum.Parse(typeof(DayOfWeekType), reply.CompletedFreightPickupDetail.LineItems[i].Destination.LimitedServiceDays[j].ToString());
                                    }
                                }

                                // LocalDistance is checked for null first. A Distance
                                // is created only when units or value was supplied, so an
                                // unspecified distance stays null in the application reply rather
                                // than becoming a zero distance.
                                if (reply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDistance != null && (reply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDistance.UnitsSpecified || reply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDistance.ValueSpecified))
                                {
                                    // Units and Value are each set only when specified, so a
                                    // distance with only a value keeps the default Units.
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDistance = new Distance();
                                    if(reply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDistance.UnitsSpecified)
                                        processReply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDistance.Units = (DistanceUnits)Enum.Parse(typeof(DistanceUnits), reply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDistance.Units.ToString());
                                    if(reply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDistance.ValueSpecified)
                                        processReply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDistance.Value = reply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDistance.Value;
                                }

                                // LocalDuration is copied directly with no Specified check.
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDuration = reply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalDuration;
                                // LocalService is parsed by name with no Specified check, so the
                                // service's value is converted even when the service did not
                                // supply one.
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalService = (ServiceType)Enum.Parse(typeof(ServiceType), reply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalService.ToString());

                                // Scheduling is converted only when specified; otherwise the
                                // application default remains.
                                if (reply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalServiceSchedulingSpecified)
                                    processReply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalServiceScheduling = (FreightServiceSchedulingType)Enum.Parse(typeof(FreightServiceSchedulingType), reply.CompletedFreightPickupDetail.LineItems[i].Destination.LocalServiceScheduling.ToString());

                                // Location is copied last for the destination, after all nested
                                // objects are built.
                                processReply.CompletedFreightPickupDetail.LineItems[i].Destination.Location = reply.CompletedFreightPickupDetail.LineItems[i].Destination.Location;

                                // The ETA belongs to the line item, not the destination, so it is
                                // copied even when Destination was null.
                                if (reply.CompletedFreightPickupDetail.LineItems[i].EtaDeliveryTimestampSpecified)
                                    processReply.CompletedFreightPickupDetail.LineItems[i].EtaDeliveryTimestamp = reply.CompletedFreightPickupDetail.LineItems[i].EtaDeliveryTimestamp;

                                // SequenceNumber and TotalTravelTime are copied for every line
                                // item, with no null or Specified checks.
                                processReply.CompletedFreightPickupDetail.LineItems[i].SequenceNumber = reply.CompletedFreightPickupDetail.LineItems[i].SequenceNumber;
                                processReply.CompletedFreightPickupDetail.LineItems[i].TotalTravelTime = reply.CompletedFreightPickupDetail.LineItems[i].TotalTravelTime;
                        }
                    }

                    // Everything from here to the end of the mapping, including Status, the
                    // totals, TotalWeight, the second notification pass and TransactionDetail,
                    // runs only when Origin is present.
                    if (reply.CompletedFreightPickupDetail.Origin != null)
                    {
                        // Origin always gets a new FreightServiceCenterDetail here whenever the
                        // service sent one.
                        processReply.CompletedFreightPickupDetail.Origin = 
                            new FreightServiceCenterDetail();

                        // Unlike Destination, Origin AdditionalDays is copied with no Specified
                        // check, so an unspecified value arrives as the type's default.
                        processReply.CompletedFreightPickupDetail.Origin.AdditionalDays = reply.CompletedFreightPickupDetail.Origin.AdditionalDays;

                        // Origin always ends with non-null ContactAndAddress and Address objects.
                        // When the service sent none, they stay empty, unlike Destination, where
                        // they stay null.
                        processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress = new ContactAndAddress();
                        processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address = new Address();


                        // When the service Origin has a ContactAndAddress, both objects are built
                        // again, so the copies below go into fresh instances.
                        if (reply.CompletedFreightPickupDetail.Origin.ContactAndAddress != null)
                        {
                            processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress = new ContactAndAddress();

                            processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address = new Address();
                            // The address fields are copied only when the service Address is
                            // present; otherwise the empty Address built just above remains.
                            if (reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address != null)
                            {

                            // Each origin address field is a plain copy, the same as the
                            // destination mapping.
                            processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.City = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.City;
                            processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.CountryCode = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.CountryCode;
                            processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.CountryName = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.CountryName;
                            processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.PostalCode = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.PostalCode;

                            // Residential is copied only when specified, so an absent flag stays
                            // at the default.
                            if (reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.ResidentialSpecified)
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.Residential = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.Residential;

                            processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.StateOrProvinceCode = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.StateOrProvinceCode;
                            processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.UrbanizationCode = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.UrbanizationCode;

                            // StreetLines is copied only when the origin address has street lines.
                            if (reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.StreetLines != null)
                            {
                            // The new array matches the service array's length, keeping line j in
                            // position j.
                            processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.StreetLines = new string[reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.StreetLines.Length];


                            // Street lines are copied one string at a time into the new array.
                            for (int j = 0; j < reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.StreetLines.Length; j++)
                            {
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.StreetLines[j] = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Address.StreetLines[j];
                            }
                            }
                            }


                            // The origin contact is built only when the service supplied one; the
                            // empty ContactAndAddress keeps a null Contact otherwise.
                            if (reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact != null)
                            {
                                // Contact fields are copied directly, nulls included.
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact = new Contact();
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.CompanyName = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.CompanyName;
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.ContactId = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.ContactId;
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.EMailAddress = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.EMailAddress;
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.FaxNumber = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.FaxNumber;
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.PagerNumber = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.PagerNumber;
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.PersonName = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.PersonName;
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.PhoneExtension = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.PhoneExtension;
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.PhoneNumber = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.PhoneNumber;
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.Title = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.Title;
                                processReply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.TollFreePhoneNumber = reply.CompletedFreightPickupDetail.Origin.ContactAndAddress.Contact.TollFreePhoneNumber;
                            }
                        }

                            // These copies run whether or not the origin had contact or address
                            // data.
                            processReply.CompletedFreightPickupDetail.Origin.GatewayLocationId = reply.CompletedFreightPickupDetail.Origin.GatewayLocationId;
                            processReply.CompletedFreightPickupDetail.Origin.InterlineCarrierCode = reply.CompletedFreightPickupDetail.Origin.InterlineCarrierCode;
                            processReply.CompletedFreightPickupDetail.Origin.InterlineCarrierName = reply.CompletedFreightPickupDetail.Origin.InterlineCarrierName;

                            // A null service list leaves Origin LimitedServiceDays null.
                            if (reply.CompletedFreightPickupDetail.Origin.LimitedServiceDays != null)
                            {
                                processReply.CompletedFreightPickupDetail.Origin.LimitedServiceDays = new DayOfWeekType[reply.CompletedFreightPickupDetail.Origin.LimitedServiceDays.Length];

                                for (int j = 0; j < reply.CompletedFreightPickupDetail.Origin.LimitedServiceDays.Length; j++)
                                {
                                    // Days are converted by name, and a name missing from
                                    // DayOfWeekType throws into the catch block.
                                    processReply.CompletedFreightPickupDetail.Origin.LimitedServiceDays[j] = (DayOfWeekType)Enum.Parse(typeof(DayOfWeekType), reply.CompletedFreightPickupDetail.Origin.LimitedServiceDays[j].ToString());
                                }
                            }

                            // Same rule as the destination distance: the Distance is built only
                            // when the service gave units or a value.
                            if (reply.CompletedFreightPickupDetail.Origin.LocalDistance != null && (reply.CompletedFreightPickupDetail.Origin.LocalDistance.UnitsSpecified || reply.CompletedFreightPickupDetail.Origin.LocalDistance.ValueSpecified))
                            {
                                // Units and Value are set separately, each only when specified.
                                processReply.CompletedFreightPickupDetail.Origin.LocalDistance = new Distance();

                                if(reply.CompletedFreightPickupDetail.Origin.LocalDistance.UnitsSpecified)
                                    processReply.CompletedFreightPickupDetail.Origin.LocalDistance.Units = (DistanceUnits)Enum.Parse(typeof(DistanceUnits), reply.CompletedFreightPickupDetail.Origin.LocalDistance.Units.ToString());
                                if(reply.CompletedFreightPickupDetail.Origin.LocalDistance.ValueSpecified)
                                    processReply.CompletedFreightPickupDetail.Origin.LocalDistance.Value = reply.CompletedFreightPickupDetail.Origin.LocalDistance.Value;
                            }

                            // LocalDuration is copied directly.
                            processReply.CompletedFreightPickupDetail.Origin.LocalDuration = reply.CompletedFreightPickupDetail.Origin.LocalDuration;
                            // LocalService is parsed by name without a Specified check, the same
                            // as the destination.
                            processReply.CompletedFreightPickupDetail.Origin.LocalService = (ServiceType)Enum.Parse(typeof(ServiceType), reply.CompletedFreightPickupDetail.Origin.LocalService.ToString());

                            // Scheduling is converted only when specified.
                            if (reply.CompletedFreightPickupDetail.Origin.LocalServiceSchedulingSpecified)
                                processReply.CompletedFreightPickupDetail.Origin.LocalServiceScheduling = (FreightServiceSchedulingType)Enum.Parse(typeof(FreightServiceSchedulingType), reply.CompletedFreightPickupDetail.Origin.LocalServiceScheduling.ToString());

                            // The origin Location is a direct copy.
                            processReply.CompletedFreightPickupDetail.Origin.Location = reply.CompletedFreightPickupDetail.Origin.Location;

                            // Status is converted by name with no Specified check. Because this
                            // sits inside the Origin block, a reply with no Origin leaves Status
                            // unset.
                            processReply.CompletedFreightPickupDetail.Status = (PickupEventType)Enum.Parse(typeof(PickupEventType), reply.CompletedFreightPickupDetail.Status.ToString());
                            // The handling unit and piece totals are copied as-is.
                            processReply.CompletedFreightPickupDetail.TotalHandlingUnits = reply.CompletedFreightPickupDetail.TotalHandlingUnits;
                            processReply.CompletedFreightPickupDetail.TotalPieces = reply.CompletedFreightPickupDetail.TotalPieces;

                            // TotalWeight is checked for null first and a Weight is
                            // created only when units or value was given, matching the
                            // LocalDistance rule.
                            if (reply.CompletedFreightPickupDetail.TotalWeight != null && (reply.CompletedFreightPickupDetail.TotalWeight.UnitsSpecified || reply.CompletedFreightPickupDetail.TotalWeight.ValueSpecified))
                            {
                                // A new Weight is built only when units or a value exists.
                                processReply.CompletedFreightPickupDetail.TotalWeight = new Weight();
                                // Units and Value are each copied only when specified, so a weight
                                // with units alone keeps the default Value.
                                if(reply.CompletedFreightPickupDetail.TotalWeight.UnitsSpecified)
                                    processReply.CompletedFreightPickupDetail.TotalWeight.Units = (WeightUnits)Enum.Parse(typeof(WeightUnits), reply.CompletedFreightPickupDetail.TotalWeight.Units.ToString());
                                if(reply.CompletedFreightPickupDetail.TotalWeight.ValueSpecified)
                                    processReply.CompletedFreightPickupDetail.TotalWeight.Value = reply.CompletedFreightPickupDetail.TotalWeight.Value;
                            }


                            // Error is worked out again with the same ERROR-or-FAILURE rule as
                            // above, and here it is also set to false explicitly for any other
                            // severity.
                            if (reply.HighestSeverity == WebServicePickups.NotificationSeverityType.ERROR || reply.HighestSeverity == WebServicePickups.NotificationSeverityType.FAILURE)
                                processReply.Error = true;
                            else
                                processReply.Error = false;

                            // These top-level fields are copied a second time on this path, with
                            // the same values as the first copy.
                            if (reply.LastAccessTimeSpecified)
                                processReply.LastAccessTime = reply.LastAccessTime;

                            processReply.Location = reply.Location;
                            processReply.Message = reply.Message;
                            processReply.MessageCode = reply.MessageCode;

                            // The notification list is rebuilt only when the service sent at least
                            // one; with zero notifications, the list built in the first pass
                            // stays.
                            if (reply.Notifications.Length > 0)
                            {
                                // The new list replaces the one from the first pass, so
                                // notifications appear once, not twice.
                                processReply.Notifications = new List<Notification>();

                                foreach (WebServicePickups.Notification notification in reply.Notifications)
                                {
                                    // Unlike the first pass, Severity is parsed here without
                                    // checking SeveritySpecified. The constructor arguments go in
                                    // the order source, code, message, severity.
                                    processReply.Notifications.Add(new Notification(notification.Source, notification.Code, notification.Message, (NotificationSeverityType)Enum.Parse(typeof(NotificationSeverityType), notification.Severity.ToString())));
                                }
                            }

                            // The confirmation and control numbers are set again with the same
                            // values as the first copy.
                            processReply.PickupConfirmationNumber = reply.PickupConfirmationNumber;
                            processReply.PRPControlNumber = reply.PRPControlNumber;

                            // TransactionDetail is mapped only on this Origin path; without an
                            // Origin or without a service TransactionDetail, it is not set.
                            if (reply.TransactionDetail != null)
                            {
                                // CustomerTransactionId is copied as-is, which lets callers match
                                // the reply to the request they sent.
                                processReply.TransactionDetail = new TransactionDetail();

                                processReply.TransactionDetail.CustomerTransactionId = reply.TransactionDetail.CustomerTransactionId;
                                // Localization is built only when present; otherwise
                                // TransactionDetail keeps a null Localization.
                                if (reply.TransactionDetail.Localization != null)
                                {
                                    processReply.TransactionDetail.Localization = new Localization();

                                    // Language and locale codes are plain string copies.
                                    processReply.TransactionDetail.Localization.LanguageCode = reply.TransactionDetail.Localization.LanguageCode;
                                    processReply.TransactionDetail.Localization.LocaleCode = reply.TransactionDetail.Localization.LocaleCode;
                                }
                            }
                    }
                }

                // The mapped reply is returned with Error set from the service severity.
                return processReply;
            }
            catch (Exception ex)
            {
                // Every exception in the method lands here, including a failed container resolve,
                // a service call fault or an Enum.Parse failure on an unknown name, and it comes
                // back as a single ERROR notification holding the exception message.
                processReply = new CreatePickupReply
                {
                    Error = true,
                    Notifications =
                    {
                        new Notification()
                        {
                            // Only the exception's message is kept; the stack trace and inner
                            // exceptions are not.
                            Message = ex.Message,
                            Severity = NotificationSeverityType.ERROR
                        }
                    }
                };

                // The caller always gets a reply object and never an exception from this method.
                return processReply;
            }
        }

        /// <summary>
        /// Builds the service client for an account. The endpoint is picked by a case-insensitive
        /// search of the account's EndPointAddress for the text BETA.
        /// </summary>
        private WebServicePickups.PickupPortTypeClient PortTypeClient(WebServicesAccount account, WSSettings wSSettings)
        {
            // ToUpper makes the test case-insensitive; for example, an address containing "wsbeta"
            // becomes "WSBETA" and selects the beta endpoint.
            if (account.EndPointAddress.ToUpper().Contains("BETA"))
            {
                // The beta branch always targets this fixed address, whatever else is in the
                // account's EndPointAddress.
                EndpointAddress edpTargetWS = new EndpointAddress("https://wsbeta.priravik.com:443/web-services/pickup");
                // BasicHttpsBinding carries the SOAP calls over HTTPS, matching the 443 endpoint.
                WebServicePickups.PickupPortTypeClient client = new WebServicePickups.PickupPortTypeClient(new BasicHttpsBinding(), edpTargetWS);

                // With null settings, the binding keeps its defaults for proxy, message size and
                // receive timeout.
                if (wSSettings != null)
                {
                    if (wSSettings.ProxyEnabled)
                    {
                        // The binding is read back from the client so the settings below change
                        // the binding this client uses.
                        BasicHttpsBinding binding = client.Endpoint.Binding as BasicHttpsBinding;
                        // The binding is switched to the default web proxy, and the next line sets
                        // that default proxy from the settings.
                        binding.UseDefaultWebProxy = true;
                        // WebRequest.DefaultWebProxy is process-wide static state, so setting it
                        // here also changes the default proxy for other WebRequest users in the
                        // same process.
                        WebRequest.DefaultWebProxy = wSSettings.Proxy;
                    }
                    (client.Endpoint.Binding as BasicHttpsBinding).MaxReceivedMessageSize = wSSettings.MaxLength;
                    (client.Endpoint.Binding as BasicHttpsBinding).ReceiveTimeout = wSSettings.RecieveTimeOut;

                }

                // The client is returned without being opened; the caller owns it and is
                // responsible for closing it.
                return client;
            }
            else
            {
                // Any account whose address does not contain BETA gets this fixed production
                // address.
                EndpointAddress edpTargetWS = new EndpointAddress("https://ws.priravik.com:443/web-services/pickup");
                // The production client is built the same way as the beta one, so changes to the
                // settings logic need to be made in both branches.
                WebServicePickups.PickupPortTypeClient client = new WebServicePickups.PickupPortTypeClient(new BasicHttpsBinding(), edpTargetWS);

                if (wSSettings != null)
                {
                    if (wSSettings.ProxyEnabled)
                    {
                        // Proxy use follows the same rule as the beta branch: only when
                        // ProxyEnabled is true.
                        BasicHttpsBinding binding = client.Endpoint.Binding as BasicHttpsBinding;
                        binding.UseDefaultWebProxy = true;
                        // This replaces the process-wide default proxy, as in the beta branch.
                        WebRequest.DefaultWebProxy = wSSettings.Proxy;
                    }
                    (client.Endpoint.Binding as BasicHttpsBinding).MaxReceivedMessageSize = wSSettings.MaxLength;
                    (client.Endpoint.Binding as BasicHttpsBinding).ReceiveTimeout = wSSettings.RecieveTimeOut;

                }                

                // The production client is returned unopened, for the caller to use and close.
                return client;
            }
        }

    }
}
