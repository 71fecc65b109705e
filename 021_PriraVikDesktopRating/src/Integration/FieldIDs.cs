/*
 * Declares one public const string per rating field or control; the class has no state and no
 * methods. FieldNames declares the same member names, but every value there differs, because each
 * value here adds a trailing identifier, so pick the class by which value a consumer expects.
 * Because the members are const, the compiler copies each value into every assembly that
 * references it, and a changed value reaches those assemblies only once they are rebuilt. Being
 * const also lets the values serve as attribute arguments or switch case labels.
 */
namespace PriraVik.Desktop.Rating.Integration
{
    public static class FieldIDs
    {
        /// <summary>
        /// Most values read Rating_, a field word, an underscore and a shared trailing identifier,
        /// but the field word need not match the member name: this one carries MainTabControl, not
        /// RateMainTabControl, so values can't be rebuilt from member names.
        /// </summary>
        public const string RateMainTabControl = "Rating_MainTabControl_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string RateTransitTab = "Rating_RateTransitTab_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string RatingProfileDropDown = "Rating_RatingProfileDropDown_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string IntegrationIDAddressBookHyperlink = "Rating_IntegrationIDAddressBookHyperlink_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string IntegrationID = "Rating_IntegrationID_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string AddressBookLookupButton = "Rating_AddressBookLookupButton_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        /// <summary>
        /// Its value reads AddressBookLookupSender, dropping the Button that appears in the member
        /// name.
        /// </summary>
        public const string AddressBookLookupButtonSender = "Rating_AddressBookLookupSender_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        /// <summary>
        /// This is the one value whose trailing identifier differs from all the others, so that
        /// suffix alone does not mark every member of the class.
        /// </summary>
        public const string SwitchSenderRecipientButton = "Rating_SwitchSenderRecipientButton_B0AC66FA-D010-4602-9F2C-E2B796B0C5DF";

        /// <summary>
        /// Recipient and sender members run in parallel: country, postal code, city and city-state
        /// on each side, with Residential present only for the recipient.
        /// </summary>
        public const string RecipientCountry = "Rating_RecipientCountry_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string RecipientPostalCode = "Rating_RecipientPostalCode_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string RecipientResidential = "Rating_RecipientResidential_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string RecipientCity = "Rating_RecipientCity_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string RecipientCityState = "Rating_RecipientCityState_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string SenderCountry = "Rating_SenderCountry_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string SenderPostalCode = "Rating_SenderPostalCode_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string SenderCity = "Rating_SenderCity_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string SenderCityState = "Rating_SenderCityState_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string RateType = "Rating_RateType_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string ShipmentType = "Rating_RateType_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string Packages = "Rating_Packages_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string ClearButton = "Rating_ClearButton_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string QuoteButton = "Rating_QuoteButton_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        /// <summary>
        /// Express and LTL freight each get a separate include member; three further members,
        /// LTLQuickQuoteFreightClass through LTLPaymentType, carry the LTL prefix.
        /// </summary>
        public const string IncludeExpressFreight = "Rating_IncludeExpressFreight_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string IncludeLTLFreight = "Rating_IncludeLTLFreight_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string TotalNumberOfPackages = "Rating_TotalNumberOfPackages_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string TotalPackageWeight = "Rating_TotalPackageWeight_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string PackageWeightType = "Rating_PackageWeightType_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string ServiceType = "Rating_ServiceType_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string PackageType = "Rating_PackageType_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string ShipDate = "Rating_ShipDate_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string TotalDeclaredValue = "Rating_TotalDeclaredValue_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string DeclaredValueCurrency = "Rating_DeclaredValueCurrency_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string TotalCustomsValue = "Rating_TotalCustomsValue_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string DropOffType = "Rating_DropOffType_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string LTLQuickQuoteFreightClass = "Rating_LTLQuickQuoteFreightClass_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string LTLFreightPayorRoleType = "Rating_LTLFreightPayorRoleType_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string LTLPaymentType = "Rating_LTLPaymentType_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string ShipmentSpecialServices = "Rating_ShipmentSpecialServices_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string SpecialServiceName = "Rating_SpecialServiceName_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        /// <summary>
        /// SelectedValue and ComboBoxItemsDisplay carry no shipment or commodity word in their
        /// names or values, unlike the members around them.
        /// </summary>
        public const string SelectedValue = "Rating_SelectedValue_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string ComboBoxItemsDisplay = "Rating_ComboBoxItemsDisplay_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        /// <summary>
        /// HandlingChargeHyperlink, IntegrationIDAddressBookHyperlink and HarmonizeLookupHyperLink
        /// are the hyperlink members; the last spells Link with a capital L in both name and value,
        /// and since C# identifiers are case-sensitive, references must match that casing.
        /// </summary>
        public const string HandlingChargeHyperlink = "Rating_HandlingChargeHyperlink_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        /// <summary>
        /// The Commodity-prefixed members from here through CommodityAddItemToDatabase share one
        /// naming scheme; CommoditiesTab, placed among them, uses the plural form in both member
        /// name and value.
        /// </summary>
        public const string CommodityID = "Rating_CommodityID_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityDescription = "Rating_CommodityDescription_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityNumberOfUnits = "Rating_CommodityNumberOfUnits_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityUnitOfMeasure = "Rating_CommodityUnitOfMeasure_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityUnitValue = "Rating_CommodityUnitValue_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        /// <summary>
        /// CommodityTotalWeight and the CommodityWeight member after it are separate, with
        /// different values; choose the one that matches the intended field.
        /// </summary>
        public const string CommodityTotalWeight = "Rating_CommodityTotalWeight_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityWeight = "Rating_CommodityWeight_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityCountryOfManufacture = "Rating_CommodityCountryOfManufacture_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityHarmonizedCode = "Rating_CommodityHarmonizedCode_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityPartNumber = "Rating_CommodityPartNumber_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityMarksAndNumbers = "Rating_CommodityMarksAndNumbers_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityExportLicenseNumber = "Rating_CommodityExportLicenseNumber_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityExportLicenseDate = "Rating_CommodityExportLicenseDate_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityAddToRateButton = "Rating_CommodityAddToRateButton_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityList = "Rating_CommodityList_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommoditiesTab = "Rating_CommoditiesTab_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string CommodityAddItemToDatabase = "Rating_CommodityAddItemToDatabase_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        public const string HarmonizeLookupHyperLink = "Rating_HarmonizeLookupHyperLink_58A73195-7A21-4CB5-B82F-046ABCC35EE4";

        /// <summary>
        /// Distinct from AddressBookLookupButton and AddressBookLookupButtonSender: each of the
        /// three holds a different value.
        /// </summary>
        public const string AddressBookLookup = "Rating_AddressBookLookup_58A73195-7A21-4CB5-B82F-046ABCC35EE4";
    }
}
