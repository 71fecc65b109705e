/*
 * Gathers what is needed to upload one scan: the device and employee, the tracking number, the
 * airbill time and type, the location codes, and one slot per scan kind. The constructor fills
 * each scan slot with a new object whose own constructor presets its track codes. A caller
 * therefore only sets the fields of the scan it sends and never meets a null slot. TrackCityZip,
 * TrackCountryCode and LoggingPath are not set there and stay null, and LogEnabled stays false.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    [Serializable]
    public class UploadScanRequest
    {
        /// <summary>
        /// This is a mandatory field
        /// </summary>
        [Description("Device ID")]
        public string DeviceID { get; set; }

        /// <summary>
        /// This is a mandatory field
        /// </summary>
        [Description("Employee Number")]
        public string EmployeeID { get; set; }

        /// <summary>
        /// This is a mandatory field.
        /// </summary>
        [Description("Tracking Number")]
        public TrackingNumber TrackingNumber { get; set; }

        /// <summary>
        /// This is a mandatory field
        /// </summary>
        [Description("Airbill Time")]
        public DateTime AirbillTime { get; set; }

        /// <summary>
        /// This is a mandatory field
        /// </summary>
        [Description("Airbill Type Code")]
        public string AirbillType { get; set; }

        /// <summary>
        /// This is a mandatory field
        /// </summary>
        [Description("Location Postal Code")]
        public string TrackCityZip { get; set; }

        /// <summary>
        /// This is a mandatory field
        /// </summary>
        [Description("Country Code")]
        public string TrackCountryCode { get; set; }

        /// <summary>
        /// This is a mandatory field
        /// </summary>
        [Description("Tracking Location Code")]
        public string TrackingLocationCode { get; set; }

        /// <summary>
        /// This is REX 82 scan info
        /// </summary>
        [Description("REX 82 Scan")]
        public Rex82 Rex82Scan { get; set; }

        /// <summary>
        /// This is REX 83 scan info
        /// </summary>
        [Description("REX 83 Scan")]
        public Rex83 Rex83Scan { get; set; }

        /// <summary>
        /// This is Comment scan info
        /// </summary>
        [Description("Comment Scan")]
        public COMMScan CommentScan1 { get; set; }

        /// <summary>
        /// This is HAL scan info
        /// </summary>
        [Description("HAL Scan")]
        public HAL HALScan { get; set; }

        /// <summary>
        /// This is SOP scan info
        /// </summary>
        [Description("SOP Scan")]
        public SOP SOPScan { get; set; }

        /// <summary>
        /// This is VAN scan info
        /// </summary>
        [Description("VAN Scan")]
        public VAN VanScan { get; set; }


        /// <summary>
        /// Created in the constructor with PUP's own defaults, like the other scan slots below.
        /// </summary>
        [Description("PUP Scan")]
        public PUP PupScan { get; set; }

        [Description("PUX23 Scan")]
        public PUX23 PUX23 { get; set; }

        [Description("PUX26 Scan")]
        public PUX26 PUX26 { get; set; }

        [Description("PUX46 Scan")]
        public PUX46 PUX46 { get; set; }

        [Description("Sip Scan")]
        public SIP SipScan { get; set; }

        /// <summary>
        /// Its Stat14 starts with empty return fields and a return status of NONE.
        /// </summary>
        [Description("STAT14 Scan")]
        public Stat14 STAT14Scan { get; set; }

        [Description("STAT55 Scan")]
        public Stat55 STAT55Scan { get; set; }

        [Description("STAT56 Scan")]
        public Stat56 STAT56Scan { get; set; }

        [Description("STAT65 Scan")]
        public Stat65 STAT65Scan { get; set; }

        [Description("STAT67 Scan")]
        public Stat67 STAT67Scan { get; set; }

        [Description("STAT71 Scan")]
        public Stat71 STAT71Scan { get; set; }

        [Description("STAT72 Scan")]
        public Stat72 STAT72Scan { get; set; }

        [Description("POD Scan")]
        public POD PODScan { get; set; }

        [Description("STAT66 Scan")]
        public Stat66 Stat66Scan { get; set; }

        [Description("STAT44 Scan")]
        public Stat44 Stat44Scan { get; set; }

        [Description("STAT41 Scan")]
        public Stat41 Stat41Scan { get; set; }

        [Description("STAT37 Scan")]
        public Stat37 Stat37Scan { get; set; }

        [Description("STAT34 Scan")]
        public Stat34 Stat34Scan { get; set; }

        [Description("STAT33 Scan")]
        public Stat33 Stat33Scan { get; set; }

        [Description("STAT32 Scan")]
        public Stat32 Stat32Scan { get; set; }

        [Description("STAT31 Scan")]
        public Stat31 Stat31Scan { get; set; }

        [Description("STAT22 Scan")]
        public Stat22 Stat22Scan { get; set; }

        [Description("STAT20 Scan")]
        public Stat20 Stat20Scan { get; set; }

        [Description("STAT19 Scan")]
        public Stat19 Stat19Scan { get; set; }

        [Description("STAT18 Scan")]
        public Stat18 Stat18Scan { get; set; }

        [Description("DEX07 Scan")]
        public DEX07 Dex07Scan { get; set; }

        [Description("DEX08 Scan")]
        public DEX08 Dex08Scan { get; set; }

        [Description("DEX17 Scan")]
        public DEX17 Dex17Scan { get; set; }

        /// <summary>
        /// Its Stat68 starts with an empty special handling list, ready for additions.
        /// </summary>
        [Description("STAT68 Scan")]
        public Stat68 STAT68Scan { get; set; }

        [Description("STAT50 Scan")]
        public Stat50 Stat50Scan { get; set; }

        [Description("STAT53 Scan")]
        public Stat53 Stat53Scan { get; set; }

        [Description("STAT57 Scan")]
        public Stat57 Stat57Scan { get; set; }

        [Description("STAT63 Scan")]
        public Stat63 Stat63Scan { get; set; }

        [Description("STAT73 Scan")]
        public Stat73 Stat73Scan { get; set; }

        [Description("STAT74 Scan")]
        public Stat74 Stat74Scan { get; set; }

        /// <summary>
        /// Unlike the slots above, these two carry no Description attribute.
        /// </summary>
        public DEX01 DEX01Scan { get; set; }

        public DEX03 DEX03Scan { get; set; }

        /// <summary>
        /// Temparorily used  for the log in the file system
        /// This property not used by the Priravik,should be used internally
        /// </summary>
        public bool LogEnabled { get; set; }

        /// <summary>
        /// Temparorily used  for the log in the file system
        /// This property not used by the Priravik,should be used internally
        /// </summary>
        public string LoggingPath { get; set; }

        /// <summary>
        /// Runs each scan constructor per request, so each request owns its own scan objects, and
        /// changing one never touches another request's scans.
        /// </summary>
        public UploadScanRequest()
        {
            // Identifiers start empty rather than null. The location postal and country codes are
            // not set here.
            DeviceID = "";
            EmployeeID = "";
            TrackingLocationCode = "";
            TrackingNumber = new TrackingNumber();
            // Uses local time at construction, not at upload, so a request built early and sent
            // later carries the earlier time unless it is overwritten.
            AirbillTime = DateTime.Now;
            AirbillType = "1"; //Drop Off
            // Its PackageDimensions stays null, so ComputedDimensionalWeight can only be read
            // after dimensions are assigned.
            Rex82Scan = new Rex82(); 
            Rex83Scan = new Rex83(); 
            CommentScan1 = new COMMScan();
            SOPScan = new SOP();
            VanScan = new VAN();
            PupScan = new PUP();
            PODScan = new POD();

            // Each status scan inherits TrackType "07" from StatBase and sets its own exception
            // type, for example "55" for Stat55.
            STAT14Scan = new Stat14();
            STAT55Scan = new Stat55();
            STAT56Scan = new Stat56();
            STAT65Scan = new Stat65();
            STAT67Scan = new Stat67();
            STAT71Scan = new Stat71();
            STAT72Scan = new Stat72();

            STAT68Scan = new Stat68();
            Stat66Scan = new Stat66();
            Stat44Scan = new Stat44();
            Stat41Scan = new Stat41();
            Stat37Scan = new Stat37();
            Stat34Scan = new Stat34();
            Stat33Scan = new Stat33();
            Stat32Scan = new Stat32();
            Stat31Scan = new Stat31();
            Stat22Scan = new Stat22();
            Stat20Scan = new Stat20();
            Stat19Scan = new Stat19();
            Stat18Scan = new Stat18();
            // Each scan constructor only touches its own object, so the order of these assignments
            // does not matter.
            Dex07Scan = new DEX07();
            Dex08Scan = new DEX08();
            Dex17Scan = new DEX17();
            HALScan = new HAL();
            PUX23 = new PUX23();
            PUX26 = new PUX26();
            PUX46 = new PUX46();
            SipScan = new SIP();
            DEX01Scan = new DEX01();
            DEX03Scan = new DEX03();

            Stat50Scan = new Stat50();
            Stat53Scan = new Stat53();
            Stat57Scan = new Stat57();
            Stat63Scan = new Stat63();
            STAT65Scan = new Stat65();
            Stat73Scan = new Stat73();
            Stat74Scan = new Stat74();
        }
    }
}
