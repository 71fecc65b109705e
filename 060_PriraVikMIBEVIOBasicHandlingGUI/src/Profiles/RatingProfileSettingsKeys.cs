/*
 * Holds the string keys that name rating-profile settings, as compile-time constants, so code that
 * reads or writes a setting can share one spelling instead of repeating literals. The values fall
 * into groups by their leading text: "SpecSvc-" for special services, "General-", "Pkg-" for
 * packages, "LTLFreight-", "FSQFreight-", "MainTab-", and "Hnd-" for handling charges. Handling
 * keys split into a basic set ("Hnd-Basic-") and an advanced set ("Hnd-Adv-"). Within each set,
 * every service gets two numbered charge slots, and each slot is described by an Amount key and a
 * Type key. The class has no state and no methods; pairing a key with a stored value happens in
 * the code that uses it.
 */
namespace PriraVik.MIBEVIO.BasicHandling.GUI.Profiles
{
    /// <summary>
    /// Every member is a public const field, so the C# compiler copies each string into every
    /// assembly that references it. After editing a value here, rebuild every dependent assembly,
    /// or it keeps using the old text. Renaming an identifier leaves its string, and so the key,
    /// unchanged. Editing the string changes the key.
    /// </summary>
    public static class RatingProfileSettingsKeys
    {
        /// <summary>
        /// Special-service keys. Each value ends with a hyphen and an eight-digit suffix that is
        /// part of the key. Keep that suffix exactly as written when copying or comparing a key,
        /// because two values with the same words but different suffixes are different strings.
        /// </summary>
        public const string Rating_SpecSvc_SignatureOptionsType = "SpecSvc-SignatureType-20170718";
        public const string Rating_SpecSvc_HomeDeliveryType = "SpecSvc-HomeDeliveryType-20170719";
        public const string Rating_SpecSvc_ReturnsType = "SpecSvc-ReturnsType-20170719";
        /// <summary>
        /// The Alcohol and COD values contain an "Enable" word that their constant names lack. A
        /// text search for the stored key should use the value, not the identifier's wording.
        /// </summary>
        public const string Rating_SpecSvc_Alcohol = "SpecSvc-EnableAlcohol-20170720";
        public const string Rating_SpecSvc_COD = "SpecSvc-EnableCOD-20170721";
        public const string Rating_SpecSvc_DropOffType = "SpecSvc-DropOffType-20170721";
        /// <summary>
        /// Last special-service key. Its value follows the same
        /// "SpecSvc-&lt;name&gt;-&lt;suffix&gt;" shape as the others in this group.
        /// </summary>
        public const string Rating_SpecSvc_PriorityAlertType = "SpecSvc-PriorityAlertType-20170803";

        /// <summary>
        /// General keys. Their values all start with "General-", whatever the identifier says, so
        /// that prefix is what marks the group inside the string.
        /// </summary>
        public const string Rating_General_DefaultSearchFieldType = "General-DefaultSearchFieldType-20160427";
        /// <summary>
        /// The Selected rating and shipment keys pair by wording with the two Visibility keys
        /// further down. They are four separate strings, so any one of them can be set or missing
        /// independently of the others.
        /// </summary>
        public const string Rating_General_SelectedRatingType = "General-SelectedRatingType-20150911";
        public const string Rating_General_SelectedShipmentType = "General-SelectedShipmentType-20150924";
        public const string Rating_General_DefaultServiceType = "General-DefaultServiceType-20150910";
        public const string Rating_General_DefaultCurrency = "General-DefaultCurrency-20150911";
        public const string Rating_General_DefaultPackageType = "General-DefaultPackageType-20150914";
        /// <summary>
        /// This value shares the text "General-DefaultWeight" with the DefaultWeightType key below.
        /// The two then part at the next character, a hyphen here and "T" there, so neither string
        /// equals or starts with the other.
        /// </summary>
        public const string Rating_General_DefaultWeight = "General-DefaultWeight-20201125";

