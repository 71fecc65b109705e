/*
 * Holds the settings for one batch rating run. They describe the row source, which can be a
 * delimited file, an Excel worksheet or a SQL statement over a DSN. They also name the source
 * field for each shipment attribute and give fallback values, each of which can be switched on.
 * The constructor puts every member it touches into a known starting state: empty strings, false
 * flags, zero numbers and fixed enum members. ConnectionString is the one computed member. It
 * reads xlsVersion and FilePath each time it is called, so both should be set before it is read.
 * All other members simply store and return values, with no checks.
 */
using System;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Integration.Business;

namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    /// <summary>
    /// [Serializable] lets runtime serializers that honour the attribute copy this object's private
    /// fields, including the backing fields of the auto-properties below.
    /// </summary>
    [Serializable]
    public class MIBEVIO_BatchRateSettings : MIBEVIO_BatchConversions
    {
        #region Declarations
        /// <summary>
        /// _ExcelFile and _SQLBatch are independent flags, and nothing in this class stops both
        /// from being true at once.
        /// </summary>
        private bool _ExcelFile;
        /// <summary>
        /// ConnectionString reads only two inputs, this field and _FilePath. Any value here other
        /// than xls9x_2003 selects the ACE branch.
        /// </summary>
        private ExcelVersion _xlsVersion;
        private string _FilePath;
        /// <summary>
        /// Delimiter and qualifier are stored as strings, not chars. They can be empty, which is
        /// the constructor's value, or longer than one character, and nothing here checks their
        /// length.
        /// </summary>
        private string _Delimnter;
        private string _Qualifier;
        private bool _ColumnHeaders;
        private string _WorksheetName;
        private bool _SQLBatch;
        private string _SQLStatement;
        private string _SQLUser;
        private string _SQLPass;
        private string _SQLDSN;
        private string _ToolboxBatchProfileName;
        #endregion Declarations

        #region Constructor
        /// <summary>
        /// The setters only store values, so the order of the assignments has no effect. What
        /// matters is that each listed string starts empty rather than null. A new string property
        /// added without a line here would start null, unlike its neighbours.
        /// </summary>
        public MIBEVIO_BatchRateSettings()
        {
            #region Rate Settings Class Constructor
            ExcelFile = false;
            // With this starting value, ConnectionString yields the Jet 4.0 string until a caller
            // changes xlsVersion.
            xlsVersion = ExcelVersion.xls9x_2003;
            FilePath = string.Empty;
            Delimnter = string.Empty;
            Qualifier = string.Empty;
            ColumnHeaders = false;
            WorksheetName = string.Empty;
            SQLBatch = false;
            SQLStatement = string.Empty;
            SQLUser = string.Empty;
            SQLPass = string.Empty;
            SQLDSN = string.Empty;
            ToolboxBatchProfileName = string.Empty;
            #endregion Rate Settings Class Constructor

            #region Property Constructor
            // After construction, every shipment-detail string is empty rather than null. Code
            // reading them can call string methods on them unless a caller later assigns null.
            SenderCountry = string.Empty;
            SenderZip = string.Empty;
            RecipientCountry = string.Empty;
            RecipientZip = string.Empty;
            City = string.Empty;
            RecipientResidential = string.Empty;
            ServiceType = string.Empty;
            SignatureType = string.Empty;
            DGType = string.Empty;
            CODAmount = string.Empty;
            PackageType = string.Empty;
            PackageCount = string.Empty;
            PackageWeight = string.Empty;
            PackageHeight = string.Empty;
            PackageWidth = string.Empty;
            PackageLength = string.Empty;
            DeclaredValue = string.Empty;
            HomeDeliveryOptions = string.Empty;
            ReturnShipmentType = string.Empty;
            BrokerSelect = string.Empty;
            SaturdayDelivery = string.Empty;
            DryIce = string.Empty;
            ShipDate = string.Empty;
            InsightSpecialServiceField1 = string.Empty;
            InsightSpecialServiceField2 = string.Empty;
            InsightSpecialServiceField3 = string.Empty;
            InsightSpecialServiceField4 = string.Empty;

            LTLSkidTypeValue = string.Empty;
            LTLPayMentTerms = string.Empty;
            LTLAccount = string.Empty;
            LTLPayMentType = string.Empty;
            LTLClass = string.Empty;
            LTLInsideDelivery = string.Empty;
            LTLInsidePickup = string.Empty;
            LTLHazmat = string.Empty;
            LTLLiftGatePickup = string.Empty;
            LTLLiftGateDelivery = string.Empty;
            LTLFreezable = string.Empty;
            LTLCallBefore = string.Empty;
            LTLGuaranteedService = string.Empty;
            LTLLimitedAccessPickup = string.Empty;
            LTLLimitedAccessDelivery = string.Empty;
            LTLExtremeLength = string.Empty;

            // Every Enabled flag starts false, so the paired values below are switched off. They
            // still get concrete starting values, so turning a flag on never exposes a null
            // Country or an unset enum.
            DefaultSenderCountryEnabled = false;
            // A separate Country object is built for sender and for recipient. Changing
            // DefaultSenderCountry.Code therefore does not alter DefaultRecipientCountry.
            DefaultSenderCountry = new Country { Code = "US" };
            DefaultSenderZipEnabled = false;
            DefaultSenderZip = string.Empty;
            DefaultRecipientCountryEnabled = false;
            DefaultRecipientCountry = new Country { Code = "US" };
            DefaultRecipientZipEnabled = false;
            DefaultRecipientZip = string.Empty;
            DefaultResidentialEnabled = false;
            DefaultResidentialValue = false;
            RateAllServices = false;
            DefaultServiceEnabled = false;
            // The type is written in full because the string property ServiceType on this class
            // hides the enum type name. Inside this class, the bare name means the property.
            DefaultServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.PriorityOvernight;
            DefaultPackageTypeEnabled = false;
            DefaultPackageType = PackageTypes.YourPackaging;
            LTLEnableDefaultPackageType = false;
            LTLDefaultPackageType = LTLPackaging.BAG;
            LTLEnableDefaultPaymentType = false;
            LTLDefaultpaymenttype = FreightPayorRoleType.Shipper;
            // LTLEnableDefaultRole is assigned next to LTLDefaultpayterms, and
            // LTLEnableDefaultPaymentType next to LTLDefaultpaymenttype, which is a
            // FreightPayorRoleType. Follow the pairing in the Convert File Settings region when
            // changing either.
            LTLEnableDefaultRole = false;
            LTLDefaultpayterms = PaymentTypesLTL.Prepaid;
            LTLEnableDefaultAccountNumber = false;
            LTLDefaultAccountNumber = string.Empty;
            LTLEnableDefaultClass = false;
            LTLDefaultClass = string.Empty;
            // Unlike most default values here, DefaultCurrency has no Enabled flag beside it, so
            // it always carries a value. That value starts as USD.
            DefaultCurrency = CurrencyOptions.USD;
            DefaultSignatureTypeEnabled = false;
            DefaultSignatureType = SignatureTypes.NONE;
            DefaultWeightEnabled = false;
            // The numeric defaults start at zero with their flags off. A zero weight, dimension,
            // count or declared value is therefore a starting value, not a choice someone made.
            DefaultWeight = 0m;
            DefaultDimensionsEnabled = false;
            DefaultLength = 0m;
            DefaultWidth = 0m;
            DefaultHeight = 0m;
            DefaultPackageCountEnabled = false;
            DefaultPackageCount = 0;
            DefaultDeclaredValueEnabled = false;
            DefaultDeclaredValue = 0m;
            ReturnTransitTimes = false;
            DisplayChargeDetails = false;
            // The SmartPost defaults have no Enabled flags of their own. The hub ID starts empty,
            // while the endorsement and indicia type start on fixed enum members.
            SmartPost_DefaultHubID = string.Empty;
            SmartPost_DefaultEndoresement = SmartPostEndorsementTypes.AddressServiceRequested; ;
            SmartPost_DefaultIndiciaType = SmartPostServiceTypes.SmartPostParcelSelect;
            ApplyHandlingChargesToBatch = false;
            #endregion Property Constructor
        }
        #endregion Constructor

        #region Shipment Location
        public bool ExcelFile
        {
            get { return _ExcelFile; }
            set { _ExcelFile = value; }
        }
        public ExcelVersion xlsVersion
        {
            get { return _xlsVersion; }
            set { _xlsVersion = value; }
        }
        /// <summary>
        /// The provider string is rebuilt on every read from the current xlsVersion and FilePath.
        /// Example: with xls9x_2003 and FilePath " C:\in\rates.xls ", it returns
        /// "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\in\rates.xls;Extended Properties='Excel
        /// 8.0;IMEX=1'". With any other version, the same path gives the ACE 12.0 string with Excel
        /// 12.0 and HDR=Yes.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Only xls9x_2003 takes the Jet branch. Every other ExcelVersion member, including
                // any added later, falls through to the ACE string.
                if (_xlsVersion == ExcelVersion.xls9x_2003)
                {
                    // FilePath must be non-null when this is read, because Trim is called on it.
                    // The constructor's empty string yields "Data Source=;".
                    return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _FilePath.Trim() + ";Extended Properties='Excel 8.0;IMEX=1'";
                }
                else
                {
                    // HDR=Yes is fixed in this string, so the first worksheet row is read as
                    // column names. ColumnHeaders is not read here.
                    return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + _FilePath.Trim() + ";Extended Properties='Excel 12.0;IMEX=1;HDR=Yes;';";
                }
            }
        }
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        public string Delimnter
        {
            get { return _Delimnter; }
            set { _Delimnter = value; }
        }
        public string Qualifier
        {
            get { return _Qualifier; }
            set { _Qualifier = value; }
        }
        public bool ColumnHeaders
        {
            get { return _ColumnHeaders; }
            set { _ColumnHeaders = value; }
        }
        public string WorksheetName
        {
            get { return _WorksheetName; }
            set { _WorksheetName = value; }
        }
        public bool SQLBatch
        {
            get { return _SQLBatch; }
            set { _SQLBatch = value; }
        }
        public string SQLStatement
        {
            get { return _SQLStatement; }
            set { _SQLStatement = value; }
        }
        public string SQLUser
        {
            get { return _SQLUser; }
            set { _SQLUser = value; }
        }
        public string SQLPass
        {
            get { return _SQLPass; }
            set { _SQLPass = value; }
        }
        public string SQLDSN
        {
            get { return _SQLDSN; }
            set { _SQLDSN = value; }
        }
        /// <summary>
        /// ToolboxBatchProfileName
        /// </summary>
        public string ToolboxBatchProfileName
        {
            get { return _ToolboxBatchProfileName; }
            set { _ToolboxBatchProfileName = value; }
        }
        #endregion Shipment Location

        #region Shipment Details Column Values
        /// <summary>
        /// Each member in this region is held as plain text, with no parsing or validation in this
        /// class. Numeric-looking members such as PackageWeight or CODAmount therefore stay
        /// strings.
        /// </summary>
        public string SenderCountry { get; set; }

        public string SenderZip { get; set; }

        public string RecipientCountry { get; set; }

        public string RecipientZip { get; set; }

        public string City { get; set; }

        public string RecipientResidential { get; set; }

        /// <summary>
        /// This string property shares its name with the enum type
        /// PriraVik.BusinessObjects.Shipping.ServiceType. That is why DefaultServiceType's type is
        /// spelled out in full below.
        /// </summary>
        public string ServiceType { get; set; }

        public string SignatureType { get; set; }

        public string DGType { get; set; }

        public string CODAmount { get; set; }

        public string PackageType { get; set; }

        public string PackageCount { get; set; }

        public string PackageWeight { get; set; }

        public string PackageHeight { get; set; }

        public string PackageWidth { get; set; }

        public string PackageLength { get; set; }

        public string DeclaredValue { get; set; }

        public string HomeDeliveryOptions { get; set; }

        public string ReturnShipmentType { get; set; }

        public string BrokerSelect { get; set; }

        public string SaturdayDelivery { get; set; }

        public string DryIce { get; set; }

        public string ShipDate { get; set; }

        public string InsightSpecialServiceField1 { get; set; }

        public string InsightSpecialServiceField2 { get; set; }

        public string InsightSpecialServiceField3 { get; set; }

        public string InsightSpecialServiceField4 { get; set; }

        /// <summary>
        /// The LTL members are strings like the parcel members above. The constructor sets all of
        /// them to empty.
        /// </summary>
        public string LTLSkidTypeValue { get; set; }

        public string LTLPayMentTerms { get; set; }

        public string LTLAccount { get; set; }

        public string LTLPayMentType { get; set; }

        public string LTLClass { get; set; }

        public string LTLInsideDelivery { get; set; }

        public string LTLInsidePickup { get; set; }

        public string LTLHazmat { get; set; }

        public string LTLLiftGatePickup { get; set; }

        public string LTLLiftGateDelivery { get; set; }

        public string LTLFreezable { get; set; }

        public string LTLCallBefore { get; set; }

        public string LTLGuaranteedService { get; set; }

        public string LTLLimitedAccessPickup { get; set; }

        public string LTLLimitedAccessDelivery { get; set; }

        public string LTLExtremeLength { get; set; }
        #endregion Shipment Details Column Values

        #region Convert File Settings
        /// <summary>
        /// Most settings in this region come in pairs: a bool flag and the value it governs, such
        /// as DefaultWeightEnabled with DefaultWeight.
        /// </summary>
        public bool DefaultSenderCountryEnabled { get; set; }
        public Country DefaultSenderCountry { get; set; }

        public bool DefaultSenderZipEnabled { get; set; }
        public string DefaultSenderZip { get; set; }

        public bool DefaultRecipientCountryEnabled { get; set; }
        public Country DefaultRecipientCountry { get; set; }

        public bool DefaultRecipientZipEnabled { get; set; }
        public string DefaultRecipientZip { get; set; }

        public bool DefaultResidentialEnabled { get; set; }
        public bool DefaultResidentialValue { get; set; }

        public bool RateAllServices { get; set; }

        public bool DefaultServiceEnabled { get; set; }
        /// <summary>
        /// The type is qualified in full because the bare name ServiceType here would resolve to
        /// the string property above.
        /// </summary>
        public PriraVik.BusinessObjects.Shipping.ServiceType DefaultServiceType { get; set; }

        public bool DefaultPackageTypeEnabled { get; set; }
        public PackageTypes DefaultPackageType { get; set; }

        public bool LTLEnableDefaultPackageType { get; set; }
        public LTLPackaging LTLDefaultPackageType { get; set; }

        public bool LTLEnableDefaultPaymentType { get; set; }
        public FreightPayorRoleType LTLDefaultpaymenttype { get; set; }

        public bool LTLEnableDefaultRole { get; set; }
        public PaymentTypesLTL LTLDefaultpayterms { get; set; }

        public bool LTLEnableDefaultAccountNumber { get; set; }
        public string LTLDefaultAccountNumber { get; set; }

        public bool LTLEnableDefaultClass { get; set; }
        public string LTLDefaultClass { get; set; }

        public CurrencyOptions DefaultCurrency { get; set; }

        public bool DefaultSignatureTypeEnabled { get; set; }
        public SignatureTypes DefaultSignatureType { get; set; }

        public bool DefaultWeightEnabled { get; set; }
        public decimal DefaultWeight { get; set; }

        /// <summary>
        /// One flag, DefaultDimensionsEnabled, covers all three of DefaultLength, DefaultWidth and
        /// DefaultHeight.
        /// </summary>
        public bool DefaultDimensionsEnabled { get; set; }
        public decimal DefaultLength { get; set; }
        public decimal DefaultWidth { get; set; }
        public decimal DefaultHeight { get; set; }

        public bool DefaultPackageCountEnabled { get; set; }
        /// <summary>
        /// This is an int, while the other numeric defaults are decimal, so a fractional package
        /// count cannot be stored.
        /// </summary>
        public int DefaultPackageCount { get; set; }

        public bool DefaultDeclaredValueEnabled { get; set; }
        public decimal DefaultDeclaredValue { get; set; }

        public bool ReturnTransitTimes { get; set; }
        public bool DisplayChargeDetails { get; set; }

        public string SmartPost_DefaultHubID { get; set; }

        public SmartPostEndorsementTypes SmartPost_DefaultEndoresement { get; set; }

        public SmartPostServiceTypes SmartPost_DefaultIndiciaType { get; set; }

        public bool ApplyHandlingChargesToBatch { get; set; }
        #endregion Convert File Settings
    }
}
