namespace PriraVik.Languages.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class PELVAVIOValidation {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PELVAVIOValidation() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PriraVik.Languages.Resources.PELVAVIOValidation", typeof(PELVAVIOValidation).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AddressNull {
            get {
                return ResourceManager.GetString("AddressNull", resourceCulture);
            }
        }

        public static string ArticleDescriptionRequired {
            get {
                return ResourceManager.GetString("ArticleDescriptionRequired", resourceCulture);
            }
        }

        public static string ArticleInvoiceDescription1Required {
            get {
                return ResourceManager.GetString("ArticleInvoiceDescription1Required", resourceCulture);
            }
        }

        public static string ArticleItemValueRequired {
            get {
                return ResourceManager.GetString("ArticleItemValueRequired", resourceCulture);
            }
        }

        public static string ArticleItemWeightRequired {
            get {
                return ResourceManager.GetString("ArticleItemWeightRequired", resourceCulture);
            }
        }

        public static string ArticleOriginCountryRequired {
            get {
                return ResourceManager.GetString("ArticleOriginCountryRequired", resourceCulture);
            }
        }

        public static string ArticlePackingGroupOptionalOrValidValues {
            get {
                return ResourceManager.GetString("ArticlePackingGroupOptionalOrValidValues", resourceCulture);
            }
        }

        public static string ArticlePackingGroupRequired {
            get {
                return ResourceManager.GetString("ArticlePackingGroupRequired", resourceCulture);
            }
        }

        public static string ArticleQuantityRequired {
            get {
                return ResourceManager.GetString("ArticleQuantityRequired", resourceCulture);
            }
        }

        public static string ArticleTariffCodeRequired {
            get {
                return ResourceManager.GetString("ArticleTariffCodeRequired", resourceCulture);
            }
        }

        public static string ArticleTotalWeightRequired {
            get {
                return ResourceManager.GetString("ArticleTotalWeightRequired", resourceCulture);
            }
        }

        public static string ArticleUNNumberRequired {
            get {
                return ResourceManager.GetString("ArticleUNNumberRequired", resourceCulture);
            }
        }

        public static string ArticleWeightMoreThanPackageWeight {
            get {
                return ResourceManager.GetString("ArticleWeightMoreThanPackageWeight", resourceCulture);
            }
        }

        public static string CODAmountRequired {
            get {
                return ResourceManager.GetString("CODAmountRequired", resourceCulture);
            }
        }

        public static string CODCollectionTypeRequired {
            get {
                return ResourceManager.GetString("CODCollectionTypeRequired", resourceCulture);
            }
        }

        public static string CODCurrencyRequired {
            get {
                return ResourceManager.GetString("CODCurrencyRequired", resourceCulture);
            }
        }

        public static string CODSpainMaxEuros {
            get {
                return ResourceManager.GetString("CODSpainMaxEuros", resourceCulture);
            }
        }

        public static string CODSpainMaxEurosExceeded {
            get {
                return ResourceManager.GetString("CODSpainMaxEurosExceeded", resourceCulture);
            }
        }

        public static string CODSpainMustBeInEuros {
            get {
                return ResourceManager.GetString("CODSpainMustBeInEuros", resourceCulture);
            }
        }

        public static string ConsignmentConnoteNumberRequired {
            get {
                return ResourceManager.GetString("ConsignmentConnoteNumberRequired", resourceCulture);
            }
        }

        public static string ConsignmentInsuranceExceedsMaxValueAllowed {
            get {
                return ResourceManager.GetString("ConsignmentInsuranceExceedsMaxValueAllowed", resourceCulture);
            }
        }

        public static string ConsignmentInsuranceValueRequired {
            get {
                return ResourceManager.GetString("ConsignmentInsuranceValueRequired", resourceCulture);
            }
        }

        public static string ConsignmentInvoiceCurrencyRequired {
            get {
                return ResourceManager.GetString("ConsignmentInvoiceCurrencyRequired", resourceCulture);
            }
        }

        public static string ConsignmentInvoiceValueRequired {
            get {
                return ResourceManager.GetString("ConsignmentInvoiceValueRequired", resourceCulture);
            }
        }

        public static string ConsignmentServiceCodeRequired {
            get {
                return ResourceManager.GetString("ConsignmentServiceCodeRequired", resourceCulture);
            }
        }

        public static string ConsignmentServiceDescriptionRequired {
            get {
                return ResourceManager.GetString("ConsignmentServiceDescriptionRequired", resourceCulture);
            }
        }

        public static string CustomsDocumentsCOONumberRequired {
            get {
                return ResourceManager.GetString("CustomsDocumentsCOONumberRequired", resourceCulture);
            }
        }

        public static string CustomsDocumentsExpDecCityRequired {
            get {
                return ResourceManager.GetString("CustomsDocumentsExpDecCityRequired", resourceCulture);
            }
        }

        public static string CustomsDocumentsExpDecDateRequired {
            get {
                return ResourceManager.GetString("CustomsDocumentsExpDecDateRequired", resourceCulture);
            }
        }

        public static string CustomsDocumentsExpDecNumberRequired {
            get {
                return ResourceManager.GetString("CustomsDocumentsExpDecNumberRequired", resourceCulture);
            }
        }

        public static string CustomsDocumentsExportLicenseRequired {
            get {
                return ResourceManager.GetString("CustomsDocumentsExportLicenseRequired", resourceCulture);
            }
        }

        public static string CustomsDocumentsMRNCityRequired {
            get {
                return ResourceManager.GetString("CustomsDocumentsMRNCityRequired", resourceCulture);
            }
        }

        public static string CustomsDocumentsMRNDateRequired {
            get {
                return ResourceManager.GetString("CustomsDocumentsMRNDateRequired", resourceCulture);
            }
        }

        public static string CustomsDocumentsMRNNumberRequired {
            get {
                return ResourceManager.GetString("CustomsDocumentsMRNNumberRequired", resourceCulture);
            }
        }

        public static string CustomValueMayNotExceedInvoiceValue {
            get {
                return ResourceManager.GetString("CustomValueMayNotExceedInvoiceValue", resourceCulture);
            }
        }

        public static string DeliveryAddress1Required {
            get {
                return ResourceManager.GetString("DeliveryAddress1Required", resourceCulture);
            }
        }

        public static string DeliveryCityNotFoundForCountryPostal {
            get {
                return ResourceManager.GetString("DeliveryCityNotFoundForCountryPostal", resourceCulture);
            }
        }

        public static string DeliveryCompanyRequired {
            get {
                return ResourceManager.GetString("DeliveryCompanyRequired", resourceCulture);
            }
        }

        public static string DeliveryCountryMustBeSameAsReceiverCountry {
            get {
                return ResourceManager.GetString("DeliveryCountryMustBeSameAsReceiverCountry", resourceCulture);
            }
        }

        public static string DeliveryCountryRequired {
            get {
                return ResourceManager.GetString("DeliveryCountryRequired", resourceCulture);
            }
        }

        public static string DeliveryEmailInvalid {
            get {
                return ResourceManager.GetString("DeliveryEmailInvalid", resourceCulture);
            }
        }

        public static string DeliveryPostalRequired {
            get {
                return ResourceManager.GetString("DeliveryPostalRequired", resourceCulture);
            }
        }

        public static string DuplicateConsignmentNumber1 {
            get {
                return ResourceManager.GetString("DuplicateConsignmentNumber1", resourceCulture);
            }
        }

        public static string DuplicateConsignmentNumber2 {
            get {
                return ResourceManager.GetString("DuplicateConsignmentNumber2", resourceCulture);
            }
        }

        public static string FieldLengthDeliveryInstructionsExceeeded {
            get {
                return ResourceManager.GetString("FieldLengthDeliveryInstructionsExceeeded", resourceCulture);
            }
        }

        public static string GoodsDescriptionLengthError {
            get {
                return ResourceManager.GetString("GoodsDescriptionLengthError", resourceCulture);
            }
        }

        public static string GoodsDescriptionRequired {
            get {
                return ResourceManager.GetString("GoodsDescriptionRequired", resourceCulture);
            }
        }

        public static string RalriNiaCopies {
            get {
                return ResourceManager.GetString("RalriNiaCopies", resourceCulture);
            }
        }

        public static string RalriNiaDeliveryInstructions {
            get {
                return ResourceManager.GetString("RalriNiaDeliveryInstructions", resourceCulture);
            }
        }

        public static string RalriNiaFieldLengthDeliveryInstructionsExceeeded {
            get {
                return ResourceManager.GetString("RalriNiaFieldLengthDeliveryInstructionsExceeeded", resourceCulture);
            }
        }

        public static string RalriNiaGoodsDescription {
            get {
                return ResourceManager.GetString("RalriNiaGoodsDescription", resourceCulture);
            }
        }

        public static string RalriNiaPackageCount {
            get {
                return ResourceManager.GetString("RalriNiaPackageCount", resourceCulture);
            }
        }

        public static string RalriNiaPaymentType {
            get {
                return ResourceManager.GetString("RalriNiaPaymentType", resourceCulture);
            }
        }

        public static string RalriNiaReceiverAccountNumber {
            get {
                return ResourceManager.GetString("RalriNiaReceiverAccountNumber", resourceCulture);
            }
        }

        public static string RalriNiaReference {
            get {
                return ResourceManager.GetString("RalriNiaReference", resourceCulture);
            }
        }

        public static string MustHaveAtLeastOneArticleForCustomsControlled {
            get {
                return ResourceManager.GetString("MustHaveAtLeastOneArticleForCustomsControlled", resourceCulture);
            }
        }

        public static string MustHaveAtLeastOneArticleForHazmat {
            get {
                return ResourceManager.GetString("MustHaveAtLeastOneArticleForHazmat", resourceCulture);
            }
        }

        public static string PackageDefaultPackageDescriptionForDocuments {
            get {
                return ResourceManager.GetString("PackageDefaultPackageDescriptionForDocuments", resourceCulture);
            }
        }

        public static string PackageDescriptionRequired {
            get {
                return ResourceManager.GetString("PackageDescriptionRequired", resourceCulture);
            }
        }

        public static string PackageQuantityMax {
            get {
                return ResourceManager.GetString("PackageQuantityMax", resourceCulture);
            }
        }

        public static string PackageQuantityMin {
            get {
                return ResourceManager.GetString("PackageQuantityMin", resourceCulture);
            }
        }

        public static string PackagesRequired {
            get {
                return ResourceManager.GetString("PackagesRequired", resourceCulture);
            }
        }

        public static string PackageVolumeRequired {
            get {
                return ResourceManager.GetString("PackageVolumeRequired", resourceCulture);
            }
        }

        public static string PackageWeightNull {
            get {
                return ResourceManager.GetString("PackageWeightNull", resourceCulture);
            }
        }

        public static string PackageWeightRequired {
            get {
                return ResourceManager.GetString("PackageWeightRequired", resourceCulture);
            }
        }

        public static string PickupAddress1Required {
            get {
                return ResourceManager.GetString("PickupAddress1Required", resourceCulture);
            }
        }

        public static string PickupCityNotFoundForCountryPostal {
            get {
                return ResourceManager.GetString("PickupCityNotFoundForCountryPostal", resourceCulture);
            }
        }

        public static string PickupCompanyRequired {
            get {
                return ResourceManager.GetString("PickupCompanyRequired", resourceCulture);
            }
        }

        public static string PickupCountryMustBeSameAsSenderCountry {
            get {
                return ResourceManager.GetString("PickupCountryMustBeSameAsSenderCountry", resourceCulture);
            }
        }

        public static string PickupCountryRequired {
            get {
                return ResourceManager.GetString("PickupCountryRequired", resourceCulture);
            }
        }

        public static string PickupEmailInvalid {
            get {
                return ResourceManager.GetString("PickupEmailInvalid", resourceCulture);
            }
        }

        public static string PickupPostalRequired {
            get {
                return ResourceManager.GetString("PickupPostalRequired", resourceCulture);
            }
        }

        public static string PostalCodeValidationError {
            get {
                return ResourceManager.GetString("PostalCodeValidationError", resourceCulture);
            }
        }

        public static string ReceiverAccountRequired {
            get {
                return ResourceManager.GetString("ReceiverAccountRequired", resourceCulture);
            }
        }

        public static string ReceiverAddress1Required {
            get {
                return ResourceManager.GetString("ReceiverAddress1Required", resourceCulture);
            }
        }

        public static string ReceiverCityNotFoundForCountryPostal {
            get {
                return ResourceManager.GetString("ReceiverCityNotFoundForCountryPostal", resourceCulture);
            }
        }

        public static string ReceiverCompanyRequired {
            get {
                return ResourceManager.GetString("ReceiverCompanyRequired", resourceCulture);
            }
        }

        public static string ReceiverContactNameRequired {
            get {
                return ResourceManager.GetString("ReceiverContactNameRequired", resourceCulture);
            }
        }

        public static string ReceiverCountryRequired {
            get {
                return ResourceManager.GetString("ReceiverCountryRequired", resourceCulture);
            }
        }

        public static string ReceiverEmailInvalid {
            get {
                return ResourceManager.GetString("ReceiverEmailInvalid", resourceCulture);
            }
        }

        public static string ReceiverEmailRequiredForNotification {
            get {
                return ResourceManager.GetString("ReceiverEmailRequiredForNotification", resourceCulture);
            }
        }

        public static string ReceiverPhoneRequired {
            get {
                return ResourceManager.GetString("ReceiverPhoneRequired", resourceCulture);
            }
        }

        public static string ReceiverPostalRequired {
            get {
                return ResourceManager.GetString("ReceiverPostalRequired", resourceCulture);
            }
        }

        public static string ReceiverVATRequired {
            get {
                return ResourceManager.GetString("ReceiverVATRequired", resourceCulture);
            }
        }

        public static string RoutingDestinationCodeMissing {
            get {
                return ResourceManager.GetString("RoutingDestinationCodeMissing", resourceCulture);
            }
        }

        public static string RoutingOriginCodeMissing {
            get {
                return ResourceManager.GetString("RoutingOriginCodeMissing", resourceCulture);
            }
        }

        public static string SenderAccountRequired {
            get {
                return ResourceManager.GetString("SenderAccountRequired", resourceCulture);
            }
        }

        public static string SenderAddress1Required {
            get {
                return ResourceManager.GetString("SenderAddress1Required", resourceCulture);
            }
        }

        public static string SenderCityNotFoundForCountryPostal {
            get {
                return ResourceManager.GetString("SenderCityNotFoundForCountryPostal", resourceCulture);
            }
        }

        public static string SenderCompanyRequired {
            get {
                return ResourceManager.GetString("SenderCompanyRequired", resourceCulture);
            }
        }

        public static string SenderContactNameRequired {
            get {
                return ResourceManager.GetString("SenderContactNameRequired", resourceCulture);
            }
        }

        public static string SenderCountryRequired {
            get {
                return ResourceManager.GetString("SenderCountryRequired", resourceCulture);
            }
        }

        public static string SenderEmailInvalid {
            get {
                return ResourceManager.GetString("SenderEmailInvalid", resourceCulture);
            }
        }

        public static string SenderEmailRequiredForNotification {
            get {
                return ResourceManager.GetString("SenderEmailRequiredForNotification", resourceCulture);
            }
        }

        public static string SenderPhoneRequired {
            get {
                return ResourceManager.GetString("SenderPhoneRequired", resourceCulture);
            }
        }

        public static string SenderPostalRequired {
            get {
                return ResourceManager.GetString("SenderPostalRequired", resourceCulture);
            }
        }

        public static string SenderTaxidRequired {
            get {
                return ResourceManager.GetString("SenderTaxidRequired", resourceCulture);
            }
        }

        public static string ServiceOptionsDryIceCannotBeCombined {
            get {
                return ResourceManager.GetString("ServiceOptionsDryIceCannotBeCombined", resourceCulture);
            }
        }

        public static string ServiceOptionsExceedMaxAllowed {
            get {
                return ResourceManager.GetString("ServiceOptionsExceedMaxAllowed", resourceCulture);
            }
        }

        public static string ServiceOptionsForHazmatCannotBeCombined {
            get {
                return ResourceManager.GetString("ServiceOptionsForHazmatCannotBeCombined", resourceCulture);
            }
        }

        public static string ServiceOptionsShipmentMayNotContainBothINandEL {
            get {
                return ResourceManager.GetString("ServiceOptionsShipmentMayNotContainBothINandEL", resourceCulture);
            }
        }

        public static string ShipmentNull {
            get {
                return ResourceManager.GetString("ShipmentNull", resourceCulture);
            }
        }

        public static string SpecialInstructionBiologicalSubstance {
            get {
                return ResourceManager.GetString("SpecialInstructionBiologicalSubstance", resourceCulture);
            }
        }

        public static string SpecialInstructionCOD {
            get {
                return ResourceManager.GetString("SpecialInstructionCOD", resourceCulture);
            }
        }

        public static string SpecialInstructionCODSpain {
            get {
                return ResourceManager.GetString("SpecialInstructionCODSpain", resourceCulture);
            }
        }

        public static string SpecialInstructionDryIce {
            get {
                return ResourceManager.GetString("SpecialInstructionDryIce", resourceCulture);
            }
        }

        public static string SpecialInstructionExceptedQuantity {
            get {
                return ResourceManager.GetString("SpecialInstructionExceptedQuantity", resourceCulture);
            }
        }

        public static string SpecialInstructionGeneticallyModified {
            get {
                return ResourceManager.GetString("SpecialInstructionGeneticallyModified", resourceCulture);
            }
        }

        public static string SpecialInstructionHazGoods {
            get {
                return ResourceManager.GetString("SpecialInstructionHazGoods", resourceCulture);
            }
        }

        public static string SpecialInstructionLimitedQuantity {
            get {
                return ResourceManager.GetString("SpecialInstructionLimitedQuantity", resourceCulture);
            }
        }

        public static string SpecialInstructionLithiumBatteryUN3480 {
            get {
                return ResourceManager.GetString("SpecialInstructionLithiumBatteryUN3480", resourceCulture);
            }
        }

        public static string SpecialInstructionLithiumBatteryUN3481Contained {
            get {
                return ResourceManager.GetString("SpecialInstructionLithiumBatteryUN3481Contained", resourceCulture);
            }
        }

        public static string SpecialInstructionLithiumBatteryUN3481Packed {
            get {
                return ResourceManager.GetString("SpecialInstructionLithiumBatteryUN3481Packed", resourceCulture);
            }
        }

        public static string SpecialInstructionLithiumBatteryUN3490 {
            get {
                return ResourceManager.GetString("SpecialInstructionLithiumBatteryUN3490", resourceCulture);
            }
        }

        public static string SpecialInstructionLithiumBatteryUN3491Contained {
            get {
                return ResourceManager.GetString("SpecialInstructionLithiumBatteryUN3491Contained", resourceCulture);
            }
        }

        public static string SpecialInstructionLithiumBatteryUN3491Packed {
            get {
                return ResourceManager.GetString("SpecialInstructionLithiumBatteryUN3491Packed", resourceCulture);
            }
        }

        public static string SpecialInstructionsNotFound {
            get {
                return ResourceManager.GetString("SpecialInstructionsNotFound", resourceCulture);
            }
        }

        public static string SpecialInstructionUserAllowedCharacters {
            get {
                return ResourceManager.GetString("SpecialInstructionUserAllowedCharacters", resourceCulture);
            }
        }

        public static string SpecialInstructionUserInputExceeeded {
            get {
                return ResourceManager.GetString("SpecialInstructionUserInputExceeeded", resourceCulture);
            }
        }

        public static string PELVAVIOStandardGBtoGBAccountError {
            get {
                return ResourceManager.GetString("PELVAVIOStandardGBtoGBAccountError", resourceCulture);
            }
        }

        public static string UKNationalAccountError {
            get {
                return ResourceManager.GetString("UKNationalAccountError", resourceCulture);
            }
        }
    }
}