        public const string Rating_General_DefaultWeightType = "General-DefaultWeightType-20150914";
        public const string Rating_General_DefaultDimensionMeasurementType = "General-DefaultDimensionMeasurementType-20150914";
        public const string Rating_General_DefaultSenderID = "General-DefaultSenderID-20160204";
        /// <summary>
        /// The identifier reads DisplayChargeType, but the value reads "DefaultDisplayChargeType".
        /// Anything that matches the stored key sees only the value.
        /// </summary>
        public const string Rating_General_DisplayChargeType = "General-DefaultDisplayChargeType-20160330";
        /// <summary>
        /// Visibility counterparts of the Selected rating and shipment keys. Each one has its own
        /// string, apart from the key holding the selection.
        /// </summary>
        public const string Rating_General_DefaultRatingTypeVisibility = "General-DefaultRatingTypeVisibility-20160412";
        public const string Rating_General_DefaultShipmentTypeVisibility = "General-DefaultShipmentTypeVisibility-20160412";
        public const string Rating_General_DisableRateBreakdown = "General-DisableRateBreakdown-20160428";
        /// <summary>
        /// The value uses the shortened wording "PromptReferencePrintingQuote" rather than the
        /// identifier's full phrase. Search by the value when tracing where it is stored.
        /// </summary>
        public const string Rating_General_PromptForReferenceWhenPrintingQuote = "General-PromptReferencePrintingQuote-20160429";
        /// <summary>
        /// Last key carrying the "General-" prefix; the package group follows.
        /// </summary>
        public const string Rating_General_DefaultRecipientCountry = "General-DefaultRecipientCountry-20180419";

        // Package Settings
        public const string Rating_Package_IsOneRateEnabled = "Pkg-IsOneRateEnabled-20150910";
        /// <summary>
        /// Package keys start with "Pkg-". Here and in the next key, the value adds a "Default"
        /// word that the identifier does not have.
        /// </summary>
        public const string Rating_Package_SmartPostHubID = "Pkg-DefaultSmartPostHubID-20150914";
        public const string Rating_Package_SmartPostEndorsementType = "Pkg-DefaultSmartPostEndorsementType-20150914";
        /// <summary>
        /// DefaultResidential and RequireDimensions are separate keys in the "Pkg-" group, so each
        /// can be changed without touching the other.
        /// </summary>
        public const string Rating_Package_DefaultResidential = "Pkg-DefaultResidential-20160407";
        public const string Rating_Package_RequireDimensions = "Pkg-RequireDimensions-20160407";
        /// <summary>
        /// SelectBrokerType is filed under the "Pkg-" prefix, so it belongs to the package group by
        /// value even though its name says nothing of packages.
        /// </summary>
        public const string Rating_Package_SelectBrokerType = "Pkg-SelectBrokerType-20160426";

        // LTL Freight Settings
        public const string Rating_LTLFreight_PackageType = "LTLFreight-PackageType-20150928";
        /// <summary>
        /// LTL freight keys start with "LTLFreight-". The package-type key just above this line
        /// also uses that prefix and stays distinct from the "Pkg-" keys and from the default
        /// package type under "General-".
        /// </summary>
        public const string Rating_LTLFreight_FreightClass = "LTLFreight-FreightClass-20150928";
        public const string Rating_LTLFreight_PaymentType = "LTLFreight-PaymentType-20150929";
        public const string Rating_LTLFreight_PaymentTerms = "LTLFreight-PaymentTerms-20150929";

        /// <summary>
        /// The FSQ keys use the prefix "FSQFreight-", and the next-but-one key uses "MainTab-". The
        /// two SenderOnTop keys therefore differ only by that prefix and suffix, which keeps them
        /// apart as strings.
        /// </summary>
        public const string Rating_FSQShowTab = "FSQFreight-ShowTab-20161201";
        public const string Rating_FSQSenderOnTop = "FSQFreight-SenderOnTop-20161015";
        public const string Rating_MainSenderOnTop = "MainTab-SenderOnTop-20171006";

        /// <summary>
        /// Although the constant's name carries the LTLFreight group, its value has no group prefix
        /// at all and spells out "SmallPackage". Matching LTL keys by a "LTLFreight-" prefix would
        /// not pick this one up.
        /// </summary>
        public const string Rating_LTLFreight_IncludeSmallPkgRating = "IncludeSmallPackageRating-20180512";
        // Freight Direct
        public const string Rating_LTLFreight_FreightDirectType = "LTLFreight-FreightDirectType-20210914";
        
        // Handling Charges settings
        public const string Rating_Handling_HandlingChargeApplcationType = "Hnd-HandlingChargeApplicationType-20151016";

