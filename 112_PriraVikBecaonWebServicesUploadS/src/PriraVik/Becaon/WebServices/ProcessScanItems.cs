/*
 * Turns one scan-upload request into a list of tracking entries, sends each entry to a SOAP web
 * service, and merges the replies into one result. ProcessScan is the entry point. It checks that
 * the current sender has a web-services meter, looks up that account's credentials and builds one
 * MasterList per enabled scan. The Create* helpers and CreateBaseScan fill and validate the fields
 * that all scans share. Each entry is uploaded in its own call, and notification text is prefixed
 * with a name from ScanCodeToName. The notifications are then mapped to SeverityType messages by
 * parseSeverity, and any validation or transport failure comes back as a FAILURE reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Enums;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using Unity.Resolution;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Transaction;
using System.IO;
using PriraVik.Becaon.WebServices.UploadScan;
using System.ServiceModel;
using System.Net;
using System.ServiceModel.Channels;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using UploadScanRequest = PriraVik.Beacon.BusinessObjects.UploadScanRequest;

namespace PriraVik.Becaon.WebServices
{
    public class ProcessScanItems : IUploadScan
    {
        /// <summary>
        /// Passed to LogTransacation.Log for each request sent and each response received.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Loaded from the container in the constructor and may be null; when present it sets the
        /// proxy, the maximum received message size and the receive timeout of the SOAP binding.
        /// </summary>
        private WSSettings _WebServiceSettings;  

        /// <summary>
        /// Finds the scan class whose track type and exception code match the given pair, and
        /// returns its class name in upper case, or the fallback text when nothing matches.
        /// </summary>
        public string ScanCodeToName(string type, string exception)
        {
            try
            {
                // Null inputs become empty strings, so a null exception code matches only a scan
                // whose TrackExceptionType is an empty string; a scan whose TrackExceptionType is
                // null never matches.
                if (type == null) type = "";
                if (exception == null) exception = "";

                UploadScanRequest req = new UploadScanRequest();
                // Scans the public properties of a freshly constructed request; only properties
                // that hold a non-null BaseScan instance in that new object take part in the
                // match.
                foreach (var r in req.GetType().GetProperties())
                {
                    object o = r.GetValue(req);
                    if (o is BaseScan)
                    {
                        BaseScan scan = (BaseScan)o;

                        // The first matching property in reflection order wins, e.g. a HAL
                        // instance whose codes match returns "HAL".
                        if (scan.TrackType == type && scan.TrackExceptionType == exception)
                            return scan.GetType().Name.ToUpper();
                    }
                }
            }
            catch (Exception)
            {

            }

            // Also returned when reflection throws, because the catch above swallows every
            // exception.
            return "Unkown Scan";
        }

        /// <summary>
        /// Only stores the injected services; the settings used later are fetched from the
        /// container rather than taken from the last argument.
        /// </summary>
        public ProcessScanItems(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, PriraVik.Client.Infrastructure.Settings.WSSettings webServiceSettings)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Resolves settings through the container, so this must run after the container has
            // been assigned above.
            _WebServiceSettings = WebServiceSettings.GetSettings(_Container);
        }

        /// <summary>
        /// True only for a non-null scan whose IsEnabled flag is set; ProcessScan uses it only for
        /// the comment scan, and checks the other scans inline.
        /// </summary>
        bool ScanEnabled(BaseScan scan)
        {
            if (scan == null) return false;
            else if (!scan.IsEnabled) return false;

            return true;
        }

        /// <summary>
        /// Builds the shared fields through CreateBaseScan and then copies the comment, but only
        /// when the scan is a StatBase; other scan types get the base fields alone.
        /// </summary>
        MasterList CreateBaseSTATScan(UploadScanRequest req, BaseScan scan)
        {
            MasterList ret = CreateBaseScan(req, scan);

            if (scan is PriraVik.Beacon.BusinessObjects.StatBase)
            {
                PriraVik.Beacon.BusinessObjects.StatBase stat = (PriraVik.Beacon.BusinessObjects.StatBase)scan;
                ret.comment = stat.Comment;
            }

            return ret;
        }

        /// <summary>
        /// Builds the base entry first, so missing base fields such as the tracking number are
        /// reported before the HAL-specific checks.
        /// </summary>
        MasterList CreateHAL(UploadScanRequest req, HAL scan)
        {
            MasterList ret = CreateBaseScan(req, scan);

            // Each of these required fields is checked only for null or empty, so a value made
            // only of whitespace passes and is later trimmed to an empty string.
            if (string.IsNullOrEmpty(scan.RecipientName)) throw new Exception("Recipient contact or company name is required for HAL scans.");
            if (string.IsNullOrEmpty(scan.ShipperName)) throw new Exception("Shipper contact or company name is required for HAL scans.");
            if (string.IsNullOrEmpty(scan.RecipientPhoneNumber)) throw new Exception("Recipient phone number is required for HAL scans.");

            if(!string.IsNullOrEmpty(scan.Comment)) ret.comment = scan.Comment.Trim();

            // Recipient name is stored only for the Company and Contact name types; any other
            // value leaves recipientname unset.
            if (scan.RecipientNameType == NameType.Company)
                ret.recipientname = scan.RecipientName.Trim().ToUpper();
            else if (scan.RecipientNameType == NameType.Contact)
                ret.recipientname = scan.RecipientName.Trim().ToUpper();

            // Names and phone are trimmed and upper-cased, e.g. " acme co " becomes "ACME CO".
            ret.shippername = scan.ShipperName.Trim().ToUpper();
            ret.recipientphonenumber = scan.RecipientPhoneNumber.Trim().ToUpper();
                
            return ret;
        }

        /// <summary>
        /// Shared builder for the DEX scans: base fields plus a required delivery route number,
        /// stored trimmed; callers add the scan-specific fields afterwards.
        /// </summary>
        MasterList CreateDex(UploadScanRequest req, DEX scan)
        {
            MasterList ret = CreateBaseScan(req, scan);

            if (string.IsNullOrEmpty(scan.DeliveryRouteNumber)) throw new Exception("Delivery Route Number is required for DEX scans.");

            ret.deliveryroutenumber = scan.DeliveryRouteNumber.Trim();
                

            return ret;
        } 

        /// <summary>
        /// Shared builder for PUX46, PUX26 and PUX23. The scan must be a PUX46 or derived from it,
        /// otherwise the cast below throws InvalidCastException, which ProcessScan reports as a
        /// failure.
        /// </summary>
        MasterList CreatePUXBase(UploadScanRequest req, BaseScan scan)
        {
            PUX46 scan2 = (PUX46)scan;
            MasterList ret = CreateBaseScan(req, scan2);

            ret.pickupstoptype = scan2.PickupStopType;

            // The route number is required for every PUX variant that goes through this builder.
            if (ItemPopulated(scan2.RouteNumber)) ret.pickuproutenumber = scan2.RouteNumber; else throw new Exception("not populated: req.PupScan.PickupRouteNumber");

            // A dispatch number is mandatory for these stop types and optional otherwise,
            // but it is sent whenever present.
            if (scan2.StopType == PickupStopType.OVER_THE_COUNTER || scan2.StopType == PickupStopType.DROP_BOX)
            {
                // For OVER_THE_COUNTER and DROP_BOX stops a missing dispatch number aborts the
                // whole request before anything is uploaded.
                if (!ItemPopulated(scan2.DispatchNumber)) throw new Exception("Dispatch Number required for stop type.  Not populated req.PUX46.DispatchNumber");
            }
           
            if (ItemPopulated(scan2.DispatchNumber)) ret.cosmosdspchnbr = scan2.DispatchNumber;

            // Only the first character of the trimmed city name is sent, e.g. " dallas " gives
            // "d"; an empty or whitespace name throws instead.
            if (ItemPopulated(scan2.DestinationCityName)) ret.destinationcityname = scan2.DestinationCityName.Trim().Substring(0, 1); else throw new Exception("not populated: req.PUX46.DestinationCityName");

            // A drop box number is mandatory only for the drop box stop type, but it is
            // still sent for other types when present.
            if (scan2.StopType == PickupStopType.DROP_BOX)
            {
                if (!ItemPopulated(scan2.DropBoxNumber)) throw new Exception("Drop Box Number required for stop type.  Not populated req.PUX46.DropBoxNumber");
            }

            if (ItemPopulated(scan2.DropBoxNumber)) ret.dropboxnbr = scan2.DropBoxNumber;

            // The comment goes to the comments field here, whereas CreateBaseSTATScan and
            // CreateHAL use the comment field.
            if (ItemPopulated(scan2.Comment)) ret.comments = scan2.Comment.Trim();

            return ret;
        }

        /// <summary>
        /// Joins the date and time formats with a space, giving "yyyyMMdd HHmm".
        /// </summary>
        string formatTimeDate(DateTime dt)
        {
            return formatDate(dt) + " " + formatTime(dt);
        }

        /// <summary>
        /// Fills the fields every scan type shares and enforces the common required inputs. Every
        /// scan builder in this class calls it first, so these exceptions surface before any
        /// type-specific check.
        /// </summary>
        MasterList CreateBaseScan(UploadScanRequest req, BaseScan scan)
        {
            MasterList ret = new MasterList();

            // A null scan reaches here for a scan that ProcessScan does not null-check, such as
            // the STAT14 scan.
            if (scan == null) throw new Exception("Scan is null and can not be processed.");
            
            // The custom scan time is the fallback for every airbill, begin, end and track time or
            // date that is not otherwise supplied.
            string formattedTime = formatTime(scan.CustomScanTime);
            string formattedDate = formatDate(scan.CustomScanTime);

            // Required fields throw and stop the whole request; optional ones such as exception
            // code, qualification marks, city zip and country code are simply left unset when
            // blank.
            if (ItemPopulated(scan.TrackType)) ret.tracktype = scan.TrackType; else throw new Exception("Track Type is missing");
            if (ItemPopulated(scan.TrackExceptionType)) ret.trackexceptioncode = scan.TrackExceptionType;
            if (ItemPopulated(scan.QualificationMarks)) ret.qualmark = scan.QualificationMarks;
            if (ItemPopulated(req.TrackCityZip)) ret.trackcityzipcode = req.TrackCityZip.Trim();
            if (ItemPopulated(req.TrackCountryCode)) ret.trackcountrycode = req.TrackCountryCode.Trim();
            if (ItemPopulated(req.EmployeeID)) ret.employeenumber = req.EmployeeID.Trim(); else throw new Exception("Employee number is missing in request.");
            if (ItemPopulated(req.DeviceID)) ret.deviceid = req.DeviceID.Trim(); else throw new Exception("Device id is empty or null.");
            // An airbill time no later than two years ago, including an unset DateTime, counts as
            // missing, and the scan's custom time is used instead.
            if (ItemPopulated(req.AirbillTime)) ret.airbilltime = formatTime(req.AirbillTime); else ret.airbilltime = formattedTime;
            ret.airbilltypecode = req.AirbillType;
            // The tracking number object and its Number are both required; a whitespace-only
            // number is treated as missing.
            if(req.TrackingNumber == null) throw new Exception("Tracking number object is not populated.");
            if (ItemPopulated(req.TrackingNumber.Number)) ret.trackitemnumber = req.TrackingNumber.Number; else throw new Exception("Tracking number not populated.");

            //14 character tracking numbers may come back with a leading 00, which is removed here.
            if (ret.trackitemnumber.Length == 14 && ret.trackitemnumber.StartsWith("00"))
            {
                // Example: "00123456789012" (14 characters) becomes "123456789012"; a 12-character
                // number or a 14-character one not starting with "00" is kept as is.
                ret.trackitemnumber = ret.trackitemnumber.Substring(2);
            }

            // A form code is required, but the values "000" and "0" are treated as no form code
            // and leave trackingitemformcd unset; any other non-blank code is copied unchanged.
            if (ItemPopulated(req.TrackingNumber.FormCode)) if (req.TrackingNumber.FormCode == "000" || req.TrackingNumber.FormCode == "000" || req.TrackingNumber.FormCode == "0" || req.TrackingNumber.FormCode == "") { } else { ret.trackingitemformcd = req.TrackingNumber.FormCode; } else throw new Exception("Tracking number form code missing.");

            // Location code is required and trimmed.
            if (ItemPopulated(scan.LocationCode)) ret.tracklocationcode = scan.LocationCode.Trim(); else throw new Exception("Tracking location code not populated.");

            // With a custom scan time, every begin, end and track field comes from it.
            if (scan.CustomScanTimePopulated)
            {
                ret.trackbeginfunctiontime = formattedTime;
                ret.trackbeginfunctiondate = formattedDate;
                ret.trackendfunctiontime = formattedTime;
                ret.trackendfunctiondate = formattedDate;
                ret.trackdate = formattedDate;
            }
            else
            {
                // Without a ScanTime object, begin/end times and the track date are set, but the
                // begin and end date fields stay unset.
                if (scan.ScanTime == null)
                {
                    ret.trackbeginfunctiontime = formattedTime;
                    ret.trackendfunctiontime = formattedTime;
                    ret.trackdate = formattedDate;
                }
                else
                {
                    if (scan.CustomScanTimePopulated)
                    {
                        ret.trackbeginfunctiontime = formattedTime;
                        ret.trackbeginfunctiondate = formattedDate;
                        ret.trackendfunctiontime = formattedTime;
                        ret.trackendfunctiondate = formattedDate;
                    }
                    else
                    {
                        // Begin and end each fall back independently to the custom time when they
                        // are no later than two years ago, e.g. an unset End with a valid Begin
                        // gives a real begin and a custom-time end.
                        if (ItemPopulated(scan.ScanTime.Begin))
                        {
                            ret.trackbeginfunctiontime = formatTime(scan.ScanTime.Begin);
                            ret.trackbeginfunctiondate = formatDate(scan.ScanTime.Begin);
                        }
                        else
                        {
                            ret.trackbeginfunctiontime = formattedTime;
                            ret.trackbeginfunctiondate = formattedDate;
                        }

                        if (ItemPopulated(scan.ScanTime.End))
                        {
                            ret.trackendfunctiontime = formatTime(scan.ScanTime.End);
                            ret.trackendfunctiondate = formatDate(scan.ScanTime.End);
                        }
                        else
                        {
                            ret.trackendfunctiontime = formattedTime;
                            ret.trackendfunctiondate = formattedDate;
                        }

                        // The track date follows the begin time when it is valid, otherwise the
                        // custom-time date.
                        if (ItemPopulated(scan.ScanTime.Begin))
                            ret.trackdate = formatDate(scan.ScanTime.Begin);
                        else
                            ret.trackdate = formattedDate;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Four-digit year, two-digit month and two-digit day, with no separators.
        /// </summary>
        string formatDate(DateTime t)
        {
            return t.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Time in 24-hour hours and minutes with no separator, e.g. 9:05 pm gives "2105"; seconds
        /// are dropped.
        /// </summary>
        string formatTime(DateTime t)
        {
            return t.ToString("HHmm");
        }

        /// <summary>
        /// False for null, empty or whitespace-only text; IsNullOrWhiteSpace alone already covers
        /// all three cases.
        /// </summary>
        bool ItemPopulated(string s)
        {
            if (string.IsNullOrEmpty(s) || string.IsNullOrWhiteSpace(s)) return false;

            return true;
        }

        /// <summary>
        /// A date counts as populated only when it is later than exactly two years before the
        /// current local time, so default(DateTime) and old dates are treated as missing.
        /// </summary>
        bool ItemPopulated(DateTime t)
        {
            if(t > DateTime.Now.AddYears(-2))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds, validates and uploads every enabled scan in the request and always returns a
        /// reply instead of throwing. Validation and setup errors before sending reach the outer
        /// catch and give one FAILURE message. Errors during upload reach the inner catch and
        /// replace the whole response with one "RR" failure notification, so entries already
        /// uploaded in that call are not reported.
        /// </summary>
        public UploadScanReply ProcessScan(UploadScanRequest req)
        {
            UploadScanReply ret = new UploadScanReply();

            TransactionProcessingTimePayload tppl = new TransactionProcessingTimePayload();

            ILocaleService locale = _Container.Resolve<ILocaleService>(new ParameterOverride[] { }); //using unity container to resolve the locale service
            UploadScanResponse resp = new UploadScanResponse();//initialize the response object
            UploadScan.UploadScanRequest request = new UploadScan.UploadScanRequest();//initialize the request object

            try
            {
                // Resolved on every call, so a change of selected sender takes effect on the next
                // upload.
                ICurrentSender currentSender = _Container.Resolve<ICurrentSender>(new ParameterOverride[] { });//using unity container to resolve the sender

                //get all the data we need to build the object
                if (currentSender.CurrentSender == null || currentSender.CurrentSender.WebServicesMeter == null || string.IsNullOrWhiteSpace(currentSender.CurrentSender.WebServicesMeter.Account))
                {
                    throw new Exception("Current sender is not web services enabled.  Please select a WS meter for this sender in the sender database.");
                }

                // The account supplies the credentials and the endpoint below; it is looked up by
                // the sender's account number, not by the meter account checked above.
                WebServicesAccount account = Client.Infrastructure.Transaction.WebServices.GetAccount(_Container, currentSender.CurrentSender.AccountNumber);

                VersionId versionId = new VersionId()//hard coded numbers are OK here
                {
                    Major = 1,//hard coded number is OK here
                    Intermediate = 1,//hard coded number is OK here
                    Minor = 0//hard coded number is OK here
                };

                request.Version = versionId;

                // Credentials live on the shared request object and are sent with each per-entry
                // upload; the logging code below removes them temporarily.
                request.WebAuthenticationDetail = new WebAuthenticationDetail()//create the auth details
                {
                    CspCredential = new WebAuthenticationCredential()
                    {
                        Key = account.CSPKey,
                        Password = account.CSPPassword
                    },
                    UserCredential = new WebAuthenticationCredential()
                    {
                        Key = account.UserKey,
                        Password = account.UserPassword
                    }
                };

                // Entries are added in the fixed order of the checks below; that order is the
                // upload order, and the first entry supplies the apply time.
                List<MasterList> masterList = new List<MasterList>();

                // The comment scan produces an entry only when its comment is populated; an
                // enabled scan with a blank comment still runs the base validation and can throw.
                if(ScanEnabled(req.CommentScan1))
                {
                    var t = CreateBaseScan(req, req.CommentScan1);
                    if (ItemPopulated(req.CommentScan1.Comment))
                    {
                        t.comments = req.CommentScan1.Comment;
                        masterList.Add(t);
                    }
                    // These fields are cleared after the Add, but the list holds the same object,
                    // so the uploaded comment entry carries no city zip or country code.
                    t.trackcityzipcode = null;
                    t.trackcountrycode = null;
                }

                // STAT14Scan is read without a null check, so the request must always carry it; a
                // null value throws and fails the whole upload.
                if (req.STAT14Scan.IsEnabled)
                {
                    MasterList stat14 = CreateBaseSTATScan(req, req.STAT14Scan);

                    if (string.IsNullOrEmpty(req.STAT14Scan.ReturnPackageAuthorizationName)) throw new Exception("Return package authorization name must be populated.");
                    if (string.IsNullOrEmpty(req.STAT14Scan.ReturnTrackingNumber)) throw new Exception("Return tracking number must be populated.");
                    // A ReturnStatus of 0 is rejected; statmenucd is the numeric enum value as
                    // text.
                    if (req.STAT14Scan.ReturnStatus == 0) throw new Exception("STAT 14 status code must be populated.");

                    if (ItemPopulated(req.STAT14Scan.ReturnTrackingNumber)) stat14.returntrackitemnumber = req.STAT14Scan.ReturnTrackingNumber;
                    if (ItemPopulated(req.STAT14Scan.ReturnPackageAuthorizationName)) stat14.returnpackageauthorizationname = req.STAT14Scan.ReturnPackageAuthorizationName;

                    stat14.statmenucd = ((int)req.STAT14Scan.ReturnStatus).ToString();

                    masterList.Add(stat14);
                }

                // Each of these STAT scans needs only the base fields and an optional comment, and
                // is skipped when null or disabled.
                if (req.Stat50Scan != null && req.Stat50Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat50Scan));
                }

                if (req.Stat53Scan != null && req.Stat53Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat53Scan));
                }

                if (req.Stat57Scan != null && req.Stat57Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat57Scan));
                }

                if (req.Stat63Scan != null && req.Stat63Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat63Scan));
                }

                if (req.Stat73Scan != null && req.Stat73Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat73Scan));
                }


                if (req.Stat74Scan != null && req.Stat74Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat74Scan));
                }

                if (req.STAT55Scan != null && req.STAT55Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.STAT55Scan));
                }

                if (req.STAT56Scan != null && req.STAT56Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.STAT56Scan));
                }

                if (req.STAT65Scan != null && req.STAT65Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.STAT65Scan));
                }

                if (req.STAT67Scan != null && req.STAT67Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.STAT67Scan));
                }

                if (req.STAT71Scan != null && req.STAT71Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.STAT71Scan));
                }

                if (req.STAT72Scan != null && req.STAT72Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.STAT72Scan));
                }

                if (req.Stat66Scan != null && req.Stat66Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat66Scan));
                }

                if (req.Stat44Scan != null && req.Stat44Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat44Scan));
                }

                if (req.Stat41Scan != null && req.Stat41Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat41Scan));
                }

                if (req.Stat37Scan != null && req.Stat37Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat37Scan));
                }

                if (req.Stat34Scan != null && req.Stat34Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat34Scan));
                }

                if (req.Stat33Scan != null && req.Stat33Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat33Scan));
                }

                if (req.Stat32Scan != null && req.Stat32Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat32Scan));
                }

                if (req.Stat31Scan != null && req.Stat31Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat31Scan));
                }

                if (req.Stat22Scan != null && req.Stat22Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat22Scan));
                }

                if (req.Stat20Scan != null && req.Stat20Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat20Scan));
                }

                if (req.Stat19Scan != null && req.Stat19Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat19Scan));
                }

                if (req.Stat18Scan != null && req.Stat18Scan.IsEnabled)
                {
                    masterList.Add(CreateBaseSTATScan(req, req.Stat18Scan));
                }


                // HAL validation throws inside CreateHAL, so a bad HAL scan aborts every other
                // scan in the request as well.
                if (req.HALScan != null && req.HALScan.IsEnabled)
                {
                    masterList.Add(CreateHAL(req, req.HALScan));
                }

                // POD requires route number, receiver name and a delivery location other than
                // NONE; the location is sent as its numeric enum value.
                if (req.PODScan != null && req.PODScan.IsEnabled)
                {
                    MasterList ml = CreateBaseScan(req, req.PODScan);
                    ml.airbillentrytype = "2";

                    if (string.IsNullOrEmpty(req.PODScan.RouteNumber)) throw new Exception("POD Route No. is empty");
                    if (string.IsNullOrEmpty(req.PODScan.ReceivedByName)) throw new Exception("POD Received Name is empty");
                    if (req.PODScan.DeliveryLocation == DexDeliveryLocation.NONE) throw new Exception("POD requires that a delivery location is selected.");

                    ml.deliveryroutenumber = req.PODScan.RouteNumber.Trim();
                    ml.receivedbyname = req.PODScan.ReceivedByName.Trim();
                    ml.deliverylocationcode = ((int)req.PODScan.DeliveryLocation).ToString();

                    // The EDR details are validated and sent only when the EDRLocation flag is
                    // set.
                    if (req.PODScan.EDRLocation)
                    {
                        if (string.IsNullOrEmpty(req.PODScan.EDRDeliveryAddress)) throw new Exception("POD EDR Delivery Address is empty");
                        if (req.PODScan.EDRLineNumber < 1) throw new Exception("POD EDR Line No is empty");
                        if (string.IsNullOrEmpty(req.PODScan.EDRSignatureNumber)) throw new Exception("POD EDR Signature Record No.");

                        ml.edrdeladdress = req.PODScan.EDRDeliveryAddress.Trim().ToUpper();//ommits extra whitespace
                        ml.edrlinenbr = req.PODScan.EDRLineNumber.ToString();
                        // The line number is padded to at least two digits, e.g. 7 becomes "07"
                        // while 12 stays "12".
                        if (ml.edrlinenbr.Length < 2) ml.edrlinenbr = "0" + ml.edrlinenbr;
                        ml.edrsigrecnbr = req.PODScan.EDRSignatureNumber.Trim().ToUpper();//ommits extra whitespace
                    }

                    masterList.Add(ml);
                }

                // STAT68 copies the decoded service, commitment and URSA codes as they are;
                // SpecialHandlingCode must not be null, or the array conversion below throws.
                if (req.STAT68Scan != null && req.STAT68Scan.IsEnabled)
                {
                    MasterList ml = CreateBaseSTATScan(req, req.STAT68Scan);

                    if (string.IsNullOrEmpty(req.STAT68Scan.DeliveryDate)) throw new Exception("Invalid Delivery Date.  STAT68 requires date in MMdd format.");
                    if (string.IsNullOrEmpty(req.STAT68Scan.HALPostalCode)) throw new Exception("Hold At Location Postal Code is empty");
                    if (string.IsNullOrEmpty(req.STAT68Scan.ServiceCode)) throw new Exception("STAT68 Service Code is empty. It is not being returned from decode ASTRA.");
                    if (string.IsNullOrEmpty(req.STAT68Scan.CommitmentCode)) throw new Exception("STAT68 Commitment Code is empty. It is not being returned from decode ASTRA.");
                    if (string.IsNullOrEmpty(req.STAT68Scan.URSACode)) throw new Exception("STAT68 URSA Code is empty. It is not being returned from decode ASTRA.");
                    
                    // The routed flag defaults to "N" and becomes "Y" only when PackagesRoutedFlag
                    // is set.
                    ml.pkgsroutedflag = "N";
                    if (req.STAT68Scan.PackagesRoutedFlag) ml.pkgsroutedflag = "Y";
                    ml.deliverydate = req.STAT68Scan.DeliveryDate;
                    ml.numericservicecd = req.STAT68Scan.ServiceCode;
                    ml.holdatlocationpostalcode = req.STAT68Scan.HALPostalCode;
                    ml.commitmentcode = req.STAT68Scan.CommitmentCode;
                    ml.ursacode = req.STAT68Scan.URSACode;
                    ml.specialhandlingcodearray = new MasterListSpecialhandlingcodearray();
                    ml.specialhandlingcodearray.Specialhandlingcd = req.STAT68Scan.SpecialHandlingCode.ToArray();

                    masterList.Add(ml);
                }

                // DEX07 and DEX08 reject a NONE delivery location; CreateDex runs first, so a
                // missing route number is reported before these checks.
                if (req.Dex07Scan != null && req.Dex07Scan.IsEnabled)
                {
                    MasterList ml = CreateDex(req, req.Dex07Scan);
                    if (req.Dex07Scan.DeliveryLocation == DexDeliveryLocation.NONE) throw new Exception("DEX07 requires that a delivery location is selected.");
                    if (string.IsNullOrEmpty(req.Dex07Scan.RefuseReason)) throw new Exception("DEX07 requires a refusal reason.");

                    ml.deliverylocationcode = ((int)req.Dex07Scan.DeliveryLocation).ToString();
                    ml.airbillentrytype = "2";
                    ml.reasonrefused = req.Dex07Scan.RefuseReason;

                    masterList.Add(ml);
                }

                if (req.Dex08Scan != null && req.Dex08Scan.IsEnabled)
                {
                    MasterList ml = CreateDex(req, req.Dex08Scan);
                    if (req.Dex08Scan.DeliveryLocation == DexDeliveryLocation.NONE) throw new Exception("DEX08 requires that a delivery location is selected.");
                    if (string.IsNullOrEmpty(req.Dex08Scan.ReattemptTime)) throw new Exception("DEX08 requires a reattempt time.");

                    ml.deliverylocationcode = ((int)req.Dex08Scan.DeliveryLocation).ToString();
                    ml.reattempteddeliverytime = req.Dex08Scan.ReattemptTime;
                    ml.airbillentrytype = "2";

                    masterList.Add(ml);
                }

                // DEX01 checks its own fields before calling CreateDex, so these messages come
                // ahead of any base-field error.
                if (req.DEX01Scan != null && req.DEX01Scan.IsEnabled)
                {
                    if (string.IsNullOrEmpty(req.DEX01Scan.RecipientName)) throw new Exception("DEX01 requires a recipient name.");
                    if (string.IsNullOrEmpty(req.DEX01Scan.ReleaseNumber)) throw new Exception("DEX01 requires a release name or number.");

                    MasterList ml = CreateDex(req, req.DEX01Scan);

                    if(req.DEX01Scan.DeliveryLocation == DexDeliveryLocation.NONE)
                    {
                        // An unselected delivery location defaults to Residence for
                        // DEX01, whereas POD, DEX07 and DEX08 reject it.
                        ml.deliverylocationcode = ((int)DexDeliveryLocation.Residence).ToString();
                    }
                    else
                    {
                        ml.deliverylocationcode = ((int)req.DEX01Scan.DeliveryLocation).ToString();
                    }

                    // The signed-notice flag is sent as "1" only when set and is otherwise left
                    // unset; package placement is copied only when non-empty.
                    if (req.DEX01Scan.SignatureNoticeLeft) ml.signeddeliverynoticeflag = "1";
                    if (!string.IsNullOrEmpty(req.DEX01Scan.PackagePlacement)) ml.placepkgleft = req.DEX01Scan.PackagePlacement;

                    ml.recipientname = req.DEX01Scan.RecipientName;
                    ml.releasenameornbr = req.DEX01Scan.ReleaseNumber;
                    ml.airbillentrytype = "1";

                    masterList.Add(ml);
                }

                // DEX03 copies recipient, shipper and postal fields unchanged, and copies comments
                // only when present.
                if (req.DEX03Scan != null && req.DEX03Scan.IsEnabled)
                {
                    if (string.IsNullOrEmpty(req.DEX03Scan.RecipientAddress)) throw new Exception("DEX03 requires a recipient address."); 
                    if (string.IsNullOrEmpty(req.DEX03Scan.RecipientAddress)) throw new Exception("DEX03 requires a recipient name.");
                    if (string.IsNullOrEmpty(req.DEX03Scan.ShipperName)) throw new Exception("DEX03 requires a shipper name.");
                    if (string.IsNullOrEmpty(req.DEX03Scan.DestinationPostalCode)) throw new Exception("DEX03 requires a postal code.");

                    MasterList ml = CreateDex(req, req.DEX03Scan);

                    ml.recipientaddressdesc = req.DEX03Scan.RecipientAddress;
                    ml.recipientname = req.DEX03Scan.RecipientName;
                    ml.shippername = req.DEX03Scan.ShipperName;
                    ml.destpostalcode = req.DEX03Scan.DestinationPostalCode;
                    if(!string.IsNullOrEmpty(req.DEX03Scan.Comments)) ml.comments = req.DEX03Scan.Comments;
                    ml.airbillentrytype = "1";

                    masterList.Add(ml);
                }

                // DEX17 needs a reattempt time, a future date, a name and an address, all copied
                // as plain strings.
                if (req.Dex17Scan != null && req.Dex17Scan.IsEnabled)
                {
                    MasterList ml = CreateDex(req, req.Dex17Scan);

                    if (string.IsNullOrEmpty(req.Dex17Scan.ReattemptTime)) throw new Exception("DEX17 requires a reattempt time.");
                    if (string.IsNullOrEmpty(req.Dex17Scan.FutureDate)) throw new Exception("DEX17 requires a reattempt future date.");
                    if (string.IsNullOrEmpty(req.Dex17Scan.Name)) throw new Exception("DEX17 requires a recipient name.");
                    if (string.IsNullOrEmpty(req.Dex17Scan.Address)) throw new Exception("DEX17 requires a recipient address.");
                    
                    ml.reattempteddeliverytime = req.Dex17Scan.ReattemptTime;
                    ml.futuredate = req.Dex17Scan.FutureDate;

                    ml.recipientname = req.Dex17Scan.Name;
                    ml.recipientaddladdressdesc = req.Dex17Scan.Address;
                    ml.airbillentrytype = "1";

                    masterList.Add(ml);
                }

                // REX82 sends a package count of "1" whenever the given count is zero or negative.
                if(req.Rex82Scan != null && req.Rex82Scan.IsEnabled)
                {
                    MasterList ml = CreateBaseScan(req, req.Rex82Scan);
                    if (req.Rex82Scan.PackageCount > 0) ml.shipmentpkgcount = req.Rex82Scan.PackageCount.ToString();
                    else ml.shipmentpkgcount = "1";
                    
                    if(req.Rex82Scan.PackageDimensions != null)
                    {
                        string errorStr = "";
                        // Each dimension must have a value of at least 0.001; all failures are
                        // collected into one message, e.g. missing width and height give "Package
                        // width is empty or invalid. Package height is empty or invalid. ".
                        if(!req.Rex82Scan.PackageDimensions.Width.HasValue || req.Rex82Scan.PackageDimensions.Width.Value < 0.001)
                        {
                            errorStr += "Package width is empty or invalid. ";
                        }

                        if (!req.Rex82Scan.PackageDimensions.Length.HasValue || req.Rex82Scan.PackageDimensions.Length.Value < 0.001)
                        {
                            errorStr += "Package length is empty or invalid. ";
                        }

                        if (!req.Rex82Scan.PackageDimensions.Height.HasValue || req.Rex82Scan.PackageDimensions.Height.Value < 0.001)
                        {
                            errorStr += "Package height is empty or invalid. ";
                        }

                        if(errorStr.Length > 0)
                        {
                            throw new Exception(errorStr);
                        }

                        if (req.Rex82Scan.PackageDimensions.Width.HasValue) ml.pkgwidth = req.Rex82Scan.PackageDimensions.Width.ToString();
                        if (req.Rex82Scan.PackageDimensions.Length.HasValue) ml.pkglength = req.Rex82Scan.PackageDimensions.Length.ToString();
                        if (req.Rex82Scan.PackageDimensions.Height.HasValue) ml.pkgheight = req.Rex82Scan.PackageDimensions.Height.ToString();
                        
                        // The dimensional volume is rounded to a whole number before it is turned
                        // into text; the computed dimensional weight is sent unrounded.
                        ml.dimvolume = Math.Round(req.Rex82Scan.PackageDimensions.DimensionalVolume, 0).ToString();

                        ml.dimensionalweight =  req.Rex82Scan.ComputedDimensionalWeight.ToString();
                    }

                    // Only KG and LB map to a unit code ("K" or "L"); any other weight unit leaves
                    // weightuom unset.
                    switch (req.Rex82Scan.OriginalWeightUnitsOfMeasure)
                    {
                        case PriraVik.BusinessObjects.Enums.WeightType.KG:
                            ml.weightuom = "K";
                            break;
                        case PriraVik.BusinessObjects.Enums.WeightType.LB:
                            ml.weightuom = "L";
                            break;
                    }


                    masterList.Add(ml);
                }

                // REX83 copies the package count as is, including zero; a corrected weight is
                // processed only when the CorrectedWeight object is present.
                if(req.Rex83Scan != null && req.Rex83Scan.IsEnabled)
                {
                    MasterList ml = CreateBaseScan(req, req.Rex83Scan);
                    ml.shipmentpkgcount = req.Rex83Scan.PackageCount.ToString();

                    if(req.Rex83Scan.CorrectedWeight != null)
                    {
                            // A missing amount leaves the weight at 0, and the check below then
                            // throws, so the formatted zero is never sent.
                            double weight = 0;
                            if (req.Rex83Scan.CorrectedWeight.Amount.HasValue) weight = Math.Round(req.Rex83Scan.CorrectedWeight.Amount.Value, 1);

                            // Weight is rounded to one decimal and the decimal point removed, so
                            // 12.34 becomes 12.3, "12.3" and then "123", i.e. tenths of a unit.
                            string weightStr = weight.ToString("0.0");
                            weightStr = weightStr.Replace(".", "").Trim();

                            ml.correctedshipmentweight = weightStr;

                            if(!req.Rex83Scan.CorrectedWeight.Amount.HasValue || req.Rex83Scan.CorrectedWeight.Amount.Value < 0.001)
                            {
                                throw new Exception("Package weight was not populated or is invalid.");
                            }

                            switch (req.Rex83Scan.CorrectedWeight.UnitOfMeasure)
                            {
                                case PriraVik.BusinessObjects.Enums.WeightType.KG:
                                    ml.correctedshipmentweightuom = "K";
                                    break;
                                case PriraVik.BusinessObjects.Enums.WeightType.LB:
                                    ml.correctedshipmentweightuom = "L";
                                    break;
                            }
                    }

                    masterList.Add(ml);
                }

                // SIP uses the request-level tracking location code as its scanning location and
                // requires a route number.
                if(req.SipScan != null && req.SipScan.IsEnabled)
                {
                    MasterList ml = CreateBaseScan(req, req.SipScan);
                    ml.scanninglocid = req.TrackingLocationCode;
                    ml.airbillentrytype = "3";
                    if (ItemPopulated(req.SipScan.RouteNumber)) ml.conveyanceroutenumber = req.SipScan.RouteNumber; else throw new Exception("SIP Route Number not populated.");
                    

                    masterList.Add(ml);
                }

                // SOP puts the same request-level location code in the ramp location field.
                if(req.SOPScan != null && req.SOPScan.IsEnabled)
                {
                    MasterList ml = CreateBaseScan(req, req.SOPScan);
                    ml.ramplocationcode = req.TrackingLocationCode;
                    if (ItemPopulated(req.SOPScan.RouteNumber)) ml.conveyanceroutenumber = req.SOPScan.RouteNumber; else throw new Exception("SOP Route Number not populated.");

                    masterList.Add(ml);
                }

                // The van scan requires a delivery route number and sends a day code of "S" or
                // "W".
                if(req.VanScan != null && req.VanScan.IsEnabled)
                {
                    MasterList ml = CreateBaseScan(req, req.VanScan);
                    if (ItemPopulated(req.VanScan.DeliveryRouteNumber)) ml.deliveryroutenumber = req.VanScan.DeliveryRouteNumber; else throw new Exception("Van Delivery Route Number not populated.");
                    switch(req.VanScan.DeliveryDay)
                    {
                        case VanScanDeliveryDayType.NONE:
                        case VanScanDeliveryDayType.AutoSelect:
                            // Auto-select uses the local machine's current day, not the scan time,
                            // so an upload made on Saturday sends "S" even for a scan taken on
                            // another day.
                            if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday) ml.deliverydaycode = "S"; else ml.deliverydaycode = "W";
                            break;
                        case VanScanDeliveryDayType.Saturday:
                            ml.deliverydaycode = "S";
                            break;
                        case VanScanDeliveryDayType.Weekday:
                            ml.deliverydaycode = "W";
                            break;
                    }

                    masterList.Add(ml);
                }

                // PUX46 needs nothing beyond the shared PUX builder.
                if(req.PUX46 != null && req.PUX46.IsEnabled)
                {
                    MasterList ml = CreatePUXBase(req, req.PUX46);

                    masterList.Add(ml);
                }

                // PUX26 adds a required service code; SpecialHandlingCodeArray must not be null.
                if(req.PUX26 != null && req.PUX26.IsEnabled)
                {
                    MasterList ml = CreatePUXBase(req, req.PUX26);

                    if (ItemPopulated(req.PUX26.ServiceCode)) ml.numericservicecd = req.PUX26.ServiceCode; else throw new Exception("Service Code not populated.");
                        
                    // Route-later is always sent, as "Y" or "N".
                    ml.specialhandlingcodearray = new MasterListSpecialhandlingcodearray() { Specialhandlingcd = req.PUX26.SpecialHandlingCodeArray.ToArray() };

                    if (req.PUX26.RoutePackagesLater) ml.routepkgslaterflag = "Y"; else ml.routepkgslaterflag = "N";

                    masterList.Add(ml);
                }

                // PUX23 copies its fields without checking them; its special-handling and
                // chargeable code collections must both be non-null.
                if(req.PUX23 != null && req.PUX23.IsEnabled)
                {
                    MasterList ml = CreatePUXBase(req, req.PUX23);

                    ml.destlocationcode = req.PUX23.DestinationPostalCode;
                    ml.packagingtype = req.PUX23.PackageType;
                    ml.fodeliveryaddress = req.PUX23.DeliveryAddress;
                    ml.extralaborhours = req.PUX23.ExtraLaborHours.ToString();
                    ml.baseservicecd = req.PUX23.ServiceType.ToString();

                    ml.specialhandlingcodearray = new MasterListSpecialhandlingcodearray() { Specialhandlingcd = req.PUX23.SpecialHandlingCodeArray.ToArray() };
                    ml.chargeablecodes = new MasterListChargeablecodes() { Chargeablecodescd = req.PUX23.ChargeableCodeArray.ToArray() };

                    masterList.Add(ml);
                }


                // PUP builds on CreateBaseScan directly, not on the PUX builder, and almost all of
                // its fields are required.
                if(req.PupScan != null && req.PupScan.IsEnabled)
                {
                    MasterList ml = CreateBaseScan(req, req.PupScan);

                    ml.pickupstoptype = req.PupScan.PickupStopType;

                    if (ItemPopulated(req.PupScan.PickupRouteNumber)) ml.pickuproutenumber = req.PupScan.PickupRouteNumber; else throw new Exception("not populated: req.PupScan.PickupRouteNumber");
                    if (ItemPopulated(req.PupScan.DestinationCityName)) ml.destinationcityname = req.PupScan.DestinationCityName; else { throw new Exception("not populated: req.PupScan.DestinationCityName."); }
                    // The scan's own country code replaces the request-level value set by
                    // CreateBaseScan.
                    if (ItemPopulated(req.PupScan.TrackingCountryCode)) ml.trackcountrycode = req.PupScan.TrackingCountryCode; else throw new Exception("not populated: req.PupScan.TrackingCountryCode");
                    if (ItemPopulated(req.PupScan.DestinatinoLocationCode)) ml.destlocationcode = req.PupScan.DestinatinoLocationCode;
                    if (ItemPopulated(req.PupScan.BaseServiceCode)) ml.baseservicecd = req.PupScan.BaseServiceCode; else throw new Exception("not populated: req.PupScan.BaseServiceCode");
                    if (ItemPopulated(req.PupScan.PackageType)) ml.packagingtype = req.PupScan.PackageType; else throw new Exception("not populated: req.PupScan.PackageType");
                    if (ItemPopulated(req.PupScan.CosmosDispatchNumber)) ml.cosmosdspchnbr = req.PupScan.CosmosDispatchNumber; else throw new Exception("not populated: req.PupScan.CosmosDispatchNumber");

                    // CharageableCode must not be null, or the array conversion throws.
                    ml.chargeablecodes = new MasterListChargeablecodes() { Chargeablecodescd = req.PupScan.CharageableCode.ToArray() };

                    masterList.Add(ml);
                }

                // A request whose scans are all disabled or absent fails here, before any service
                // call.
                if(masterList == null || masterList.Count < 1)
                {
                    throw new Exception("A scan was not populated to upload.");
                }

                // The full array is set once here; the upload loop below replaces it with
                // single-entry arrays.
                request.MasterList = masterList.ToArray();

                // A new HTTPS SOAP client is created for each call, aimed at the endpoint stored
                // on the account.
                EndpointAddress endpointAddress = new EndpointAddress(account.Endpoint.Uri);//create the endpoint address
                UploadScanPortTypeClient requestScanClient = new UploadScanPortTypeClient(new BasicHttpsBinding(), endpointAddress);//create the SOAP client

                //add the endpoint behavior to our logger
                requestScanClient.ChannelFactory.Endpoint.EndpointBehaviors.Add(new SimpleEndpointBehavior(_Logger));

                //this is the proxy used since there are firewalls
                if (_WebServiceSettings != null)
                {
                    if (_WebServiceSettings.ProxyEnabled)
                    {
                        ((BasicHttpsBinding)requestScanClient.Endpoint.Binding).UseDefaultWebProxy = true;
                        // Sets the process-wide default proxy, so other requests in the process
                        // that use the default proxy also go through it.
                        System.Net.WebRequest.DefaultWebProxy = _WebServiceSettings.Proxy;
                    }

                    BasicHttpsBinding b = (BasicHttpsBinding)requestScanClient.Endpoint.Binding;
                    // The maximum message size changes only when the setting is positive, while
                    // the receive timeout is always taken from the settings when settings exist.
                    if (_WebServiceSettings.MaxLength > 0) b.MaxReceivedMessageSize = _WebServiceSettings.MaxLength;
                    b.ReceiveTimeout = _WebServiceSettings.RecieveTimeOut;
                }

                // The apply time is read from the first entry's begin date and time. When that
                // date was never set, string concatenation treats the null as empty, so the value
                // becomes a leading space and the time, e.g. " 2105".
                string applyTime = "";
                if(masterList != null && masterList.Count > 0)
                {
                    MasterList z = masterList[0];
                    applyTime = z.trackbeginfunctiondate + " " + z.trackbeginfunctiontime;
                }

                tppl.Engine = "Web Services";
                tppl.Gateway = account.EndPointAddress;
                tppl.TransactionName = "Upload Scan";
                // The start time is taken just before the upload loop and the end time after the
                // replies are gathered, so the measured span covers only the service work.
                tppl.StartTime = DateTime.Now;

                try
                {
                    // This repeats the empty-list check inside the inner try, so an empty list
                    // here would produce the "RR" failure reply rather than the outer one.
                    if (request.MasterList == null || request.MasterList.Length == 0)
                    {
                        throw new Exception("Master List is empty due to missing scan elements coming from UI.");
                    }

                    List<Notification> notes = new List<Notification>();
                    // Starts as SUCCESS and is overwritten by each later non-success reply, so the
                    // severity of the latest failing entry wins, not the most severe one.
                    resp = new UploadScanResponse();
                    resp.HighestSeverity = NotificationSeverityType.SUCCESS;

                    // The foreach walks the array captured when the loop started, so replacing
                    // request.MasterList inside the loop does not change which entries are
                    // visited.
                    foreach (var r in request.MasterList)
                    {
                        // Each entry is uploaded alone, sharing the version and credentials
                        // already set on the request.
                        request.MasterList = new MasterList[] { r };

                        LogTransacation.Log(Client.Infrastructure.Events.TransacationType.SENDING, _Logger, _EventAggregator, request, "Web Services", "Beacon", requestScanClient.Endpoint.Address.ToString());

                        // A thrown call, such as a fault or timeout, jumps to the catch below and
                        // ends the loop, so later entries are not sent.
                        UploadScanResponse scanResp = requestScanClient.uploadScan(request);
                        LogTransacation.Log(Client.Infrastructure.Events.TransacationType.RECEIVING, _Logger, _EventAggregator, scanResp, "Web Services", "Beacon", requestScanClient.Endpoint.Address.ToString());

                        // This code-based name is used in the log file names when the reply has no
                        // notifications; otherwise it is replaced by the scan class name.
                        string nm = r.tracktype + "_" + r.trackexceptioncode;
                        foreach(var x in scanResp.Notifications)
                        {
                            // Every notification is prefixed with the scan name, e.g. "HAL: Scan
                            // Published Successfully".
                            nm = ScanCodeToName(r.tracktype, r.trackexceptioncode);
                            x.Message = nm + ": " + x.Message;
                            notes.Add(x);
                            // The replacement runs after the Add, but the list holds the same
                            // object, so the collected message reads e.g. "HAL: Posted".
                            x.Message = x.Message.Replace(": Scan Published Successfully", ": Posted");
                        }

                        if(scanResp.HighestSeverity != NotificationSeverityType.SUCCESS)
                        {
                            resp.HighestSeverity = scanResp.HighestSeverity;
                        }

                        // Optional XML logging of each entry's request and response; any error
                        // while logging is swallowed, so it never affects the upload result.
                        if (req.LogEnabled)
                        {
                            try
                            {
                                if (!Directory.Exists(req.LoggingPath)) Directory.CreateDirectory(req.LoggingPath);

                                // The trailing backslash is written back to the request, so it is
                                // added only once across all entries.
                                if (!req.LoggingPath.EndsWith("\\")) req.LoggingPath = req.LoggingPath + "\\";

                                // Files are named from the tracking number and the scan name, so
                                // entries that share a name overwrite each other's files, and old
                                // files are deleted first.
                                string inPath = req.LoggingPath + req.TrackingNumber.Number + "_Scan_" + nm + "_IN.XML";
                                string outPath = req.LoggingPath + req.TrackingNumber.Number + "_Scan_" + nm + "_OUT.XML";

                                if (File.Exists(inPath)) File.Delete(inPath);
                                if (File.Exists(outPath)) File.Delete(outPath);

                                if (request != null)
                                {
                                    // Credentials are removed while the request is serialized, so
                                    // they are not written to the IN file, and restored in
                                    // finally, so later entries still authenticate.
                                    WebAuthenticationDetail authDetail = request.WebAuthenticationDetail;
                                    request.WebAuthenticationDetail = null;
                                    try
                                    {
                                        using (StreamWriter sw = new StreamWriter(inPath))
                                        {
                                            System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(request.GetType());
                                            writer.Serialize(sw, request);
                                        }
                                    }
                                    finally
                                    {
                                        request.WebAuthenticationDetail = authDetail;
                                    }
                                }

                                if (resp != null)
                                {
                                    using (StreamWriter sw = new StreamWriter(outPath))
                                    {
                                        System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(resp.GetType());
                                        // The OUT file holds this entry's reply, not the merged
                                        // response.
                                        writer.Serialize(sw, scanResp);
                                    }
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }

                    // When no reply carried a notification, a single success note is returned.
                    if(notes.Count < 1)
                    {
                        notes.Add(new Notification() { Severity = NotificationSeverityType.SUCCESS, Message = "All Scans Posted", Source = "WSCore" });
                    }

                    resp.Notifications = notes.ToArray();

                }
                catch (Exception ex)
                {
                    // Any upload or inner validation error discards the notifications gathered so
                    // far and returns one FAILURE notification with code "RR".
                    resp = new UploadScanResponse();
                    resp.HighestSeverity = NotificationSeverityType.FAILURE;
                    Notification n = new Notification();
                    n.Code = "RR";
                    n.LocalizedMessage = "Error with web services: " + ex.Message;
                    n.Message = n.LocalizedMessage;
                    n.Severity = NotificationSeverityType.FAILURE;
                    n.Source = "ProcessScan WS Layer";


                    resp.Notifications = new Notification[] { n };
                }

                // The end time is set on both the success and the failure path of the upload.
                tppl.EndTime = DateTime.Now;

                try
                {
                    // Converts the merged service response into the client reply; the apply time
                    // comes from the first entry.
                    ret.HighestSeverity = parseSeverity(resp.HighestSeverity);
                    ret.Message = new List<Messages>();
                    ret.ScanApplyTime = applyTime;

                    // Each notification becomes a Messages entry, with its parameters copied as ID
                    // and value fields.
                    if (resp.Notifications != null)
                    {
                        foreach (Notification note in resp.Notifications)
                        {
                            Messages msg = new Messages();
                            msg.Fields = new List<NotificationField>();
                            msg.Severity = parseSeverity(note.Severity);
                            if (note.Message != null) msg.Message = note.Message;
                            if (note.Code != null) msg.MessageCode = note.Code;
                            if (note.Source != null) msg.Source = note.Source;
                            if (note.LocalizedMessage != null) note.LocalizedMessage = note.LocalizedMessage;


                            if (note.MessageParameters != null)
                            {
                                foreach (NotificationParameter n in note.MessageParameters)
                                {
                                    msg.Fields.Add(new NotificationField() { ID = n.Id, Value = n.Value });
                                }
                            }

                            // Error, warning and failure messages are prefixed with their severity
                            // name, e.g. "ERROR: HAL: bad route".
                            if (msg.Severity == SeverityType.ERROR || msg.Severity == SeverityType.WARNING || msg.Severity == SeverityType.FAILURE) msg.Message = msg.Severity + ": " + msg.Message;

                            // Messages whose final text matches one already added are dropped, so
                            // identical notifications from several entries appear once.
                            if (ret.Message.Count(k => k.Message == msg.Message) < 1) ret.Message.Add(msg);
                        }
                    }

                    // The overall severity is recomputed from the messages, with ERROR first, then
                    // WARNING, then FAILURE; if none of these is present, the value parsed from
                    // the response is kept.
                    if (ret.Message != null && ret.Message.Count(k => k.Severity == SeverityType.ERROR) > 0) ret.HighestSeverity = SeverityType.ERROR;
                    else if (ret.Message != null && ret.Message.Count(k => k.Severity == SeverityType.WARNING) > 0) ret.HighestSeverity = SeverityType.WARNING;
                    else if (ret.Message != null && ret.Message.Count(k => k.Severity == SeverityType.FAILURE) > 0) ret.HighestSeverity = SeverityType.FAILURE;




                }
                catch (Exception ex)
                {
                    // A parse error keeps whatever messages were already built and adds one error
                    // message.
                    ret.Message.Add(new Messages() { Severity = SeverityType.ERROR, Message = "Error parsing reply: " + ex.Message });
                }

            }
            catch (Exception ex)
            {
                string msg = "";
                // Errors whose text contains "Error in deserializing" get a fixed message; all
                // others keep their own text behind a "Web Service Error: " prefix.
                if (ex.Message.Contains("Error in deserializing"))
                {
                    msg = "Web Service Error. deserializing error.  Your request is probably bad!!";
                }
                else
                {
                    msg = "Web Service Error: " + ex.Message.ToString();
                }

                // The message list may still be null here when the error happened before the reply
                // was built.
                if (ret.Message == null) ret.Message = new List<Messages>();
                ret.HighestSeverity = SeverityType.FAILURE;
                ret.Message.Add(new Messages() { Severity = SeverityType.FAILURE, Message = msg });
            }

            return ret;
        }

        /// <summary>
        /// Maps each service severity to the client severity of the same name.
        /// </summary>
        SeverityType parseSeverity(NotificationSeverityType u)
        {
            switch(u)
            {
                case NotificationSeverityType.ERROR:
                    return SeverityType.ERROR;
                case NotificationSeverityType.FAILURE:
                    return SeverityType.FAILURE;
                case NotificationSeverityType.NOTE:
                    return SeverityType.NOTE;
                case NotificationSeverityType.SUCCESS:
                    return SeverityType.SUCCESS;
                case NotificationSeverityType.WARNING:
                    return SeverityType.WARNING;
            }
            // Any value not listed above becomes NOTE.
            return SeverityType.NOTE;
        }
    }
}
