/*
 * Searches for carrier locations near an address or phone number and turns the web service's
 * answer into a business-object reply for the client. FindLocations reads the current sender and
 * its web services account from the Unity container, then builds a v7 search request with
 * credentials, locale, sort order, type and attribute filters and a search radius. It sends the
 * request over HTTPS, publishes a processing-time event, and logs both the request and the reply.
 * Each returned location is flattened into a Location, with parseCarrierDetails and GetHour
 * filling drop-off times and opening hours. Every failure is reported through the reply's Error
 * and Messages rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Locator;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using System.Net;
using System.Reflection;
using PriraVik.Transaction.WebServices.Locator.WebServicesLocatorService_v7;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Transaction.WebServices.Locator
{
    /// <summary>
    /// Holds no fields, so every call to FindLocations builds its request, client and reply from
    /// scratch and shares nothing with other calls.
    /// </summary>
    public class FindLocation: IFindLocations
    {
        /// <summary>
        /// Returns a LocationReply whose Error flag and Messages describe the outcome and whose
        /// Locations list holds the converted results. The container must be able to resolve
        /// ICurrentSender and ILocaleService. wsSettings may be null, in which case the binding
        /// keeps its defaults. JobGUID is accepted but not read here.
        /// </summary>
        public LocationReply FindLocations(LocatorRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "")
        {
            // Created before the try blocks so that every exit path, including both catch blocks,
            // returns this same object with whatever it gathered so far.
            BusinessObjects.Locator.LocationReply reply = new BusinessObjects.Locator.LocationReply();
            // Filled in just before the call and published after each service call, so listeners
            // receive the engine, gateway, transaction name and end time.
            TransactionProcessingTimePayload timeEvent = new TransactionProcessingTimePayload();
            try
            {
                // Any failure to resolve the sender here, or later to look up the account, drops
                // to the outer catch and comes back as a "Web Service Error" reply.
                ICurrentSender currentSender = container.Resolve<ICurrentSender>();

                // A sender with no web services meter account cannot authenticate, so the method
                // returns early with Error set and no request built or logged.
                if (currentSender.CurrentSender == null || currentSender.CurrentSender.WebServicesMeter == null || string.IsNullOrWhiteSpace(currentSender.CurrentSender.WebServicesMeter.Account))
                {

                    reply.Error = true;
                    reply.Messages = "Current sender is not web services enabled.  Please select a WS meter for this sender in the sender database.";
                    return reply;
                }


                // The account is looked up by the sender's account number and supplies the account
                // and meter numbers, both credential pairs and the endpoint address used to pick
                // production or beta.
                WebServicesAccount account = Client.Infrastructure.Transaction.WebServices.GetAccount(container, currentSender.CurrentSender.AccountNumber);
                // Initialised to an empty reply rather than null so that the timeout handler has
                // an object to log even when the call never returned.
                PriraVik.Transaction.WebServices.Locator.WebServicesLocatorService_v7.SearchLocationsReply srvReply = new WebServicesLocatorService_v7.SearchLocationsReply();
                PriraVik.Transaction.WebServices.Locator.WebServicesLocatorService_v7.SearchLocationsRequest searchRequest = new WebServicesLocatorService_v7.SearchLocationsRequest();
                // Identifies the calling account and meter together with fixed product id and
                // version keys that the service checks.
                searchRequest.ClientDetail = new WebServicesLocatorService_v7.ClientDetail();
                searchRequest.ClientDetail.AccountNumber = account.AccountNumber;
                searchRequest.ClientDetail.MeterNumber = account.Meter;
                searchRequest.ClientDetail.ClientProductId = PriraVik.Client.Infrastructure.Transaction.WebServiceKeys.CSPClientProductID;
                searchRequest.ClientDetail.ClientProductVersion = PriraVik.Client.Infrastructure.Transaction.WebServiceKeys.VendorProductVersion;

                searchRequest.TransactionDetail = new WebServicesLocatorService_v7.TransactionDetail();
                // Each search gets its own customer transaction id, generated under the
                // "LocationFinder" label.
                searchRequest.TransactionDetail.CustomerTransactionId = TransactionID.ID("LocationFinder");

                // Left as a default VersionId, so no version fields are set explicitly here.
                searchRequest.Version = new WebServicesLocatorService_v7.VersionId();

                // Two credential pairs are sent: the parent credential from the account's CSP key
                // and password, and the user credential from its user key and password.
                searchRequest.WebAuthenticationDetail = new WebServicesLocatorService_v7.WebAuthenticationDetail();
                searchRequest.WebAuthenticationDetail.ParentCredential = new WebServicesLocatorService_v7.WebAuthenticationCredential();
                searchRequest.WebAuthenticationDetail.ParentCredential.Key = account.CSPKey;
                searchRequest.WebAuthenticationDetail.ParentCredential.Password = account.CSPPassword;
                searchRequest.WebAuthenticationDetail.UserCredential = new WebServicesLocatorService_v7.WebAuthenticationCredential();
                searchRequest.WebAuthenticationDetail.UserCredential.Key = account.UserKey;
                searchRequest.WebAuthenticationDetail.UserCredential.Password = account.UserPassword;

                // The service localises its text using the client's current language and locale
                // codes.
                ILocaleService localeService = container.Resolve<ILocaleService>();

                searchRequest.ClientDetail.Localization = new WebServicesLocatorService_v7.Localization();
                searchRequest.ClientDetail.Localization.LanguageCode = localeService.LanguageCode;
                searchRequest.ClientDetail.Localization.LocaleCode = localeService.LocaleCode;
                // Only English with an empty locale is given a default. For example, language "EN"
                // with locale "" is sent as EN/US, while "EN" with "GB" passes through unchanged.
                if (localeService.LanguageCode == "EN" && localeService.LocaleCode == "")
                {
                    searchRequest.ClientDetail.Localization.LocaleCode = "US";
                }

                // The effective date is local machine time. The matching Specified flag must be
                // set or the serializer leaves the optional value out of the message.
                searchRequest.EffectiveDate = DateTime.Now;
                searchRequest.EffectiveDateSpecified = true;

                // RETURN_ALL asks for every match of an ambiguous address instead of a single best
                // guess.
                searchRequest.MultipleMatchesAction = WebServicesLocatorService_v7.MultipleMatchesActionType.RETURN_ALL;
                searchRequest.MultipleMatchesActionSpecified = true;

                // Results are sorted nearest first. This ordering is what makes the later Take
                // keep the closest locations when the list is trimmed.
                searchRequest.SortDetail = new WebServicesLocatorService_v7.LocationSortDetail();
                searchRequest.SortDetail.Criterion = WebServicesLocatorService_v7.LocationSortCriteriaType.DISTANCE;
                searchRequest.SortDetail.CriterionSpecified = true;

                searchRequest.SortDetail.Order = WebServicesLocatorService_v7.LocationSortOrderType.LOWEST_TO_HIGHEST;

                searchRequest.SortDetail.OrderSpecified = true;
                // A city value that still holds a "[SELECT" placeholder, matched
                // case-insensitively, is blanked so the prompt text is not sent as a city. For
                // example, "[Select City]" becomes "".
                if (request.City != null && request.City.ToUpper().Contains("[SELECT"))
                    request.City = "";

                // Every later filter writes into this constraints object, so it must exist before
                // the type, attribute, redirect, radius and result-count settings below.
                searchRequest.Constraints = new WebServicesLocatorService_v7.SearchLocationConstraints();

                // Because default shares the ByAddress branch, any search type other than ByPhone
                // is treated as an address search.
                switch (request.SearchType)
                {
                    case LocationSearchType.ByAddress:
                    default:

                        searchRequest.Address = new Address();
                        searchRequest.Address = new Address();
                        searchRequest.Address.City = request.City;
                        searchRequest.Address.CountryCode = request.CountryCode;
                        searchRequest.Address.PostalCode = request.Zip;
                        searchRequest.Address.StateOrProvinceCode = request.State;
                        // Only Address1 is sent as the single street line; no second address line
                        // is passed to the service.
                        searchRequest.Address.StreetLines = new string[] { request.Address1 };
                        searchRequest.LocationsSearchCriterion = LocationsSearchCriteriaType.ADDRESS;
                        searchRequest.LocationsSearchCriterionSpecified = true;
                        break;
                    // A phone search sets only the phone number and leaves Address unset.
                    case LocationSearchType.ByPhone:
                        searchRequest.PhoneNumber = request.PhoneNumber;
                        searchRequest.LocationsSearchCriterion = LocationsSearchCriteriaType.PHONE_NUMBER;
                        searchRequest.LocationsSearchCriterionSpecified = true;
                        break;
                }

                // Three lists collect filters as the request options are read: location types to
                // include, attributes a location must have, and the extra content the reply should
                // carry.
                List<PriraVikLocationType> locationType = new List<PriraVikLocationType>();
                List<LocationAttributesType> attributes = new List<LocationAttributesType>();
                List<LocationContentOptionType> content = new List<LocationContentOptionType>();
                // Map links, drop-off times and holidays are requested for every search, whatever
                // filters the user chose.
                content.Add(LocationContentOptionType.MAP_URL);
                content.Add(LocationContentOptionType.LOCATION_DROPOFF_TIMES);
                content.Add(LocationContentOptionType.HOLIDAYS);

                searchRequest.Constraints.LocationContentOptions = content.ToArray();


                // The filters are built in a fixed order, so a later option can override an
                // earlier one. Each of CopyAndPrintCenter and DangerousGoods clears the type list,
                // so DangerousGoods wins: only the express station type remains when both are set.
                // AnyPriraVikLocation leaves the list empty, which places no type restriction on the
                // search.
                switch (request.LocationType)
                {
                    case LocationType.AnyPriraVikLocation:
                        break;
                    case LocationType.PriraVikShipCenter:
                        locationType.Clear();
                        locationType.Add(PriraVikLocationType.PRIRAVIK_AUTHORIZED_SHIP_CENTER);
                        break;
                    case LocationType.PriraVikWorldServiceCenter:
                        locationType.Clear();
                        attributes.Add(LocationAttributesType.DROP_BOX);
                        break;
                    case LocationType.ExpressLocation:
                        locationType.Clear();
                        locationType.Add(PriraVikLocationType.PRIRAVIK_EXPRESS_STATION);
                        locationType.Add(PriraVikLocationType.PRIRAVIK_OFFICE);
                        break;
                }

                // The drop box attribute is added whatever LocationType was chosen, so a location
                // must have it on top of any type restriction.
                if (request.DropBoxLocation)
                    attributes.Add(LocationAttributesType.DROP_BOX);

                // A copy-and-print search restricts results to offices and authorized ship centers
                // that also offer copy and print services.
                if (request.CopyAndPrintCenter)
                {
                    locationType.Clear();
                    locationType.Add(PriraVikLocationType.PRIRAVIK_OFFICE);
                    locationType.Add(PriraVikLocationType.PRIRAVIK_AUTHORIZED_SHIP_CENTER);
                    attributes.Add(LocationAttributesType.COPY_AND_PRINT_SERVICES);

                }

                // This runs after the copy-and-print block and clears its type list again.
                if (request.DangerousGoods)
                {
                    locationType.Clear();
                    locationType.Add(PriraVikLocationType.PRIRAVIK_EXPRESS_STATION);
                }

                // The type list is converted to an array here. Later blocks add only attributes,
                // so the type filter sent is final at this point.
                searchRequest.Constraints.LocationTypesToInclude = locationType.ToArray();


                // These attribute additions also apply when both DangerousGoods and
                // CopyAndPrintCenter are set, so a location must then carry both service
                // attributes.
                if (request.DangerousGoods)
                {
                    attributes.Add(LocationAttributesType.DANGEROUS_GOODS_SERVICES);
                }

                if (request.CopyAndPrintCenter)
                {
                    attributes.Add(LocationAttributesType.COPY_AND_PRINT_SERVICES);
                }
                if (request.GroundHoldAtLocation)
                {
                    attributes.Add(LocationAttributesType.WEEKDAY_GROUND_HOLD_AT_LOCATION);
                }
                if (request.HoldAtLocation)
                {
                    attributes.Add(LocationAttributesType.WEEKDAY_EXPRESS_HOLD_AT_LOCATION);
                }
                if (request.PackingServices)
                {
                    attributes.Add(LocationAttributesType.PACK_AND_SHIP);
                }
                if (request.PackingSupplies)
                {
                    attributes.Add(LocationAttributesType.PACKAGING_SUPPLIES);
                }
                // A chosen redirect-to-hold service becomes a one-element array. Any other value
                // leaves SupportedRedirectToHoldServices unset, so the search is not filtered by
                // redirect service.
                switch (request.RedirectToHoldLocation)
                {
                    case RedirectToHoldLocationType.Express:
                        searchRequest.Constraints.SupportedRedirectToHoldServices = new SupportedRedirectToHoldServiceType[1];
                        searchRequest.Constraints.SupportedRedirectToHoldServices[0] = SupportedRedirectToHoldServiceType.PRIRAVIK_EXPRESS;
                        break;
                    case RedirectToHoldLocationType.Ground:
                        searchRequest.Constraints.SupportedRedirectToHoldServices = new SupportedRedirectToHoldServiceType[1];
                        searchRequest.Constraints.SupportedRedirectToHoldServices[0] = SupportedRedirectToHoldServiceType.PRIRAVIK_GROUND;
                        break;
                    case RedirectToHoldLocationType.Home:
                        searchRequest.Constraints.SupportedRedirectToHoldServices = new SupportedRedirectToHoldServiceType[1];
                        searchRequest.Constraints.SupportedRedirectToHoldServices[0] = SupportedRedirectToHoldServiceType.PRIRAVIK_GROUND_HOME_DELIVERY;
                        break;
                }

                if (request.ReturnsSystem)
                {
                    attributes.Add(LocationAttributesType.RETURNS_SERVICES);
                }
                if (request.SaturdayService)
                {
                    attributes.Add(LocationAttributesType.SATURDAY_DROPOFFS);
                }
                // Asks the service to drop locations outside the state or province of the search
                // address.
                if (request.SearchSameStateOnly)
                {
                    searchRequest.Constraints.ResultsFilters = new LocationSearchFilterType[1];
                    searchRequest.Constraints.ResultsFilters[0] = LocationSearchFilterType.EXCLUDE_LOCATIONS_OUTSIDE_STATE_OR_PROVINCE;
                }

                // The chosen carrier adds one drop-off attribute. Any other ServiceType value adds
                // nothing, so results are not filtered by carrier drop-offs.
                switch (request.Carrier)
                {
                    case ServiceType.Express:
                        attributes.Add(LocationAttributesType.EXPRESS_PARCEL_DROPOFFS);
                        break;
                    case ServiceType.Ground:
                        attributes.Add(LocationAttributesType.GROUND_DROPOFFS);
                        break;
                    case ServiceType.HomeDelivery:
                        attributes.Add(LocationAttributesType.GROUND_HOME_DELIVERY_DROPOFFS);
                        break;
                    case ServiceType.Freight:
                        attributes.Add(LocationAttributesType.PRIRAVIK_FREIGHT_DROPOFFS);
                        break;
                }

                // With no Radius on the request, the search uses 50 miles. A supplied unit is cast
                // by numeric value into the service's DistanceUnits enum, so the two enums must
                // keep matching values.
                searchRequest.Constraints.RadiusDistance = new WebServicesLocatorService_v7.Distance();
                if (request.Radius != null)
                {
                    searchRequest.Constraints.RadiusDistance.Units = (WebServicesLocatorService_v7.DistanceUnits)request.Radius.Units;
                }
                else
                {
                    searchRequest.Constraints.RadiusDistance.Units = WebServicesLocatorService_v7.DistanceUnits.MI;
                }
                searchRequest.Constraints.RadiusDistance.UnitsSpecified = true;

                if (request.Radius != null)
                {
                    searchRequest.Constraints.RadiusDistance.Value = request.Radius.Distance;
                }
                else
                {
                    searchRequest.Constraints.RadiusDistance.Value = 50;
                }
                searchRequest.Constraints.RadiusDistance.ValueSpecified = true;

                // The service takes the number of results wanted as a string. At most 20 are asked
                // for, whatever MaximumNumberReturned is.
                searchRequest.Constraints.ResultsRequested = "20";
                // Converted only after every filter above has run, so all attribute choices,
                // including the carrier one, reach the request.
                searchRequest.Constraints.RequiredLocationAttributes = attributes.ToArray();

              
                // Describes this transaction for processing-time listeners, using the account's
                // endpoint address as the gateway.
                timeEvent.Engine = "Web Services";
                timeEvent.Gateway = account.EndPointAddress;
                timeEvent.TransactionName = "Address Checker";

                // Production is the default endpoint. Any account endpoint containing "BETA", in
                // any letter case, switches the call to the beta service instead.
                System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress("https://ws.priravik.com:443/web-services/locs");
                if (account.EndPointAddress.ToUpper().Contains("BETA"))
                {
                    address = new System.ServiceModel.EndpointAddress("https://wsbeta.priravik.com:443/web-services/locs");
                }

                // A fresh client with a default HTTPS binding is built for each search. Its
                // endpoint binding is adjusted below before the first call is made.
                var client = new LocationsPortTypeClient(new System.ServiceModel.BasicHttpsBinding(), address);
                System.ServiceModel.Description.ServiceEndpoint endPoint = (System.ServiceModel.Description.ServiceEndpoint)client.Endpoint;

                if (wsSettings != null)
                {

                    // Setting WebRequest.DefaultWebProxy changes the proxy for the whole process,
                    // not just this client, so other HTTP calls in the application pick it up too.
                    if (wsSettings.ProxyEnabled == true)
                    {
                        System.ServiceModel.BasicHttpsBinding bind = endPoint.Binding as System.ServiceModel.BasicHttpsBinding;
                        bind.UseDefaultWebProxy = true;
                        System.Net.WebRequest.DefaultWebProxy = wsSettings.Proxy;

                    }

                    // When settings are given, the largest accepted reply size and the receive
                    // timeout come from them. Large radius searches can produce big replies.
                    System.ServiceModel.BasicHttpsBinding bind2 = (System.ServiceModel.BasicHttpsBinding)endPoint.Binding;
                    bind2.MaxReceivedMessageSize = wsSettings.MaxLength;
                    bind2.ReceiveTimeout = wsSettings.RecieveTimeOut;

                }

                try
                {
                    // The request is logged before it is sent, so a failed call still leaves a
                    // record of what was asked.
                    LogTransacation.Log(PriraVik.Client.Infrastructure.Events.TransacationType.Request, logger, eventaggregator, searchRequest, "Web Services", "Locator Web Services Provider", client.Endpoint.Address.ToString());

                    int? currentCount = 0;
                    while (currentCount != null)
                    {
                        currentCount = null;
                        // The call is synchronous. The end time is stamped and the timing event
                        // published right after it returns, before the reply is checked.
                        srvReply = client.searchLocations(searchRequest);
                        timeEvent.EndTime = DateTime.Now;
                        eventaggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(timeEvent);


                        // A null reply is logged and returned at once with a generic message,
                        // skipping the notification and trimming steps below.
                        if (srvReply == null)
                        {
                            reply.Error = true;
                            reply.Messages = "No response received from back-end system please try again later.";
                            LogReply(logger, eventaggregator, srvReply, client);
                            logger.Log("No response received from back-end system please try again later.", "Locator Web Services Provider", Priority.High, 0, TraceEventType.Error);
                            return reply;
                        }
                        else if (srvReply.HighestSeverity == NotificationSeverityType.ERROR || srvReply.HighestSeverity == NotificationSeverityType.FAILURE)
                        {
                            reply.Error = true;
                            currentCount = null;
                            LogReply(logger, eventaggregator, srvReply, client);
                        }
                        else
                        {
                            // Any other severity, such as warnings or notes, counts as success and
                            // the returned locations are converted.
                            reply.Error = false;
                            int rr = 0;
                            int ta = 0;
                            if (srvReply.TotalResultsAvailable != null)
                                ta = Convert.ToInt16(srvReply.TotalResultsAvailable);

                            if (srvReply.ResultsReturned != null)
                                rr = Convert.ToInt16(srvReply.ResultsReturned);

                            // Results come nested: each address relationship carries its own list
                            // of distance-and-location details, and each of those becomes one
                            // Location.
                            if (srvReply.AddressToLocationRelationships != null)
                            {

                                foreach (PriraVik.Transaction.WebServices.Locator.WebServicesLocatorService_v7.AddressToLocationRelationshipDetail ldetail in srvReply.AddressToLocationRelationships)
                                {
                                    foreach (PriraVik.Transaction.WebServices.Locator.WebServicesLocatorService_v7.DistanceAndLocationDetail detail in ldetail.DistanceAndLocationDetails)
                                    {
                                        BusinessObjects.Locator.Location location = new PriraVik.BusinessObjects.Locator.Location();

                                        // Address, id, contact and name fallback are read only
                                        // when the contact-and-address block is present. Distance,
                                        // carrier details, hours and attributes are read either
                                        // way.
                                        if (detail.LocationDetail.LocationContactAndAddress != null)
                                        {
                                            // The first two street lines become Address1 and
                                            // Address2. Any further lines are dropped.
                                            if (detail.LocationDetail.LocationContactAndAddress.Address.StreetLines.Length > 0)
                                                location.Address1 = detail.LocationDetail.LocationContactAndAddress.Address.StreetLines[0];

                                            if (detail.LocationDetail.LocationContactAndAddress.Address.StreetLines.Length > 1)
                                                location.Address2 = detail.LocationDetail.LocationContactAndAddress.Address.StreetLines[1];


                                            location.City = detail.LocationDetail.LocationContactAndAddress.Address.City;
                                            location.State = detail.LocationDetail.LocationContactAndAddress.Address.StateOrProvinceCode;
                                            location.Country = detail.LocationDetail.LocationContactAndAddress.Address.CountryCode;
                                            location.Zip = detail.LocationDetail.LocationContactAndAddress.Address.PostalCode;

                                            location.LocationID = detail.LocationDetail.LocationId;

                                            if (detail.LocationDetail.LocationContactAndAddress.Contact != null)
                                            {
                                                location.Name = detail.LocationDetail.LocationContactAndAddress.Contact.CompanyName;
                                                if (detail.LocationDetail.LocationContactAndAddress.Contact.PhoneNumber != null)
                                                    location.Phone = detail.LocationDetail.LocationContactAndAddress.Contact.PhoneNumber;
                                            }

                                            #region assign to blank string if null
                                            // Every text field that is still null after mapping is
                                            // set to an empty string, so callers can treat these
                                            // fields as never null.
                                            if (location.Name == null)
                                                location.Name = "";
                                            if (location.City == null)
                                                location.City = "";
                                            if (location.State == null)
                                                location.State = "";
                                            if (location.Country == null)
                                                location.Country = "";
                                            if (location.Zip == null)
                                                location.Zip = "";
                                            if (location.Phone == null)
                                                location.Phone = "";
                                            if (location.Address1 == null)
                                                location.Address1 = "";
                                            if (location.Address2 == null)
                                                location.Address2 = "";
                                            #endregion assign to blank string if null

                                            // The first additional description, when there is one,
                                            // becomes the location's description.
                                            if (detail.LocationDetail.LocationContactAndAddress.AddressAncillaryDetail != null)
                                            {
                                                if (detail.LocationDetail.LocationContactAndAddress.AddressAncillaryDetail.AdditionalDescriptions != null && detail.LocationDetail.LocationContactAndAddress.AddressAncillaryDetail.AdditionalDescriptions.Count() > 0)
                                                    location.Description = detail.LocationDetail.LocationContactAndAddress.AddressAncillaryDetail.AdditionalDescriptions[0];

                                            }

                                            // A location with no company name is named "PriraVik
                                            // Drop Box" only when its second additional
                                            // description contains "DROP BOX". For example,
                                            // descriptions ["Lobby", "Drop Box Outside"] give that
                                            // name, while a single description leaves the name
                                            // blank.
                                            if (location.Name == null || location.Name.Trim() == "")
                                            {
                                                string sDesc = "";
                                                if (detail.LocationDetail.LocationContactAndAddress.AddressAncillaryDetail != null)
                                                {
                                                    if (detail.LocationDetail.LocationContactAndAddress.AddressAncillaryDetail.AdditionalDescriptions != null && detail.LocationDetail.LocationContactAndAddress.AddressAncillaryDetail.AdditionalDescriptions.Count() > 1)
                                                        sDesc = detail.LocationDetail.LocationContactAndAddress.AddressAncillaryDetail.AdditionalDescriptions[1];

                                                    if (sDesc.ToUpper().Contains("DROP BOX"))
                                                        location.Name = "PriraVik Drop Box";
                                                }
                                            }


                                        }

                                        // Distance is shown with one decimal place and the
                                        // lower-cased unit. For example, 2.34 with unit MI becomes
                                        // "2.3 mi." in the current culture's number format.
                                        if (detail.Distance != null)
                                            location.Distance = detail.Distance.Value.ToString("0.0") + " " + detail.Distance.Units.ToString().ToLower() + ".";

                                        // Drop-off times and the Express and Ground flags come
                                        // from the carrier details; see parseCarrierDetails.
                                        if (detail.LocationDetail != null)
                                            parseCarrierDetails(ref location, detail.LocationDetail.CarrierDetails);



                                        // Only the Saturday and Monday entries are read. Monday's
                                        // hours stand for all weekdays, and other days are
                                        // ignored.
                                        if (detail.LocationDetail.NormalHours != null)
                                        {

                                            string Closed = "Closed";
                                            string OpenAllDay = "24 hr. Location";

                                            foreach (LocationHours lh in detail.LocationDetail.NormalHours)
                                            {


                                                if (lh.DayofWeekSpecified)
                                                {
                                                    switch (lh.DayofWeek)
                                                    {
                                                        case DayOfWeekType.SAT:
                                                            if (lh.OperationalHoursSpecified)
                                                            {
                                                                switch (lh.OperationalHours)
                                                                {
                                                                    case PriraVik.Transaction.WebServices.Locator.WebServicesLocatorService_v7.OperationalHoursType.CLOSED_ALL_DAY:
                                                                        location.SaturdayHours = Closed;
                                                                        break;
                                                                    case OperationalHoursType.OPEN_ALL_DAY:
                                                                        location.SaturdayHours = OpenAllDay;
                                                                        break;
                                                                    case OperationalHoursType.OPEN_BY_HOURS:
                                                                        location.SaturdayHours = GetHour(lh);
                                                                        break;
                                                                }
                                                            }

                                                            break;
                                                        case DayOfWeekType.MON:
                                                            if (lh.OperationalHoursSpecified)
                                                            {
                                                                switch (lh.OperationalHours)
                                                                {
                                                                    case OperationalHoursType.CLOSED_ALL_DAY:
                                                                        location.WeekdayHours = Closed;
                                                                        break;
                                                                    case Transaction.WebServices.Locator.WebServicesLocatorService_v7.OperationalHoursType.OPEN_ALL_DAY:
                                                                        location.WeekdayHours = OpenAllDay;
                                                                        break;
                                                                    case OperationalHoursType.OPEN_BY_HOURS:
                                                                        location.WeekdayHours = GetHour(lh);
                                                                        break;
                                                                }
                                                            }
                                                            break;


                                                    }
                                                }

                                            }

                                        }



                                        // These seven location types are marked as staffed. Any
                                        // other type, or a type that is not specified, leaves
                                        // Staffed unchanged.
                                        if (detail.LocationDetail.LocationTypeSpecified)
                                        {
                                            switch (detail.LocationDetail.LocationType)
                                            {
                                                case PriraVikLocationType.PRIRAVIK_AUTHORIZED_SHIP_CENTER:
                                                case PriraVikLocationType.PRIRAVIK_EXPRESS_STATION:
                                                case PriraVikLocationType.PRIRAVIK_FREIGHT_SERVICE_CENTER:
                                                case PriraVikLocationType.PRIRAVIK_GROUND_TERMINAL:
                                                case PriraVikLocationType.PRIRAVIK_HOME_DELIVERY_STATION:
                                                case PriraVikLocationType.PRIRAVIK_OFFICE:
                                                case PriraVikLocationType.PRIRAVIK_SMART_POST_HUB:
                                                    location.Staffed = true;
                                                    break;
                                            }
                                        }

                                        // Only some attributes map onto Location flags. The rest
                                        // fall through empty cases and are ignored. Express and
                                        // Ground may also have been set already from the carrier
                                        // details.
                                        if (detail.LocationDetail != null)
                                        {
                                            if (detail.LocationDetail.Attributes != null)
                                            {
                                                foreach (LocationAttributesType at in detail.LocationDetail.Attributes)
                                                {
                                                    switch (at)
                                                    {
                                                        case LocationAttributesType.ACCEPTS_CASH:
                                                            break;
                                                        case LocationAttributesType.ALREADY_OPEN:
                                                            break;
                                                        case LocationAttributesType.CLEARANCE_SERVICES:
                                                            break;
                                                        case LocationAttributesType.COPY_AND_PRINT_SERVICES:
                                                            break;
                                                        case LocationAttributesType.DANGEROUS_GOODS_SERVICES:
                                                            location.DangerousGoods = true;
                                                            break;
                                                        case LocationAttributesType.DIRECT_MAIL_SERVICES:
                                                            break;
                                                        case LocationAttributesType.DROP_BOX:
                                                            location.SelfService = true;
                                                            break;
                                                        case LocationAttributesType.EXPRESS_FREIGHT_DROPOFFS:
                                                            break;
                                                        case LocationAttributesType.EXPRESS_PARCEL_DROPOFFS:
                                                            location.Express = true;
                                                            break;
                                                        case LocationAttributesType.PRIRAVIK_FREIGHT_DROPOFFS:
                                                            break;
                                                        case LocationAttributesType.GROUND_DROPOFFS:
                                                            location.Ground = true;
                                                            break;
                                                        case LocationAttributesType.GROUND_HOME_DELIVERY_DROPOFFS:
                                                            break;
                                                        case LocationAttributesType.LOCATION_IS_IN_AIRPORT:
                                                            break;
                                                        case LocationAttributesType.NOTARY_SERVICES:
                                                            break;
                                                        case LocationAttributesType.OBSERVES_DAY_LIGHT_SAVINGS_TIME:
                                                            break;
                                                        case LocationAttributesType.OPEN_TWENTY_FOUR_HOURS:
                                                            break;
                                                        case LocationAttributesType.PACK_AND_SHIP:
                                                            location.PackingServices = true;
                                                            break;
                                                        case LocationAttributesType.PACKAGING_SUPPLIES:
                                                            location.PackingSupplies = true;
                                                            break;
                                                        case LocationAttributesType.PASSPORT_PHOTO_SERVICES:
                                                            break;
                                                        case LocationAttributesType.RETURNS_SERVICES:
                                                            location.ReturnsSystem = true;
                                                            break;
                                                        case LocationAttributesType.SAME_DAY_CITY_DROPOFFS:
                                                            break;
                                                        case LocationAttributesType.SAME_DAY_DROPOFFS:
                                                            break;
                                                        case LocationAttributesType.SATURDAY_DROPOFFS:
                                                            location.SaturdayService = true;
                                                            break;
                                                        case LocationAttributesType.SATURDAY_EXPRESS_HOLD_AT_LOCATION:
                                                            break;
                                                        case LocationAttributesType.SHIP_AND_GET:
                                                            break;
                                                        case LocationAttributesType.SIGNS_AND_BANNERS_SERVICE:
                                                            break;
                                                        case LocationAttributesType.SONY_PICTURE_STATION:
                                                            break;
                                                        case LocationAttributesType.VIDEO_CONFERENCING:
                                                            break;
                                                        case LocationAttributesType.WEEKDAY_EXPRESS_HOLD_AT_LOCATION:
                                                            location.HoldAtLocation = true;
                                                            break;
                                                        case LocationAttributesType.WEEKDAY_GROUND_HOLD_AT_LOCATION:
                                                            location.GroundHoldAtLocation = true;
                                                            break;


                                                    }
                                                }
                                            }

                                        }



                                        // Opening hours are blanked for drop boxes, whether the
                                        // name came from the service or from the fallback above.
                                        // This also keeps the Saturday check below from treating
                                        // drop box hours as Saturday service.
                                        if (location.Name != null && location.Name.ToUpper().Contains("PRIRAVIK DROP BOX"))
                                        {
                                            location.SaturdayHours = "";
                                            location.WeekdayHours = "";

                                        }

                                        // Saturday service is also inferred from the hours when
                                        // the attribute was missing. The hours must not equal
                                        // "CLOSED" in any letter case and must be longer than five
                                        // characters. For example, "09:00 AM - 01:00 PM" and "24
                                        // hr. Location" qualify, while "Closed" and "" do not.
                                        if (!location.SaturdayService)
                                        {
                                            if (location.SaturdayHours != null && location.SaturdayHours.ToUpper() != "CLOSED" && location.SaturdayHours.Length > 5)
                                            {
                                                location.SaturdayService = true;
                                            }
                                        }

                                        reply.Locations.Add(location);

                                    }

                                }
                            }



                            if (currentCount > request.MaximumNumberReturned)
                                currentCount = null;

                            // On success the raw reply is logged only after all locations have
                            // been converted.
                            LogReply(logger, eventaggregator, srvReply, client);
                        }



                        // Only ERROR and FAILURE messages are kept, each added in front of the
                        // existing text. For example, notifications A then B give "ERROR: B;
                        // ERROR: A; ".
                        foreach (Notification n in srvReply.Notifications)
                        {
                            if (n.Message != null)
                            {
                                if (n.Severity == NotificationSeverityType.ERROR || n.Severity == NotificationSeverityType.FAILURE)
                                    reply.Messages = n.Severity.ToString() + ": " + n.Message.ToString() + "; " + reply.Messages;

                            }
                        }



                        // Because the service sorted results by distance, Take keeps the nearest
                        // ones. For example, 20 results with a maximum of 5 leave the 5 closest.
                        if (reply.Locations.Count > request.MaximumNumberReturned)
                        {
                            reply.Locations = reply.Locations.Take<Location>(request.MaximumNumberReturned).ToList();
                        }

                    }

                }
                catch (TimeoutException)
                {
                    // A timeout returns right away with a retry message. It logs the reply object
                    // as it stands, which is still the empty initial one when the call never
                    // returned.
                    reply.Error = true;
                    reply.Messages = "A timeout has occurred communicating with the back-end system. Please try again later.";
                    LogReply(logger, eventaggregator, srvReply, client);
                    logger.Log("A timeout has occurred communicating with the back-end system. Please try again later.", "Locator Web Services Provider", Priority.High, 0, TraceEventType.Error);

                    return reply;
                }
                catch (System.Exception ex)
                {

                    // Any other failure during or after the call keeps the locations already
                    // gathered. A deserialization error is reported as a hint to shrink the search
                    // radius, because large replies are the usual way to reach it.
                    reply.Error = true;
                    if (ex.Message.Contains("Error in deserializing"))
                    {
                        reply.Messages = "Web Service Error. Try reducing the Search Radius size.";
                    }
                    else
                    {
                        reply.Messages = "Web Service Error: " + ex.Message.ToString() + "; " + reply.Messages;

                    }

                }
                // Reached after a successful pass or after the general catch above. Only the
                // null-reply and timeout cases return earlier.
                return reply;
            }
            catch (System.Exception ex)
            {
                // Covers failures before the call is made, such as container resolution, the
                // account lookup or request building. Any earlier message is kept after the new
                // one.
                reply.Error = true;
                reply.Messages = "Web Service Error: " + ex.Message.ToString() + "; " + reply.Messages;
            }
            return reply;
        }

        /// <summary>
        /// Logs a reply under the same engine and provider labels as the request and tags it with
        /// the client's endpoint address, so each request and its reply can be matched in the log.
        /// </summary>
        private static void LogReply(ILogger logger, IEventAggregator eventaggregator, SearchLocationsReply webServiceReply, LocationsPortTypeClient client)
        {
            LogTransacation.Log(PriraVik.Client.Infrastructure.Events.TransacationType.Reply, logger, eventaggregator, webServiceReply, "Web Services", "Locator Web Services Provider", client.Endpoint.Address.ToString());
        }



        /// <summary>
        /// Fills the Express and Ground flags and their last drop-off times from the carrier detail
        /// array. A null array leaves the location unchanged.
        /// </summary>
        private void parseCarrierDetails(ref PriraVik.BusinessObjects.Locator.Location loc, PriraVik.Transaction.WebServices.Locator.WebServicesLocatorService_v7.CarrierDetail[] details)
        {
            if (details == null)
                return;
            // Twelve-hour format with an AM/PM marker. For example, 17:30 becomes "05:30 PM" under
            // an English culture.
            string HourFormat = "hh:mm tt";


            foreach (CarrierDetail c in details)
            {
                // Reset for each carrier so one carrier's times never carry over to the next. A
                // carrier with no Saturday entry gets an empty Saturday time.
                string CarrierSaturday = "";
                string CarrierWeekday = "";


                if (c.NormalLatestDropOffDetails != null)
                {
                    foreach (LatestDropOffDetail dh in c.NormalLatestDropOffDetails)
                    {

                        // As with opening hours, only Saturday and Monday entries are used. Monday
                        // stands for every weekday.
                        if (dh.DayOfWeekSpecified)
                        {
                            switch (dh.DayOfWeek)
                            {
                                case DayOfWeekType.SAT:
                                    CarrierSaturday = dh.Time.ToString(HourFormat);
                                    break;
                                case DayOfWeekType.MON:
                                    CarrierWeekday = dh.Time.ToString(HourFormat);
                                    break;
                            }
                        }
                    }
                }
                // Only carrier codes FDXE and FDXG are mapped, to the Express and Ground fields.
                // Other codes are read but change nothing.
                if (c.CarrierSpecified)
                {
                    switch (c.Carrier)
                    {
                        case CarrierCodeType.FDXE:
                            loc.Express = true;
                            loc.ExpressLastDropOffTimeSaturdays = CarrierSaturday;
                            loc.ExpressLastDropOffTimeWeekdays = CarrierWeekday;
                            break;
                        case CarrierCodeType.FDXG:
                            loc.Ground = true;
                            loc.GroundLastDropOffTimesSaturdays = CarrierSaturday;
                            loc.GroundLastDropOffTimesWeekdays = CarrierWeekday;
                            break;
                    }
                }
            }

        }



        private DateTime parseDate(string sDate)
        {
            if (sDate == null || sDate.Trim() == "")
                return new DateTime(1900, 1, 1);

            try
            {
                if (sDate.Length == 8 && sDate.Contains(":"))
                {
                    string[] arrTime = sDate.Split(':');
                    if (arrTime.Length == 3)
                    {
                        int iHr = 0, iMin = 0;

                        int.TryParse(arrTime[0], out iHr);
                        int.TryParse(arrTime[1], out iMin);

                        return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, iHr, iMin, 0);
                    }
                }

                string s = sDate;
                s = s.Substring(0, 19);
                return DateTime.Parse(s);
            }
            catch (Exception)
            {
                return System.Convert.ToDateTime(sDate);
            }
        }

        /// <summary>
        /// Formats one day's opening hours as "begin - end". It returns "" when the hours entry or
        /// its time ranges are null, and " - " when every range in the list is null.
        /// </summary>
        private string GetHour(LocationHours l)
        {

            string Hours = "";
            if (l != null)
            {
                if (l.Hours != null)
                {
                    string Begins = "";
                    string Ends = "";
                    string HourFormat = "hh:mm tt";
                    // Each range overwrites the one before, so only the last non-null range is
                    // shown. For example, ranges 08:00-12:00 and 13:00-17:00 give "01:00 PM -
                    // 05:00 PM".
                    foreach (PriraVik.Transaction.WebServices.Locator.WebServicesLocatorService_v7.TimeRange tr in l.Hours)
                    {
                        if (tr != null)
                        {
                            Begins = tr.Begins.ToString(HourFormat);
                            Ends = tr.Ends.ToString(HourFormat);
                        }
                    }
                    Hours = Begins + " - " + Ends;
                }
            }

            return Hours;
        }
    }
}