        // Basic Hnd algorithm
        public const string Rating_Handling_Basic_GroundHandlingChargeAmount1 = "Hnd-Basic-GroundHandlingChargeAmount1-20150914";
        /// <summary>
        /// Basic handling charges cover five service groups (Ground, Express, SmartPost,
        /// ExpFreight, LTLFreight). Each group has four keys: Amount1, Type1, Amount2 and Type2,
        /// which makes 20 keys in all. Slots 1 and 2 are independent pairs. For example, Ground
        /// slot 2 is the Amount2 and Type2 keys on the next two lines.
        /// </summary>
        public const string Rating_Handling_Basic_GroundHandlingChargeType1 = "Hnd-Basic-GroundHandlingChargeType1-20150914";
        public const string Rating_Handling_Basic_GroundHandlingChargeAmount2 = "Hnd-Basic-GroundHandlingChargeAmount2-20150914";
        public const string Rating_Handling_Basic_GroundHandlingChargeType2 = "Hnd-Basic-GroundHandlingChargeType2-20150914";
        /// <summary>
        /// The Express group lists Type before Amount. Const declaration order has no effect, so a
        /// key is found only by its string.
        /// </summary>
        public const string Rating_Handling_Basic_ExpressHandlingChargeType1 = "Hnd-Basic-ExpressHandlingChargeType1-20150914";
        public const string Rating_Handling_Basic_ExpressHandlingChargeAmount1 = "Hnd-Basic-ExpressHandlingChargeAmount1-20150914";
        public const string Rating_Handling_Basic_ExpressHandlingChargeType2 = "Hnd-Basic-ExpressHandlingChargeType2-20150914";
        public const string Rating_Handling_Basic_ExpressHandlingChargeAmount2 = "Hnd-Basic-ExpressHandlingChargeAmount2-20150914";
        /// <summary>
        /// The SmartPost values carry "Basic" in the prefix, so they differ from the advanced
        /// SmartPost keys later even though the service word is the same.
        /// </summary>
        public const string Rating_Handling_Basic_SmartPostHandlingChargeAmount1 = "Hnd-Basic-SmartPostHandlingChargeAmount1-20150914";
        public const string Rating_Handling_Basic_SmartPostHandlingChargeType1 = "Hnd-Basic-SmartPostHandlingChargeType1-20150914";
        public const string Rating_Handling_Basic_SmartPostHandlingChargeAmount2 = "Hnd-Basic-SmartPostHandlingChargeAmount2-20150914";
        public const string Rating_Handling_Basic_SmartPostHandlingChargeType2 = "Hnd-Basic-SmartPostHandlingChargeType2-20150914";
        /// <summary>
        /// In values, express freight is shortened to "ExpFrt". The LTL group below uses "LTLFrgt",
        /// which differs from the "LTLFrt" used by the advanced LTL keys, so search each set by its
        /// own spelling.
        /// </summary>
        public const string Rating_Handling_Basic_ExpFreight_HandlingChargeType1 = "Hnd-Basic-ExpFrt-HandlingChargeType1-20151027";
        public const string Rating_Handling_Basic_ExpFreight_HandlingChargeAmount1 = "Hnd-Basic-ExpFrt-HandlingChargeAmount1-20151027";
        public const string Rating_Handling_Basic_ExpFreight_HandlingChargeType2 = "Hnd-Basic-ExpFrt-HandlingChargeType2-20151027";
        public const string Rating_Handling_Basic_ExpFreight_HandlingChargeAmount2 = "Hnd-Basic-ExpFrt-HandlingChargeAmount2-20151027";
        /// <summary>
        /// These are the last four keys of the basic set. Each value still follows
        /// "Hnd-Basic-&lt;group&gt;-HandlingCharge&lt;Type|Amount&gt;&lt;1|2&gt;-&lt;suffix&gt;".
        /// </summary>
        public const string Rating_Handling_Basic_LTLFreight_HandlingChargeType1 = "Hnd-Basic-LTLFrgt-HandlingChargeType1-20151026";
        public const string Rating_Handling_Basic_LTLFreight_HandlingChargeAmount1 = "Hnd-Basic-LTLFrgt-HandlingChargeAmount1-20151026";
        public const string Rating_Handling_Basic_LTLFreight_HandlingChargeType2 = "Hnd-Basic-LTLFrgt-HandlingChargeType2-20151026";
        public const string Rating_Handling_Basic_LTLFreight_HandlingChargeAmount2 = "Hnd-Basic-LTLFrgt-HandlingChargeAmount2-20151026";

