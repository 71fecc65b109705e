/*
 * Looks up shipments through a SOAP tracking service and turns the service's answers into a list
 * of TrackReply objects for the client. Track stores its collaborators in fields and checks that
 * the current sender has a web-services meter. It then loops: trackShipment builds and sends one
 * request, and Track maps each returned track detail through the overloaded parse helpers,
 * repeating while a successfully mapped package hands back a paging token. Failures at each stage
 * become error replies instead of propagating, so every path of Track returns a list. A duplicate
 * tracking number with a unique identifier triggers a nested Track call narrowed by that
 * identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.BusinessObjects.Tracking.Common;
using Location = PriraVik.BusinessObjects.Location;

namespace PriraVik.Transaction.WebServices.Tracking
{
    /// <summary>
    /// Implements ITrackShipment with a single public entry point, Track; all other members are
    /// private helpers reached from Track directly or through trackShipment.
    /// </summary>
    public class TrackShipment : ITrackShipment
    {
        /// <summary>
        /// These fields are overwritten at the start of every Track call. trackShipment reads the
        /// container, settings, logger and aggregator from them rather than from parameters, and
        /// the duplicate-number retry passes them back into Track.
        /// </summary>
        private IUnityContainer _container;
        private ILogger _logger;
        private IEventAggregator _eventaggregator;
        private WSSettings _wsSettings;
        /// <summary>
        /// The job GUID is only stored here and forwarded unchanged to the nested Track call made
        /// for duplicate tracking numbers.
        /// </summary>
        private string _JobGUID = "";
        /// <summary>
        /// Returns one or more replies for request r; the list comes back empty only when an
        /// exception reaches the outermost handler and r is null. r is changed in place: a
        /// tracking-number Identifier loses certain punctuation, and UniqueIdentifier is set before
        /// a duplicate-number retry, so callers see both changes.
        /// </summary>
        public List<TrackReply> Track(TrackRequest r, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID="")
        {
            try
            {
                // These assignments must come before any call to trackShipment, which resolves
                // services from _container and logs through _logger and _eventaggregator without
                // receiving them as arguments.
                _container = container;
                _logger = logger;
                _eventaggregator = eventaggregator;
                _wsSettings = wsSettings;
                _JobGUID = JobGUID;
                List<TrackReply> trackResults = new List<TrackReply>();
                try
                {
                    // The current sender supplies the account number used to look up the
                    // web-services account; that account's key, password, account number and meter
                    // go into every request trackShipment builds.
                    PriraVik.Client.Infrastructure.Services.ICurrentSender currSender = container.Resolve<PriraVik.Client.Infrastructure.Services.ICurrentSender>();
                    Client.Infrastructure.Transaction.WebServicesAccount acct = Client.Infrastructure.Transaction.WebServices.GetAccount(container, currSender.CurrentSender.AccountNumber);
                    // Only tracking-number lookups are stripped of single quotes, double quotes,
                    // backticks, commas and semicolons, so an identifier typed as AB'12,3 is sent
                    // as AB123. Reference-type identifiers are sent exactly as typed.
                    if (r.IdentifierType == TrackingTypes.TRACKING_NUMBER_OR_DOORTAG)
                    {
                        r.Identifier = r.Identifier.Replace("'", "");
                        r.Identifier = r.Identifier.Replace("\"", "");
                        r.Identifier = r.Identifier.Replace("`", "");
                        r.Identifier = r.Identifier.Replace(",", "");
                        r.Identifier = r.Identifier.Replace(";", "");
                    }
                    // Without a web-services meter account no request is sent at all; the caller
                    // gets a single reply flagged as an error, with the event code ER on both its
                    // status and its one scan, and the message asking the user to assign a meter.
                    if (currSender.CurrentSender == null || currSender.CurrentSender.WebServicesMeter == null || String.IsNullOrWhiteSpace(currSender.CurrentSender.WebServicesMeter.Account))
                    {
                        string msg = "Current sender is not web services enabled.  Please edit this sender and assign a web service meter.";
                        TrackReply reply = new TrackReply();
                        reply.TrackingNumber = r.Identifier;
                        reply.Status = new StatusDetail()
                        {
                            Description = msg,
                            EventCode = "ER",
                            LastUpdate = DateTime.Now
                        };
                        reply.Scans.Scans.Add(new TrackScans()
                        {
                            EventType = "ER",
                            EventDescription = "Error",
                            ScanDate = DateTime.Now.AddDays(4000),
                             LocationType = LocationType.CUSTOMER
                        });

                        reply.Error = true;
                        reply.Message = msg;

                        reply.Error = true;
                        reply.Message = msg;
                        trackResults.Add(reply);
                        return trackResults;
                    }
                    // pagingCount is the page size trackShipment writes into the paging detail,
                    // which it adds only for a non-blank token; the first pass sends an empty
                    // token and therefore no paging detail.
                    string allerrors = "";
                    string pagingToken = "";
                    int pagingCount = 50;

                    // Each pass sends one request. pagingToken is cleared right after the call and
                    // set again only from a successfully mapped package, so the loop ends after a
                    // pass that yields no token, after an error-severity reply, or after a pass in
                    // which no package was fully mapped.
                    do
                    {
                        // Exceptions thrown by the service call itself are caught inside
                        // trackShipment and come back as notifications in the reply, so they reach
                        // the severity check below like any service error.
                        WebServicesTracking.TrackReply webReply = trackShipment(r, acct, pagingToken, pagingCount);
                        if (pagingToken == null) pagingToken = "";
                        allerrors += " " + pagingToken;
                        pagingToken = "";


                        //var errors from reply or just the standard priravik blurb
                        if (webReply.HighestSeverity == WebServicesTracking.NotificationSeverityType.ERROR || webReply.HighestSeverity == WebServicesTracking.NotificationSeverityType.FAILURE)
                        {
                            // An ERROR or FAILURE severity on the whole reply produces one error
                            // reply for the identifier. Notification messages are joined with
                            // newlines, so messages A and B give "A\nB\n", and the status
                            // description gets the prefix ERROR: with event code ERR.
                            TrackReply reply = new TrackReply();
                            pagingToken = "";
                            reply.Message = "";

                            reply.TrackingNumber = r.Identifier;
                            // If the notification array cannot be iterated at all, the message
                            // falls back to a general error text; a failure on a single
                            // notification only skips that notification.
                            try
                            {
                                foreach (WebServicesTracking.Notification n in webReply.Notifications)
                                {
                                    try
                                    {
                                        reply.Message = reply.Message + n.Message + "\n";
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                            catch (Exception Ex2)
                            {
                                reply.Message = "General error or operation time out";
                            }
                            reply.Status.EventCode = "ERR";
                            reply.Status.Description = "ERROR: " + reply.Message;
                            trackResults.Add(reply);

                        }

                        else
                        {
                            // Successful replies are read detail by detail. Each
                            // CompletedTrackDetail can carry several TrackDetails, and each of
                            // those becomes its own reply, or, for a duplicate number, the replies
                            // of a nested lookup.
                            foreach (WebServicesTracking.CompletedTrackDetail detail in webReply.CompletedTrackDetails)
                            {

                                // An exception while mapping a detail is swallowed here. The
                                // remaining TrackDetails of that detail are dropped, but replies
                                // already added stay in the list and the next CompletedTrackDetail
                                // is still processed.
                                try
                                {
                                    //construct vendor messages here
                                    string notificationString = "";
                                    bool duplicateNum = false;


                                    //get vendor messages
                                    foreach (WebServicesTracking.Notification n in webReply.Notifications)
                                    {
                                        // Reply-level notification messages are joined with "; "
                                        // and later combined with per-package messages; messages A
                                        // and B give "A; B; ".
                                        try
                                        {
                                            notificationString = notificationString + n.Message + "; ";
                                        }
                                        catch (Exception c1)
                                        {

                                        }
                                    }
                                    try
                                    {
                                        // DuplicateWaybill is read only when the service marked it
                                        // as specified; otherwise duplicateNum stays false and the
                                        // duplicate retry further down is never taken for this
                                        // detail.
                                        if (detail.DuplicateWaybillSpecified)
                                        {
                                            duplicateNum = detail.DuplicateWaybill;
                                        }
                                    }
                                    catch (Exception e1)
                                    {

                                    }

                                    //check the detail
                                    if (detail.TrackDetails == null || detail.TrackDetails.Length == 0)
                                    {
                                        // A detail with no TrackDetails becomes one not-found
                                        // reply with code ERR. Its message is the reply-level
                                        // notifications followed by the detail's own
                                        // notifications, each ending in "; ", and the status
                                        // description appends Shipment Not Found to that message.
                                        TrackReply reply = new TrackReply();
                                        reply.DuplicateTrackingNumber = duplicateNum;


                                        

                                        reply.Message = notificationString;
                                        if (detail.Notifications != null)
                                        {
                                            foreach (WebServicesTracking.Notification n in detail.Notifications)
                                            {
                                                reply.Message = reply.Message + n.Message + "; ";
                                            }
                                        }
                                        reply.Status.Description = reply.Message + "; Shipment Not Found";
                                        reply.Status.EventCode = "ERR";
                                        reply.TrackingNumber = r.Identifier;
                                        reply.ServiceType = "Shipment Not Found";
                                        trackResults.Add(reply);
                                    }
                                    // Each TrackDetail takes one of three routes: an ERROR or
                                    // FAILURE notification gives a not-found reply carrying that
                                    // notification's message; an empty tracking number gives a
                                    // not-found reply whose tracking number is the identifier plus
                                    // " Not Found"; anything else is mapped in full.
                                    foreach (WebServicesTracking.TrackDetail tDetail in detail.TrackDetails)
                                    {

                                        if (tDetail.Notification.Severity == WebServicesTracking.NotificationSeverityType.ERROR || tDetail.Notification.Severity == WebServicesTracking.NotificationSeverityType.FAILURE)
                                        {

                                            TrackReply reply = new TrackReply();
                                            reply.DuplicateTrackingNumber = duplicateNum;
                                            reply.Message = notificationString;

                                            reply.Message = tDetail.Notification.Message;

                                            reply.Status.Description = reply.Message + "; Shipment Not Found";
                                            reply.Status.EventCode = "ERR";
                                            reply.TrackingNumber = r.Identifier;
                                            reply.ServiceType = "Shipment Not Found";

                                            trackResults.Add(reply);
                                        }
                                        else if (tDetail.TrackingNumber == null || tDetail.TrackingNumber == "")
                                        {
                                            TrackReply reply = new TrackReply();
                                            reply.DuplicateTrackingNumber = duplicateNum;
                                            reply.Message = tDetail.Notification.Message + "; " + notificationString;
                                            reply.Status.Description = "Shipment Not Found";
                                            reply.Status.EventCode = "ERR";
                                            reply.TrackingNumber = r.Identifier + " Not Found";
                                            reply.ServiceType = "Shipment Not Found";
                                            trackResults.Add(reply);
                                        }
                                        else
                                        {
                                            // Full mapping starts here. Fields of the service
                                            // track detail are copied or converted onto a new
                                            // TrackReply, and several missing service values are
                                            // replaced by empty strings or empty objects so later
                                            // steps can read them without null checks.
                                            TrackReply reply = new TrackReply();
                                            reply.DuplicateTrackingNumber = duplicateNum;
                                            reply.Message = tDetail.Notification.Message + "; " + notificationString;
                                            // Carrier code and operating company are copied only
                                            // when the service flags them as specified; the
                                            // carrier code is stored as the enum member's name.
                                            if (tDetail.CarrierCodeSpecified) reply.CarrrierCode = tDetail.CarrierCode.ToString();
                                            if (tDetail.OperatingCompanySpecified) reply.OperatingCompany = tDetail.OperatingCompanyOrCarrierDescription;

                                            //dates or times
                                            if (tDetail.DatesOrTimes != null)
                                            {
                                                // Only actual-delivery, estimated-delivery and ship
                                                // timestamps are used, and null or empty strings are
                                                // skipped. An actual delivery date set here takes
                                                // precedence, because a DL scan below fills that
                                                // date only when it is still empty.
                                                foreach (WebServicesTracking.TrackingDateOrTimestamp dt in tDetail.DatesOrTimes)
                                                {
                                                    if (dt.Type == WebServicesTracking.TrackingDateOrTimestampType.ACTUAL_DELIVERY && dt.DateOrTimestamp != null && dt.DateOrTimestamp != "")
                                                    {
                                                        reply.ActualDeliveryDate = parseDate(dt.DateOrTimestamp);
                                                    }
                                                    if (dt.Type == WebServicesTracking.TrackingDateOrTimestampType.ESTIMATED_DELIVERY && dt.DateOrTimestamp != null && dt.DateOrTimestamp != "")
                                                    {
                                                        reply.EstimatedDeliveryDate = parseDate(dt.DateOrTimestamp);
                                                    }
                                                    if (dt.Type == WebServicesTracking.TrackingDateOrTimestampType.SHIP && dt.DateOrTimestamp != null && dt.DateOrTimestamp != "")
                                                    {
                                                        reply.ShipDate = parseDate(dt.DateOrTimestamp);
                                                    }
                                                }
                                            }

                                            // The enclosing detail's paging token is picked up by
                                            // each fully mapped package; after the pass the
                                            // do-while loop sends it back to request the next
                                            // page.
                                            pagingToken = detail.PagingToken;
                                            pagingCount = 50;
                                            // A non-blank packaging description is used when
                                            // Packaging exists. When Packaging is missing, the
                                            // physical packaging enum name is used instead. When
                                            // Packaging exists but its description is blank, the
                                            // package type is left unset.
                                            if (tDetail.Packaging != null)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tDetail.Packaging.Description))
                                                {
                                                    reply.PackageType = tDetail.Packaging.Description;
                                                }

                                            }
                                            else
                                            {
                                                reply.PackageType = tDetail.PhysicalPackagingType.ToString();
                                            }
                                            // The service description is preferred; otherwise the
                                            // service type code is shown with underscores turned
                                            // into spaces, so a type of A_B_C reads A B C.
                                            if (tDetail.Service != null && tDetail.Service.Description != null)
                                            {
                                                reply.ServiceType = tDetail.Service.Description;
                                            }
                                            else if (tDetail.Service != null && tDetail.Service.Type != null)
                                            {
                                                reply.ServiceType = tDetail.Service.Type.Replace("_", " ");
                                            }

                                            // ServiceType must not be null here because it is
                                            // upper-cased further down to decide the smartpost
                                            // flag.
                                            if (reply.ServiceType == null) reply.ServiceType = "";

                                            // The delivery location description defaults to an
                                            // empty string, and the location type is converted
                                            // only when the service flags it as specified.
                                            reply.DeliveryLocation = tDetail.DeliveryLocationDescription;
                                            if (reply.DeliveryLocation == null) reply.DeliveryLocation = "";
                                            if (tDetail.DeliveryLocationTypeSpecified) reply.DeliveryLocationType = parse(tDetail.DeliveryLocationType);

                                            // Missing addresses become empty Location objects, so
                                            // Destination always exists when a DL scan later
                                            // writes its postal code into it.
                                            if (tDetail.DestinationAddress != null) reply.Destination = parse(tDetail.DestinationAddress);
                                            else
                                                reply.Destination = new Location();

                                            if (tDetail.ActualDeliveryAddress != null) reply.ActualDeliveryAddress = parse(tDetail.ActualDeliveryAddress);
                                            else reply.ActualDeliveryAddress = new Location();

                                            // The shipper location prefers the origin location
                                            // address, then the shipper address, then an empty
                                            // Location.
                                            if (tDetail.OriginLocationAddress != null) reply.Shipper = parse(tDetail.OriginLocationAddress);
                                            else if (tDetail.ShipperAddress != null)
                                            {
                                                reply.Shipper = parse(tDetail.ShipperAddress);
                                            }
                                            else
                                            {
                                                reply.Shipper = new Location();
                                            }

                                            // Sender and Recipient are contacts rather than
                                            // addresses; the contact parse copies only person and
                                            // company names, and missing contacts become empty
                                            // Contact objects.
                                            if (tDetail.Shipper != null)
                                            {
                                                reply.Sender = parse(tDetail.Shipper);
                                            }
                                            else
                                                reply.Sender = new Contact();


                                            if (tDetail.Recipient != null)
                                            {
                                                reply.Recipient = parse(tDetail.Recipient);
                                            }
                                            else
                                                reply.Recipient = new Contact();

                                            if (tDetail.DeliverySignatureName != null) reply.SignBy = tDetail.DeliverySignatureName;
                                            // Only bill-of-lading and signature-proof-of-delivery
                                            // images are recorded, by setting their Available
                                            // flags; other image types are ignored.
                                            if (tDetail.AvailableImages != null)
                                            {
                                                foreach (WebServicesTracking.AvailableImagesDetail availImage in tDetail.AvailableImages)
                                                {
                                                    switch (availImage.Type)
                                                    {
                                                        case WebServicesTracking.AvailableImageType.BILL_OF_LADING:
                                                            reply.BillOfLading.Available = true;
                                                            break;
                                                        case WebServicesTracking.AvailableImageType.SIGNATURE_PROOF_OF_DELIVERY:
                                                            reply.SignatureProofOfDelivery.Available = true;

                                                            break;
                                                    }
                                                }
                                            }

                                            // With no status detail, the duplicate flag chooses
                                            // between a more-than-one-shipment message and an
                                            // unknown-error message, both with code ERR. A status
                                            // without a description is also ERR; only a described
                                            // status copies the service code, the creation time
                                            // when specified, and the converted location.
                                            if (tDetail.StatusDetail == null)
                                            {
                                                if (reply.DuplicateTrackingNumber)
                                                {
                                                    reply.Status.Description = "More than one shipment was found with this tracking number.";
                                                    reply.Status.EventCode = "ERR";
                                                }
                                                else
                                                {
                                                    reply.Status.Description = "Unknown tracking error";
                                                    reply.Status.EventCode = "ERR";
                                                }
                                            }
                                            else
                                            {
                                                if (tDetail.StatusDetail.Description == null)
                                                {
                                                    reply.Status.Description = "Unknown Status";
                                                    reply.Status.EventCode = "ERR";
                                                }
                                                else
                                                {
                                                    reply.Status.Description = tDetail.StatusDetail.Description;
                                                    reply.Status.EventCode = tDetail.StatusDetail.Code;
                                                    if (tDetail.StatusDetail.CreationTimeSpecified) reply.Status.LastUpdate = tDetail.StatusDetail.CreationTime;
                                                    reply.Status.Location = parse(tDetail.StatusDetail.Location);
                                                }
                                            }

                                            // Delivery option eligibility and total transit
                                            // distance are copied only when the service sent them.
                                            if (tDetail.DeliveryOptionEligibilityDetails != null) reply.DeliveryOptionEligiblity = parse(tDetail.DeliveryOptionEligibilityDetails);
                                            if (tDetail.TotalTransitDistance != null) reply.TotalDistanceTraveled = tDetail.TotalTransitDistance.Value;
                                            if (tDetail.TrackingNumber == null) reply.TrackingNumber = r.Identifier + " NOT FOUND";
                                            else reply.TrackingNumber = tDetail.TrackingNumber;
                                            // UniqueIdentifier is normalised to an empty string
                                            // because the duplicate retry below compares it with
                                            // "".
                                            reply.UniqueIdentifier = tDetail.TrackingNumberUniqueIdentifier;
                                            if (reply.UniqueIdentifier == null) reply.UniqueIdentifier = "";

                                            // Weight is created only when the service sent one;
                                            // the amount and the units are each copied only when
                                            // specified, and units other than KG or LB leave
                                            // Weight.Units at its default.
                                            if (tDetail.PackageWeight != null)
                                            {
                                                reply.Weight = new Weight();
                                                if (tDetail.PackageWeight.ValueSpecified)
                                                    reply.Weight.Amount = tDetail.PackageWeight.Value;
                                                if (tDetail.PackageWeight.UnitsSpecified)
                                                {
                                                    switch (tDetail.PackageWeight.Units)
                                                    {
                                                        case PriraVik.Transaction.WebServices.Tracking.WebServicesTracking.WeightUnits.KG:
                                                            reply.Weight.Units = PriraVik.BusinessObjects.Tracking.WeightUnits.KILOGRAMS;
                                                            break;
                                                        case PriraVik.Transaction.WebServices.Tracking.WebServicesTracking.WeightUnits.LB:
                                                            reply.Weight.Units = PriraVik.BusinessObjects.Tracking.WeightUnits.POUNDS;
                                                            break;
                                                    }
                                                }
                                            }
                                            if (tDetail.PackageDimensions != null)
                                            {
                                                // Service dimensions are converted to whole numbers. The
                                                // units are not carried over.
                                                reply.Dimensions.Length = Convert.ToInt32(tDetail.PackageDimensions.Length);
                                                reply.Dimensions.Width = Convert.ToInt32(tDetail.PackageDimensions.Width);
                                                reply.Dimensions.Height = Convert.ToInt32(tDetail.PackageDimensions.Height);
                                            }

                                            // PackageCount is copied only when present;
                                            // special-handling descriptions are concatenated, each
                                            // followed by a newline.
                                            if (tDetail.PackageCount != null) reply.PackageCount = tDetail.PackageCount;
                                            if (tDetail.SpecialHandlings != null)
                                            {
                                                foreach (WebServicesTracking.TrackSpecialHandling cp in tDetail.SpecialHandlings)
                                                {
                                                    reply.SpecialHandling = reply.SpecialHandling + cp.Description + "\n";
                                                }
                                            }

                                            // References is replaced with a fresh object. Each
                                            // other identifier is converted by name through
                                            // convertReferenceType and added to
                                            // ShipmentIdentifiers.
                                            reply.References = new References();
                                            if (tDetail.OtherIdentifiers != null)
                                            {
                                                foreach (WebServicesTracking.TrackOtherIdentifierDetail oId in tDetail.OtherIdentifiers)
                                                {
                                                    TrackRefenece r1 = new TrackRefenece();

                                                    r1.Type = convertReferenceType(oId.PackageIdentifier.Type);

                                                    r1.Value = oId.PackageIdentifier.Value;
                                                    reply.References.ShipmentIdentifiers.Add(r1);

                                                    // Customer, customer-ref and shipper references are
                                                    // relabelled CUSTOMER_REFERENCE and their value is
                                                    // copied to References.CUSTOMER_REFERENCE, so when
                                                    // several are present the last one wins.
                                                    switch (r1.Type)
                                                    {
                                                        case PriraVik.BusinessObjects.Tracking.ReturnedTrackingIdenfitiers.CUSTOMER_REFERENCE:
                                                        case PriraVik.BusinessObjects.Tracking.ReturnedTrackingIdenfitiers.CUST_REF:
                                                        case PriraVik.BusinessObjects.Tracking.ReturnedTrackingIdenfitiers.SHIPPER_REFERENCE:
                                                            r1.Type = PriraVik.BusinessObjects.Tracking.ReturnedTrackingIdenfitiers.CUSTOMER_REFERENCE;
                                                            reply.References.CUSTOMER_REFERENCE = r1.Value;
                                                            break;
                                                    }
                                                }
                                            }
                                            // Scans starts from an empty collection. The smartpost
                                            // flag is set when the service type contains that word
                                            // in any letter case, and it changes which scans the
                                            // event parse marks as exceptions.
                                            reply.Scans = new ShipmentScans();
                                            bool smartpost = false;
                                            if (reply.ServiceType.ToUpper().Contains("SMARTPOST"))
                                            {
                                                smartpost = true;
                                            }
                                            if (tDetail.Events != null)
                                            {

                                                string tmpscan = "";
                                                // Every event becomes a scan. A PU event sets the
                                                // pickup date. A DL event marks the package
                                                // delivered, fills ActualDeliveryDate only when no
                                                // actual-delivery timestamp was given, and copies
                                                // the scan location's postal code into the
                                                // destination.
                                                foreach (WebServicesTracking.TrackEvent trackEvent in tDetail.Events)
                                                {
                                                    TrackScans FinalScan;
                                                    FinalScan = parse(trackEvent, smartpost);
                                                    reply.Scans.Scans.Add(parse(trackEvent, smartpost));
                                                    if (trackEvent.EventType == "PU") reply.PickupDate = FinalScan.ScanDate;


                                                    if (trackEvent.EventType == "DL")
                                                    {
                                                        if (!(reply.ActualDeliveryDate.HasValue))
                                                        {
                                                            reply.ActualDeliveryDate = FinalScan.ScanDate;
                                                        }
                                                        reply.Delivered = true;
                                                        

                                                        if (FinalScan.EventType.ToUpper()=="DL")
                                                        {
                                                            reply.Destination.PostalCode = FinalScan.ScanLocation.PostalCode;
                                                        }
                                                    }                                            

                                                    // Formatted scans are joined with "|" and the
                                                    // trailing separator is removed, so scans A and B
                                                    // give "A|B".
                                                    tmpscan = tmpscan + FinalScan.FormattedScan + "|";
                                                }

                                                if (tmpscan.Length > 0) tmpscan = tmpscan.Substring(0, tmpscan.Length - 1).TrimEnd();

                                                reply.AllScans = tmpscan;
                                            }
                                            // Int32.TryParse writes 0 when the text is not a
                                            // number, so "2" gives 2 attempts and a non-numeric
                                            // value gives 0.
                                            if (tDetail.DeliveryAttempts != null)
                                            {
                                                int i = 0;
                                               Int32.TryParse(tDetail.DeliveryAttempts,out i);
                                                reply.DeliveryAttempts = i;
                                            }

                                            // When both Notes and NickName are present, NickName
                                            // ends up in reply.Notes because it is assigned
                                            // second.
                                            if (tDetail.Notes != null) reply.Notes = tDetail.Notes;
                                            if (tDetail.NickName != null) reply.Notes = tDetail.NickName;
                                            if (tDetail.NotificationEventsAvailable != null) reply.NotificationTypes = parse(tDetail.NotificationEventsAvailable);
                                            // A status code of DL marks the reply delivered even
                                            // when no DL scan event was listed.
                                            if (tDetail.StatusDetail != null)
                                            {
                                                if (tDetail.StatusDetail.Code == "DL") reply.Delivered = true;                                            }

                                            // A duplicate number with a known unique identifier is
                                            // not added itself. r.UniqueIdentifier is set, which
                                            // trackShipment then sends as
                                            // TrackingNumberUniqueIdentifier, and every reply of
                                            // the nested Track call is added with
                                            // DuplicateTrackingNumber forced to true.
                                            if (reply.DuplicateTrackingNumber && reply.UniqueIdentifier != "")
                                            {
                                                //need to rerun tracking to get the correct one.
                                                r.UniqueIdentifier = reply.UniqueIdentifier;
                                                List<TrackReply> replist = Track(r, _container, _logger, _eventaggregator, _wsSettings, _JobGUID);
                                                foreach (TrackReply trackn in replist)
                                                {
                                                    trackn.DuplicateTrackingNumber = true;
                                                    trackResults.Add(trackn);
                                                }
                                            }
                                            else
                                            {
                                                trackResults.Add(reply);
                                            }
                                        }
                                    }
                                }
                                catch (Exception Ex2)
                                {
                                    string s = "";
                                    s = Ex2.Message;
                                }
                            }
                        }
                        // A null token is treated like an empty one and surrounding whitespace is
                        // trimmed, so a token made only of spaces ends the loop.
                        if (pagingToken == null) pagingToken = "";
                        pagingToken = pagingToken.Trim();
                    }
                    while (pagingToken != "");
                }
                catch (Exception Ex)
                {
                    // Exceptions not handled inside the loop, such as a failed sender or account
                    // lookup, end paging and add an error reply with the exception message;
                    // replies gathered before the failure are kept.
                    TrackReply errorTrackReply = new TrackReply();
                    errorTrackReply.OriginalIdentifier = r.Identifier;
                    errorTrackReply.TrackingNumber = r.Identifier;
                    errorTrackReply.Error = true;
                    errorTrackReply.Message = Ex.Message;
                    string ss = "";
                    ss = Ex.StackTrace;
                    trackResults.Add(errorTrackReply);
                }
                // Keeps the inner path from returning an empty list: if nothing was added, for
                // example because every detail threw during mapping, a generic error reply is
                // returned.
                if (trackResults.Count == 0)
                {
                    TrackReply errorTrackReply = new TrackReply();
                    errorTrackReply.OriginalIdentifier = r.Identifier;
                    errorTrackReply.TrackingNumber = r.Identifier;
                    errorTrackReply.Error = true;
                    errorTrackReply.Message = "An unknown error has occurred and tracking results were not returned.";
                    trackResults.Add(errorTrackReply);
                }

                return trackResults;
            }
            catch (Exception uhohspaghettios)
            {
                // Last-resort handler: the error reply is built only when r is non-null, so a null
                // request yields an empty list instead of an exception.
                List<TrackReply> trackResults = new List<TrackReply>();

                if (r != null)
                {
                    TrackReply errorTrackReply = new TrackReply();
                    errorTrackReply.Status = new StatusDetail();
                    errorTrackReply.Status.Description = "Error: " + uhohspaghettios.Message;
                    errorTrackReply.TrackingNumber = r.Identifier;
                    trackResults.Add(errorTrackReply);
                }

                return trackResults;
            }
        }

        /// <summary>
        /// Turns the array of notification event types into a flag object by setting one boolean
        /// per type found. A null array or an unlisted type leaves the flags at the object's
        /// defaults, and if anything throws, a fresh object is returned.
        /// </summary>
        private PriraVik.BusinessObjects.Tracking.Common.AvailableNotificationTypes parse(WebServicesTracking.NotificationEventType[] v)
        {
            try
            {
                PriraVik.BusinessObjects.Tracking.Common.AvailableNotificationTypes notifyTypes = new PriraVik.BusinessObjects.Tracking.Common.AvailableNotificationTypes();

                if (v != null)
                {
                    foreach (WebServicesTracking.NotificationEventType et in v)
                    {
                        switch (et)
                        {
                            case WebServicesTracking.NotificationEventType.ON_DELIVERY:
                                notifyTypes.ON_DELIVERY = true;
                                break;
                            case WebServicesTracking.NotificationEventType.ON_ESTIMATED_DELIVERY:
                                notifyTypes.ON_ESTIMATED_DELIVERY = true;
                                break;
                            case WebServicesTracking.NotificationEventType.ON_EXCEPTION:
                                notifyTypes.ON_EXCEPTION = true;
                                break;
                            case WebServicesTracking.NotificationEventType.ON_PICKUP_DRIVER_ARRIVED:
                                notifyTypes.ON_PICKUP_DRIVER_ARRIVED = true;
                                break;
                            case WebServicesTracking.NotificationEventType.ON_PICKUP_DRIVER_ASSIGNED:
                                notifyTypes.ON_PICKUP_DRIVER_ASSIGNED = true;
                                break;
                            case WebServicesTracking.NotificationEventType.ON_PICKUP_DRIVER_DEPARTED:
                                notifyTypes.ON_PICKUP_DRIVER_DEPARTED = true;
                                break;
                            case WebServicesTracking.NotificationEventType.ON_PICKUP_DRIVER_EN_ROUTE:
                                notifyTypes.ON_PICKUP_DRIVER_EN_ROUTE = true;
                                break;
                            case WebServicesTracking.NotificationEventType.ON_SHIPMENT:
                                notifyTypes.ON_SHIPMENT = true;
                                break;
                            case WebServicesTracking.NotificationEventType.ON_TENDER:
                                notifyTypes.ON_TENDER = true;
                                break;
                        }
                    }
                }

                return notifyTypes;
            }
            catch (Exception)
            {

            }
            return new AvailableNotificationTypes();

        }
        /// <summary>
        /// Builds delivery-option eligibility text. Only entries with both Eligibility and Option
        /// specified count. Eligible becomes Yes, ineligible No, possibly eligible Possibly, and
        /// any other value No. Options outside the four handled are ignored, and a later entry for
        /// the same option overwrites an earlier one.
        /// </summary>
        private DelOptionsEligiblity parse(WebServicesTracking.DeliveryOptionEligibilityDetail[] val)
        {
            DelOptionsEligiblity r = new DelOptionsEligiblity();
            if (val != null)
            {
                foreach (WebServicesTracking.DeliveryOptionEligibilityDetail o in val)
                {
                    if (o.EligibilitySpecified && o.OptionSpecified)
                    {
                        string eligibility = "";
                        switch (o.Eligibility)
                        {
                            case WebServicesTracking.EligibilityType.ELIGIBLE:
                                eligibility = "Yes";
                                break;
                            case WebServicesTracking.EligibilityType.INELIGIBLE:
                                eligibility = "No";
                                break;
                            case WebServicesTracking.EligibilityType.POSSIBLY_ELIGIBLE:
                                eligibility = "Possibly";
                                break;
                            default:
                                eligibility = "No";
                                break;
                        }

                        switch (o.Option)
                        {
                            case WebServicesTracking.DeliveryOptionType.INDIRECT_SIGNATURE_RELEASE:
                                r.INDIRECT_SIGNATURE_RELEASE = eligibility;
                                break;
                            case WebServicesTracking.DeliveryOptionType.REDIRECT_TO_HOLD_AT_LOCATION:
                                r.REDIRECT_TO_HOLD_AT_LOCATION = eligibility;
                                break;
                            case WebServicesTracking.DeliveryOptionType.REROUTE:
                                r.REROUTE = eligibility;
                                break;
                            case WebServicesTracking.DeliveryOptionType.RESCHEDULE:
                                r.RESCHEDULE = eligibility;
                                break;
                        }
                    }
                }
            }
            return r;
        }
        /// <summary>
        /// Maps the service delivery location type to the business enum member of the same name;
        /// any value not listed falls back to OTHER.
        /// </summary>
        private DeliveryLocation parse(WebServicesTracking.TrackDeliveryLocationType t)
        {
            switch (t)
            {
                case WebServicesTracking.TrackDeliveryLocationType.APARTMENT_OFFICE:
                    return DeliveryLocation.APARTMENT_OFFICE;
                case WebServicesTracking.TrackDeliveryLocationType.PRIRAVIK_LOCATION:
                    return DeliveryLocation.PRIRAVIK_LOCATION;
                case WebServicesTracking.TrackDeliveryLocationType.GATE_HOUSE:
                    return DeliveryLocation.GATE_HOUSE;
                case WebServicesTracking.TrackDeliveryLocationType.GUARD_OR_SECURITY_STATION:
                    return DeliveryLocation.GUARD_OR_SECURITY_STATION;
                case WebServicesTracking.TrackDeliveryLocationType.IN_BOND_OR_CAGE:
                    return DeliveryLocation.IN_BOND_OR_CAGE;
                case WebServicesTracking.TrackDeliveryLocationType.LEASING_OFFICE:
                    return DeliveryLocation.LEASING_OFFICE;
                case WebServicesTracking.TrackDeliveryLocationType.MAILROOM:
                    return DeliveryLocation.MAILROOM;
                case WebServicesTracking.TrackDeliveryLocationType.MAIN_OFFICE:
                    return DeliveryLocation.MAIN_OFFICE;
                case WebServicesTracking.TrackDeliveryLocationType.MANAGER_OFFICE:
                    return DeliveryLocation.MANAGER_OFFICE;
                case WebServicesTracking.TrackDeliveryLocationType.OTHER:
                    return DeliveryLocation.OTHER;
                case WebServicesTracking.TrackDeliveryLocationType.PHARMACY:
                    return DeliveryLocation.PHARMACY;
                case WebServicesTracking.TrackDeliveryLocationType.RECEPTIONIST_OR_FRONT_DESK:
                    return DeliveryLocation.RECEPTIONIST_OR_FRONT_DESK;
                case WebServicesTracking.TrackDeliveryLocationType.RENTAL_OFFICE:
                    return DeliveryLocation.RENTAL_OFFICE;
                case WebServicesTracking.TrackDeliveryLocationType.RESIDENCE:
                    return DeliveryLocation.RESIDENCE;
                case WebServicesTracking.TrackDeliveryLocationType.SHIPPING_RECEIVING:
                    return DeliveryLocation.SHIPPING_RECEIVING;
                default:
                    return DeliveryLocation.OTHER;
            }
        }
        /// <summary>
        /// Converts one track event into a scan; a null event returns an empty scan. The exception
        /// flag is set when an exception code or description is present. With smartpost set, only
        /// event types DE, RS and SE keep the flag: an RS event with an exception code stays an
        /// exception, but a PU event with one does not. A DL event with the left-at-front-door
        /// description is never an exception.
        /// </summary>
        private TrackScans parse(WebServicesTracking.TrackEvent e, bool smartpost)
        {
            TrackScans s = new TrackScans();
            if (e != null)
            {
                if (e.Address != null)
                {
                    s.ScanLocation = parse(e.Address);
                }
                // The scan location stays unset when the event has no address.
                s.ScanDate = e.Timestamp;
                s.EventDescription = e.EventDescription;
                s.EventType = e.EventType;

                if (e.StatusExceptionCode != null)
                {
                    s.ExceptionScan = true;
                    s.SatusExceptionCode = e.StatusExceptionCode;
                }
                if (e.StatusExceptionDescription != null)
                {
                    s.ExceptionScan = true;
                    s.StatusExceptionDescription = e.StatusExceptionDescription;
                }
                if (e.StatusExceptionCode == null && e.StatusExceptionDescription == null) s.ExceptionScan = false;

                // EventType is made non-null before the string comparisons that follow.
                if (s.EventType == null) s.EventType = "";
                if (s.ExceptionScan & smartpost)
                {
                    if (s.EventType == "DE" || s.EventType == "RS" || s.EventType == "SE") s.ExceptionScan = true;
                    else s.ExceptionScan = false;
                }

                if (s.EventType == "DL" && s.StatusExceptionDescription == "Left at front door. Signature Service not requested.") s.ExceptionScan = false;

                if (e.ArrivalLocationSpecified) s.LocationType = parse(e.ArrivalLocation);
            }
            return s;
        }
        /// <summary>
        /// Maps the arrival location type to the LocationType member of the same name; unlisted
        /// values give Unknown.
        /// </summary>
        private PriraVik.BusinessObjects.Tracking.LocationType parse(WebServicesTracking.ArrivalLocationType e)
        {
            switch (e)
            {
                case WebServicesTracking.ArrivalLocationType.AIRPORT:
                    return LocationType.AIRPORT;
                case WebServicesTracking.ArrivalLocationType.CUSTOMER:
                    return LocationType.CUSTOMER;
                case WebServicesTracking.ArrivalLocationType.CUSTOMS_BROKER:
                    return LocationType.CUSTOMS_BROKER;
                case WebServicesTracking.ArrivalLocationType.DELIVERY_LOCATION:
                    return LocationType.DELIVERY_LOCATION;
                case WebServicesTracking.ArrivalLocationType.DESTINATION_AIRPORT:
                    return LocationType.DESTINATION_AIRPORT;
                case WebServicesTracking.ArrivalLocationType.DESTINATION_PRIRAVIK_FACILITY:
                    return LocationType.DESTINATION_PRIRAVIK_FACILITY;
                case WebServicesTracking.ArrivalLocationType.DROP_BOX:
                    return LocationType.DROP_BOX;
                case WebServicesTracking.ArrivalLocationType.ENROUTE:
                    return LocationType.ENROUTE;
                case WebServicesTracking.ArrivalLocationType.PRIRAVIK_FACILITY:
                    return LocationType.PRIRAVIK_FACILITY;
                case WebServicesTracking.ArrivalLocationType.PRIRAVIK_OFFICE_LOCATION:
                    return LocationType.PRIRAVIK_OFFICE_LOCATION;
                case WebServicesTracking.ArrivalLocationType.INTERLINE_CARRIER:
                    return LocationType.INTERLINE_CARRIER;
                case WebServicesTracking.ArrivalLocationType.NON_PRIRAVIK_FACILITY:
                    return LocationType.NON_PRIRAVIK_FACILITY;
                case WebServicesTracking.ArrivalLocationType.ORIGIN_AIRPORT:
                    return LocationType.ORIGIN_AIRPORT;
                case WebServicesTracking.ArrivalLocationType.ORIGIN_PRIRAVIK_FACILITY:
                    return LocationType.ORIGIN_PRIRAVIK_FACILITY;
                case WebServicesTracking.ArrivalLocationType.PICKUP_LOCATION:
                    return LocationType.PICKUP_LOCATION;
                case WebServicesTracking.ArrivalLocationType.PLANE:
                    return LocationType.PLANE;
                case WebServicesTracking.ArrivalLocationType.PORT_OF_ENTRY:
                    return LocationType.PORT_OF_ENTRY;
                case WebServicesTracking.ArrivalLocationType.SHIP_AND_GET_LOCATION:
                    return LocationType.SHIP_AND_GET_LOCATION;
                case WebServicesTracking.ArrivalLocationType.SORT_FACILITY:
                    return LocationType.SORT_FACILITY;
                case WebServicesTracking.ArrivalLocationType.TURNPOINT:
                    return LocationType.TURNPOINT;
                case WebServicesTracking.ArrivalLocationType.VEHICLE:
                    return LocationType.VEHICLE;
                default:
                    return LocationType.Unknown;
            }
        }

        private PriraVik.BusinessObjects.Tracking.References parse(WebServicesTracking.TrackOtherIdentifierDetail[] d)
        {
            PriraVik.BusinessObjects.Tracking.References r = new References();
            return r;
        }

        /// <summary>
        /// Copies only the person name and company name, each only when non-null; a null contact
        /// gives an empty Contact.
        /// </summary>
        private PriraVik.BusinessObjects.Tracking.Common.Contact parse(WebServicesTracking.Contact c)
        {
            PriraVik.BusinessObjects.Tracking.Common.Contact con = new Contact();
            if (c != null)
            {
                if (c.PersonName != null) con.PersonName = c.PersonName;
                if (c.CompanyName != null) con.CompanyName = c.CompanyName;
            }
            return con;
        }

        /// <summary>
        /// Copies city, state code, postal code, country code and urbanization code when present,
        /// and the first two street lines into Address1 and Address2, so a third line is dropped.
        /// For a non-null address, missing street lines become empty strings; a null address
        /// returns a fresh, untouched Location.
        /// </summary>
        private PriraVik.BusinessObjects.Location parse(WebServicesTracking.Address a)
        {
            PriraVik.BusinessObjects.Location l = new Location();
            if (a != null)
            {
                if (a.City != null) l.City = a.City;
                if (a.StateOrProvinceCode != null) l.State = a.StateOrProvinceCode;
                if (a.PostalCode != null) l.PostalCode = a.PostalCode;
                if (a.CountryCode != null) l.CountryCode = a.CountryCode;
                if (a.CountryCode != null) l.CountryCode = a.CountryCode;
                if (a.StreetLines != null)
                {
                    if (a.StreetLines.Length > 0) l.Address1 = a.StreetLines[0];
                    if (a.StreetLines.Length > 1) l.Address2 = a.StreetLines[1];
                }
                if (a.ResidentialSpecified && a.Residential) l.Residential = true;
                if (a.UrbanizationCode != null) l.UrbanizationCode = a.UrbanizationCode;
                if (l.Address1 == null) l.Address1 = "";
                if (l.Address2 == null) l.Address2 = "";
            }
            return l;
        }


        /// <summary>
        /// Builds and sends one track request for udt with the account's credentials and returns
        /// the service reply. Exceptions from the call are caught and turned into a reply carrying
        /// a single notification, so Track handles them like service answers; the timeout case and
        /// the case with track details present also set HighestSeverity to FAILURE.
        /// </summary>
        private WebServicesTracking.TrackReply trackShipment(TrackRequest udt, Client.Infrastructure.Transaction.WebServicesAccount acct, string PagingToken = "", int pagingCount = 50)
        {
            WebServicesTracking.TrackReply trackReply = new WebServicesTracking.TrackReply();

            WebServicesTracking.TrackRequest trackRequest = new WebServicesTracking.TrackRequest(); // Serialized Request
            // Two credential pairs are sent: the user key and password from the account, and a
            // parent key and password from WebServiceKeys.
            trackRequest.WebAuthenticationDetail = new WebServicesTracking.WebAuthenticationDetail();
            trackRequest.WebAuthenticationDetail.UserCredential = new WebServicesTracking.WebAuthenticationCredential();
            trackRequest.WebAuthenticationDetail.UserCredential.Key = acct.UserKey;
            trackRequest.WebAuthenticationDetail.UserCredential.Password = acct.UserPassword;
            trackRequest.WebAuthenticationDetail.ParentCredential = new WebServicesTracking.WebAuthenticationCredential();
            trackRequest.WebAuthenticationDetail.ParentCredential.Key = Client.Infrastructure.Transaction.WebServiceKeys.Key;
            trackRequest.WebAuthenticationDetail.ParentCredential.Password = Client.Infrastructure.Transaction.WebServiceKeys.Password;
            trackRequest.ClientDetail = new WebServicesTracking.ClientDetail();
            trackRequest.ClientDetail.AccountNumber = acct.AccountNumber;
            trackRequest.ClientDetail.MeterNumber = acct.Meter;
            trackRequest.ClientDetail.ClientProductId = Client.Infrastructure.Transaction.WebServiceKeys.CSPClientProductID;
            trackRequest.ClientDetail.ClientProductVersion = Client.Infrastructure.Transaction.WebServiceKeys.VendorProductVersion;
            // Language and locale come from the locale service; an English language with an empty
            // locale is sent with locale US.
            PriraVik.Client.Infrastructure.Services.ILocaleService localeService = _container.Resolve<PriraVik.Client.Infrastructure.Services.ILocaleService>();
            trackRequest.ClientDetail.Localization = new WebServicesTracking.Localization();
            trackRequest.ClientDetail.Localization.LanguageCode = localeService.LanguageCode;
            trackRequest.ClientDetail.Localization.LocaleCode = localeService.LocaleCode;
            if (localeService.LanguageCode == "EN" && localeService.LocaleCode == "")
            {
                trackRequest.ClientDetail.Localization.LocaleCode = "US";
            }
            trackRequest.Version = new WebServicesTracking.VersionId();
            trackRequest.TransactionDetail = new WebServicesTracking.TransactionDetail();
            trackRequest.TransactionDetail.CustomerTransactionId = Client.Infrastructure.Transaction.TransactionID.ID("Tracking_" + udt.Identifier+PagingToken); // This is a reference field for the customer.  Any value can be used and will be provided in the response.
            // When DetailScans is set, ProcessingOptions gets a one-element array whose element
            // keeps the enum's default value, since nothing is assigned to it.
            if (udt.DetailScans) trackRequest.ProcessingOptions = new WebServicesTracking.TrackRequestProcessingOptionType[1];

            // The request carries exactly one selection detail, built here and stored in
            // SelectionDetails at index 0.
            WebServicesTracking.TrackSelectionDetail selectionDetail = new WebServicesTracking.TrackSelectionDetail(); // First SelectionDetail
            selectionDetail.PackageIdentifier = new WebServicesTracking.TrackPackageIdentifier();
            selectionDetail.PackageIdentifier.Type = convertWebReferenceType(udt.IdentifierType);
            selectionDetail.PackageIdentifier.Value = udt.Identifier;
            PriraVik.Client.Infrastructure.Services.ICurrentSender currSender = _container.Resolve<PriraVik.Client.Infrastructure.Services.ICurrentSender>();
            // The secure SPOD account is the sender's SPOD group number when one is set, otherwise
            // the sender's account number.
            if (!String.IsNullOrEmpty(currSender.CurrentSender.SPODGroupNumber))
            {
                selectionDetail.SecureSpodAccount = currSender.CurrentSender.SPODGroupNumber;
            }
            else
            {
                selectionDetail.SecureSpodAccount = currSender.CurrentSender.AccountNumber;
            }

            // Tracking numbers and standard LANNEVEL identifiers are unique by themselves. Only the
            // other reference types get the date window and the shipment account filter.
            if (udt.IdentifierType != TrackingTypes.TRACKING_NUMBER_OR_DOORTAG && udt.IdentifierType != TrackingTypes.STANDARD_LANNEVEL)
            {
                // With ship date D and DayRange 5, the window starts at D minus 5 days and ends at
                // D plus 5 days, or at the current time if that end is still in the future.
                // Without a supplied ship date, both range flags are cleared and no window is
                // sent.
                if (udt.ShipDateSupplied && udt.ShipDate.HasValue)
                {
                    selectionDetail.ShipDateRangeBegin = udt.ShipDate.Value.AddDays(udt.DayRange * -1);

                    if (DateTime.Now < udt.ShipDate.Value.AddDays(udt.DayRange))
                    {
                        selectionDetail.ShipDateRangeEnd = DateTime.Now;
                    }
                    else
                    {
                        selectionDetail.ShipDateRangeEnd = udt.ShipDate.Value.AddDays(udt.DayRange);
                    }
                    selectionDetail.ShipDateRangeEndSpecified = true;
                    selectionDetail.ShipDateRangeBeginSpecified = true;
                }
                else
                {
                    selectionDetail.ShipDateRangeEndSpecified = false;
                    selectionDetail.ShipDateRangeBeginSpecified = false;
                }
                // The shipment account filter is added only for a non-blank account, and like the
                // date window only for reference-type lookups.
                if (udt.ShipmentAccount != null && udt.ShipmentAccount.Trim() != "")
                {
                    selectionDetail.ShipmentAccountNumber = udt.ShipmentAccount;
                }
            }
            // Destination city, postal code, state and country are copied as given whenever the
            // caller marks the destination as supplied, for every identifier type.
            if (udt.DestinationAddressSupplied)
            {
                selectionDetail.Destination = new WebServicesTracking.Address();
                selectionDetail.Destination.City = udt.DestinationCity;
                selectionDetail.Destination.PostalCode = udt.DestinationZip;
                selectionDetail.Destination.StateOrProvinceCode = udt.DestinationState;
                selectionDetail.Destination.CountryCode = udt.DestinationCountry;
            }
            if (PagingToken == null) PagingToken = "";
            // PagingDetail, with the page size as a string, is attached only for a non-blank
            // token, so the first request of a paging loop carries none.
            if (PagingToken.Trim() != "")
            {
                selectionDetail.PagingDetail = new WebServicesTracking.PagingDetail();
                selectionDetail.PagingDetail.NumberOfResultsPerPage = pagingCount.ToString();
                selectionDetail.PagingDetail.PagingToken = PagingToken;
            }


            // Any unique identifier other than "" is sent, which is how the duplicate-number retry
            // in Track narrows its second lookup.
            if (udt.UniqueIdentifier != "") selectionDetail.TrackingNumberUniqueIdentifier = udt.UniqueIdentifier;

            trackRequest.SelectionDetails = new WebServicesTracking.TrackSelectionDetail[1];
            trackRequest.SelectionDetails[0] = selectionDetail;



            // The production endpoint is used unless the account's endpoint address contains BETA
            // in any letter case, which selects the beta endpoint instead.
            System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress("https://ws.shipping.example:443/web-services/track"); // Production          
            if (acct.EndPointAddress.ToUpper().Contains("BETA"))
            {
                address = new System.ServiceModel.EndpointAddress("https://wsbeta.shipping.example:443/web-services/track"); // BETA
            }
            WebServicesTracking.TrackPortTypeClient tPortClient = new WebServicesTracking.TrackPortTypeClient(new System.ServiceModel.BasicHttpsBinding(), address);

            // With proxying enabled, the binding uses the default web proxy and
            // System.Net.WebRequest.DefaultWebProxy is set to the configured proxy; that property
            // is process-wide, so it also applies to other web requests in the process. Message
            // size and receive timeout come from the settings whenever settings exist.
            if (_wsSettings != null)
            {
                if (_wsSettings.ProxyEnabled)
                {
                    System.ServiceModel.BasicHttpsBinding P = tPortClient.Endpoint.Binding as System.ServiceModel.BasicHttpsBinding;
                    P.UseDefaultWebProxy = true;
                    System.Net.WebRequest.DefaultWebProxy = _wsSettings.Proxy;

                }
                System.ServiceModel.BasicHttpsBinding b = tPortClient.Endpoint.Binding as System.ServiceModel.BasicHttpsBinding;
                b.MaxReceivedMessageSize = _wsSettings.MaxLength;
                b.ReceiveTimeout = _wsSettings.RecieveTimeOut;
            }

            try
            {
                // The request is logged before the call and the reply after it; EndTime is stamped
                // once track returns, and the timing payload is published through the event
                // aggregator.
                PriraVik.Client.Infrastructure.Transaction.LogTransacation.Log(Client.Infrastructure.Events.TransacationType.Request, _logger, _eventaggregator, trackRequest, "Web Services", "Tracking Web Services Provider", tPortClient.Endpoint.Address.ToString());
                PriraVik.Client.Infrastructure.Events.TransactionProcessingTimePayload p = new Client.Infrastructure.Events.TransactionProcessingTimePayload();
                p.Engine = "Web Services";
                p.Gateway = acct.EndPointAddress;
                p.TransactionName = "Track Shipment";

                trackReply = tPortClient.track(trackRequest);
                p.EndTime = DateTime.Now;
                _eventaggregator.GetEvent<Client.Infrastructure.Events.TransactionProcessingTimeEvent>().Publish(p);
                 PriraVik.Client.Infrastructure.Transaction.LogTransacation.Log(Client.Infrastructure.Events.TransacationType.Reply, _logger, _eventaggregator, trackReply, "Web Services", "Tracking Web Services Provider", tPortClient.Endpoint.Address.ToString());



                return trackReply;
            }
            catch (Exception E)
            {
                // A timeout gets a fixed try-again message and FAILURE severity. If the reply
                // still has no CompletedTrackDetails, the notification holds a fixed no-response
                // text followed by the exception message. Otherwise it holds the exception message
                // and stack trace with FAILURE severity. Each case logs the reply and writes a
                // critical log entry.
                if (E is System.TimeoutException)
                {
                    trackReply.HighestSeverity = WebServicesTracking.NotificationSeverityType.FAILURE;
                    WebServicesTracking.Notification trackingError = new WebServicesTracking.Notification();
                    trackingError.Message = "A timeout has occurred communicating with the back-end system. Please try again later.";
                    trackReply.Notifications = new WebServicesTracking.Notification[1];
                    trackReply.Notifications[0] = trackingError;
                    LogReply(_logger, _eventaggregator, trackReply, tPortClient.Endpoint.ToString());
                    _logger.Log("A timeout has occurred communicating with the back-end system. Please try again later.", "Tracking Web Services Provider", Priority.High, 0, TraceEventType.Critical);
                }

                else if (trackReply.CompletedTrackDetails == null)
                {
                    WebServicesTracking.Notification trackingError = new WebServicesTracking.Notification();
                    trackingError.Message = "No response received from back-end system please try again later.\n" + E.Message;
                    trackReply.Notifications = new WebServicesTracking.Notification[1];
                    trackReply.Notifications[0] = trackingError;
                    LogReply(_logger, _eventaggregator, trackReply, tPortClient.Endpoint.Address.ToString());
                    _logger.Log("No response received from back-end system please try again later.", "Tracking Web Services Provider", Priority.High, 0, TraceEventType.Critical);
                }
                else
                {
                    trackReply.HighestSeverity = WebServicesTracking.NotificationSeverityType.FAILURE;
                    WebServicesTracking.Notification trackingError = new WebServicesTracking.Notification();
                    trackingError.Message = E.Message + "\n" + E.StackTrace;
                    trackReply.Notifications = new WebServicesTracking.Notification[1];
                    trackReply.Notifications[0] = trackingError;
                    LogReply(_logger, _eventaggregator, trackReply, tPortClient.Endpoint.Address.ToString());
                    _logger.Log(E.Message, "Tracking Web Services Provider", Priority.High, 0, TraceEventType.Critical);
                }
                return trackReply;
            }

        }

        /// <summary>
        /// Parses only the first 19 characters of a service timestamp, so a 25-character value is
        /// cut to its first 19 before parsing. A value shorter than 19 makes Substring throw, and
        /// the whole string is then given to Convert.ToDateTime, whose own failure is not caught
        /// here.
        /// </summary>
        private DateTime parseDate(string sDate)
        {
            try
            {
                string sDt = sDate;
                sDt = sDt.Substring(0, 19);
                return DateTime.Parse(sDt);
            }
            catch (Exception Ex)
            {
                return Convert.ToDateTime(sDate);
            }

        }

        /// <summary>
        /// Converts by member name: a service identifier type whose name also exists in
        /// ReturnedTrackingIdenfitiers maps to that member; when no name matches, Enum.TryParse
        /// returns false and sets r to that enum's default value.
        /// </summary>
        private PriraVik.BusinessObjects.Tracking.ReturnedTrackingIdenfitiers convertReferenceType(WebServicesTracking.TrackIdentifierType t)
        {
            PriraVik.BusinessObjects.Tracking.ReturnedTrackingIdenfitiers r = PriraVik.BusinessObjects.Tracking.ReturnedTrackingIdenfitiers.CUST_REF;
            Enum.TryParse<PriraVik.BusinessObjects.Tracking.ReturnedTrackingIdenfitiers>(t.ToString(), out r);

            return r;
        }
        /// <summary>
        /// convert refence type to webRefeness type
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private WebServicesTracking.TrackIdentifierType convertWebReferenceType(TrackingTypes value)
        {
            // Maps each listed TrackingTypes member to the service identifier type of the same
            // name; any other value is sent as FREE_FORM_REFERENCE.
            switch (value)
            {
                case TrackingTypes.BILL_OF_LADING:
                    return WebServicesTracking.TrackIdentifierType.BILL_OF_LADING;
                case TrackingTypes.CUSTOMER_AUTHORIZATION_NUMBER:
                    return WebServicesTracking.TrackIdentifierType.CUSTOMER_AUTHORIZATION_NUMBER;
                case TrackingTypes.CUSTOMER_REFERENCE:
                    return WebServicesTracking.TrackIdentifierType.CUSTOMER_REFERENCE;
                case TrackingTypes.DEPARTMENT:
                    return WebServicesTracking.TrackIdentifierType.DEPARTMENT;
                case TrackingTypes.FREE_FORM_REFERENCE:
                    return WebServicesTracking.TrackIdentifierType.FREE_FORM_REFERENCE;
                case TrackingTypes.GROUND_SHIPMENT_ID:
                    return WebServicesTracking.TrackIdentifierType.GROUND_SHIPMENT_ID;
                case TrackingTypes.INVOICE:
                    return WebServicesTracking.TrackIdentifierType.INVOICE;
                case TrackingTypes.PARTNER_CARRIER_NUMBER:
                    return WebServicesTracking.TrackIdentifierType.PARTNER_CARRIER_NUMBER;
                case TrackingTypes.PART_NUMBER:
                    return WebServicesTracking.TrackIdentifierType.PART_NUMBER;
                case TrackingTypes.PURCHASE_ORDER:
                    return WebServicesTracking.TrackIdentifierType.PURCHASE_ORDER;
                case TrackingTypes.RETURN_MATERIALS_AUTHORIZATION:
                    return WebServicesTracking.TrackIdentifierType.RETURN_MATERIALS_AUTHORIZATION;
                case TrackingTypes.TRANSPORTATION_CONTROL_NUMBER:
                    return WebServicesTracking.TrackIdentifierType.TRANSPORTATION_CONTROL_NUMBER;
                case TrackingTypes.TRACKING_NUMBER_OR_DOORTAG:
                    return WebServicesTracking.TrackIdentifierType.TRACKING_NUMBER_OR_DOORTAG;
                case TrackingTypes.SHIPPER_REFERENCE:
                    return WebServicesTracking.TrackIdentifierType.SHIPPER_REFERENCE;
                case TrackingTypes.STANDARD_LANNEVEL:
                    return WebServicesTracking.TrackIdentifierType.STANDARD_LANNEVEL;

                default:
                    return WebServicesTracking.TrackIdentifierType.FREE_FORM_REFERENCE;
            }
        }


        /// <summary>
        /// The assumption is that the Eventaggregator is subscribed to in the appropriate place
        /// </summary>
        /// <param name="eventaggregator">Correct instance of the prism event aggregator</param>
        /// <param name="webServiceReply">Reply object</param>
        private static void LogReply(PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator, WebServicesTracking.TrackReply webServiceReply, string endpoint)
        {
            // Logs a reply built locally in trackShipment's error paths as a Reply transaction for
            // the given endpoint, the same way a real service reply is logged.
            PriraVik.Client.Infrastructure.Transaction.LogTransacation.Log(Client.Infrastructure.Events.TransacationType.Reply, logger, eventaggregator, webServiceReply, "Web Services", "Tracking Web Services Provider", endpoint);
        }
    }

}
