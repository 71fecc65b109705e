/*
 * Declares one public const string per rating field or control, under the same member names as
 * FieldIDs but with shorter values that lack its trailing identifier. Because the members are
 * const, referencing assemblies compile the values in and see a changed value only after a
 * rebuild. Values use one of a few prefixes, Rating_Shipment_, plain Rating_ or a commodity form,
 * and the choice does not follow member order, so read each value rather than assuming its prefix.
 */
namespace PriraVik.Desktop.Rating.Integration
{
    public static class FieldNames
    {
        /// <summary>
        /// The only value here that does not start with Rating_, and it splits its words with
        /// underscores: RateMain_Tab_Control.
        /// </summary>
        public const string RateMainTabControl = "RateMain_Tab_Control";

        /// <summary>
        /// IntegrationID has no Shipment_ segment, though IntegrationIDAddressBookHyperlink,
        /// declared a few lines below, does.
        /// </summary>
        public const string IntegrationID = "Rating_IntegrationID";

        public const string RateTransitTab = "Rating_Shipment_RateTransitTab";

        public const string CommoditiesTab = "Rating_CommoditiesTab";

        public const string RatingProfileDropDown = "Rating_Shipment_RatingProfileDropDown";

        public const string IntegrationIDAddressBookHyperlink = "Rating_Shipment_IntegrationIDAddressBookHyperlink";

        public const string AddressBookLookupButton = "Rating_Shipment_AddressBookLookupButton";

        public const string AddressBookLookupButtonSender = "Rating_Shipment_AddressBookLookupButtonSender";

        public const string SwitchSenderRecipientButton = "Rating_Shipment_SwitchSenderRecipientButton";

        public const string RecipientCountry = "Rating_Shipment_RecipientCountry";

        public const string RecipientPostalCode = "Rating_Shipment_RecipientPostalCode";

        public const string RecipientResidential = "Rating_Shipment_RecipientResidential";

        public const string RecipientCity = "Rating_Shipment_RecipientCity";

        public const string RecipientCityState = "Rating_Shipment_RecipientCityState";

        public const string SenderCountry = "Rating_Shipment_SenderCountry";

        public const string SenderPostalCode = "Rating_Shipment_SenderPostalCode";

        public const string SenderCity = "Rating_Shipment_SenderCity";

        public const string SenderCityState = "Rating_Shipment_SenderCityState";

        /// <summary>
        /// RateType, ShipmentType and Packages drop the Shipment_ segment, while ClearButton
        /// through DeclaredValueCurrency that follow use it again.
        /// </summary>
        public const string RateType = "Rating_RateType";

        public const string ShipmentType = "Rating_ShipmentType";

        public const string Packages = "Rating_Packages";

        public const string ClearButton = "Rating_Shipment_ClearButton";

        public const string QuoteButton = "Rating_Shipment_QuoteButton";

        public const string IncludeExpressFreight = "Rating_Shipment_IncludeExpressFreight";

        public const string IncludeLTLFreight = "Rating_Shipment_IncludeLTLFreight";

        public const string TotalNumberOfPackages = "Rating_Shipment_TotalNumberOfPackages";

        public const string TotalPackageWeight = "Rating_Shipment_TotalPackageWeight";

        public const string PackageWeightType = "Rating_Shipment_PackageWeightType";

        public const string ServiceType = "Rating_Shipment_ServiceType";

        public const string PackageType = "Rating_Shipment_PackageType";

        public const string ShipDate = "Rating_Shipment_ShipDate";

        public const string TotalDeclaredValue = "Rating_Shipment_TotalDeclaredValue";

        public const string DeclaredValueCurrency = "Rating_Shipment_DeclaredValueCurrency";

        /// <summary>
        /// From TotalCustomsValue to AddressBookLookup the values use plain Rating_, with
        /// HandlingChargeHyperlink and HarmonizeLookupHyperLink the two exceptions.
        /// </summary>
        public const string TotalCustomsValue = "Rating_TotalCustomsValue";

        public const string DropOffType = "Rating_DropOffType";

        public const string LTLQuickQuoteFreightClass = "Rating_LTLQuickQuoteFreightClass";

        public const string LTLFreightPayorRoleType = "Rating_LTLFreightPayorRoleType";

        public const string LTLPaymentType = "Rating_LTLPaymentType";

        public const string ShipmentSpecialServices = "Rating_ShipmentSpecialServices";

        public const string SpecialServiceName = "Rating_SpecialServiceName";

        public const string SelectedValue = "Rating_SelectedValue";

        public const string ComboBoxItemsDisplay = "Rating_ComboBoxItemsDisplay";

        /// <summary>
        /// Keeps the Shipment_ segment although the members around it use plain Rating_.
        /// </summary>
        public const string HandlingChargeHyperlink = "Rating_Shipment_HandlingChargeHyperlink";

        public const string CommodityID = "Rating_CommodityID";

        public const string CommodityDescription = "Rating_CommodityDescription";

        public const string CommodityNumberOfUnits = "Rating_CommodityNumberOfUnits";

        public const string CommodityUnitOfMeasure = "Rating_CommodityUnitOfMeasure";

        public const string CommodityUnitValue = "Rating_CommodityUnitValue";

        public const string CommodityTotalWeight = "Rating_CommodityTotalWeight";

        public const string CommodityWeight = "Rating_CommodityWeight";

        public const string CommodityCountryOfManufacture = "Rating_CommodityCountryOfManufacture";

        public const string CommodityHarmonizedCode = "Rating_CommodityHarmonizedCode";

        public const string CommodityPartNumber = "Rating_CommodityPartNumber";

        public const string CommodityMarksAndNumbers = "Rating_CommodityMarksAndNumbers";

        public const string CommodityExportLicenseNumber = "Rating_CommodityExportLicenseNumber";

        public const string CommodityExportLicenseDate = "Rating_CommodityExportLicenseDate";

        public const string CommodityAddToRateButton = "Rating_CommodityAddToRateButton";

        public const string CommodityList = "Rating_CommodityList";

        public const string CommodityAddItemToDatabase = "Rating_CommodityAddItemToDatabase";

        /// <summary>
        /// The only value with a Rating_Commodity_ segment; the Commodity members above put
        /// Commodity straight after plain Rating_ instead.
        /// </summary>
        public const string HarmonizeLookupHyperLink = "Rating_Commodity_HarmonizeLookupHyperLink";

        /// <summary>
        /// AddressBookLookup has no Shipment_ segment, while AddressBookLookupButton and
        /// AddressBookLookupButtonSender do.
        /// </summary>
        public const string AddressBookLookup = "Rating_AddressBookLookup";
    }
}