        // Advanced Hnd algorithm
        public const string Rating_Handling_Advanced_FirstOvernightHandlingChargeAmount1 = "Hnd-Adv-FOHandlingChargeAmount1-20151016";
        /// <summary>
        /// Advanced handling covers thirteen services in this block, each with four keys, for 52
        /// keys. The values shorten some service names: here FirstOvernight appears as "FO". The
        /// "Adv" in every value keeps these keys apart from the basic set, even for services both
        /// sets share, such as Ground.
        /// </summary>
        public const string Rating_Handling_Advanced_FirstOvernightHandlingChargeType1 = "Hnd-Adv-FOHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_FirstOvernightHandlingChargeAmount2 = "Hnd-Adv-FOHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_FirstOvernightHandlingChargeType2 = "Hnd-Adv-FOHandlingChargeType2-20151016";
        /// <summary>
        /// PriorityOvernight appears in values as "PO", and the block after this one shortens
        /// StandOvernight to "SO". Use those forms when searching stored data.
        /// </summary>
        public const string Rating_Handling_Advanced_PriorityOvernightHandlingChargeAmount1 = "Hnd-Adv-POHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_PriorityOvernightHandlingChargeType1 = "Hnd-Adv-POHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_PriorityOvernightHandlingChargeAmount2 = "Hnd-Adv-POHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_PriorityOvernightHandlingChargeType2 = "Hnd-Adv-POHandlingChargeType2-20151016";
        public const string Rating_Handling_Advanced_StandOvernightHandlingChargeAmount1 = "Hnd-Adv-SOHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_StandOvernightHandlingChargeType1 = "Hnd-Adv-SOHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_StandOvernightHandlingChargeAmount2 = "Hnd-Adv-SOHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_StandOvernightHandlingChargeType2 = "Hnd-Adv-SOHandlingChargeType2-20151016";
        /// <summary>
        /// The 2Day and 2DayAM keys differ only by "AM" after "2Day", so they are distinct strings
        /// and hold separate settings.
        /// </summary>
        public const string Rating_Handling_Advanced_2DayHandlingChargeAmount1 = "Hnd-Adv-2DayHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_2DayHandlingChargeType1 = "Hnd-Adv-2DayHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_2DayHandlingChargeAmount2 = "Hnd-Adv-2DayHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_2DayHandlingChargeType2 = "Hnd-Adv-2DayHandlingChargeType2-20151016";
        public const string Rating_Handling_Advanced_2DayAMHandlingChargeAmount1 = "Hnd-Adv-2DayAMHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_2DayAMHandlingChargeType1 = "Hnd-Adv-2DayAMHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_2DayAMHandlingChargeAmount2 = "Hnd-Adv-2DayAMHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_2DayAMHandlingChargeType2 = "Hnd-Adv-2DayAMHandlingChargeType2-20151016";
        /// <summary>
        /// ExpSav keeps the same short form in the identifier and the value.
        /// </summary>
        public const string Rating_Handling_Advanced_ExpSavHandlingChargeAmount1 = "Hnd-Adv-ExpSavHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_ExpSavHandlingChargeType1 = "Hnd-Adv-ExpSavHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_ExpSavHandlingChargeAmount2 = "Hnd-Adv-ExpSavHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_ExpSavHandlingChargeType2 = "Hnd-Adv-ExpSavHandlingChargeType2-20151016";
        /// <summary>
        /// The advanced Ground keys match the basic Ground keys by name, but their values carry
        /// "Adv" where those carry "Basic", so the two sets never share a string.
        /// </summary>
        public const string Rating_Handling_Advanced_GroundHandlingChargeAmount1 = "Hnd-Adv-GroundHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_GroundHandlingChargeType1 = "Hnd-Adv-GroundHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_GroundHandlingChargeAmount2 = "Hnd-Adv-GroundHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_GroundHandlingChargeType2 = "Hnd-Adv-GroundHandlingChargeType2-20151016";
        /// <summary>
        /// GroundMWT keeps the same short form in the identifier and the value; its string differs
        /// from plain Ground only by "MWT".
        /// </summary>
        public const string Rating_Handling_Advanced_GroundMWTHandlingChargeAmount1 = "Hnd-Adv-GroundMWTHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_GroundMWTHandlingChargeType1 = "Hnd-Adv-GroundMWTHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_GroundMWTHandlingChargeAmount2 = "Hnd-Adv-GroundMWTHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_GroundMWTHandlingChargeType2 = "Hnd-Adv-GroundMWTHandlingChargeType2-20151016";
        /// <summary>
        /// HomeDel, and the European and international services after it, follow the same four-key
        /// Amount1/Type1/Amount2/Type2 shape as every other service.
        /// </summary>
        public const string Rating_Handling_Advanced_HomeDelHandlingChargeAmount1 = "Hnd-Adv-HomeDelHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_HomeDelHandlingChargeType1 = "Hnd-Adv-HomeDelHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_HomeDelHandlingChargeAmount2 = "Hnd-Adv-HomeDelHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_HomeDelHandlingChargeType2 = "Hnd-Adv-HomeDelHandlingChargeType2-20151016";
        public const string Rating_Handling_Advanced_EuropeFirstHandlingChargeAmount1 = "Hnd-Adv-EuropeFirstHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_EuropeFirstHandlingChargeType1 = "Hnd-Adv-EuropeFirstHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_EuropeFirstHandlingChargeAmount2 = "Hnd-Adv-EuropeFirstHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_EuropeFirstHandlingChargeType2 = "Hnd-Adv-EuropeFirstHandlingChargeType2-20151016";
        /// <summary>
        /// The IntlFirst, IntlPriority and IntlEcon groups use the same short names in identifier
        /// and value.
        /// </summary>
        public const string Rating_Handling_Advanced_IntlFirstHandlingChargeAmount1 = "Hnd-Adv-IntlFirstHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_IntlFirstHandlingChargeType1 = "Hnd-Adv-IntlFirstHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_IntlFirstHandlingChargeAmount2 = "Hnd-Adv-IntlFirstHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_IntlFirstHandlingChargeType2 = "Hnd-Adv-IntlFirstHandlingChargeType2-20151016";
        public const string Rating_Handling_Advanced_IntlPriorityHandlingChargeAmount1 = "Hnd-Adv-IntlPriorityHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_IntlPriorityHandlingChargeType1 = "Hnd-Adv-IntlPriorityHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_IntlPriorityHandlingChargeAmount2 = "Hnd-Adv-IntlPriorityHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_IntlPriorityHandlingChargeType2 = "Hnd-Adv-IntlPriorityHandlingChargeType2-20151016";
        /// <summary>
        /// Last block of the thirteen advanced non-freight services. The express freight section
        /// follows.
        /// </summary>
        public const string Rating_Handling_Advanced_IntlEconHandlingChargeAmount1 = "Hnd-Adv-IntlEconHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_IntlEconHandlingChargeType1 = "Hnd-Adv-IntlEconHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_IntlEconHandlingChargeAmount2 = "Hnd-Adv-IntlEconHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_IntlEconHandlingChargeType2 = "Hnd-Adv-IntlEconHandlingChargeType2-20151016";

