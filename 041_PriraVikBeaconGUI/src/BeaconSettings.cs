/*
 * Describes the Beacon module's per-person settings on top of BaseSettingClass: public string key
 * constants, the Keys array naming every key the module owns, and one AddItem registration per
 * setting giving its label, default text, value type and optional choice list. Both constructors
 * route through Initialize, so each instance is fully described before a caller gets it. The
 * provider-taking constructor stores SettingsProvider only after Initialize has run. Defaults are
 * passed as text, with enum defaults produced by calling ToString on an enum member. The constants
 * are public, so code outside the class can refer to the same identifiers.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Collections.Generic;

namespace PriraVik.Beacon.GUI
{
    /// <summary>
    /// The class adds no fields of its own. All of its work is in Initialize, which assigns
    /// inherited members (ModuleName, the encryption, global and local-persistence flags, Keys) and
    /// registers each setting through the inherited AddItem.
    /// </summary>
    public class BeaconSettings : BaseSettingClass
    {
        /// <summary>
        /// Initialize passes each constant's string value, not its C# name, to Keys and AddItem. A
        /// constant can therefore be renamed freely, but editing a string value changes the
        /// identifier the base class receives for that setting. Names and values differ in spelling
        /// and case in places: Key_Scan_COMM holds a value beginning "COMScan", and Key_Scan_SOP
        /// one beginning "SOPScan". Read the string itself rather than deriving it from the
        /// constant name.
        /// </summary>
        public const string Key_LocationID = "LocationID_Beacon_20160912";
        public const string Key_ClientID = "ClientID_Beacon_20160912";
        public const string Key_DisplayCount = "DisplayCount_Beacon_20160912";
        public const string Key_Comment = "Comment_Beacon_20160912";
        public const string Key_Scan_PUP = "PupScan_Beacon_20160912";
        public const string Key_Scan_SIP = "SipScan_Beacon_20160912";
        public const string Key_Scan_Van = "VanScan_Beacon_20160912";
        public const string Key_Scan_SOP = "SOPScan_Beacon_20160912";
        public const string Key_Scan_COMM = "COMScan_Beacon_20160912";
        public const string Key_Scan_Rex82 = "REX82Scan_Beacon_20160912";
        public const string Key_Scan_Rex83 = "REX83Scan_Beacon_20160912";
        public const string Key_Comment_STAT = "STAT_Beacon_Comment_20171018";

        /// <summary>
        /// These six scan toggles are listed last in Keys and are registered as bools whose default
        /// text is "false".
        /// </summary>
        public const string Key_Scan_STAT50 = "STAT50Scan_Beacon_20210316";
        public const string Key_Scan_STAT53 = "STAT53Scan_Beacon_20210316";
        public const string Key_Scan_STAT57 = "STAT57Scan_Beacon_20210316";
        public const string Key_Scan_STAT63 = "STAT63Scan_Beacon_20210316";
        public const string Key_Scan_STAT73 = "STAT73Scan_Beacon_20210316";
        public const string Key_Scan_STAT74 = "STAT74Scan_Beacon_20210316";

        /// <summary>
        /// Like the group above, these STAT and PUX toggles are bools defaulting to "false".
        /// Key_Comment_STAT, declared before them, is registered as a string with an empty default,
        /// not as a bool.
        /// </summary>
        public const string Key_Scan_STAT14 = "STAT14Scan_Beacon_20171018";
        public const string Key_Scan_STAT55 = "STAT55Scan_Beacon_20171018";
        public const string Key_Scan_STAT56 = "STAT56Scan_Beacon_20171018";
        public const string Key_Scan_STAT65 = "STAT65Scan_Beacon_20171018";
        public const string Key_Scan_STAT67 = "STAT67Scan_Beacon_20171018";
        public const string Key_Scan_STAT71 = "STAT71Scan_Beacon_20171018";
        public const string Key_Scan_STAT72 = "STAT72Scan_Beacon_20171018";
        public const string Key_Scan_STAT68 = "STAT68Scan_Beacon_20171018";
        public const string Key_Scan_PUX46 = "PUX46Scan_Beacon_20171018";
        public const string Key_Scan_PUX23 = "PUX23Scan_Beacon_20171018";
        /// <summary>
        /// These constants keep a trailing "Scan" in the C# name as well as in the value. Their
        /// display labels in Initialize drop it, for example "Stat 66 Scan".
        /// </summary>
        public const string Key_Scan_STAT66Scan = "STAT66Scan_Beacon_20180509";
        public const string Key_Scan_STAT44Scan = "STAT44Scan_Beacon_20180509";
        public const string Key_Scan_STAT41Scan = "STAT41Scan_Beacon_20180509";
        public const string Key_Scan_STAT37Scan = "STAT37Scan_Beacon_20180509";
        public const string Key_Scan_STAT34Scan = "STAT34Scan_Beacon_20180509";
        public const string Key_Scan_STAT33Scan = "STAT33Scan_Beacon_20180509";
        public const string Key_Scan_STAT32Scan = "STAT32Scan_Beacon_20180509";
        public const string Key_Scan_STAT31Scan = "STAT31Scan_Beacon_20180509";
        public const string Key_Scan_STAT22Scan = "STAT22Scan_Beacon_20180509";
        public const string Key_Scan_STAT20Scan = "STAT20Scan_Beacon_20180509";
        public const string Key_Scan_STAT19Scan = "STAT19Scan_Beacon_20180509";
        public const string Key_Scan_STAT18Scan = "STAT18Scan_Beacon_20180509";

        /// <summary>
        /// DEX scan toggles (all defaulting to "false") come first, then DEX detail fields. Of the
        /// detail fields only Key_DexSignedFlag is a bool; the rest are strings with empty
        /// defaults.
        /// </summary>
        public const string Key_Scan_DEX07 = "DEX07Scan_Beacon_20180509";
        public const string Key_Scan_DEX08 = "DEX08Scan_Beacon_20180509";
        public const string Key_Scan_DEX17 = "DEX17Scan_Beacon_20180509";
        public const string Key_Scan_DEX03 = "Dex03Scan_Beacon_20210208";
        public const string Key_Scan_Dex01 = "Dex01Scan_Beacon_20210208";
        public const string Key_DexPackagePlacement = "DexPackagePlacement_Beacon_20210208";
        public const string Key_DexReleaseNameOrNumber = "DexReleaseNameOrNumber_Beacon_20210208";
        public const string Key_DexShipperName = "DexShipperName_Beacon_20210208";
        public const string Key_DexRecipientPostalCode = "DexRecipientPostalCode_Beacon_20210208";
        public const string Key_DexComments = "DexComments_Beacon_20210208";
        public const string Key_DexSignedFlag = "DexSignedFlag_Beacon_20210208";

        /// <summary>
        /// Key_Delivery_Location_Code is registered with typeof(DexDeliveryLocation) and empty
        /// default text. The route number and refuse reason are plain strings, also empty by
        /// default.
        /// </summary>
        public const string Key_Delivery_Location_Code = "DEX_DeliveryLocationCode_20180514";
        public const string Key_Delivery_RouteNumber = "DEX_DeliveryRouteNumber_20180514";
        public const string Key_RefuseReason = "DEX_RefuseReason_20180514";

        /// <summary>
        /// All four are registered as strings. Every one has an empty default except
        /// Key_DexReattemptTime, whose default text is "1030". Key_DexFutureDeliveryDate is held as
        /// text, not as a date type.
        /// </summary>
        public const string Key_DexRecipientAddress = "DEX_Recipient_Address_20180514";
        public const string Key_DexRecipinetName = "Dex_Recipient_Name_20180514";
        public const string Key_DexFutureDeliveryDate = "Dex_FutureDate_20180514";
        public const string Key_DexReattemptTime = "Dex_ReattemptTime_20180514";

        /// <summary>
        /// General module settings. Key_ReadType, Key_VanType, Key_DimUnits, Key_WeightUnits,
        /// Key_PupPickupType and Key_EntryMethod are enum-typed, with defaults taken from an enum
        /// member's name. Key_DatabasePurgeWindow is the only one in this group given a choice
        /// list.
        /// </summary>
        public const string Key_ReadType = "DataReadType_Beacon_20160912";
        public const string Key_VanType = "VanDayScanType_Beacon_20160912";
        public const string Key_FileParserName = "FileParserName_Beacon_20160912";
        public const string Key_ScaleParserName = "ScaleParserName_Beacon_20160912";
        public const string Key_DatabasePurgeWindow = "DBPurgeWindow_Beacon_20160912";
        public const string Key_DataSourcePath = "DataSourcePath_Beacon_20160912";
        public const string Key_Country = "Country_Beacon_20160912";
        public const string Key_PuxStopType = "PUX_StopType_20180309";
        public const string Key_PuxDropBoxNumber = "PUX_DropBoxNumber_20180309";
        public const string Key_LogEnabled = "Logging_Beacon_20160912";
        public const string Key_LogPath = "LogPath_Beacon_20160912";
        public const string Key_DimUnits = "DimUnits_Beacon_20160912";
        public const string Key_WeightUnits = "WeightUnits_Beacon_20160912";
        public const string Key_EmployeeID = "EmployeeID_Beacon_20160912";
        public const string Key_RouteNumber = "RouteNumber_Beacon_20160912";
        public const string Key_Threads = "Threads_Beacon_20160912";
        public const string Key_AirBillType = "AirBillType_Beacon_20160912";
        public const string Key_Sender = "Sender_Beacon_20160923";
        public const string Key_PUPDispatchNumber = "pupDispatchNo_Beacon_20160923";
        public const string Key_PUPRouteNumber = "pupRouteNo_Beacon_20160923";
        public const string Key_PupPickupType = "pupPickType_Beacon_20160923";
        public const string Key_PupCharageableCodes = "PupCodes_Beacon_20160923";
        public const string Key_SIPRouteNumber = "sipRouteNo_Beacon_20160923";
        public const string Key_SOPRouteNumber = "sopRouteNo_Beacon_20160923";
        public const string Key_SaveAfterTab = "saveAfterTab_20170223";
        public const string Key_EntryMethod = "dataEntryMethod_20170223";

        /// <summary>
        /// Registered as a bool defaulting to "false".
        /// </summary>
        public const string Key_ScanGun = "ScanGun_20170413";

        /// <summary>
        /// The two POD scan toggles are bools defaulting to "false". Key_PODRounteNumber is a
        /// string with an empty default.
        /// </summary>
        public const string Key_ScanPOD = "Scan_POD_20180523_NZ";
        public const string Key_ScanPODEDR = "SCAN_PODEDR_20180523_NZ";
        public const string Key_PODRounteNumber = "Scan_PODRouteNumber_NZ_20180523";

        /// <summary>
        /// Registered with typeof(DexDeliveryLocation), the same value type as
        /// Key_Delivery_Location_Code, and with empty default text.
        /// </summary>
        public const string Key_PODDeliveryLocation = "PODDeliveryLocation_NZ_20180523";

        /// <summary>
        /// Registered as a string with an empty default under the label "Track Station Postal
        /// Code".
        /// </summary>
        public const string Key_Track_Postal_Code = "StationPostalCode_NZ_20180607";

        /// <summary>
        /// Registered as a bool defaulting to "false", alongside the DEX toggles.
        /// </summary>
        public const string Key_HALScan = "Scan_HAL_NZ_20200317";

        public const string Key_CustomScanDate = "CustomScanDateEnabled_NZ_20200318";
        
        /// <summary>
        /// The parameterless constructor runs first, so Initialize has already set ModuleName and
        /// Keys and made every AddItem call before this body stores the provider. Nothing in
        /// Initialize can rely on the provider passed here.
        /// </summary>
        public BeaconSettings(ISettingsProvider provider) : this()
        {
            SettingsProvider = provider;
        }

        /// <summary>
        /// Every instance passes through this constructor, including those built with a provider,
        /// so Initialize runs once per construction.
        /// </summary>
        public BeaconSettings()
        {
            Initialize();
        }

        /// <summary>
        /// Initialize is public, so it can be called again after construction. Doing so reassigns
        /// the flags, replaces Keys with a fresh array and repeats every AddItem call, with
        /// whatever effect AddItem has on keys already registered.
        /// </summary>
        public void Initialize()
        {
            // ModuleName must be assigned before the registrations, because every AddItem call
            // below reads it as its module argument at call time. Moving this line after them
            // would pass the previous value instead.
            ModuleName = "Beacon Module";
            // These three flags and PersistLocal are inherited members; this class only assigns
            // them. Settings here are marked unencrypted, not global, and persisted locally.
            EncryptedCollection = false;
            GlobalSettings = false;

            PersistLocal = true;
            // Keys lists each key constant declared above exactly once, in an order different from
            // both the declarations and the AddItem calls, so none of the three can be matched to
            // another by position. A setting given an AddItem call but no entry here would be
            // registered yet missing from this array.
            Keys = new string[] {
            Key_LocationID,
            Key_ClientID,
            Key_PupCharageableCodes,
            Key_PUPDispatchNumber,
            Key_PupPickupType,
            Key_PUPRouteNumber,
            Key_DisplayCount,
            Key_Comment,
            Key_Scan_PUP,
            Key_Scan_SIP,
            Key_Scan_Van,
            Key_Scan_SOP,
            Key_Scan_COMM,
            Key_Scan_Rex82,
            Key_Scan_Rex83,
            Key_ReadType,
            Key_VanType,
            Key_DatabasePurgeWindow,
            Key_FileParserName,
            Key_ScaleParserName,
            Key_DataSourcePath,
            Key_Country,
            Key_LogEnabled,
            Key_LogPath,
            Key_DimUnits,
            Key_WeightUnits,
            Key_EmployeeID,
            Key_RouteNumber,
            Key_Threads,
            Key_AirBillType,
            Key_Sender,
            Key_SIPRouteNumber,
            Key_SOPRouteNumber,
            Key_SaveAfterTab,
            Key_ScanGun,
            Key_EntryMethod,
            Key_Comment_STAT,
            Key_Scan_STAT14,
            Key_Scan_STAT55,
            Key_Scan_STAT56,
            Key_Scan_STAT65,
            Key_Scan_STAT67,
            Key_Scan_STAT71,
            Key_Scan_STAT72,
            Key_Scan_STAT68,
            Key_Scan_PUX46,
            Key_Scan_PUX23,
            Key_PuxStopType,
            Key_PuxDropBoxNumber,
            Key_Scan_STAT66Scan,
            Key_Scan_STAT44Scan,
            Key_Scan_STAT41Scan,
            Key_Scan_STAT37Scan,
            Key_Scan_STAT34Scan,
            Key_Scan_STAT33Scan,
            Key_Scan_STAT32Scan,
            Key_Scan_STAT31Scan,
            Key_Scan_STAT22Scan,
            Key_Scan_STAT20Scan,
            Key_Scan_STAT19Scan,
            Key_Scan_STAT18Scan,
            Key_Scan_DEX07,
            Key_Scan_DEX08,
            Key_Scan_DEX17,
            Key_Scan_Dex01,
            Key_Scan_DEX03,
            Key_DexPackagePlacement,
            Key_DexReleaseNameOrNumber,
            Key_DexShipperName,
            Key_DexRecipientPostalCode,
            Key_DexComments,
            Key_DexSignedFlag,
            Key_Delivery_Location_Code,
            Key_Delivery_RouteNumber,
            Key_RefuseReason,
            Key_DexRecipientAddress,
            Key_DexRecipinetName,
            Key_DexFutureDeliveryDate,
            Key_DexReattemptTime,
            Key_PODDeliveryLocation,
            Key_ScanPOD,
            Key_ScanPODEDR,
            Key_PODRounteNumber,
            Key_Track_Postal_Code,
            Key_HALScan,
            Key_CustomScanDate,
            Key_Scan_STAT50,
            Key_Scan_STAT53,
            Key_Scan_STAT57,
            Key_Scan_STAT63,
            Key_Scan_STAT73,
            Key_Scan_STAT74,
            };

            // Builds the choice strings "1" through "19": the loop starts at 1 and stops before
            // 20, so the list holds 19 entries.
            var displayWindow = new List<string>();
            for (int i = 1; i < 20; i++)
            { displayWindow.Add(i.ToString()); }

            // Every AddItem call uses the same argument order: key, display label, module name, a
            // bool, default value as text, a second text argument (always "" here), implementation
            // level (always Person), value type, choice array or null, and two more bools. Log
            // Path defaults to a literal folder path; Log Enabled is a bool stored as the text
            // "false".
            AddItem(Key_LogPath, "Log Path", ModuleName, false, @"C:\Beacon\Logging\", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_LogEnabled, "Log Enabled", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            // Parser names, data path, country, location ID and client ID are all strings that
            // start as "", with no choice list.
            AddItem(Key_FileParserName, "File Parser", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_ScaleParserName, "Scale Parser", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_DataSourcePath, "File Data Path", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_Country, "Country", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_LocationID, "Location ID", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_ClientID, "Client ID", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_DisplayCount, "Display Count", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_Comment, "Comment Scan", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            // Days to keep is int-typed with default text "3" and offers the 19 entries of
            // displayWindow as its choices. ToArray creates a separate array on each call, so the
            // items do not share one array instance.
            AddItem(Key_DatabasePurgeWindow, "Days to keep", ModuleName, false, @"3", "", SettingsImplementationLevel.Person, typeof(int), displayWindow.ToArray(), false, false);
            AddItem(Key_DisplayCount, "Display Window", ModuleName, false, @"100", "", SettingsImplementationLevel.Person, typeof(int), displayWindow.ToArray(), false, false);

            // Scan toggles are bools stored as text. Of all items in this method whose label ends
            // in "Scan", only Rex 82 and Rex 83 default to "true"; every other one defaults to
            // "false".
            AddItem(Key_Scan_PUP, "PUP Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_SIP, "SIP Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_SOP, "SOP Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_Van, "VAN Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_COMM, "COMM Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_Rex82, "Rex 82 Scan", ModuleName, false, @"true", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_Rex83, "Rex 83 Scan", ModuleName, false, @"true", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);

            // STAT and PUX toggles, all "false". The STAT Comment registered after them is a
            // string with an empty default.
            AddItem(Key_Scan_STAT14, "Stat 14 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT55, "Stat 55 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT56, "Stat 56 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT65, "Stat 65 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT67, "Stat 67 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT71, "Stat 71 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT72, "Stat 72 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT68, "Stat 68 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_PUX46, "PUX 46 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_PUX23, "PUX 23 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Comment_STAT, "STAT Comment", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);

            // A second run of STAT toggles, registered exactly like the ones above with default
            // "false".
            AddItem(Key_Scan_STAT50, "Stat 50 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT53, "Stat 53 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT57, "Stat 57 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT63, "Stat 63 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT73, "Stat 73 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT74, "Stat 74 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);

            // The POD and POD EDR toggles default to "false", so neither scan is on for a new
            // person until it is changed.
            AddItem(Key_ScanPOD, "POD Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_ScanPODEDR, "POD EDR Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);

            // These use the constants whose C# names end in "Scan". Each defaults to "false".
            AddItem(Key_Scan_STAT66Scan, "Stat 66 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT44Scan, "Stat 44 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT41Scan, "Stat 41 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT37Scan, "Stat 37 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT34Scan, "Stat 34 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT33Scan, "Stat 33 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT32Scan, "Stat 32 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT31Scan, "Stat 31 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT22Scan, "Stat 22 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT20Scan, "Stat 20 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT19Scan, "Stat 19 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_STAT18Scan, "Stat 18 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);

            // DEX 07, 08, 17, 03 and 01 and the HAL toggle are all bools defaulting to "false".
            AddItem(Key_Scan_DEX07, "DEX 07 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_DEX08, "DEX 08 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_DEX17, "DEX 17 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_DEX03, "DEX 03 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_Scan_Dex01, "DEX 01 Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_HALScan, "HAL Scan", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);

            // Enum-typed items get the member name from ToString as their default text
            // (ReadType.READ_FILE becomes "READ_FILE") and the enum type as the value type.
            // Together with Key_PupPickupType and Key_EntryMethod below, these are the only calls
            // that pass true as the last argument.
            AddItem(Key_ReadType, "Process Method", ModuleName, false, ReadType.READ_FILE.ToString(), "", SettingsImplementationLevel.Person, typeof(ReadType), null, false, true);
            AddItem(Key_VanType, "Van Scan Type", ModuleName, false, VanScanDeliveryDayType.AutoSelect.ToString(), "", SettingsImplementationLevel.Person, typeof(VanScanDeliveryDayType), null, false, true);
            // DimensionMeasurementType and WeightType are named by full namespace path. Their
            // defaults become the text "Centimeters" and "Kilograms".
            AddItem(Key_DimUnits, "Dim Units", ModuleName, false, PriraVik.BusinessObjects.Enums.DimensionMeasurementType.Centimeters.ToString(), "", SettingsImplementationLevel.Person, typeof(PriraVik.BusinessObjects.Enums.DimensionMeasurementType), null, false, true);
            AddItem(Key_WeightUnits, "Weight Units", ModuleName, false, PriraVik.BusinessObjects.Enums.WeightType.Kilograms.ToString(), "", SettingsImplementationLevel.Person, typeof(PriraVik.BusinessObjects.Enums.WeightType), null, false, true);

            // POD route, van route and employee ID are strings with empty defaults.
            AddItem(Key_PODRounteNumber, "POD Route Number", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_RouteNumber, "Van Route Number", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_EmployeeID, "Employee ID", ModuleName, false, "", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            // Threads defaults to "5" and Airbill Type to "1". Both are int-typed with a null
            // choice array.
            AddItem(Key_Threads, "Threads", ModuleName, false, @"5", "", SettingsImplementationLevel.Person, typeof(int), null, false, false);
            AddItem(Key_AirBillType, "Airbill Type", ModuleName, false, @"1", "", SettingsImplementationLevel.Person, typeof(int), null, false, false);
            AddItem(Key_Sender, "Sender", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(int), null, false, false);

            // The PUP dispatch number, route number and chargeable codes are all strings with
            // empty defaults.
            AddItem(Key_PUPDispatchNumber, "PUP Dispatch No", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_PUPRouteNumber, "Pup Route Number", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_PupCharageableCodes, "Pup Codes", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            // Enum-typed with PickupStopType.NONE, so the default text is "NONE", and true as the
            // last argument.
            AddItem(Key_PupPickupType, "Van Scan Type", ModuleName, false, PickupStopType.NONE.ToString(), "", SettingsImplementationLevel.Person, typeof(PickupStopType), null, false, true);

            // Route numbers for SIP and SOP are separate strings, each empty by default, kept
            // apart from the van, PUP, POD and DEX route numbers.
            AddItem(Key_SIPRouteNumber, "SIP Route Number", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);

            AddItem(Key_SOPRouteNumber, "SOP Route Number", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);

            // Scan Gun and Save After Tab are bools defaulting to "false". Entry Method is
            // enum-typed with default text "Manual".
            AddItem(Key_ScanGun, "Scan Gun", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_SaveAfterTab, "Save After Tab", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_EntryMethod, "Entry Method", ModuleName, false, ShipmentAddMethod.Manual.ToString(), "", SettingsImplementationLevel.Person, typeof(ShipmentAddMethod), null, false, true);

            // PUX stop type and drop box number are text with defaults "R" and "999".
            // typeof(String) is the same System.String as the typeof(string) used elsewhere.
            AddItem(Key_PuxStopType, "PUX Stop Type", ModuleName, false, @"R", "", SettingsImplementationLevel.Person, typeof(String), null, false, false);
            AddItem(Key_PuxDropBoxNumber, "PUX Drop Box Number", ModuleName, false, @"999", "", SettingsImplementationLevel.Person, typeof(String), null, false, false);

            // The POD and DEX location codes are typed as DexDeliveryLocation but get empty
            // default text rather than a member name, and they pass false as the last argument,
            // unlike the enum-default items above.
            AddItem(Key_PODDeliveryLocation, "POD Loc Code", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(DexDeliveryLocation), null, false, false);

            AddItem(Key_Delivery_Location_Code, "DEX Loc Code", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(DexDeliveryLocation), null, false, false);
            // DEX route number and refuse reason are plain strings, empty by default.
            AddItem(Key_Delivery_RouteNumber, "DEX Route No", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_RefuseReason, "DEX Refuse", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);

            AddItem(Key_Track_Postal_Code, "Track Station Postal Code", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);

            // DEX recipient address, name and future delivery date start empty. The reattempt time
            // defaults to the text "1030", stored as a string.
            AddItem(Key_DexRecipientAddress, "DEX Recipient Address", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_DexRecipinetName, "DEX Recipient Name", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_DexFutureDeliveryDate, "DEX Future Delivery Date", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_DexReattemptTime, "DEX Reattempt Time", ModuleName, false, @"1030", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);

            // DEX detail fields: package placement, release number, shipper name, recipient postal
            // code and comments are strings defaulting to "". The signature flag is the only bool,
            // defaulting to "false".
            AddItem(Key_DexPackagePlacement, "DEX Package Placement", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_DexReleaseNameOrNumber, "DEX Release Number", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_DexShipperName, "DEX Shipper Name", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_DexRecipientPostalCode, "DEX Recipient Postal", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_DexComments, "DEX Comments", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(string), null, false, false);
            AddItem(Key_DexSignedFlag, "DEX Signature Flag", ModuleName, false, @"false", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
            AddItem(Key_CustomScanDate, "Edit Custom Scan Date", ModuleName, false, @"", "", SettingsImplementationLevel.Person, typeof(bool), null, false, false);
        }
    }
}
