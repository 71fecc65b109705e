using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Tracking.Common;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.BusinessObjects.Tracking
{
    /// <summary>
    /// Shipment tracking information
    /// </summary>
    [Serializable]
    public class TrackReply
    {
        private List<BatchImportedValue> _ImportValues;

        /// <summary>
        /// Original tracking identifier
        /// </summary>
        [Description("Original Identifier")]
        public String OriginalIdentifier { get; set; }

        /// <summary>
        /// Shipment Tracking Number
        /// </summary>
        [Description("Tracking Number")]
        public String TrackingNumber { get; set; }

        /// <summary>
        /// Current Shipment Status
        /// </summary>
        [Description("Current Status")]
        public StatusDetail Status { get; set; }

        /// <summary>
        /// Shipment Carrier Code
        /// </summary>
        [Description("Carrrier Code")]
        public String CarrrierCode { get; set; }

        /// <summary>
        /// Shipment Reference Field Values
        /// </summary>
        [Description("Shipment References")]
        public References References { get; set; }

        /// <summary>
        /// Carrier Information
        /// </summary>
        [Description("Carrier")]
        public Carrier Carrier { get; set; }

        /// <summary>
        /// Service Type
        /// </summary>
        [Description("Service Type")]
        public String ServiceType { get; set; }

        /// <summary>
        /// Master Tracking Number, if section
        /// checks to see if there are any
        /// STANDARD_LANNEVEL or GROUP_LANNEVEL references,
        /// if none found, return and empty string.
        /// </summary>
        [Description("Master Tracking Number")]
        public String MasterTrackingNumber
        {
            get
            {
                // References is set in the constructor but has a public setter, so assigning null
                // makes this getter throw. STANDARD_LANNEVEL takes priority over GROUP_LANNEVEL, and a value
                // that is only whitespace counts as missing.
                if (this.References.STANDARD_LANNEVEL != null &&
                   this.References.STANDARD_LANNEVEL.Trim() != "")
                    return this.References.STANDARD_LANNEVEL;
                else if (this.References.GROUP_LANNEVEL != null &&
                   this.References.GROUP_LANNEVEL.Trim() != "")
                    return this.References.GROUP_LANNEVEL;
                else
                    return "";
            }
            // The setter deliberately ignores its value. The property is computed from References,
            // and the empty setter lets serializers and binders that need a settable property
            // accept it.
            set { /* No set defined here */ }
        }
        /// <summary>
        /// Nickname or given filename for tracking result.
        /// </summary>
        [Description("Nick Name")]
        public string NickName { get; set; }

        /// <summary>
        /// Notes recorded by this client about shipment
        /// </summary>
        [Description("Notes")]
        public String Notes { get; set; }

        /// <summary>
        /// Delivery Attemps
        /// </summary>
        [Description("Delivery Attempts")]
        public Int32 DeliveryAttempts { get; set; }

        /// <summary>
        /// Package Count
        /// </summary>
        [Description("Package Count")]
        public String PackageCount { get; set; }

        /// <summary>
        /// Package Type
        /// </summary>
        [Description("Package Type")]
        public String PackageType { get; set; }

        /// <summary>
        /// Unique Shipment Identifier (FDXE/FXSP)
        /// </summary>
        [Description("Shipment Unique ID")]
        public String UniqueIdentifier { get; set; }

        /// <summary>
        /// Sender Information
        /// </summary>
        [Description("Sender")]
        public Contact Sender { get; set; }

        /// <summary>
        /// Shipment Recipient
        /// </summary>
        [Description("Recipient")]
        public Contact Recipient { get; set; }

        /// <summary>
        /// Shipment Destination
        /// </summary>
        [Description("Destination")]
        public Location Destination { get; set; }

        /// <summary>
        /// Delivered Location of Shipment
        /// </summary>
        [Description("Actual Delivery Address")]
        public Location ActualDeliveryAddress { get; set; }

        /// <summary>
        /// Shipper Information
        /// </summary>
        [Description("Shipper")]
        public Location Shipper { get; set; }

        /// <summary>
        /// Total Distance Traveled
        /// </summary>
        [Description("Total Distance Traveled")]
        public Decimal TotalDistanceTraveled { get; set; }

        /// <summary>
        /// Ship Date
        /// </summary>
        [Description("Ship Date")]
        public DateTime? ShipDate { get; set; }

        /// <summary>
        /// Actual Delivered Date
        /// </summary>
        [Description("Actual Delivery Date")]
        public DateTime? ActualDeliveryDate { get; set; }

        /// <summary>
        /// Estimated Delivery Date
        /// </summary>
        [Description("Estimated Delivery Date")]
        public DateTime? EstimatedDeliveryDate { get; set; }

        /// <summary>
        /// PriraVik Pick-up Date
        /// </summary>
        [Description("Pickup Date")]
        public DateTime? PickupDate { get; set; }

        /// <summary>
        /// Name of who signed for package
        /// </summary>
        [Description("Delivery Signature")]
        public String SignBy { get; set; }

        /// <summary>
        /// All Available Scan values
        /// </summary>
        [Description("All Scans")]
        public String AllScans { get; set; }

        /// <summary>
        /// Shipment Events related to tracking information
        /// </summary>
        [Description("Shipment Events")]
        public ShipmentScans Scans { get; set; }

        /// <summary>
        /// Indicates if the shipment has any exceptions.
        /// </summary>
        [Description("Shipment Has Exceptions")]
        public Boolean HasExceptions
        {
            get
            {
                // A delivered shipment never reports exceptions, even if its status text or
                // earlier scans mention one. This check must stay first for that rule to hold.
                if (Delivered)
                    return false;
            
                ///
                /// Best method, rely on the status
                /// returned being named exception
                /// (if status exists)
                /// 
                if (Status != null &&
                    Status.Description != null &&
                    Status.Description.ToLower().Contains("exception"))
                        return true;
                ///
                /// Secondary attempt, rely soley on scans.
                ///
                if (Scans != null && Scans.Scans != null)
                {
                    // One scan flagged as an exception is enough. This check is only reached when
                    // the status description did not already decide the result.
                    if (Scans.Scans.Count(k => k.ExceptionScan) > 0)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Shipment Delivery Location
        /// </summary>
        [Description("Delivery Location")]
        public string DeliveryLocation { get; set; }

        /// <summary>
        /// Shipment Delivery Location Type
        /// </summary>
        [Description("Delivery Location Type")]
        public DeliveryLocation DeliveryLocationType { get; set; }

        /// <summary>
        /// Indicates is there was an error from the carrier system
        /// during the part of tracking the shipments.
        /// </summary>
        [Description("Error")]
        public Boolean Error { get; set; }

        /// <summary>
        /// Message from carrier system
        /// about error with attempting to track shipment.
        /// </summary>
        [Description("Message")]
        public String Message { get; set; }

        /// <summary>
        /// Indicates service could return
        /// two or more shipments for one manifest
        /// </summary>
        [Description("Duplicate Tracking Number")]
        public Boolean DuplicateTrackingNumber { get; set; }

        /// <summary>
        /// Indicates the delivaery status of the package
        /// </summary>
        [Description("Delivered")]
        public Boolean Delivered { get; set; }

        /// <summary>
        /// Indicates if some newer PriraVik delivery options
        /// for this shipment would be available for this shipment.
        /// </summary>
        [Description("Delivery Options Eligiblity")]
        public DelOptionsEligiblity DeliveryOptionEligiblity { get; set; }

        /// <summary>
        /// Special handling for shipment
        /// </summary>
        [Description("Special Handling")]
        public string SpecialHandling { get; set; }

        /// <summary>
        /// PriraVik operating company responsible for processing/delivering this shipment
        /// </summary>
        [Description("PriraVik Operating Company")]
        public string OperatingCompany { get; set; }

        /// <summary>
        /// Package/Shipment Weight (in KG)
        /// </summary>
        [Description("Package Weight")]
        public Weight Weight { get; set; }

        /// <summary>
        /// Package Measurements
        /// </summary>
        [Description("Dimensions")]
        public Dimensions Dimensions { get; set; }

        /// <summary>
        /// Signature Proof of Delivery information
        /// </summary>
        [Description("Signature Proof of Delivery")]
        public Document SignatureProofOfDelivery { get; set; }

        /// <summary>
        /// URL To PELVAVIO POD Detai lPage
        /// </summary>
        [Description("PELVAVIO POD URL")]
        public string PODUrl { get; set; }

        /// <summary>
        /// Bill of Lading returned by tracking Service.
        /// </summary>
        [Description("Bill of Lading")]
        public Document BillOfLading { get; set; }

        /// <summary>
        /// Invoice  returned by tracking Service.
        /// </summary>
        [Description("LTL Invoice")]
        public Document Invoice { get; set; }

        /// <summary>
        /// Processing index of shipment, if
        /// processing is allowed.
        /// </summary>
        [Description("Processing Line Index")]
        public int Index { get; set; }

        /// <summary>
        /// Notification Types available for this shipment.
        /// </summary>
        [Description("ShipAlert Available Notification")]
        public AvailableNotificationTypes NotificationTypes { get; set; }

        /// <summary>
        /// Values of each Tracking eXport value to
        /// use when exporting results.
        /// </summary>
        public List<BatchImportedValue> ImportValues
        {
            get { return _ImportValues; }
            set { _ImportValues = value; }
        }

        /// <summary>
        /// Converts ImportValues into an Dictionary.
        /// </summary>
        public Dictionary<String, Object> ImportValuesToExportOrPrint
        {
            get
            {
                // A new dictionary is built on every read. Changes made to the returned dictionary
                // do not flow back into ImportValues.
                Dictionary<String, Object> Values = new Dictionary<string, object>();

                if (ImportValues != null)
                {
                    foreach (BatchImportedValue Value in ImportValues)
                    {
                        // If two imported values share a Description, the first one wins and later
                        // duplicates are dropped silently. Without this check, Dictionary.Add
                        // would throw on the repeated key.
                        if (!Values.ContainsKey(Value.Description))
                        {
                            Values.Add(Value.Description, Value.Value);
                        }
                    }
                }

                return Values;
            }
        }

        /// <summary>
        /// Tracking Reply Constructor
        /// </summary>
        public TrackReply()
        {
            // Most reference members are initialised here so that FormattedString and the other
            // getters can dereference them without null checks. This only holds until a caller
            // assigns null through a public setter.
            this.Dimensions = new Dimensions();
            this.Weight = new Weight();
            this.Carrier = new Carrier();

            this.SignatureProofOfDelivery = new Document();
            this.BillOfLading = new Document();
            this.Invoice = new Document();

            this.Index = 0;
            this.DeliveryAttempts = 0;
            this.Notes = "";
            this.NickName = "";
            this.NotificationTypes = new AvailableNotificationTypes();
            this.SpecialHandling = "";
            // The package count defaults to one, stored as text, when the carrier reply does not
            // supply it.
            this.PackageCount = "1";
            // The type is fully qualified because the string property DeliveryLocation in this
            // class shadows the enum's name.
            DeliveryLocationType = PriraVik.BusinessObjects.Tracking.DeliveryLocation.OTHER;
            Delivered = false;
            OriginalIdentifier = "";
            TrackingNumber = "";
            Status = new StatusDetail();
            CarrrierCode = "";
            References = new References();
            AllScans = "";
            Scans = new ShipmentScans();
            ServiceType = "";
            DeliveryOptionEligiblity = new DelOptionsEligiblity();
            PackageType = "";
            UniqueIdentifier = "";
            Destination = new Location();
            ActualDeliveryAddress = new Location();
            Shipper = new Location();
            TotalDistanceTraveled = 0;
            ShipDate = null;
            ActualDeliveryDate = null;
            EstimatedDeliveryDate = null;
            SignBy = "";
            DeliveryLocation = "";
            Error = false;
            Message = "";
            DuplicateTrackingNumber = false;

            Sender = new Contact();
            Recipient = new Contact();

            ImportValues = new List<BatchImportedValue>();
        }
        

        #region Date String Formatting Properties
        /// <summary>
        /// Pickup Date String field
        /// MM.dd.yyyy HH:mm
        /// </summary>
        public String PickupDateString
        {
            get
            {
                if (PickupDate != null)
                {
                    return PickupDate.Value.ToString("MM.dd.yyyy HH:mm");
                }

                return "";
            }
        }

        /// <summary>
        /// Ship Date String field
        /// MM.dd.yyyy
        /// </summary>
        public String ShipDateString
        {
            get
            {
                if (ShipDate != null)
                    return ShipDate.Value.ToString("MM.dd.yyyy");
                return "";
            }
        }

        /// <summary>
        /// Actual Delivery Date String field
        /// MM.dd.yyyy HH:mm
        /// </summary>
        public String ActualDeliveredDateString
        {
            get
            {
                if (ActualDeliveryDate != null)
                    return ActualDeliveryDate.Value.ToString("MM.dd.yyyy HH:mm");
                return "";
            }
        }

        /// <summary>
        /// Estimated Delivery Date String field
        /// MM.dd.yyyy HH:mm
        /// </summary>
        public String EstimatedDeliveryDateString
        {
            get
            {
                if (EstimatedDeliveryDate != null)
                    return EstimatedDeliveryDate.Value.ToString("MM.dd.yyyy HH:mm");
                return "";
            }
        }
        #endregion

        /// <summary>
        /// Format track reply to suit formatting
        /// for text to export
        /// </summary>
        public string FormattedString 
        {
            get {
                string Result = "";

                // shipment number/status/signature/references
                Result = "Tracking Number: " + TrackingNumber + "\n";
                // This assumes Status is non-null. The constructor guarantees it, but a later null
                // assignment would throw here.
                Result = Result + "Status: " + Status.FormattedScan + "\n";
                // The "-U.S." suffix is stripped from the service name. ServiceType must not be
                // null here or Replace throws.
                Result = Result + "Service: " + ServiceType.Replace("-U.S.", "") + "\n";
                // Ship dates at or before 01.01.2007 00:00:01 are treated as unset or placeholder
                // values and left out of the export text. The same cutoff applies to the delivery
                // dates below.
                if (ShipDate != null && ShipDate > new DateTime(2007, 1, 1, 0, 0, 1))
                    Result = Result + "Ship Date: " + ShipDate.Value.ToString("MM.dd.yyyy") + "\n";
                if (ActualDeliveryDate != null && ActualDeliveryDate > new DateTime(2007, 1, 1, 0, 0, 1))
                {
                    // Uses a 12-hour clock. A time of exactly midnight, which formats as "12:00
                    // AM", is taken to mean the date carries no time, so only the date is printed.
                    // For example, 03.05.2015 00:00 prints as "03.05.2015".
                    String DateString = ActualDeliveryDate.Value.ToString("MM.dd.yyyy hh:mm tt");

                    if (DateString.EndsWith("12:00 AM"))
                        DateString = ActualDeliveryDate.Value.ToString("MM.dd.yyyy");

                    Result = Result + "Actual Delivery Date: " + DateString + "\n";
                }


                if (EstimatedDeliveryDate != null && EstimatedDeliveryDate > new DateTime(2007, 1, 1, 0, 0, 1))
                {
                    String DateString = EstimatedDeliveryDate.Value.ToString("MM.dd.yyyy hh:mm tt");

                    if (DateString.EndsWith("12:00 AM"))
                        DateString = EstimatedDeliveryDate.Value.ToString("MM.dd.yyyy");

                    Result = Result + "Estimated Delivery Date: " + DateString + "\n";
                }



                if (Shipper != null)
                    Result = Result + "From: " +
                        Shipper.City + ", " +
                        Shipper.State + "  " +
                        Shipper.PostalCode + " " +
                        Shipper.Country + "\n";

                if (Destination != null)
                    Result = Result + "To: " +
                        Destination.City + ", " +
                        Destination.State + "  " +
                        Destination.PostalCode + " " +
                        Destination.Country + "\n";

                if (Weight != null)
                    Result = Result + "Weight: " + Weight.ToString() + "\n";

                // Only an empty string suppresses the signature line. A null SignBy still prints
                // "Signature: " with nothing after it.
                if (SignBy != "")
                    Result = Result + "Signature: " + SignBy + "\n";
                
                // SignatureProofOfDelivery is dereferenced without a null check, unlike the
                // neighbouring members.
                if(SignatureProofOfDelivery.Available)
                    Result = Result + "Signatue Page Available: Yes\n";
                else
                    Result = Result + "Signatue Page Available: No\n";

                if (References != null)
                {
                    // Each reference contributes one line in the order the References collection
                    // provides.
                    foreach (TrackRefenece Reference in References.ShipmentIdentifiers)
                        Result = Result + Reference.FormattedString + "\n";
                }

                Result += "Shipment Events\n-----------------------------------------------------------\n";

                if (Scans != null)
                {
                    // Each scan line uses TrackScans.ToString, not FormattedScan.
                    foreach (TrackScans Scan in Scans.Scans)
                        Result = Result + Scan.ToString() + "\n";
                }

                return Result;
            }


        }
    }

    /// <summary>
    /// Track Request Class
    /// 11/14/14
    /// </summary>
    [Serializable]
    public class TrackRequest
    {
        /// <summary>
        /// Tracking identifier
        /// </summary>
        [Description("Tracking Number / Reference")]
        public String Identifier { get; set; }

        /// <summary>
        /// Type of tracking identifier
        /// </summary>
        [Description("Tracking Identifier")]
        public TrackingTypes IdentifierType { get; set; }

        /// <summary>
        /// Destination ZIP postal code
        /// </summary>
        [Description("Destination Zip")]
        public String DestinationZip { get; set; }

        /// <summary>
        /// Destination State
        /// </summary>
        [Description("Destination State")]
        public String DestinationState { get; set; }

        /// <summary>
        /// Destination Country
        /// </summary>
        [Description("Destination Country/Territory")]
        public String DestinationCountry { get; set; }

        /// <summary>
        /// Is the destination zip and the destination state an optional field?
        /// </summary>
        [Description("Destination Address Supplied")]
        public Boolean DestinationAddressSupplied { get; set; }

        /// <summary>
        /// Return Detail Scans
        /// </summary>
        [Description("Detail Scans (Return All Scans)")]
        public Boolean DetailScans { get; set; }
        
        /// <summary>
        /// Ship Date To Locate
        /// </summary>
        [Description("Ship Date")]
        public DateTime? ShipDate { get; set; }

        /// <summary>
        /// Ship Date Supplied option
        /// </summary>
        [Description("Ship Date Supplied")]
        public Boolean ShipDateSupplied { get; set; }

        /// <summary>
        /// Destination City
        /// </summary>
        [Description("Destination City")]
        public String DestinationCity { get; set; }

        /// <summary>
        /// Account number value for tracking from 
        /// another PriraVik Account
        /// </summary>
        [Description("Shipment Account")]
        public String ShipmentAccount { get; set; }

        /// <summary>
        /// Day Range Value
        /// </summary>
        [Description("Day Range")]
        public Int32 DayRange { get; set; }

        /// <summary>
        /// Unique Carrier Identifier Useful for Express Service
        /// </summary>
        [Description("Unique Identifier")]
        public String UniqueIdentifier { get; set; }

        /// <summary>
        /// 08.23.17
        /// For Multi-Piece Handling
        /// </summary>
        public String PagingToken { get; set; }

        /// <summary>
        /// Create Track Request
        /// </summary>
        public TrackRequest()
        {
            Identifier = "";
            IdentifierType = TrackingTypes.TRACKING_NUMBER_OR_DOORTAG;
            DestinationZip = "";
            DestinationState = "";
            DestinationCountry = "";
            DestinationAddressSupplied = false;
            DetailScans = false;
            ShipDate = null;
            ShipDateSupplied = false;
            DestinationCity = "";
            ShipmentAccount = "";
            // Defaults to a five-day search window when the caller does not set one.
            DayRange = 5;
            UniqueIdentifier = "";
            PagingToken = "";
        }
    }

    /// <summary>
    /// The shipment events (scans) 
    /// </summary>
    [Serializable]
    public class TrackScans
    {
        /// <summary>
        /// Event Occurence Date/time
        /// </summary>
        [Description("Occurrence Date and Time")]
        public DateTime? ScanDate { get; set; }

        /// <summary>
        /// Event Type
        /// </summary>
        [Description("Event Type")]
        public String EventType { get; set; }

        /// <summary>
        /// Event Desctipion
        /// </summary>
        [Description("Event Description")]
        public String EventDescription { get; set; }

        /// <summary>
        /// Status exception code, if any.
        /// </summary>
        [Description("Exception Code")]
        public String SatusExceptionCode { get; set; }

        /// <summary>
        /// Indicates if event reported an exception.
        /// </summary>
        [Description("Exception Scan")]
        public Boolean ExceptionScan { get; set; }

        /// <summary>
        /// Status exception description, if any.
        /// </summary>
        [Description("Exception Description")]
        public String StatusExceptionDescription { get; set; }

        /// <summary>
        /// Event Location
        /// </summary>
        [Description("Event Location")]
        public Location ScanLocation { get; set; }

        /// <summary>
        /// Event Location Type Field
        /// </summary>
        [Description("Event Location Description")]
        public LocationType LocationType { get; set; }

        /// <summary>
        /// Format Scan to This display
        /// </summary>
        [Description("Event Location Description")]
        public String FormattedScan
        {
            get
            {
                // Empty, whitespace-only, or "Not Available" descriptions produce an empty line,
                // even when a date or location is present.
                if (EventDescription == null ||
                    EventDescription.Trim() == "" ||
                    EventDescription.Trim() == "Not Available")
                    return "";

                String Result = "";
                if (ScanDate != null)
                    Result += ScanDate.Value.ToString("MM.dd.yyyy HH:mm ");
                Result = Result + EventDescription + " ";

                // Scan exception, if any
                if (ExceptionScan)
                {
                    // The exception description is appended in parentheses and may show as "()"
                    // when it is empty.
                    Result = Result + "(" + StatusExceptionDescription + ")";
                }

                if (ScanLocation != null)
                {
                    String LocationString = "";
                    if (ScanLocation.City != null && ScanLocation.City.Trim() != "")
                        LocationString = ScanLocation.City + ", ";

                    if (ScanLocation.State != null && ScanLocation.State.Trim() != "")
                        LocationString += ScanLocation.State + " ";

                    if (ScanLocation.PostalCode != null && ScanLocation.PostalCode.Trim() != "")
                        LocationString += ScanLocation.PostalCode + " ";

                    if (ScanLocation.CountryCode != null && ScanLocation.CountryCode.Trim() != "")
                        LocationString += ScanLocation.CountryCode + " ";

                    // Trim removes the trailing space left after the description before the colon
                    // is added. Each location part is included only when it is non-blank.
                    Result = Result.Trim() + ": " + LocationString;
                }

                return Result;

            }
        }

        #region Scan Date Value Extensions

        /// <summary>
        /// Occurence Day Of Week
        /// </summary>
        [Description("Occurrence Day Of Week")]
        public String OccuranceDayOfWeek        
        {
            get
            {
                if (ScanDate != null)
                {
                    return ScanDate.Value.DayOfWeek.ToString();
                }
                return "";
            }
        }

        /// <summary>
        /// Occurence Time
        /// </summary>
        [Description("Occurrence Day Time")]
        public String OccuranceTime
        {
            get
            {
                if (ScanDate != null)
                {
                    return ScanDate.Value.ToString("HH:mm");
                }
                return "";
            }
        }

        /// <summary>
        /// Occurence Time
        /// </summary>
        [Description("Occurrence Date")]
        public String OccuranceDate
        {
            get
            {
                if (ScanDate != null)
                {
                    return ScanDate.Value.ToString("MM/dd/yyyy");
                }
                return "";
            }
        }
        #endregion

        /// <summary>
        /// Track Scans
        /// </summary>
        public TrackScans()
        {
            ScanDate = null;
            EventType = "";
            EventDescription = "";
            SatusExceptionCode = "";
            StatusExceptionDescription = "";
            ScanLocation = new Location();
            LocationType = LocationType.Unknown;
            ExceptionScan = false;
        }

        /// <summary>
        /// City/State/postal code
        /// of scan
        /// </summary>
        public String Location
        {
            get
            {
                // ScanLocation is dereferenced directly. It is set in the constructor, but a null
                // assignment would throw here.
                String Return = ScanLocation.City + ", " + ScanLocation.State + " " + ScanLocation.PostalCode + " " + ScanLocation.CountryCode;

                // When every location part is empty or null, the text collapses to "," plus
                // spaces, which is reported as no location.
                if (Return.Trim() == ",")
                    return "";
                return Return;
            }
        }

        public override string ToString()
        {
            String Result = "";
            if (ScanDate != null)
            {
                // A time of exactly midnight is treated as date-only. The spaces in the date-only
                // format pad the text so that event descriptions stay aligned with timed entries.
                if (ScanDate.Value.Hour == 0 && ScanDate.Value.Minute == 0)
                {
                    Result = ScanDate.Value.ToString("MM.dd.yyyy         ") + "  ";
                }
                else
                {
                    // "HH" is a 24-hour hour, so the "tt" designator is redundant. For example,
                    // 14:30 prints as "14:30 PM".
                    Result = ScanDate.Value.ToString("MM.dd.yyyy HH:mm tt") + "  ";
                }
            }
            else
            {
                // Scans without a date get a marker so the export line still starts with a date
                // column.
                Result = " `NO DATE`  ";
            }

            Result = Result + EventDescription + ":  ";

            Result = Result + this.Location;
            return Result;
        }
    }

    /// <summary>
    /// Weight Object
    /// </summary>
    [Serializable]
    public class Weight
    {
        /// <summary>
        /// Wieght Amount
        /// </summary>
        [Description("Amount")]
        public Decimal Amount { get; set; }

        /// <summary>
        /// Units
        /// </summary>
        [Description("Units")]
        public WeightUnits Units { get; set; }

        /// <summary>
        /// Weight Constructor
        /// </summary>
        public Weight()
        {
            this.Amount = 0;
            // Kilograms are the default unit until the reply supplies another one.
            this.Units = WeightUnits.kg;
        }

        /// <summary>
        /// Inherited
        /// </summary>
        public override string ToString()
        {
            // Zero or negative weights are treated as unknown and print as nothing, so
            // FormattedString emits "Weight: " with no value.
            if (Amount <= 0)
            {
                return "";
            }

            // Always two decimals followed by the unit name and a period, for example 2.5 kg
            // becomes "2.50 kg.".
            return Amount.ToString("0.00") + " " + Units.MemberName() + ".";
        }
    }
}