        // Express Freight
        public const string Rating_Handling_Advanced_1DayFreightHandlingChargeAmount1 = "Hnd-Adv-1DayFreightHandlingChargeAmount1-20151016";
        /// <summary>
        /// The express freight keys carry "Freight" or "Frt" in their values, which keeps, for
        /// example, 2DayFreight apart from the plain 2Day keys. The SmartPost keys further down
        /// also sit under this heading but carry no freight word, so grouping here is by placement
        /// only.
        /// </summary>
        public const string Rating_Handling_Advanced_1DayFreightHandlingChargeType1 = "Hnd-Adv-1DayFreightHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_1DayFreightHandlingChargeAmount2 = "Hnd-Adv-1DayFreightHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_1DayFreightHandlingChargeType2 = "Hnd-Adv-1DayFreightHandlingChargeType2-20151016";
        public const string Rating_Handling_Advanced_2DayFreightHandlingChargeAmount1 = "Hnd-Adv-2DayFreightHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_2DayFreightHandlingChargeType1 = "Hnd-Adv-2DayFreightHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_2DayFreightHandlingChargeAmount2 = "Hnd-Adv-2DayFreightHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_2DayFreightHandlingChargeType2 = "Hnd-Adv-2DayFreightHandlingChargeType2-20151016";
        public const string Rating_Handling_Advanced_3DayFreightHandlingChargeAmount1 = "Hnd-Adv-3DayFreightHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_3DayFreightHandlingChargeType1 = "Hnd-Adv-3DayFreightHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_3DayFreightHandlingChargeAmount2 = "Hnd-Adv-3DayFreightHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_3DayFreightHandlingChargeType2 = "Hnd-Adv-3DayFreightHandlingChargeType2-20151016";
        /// <summary>
        /// International freight values use "IntlPOFrt" and "IntlEconFrt" in the value while the
        /// identifiers spell out Freight.
        /// </summary>
        public const string Rating_Handling_Advanced_IntlPOFreightHandlingChargeAmount1 = "Hnd-Adv-IntlPOFrtHandlingChargeAmount1-20151027";
        public const string Rating_Handling_Advanced_IntlPOFreightHandlingChargeType1 = "Hnd-Adv-IntlPOFrtHandlingChargeType1-20151027";
        public const string Rating_Handling_Advanced_IntlPOFreightHandlingChargeAmount2 = "Hnd-Adv-IntlPOFrtHandlingChargeAmount2-20151027";
        public const string Rating_Handling_Advanced_IntlPOFreightHandlingChargeType2 = "Hnd-Adv-IntlPOFrtHandlingChargeType2-20151027";
        public const string Rating_Handling_Advanced_IntlEconFreightHandlingChargeAmount1 = "Hnd-Adv-IntlEconFrtHandlingChargeAmount1-20151027";
        public const string Rating_Handling_Advanced_IntlEconFreightHandlingChargeType1 = "Hnd-Adv-IntlEconFrtHandlingChargeType1-20151027";
        public const string Rating_Handling_Advanced_IntlEconFreightHandlingChargeAmount2 = "Hnd-Adv-IntlEconFrtHandlingChargeAmount2-20151027";
        public const string Rating_Handling_Advanced_IntlEconFreightHandlingChargeType2 = "Hnd-Adv-IntlEconFrtHandlingChargeType2-20151027";
       /// <summary>
       /// LTLFreightPriority appears in values as "LTLFrtPO", and LTLFreightEconomy below as
       /// "LTLFrtEcon".
       /// </summary>
       public const string Rating_Handling_Advanced_LTLFreightPriorityHandlingChargeAmount1 = "Hnd-Adv-LTLFrtPOHandlingChargeAmount1-20151028";
        public const string Rating_Handling_Advanced_LTLFreightPriorityHandlingChargeType1 = "Hnd-Adv-LTLFrtPOHandlingChargeType1-20151028";
        public const string Rating_Handling_Advanced_LTLFreightPriorityHandlingChargeAmount2 = "Hnd-Adv-LTLFrtPOHandlingChargeAmount2-20151028";
        public const string Rating_Handling_Advanced_LTLFreightPriorityHandlingChargeType2 = "Hnd-Adv-LTLFrtPOHandlingChargeType2-20151028";
        public const string Rating_Handling_Advanced_LTLFreightEconomyHandlingChargeAmount1 = "Hnd-Adv-LTLFrtEconHandlingChargeAmount1-20151027";
        public const string Rating_Handling_Advanced_LTLFreightEconomyHandlingChargeType1 = "Hnd-Adv-LTLFrtEconHandlingChargeType1-20151027";
        public const string Rating_Handling_Advanced_LTLFreightEconomyHandlingChargeAmount2 = "Hnd-Adv-LTLFrtEconHandlingChargeAmount2-20151027";
        public const string Rating_Handling_Advanced_LTLFreightEconomyHandlingChargeType2 = "Hnd-Adv-LTLFrtEconHandlingChargeType2-20151027";
        /// <summary>
        /// The advanced SmartPost keys have the same service word as the basic ones, but "Adv"
        /// makes them distinct strings.
        /// </summary>
        public const string Rating_Handling_Advanced_SmartPostHandlingChargeAmount1 = "Hnd-Adv-SmartPostHandlingChargeAmount1-20151016";
        public const string Rating_Handling_Advanced_SmartPostHandlingChargeType1 = "Hnd-Adv-SmartPostHandlingChargeType1-20151016";
        public const string Rating_Handling_Advanced_SmartPostHandlingChargeAmount2 = "Hnd-Adv-SmartPostHandlingChargeAmount2-20151016";
        public const string Rating_Handling_Advanced_SmartPostHandlingChargeType2 = "Hnd-Adv-SmartPostHandlingChargeType2-20151016";
        /// <summary>
        /// The FirstOvernight freight values use "FOFreight", so they differ from the advanced "FO"
        /// keys by the added "Freight".
        /// </summary>
        public const string Rating_Handling_Advanced_FirstOvernightFreightHandlingChargeAmount1 = "Hnd-Adv-FOFreightHandlingChargeAmount1-20151026";
        public const string Rating_Handling_Advanced_FirstOvernightFreightHandlingChargeType1 = "Hnd-Adv-FOFreightHandlingChargeType1-20151026";
        public const string Rating_Handling_Advanced_FirstOvernightFreightHandlingChargeAmount2 = "Hnd-Adv-FOFreightHandlingChargeAmount2-20151026";
        public const string Rating_Handling_Advanced_FirstOvernightFreightHandlingChargeType2 = "Hnd-Adv-FOFreightHandlingChargeType2-20151026";

