/*
 * Declares the enums that shipping code shares for processing mode, shipment status, searches,
 * sorting, label and printer formats, customs documents and EDI upload. It also declares
 * SettingsConstants, which holds display names and key strings for settings. Display text comes
 * from the Description attribute, drop-down text from DropDownDisplay, and code strings from
 * PELVAVIOConversion, each attached to individual members. Several enums give one value several
 * names. Such aliases are the same number at run time, so stored values cannot tell them apart,
 * and the name Enum.ToString picks for a shared value is not guaranteed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using PELVAVIO.Shipping.BusinessObjects.ConfigurationItems;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.Converters;
using System.IO;
using System.Windows.Controls;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// Specifies the method used to process the shipments.
    /// </summary>
    public enum ProcessingMethod
    {
        /// <summary>
        /// NONE is 0 and therefore the default, though it is declared after the others. Further
        /// down, Hospital, PDI and Mass equal Group (20), and RalriNia_CS and MassRalriNia equal
        /// RalriNia (30). C# rejects an alias and its target as separate case labels in one switch.
        /// </summary>
        [Description("Single")]
        Single = 10,
        [Description("Group")]
        Group = 20,
        [Description("RalriNia")]
        RalriNia = 30,
        [Description("Please Select")]
        NONE = 0,
        // Names 052's screens use.
        [Description("Group")]
        Hospital = Group,
        /// <summary>
        /// ACS (32) and ECS (34) are new values and carry no Description attribute.
        /// </summary>
        ACS = 32,
        [Description("RalriNia")]
        RalriNia_CS = RalriNia,
        ECS = 34,
        [Description("Group")]
        PDI = Group,
        [Description("Group")]
        Mass = Group,
        [Description("RalriNia")]
        MassRalriNia = RalriNia
    }

    /// <summary>
    /// Possible states of a given shipment.
    /// </summary>
    public enum ShipmentStatus
    {
        /// <summary>
        /// None is 0, so an uninitialised ShipmentStatus displays as All.
        /// </summary>
        [Description("All")]
        None = 0,
        [Description("All Except Deleted")]
        AllExceptDeleted = 5,
        [Description("Hold")]
        Hold = 10,
        [Description("Shipped")]
        Shipped = 20,
        [Description("Deleted")]
        Deleted = 30,
        [Description("Closed")]
        Closed = 40,
        [Description("EDI Transmitted")]
        EDIXFer = 50,
        [Description("Partially Printed")]
        PartPrinted = 75,
        [Description("Created")]
        Created = 85,
        [Description("ERROR")]
        ERROR = 90,
        // Names 052's screens use.
        [Description("Shipped")]
        Processed_ReturnsLabel = Shipped,
        /// <summary>
        /// Each alias in this block shares its target's number. For example, Printed,
        /// Label_Printed, AutoArchiveAccepted and DeliveryNotification are all 20, so once stored
        /// they are indistinguishable from Shipped.
        /// </summary>
        [Description("Shipped")]
        AutoArchiveAccepted = Shipped,
        [Description("Partially Printed")]
        AutoArchiveWarning = PartPrinted,
        [Description("Shipped")]
        DeliveryNotification = Shipped,
        [Description("Partially Printed")]
        PrintError = PartPrinted,
        [Description("ERROR")]
        LogicError = ERROR,
        [Description("ERROR")]
        ServiceError = ERROR,
        [Description("ERROR")]
        LabelError = ERROR,
        [Description("Shipped")]
        Printed = Shipped,
        [Description("Shipped")]
        Label_Printed = Shipped,
        [Description("Closed")]
        Manifest = Closed,
        [Description("Hold")]
        UnprintedOnHold = Hold,
        [Description("Hold")]
        Saved = Hold,
        /// <summary>
        /// Exported, ManuallyExported, PendingDocumentUpload and 110 to 113 are new values. The
        /// other members after them reuse earlier numbers.
        /// </summary>
        [Description("Exported")]
        Exported = 104,
        [Description("Manually Exported")]
        ManuallyExported = 105,
        [Description("ERROR")]
        ValidationFailed = ERROR,
        [Description("Created")]
        InProcess = Created,
        [Description("Pending Document Upload")]
        PendingDocumentUpload = 108,
        [Description("Deleted")]
        PendingDeletion = Deleted,
        [Description("Open")]
        Open = 110,
        [Description("Incomplete")]
        Incomplete = 111,
        [Description("Other")]
        Other = 112,
        [Description("History")]
        HistoryStatuses = 113
    }

    /// <summary>
    /// Numbered 0 to 5 independently of ShipmentStatus. Shipped is 1 here and 20 there, so casting
    /// one enum to the other by number yields a different or unnamed member.
    /// </summary>
    public enum HistoryShipmentStatusTypes
    {
        [Description("All")]
        All = 0,
        [Description("Confirmed")]
        Shipped = 1,
        [Description("Deleted")]
        Deleted = 2,
        [Description("Closed")]
        Closed = 3,
        [Description("Unknown")]
        Unknown = 4,
        [Description("Open")]
        Open = 5
    }

    /// <summary>
    /// Implicit values 0 to 3 in declaration order. Error is the default, and inserting or
    /// reordering members changes the stored numbers.
    /// </summary>
    public enum MessageType
    {
        Error,
        Warning,
        Information,
        None
    }

    /// <summary>
    /// None is 0 and therefore the default, though declared last. The other members step by ten.
    /// </summary>
    public enum ValidationErrorCategory
    {
        Dialog = 10,
        Service = 20,
        XML = 30,
        None = 0
    }

    /// <summary>
    /// Possible types of Template searches
    /// </summary>
    public enum TemplateFieldSearchNames
    {
        /// <summary>
        /// Members take implicit values 0 to 6 in this order. Name is the default, and reordering
        /// the members renumbers them.
        /// </summary>
        Name,
        Contact,
        Company,
        Address1,
        City,
        Country,
        Reference
    }

    /// <summary>
    /// Most members carry both a DropDownDisplay label and a Description, and the two can differ.
    /// For example, SenderID's Description lacks the space its label has.
    /// </summary>
    public enum SearchType
    {
        [DropDownDisplay("None")]
        [Description("None")]
        None = 0,
        [DropDownDisplay("Consignment No.")]
        [Description("Consignment No.")]
        ConsignmentNumber = 10,
        [DropDownDisplay("Integration ID")]
        [Description("Integration ID")]
        IntegrationID = 20,
        [DropDownDisplay("Reference")]
        [Description("Reference")]
        Reference = 30,
        [DropDownDisplay("Company")]
        [Description("Company")]
        Company = 40,
        [DropDownDisplay("Contact")]
        [Description("Contact")]
        Contact = 50,
        [DropDownDisplay("Address 1")]
        [Description("Address 1")]
        Address1 = 60,
        [DropDownDisplay("City")]
        [Description("City")]
        City = 70,
        [DropDownDisplay("Postal Code")]
        [Description("Postal Code")]
        PostalCode = 80,
        [DropDownDisplay("Country/Territory")]
        [Description("Country/Territory")]
        Country = 90,
        [DropDownDisplay("Account No.")]
        [Description("Account No.")]
        Account = 100,
        [DropDownDisplay("PELVAVIO Entity")]
        [Description("PELVAVIO Entity")]
        Entity = 110,
        [DropDownDisplay("Service")]
        [Description("Service")]
        Service = 120,
        [DropDownDisplay("Ship Date")]
        [Description("Ship Date")]
        ShipDate = 130,
        /// <summary>
        /// ShipDateEnd has only DropDownDisplay, and its value 220 breaks the step-of-ten run.
        /// PackageReference and ShowHistoryThirtyDays below have only a Description.
        /// </summary>
        [DropDownDisplay("Ship Date End")]
        ShipDateEnd = 220,
        [DropDownDisplay("Shipment Status")]
        [Description("Shipment Status")]
        Status = 140,
        [DropDownDisplay("Process Time")]
        [Description("Process Time")]
        ProcessTime = 150,
        [DropDownDisplay("User Name")]
        [Description("User Name")]
        UserName = 160,
        [DropDownDisplay("User ID")]
        [Description("User ID")]
        UserID = 170,
        [DropDownDisplay("Group ID")]
        [Description("Group ID")]
        GroupID = 180,
        [DropDownDisplay("Shipment Grouping Type")]
        [Description("Shipment Grouping Type")]
        ShipmentServiceTypeGrouping = 190,
        [DropDownDisplay("Sender ID")]
        [Description("SenderID")]
        SenderID = 200,
        // Names 052's screens use.
        [Description("Package Reference")]
        PackageReference = 221,
        [Description("Last Thirty Days")]
        ShowHistoryThirtyDays = 222
    }

    /// <summary>
    /// Shared fields reuse SearchType's numbers: Company 40 through AccountNumber 100, which
    /// matches Account. However, AddressID 20 equals SearchType.IntegrationID and Phone 200 equals
    /// SearchType.SenderID, so a numeric cast between the two enums changes their meaning.
    /// </summary>
    public enum AddressSearchType
    {
        [Description("None")]
        None = 0,
        [Description("Address ID")]
        AddressID = 20,
        [Description("Company")]
        Company = 40,
        [Description("Contact")]
        Contact = 50,
        [Description("Address 1")]
        Address1 = 60,
        [Description("City")]
        City = 70,
        /// <summary>
        /// State is 71, between City (70) and PostalCode (80). Declaration order is not numeric
        /// order, as AccountNumber (100) follows Phone (200).
        /// </summary>
        [Description("State")]
        State = 71,
        [Description("Postal Code")]
        PostalCode = 80,
        [Description("Country/Territory")]
        Country = 90,
        [Description("Phone")]
        Phone = 200,
        [Description("Account Number")]
        AccountNumber = 100

    }

    /// <summary>
    /// None is 1, so default(GroupShipSortType) is 0, which names no member. An unassigned field
    /// therefore does not show the Select entry.
    /// </summary>
    public enum GroupShipSortType
    {
        [Description("Select")]
        None = 1,

        [Description("Company")]
        Company = 10,

        [Description("City")]
        City = 20,

        [Description("Postal Code")]
        PostalCode = 30,

        [Description("Country")]
        Country = 40
    }

    /// <summary>
    /// Integration is 0 and the default. HoldFile displays as Saved Shipments.
    /// </summary>
    public enum ScreenLookupType
    {
        [Description("Integration ID")]
        Integration = 0,
        [Description("Address Book")]
        AddressBook  = 1,
        [Description("Saved Shipments")]
        HoldFile = 2
    }

    /// <summary>
    /// Values 0 to 5 with All as the default. Domestic and International display as outbound
    /// subsets.
    /// </summary>
    public enum SearchServiceGroupingType
    {
        [Description("All Shipments")]
        All = 0,
        [Description("Outbound Only")]
        OutboundOnly = 1,
        [Description("Outbound Domestic")]
        Domestic = 2,
        [Description("Outbound International")]
        International = 3,
        [Description("Returns")]
        Returns = 4,
        [Description("RalriNia")]
        RalriNia = 5
    }

    /// <summary>
    /// Equal is 0 and the default. Each Description holds the symbol or phrase shown for the
    /// comparison, for example ≠ for NotEqual.
    /// </summary>
    public enum SearchQualifier
    {
        [Description("=")]
        Equal = 0,
        [Description("≠")]
        NotEqual = 1,
        [Description("Starts With")]
        StartsWith = 2,
        [Description("Ends With")]
        EndsWith = 3,
        [Description("Contains")]
        Contains = 4,
        // Names 052's screens use.
        [Description("Does Not Contain")]
        NotContains = 5
    }

    /// <summary>
    /// Coded members step by ten from NONE (0) to N (80), and each Description gives the display
    /// text.
    /// </summary>
    public enum CertificateOfOrigin
    {
        /// <summary>
        /// PELVAVIOConversion holds the code string for each member. NONE maps to an empty string.
        /// </summary>
        [PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOConversion("")]
        [Description("Please Select")]
        NONE = 0,
        [PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOConversion("A")]
        [Description("A")]
        A = 10,
        [PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOConversion("ATR")]
        [Description("ATR")]
        ATR = 20,
        [PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOConversion("ECO")]
        [Description("Electronic Certificate of Origin")]
        ECO = 30,
        [PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOConversion("EUR1")]
        [Description("EUR1 Movement Certificate")]
        EUR1 = 40,
        [PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOConversion("EUR2")]
        [Description("EUR2 Movement Certificate")]
        EUR2 = 50,
        [PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOConversion("EUR3")]
        [Description("EUR3 Movement Certificate")]
        EUR3 = 60,
        [PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOConversion("INV")]
        [Description("Invoice")]
        INV = 70,
        [PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOConversion("N")]
        [Description("NAFTA")]
        N = 80,
        // Names 052's screens use.
        Form_B = 81,
        /// <summary>
        /// Form_B through Other_Country_Specific_Declaration (81 to 86) carry no PELVAVIOConversion
        /// or Description attribute, so an attribute lookup finds nothing for them.
        /// </summary>
        Form_P = 82,
        Form_T = 83,
        Generalised_System_of_Preference = 84,
        MSA = 85,
        Other_Country_Specific_Declaration = 86
    }

    /// <summary>
    /// No member is 0, so an unassigned CloseMethodType holds a value with no name.
    /// </summary>
    public enum CloseMethodType
    {
        ManfiestID = 10,
        ConsignmentNumbers = 20
    }

    /// <summary>
    /// Bottom is 5 and Top is 10. With no zero member, the default value is unnamed.
    /// </summary>
    public enum DocTabOrientations
    {
        Bottom = 5,
        Top = 10
    }

    /// <summary>
    /// Contiguous values 0 to 22. Four Eltron and four Zebra models come first, then DIB, PDF and
    /// PNG families of four. The 3_5x5 sizes are appended as 20 to 22 in PNG, PDF, DIB order,
    /// outside their families' runs.
    /// </summary>
    public enum LabelTypes
    {
        Eltron199 = 0,
        Eltron299 = 1,
        Eltron399 = 2,
        Eltron499 = 3,
        Zebra188 = 4,
        Zebra288 = 5,
        Zebra388 = 6,
        Zebra488 = 7,
        DIB = 8,
        DIB4x6 = 9,
        DIB4x8 = 10,
        DIB4x9 = 11,
        PDF = 12,
        PDF4x6 = 13,
        PDF4x8 = 14,
        PDF4x9 = 15,
        PNG = 16,
        PNG4x6 = 17,
        PNG4x8 = 18,
        PNG4x9 = 19,
        PNG3_5x5 = 20,
        PDF3_5x5 = 21,
        DIB3_5x5 = 22
    }

    /// <summary>
    /// Both this enum and PrinterTypes use 0 for the no-printer choice, so an unset field means
    /// none.
    /// </summary>
    public enum PaperPrinterType
    {
        None = 0,
        Laser = 1,
        FormFeed = 2
    }

    public enum PrinterTypes
    {
        NoLabel = 0,
        ThermalLabel = 1,
        TwoDBarcodeCustomLabel = 2,
        ThermalLabelMultipleFiles = 3,
        TheremalLabelSingleFile = 4
    }

    /// <summary>
    /// Only 10 and 30 are named. A default of 0, or 20, has no member and no Description.
    /// </summary>
    public enum PELVAVIOBatchPrintType
    {
        [Description("Print Now")]
        Print = 10,
        [Description("Save to history / Print later")]
        PrintLater = 30
    }

    /// <summary>
    /// NONE pairs an empty conversion code with Please Select. COM, EU and EX use their own names
    /// as both code and Description.
    /// </summary>
    public enum ExportDeclaration
    {
        [Description("Please Select")]
        [PELVAVIOConversion("")]
        NONE = 0,
        [Description("COM")]
        [PELVAVIOConversion("COM")]
        COM = 1,
        [Description("EU")]
        [PELVAVIOConversion("EU")]
        EU = 2,
        [Description("EX")]
        [PELVAVIOConversion("EX")]
        EX = 3,
        // Names 052's screens use.
        T1 = 4,
        /// <summary>
        /// T1 to T3 (4 to 6) have no attributes, unlike the coded members above.
        /// </summary>
        T2 = 5,
        T3 = 6
    }

    /// <summary>
    /// One member below is also named MRN, which C# allows; it is written MRN.MRN. That member, TRN
    /// and ITN (4 to 6) carry no attributes.
    /// </summary>
    public enum MRN
    {
        /// <summary>
        /// NONE is 0 with an empty conversion string. The other codes come from PELVAVIOConversion,
        /// not from the Description.
        /// </summary>
        [Description("Please Select")]
        [PELVAVIOConversion("")]
        NONE = 0,
        [Description("T1 Clearance")]
        [PELVAVIOConversion("T1")]
        T1 = 1,
        [Description("T2 Clearance")]
        [PELVAVIOConversion("T2")]
        T2 = 2,
        [Description("T2LF Clearance")]
        [PELVAVIOConversion("T2LF")]
        T2LF = 3,
        // Names 052's screens use.
        MRN = 4,
        TRN = 5,
        ITN = 6
    }

    /// <summary>
    /// Numbered from 1 with no zero member. Each Description and PELVAVIOConversion hold the same
    /// text, which for sFTP and DropFile differs from the member name, so ToString returns a
    /// different string than the code for those two.
    /// </summary>
    public enum EDIUploadType
    {
        [Description("PriraVikNet")]
        [PELVAVIOConversion("PriraVikNet")]
        sFTP = 1,
        [Description("Seaburger")]
        [PELVAVIOConversion("Seaburger")]
        Seaburger = 2,
        [Description("File Copy")]
        [PELVAVIOConversion("File Copy")]
        DropFile = 3
    }

    /// <summary>
    /// Steps of ten from 10 with no zero member. Each Description states how one package is
    /// identified among the integration records.
    /// </summary>
    public enum IntegrationPackageMappingApproach
    {
        [Description("All Records represent a unique package")]
        All = 10,
        [Description("Packages have a unique reference")]
        UniqueReference = 20,
        [Description("Packages have unique DIM, Weight, Quantity")]
        UniqueTraits = 30,
        [Description("Unique Sequence Number (Package Index)")]
        SequenceNumber = 40
    }

    /// <summary>
    /// Holds setting display names and key strings as const fields. Other assemblies get these
    /// values copied in when they are built, so a change needs those assemblies rebuilt.
    /// </summary>
    public static class SettingsConstants
    {
        public const string COLSOLIDATION_PROMPT = "Consolidation Prompt";
        public const string COLSOLIDATION_ENABLED = "Consolidation Enabled";
        public const string COLSOLIDATION_PROMPT_KEY = "PELVAVIO_20190710_Consolidation_Prompt";
        public const string COLSOLIDATION_ENABLED_KEY = "PELVAVIO_20190710_Consolidation_Enabled";
        
        public const string ALLOW_SENDER_EDIT = "Allow Sender Edit in Shipping";
        public const string ALLOW_SENDER_EDIT_KEY = "PELVAVIO_20190910_Allow_Sender_Edit";

        /// <summary>
        /// A separate setting from the debug file option below: both its key and its label differ.
        /// </summary>
        public const string ADVANCED_DEBUG_CAPTURE_KEY = "ADVANCED_DEBUG_CAPTURE";
        public const string ADVANCED_DEBUG_CAPTURE = "Advanced Debug Output";

        /// <summary>
        /// Same strings as AdvancedDebug's Key and Name, held here as separate literals.
        /// </summary>
        public const string ADVANCED_DEBUG_FILE_KEY = "AdvancedDebutOutputFIle";
        public const string ADVANCED_DEBUG_FILE = "Debug Process Log File";

        /// <summary>
        /// BATCH_ENABLED and MANUAL_CONSIGNMENT_NUMBERS have no paired display-name constant.
        /// BATCH_PROMPT below stands alone as a display string.
        /// </summary>
        public const string BATCH_ENABLED = "PELVAVIO_BATCH_ENABLED";
        public const string MANUAL_CONSIGNMENT_NUMBERS = "PELVAVIO_MANUAL_CONSIGNMENT_NUMBERS";

        public const string BATCH_PROMPT = "Batch Enabled";

        #region PELVAVIO_20290723_ManifestPrintOptions        
        public const string DETAILEDMANIFEST_PRINTOPTION_NAME = "Manifest Printing - Detailed";
        public const string DETAILEDMANIFEST_PRINTOPTION_KEY = "PELVAVIO_20190723_DetailedManifestPrintOption";

        public const string SUMMARYMANIFEST_PRINTOPTION_NAME = "Manifest Printing - Summary";
        public const string SUMMARYMANIFEST_PRINTOPTION_KEY = "PELVAVIO_20190723_SummaryManifestPrintOption";

        public const string PDF417MANIFEST_PRINTOPTION_NAME = "Manifest Printing - PDF417";
        public const string PDF417MANIFEST_PRINTOPTION_KEY = "PELVAVIO_20190723_PDF417ManifestPrintOption";

        public const string PDF417_FORMATOPTION_NAME = "PDF417 Format";
        public const string PDF417_FORMATOPTION_KEY = "PELVAVIO_20190723_PDF417FormatOption";
        #endregion
        
        #region PELVAVIO_20200407_RALRINIA
        public const string RALRINIA_ENABLED = "RalriNia Enabled";
        public const string RALRINIA_ENABLED_KEY = "PELVAVIO_20200407_RALRINIA_ENABLED";

        public const string DO_NOT_PRINT_RALRINIA_CI = "Do Not Print Ralrinia CI";
        public const string DO_NOT_PRINT_RALRINIA_CI_KEY = "PELVAVIO_20200407_NO_RALRINIA_CI";
        #endregion

        #region PELVAVIO_20200612_Pricing_Login
        public const string PRICING_LOGIN_NAME = "Pricing Login User";
        public const string PRICING_LOGIN_KEY = "PELVAVIO_20200612_PricingLoginUser";
        #endregion

        #region PELVAVIO_20200612_Pricing_Password
        /// <summary>
        /// Only the names and keys of the pricing and tracking credential settings are held here.
        /// No credential value appears in these constants.
        /// </summary>
        public const string PRICING_PASSWORD_NAME = "Pricing Password";
        public const string PRICING_PASSWORD_KEY = "PELVAVIO_20200612_PricingPassword";
        #endregion

        #region PELVAVIO_20200716_Track_Login
        public const string TRACK_LOGIN_NAME = "Track Login User";
        public const string TRACK_LOGIN_KEY = "PELVAVIO_20200714_TrackingLoginUser";
        #endregion

        #region PELVAVIO_20200612_Track_Password
        public const string TRACK_PASSWORD_NAME = "Track Password";
        public const string TRACK_PASSWORD_KEY = "PELVAVIO_20200714_TrackingPassword";
        #endregion

        #region PELVAVIO_20200716_Rating
        public const string RATING_ENABLED = "Rating Enabled";
        public const string RATING_ENABLED_KEY = "PELVAVIO_20200716_RATING_ENABLED";
        #endregion
       
        #region PELVAVIO_20200902_ACSDryIcePrintOption
        public const string PRINTACSDRYICEDOCUMENTOPTION_NAME = "Print ACS Dry Ice Document";
        /// <summary>
        /// The double underscore before KEY is part of the identifier, as in the
        /// ALLOWERRORCORRECTION and BATCHERRORLABELTYPEOPTION keys. Each of those three groups also
        /// has a _LOCALIZEDNAMEKEY constant.
        /// </summary>
        public const string PRINTACSDRYICEDOCUMENTOPTION__KEY = "PELVAVIO_20200902_PrintACSDryIceDocumentsOption";
        public const string PRINTACSDRYICEDOCUMENTOPTION_LOCALIZEDNAMEKEY = "PELVAVIO_Setting_Print_ACS_Dry_Ice_Document_Option";
        #endregion

        #region PELVAVIO_20200716_Consolidated_CI_Enabled
        public const string CONSOLIDATED_CI_ENABLED = "Consolidated CI Enabled";
        public const string CONSOLIDATED_CI_ENABLED_KEY = "PELVAVIO_20200716_CCI_ENABLED";
        #endregion


        #region PELVAVIO_20201015_ShipDateUpdate_Enabled
        /// <summary>
        /// Unlike most keys here, this one lacks the PELVAVIO_ prefix.
        /// </summary>
        public const string SHIPDATEUPDATE_ENABLED = "Ship Date Update Enabled";
        public const string SHIPDATEUPDATE_ENABLED_KEY = "ShipDateUpdateEnabled_20201015";
        #endregion

        #region PELVAVIO_20201217_Use_New_Shipping_Service
        public const string USE_NEW_SHIPPING_SERVICE = "Use New Shipping Service";
        public const string USE_NEW_SHIPPING_SERVICE_KEY = "PELVAVIO_20201217_Use_Ship_Svc";
        #endregion

        #region PELVAVIO_20210120_AllowErrorCorrection
        /// <summary>
        /// Must stay equal to AllowErrorCorrection's Name, Key and LocalizedNameKey, which repeat
        /// these strings as literals.
        /// </summary>
        public const string ALLOWERRORCORRECTION_NAME = "Allow Error Correction";
        public const string ALLOWERRORCORRECTION__KEY = "PELVAVIO_20210120_AllowErrorCorrection";
        public const string ALLOWERRORCORRECTION_LOCALIZEDNAMEKEY = "PELVAVIO_Setting_ALLOW_ERROR_CORRECTION";
        #endregion

        #region PELVAVIO_20210122_BatchErrorLabelTypeOption
        /// <summary>
        /// Same pairing with BatchErrorLabelTypeOption's Name, Key and LocalizedNameKey.
        /// </summary>
        public const string BATCHERRORLABELTYPEOPTION_NAME = "Label Type on Batch Error";
        public const string BATCHERRORLABELTYPEOPTION__KEY = "PELVAVIO_20210122_BatchErrorLabelTypeOption";
        public const string BATCHERRORLABELTYPEOPTION_LOCALIZEDNAMEKEY = "PELVAVIO_Setting_BATCH_ERROR_LABEL_TYPE_OPTION";
        #endregion
    }
}
