namespace PriraVik.Beacon.BusinessObjects
{
    using System.ComponentModel;
    
    /// <summary>
    /// define all severity types for Success, warning....
    /// </summary>
    public enum SeverityType
    {
        /// <summary>
        /// Zero is what an unassigned SeverityType field holds, so an unset severity reads as None.
        /// </summary>
        [Description(@"None")]
        NONE = 0,

        [Description(@"Error")]
        ERROR = 5,

        [Description(@"Failure")]
        FAILURE = 10,

        [Description(@"Note")]
        NOTE = 15,

        [Description(@"Success")]
        SUCCESS = 20,

        [Description(@"Warning")]
        WARNING = 25,
        // Names that the Beacon GUI (041) uses; one written "= Member" stands for that member.
        Error = ERROR,
    }

    /// <summary>
    /// define the scantype which used in database.
    /// </summary>
    public enum ScanType
    {
        /// <summary>
        /// The database keeps these numbers, so never renumber members and add new scan kinds after
        /// 15. Each label comes from Description, apart from the member name.
        /// </summary>
        [Description(@"REX83 (DIM)")]
        REX83 = 0,

        [Description(@"REX83 (WGT)")]
        REX82 = 1,

        [Description(@"SIP")]
        SIP = 2,

        [Description(@"SOP")]
        SOP = 3,

        [Description(@"VAN")]
        VAN = 4,

        [Description(@"STAT14")]
        STAT14 = 5,

        [Description(@"STAT55")]
        STAT55 = 6,

        [Description(@"STAT56")]
        STAT56 = 7,

        [Description(@"STAT65")]
        STAT65 = 8,

        [Description(@"STAT67")]
        STAT67 = 9,

        [Description(@"STAT71")]
        STAT71 = 10,

        [Description(@"STAT72")]
        STAT72 = 11,

        [Description(@"STAT68")]
        STAT68 = 12,

        [Description(@"PUX46")]
        PUX46 = 13,

        [Description(@"PUX23")]
        PUX23 = 14,

        [Description(@"PUX26")]
        PUX26 = 15,
    }

    /// <summary>
    /// define the operations for a shipment
    /// </summary>
    public enum ShipmentAddMethod
    {
        /// <summary>
        /// This is the default status. Select one of the options.
        /// </summary>
        [Description(@"Select")]
        NONE = 5,

        /// <summary>
        /// read the weight data from scale.
        /// </summary>
        [Description(@"Read Scale")]
        Scale = 10,

        /// <summary>
        /// manually input values.
        /// </summary>
        [Description(@"Manual Entry")]
        Manual = 20,

        /// <summary>
        /// Import data with PUX file.
        /// </summary>
        [Description(@"Import File")]
        File = 25,
        // Names that the Beacon GUI (041) uses; one written "= Member" stands for that member.
        None = NONE,
        Scanned = 30,
        [Description(@"Import File")]
        Imported = File,
        ManuallyEnterTracking = 40,
        ManuallyEnterProductIndex = 45,
        FDMS = 50,
        LoadFromFile = File,
        ScaleDimensionEntry = Scale,
    }

    /// <summary>
    /// define the stat14codes
    /// </summary>
    public enum Stat14Codes
    {
        /// <summary>
        /// Zero is the default for an unset field and carries the Select prompt, not a real reason.
        /// </summary>
        [Description(@"Select")]
        NONE = 0,

        [Description(@"Return")]
        RETURN = 1,

        [Description(@"Overgoods")]
        OVERGOODS = 2,

        [Description(@"Security")]
        SECURITY = 3,

        [Description(@"Destroyed")]
        DESTORYED = 4,

        [Description(@"Inspection / Return")]
        INSPECTION = 5,
        // Names that the Beacon GUI (041) uses; one written "= Member" stands for that member.
        Currently_AtWork = 6,
        Returning_Valid = 7,
    }

    /// <summary>
    /// Delivery-day choice for a VAN scan; AutoSelect leaves the day to the system.
    /// </summary>
    public enum VanScanDeliveryDayType
    {
        /// <summary>
        /// Zero is the unset default and shows as the Select prompt.
        /// </summary>
        [Description(@"Select")]
        NONE = 0,

        /// <summary>
        /// system define
        /// </summary>
        [Description(@"Auto Select")]
        AutoSelect = 5,

        /// <summary>
        /// weekday
        /// </summary>
        [Description(@"Weekday")]
        Weekday = 10,

        /// <summary>
        /// Saturday
        /// </summary>
        [Description(@"Saturday")]
        Saturday = 15,
        // Names that the Beacon GUI (041) uses; one written "= Member" stands for that member.
        None = NONE,
        D = NONE,
        Today = 20,
    }
}