        /// <summary>
        /// The Freight Direct keys use "FD" in their values and cover four tiers: Basic, ByAppt,
        /// Standard and Premium. Here "Basic" is part of the tier name. The value starts
        /// "Hnd-Adv-FDBasic", so these keys belong to the advanced set, not the basic-algorithm
        /// keys.
        /// </summary>
        public const string Rating_Handling_Advanced_FreightDirectBasicHandlingChargeAmount1 = "Hnd-Adv-FDBasicHandlingChargeAmount1-20210909";
        public const string Rating_Handling_Advanced_FreightDirectBasicHandlingChargeType1 = "Hnd-Adv-FDBasicHandlingChargeType1-20210909";
        public const string Rating_Handling_Advanced_FreightDirectBasicHandlingChargeAmount2 = "Hnd-Adv-FDBasicHandlingChargeAmount2-20210909";
        public const string Rating_Handling_Advanced_FreightDirectBasicHandlingChargeType2 = "Hnd-Adv-FDBasicHandlingChargeType2-20210909";
        /// <summary>
        /// ByAppt keeps its short form in the value as "FDByAppt".
        /// </summary>
        public const string Rating_Handling_Advanced_FreightDirectByApptHandlingChargeAmount1 = "Hnd-Adv-FDByApptHandlingChargeAmount1-20210909";
        public const string Rating_Handling_Advanced_FreightDirectByApptHandlingChargeType1 = "Hnd-Adv-FDByApptHandlingChargeType1-20210909";
        public const string Rating_Handling_Advanced_FreightDirectByApptHandlingChargeAmount2 = "Hnd-Adv-FDByApptHandlingChargeAmount2-20210909";
        public const string Rating_Handling_Advanced_FreightDirectByApptHandlingChargeType2 = "Hnd-Adv-FDByApptHandlingChargeType2-20210909";
        public const string Rating_Handling_Advanced_FreightDirectStandardHandlingChargeAmount1 = "Hnd-Adv-FDStandardHandlingChargeAmount1-20210909";
        public const string Rating_Handling_Advanced_FreightDirectStandardHandlingChargeType1 = "Hnd-Adv-FDStandardHandlingChargeType1-20210909";
        public const string Rating_Handling_Advanced_FreightDirectStandardHandlingChargeAmount2 = "Hnd-Adv-FDStandardHandlingChargeAmount2-20210909";
        public const string Rating_Handling_Advanced_FreightDirectStandardHandlingChargeType2 = "Hnd-Adv-FDStandardHandlingChargeType2-20210909";
        /// <summary>
        /// Premium is the last Freight Direct tier. A new service or tier would follow the same
        /// pattern: four keys, Amount1, Type1, Amount2 and Type2, each with its own distinct
        /// string.
        /// </summary>
        public const string Rating_Handling_Advanced_FreightDirectPremiumHandlingChargeAmount1 = "Hnd-Adv-FDPremiumHandlingChargeAmount1-20210909";
        public const string Rating_Handling_Advanced_FreightDirectPremiumHandlingChargeType1 = "Hnd-Adv-FDPremiumHandlingChargeType1-20210909";
        public const string Rating_Handling_Advanced_FreightDirectPremiumHandlingChargeAmount2 = "Hnd-Adv-FDPremiumHandlingChargeAmount2-20210909";
        public const string Rating_Handling_Advanced_FreightDirectPremiumHandlingChargeType2 = "Hnd-Adv-FDPremiumHandlingChargeType2-20210909";
    }
}
