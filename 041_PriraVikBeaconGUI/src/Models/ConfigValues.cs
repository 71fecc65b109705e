/*
 * Holds the Beacon GUI's scan and station configuration as a single bindable model. Each property
 * stores a value and raises a change notification. Computed flags such as STAT, PUX, POD and the
 * DEX visibility properties are re-raised by the setters they read, so bound controls refresh
 * together. Load builds the chargeable-code list, resets everything through Clear, fetches sender
 * names, then reads each value from machine-level BeaconSettings keyed by the machine name. Save
 * reloads the same settings, writes every value back as a string and persists them. Save walks
 * ChargeableCodes, which only Load creates, so Load has to run on the instance first.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.BusinessObjects.Enums;
using static PriraVik.BusinessObjects.EnumNames;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Logging;
using PriraVik.Client.Infrastructure.Settings;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PriraVik.Beacon.GUI.Models
{
    /// <summary>
    /// Serializable model built on BaseModel, whose OnPropertyChanged every setter calls. Many
    /// setters pass GetCurrentMethod().Name.Substring(4) as the property name. Inside a property
    /// setter the running method is named "set_" plus the property name, so dropping four
    /// characters leaves the name: "set_SIPRoute" becomes "SIPRoute". The trick only works while
    /// the call sits directly in the setter body; moving it into a helper would produce the
    /// helper's name instead.
    /// </summary>
    [Serializable]
    public class ConfigValues : BaseModel
    {
        #region Private Declarations

        /// <summary>
        /// Each Scan_ flag below switches one default scan type on or off. The flags that feed STAT
        /// are the ones listed in that property's getter. Each of their setters raises "STAT"
        /// besides its own name.
        /// </summary>
        private bool _SaveAfterTab;
        private ShipmentAddMethod _EntryType;
        private bool _ScanGunEnabled;
        private bool _Scan_DefualtSTAT66Scan;
        private bool _Scan_DefualtSTAT44Scan;
        private bool _Scan_DefualtSTAT41Scan;
        private bool _Scan_DefualtSTAT37Scan;
        private bool _Scan_DefualtSTAT34Scan;
        private bool _Scan_DefualtSTAT33Scan;
        private bool _Scan_DefualtSTAT32Scan;
        private bool _Scan_DefualtSTAT31Scan;
        private bool _Scan_DefualtSTAT22Scan;
        private bool _Scan_DefualtSTAT20Scan;
        private bool _Scan_DefualtSTAT19Scan;
        private bool _Scan_DefualtSTAT18Scan;
        private bool _Scan_Defualt_STAT14;
        private bool _Scan_Defualt_STAT55;
        private bool _Scan_Defualt_STAT56;
        private bool _Scan_Defualt_STAT65;
        private bool _Scan_Defualt_STAT67;
        private bool _Scan_Defualt_STAT71;
        private bool _Scan_Defualt_STAT72;
        private bool _Scan_Defualt_STAT68;
        private bool _Scan_Defualt_PUX46;
        private bool _Scan_Defualt_PUX23;
        /// <summary>
        /// Free-text comment for STAT scans. Load reads it from settings and Save writes it back,
        /// and its setter also raises "STAT".
        /// </summary>
        private string _Scan_STAT_Comment;
        private string _Scan_STAT_ReturnTrackingNumber;

        /// <summary>
        /// ExtraHours starts at 0. Neither the constructor nor Clear assigns it afterwards.
        /// </summary>
        private int _ExtraHours = 0;

        /// <summary>
        /// Clear sets MaxThreads to 5. Load then replaces it with the stored thread count read
        /// through ValueInt.
        /// </summary>
        private int _MaxThreads;
        private string _LocationID;
        private string _ClientID;
        private bool _TransactionLogging;
        /// <summary>
        /// Clear points this at a BeaconLog folder under the user's personal folder. Load replaces
        /// it with the stored path, or with a fixed default when that is null or empty. After Load
        /// and Save it always ends with a backslash.
        /// </summary>
        private string _TransacationLoggingPath;
        private string _Comment;

        private bool _Scan_Default_PUP;
        private bool _Scan_Default_SIP;
        private bool _Scan_Default_SOP;
        private bool _Scan_Default_VAN;
        private bool _Scan_Default_COM;
        private bool _Scan_Default_Rex82;
        private bool _Scan_Default_Rex83;
        /// <summary>
        /// Read through the VanType setter, which also decides DayCodeVisible.
        /// </summary>
        private VanScanDeliveryDayType _VanType;

        /// <summary>
        /// Clear sets 3. Load replaces a stored value of 0 with 5, so after Load the window is
        /// never 0.
        /// </summary>
        private int _DBPurgeWindow;

        private string _DataSourcePath;
        private string _CountryCode;
        private WeightType _WeightUnits;
        private DimensionMeasurementType _DimUnits;
        private string _EmployeeID;
        private string _VanRouteNumber;
        private string _AirBillType;
        private string _Sender;
        private string _FileParserType;
        private string _ScaleParserType;
        private string _SIPRoute;
        private string _SOPRoute;
        /// <summary>
        /// Clear sets this to Stat14Codes.Currently_AtWork. Load and Save do not touch it.
        /// </summary>
        private Stat14Codes _Scan_STAT_Stat14ReturnStatus;
        private bool _DEX7;
        private bool _DEX8;
        private bool _DEX17;
        private bool _Dex01;
        private bool _Dex03;
        private bool _CustomScanDate;
        private bool _Scan_Default_HAL;
        private bool _PackagesRouted;
        private string _StationPostalCode;
        private string _RefusedReason;
        private string _DeliveryRouteNumber;
        /// <summary>
        /// DeliveryLocationCode and PODDeliveryLocationCode are read by casting ValueEnum. Each
        /// falls back to FrontDoor when that read throws.
        /// </summary>
        private DexDeliveryLocation _DeliveryLocationCode;
        private DexDeliveryLocation _PODDeliveryLocationCode;
        private string _HALPhoneNumber;
        /// <summary>
        /// Holds a month-and-day string in "MMdd" form. The constructor sets it once from the
        /// current date.
        /// </summary>
        private string _DeliveryDate;
        private bool _Stat68RoutedFlag;
        private string _HALPostalCode;
        private string _HALShipperNameNumber;
        private string _HALComment;
        private string _HALRecipient;
        /// <summary>
        /// Starts as NameType.HouseAccount. Clear leaves it unchanged.
        /// </summary>
        private NameType _HALRecipientType = NameType.HouseAccount;

        /// <summary>
        /// Nullable, but the constructor sets it to the current local time, so a fresh instance
        /// never holds null here.
        /// </summary>
        private DateTime? _ScanApplyTime;
        private bool _Scan_DefualtSTAT50Scan;
        private bool _Scan_DefualtSTAT53Scan;
        private bool _Scan_DefualtSTAT57Scan;
        private bool _Scan_DefualtSTAT63Scan;
        private bool _Scan_DefualtSTAT73Scan;
        private bool _Scan_DefualtSTAT74Scan;
        private string _PODRouteNumber;

        private string _Scan_STAT_ReturnName;

        private bool _Scan_Default_POD;

        private bool _Scan_Default_PODEDR;
        /// <summary>
        /// Backing store for Scan_Default_PUX26. The property reads and writes this field.
        /// </summary>
        public bool _Scan_Defualt_PUX26;
        private string _Pux46DropBoxNumber;
        private string _PupRouteNumber;
        private string _PupDispatchNumber;
        /// <summary>
        /// Starts as ShippingLocation and Clear sets the same value. When the stored pickup type
        /// cannot be read, Load falls back to ClinetLocation instead.
        /// </summary>
        private PickupStopType _PupStopType = PickupStopType.ShippingLocation;

        /// <summary>
        /// Stays null until Load creates it. Clear only deselects entries when the collection
        /// already exists.
        /// </summary>
        private ObservableCollection<ChargeableCode> _ChargeableCodes;

        /// <summary>
        /// Backs DEXRecipientAddress, which Load and Save use for the recipient-address setting.
        /// DexRecipientAddress further down has its own separate field.
        /// </summary>
        private string _DEXRecipientAddress;

        private string _DexPackagePlacement;
        private string _DexReleaseNameOrNumber;
        private string _DexRecipientAddress;
        private string _DexShipperName;
        private string _DexRecipientPostalCode;
        private string _DexComments;
        private bool _DexSignedFlag;

        private string _DEXRecipientName;
        /// <summary>
        /// Holds a "MMdd" string. Load ends by setting it to the next weekday.
        /// </summary>
        private string _FutureDeliveryDate;
        private string _DEXReattemptTime;
        private string _PUXComment;

        #endregion Private Declarations

        /// <summary>
        /// Besides its own notification, the setter calls DexVis. DEX, DEXAddress,
        /// DEXRecipientNameVisible and DEXShipperNameVisible all read this flag and have no setters
        /// of their own.
        /// </summary>
        public bool DEX03
        {
            get { return _Dex03; }
            set
            {
                _Dex03 = value;
                OnPropertyChanged(nameof(DEX03));
                DexVis();
            }
        }

        /// <summary>
        /// Feeds DEX and DEXRecipientNameVisible, so the setter calls DexVis to refresh them.
        /// </summary>
        public bool DEX01
        {
            get { return _Dex01; }
            set
            {
                _Dex01 = value;
                OnPropertyChanged(nameof(DEX01));
                DexVis();
            }
        }

        /// <summary>
        /// Load reads this from settings through ValueBool and Save writes it back as "True" or
        /// "False".
        /// </summary>
        public bool CustomScanDate
        {
            get
            {
                return _CustomScanDate;
            }
            set
            {
                _CustomScanDate = value;
                OnPropertyChanged(nameof(CustomScanDate));
            }
        }

        /// <summary>
        /// Load reads this flag from the HAL scan setting and Save writes it back.
        /// </summary>
        public bool Scan_Default_HAL
        {
            get
            {
                return _Scan_Default_HAL;
            }
            set
            {
                _Scan_Default_HAL = value;
                OnPropertyChanged(nameof(Scan_Default_HAL));
            }
        }

        /// <summary>
        /// Reflection gives "ExtraHours" here, because this runs inside "set_ExtraHours".
        /// </summary>
        public int ExtraHours
        {
            get { return _ExtraHours; }
            set
            {
                _ExtraHours = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// The constructor sets this to true. Clear leaves it as it is.
        /// </summary>
        public bool PackagesRouted
        {
            get { return _PackagesRouted; }
            set { _PackagesRouted = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Load reads the station postal code as a plain string, and Save writes it back unchanged,
        /// null included.
        /// </summary>
        public string StationPostalCode
        {
            get { return _StationPostalCode; }
            set { _StationPostalCode = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public string RefusedReason
        {
            get { return _RefusedReason; }
            set { _RefusedReason = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// The constructor and Clear both set this to an empty string, and Load then overwrites it
        /// from settings.
        /// </summary>
        public string DeliveryRouteNumber
        {
            get { return _DeliveryRouteNumber; }
            set { _DeliveryRouteNumber = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public DexDeliveryLocation DeliveryLocationCode
        {
            get { return _DeliveryLocationCode; }
            set { _DeliveryLocationCode = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public DexDeliveryLocation PODDeliveryLocationCode
        {
            get { return _PODDeliveryLocationCode; }
            set { _PODDeliveryLocationCode = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public string HALPhoneNumber
        {
            get { return _HALPhoneNumber; }
            set { _HALPhoneNumber = value; OnPropertyChanged(nameof(HALPhoneNumber)); }
        }

        public string DeliveryDate
        {
            get { return _DeliveryDate; }
            set { _DeliveryDate = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public bool Stat68RoutedFlag
        {
            get { return _Stat68RoutedFlag; }
            set { _Stat68RoutedFlag = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public string HALPostalCode
        {
            get { return _HALPostalCode; }
            set { _HALPostalCode = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Trims and caps the value at 25 characters before storing. For example, "  Ann Smith  "
        /// is stored as "Ann Smith", and a 40-character name keeps only its first 25 characters.
        /// </summary>
        public string HALRecipient
        {
            get { return _HALRecipient; }
            set
            {
                // Null and empty values skip trimming and are stored as given, so the field can
                // still hold null.
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                    if (value.Length > 25)
                        value = value.Substring(0, 25);
                }
                _HALRecipient = value; OnPropertyChanged(nameof(HALRecipient));
            }
        }

        public NameType HALRecipientType
        {
            get { return _HALRecipientType; }
            set
            {
                _HALRecipientType = value;
                OnPropertyChanged(nameof(HALRecipientType));
            }
        }

        /// <summary>
        /// Same shaping as HALRecipient, but the cap is 30 characters: a 35-character value keeps
        /// its first 30 after trimming.
        /// </summary>
        public string HALShipperNameNumber
        {
            get { return _HALShipperNameNumber; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Trim();
                    if (value.Length > 30)
                        value = value.Substring(0, 30);
                }
                _HALShipperNameNumber = value;
                OnPropertyChanged(nameof(HALShipperNameNumber));
            }
        }

        public string HALComment
        {
            get { return _HALComment; }
            set { _HALComment = value; OnPropertyChanged(nameof(HALComment)); }
        }

        /// <summary>
        /// The constructor sets it to the current time. The setter raises the literal name
        /// "ScanApplyTime" rather than using reflection.
        /// </summary>
        public DateTime? ScanApplyTime
        {
            get { return _ScanApplyTime; }
            set
            {
                _ScanApplyTime = value;
                OnPropertyChanged("ScanApplyTime");
            }
        }

        /// <summary>
        /// Read by all five computed DEX properties, so the setter calls DexVis after its own
        /// notification.
        /// </summary>
        public bool DEX17
        {
            get { return _DEX17; }
            set { _DEX17 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); DexVis(); }
        }

        /// <summary>
        /// True when DEX17 or DEX08 is set. For example, DEX08 alone gives true, while DEX01 alone
        /// gives false.
        /// </summary>
        public bool DEX_TIME
        {
            get { if (DEX17 || DEX08) return true; else return false; }
        }

        /// <summary>
        /// True when DEX17 or DEX03 is set, the same condition as DEXAddress.
        /// </summary>
        public bool DEXShipperNameVisible
        {
            get { if (DEX17 || DEX03) return true; else return false; }
        }

        /// <summary>
        /// The computed DEX properties have no setters, so this raises each of their names by hand.
        /// The DEX01, DEX03, DEX07, DEX08 and DEX17 setters call it so bound visibility refreshes.
        /// A new computed DEX property needs its name added here.
        /// </summary>
        private void DexVis()
        {
            OnPropertyChanged("DEX");
            OnPropertyChanged("DEX_TIME");
            OnPropertyChanged("DEXAddress");
            OnPropertyChanged("DEXRecipientNameVisible");
            OnPropertyChanged("DEXShipperNameVisible");
            OnPropertyChanged("DEX_TIME");
        }

        /// <summary>
        /// True when DEX17, DEX03 or DEX01 is set. DEX01 alone gives true here, but false for
        /// DEXAddress and DEXShipperNameVisible.
        /// </summary>
        public bool DEXRecipientNameVisible
        {
            get { if (DEX17 || DEX03 || DEX01) return true; else return false; }
        }

        /// <summary>
        /// Feeds DEX and DEX_TIME, so its setter calls DexVis.
        /// </summary>
        public bool DEX08
        {
            get { return _DEX8; }
            set { _DEX8 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); DexVis(); }
        }

        /// <summary>
        /// Only DEX reads this flag. The setter still calls DexVis, which refreshes every computed
        /// DEX name.
        /// </summary>
        public bool DEX07
        {
            get { return _DEX7; }
            set { _DEX7 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); DexVis(); }
        }

        /// <summary>
        /// True when any of the five DEX flags is set, and false only when all five are clear.
        /// </summary>
        public bool DEX
        {
            get { if (DEX07 || DEX08 || DEX17 || DEX01 || DEX03) return true; else return false; }
        }

        /// <summary>
        /// True when DEX17 or DEX03 is set.
        /// </summary>
        public bool DEXAddress
        {
            get { if (DEX17 || DEX03) return true; else return false; }
        }

        /// <summary>
        /// Load reads this from the scan-gun setting; Clear sets it to false.
        /// </summary>
        public bool ScanGunEnabled
        {
            get { return _ScanGunEnabled; }
            set { _ScanGunEnabled = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Like every STAT flag setter, this raises its own name and then "STAT", whose getter
        /// reads this flag.
        /// </summary>
        public bool Scan_DefualtSTAT18Scan
        {
            get { return _Scan_DefualtSTAT18Scan; }
            set { _Scan_DefualtSTAT18Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT19Scan
        {
            get { return _Scan_DefualtSTAT19Scan; }
            set { _Scan_DefualtSTAT19Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT20Scan
        {
            get { return _Scan_DefualtSTAT20Scan; }
            set { _Scan_DefualtSTAT20Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT22Scan
        {
            get { return _Scan_DefualtSTAT22Scan; }
            set { _Scan_DefualtSTAT22Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT31Scan
        {
            get { return _Scan_DefualtSTAT31Scan; }
            set { _Scan_DefualtSTAT31Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT32Scan
        {
            get { return _Scan_DefualtSTAT32Scan; }
            set { _Scan_DefualtSTAT32Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT33Scan
        {
            get { return _Scan_DefualtSTAT33Scan; }
            set { _Scan_DefualtSTAT33Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT34Scan
        {
            get { return _Scan_DefualtSTAT34Scan; }
            set { _Scan_DefualtSTAT34Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT37Scan
        {
            get { return _Scan_DefualtSTAT37Scan; }
            set { _Scan_DefualtSTAT37Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT41Scan
        {
            get { return _Scan_DefualtSTAT41Scan; }
            set { _Scan_DefualtSTAT41Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        /// <summary>
        /// Raises the literal property name instead of the reflected one; the notification is the
        /// same. These newer STAT flags follow that form.
        /// </summary>
        public bool Scan_DefualtSTAT74Scan
        {
            get { return _Scan_DefualtSTAT74Scan; }
            set { _Scan_DefualtSTAT74Scan = value; OnPropertyChanged("Scan_DefualtSTAT74Scan"); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT73Scan
        {
            get { return _Scan_DefualtSTAT73Scan; }
            set { _Scan_DefualtSTAT73Scan = value; OnPropertyChanged("Scan_DefualtSTAT73Scan"); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT63Scan
        {
            get { return _Scan_DefualtSTAT63Scan; }
            set { _Scan_DefualtSTAT63Scan = value; OnPropertyChanged("Scan_DefualtSTAT63Scan"); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT57Scan
        {
            get { return _Scan_DefualtSTAT57Scan; }
            set { _Scan_DefualtSTAT57Scan = value; OnPropertyChanged("Scan_DefualtSTAT57Scan"); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT53Scan
        {
            get { return _Scan_DefualtSTAT53Scan; }
            set { _Scan_DefualtSTAT53Scan = value; OnPropertyChanged("Scan_DefualtSTAT53Scan"); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT50Scan
        {
            get { return _Scan_DefualtSTAT50Scan; }
            set { _Scan_DefualtSTAT50Scan = value; OnPropertyChanged("Scan_DefualtSTAT50Scan"); OnPropertyChanged("STAT"); }
        }

        public bool Scan_DefualtSTAT44Scan
        {
            get { return _Scan_DefualtSTAT44Scan; }
            set { _Scan_DefualtSTAT44Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        /// <summary>
        /// Load assigns this flag's backing field directly, bypassing this setter.
        /// </summary>
        public bool Scan_DefualtSTAT66Scan
        {
            get { return _Scan_DefualtSTAT66Scan; }
            set { _Scan_DefualtSTAT66Scan = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        /// <summary>
        /// Neither the constructor nor Clear sets this value.
        /// </summary>
        public string PODRouteNumber
        {
            get { return _PODRouteNumber; }
            set { _PODRouteNumber = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Load does not read this value from settings.
        /// </summary>
        public Stat14Codes Scan_STAT_Stat14ReturnStatus
        {
            get { return _Scan_STAT_Stat14ReturnStatus; }
            set { _Scan_STAT_Stat14ReturnStatus = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Clear resets this to an empty string; Load and Save do not touch it.
        /// </summary>
        public string Scan_STAT_ReturnTrackingNumber
        {
            get { return _Scan_STAT_ReturnTrackingNumber; }
            set { _Scan_STAT_ReturnTrackingNumber = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public string Scan_STAT_ReturnName
        {
            get { return _Scan_STAT_ReturnName; }
            set { _Scan_STAT_ReturnName = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// True when either POD or PODEDR scanning is on. Both of those setters raise "POD" so
        /// bindings refresh.
        /// </summary>
        public bool POD
        {
            get { return Scan_Default_POD || Scan_Default_PODEDR; }
        }

        /// <summary>
        /// Raises "POD" after its own name, because POD reads this flag.
        /// </summary>
        public bool Scan_Default_POD
        {
            get { return _Scan_Default_POD; }
            set
            {
                _Scan_Default_POD = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                OnPropertyChanged("POD");
            }
        }

        /// <summary>
        /// Also raises "POD", mirroring Scan_Default_POD.
        /// </summary>
        public bool Scan_Default_PODEDR
        {
            get { return _Scan_Default_PODEDR; }
            set
            {
                _Scan_Default_PODEDR = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                OnPropertyChanged("POD");
            }
        }

        /// <summary>
        /// Raises "STAT" along with its own name.
        /// </summary>
        public string Scan_STAT_Comment
        {
            get { return _Scan_STAT_Comment; }
            set { _Scan_STAT_Comment = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        /// <summary>
        /// Raises "STAT" and "PUX". Of those two, only PUX reads this flag.
        /// </summary>
        public bool Scan_Default_PUX26
        {
            get { return _Scan_Defualt_PUX26; }
            set { _Scan_Defualt_PUX26 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); OnPropertyChanged("PUX"); }
        }

        /// <summary>
        /// Raises "STAT" and "PUX"; PUX reads this flag.
        /// </summary>
        public bool Scan_Default_PUX23
        {
            get { return _Scan_Defualt_PUX23; }
            set { _Scan_Defualt_PUX23 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); OnPropertyChanged("PUX"); }
        }

        /// <summary>
        /// Same notifications as the other PUX setters.
        /// </summary>
        public bool Scan_Default_PUX46
        {
            get { return _Scan_Defualt_PUX46; }
            set { _Scan_Defualt_PUX46 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); OnPropertyChanged("PUX"); }
        }

        /// <summary>
        /// The next eight STAT flags are set through their properties in Load and Clear, so each
        /// load raises "STAT".
        /// </summary>
        public bool Scan_Default_STAT68
        {
            get { return _Scan_Defualt_STAT68; }
            set { _Scan_Defualt_STAT68 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        /// <summary>
        /// Same pattern as the neighbouring flags, written on one line.
        /// </summary>
        public bool Scan_Default_STAT72
        { get { return _Scan_Defualt_STAT72; } set { _Scan_Defualt_STAT72 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); } }

        public bool Scan_Default_STAT71
        {
            get { return _Scan_Defualt_STAT71; }
            set { _Scan_Defualt_STAT71 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_Default_STAT67
        {
            get { return _Scan_Defualt_STAT67; }
            set { _Scan_Defualt_STAT67 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_Default_STAT65
        {
            get { return _Scan_Defualt_STAT65; }
            set { _Scan_Defualt_STAT65 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_Default_STAT56
        {
            get { return _Scan_Defualt_STAT56; }
            set { _Scan_Defualt_STAT56 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        public bool Scan_Default_STAT55
        {
            get { return _Scan_Defualt_STAT55; }
            set { _Scan_Defualt_STAT55 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        /// <summary>
        /// Listed first in STAT's getter.
        /// </summary>
        public bool Scan_Default_STAT14
        {
            get { return _Scan_Defualt_STAT14; }
            set { _Scan_Defualt_STAT14 = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); OnPropertyChanged("STAT"); }
        }

        /// <summary>
        /// True when any of PUX23, PUX26, PUX46 or PUP is on. For example, only PUP on gives true,
        /// and all four off gives false. The PUX setters and the Scan_Default_PUP setter raise
        /// "PUX".
        /// </summary>
        public bool PUX
        {
            get { if (Scan_Default_PUX23 || Scan_Default_PUX26 || Scan_Default_PUX46 || Scan_Default_PUP) return true; else return false; }
        }

        /// <summary>
        /// Backed by _Pux46DropBoxNumber. Clear sets "999", and Load replaces it with the stored
        /// value.
        /// </summary>
        public string PuxDropBoxNumber
        {
            get { return _Pux46DropBoxNumber; }
            set { _Pux46DropBoxNumber = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Load turns a null stored route into an empty string.
        /// </summary>
        public string SIPRoute
        {
            get { return _SIPRoute; }
            set { _SIPRoute = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Load casts the stored value and falls back to ShipmentAddMethod.FDMS if that throws.
        /// Save writes EntryType.MemberName().
        /// </summary>
        public ShipmentAddMethod EntryType
        {
            get { return _EntryType; }
            set { _EntryType = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Load and Save persist this flag like the other booleans.
        /// </summary>
        public bool SaveAfterTab
        {
            get { return _SaveAfterTab; }
            set { _SaveAfterTab = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Load turns a null stored route into an empty string.
        /// </summary>
        public string SOPRoute
        {
            get
            {
                return _SOPRoute;
            }
            set
            {
                _SOPRoute = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Replacing the whole collection raises a notification. Selecting items only changes each
        /// code's Selected value.
        /// </summary>
        public ObservableCollection<ChargeableCode> ChargeableCodes
        {
            get { return _ChargeableCodes; }
            set
            {
                _ChargeableCodes = value;
                OnPropertyChanged(nameof(ChargeableCodes));
            }
        }

        /// <summary>
        /// Stored through ToString on Save and cast from ValueEnum on Load.
        /// </summary>
        public PickupStopType PupStopType
        {
            get { return _PupStopType; }
            set { _PupStopType = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Clear sets an empty string; Load replaces it with the stored value, which may be null.
        /// </summary>
        public string PupDispatchNumber
        {
            get { return _PupDispatchNumber; }
            set { _PupDispatchNumber = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public string PupRouteNumber
        {
            get { return _PupRouteNumber; }
            set { _PupRouteNumber = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Clear sets 5; Load overwrites it from the thread-count setting.
        /// </summary>
        public int MaxThreads
        {
            get
            {
                return _MaxThreads;
            }
            set
            {
                _MaxThreads = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Load applies ?? "" so the stored sender is never null after loading.
        /// </summary>
        public string Sender
        {
            get
            {
                return _Sender;
            }
            set
            {
                _Sender = value;
                OnPropertyChanged(nameof(Sender));
            }
        }

        /// <summary>
        /// Set directly, or through AirBillTypeItem, which copies the selected item's Code here.
        /// </summary>
        public string AirBillType
        {
            get
            {
                return _AirBillType;
            }
            set
            {
                _AirBillType = value;
                OnPropertyChanged("AirBillType");
            }
        }

        /// <summary>
        /// Saved under the route-number setting with ToString.
        /// </summary>
        public string VanRouteNumber
        {
            get { return _VanRouteNumber; }
            set { _VanRouteNumber = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public string EmployeeID
        {
            get { return _EmployeeID; }
            set { _EmployeeID = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Clear sets IN. Load falls back to IN if the stored enum cannot be read.
        /// </summary>
        public DimensionMeasurementType DimUnits
        {
            get { return _DimUnits; }
            set
            {
                _DimUnits = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Builds a new list on every read. Enum.GetValues returns one entry per member, so two
        /// members sharing a value would both appear; the Contains check keeps only the first, and
        /// each distinct value appears once.
        /// </summary>
        public List<DimensionMeasurementType> DimUnitTypes
        {
            get
            {
                var Items = new List<DimensionMeasurementType>();
                foreach (var val in Enum.GetValues(typeof(DimensionMeasurementType)))
                {
                    if (!Items.Contains((DimensionMeasurementType)val)) Items.Add((DimensionMeasurementType)val);
                }
                return Items;
            }
        }

        /// <summary>
        /// Same de-duplicating enumeration as DimUnitTypes, for WeightType.
        /// </summary>
        public List<WeightType> WeightUnitTypes
        {
            get
            {
                var Items = new List<WeightType>();
                foreach (var val in Enum.GetValues(typeof(WeightType)))
                {
                    if (!Items.Contains((WeightType)val)) Items.Add((WeightType)val);
                }
                return Items;
            }
        }

        /// <summary>
        /// Copies every entry from Enum.GetValues without de-duplication. The order follows the
        /// enum's underlying values, and a new list is built on each read.
        /// </summary>
        public List<ShipmentAddMethod> EntryMethods
        {
            get
            {
                var Items = new List<ShipmentAddMethod>();
                foreach (var val in Enum.GetValues(typeof(ShipmentAddMethod)))
                {
                    Items.Add((ShipmentAddMethod)val);
                }
                return Items;
            }
        }

        /// <summary>
        /// Clear sets LBS. Load falls back to LBS if the stored enum cannot be read.
        /// </summary>
        public WeightType WeightUnits
        {
            get
            {
                return _WeightUnits;
            }
            set
            {
                _WeightUnits = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Load reads it through ValueBool; Save writes "True" or "False".
        /// </summary>
        public bool TransactionLogging
        {
            get
            {
                return _TransactionLogging;
            }
            set
            {
                _TransactionLogging = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Load and Save both add a trailing backslash when it is missing.
        /// </summary>
        public string TransacationLoggingPath
        {
            get
            {
                return _TransacationLoggingPath;
            }
            set
            {
                _TransacationLoggingPath = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Clear sets "US", and Load replaces it with the stored country.
        /// </summary>
        public string CountryCode
        {
            get
            {
                return _CountryCode;
            }
            set
            {
                _CountryCode = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Load substitutes a fixed default folder when the stored path is null or empty.
        /// </summary>
        public string DataSourcePath
        {
            get
            {
                return _DataSourcePath;
            }
            set
            {
                _DataSourcePath = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Save turns a null value into "" before writing it.
        /// </summary>
        public string ScaleParserType
        {
            get
            {
                return _ScaleParserType;
            }
            set
            {
                _ScaleParserType = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Save turns a null value into "" before writing it.
        /// </summary>
        public string FileParserType
        {
            get
            {
                return _FileParserType;
            }
            set
            {
                _FileParserType = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// This is the recipient address that Load reads and Save writes, under the same key both
        /// times.
        /// </summary>
        public string DEXRecipientAddress
        {
            get
            {
                return _DEXRecipientAddress;
            }
            set
            {
                _DEXRecipientAddress = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Persisted as "True" or "False", like the other flags.
        /// </summary>
        public bool DexSignedFlag
        {
            get
            {
                return _DexSignedFlag;
            }
            set
            {
                _DexSignedFlag = value;
                OnPropertyChanged(nameof(DexSignedFlag));
            }
        }

        /// <summary>
        /// Save writes "" in place of null.
        /// </summary>
        public string DexComments
        {
            get
            {
                return _DexComments;
            }
            set
            {
                _DexComments = value;
                OnPropertyChanged(nameof(DexComments));
            }
        }

        public string DexRecipientPostalCode
        {
            get
            {
                return _DexRecipientPostalCode;
            }
            set
            {
                _DexRecipientPostalCode = value;
                OnPropertyChanged(nameof(DexRecipientPostalCode));
            }
        }

        public string DexShipperName
        {
            get
            {
                return _DexShipperName;
            }
            set
            {
                _DexShipperName = value;
                OnPropertyChanged(nameof(DexShipperName));
            }
        }

        /// <summary>
        /// Uses its own field, separate from DEXRecipientAddress. Clear, Load and Save do not set
        /// it.
        /// </summary>
        public string DexRecipientAddress
        {
            get
            {
                return _DexRecipientAddress;
            }
            set
            {
                _DexRecipientAddress = value;
                OnPropertyChanged(nameof(DexRecipientAddress));
            }
        }

        /// <summary>
        /// Save writes "" in place of null.
        /// </summary>
        public string DexReleaseNameOrNumber
        {
            get
            {
                return _DexReleaseNameOrNumber;
            }
            set
            {
                _DexReleaseNameOrNumber = value;
                OnPropertyChanged(nameof(DexReleaseNameOrNumber));
            }
        }

        /// <summary>
        /// Save writes "" in place of null.
        /// </summary>
        public string DexPackagePlacement
        {
            get
            {
                return _DexPackagePlacement;
            }
            set
            {
                _DexPackagePlacement = value;
                OnPropertyChanged(nameof(DexPackagePlacement));
            }
        }

        /// <summary>
        /// Load reads it and Save writes it under the recipient-name setting.
        /// </summary>
        public string DEXRecipientName
        {
            get
            {
                return _DEXRecipientName;
            }
            set
            {
                _DEXRecipientName = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Load reads the stored value and then sets this to the next weekday.
        /// </summary>
        public string FutureDeliveryDate
        {
            get { return _FutureDeliveryDate; }
            set { _FutureDeliveryDate = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public string DEXReattemptTime
        {
            get { return _DEXReattemptTime; }
            set { _DEXReattemptTime = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Lists each ReadType value for binding. A new list is built on every read.
        /// </summary>
        public List<ReadType> ReadTypes
        {
            get
            {
                var Items = new List<ReadType>();
                foreach (var val in Enum.GetValues(typeof(ReadType)))
                {
                    Items.Add((ReadType)val);
                }
                return Items;
            }
        }

        /// <summary>
        /// Lists each VanScanDeliveryDayType value in Enum.GetValues order.
        /// </summary>
        public List<VanScanDeliveryDayType> VanTypes
        {
            get
            {
                var Items = new List<VanScanDeliveryDayType>();
                foreach (var val in Enum.GetValues(typeof(VanScanDeliveryDayType)))
                {
                    Items.Add((VanScanDeliveryDayType)val);
                }
                return Items;
            }
        }

        /// <summary>
        /// Lists each DexDeliveryLocation value for the delivery-location pickers.
        /// </summary>
        public List<DexDeliveryLocation> DeliveryLocationTypes
        {
            get
            {
                var Items = new List<DexDeliveryLocation>();
                foreach (var val in Enum.GetValues(typeof(DexDeliveryLocation)))
                {
                    Items.Add((DexDeliveryLocation)val);
                }
                return Items;
            }
        }

        /// <summary>
        /// Lists each NameType value; HALRecipientType takes one of them.
        /// </summary>
        public List<NameType> HALNameTypes
        {
            get
            {
                var Items = new List<NameType>();
                foreach (var val in Enum.GetValues(typeof(NameType)))
                {
                    Items.Add((NameType)val);
                }
                return Items;
            }
        }

        /// <summary>
        /// Lists each Stat14Codes value; Scan_STAT_Stat14ReturnStatus takes one of them.
        /// </summary>
        public List<Stat14Codes> STAT14Types
        {
            get
            {
                var Items = new List<Stat14Codes>();
                foreach (var val in Enum.GetValues(typeof(Stat14Codes)))
                {
                    Items.Add((Stat14Codes)val);
                }
                return Items;
            }
        }

        /// <summary>
        /// Lists each PickupStopType value; PupStopType takes one of them.
        /// </summary>
        public List<PickupStopType> PickupTypes
        {
            get
            {
                var Items = new List<PickupStopType>();
                foreach (var val in Enum.GetValues(typeof(PickupStopType)))
                {
                    Items.Add((PickupStopType)val);
                }
                return Items;
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification, so bindings only see the list it holds
        /// when they first read it.
        /// </summary>
        public List<AirBillTypeCode> AirBillTypes
        {
            get;
            set;
        }

        private AirBillTypeCode _AirBillTypeItem;

        /// <summary>
        /// Selecting an item copies its Code into AirBillType, which raises that property's
        /// notification too. Setting null leaves AirBillType as it was.
        /// </summary>
        public AirBillTypeCode AirBillTypeItem
        {
            get
            {
                return _AirBillTypeItem;
            }
            set
            {
                _AirBillTypeItem = value;
                OnPropertyChanged(nameof(AirBillTypeItem));
                if (value != null) AirBillType = value.Code;
            }
        }

        /// <summary>
        /// The constructor sets values that Clear does not reset, then calls Clear. DeliveryDate
        /// and ScanApplyTime therefore keep their constructor values.
        /// </summary>
        public ConfigValues()
        {
            // "MMdd" gives month and day with two digits each, so 7 March becomes "0307".
            DeliveryDate = DateTime.Now.ToString("MMdd");
            PackagesRouted = true;
            DeliveryLocationCode = DexDeliveryLocation.FrontDoor;
            DeliveryRouteNumber = "";
            RefusedReason = "";
            ScanApplyTime = DateTime.Now;
            // Clear reassigns DeliveryLocationCode, DeliveryRouteNumber and RefusedReason, which
            // end the same as set above.
            Clear();
        }

        /// <summary>
        /// Resets settings-backed values to defaults through their setters, so each raises its
        /// notification and the STAT, PUX, POD and DEX computed flags refresh. ChargeableCodes is
        /// never created here; when it exists, every code is only deselected. Load calls this
        /// before reading settings, so any key it does not read keeps these defaults.
        /// </summary>
        public void Clear()
        {
            LocationID = "";
            ClientID = "";
            Comment = "";
            MaxThreads = 5;
            Scan_DefualtSTAT66Scan = false;
            Scan_DefualtSTAT44Scan = false;
            Scan_DefualtSTAT41Scan = false;
            Scan_DefualtSTAT37Scan = false;
            Scan_DefualtSTAT34Scan = false;
            Scan_DefualtSTAT33Scan = false;
            Scan_DefualtSTAT32Scan = false;
            Scan_DefualtSTAT31Scan = false;
            Scan_DefualtSTAT22Scan = false;
            Scan_DefualtSTAT20Scan = false;
            Scan_DefualtSTAT19Scan = false;
            Scan_DefualtSTAT18Scan = false;
            Scan_DefualtSTAT50Scan = false;
            Scan_DefualtSTAT53Scan = false;
            Scan_DefualtSTAT57Scan = false;
            Scan_DefualtSTAT63Scan = false;
            Scan_Default_STAT65 = false;
            Scan_DefualtSTAT73Scan = false;
            Scan_DefualtSTAT74Scan = false;
            DeliveryLocationCode = DexDeliveryLocation.FrontDoor;
            DeliveryRouteNumber = "";
            RefusedReason = "";
            Scan_Default_COM = false;
            Scan_Default_PUP = false;
            // The two REX scans default to on, unlike the other scan flags, which default to off.
            Scan_Default_Rex82 = true;
            Scan_Default_Rex83 = true;
            Scan_Default_SIP = false;
            Scan_Default_SOP = false;
            Scan_Default_VAN = false;
            Scan_DefualtSTAT66Scan = false;
            Scan_DefualtSTAT44Scan = false;
            Scan_DefualtSTAT41Scan = false;
            Scan_DefualtSTAT37Scan = false;
            Scan_DefualtSTAT34Scan = false;
            Scan_DefualtSTAT33Scan = false;
            Scan_DefualtSTAT32Scan = false;
            Scan_DefualtSTAT31Scan = false;
            Scan_DefualtSTAT22Scan = false;
            Scan_DefualtSTAT20Scan = false;
            Scan_DefualtSTAT19Scan = false;
            Scan_DefualtSTAT18Scan = false;
            Scan_Default_STAT14 = false;
            Scan_Default_STAT55 = false;
            Scan_Default_STAT56 = false;
            Scan_Default_STAT65 = false;
            Scan_Default_STAT67 = false;
            Scan_Default_STAT71 = false;
            Scan_Default_STAT72 = false;
            Scan_Default_STAT68 = false;
            Scan_Default_PUX46 = false;
            Scan_Default_PUX26 = false;
            Scan_Default_PUP = false;
            Scan_Default_PUX23 = false;
            Scan_STAT_Comment = "";
            // Clear sets the drop-box number to "999", and Load later overwrites it.
            PuxDropBoxNumber = "999";
            HALPhoneNumber = "";
            Scan_STAT_ReturnName = "";
            Scan_STAT_ReturnTrackingNumber = "";
            Scan_STAT_Stat14ReturnStatus = Stat14Codes.Currently_AtWork;
            PupDispatchNumber = "";
            PupRouteNumber = "";
            SIPRoute = "";
            SOPRoute = "";
            ScanGunEnabled = false;
            PupStopType = PickupStopType.ShippingLocation;
            // Setting Today also sets DayCodeVisible to true through the VanType setter.
            VanType = VanScanDeliveryDayType.Today;
            DBPurgeWindow = 3;
            CountryCode = "US";
            DimUnits = DimensionMeasurementType.IN;
            WeightUnits = WeightType.LBS;
            AirBillType = "1";
            Sender = "";
            // ChargeableCodes is null until Load, so this step is skipped when Clear runs from the
            // constructor.
            if (ChargeableCodes != null)
            {
                foreach (var cc in ChargeableCodes) cc.Selected = false;
            }
            // Rebuilds the collection from each entry of SpecialHanldingCodes.Codes, replacing
            // earlier contents. It assigns the field, so no SpecialHandlingCodes notification is
            // raised here.
            _SpecialHandlingCodes = new ObservableCollection<SpecialHandlingCode>();
            foreach (var shc in SpecialHanldingCodes.Codes)
            {
                _SpecialHandlingCodes.Add(shc);
            }
            TransactionLogging = false;
            // Combines the user's personal folder with a BeaconLog subfolder and adds a trailing
            // backslash.
            TransacationLoggingPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\BeaconLog\";
            DEX01 = false;
            DEX03 = false;
            DEX08 = false;
            DEX17 = false;
            DexPackagePlacement = "";
            DexReleaseNameOrNumber = "";
            DEXRecipientAddress = "";
            DexShipperName = "";
            DexRecipientPostalCode = "";
            DexComments = "";
            DexSignedFlag = false;
        }

        /// <summary>
        /// Filled by Clear, so it is non-null on every instance after construction.
        /// </summary>
        private ObservableCollection<SpecialHandlingCode> _SpecialHandlingCodes;

        public ObservableCollection<SpecialHandlingCode> SpecialHandlingCodes
        {
            get { return _SpecialHandlingCodes; }
            set { _SpecialHandlingCodes = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Set only by the VanType setter: true for Today and false for any other value.
        /// </summary>
        private bool _DayCodeVisible;

        public bool DayCodeVisible
        {
            get
            {
                return _DayCodeVisible;
            }
            set
            {
                _DayCodeVisible = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Replaced as a whole by LoadSenders; it has no change notification.
        /// </summary>
        public List<string> Senders { get; set; }

        /// <summary>
        /// Collects sender names for the current user and assigns them to Senders. When a user is
        /// authenticated, their id and group ids filter the provider query; otherwise the user id
        /// is null and the group list is empty.
        /// </summary>
        private void LoadSenders(IUnityContainer _container)
        {
            // This local shadows the Senders property and is only assigned to it at the end.
            List<string> Senders = new List<string>();
            try
            {
                // Passed as the provider's third argument on every call.
                var GetCurrent = true;
                int? userID = null;
                var GroupIDs = new List<int>();
                var ActiveUser = _container.Resolve<IUser>();
                if (ActiveUser != null)
                {
                    if (ActiveUser.IsAuthenticated)
                    {
                        userID = ActiveUser.UserId;
                        // Groups without a GroupId are skipped, so GroupIDs holds only real ids.
                        foreach (var group in ActiveUser.Groups)
                            if (group.GroupId.HasValue) GroupIDs.Add(group.GroupId.Value);
                    }
                }

                var dp = _container.Resolve<ISenderProvider>();
                if (dp != null)
                {
                    // Keeps each item's Name in the order the provider returns them.
                    var Items = dp.Get(userID, GroupIDs, GetCurrent);
                    foreach (var item in Items)
                    {
                        Senders.Add(item.Name);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Runs even when a step above threw, because the catch is empty. Senders then holds
            // whatever names were added before the exception, possibly none.
            this.Senders = Senders;
        }

        /// <summary>
        /// ChargeableCodes is built first so that Clear and the PupCodes parsing have a list to
        /// work on. Clear and LoadSenders run next. If BeaconSettings resolves to null, every value
        /// stays at its Clear default. Otherwise each value is read from machine-scoped settings.
        /// </summary>
        public void Load(IUnityContainer _Container)
        {
            // A new collection each time, so entries from an earlier Load are dropped.
            ChargeableCodes = new ObservableCollection<ChargeableCode>();
            var dataProvider = _Container.Resolve<IChargeableCodeProvider>();
            var Items = dataProvider.Get();
            // Codes are added in ascending Number order. Save writes selected codes in that same
            // order.
            foreach (var ccs in Items.OrderBy(lk => lk.Number)) ChargeableCodes.Add(ccs);

            SettingsImplementationLevel userType = SettingsImplementationLevel.Machine;
            string sysType = "";

            var Context = _Container.Resolve<ISettingsContext>();
            // Settings are scoped to the machine and keyed by its name, so every user on one
            // computer shares them.
            userType = SettingsImplementationLevel.Machine;
            sysType = System.Environment.MachineName;

            this.Clear();
            LoadSenders(_Container);
            var Settings = _Container.Resolve<BeaconSettings>();
            if (Settings != null)
            {
                // Loads the stored items for this machine before any GetSettingItem call reads
                // them.
                Settings.Load(userType, sysType);
                TransactionLogging = Settings.GetSettingItem("Logging_Beacon_20160912").ValueBool;
                TransacationLoggingPath = Settings.GetSettingItem("LogPath_Beacon_20160912").Value;
                // A null or empty stored log path gets the fixed default folder.
                if ((TransacationLoggingPath == null) || (TransacationLoggingPath == "")) TransacationLoggingPath = @"C:\BeaconLogging\";
                // Adds the trailing separator, so a stored "D:\Logs" becomes "D:\Logs\".
                if (!TransacationLoggingPath.EndsWith(@"\")) TransacationLoggingPath += @"\";
                ClientID = Settings.GetSettingItem("ClientID_Beacon_20160912").Value;
                LocationID = Settings.GetSettingItem("LocationID_Beacon_20160912").Value;
                FileParserType = Settings.GetSettingItem("FileParserName_Beacon_20160912").Value;
                ScaleParserType = Settings.GetSettingItem("ScaleParserName_Beacon_20160912").Value;
                DataSourcePath = Settings.GetSettingItem("DataSourcePath_Beacon_20160912").Value;
                if ((DataSourcePath == null) || (DataSourcePath == "")) DataSourcePath = @"C:\BeaconFiles\";
                CountryCode = Settings.GetSettingItem("Country_Beacon_20160912").Value;
                DBPurgeWindow = Settings.GetSettingItem("DBPurgeWindow_Beacon_20160912").ValueInt;
                Comment = Settings.GetSettingItem("Comment_Beacon_20160912").Value;

                Scan_Default_COM = Settings.GetSettingItem("COMScan_Beacon_20160912").ValueBool;
                Scan_Default_PUP = Settings.GetSettingItem("PupScan_Beacon_20160912").ValueBool;
                Scan_Default_Rex82 = Settings.GetSettingItem("REX82Scan_Beacon_20160912").ValueBool;
                Scan_Default_Rex83 = Settings.GetSettingItem("REX83Scan_Beacon_20160912").ValueBool;
                Scan_Default_SIP = Settings.GetSettingItem("SipScan_Beacon_20160912").ValueBool;
                Scan_Default_SOP = Settings.GetSettingItem("SOPScan_Beacon_20160912").ValueBool;
                Scan_Default_VAN = Settings.GetSettingItem("VanScan_Beacon_20160912").ValueBool;
                EmployeeID = Settings.GetSettingItem("EmployeeID_Beacon_20160912").Value;
                VanRouteNumber = Settings.GetSettingItem("RouteNumber_Beacon_20160912").Value;
                AirBillType = Settings.GetSettingItem("AirBillType_Beacon_20160912").Value;
                MaxThreads = Settings.GetSettingItem("Threads_Beacon_20160912").ValueInt;
                // A null stored sender becomes "", keeping Sender non-null after Load.
                Sender = Settings.GetSettingItem("Sender_Beacon_20160923").Value ?? "";
                ScanGunEnabled = Settings.GetSettingItem("ScanGun_20170413").ValueBool;
                Scan_Default_POD = Settings.GetSettingItem("Scan_POD_20180523_NZ").ValueBool;
                Scan_Default_PODEDR = Settings.GetSettingItem("SCAN_PODEDR_20180523_NZ").ValueBool;
                PODRouteNumber = Settings.GetSettingItem("Scan_PODRouteNumber_NZ_20180523").Value;

                Scan_DefualtSTAT50Scan = Settings.GetSettingItem("STAT50Scan_Beacon_20210316").ValueBool;
                Scan_DefualtSTAT53Scan = Settings.GetSettingItem("STAT53Scan_Beacon_20210316").ValueBool;
                Scan_DefualtSTAT57Scan = Settings.GetSettingItem("STAT57Scan_Beacon_20210316").ValueBool;
                Scan_DefualtSTAT63Scan = Settings.GetSettingItem("STAT63Scan_Beacon_20210316").ValueBool;
                Scan_DefualtSTAT73Scan = Settings.GetSettingItem("STAT73Scan_Beacon_20210316").ValueBool;
                Scan_DefualtSTAT74Scan = Settings.GetSettingItem("STAT74Scan_Beacon_20210316").ValueBool;

                // Set through their properties, so each raises its own name and "STAT".
                Scan_Default_STAT14 = Settings.GetSettingItem("STAT14Scan_Beacon_20171018").ValueBool;
                Scan_Default_STAT55 = Settings.GetSettingItem("STAT55Scan_Beacon_20171018").ValueBool;
                Scan_Default_STAT56 = Settings.GetSettingItem("STAT56Scan_Beacon_20171018").ValueBool;
                Scan_Default_STAT65 = Settings.GetSettingItem("STAT65Scan_Beacon_20171018").ValueBool;
                Scan_Default_STAT67 = Settings.GetSettingItem("STAT67Scan_Beacon_20171018").ValueBool;
                Scan_Default_STAT71 = Settings.GetSettingItem("STAT71Scan_Beacon_20171018").ValueBool;
                Scan_Default_STAT72 = Settings.GetSettingItem("STAT72Scan_Beacon_20171018").ValueBool;
                Scan_Default_STAT68 = Settings.GetSettingItem("STAT68Scan_Beacon_20171018").ValueBool;
                Scan_Default_PUX46 = Settings.GetSettingItem("PUX46Scan_Beacon_20171018").ValueBool;
                Scan_Default_PUX23 = Settings.GetSettingItem("PUX23Scan_Beacon_20171018").ValueBool;
                Scan_STAT_Comment = Settings.GetSettingItem("STAT_Beacon_Comment_20171018").Value;
                Scan_Default_HAL = Settings.GetSettingItem("Scan_HAL_NZ_20200317").ValueBool;
                StationPostalCode = Settings.GetSettingItem("StationPostalCode_NZ_20180607").Value;

                // These twelve STAT flags are written to their backing fields, so no notification
                // is raised for them here. Save reads the same fields.
                _Scan_DefualtSTAT66Scan = Settings.GetSettingItem("STAT66Scan_Beacon_20180509").ValueBool;
                _Scan_DefualtSTAT44Scan = Settings.GetSettingItem("STAT44Scan_Beacon_20180509").ValueBool;
                _Scan_DefualtSTAT41Scan = Settings.GetSettingItem("STAT41Scan_Beacon_20180509").ValueBool;
                _Scan_DefualtSTAT37Scan = Settings.GetSettingItem("STAT37Scan_Beacon_20180509").ValueBool;
                _Scan_DefualtSTAT34Scan = Settings.GetSettingItem("STAT34Scan_Beacon_20180509").ValueBool;
                _Scan_DefualtSTAT33Scan = Settings.GetSettingItem("STAT33Scan_Beacon_20180509").ValueBool;
                _Scan_DefualtSTAT32Scan = Settings.GetSettingItem("STAT32Scan_Beacon_20180509").ValueBool;
                _Scan_DefualtSTAT31Scan = Settings.GetSettingItem("STAT31Scan_Beacon_20180509").ValueBool;
                _Scan_DefualtSTAT22Scan = Settings.GetSettingItem("STAT22Scan_Beacon_20180509").ValueBool;
                _Scan_DefualtSTAT20Scan = Settings.GetSettingItem("STAT20Scan_Beacon_20180509").ValueBool;
                _Scan_DefualtSTAT19Scan = Settings.GetSettingItem("STAT19Scan_Beacon_20180509").ValueBool;
                _Scan_DefualtSTAT18Scan = Settings.GetSettingItem("STAT18Scan_Beacon_20180509").ValueBool;

                // The DEX flags go through their setters, so each one calls DexVis.
                DEX07 = Settings.GetSettingItem("DEX07Scan_Beacon_20180509").ValueBool;
                DEX08 = Settings.GetSettingItem("DEX08Scan_Beacon_20180509").ValueBool;
                DEX17 = Settings.GetSettingItem("DEX17Scan_Beacon_20180509").ValueBool;

                DEX01 = Settings.GetSettingItem("Dex01Scan_Beacon_20210208").ValueBool;
                DEX03 = Settings.GetSettingItem("Dex03Scan_Beacon_20210208").ValueBool;

                // If reading or casting the stored value throws, the POD location falls back to
                // FrontDoor.
                try
                {
                    PODDeliveryLocationCode = (DexDeliveryLocation)Settings.GetSettingItem("PODDeliveryLocation_NZ_20180523").ValueEnum;
                }
                catch (Exception)
                {
                    PODDeliveryLocationCode = DexDeliveryLocation.FrontDoor;
                }

                try
                {
                    DeliveryLocationCode = (DexDeliveryLocation)Settings.GetSettingItem("DEX_DeliveryLocationCode_20180514").ValueEnum;
                }
                catch (Exception)
                {
                    DeliveryLocationCode = DexDeliveryLocation.FrontDoor;
                }

                DeliveryRouteNumber = Settings.GetSettingItem("DEX_DeliveryRouteNumber_20180514").Value;
                RefusedReason = Settings.GetSettingItem("DEX_RefuseReason_20180514").Value;
                FutureDeliveryDate = Settings.GetSettingItem("Dex_FutureDate_20180514").Value;
                DEXReattemptTime = Settings.GetSettingItem("Dex_ReattemptTime_20180514").Value;
                DEXRecipientAddress = Settings.GetSettingItem("DEX_Recipient_Address_20180514").Value;
                DEXRecipientName = Settings.GetSettingItem("Dex_Recipient_Name_20180514").Value;

                CustomScanDate = Settings.GetSettingItem("CustomScanDateEnabled_NZ_20200318").ValueBool;

                // Starts at tomorrow and steps forward past Saturday and Sunday. Run on a Friday,
                // tomorrow is Saturday, then Sunday, then Monday, so the result is Monday's
                // "MMdd". Run on a Monday, it stops at Tuesday.
                var Friday = DateTime.Now.AddDays(1);
                while (Friday.DayOfWeek == DayOfWeek.Saturday || Friday.DayOfWeek == DayOfWeek.Sunday)
                {
                    Friday = Friday.AddDays(1);
                }
                FutureDeliveryDate = Friday.ToString("MMdd");

                SaveAfterTab = Settings.GetSettingItem("saveAfterTab_20170223").ValueBool;
                // Replaces the "999" that Clear set with the stored drop-box number, which may be
                // null.
                PuxDropBoxNumber = Settings.GetSettingItem("PUX_DropBoxNumber_20180309").Value;

                string val = "";
                try
                {
                    // Each enum read below is wrapped so that an unreadable stored value falls
                    // back to a fixed member instead of failing the load.
                    EntryType = (ShipmentAddMethod)Settings.GetSettingItem("dataEntryMethod_20170223").ValueEnum;
                }
                catch (Exception)
                {
                    EntryType = ShipmentAddMethod.FDMS;
                }

                try
                {
                    VanType = (VanScanDeliveryDayType)Settings.GetSettingItem("VanDayScanType_Beacon_20160912").ValueEnum;
                }
                catch (Exception)
                {
                    VanType = VanScanDeliveryDayType.Today;
                }

                try
                {
                    WeightUnits = (WeightType)Settings.GetSettingItem("WeightUnits_Beacon_20160912").ValueEnum;
                }
                catch (Exception)
                {
                    WeightUnits = WeightType.LBS;
                }

                try
                {
                    DimUnits = (DimensionMeasurementType)Settings.GetSettingItem("DimUnits_Beacon_20160912").ValueEnum;
                }
                catch (Exception)
                {
                    DimUnits = DimensionMeasurementType.IN;
                }

                try
                {
                    PupStopType = (PickupStopType)Settings.GetSettingItem("pupPickType_Beacon_20160923").ValueEnum;
                }
                catch (Exception)
                {
                    // The fallback here is ClinetLocation, not the ShippingLocation that Clear
                    // sets.
                    PupStopType = PickupStopType.ClinetLocation;
                }

                PupDispatchNumber = Settings.GetSettingItem("pupDispatchNo_Beacon_20160923").Value;
                PupRouteNumber = Settings.GetSettingItem("pupRouteNo_Beacon_20160923").Value;
                // The stored value lists selected chargeable-code numbers separated by "|".
                val = Settings.GetSettingItem("PupCodes_Beacon_20160923").Value;
                if (val != null)
                {
                    var vals = val.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var cc in ChargeableCodes)
                    {
                        // For "3|7|" the split gives "3" and "7", with the trailing empty entry
                        // removed. Codes numbered 3 and 7 are selected and all others deselected.
                        // A null stored value leaves every code deselected, as Clear left them.
                        if (vals.Contains(cc.Number.ToString())) cc.Selected = true;
                        else cc.Selected = false;
                    }
                }
                SIPRoute = Settings.GetSettingItem("sipRouteNo_Beacon_20160923").Value;
                // Keeps SIPRoute non-null, as Save writes it as it stands.
                if (SIPRoute == null) SIPRoute = "";
                SOPRoute = Settings.GetSettingItem("sopRouteNo_Beacon_20160923").Value;
                if (SOPRoute == null) SOPRoute = "";
                // A stored value of 0 becomes 5, while the default set by Clear is 3.
                if (DBPurgeWindow == 0) DBPurgeWindow = 5;

                DexPackagePlacement = Settings.GetSettingItem("DexPackagePlacement_Beacon_20210208").Value;
                DexReleaseNameOrNumber = Settings.GetSettingItem("DexReleaseNameOrNumber_Beacon_20210208").Value;
                DEXRecipientAddress = Settings.GetSettingItem("DEX_Recipient_Address_20180514").Value;
                DexShipperName = Settings.GetSettingItem("DexShipperName_Beacon_20210208").Value;
                DexRecipientPostalCode = Settings.GetSettingItem("DexRecipientPostalCode_Beacon_20210208").Value;
                DexComments = Settings.GetSettingItem("DexComments_Beacon_20210208").Value;
                DexSignedFlag = Settings.GetSettingItem("DexSignedFlag_Beacon_20210208").ValueBool;
            }
        }

        /// <summary>
        /// Reloads this machine's settings and overwrites each item with the current value as a
        /// string. Booleans are written as "True"/"False" and enums as member names, which Load
        /// reads back through ValueBool and ValueEnum. The result is persisted with the same
        /// machine scope. ChargeableCodes must already exist, which Load ensures.
        /// </summary>
        public void Save(IUnityContainer _Container)
        {
            SettingsImplementationLevel userType = SettingsImplementationLevel.Machine;
            string sysType = "";

            var Context = _Container.Resolve<ISettingsContext>();
            userType = SettingsImplementationLevel.Machine;
            sysType = System.Environment.MachineName;

            var NewCfg = new ConfigValues();
            var Settings = _Container.Resolve<BeaconSettings>();
            if (Settings != null)
            {
                // Loading first makes each GetSettingItem call below return an item for this
                // machine.
                Settings.Load(userType, sysType);

                Settings.GetSettingItem("ClientID_Beacon_20160912").Value = this.ClientID;
                Settings.GetSettingItem("LocationID_Beacon_20160912").Value = this.LocationID;
                // Converts null parser names to "" on the object itself, not only in the stored
                // value.
                if (FileParserType == null) FileParserType = "";
                if (ScaleParserType == null) ScaleParserType = "";
                Settings.GetSettingItem("ScaleParserName_Beacon_20160912").Value = this.ScaleParserType;
                Settings.GetSettingItem("FileParserName_Beacon_20160912").Value = this.FileParserType;
                Settings.GetSettingItem("Logging_Beacon_20160912").Value = this.TransactionLogging.ToString();
                // Enforces the trailing separator before writing, the same rule Load applies.
                if (!TransacationLoggingPath.EndsWith(@"\")) TransacationLoggingPath += @"\";
                Settings.GetSettingItem("LogPath_Beacon_20160912").Value = this.TransacationLoggingPath;
                Settings.GetSettingItem("DataSourcePath_Beacon_20160912").Value = this.DataSourcePath;
                Settings.GetSettingItem("Country_Beacon_20160912").Value = this.CountryCode;
                Settings.GetSettingItem("DBPurgeWindow_Beacon_20160912").Value = this.DBPurgeWindow.ToString();
                Settings.GetSettingItem("Comment_Beacon_20160912").Value = this.Comment;

                Settings.GetSettingItem("COMScan_Beacon_20160912").Value = this.Scan_Default_COM.ToString();
                Settings.GetSettingItem("PupScan_Beacon_20160912").Value = this.Scan_Default_PUP.ToString();
                Settings.GetSettingItem("REX82Scan_Beacon_20160912").Value = this.Scan_Default_Rex82.ToString();
                Settings.GetSettingItem("REX83Scan_Beacon_20160912").Value = this.Scan_Default_Rex83.ToString();
                Settings.GetSettingItem("SipScan_Beacon_20160912").Value = this.Scan_Default_SIP.ToString();
                Settings.GetSettingItem("SOPScan_Beacon_20160912").Value = this.Scan_Default_SOP.ToString();
                Settings.GetSettingItem("VanScan_Beacon_20160912").Value = this.Scan_Default_VAN.ToString();
                // Written as the enum member name, which Load reads back through ValueEnum and
                // casts.
                Settings.GetSettingItem("VanDayScanType_Beacon_20160912").Value = this.VanType.ToString();

                Settings.GetSettingItem("Threads_Beacon_20160912").Value = this.MaxThreads.ToString();
                Settings.GetSettingItem("AirBillType_Beacon_20160912").Value = this.AirBillType.ToString();
                Settings.GetSettingItem("Sender_Beacon_20160923").Value = this.Sender.ToString();

                Settings.GetSettingItem("DimUnits_Beacon_20160912").Value = this.DimUnits.ToString();
                Settings.GetSettingItem("WeightUnits_Beacon_20160912").Value = this.WeightUnits.ToString();
                Settings.GetSettingItem("PUX_DropBoxNumber_20180309").Value = PuxDropBoxNumber;

                // PODRouteNumber is written as "" when null. Neither the constructor nor Clear
                // sets it, so it comes from Load or the screen before Save.
                Settings.GetSettingItem("Scan_PODRouteNumber_NZ_20180523").Value = (this.PODRouteNumber ?? "").ToString();
                Settings.GetSettingItem("Scan_POD_20180523_NZ").Value = this.Scan_Default_POD.ToString();
                Settings.GetSettingItem("SCAN_PODEDR_20180523_NZ").Value = this.Scan_Default_PODEDR.ToString();
                Settings.GetSettingItem("STAT14Scan_Beacon_20171018").Value = this.Scan_Default_STAT14.ToString();
                Settings.GetSettingItem("STAT55Scan_Beacon_20171018").Value = this.Scan_Default_STAT55.ToString();
                Settings.GetSettingItem("STAT56Scan_Beacon_20171018").Value = this.Scan_Default_STAT56.ToString();
                Settings.GetSettingItem("STAT65Scan_Beacon_20171018").Value = this.Scan_Default_STAT65.ToString();
                Settings.GetSettingItem("STAT67Scan_Beacon_20171018").Value = this.Scan_Default_STAT67.ToString();
                Settings.GetSettingItem("STAT71Scan_Beacon_20171018").Value = this.Scan_Default_STAT71.ToString();
                Settings.GetSettingItem("STAT72Scan_Beacon_20171018").Value = this.Scan_Default_STAT72.ToString();
                Settings.GetSettingItem("STAT68Scan_Beacon_20171018").Value = this.Scan_Default_STAT68.ToString();
                Settings.GetSettingItem("PUX46Scan_Beacon_20171018").Value = this.Scan_Default_PUX46.ToString();
                Settings.GetSettingItem("PUX23Scan_Beacon_20171018").Value = this.Scan_Default_PUX23.ToString();
                Settings.GetSettingItem("STAT_Beacon_Comment_20171018").Value = this.Scan_STAT_Comment.ToString();
                Settings.GetSettingItem("StationPostalCode_NZ_20180607").Value = this.StationPostalCode;

                Settings.GetSettingItem("STAT50Scan_Beacon_20210316").Value = this.Scan_DefualtSTAT50Scan.ToString();
                Settings.GetSettingItem("STAT53Scan_Beacon_20210316").Value = this.Scan_DefualtSTAT53Scan.ToString();
                Settings.GetSettingItem("STAT57Scan_Beacon_20210316").Value = this.Scan_DefualtSTAT57Scan.ToString();
                Settings.GetSettingItem("STAT63Scan_Beacon_20210316").Value = this.Scan_DefualtSTAT63Scan.ToString();
                Settings.GetSettingItem("STAT73Scan_Beacon_20210316").Value = this.Scan_DefualtSTAT73Scan.ToString();
                Settings.GetSettingItem("STAT74Scan_Beacon_20210316").Value = this.Scan_DefualtSTAT74Scan.ToString();

                // Reads the backing fields directly, the same fields Load writes for these flags.
                Settings.GetSettingItem("STAT66Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT66Scan.ToString();
                Settings.GetSettingItem("STAT44Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT44Scan.ToString();
                Settings.GetSettingItem("STAT41Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT41Scan.ToString();
                Settings.GetSettingItem("STAT37Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT37Scan.ToString();
                Settings.GetSettingItem("STAT34Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT34Scan.ToString();
                Settings.GetSettingItem("STAT33Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT33Scan.ToString();
                Settings.GetSettingItem("STAT32Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT32Scan.ToString();
                Settings.GetSettingItem("STAT31Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT31Scan.ToString();
                Settings.GetSettingItem("STAT22Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT22Scan.ToString();
                Settings.GetSettingItem("STAT20Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT20Scan.ToString();
                Settings.GetSettingItem("STAT19Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT19Scan.ToString();
                Settings.GetSettingItem("STAT18Scan_Beacon_20180509").Value = this._Scan_DefualtSTAT18Scan.ToString();

                Settings.GetSettingItem("DEX07Scan_Beacon_20180509").Value = this.DEX07.ToString();
                Settings.GetSettingItem("DEX08Scan_Beacon_20180509").Value = this.DEX08.ToString();
                Settings.GetSettingItem("DEX17Scan_Beacon_20180509").Value = this.DEX17.ToString();

                Settings.GetSettingItem("Dex01Scan_Beacon_20210208").Value = this.DEX01.ToString();
                Settings.GetSettingItem("Dex03Scan_Beacon_20210208").Value = this.DEX03.ToString();

                Settings.GetSettingItem("PODDeliveryLocation_NZ_20180523").Value = PODDeliveryLocationCode.ToString();
                Settings.GetSettingItem("DEX_DeliveryLocationCode_20180514").Value = DeliveryLocationCode.ToString();
                Settings.GetSettingItem("DEX_DeliveryRouteNumber_20180514").Value = DeliveryRouteNumber;
                Settings.GetSettingItem("DEX_RefuseReason_20180514").Value = RefusedReason;
                Settings.GetSettingItem("Dex_FutureDate_20180514").Value = FutureDeliveryDate;
                Settings.GetSettingItem("Dex_ReattemptTime_20180514").Value = DEXReattemptTime;
                Settings.GetSettingItem("DEX_Recipient_Address_20180514").Value = DEXRecipientAddress;
                Settings.GetSettingItem("Dex_Recipient_Name_20180514").Value = DEXRecipientName;

                Settings.GetSettingItem("saveAfterTab_20170223").Value = SaveAfterTab.ToString();
                // Uses MemberName() rather than ToString().
                Settings.GetSettingItem("dataEntryMethod_20170223").Value = EntryType.MemberName();

                Settings.GetSettingItem("pupPickType_Beacon_20160923").Value = PupStopType.ToString();
                Settings.GetSettingItem("pupDispatchNo_Beacon_20160923").Value = PupDispatchNumber;
                Settings.GetSettingItem("pupRouteNo_Beacon_20160923").Value = PupRouteNumber;
                // Builds the "|"-separated list Load parses. For selected codes 3 and 7 it writes
                // "3|7|"; with none selected it writes "".
                string val = "";
                foreach (var pup in this.ChargeableCodes)
                {
                    if (pup.Selected) val += pup.Number + "|";
                }
                Settings.GetSettingItem("PupCodes_Beacon_20160923").Value = val;

                Settings.GetSettingItem("sipRouteNo_Beacon_20160923").Value = this.SIPRoute;
                Settings.GetSettingItem("sopRouteNo_Beacon_20160923").Value = this.SOPRoute;

                Settings.GetSettingItem("ScanGun_20170413").Value = this.ScanGunEnabled.ToString();

                Settings.GetSettingItem("EmployeeID_Beacon_20160912").Value = this.EmployeeID;
                Settings.GetSettingItem("RouteNumber_Beacon_20160912").Value = this.VanRouteNumber.ToString();

                Settings.GetSettingItem("Scan_HAL_NZ_20200317").Value = this.Scan_Default_HAL.ToString();
                Settings.GetSettingItem("CustomScanDateEnabled_NZ_20200318").Value = CustomScanDate.ToString();
                // Null text fields are written as "".
                Settings.GetSettingItem("DexPackagePlacement_Beacon_20210208").Value = DexPackagePlacement ?? "";
                Settings.GetSettingItem("DexReleaseNameOrNumber_Beacon_20210208").Value = DexReleaseNameOrNumber ?? "";
                Settings.GetSettingItem("DEX_Recipient_Address_20180514").Value = DEXRecipientAddress ?? "";
                Settings.GetSettingItem("DexShipperName_Beacon_20210208").Value = DexShipperName ?? "";
                Settings.GetSettingItem("DexRecipientPostalCode_Beacon_20210208").Value = DexRecipientPostalCode ?? "";
                Settings.GetSettingItem("DexComments_Beacon_20210208").Value = DexComments ?? "";
                Settings.GetSettingItem("DexSignedFlag_Beacon_20210208").Value = DexSignedFlag.ToString();

                // Persists every updated item for this machine under the same scope used to load
                // them.
                Settings.Save(userType, sysType);
            }
        }

        /// <summary>
        /// Not read or written by Load, Save or Clear.
        /// </summary>
        public string PUXComment
        {
            get
            {
                return _PUXComment;
            }
            set
            {
                _PUXComment = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public int DBPurgeWindow
        {
            get
            {
                return _DBPurgeWindow;
            }
            set
            {
                _DBPurgeWindow = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Changing the van day type also updates DayCodeVisible.
        /// </summary>
        public VanScanDeliveryDayType VanType
        {
            get
            {
                return _VanType;
            }
            set
            {
                _VanType = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                // Only Today shows the day code; every other value hides it.
                if (value == VanScanDeliveryDayType.Today) DayCodeVisible = true;
                else DayCodeVisible = false;
            }
        }

        /// <summary>
        /// False only when all 26 listed STAT flags are off; any single flag on makes it true. Some
        /// terms read fields and others properties, which return the same fields. A STAT flag added
        /// later must go both here and in its setter's "STAT" notification.
        /// </summary>
        public bool STAT
        {
            get
            {
                if (!_Scan_Defualt_STAT14 && !_Scan_Defualt_STAT55 && !_Scan_Defualt_STAT56 && !_Scan_Defualt_STAT65 && !_Scan_Defualt_STAT67 &&
                     !_Scan_Defualt_STAT71 && !_Scan_Defualt_STAT72 && !_Scan_Defualt_STAT68 && !_Scan_DefualtSTAT66Scan && !_Scan_DefualtSTAT44Scan &&
                     !_Scan_DefualtSTAT41Scan && !_Scan_DefualtSTAT37Scan && !_Scan_DefualtSTAT34Scan && !_Scan_DefualtSTAT33Scan && !_Scan_DefualtSTAT32Scan &&
                     !_Scan_DefualtSTAT31Scan && !_Scan_DefualtSTAT22Scan && !_Scan_DefualtSTAT20Scan && !_Scan_DefualtSTAT19Scan && !_Scan_DefualtSTAT18Scan &&
                     !Scan_DefualtSTAT50Scan && !Scan_DefualtSTAT53Scan && !Scan_DefualtSTAT57Scan && !Scan_DefualtSTAT63Scan && !Scan_DefualtSTAT73Scan &&
                     !Scan_DefualtSTAT74Scan
                    ) return false;
                return true;
            }
        }

        /// <summary>
        /// Clear defaults this to true.
        /// </summary>
        public bool Scan_Default_Rex83
        {
            get
            {
                return _Scan_Default_Rex83;
            }
            set
            {
                _Scan_Default_Rex83 = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Clear defaults this to true.
        /// </summary>
        public bool Scan_Default_Rex82
        {
            get
            {
                return _Scan_Default_Rex82;
            }
            set
            {
                _Scan_Default_Rex82 = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool Scan_Default_COM
        {
            get
            {
                return _Scan_Default_COM;
            }
            set
            {
                _Scan_Default_COM = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool Scan_Default_VAN
        {
            get
            {
                return _Scan_Default_VAN;
            }
            set
            {
                _Scan_Default_VAN = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool Scan_Default_SOP
        {
            get
            {
                return _Scan_Default_SOP;
            }
            set
            {
                _Scan_Default_SOP = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool Scan_Default_SIP
        {
            get
            {
                return _Scan_Default_SIP;
            }
            set
            {
                _Scan_Default_SIP = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Also raises "PUX", because PUX reads this flag.
        /// </summary>
        public bool Scan_Default_PUP
        {
            get
            {
                return _Scan_Default_PUP;
            }
            set
            {
                _Scan_Default_PUP = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                OnPropertyChanged("PUX");
            }
        }

        public string Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                _Comment = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Load reads it from settings and Save writes it back as a plain string.
        /// </summary>
        public string ClientID
        {
            get
            {
                return _ClientID;
            }
            set
            {
                _ClientID = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Clear sets it to "" before Load reads the stored value.
        /// </summary>
        public string LocationID
        {
            get
            {
                return _LocationID;
            }
            set
            {
                _LocationID = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
    }
}
