/*
 * Declares boolean focus flags, one for each control on the shipping screen, which implementers
 * read and write to track which control should take focus. The flags are plain settable properties
 * with no built-in link between them, and Clear is the one operation that resets them together.
 * The interface is internal, so only code in this assembly can implement or reference it.
 */
namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Nothing here stops more than one flag from being true at once. Any rule that only one
    /// control holds focus has to be kept by the implementer or its callers.
    /// </summary>
    internal interface IShipScreenFocus
    {
        /// <summary>
        /// Sets all controls back to false for focus
        /// </summary>
        void Clear();

        //Viewable Controls on Shipping Screen
        bool AccountNumber { get; set; }
        /// <summary>
        /// Properties are grouped as outbound fields, LANNEVEL_ fields for the multi-piece package
        /// panel, and Returns_ fields for the return address section.
        /// </summary>
        bool Address1 { get; set; }
        /// <summary>
        /// Each outbound address flag is separate from its Returns_ counterpart further down, so
        /// the outbound and return address sections are tracked independently.
        /// </summary>
        bool Address2 { get; set; }
        bool AddressId { get; set; }
        /// <summary>
        /// Button flags sit next to field flags, so a flag can stand for either an input or a
        /// button on the screen.
        /// </summary>
        bool AddressVerificationButton { get; set; }
        bool AddToAddressBookFlag { get; set; }
        /// <summary>
        /// Kept apart from AddToAddressBookFlag, so the outbound and returns address book options
        /// each have their own flag.
        /// </summary>
        bool AddToAddressReturnsBookFlag { get; set; }
        bool AdmissibilityPackageType { get; set; }
        /// <summary>
        /// The AES citation number, its type and the filing type are three independent flags, one
        /// for each AES control.
        /// </summary>
        bool AESCitationNumber { get; set; }
        bool AESCitationNumberType { get; set; }
        bool AESFillingType { get; set; }
        bool B13ARequired { get; set; }
        bool City { get; set; }
        /// <summary>
        /// Each of the three commercial invoice comment lines has its own flag, as does each
        /// commercial invoice charge, letterhead and signature control.
        /// </summary>
        bool CommercialInvoiceComment1 { get; set; }
        bool CommercialInvoiceComment2 { get; set; }
        bool CommercialInvoiceComment3 { get; set; }
        bool CommercialInvoiceFreightCharge { get; set; }
        bool CommercialInvoiceInsertLetterhead { get; set; }
        bool CommercialInvoiceInsertSignature { get; set; }
        bool CommercialInvoiceInsuranceCharge { get; set; }
        bool CommercialInvoiceMiscCharge { get; set; }
        bool CommercialInvoicePurposeOfShipment { get; set; }
        bool CommercialInvoiceTermsOfSale { get; set; }
        /// <summary>
        /// The Commodity flags cover the commodity entry controls one by one, including its add
        /// buttons, license fields, weights and unit of measure.
        /// </summary>
        bool CommodityAddNew { get; set; }
        bool CommodityAddToShipment { get; set; }
        bool CommodityDescription { get; set; }
        bool CommodityExportLicenseDate { get; set; }
        bool CommodityExportLicenseNumber { get; set; }
        bool CommodityID { get; set; }
        bool CommodityIndividualWeight { get; set; }
        bool CommodityMarksAndNumbers { get; set; }
        bool CommodityPartNumber { get; set; }
        bool CommoditySmartPostDescriptiveURL { get; set; }
        bool CommodityUnitOfMeasure { get; set; }
        bool CommodityWeight { get; set; }
        bool CompanyName { get; set; }
        bool ContactName { get; set; }
        bool Country { get; set; }
        bool CountryOfManufacture { get; set; }
        bool CustomsValue { get; set; }
        bool DeclaredValueAmount { get; set; }
        bool DeclaredValueCurrency { get; set; }
        bool Department { get; set; }
        bool DimensionsDatabaseDropDown { get; set; }
        bool DimensionsMeasurementType { get; set; }
        bool DocumentCountryOfManufacture { get; set; }
        bool DocumentDescription { get; set; }
        bool DutyTaxAccountNumber { get; set; }
        bool DutyTaxPaymentType { get; set; }
        bool EmailAlertsButton { get; set; }
        /// <summary>
        /// These charge flags are separate from the CommercialInvoice charge flags above, one flag
        /// per control.
        /// </summary>
        bool FreightCharge { get; set; }
        bool FTRExemptionType { get; set; }
        bool HarmonizedCode { get; set; }
        bool Height { get; set; }
        bool HoldFileLookup { get; set; }
        bool IdenticalPackages { get; set; }
        bool InsuranceCharge { get; set; }
        bool IntegrationId { get; set; }
        /// <summary>
        /// Each international document that can be printed has its own flag, so the print options
        /// can be focused one at a time.
        /// </summary>
        bool InternationalDocumentsToPrintCertificateOfOrigin { get; set; }
        bool InternationalDocumentsToPrintCommercialInvoice { get; set; }
        bool InternationalDocumentsToPrintNAFTACertificateOfOrigin { get; set; }
        bool InternationalDocumentsToPrintProformaInvoice { get; set; }
        bool InternationalDocumentsToPrintShipmentDetail { get; set; }
        bool InvoiceNumber { get; set; }
        bool IORFacilityCode { get; set; }
        bool Length { get; set; }
        bool LocationNo { get; set; }
        bool MiscCharge { get; set; }
        bool MiscChargeType { get; set; }
        /// <summary>
        /// LANNEVEL_ flags refer to the multi-piece panel's own controls, so setting Weight does not
        /// focus LANNEVEL_Weight.
        /// </summary>
        bool LANNEVEL_AddButton { get; set; }
        bool LANNEVEL_CloseButton { get; set; }
        bool LANNEVEL_ClosePrintAsYouGoButton { get; set; }
        bool LANNEVEL_DeclaredValue { get; set; }
        bool LANNEVEL_DeleteAllButton { get; set; }
        bool LANNEVEL_DimensionDatabase { get; set; }
        bool LANNEVEL_DryIce { get; set; }
        bool LANNEVEL_HazMat { get; set; }
        bool LANNEVEL_Height { get; set; }
        bool LANNEVEL_InvoiceNumber { get; set; }
        bool LANNEVEL_Length { get; set; }
        bool LANNEVEL_LithiumBattery { get; set; }
        bool LANNEVEL_NonMachinable { get; set; }
        bool LANNEVEL_NonStandardPackage { get; set; }
        bool LANNEVEL_ORMD { get; set; }
        bool LANNEVEL_PackageCount { get; set; }
        bool LANNEVEL_PONumber { get; set; }
        bool LANNEVEL_PrintAsYouGo { get; set; }
        bool LANNEVEL_PrintButton { get; set; }
        bool LANNEVEL_Reference { get; set; }
        bool LANNEVEL_RMA { get; set; }
        bool LANNEVEL_ShipButton { get; set; }
        bool LANNEVEL_ShipPrintAsYouGoButton { get; set; }
        bool LANNEVEL_SignatureOptions { get; set; }
        bool LANNEVEL_SQE { get; set; }
        bool LANNEVEL_Weight { get; set; }
        bool LANNEVEL_Width { get; set; }
        /// <summary>
        /// Has no underscore and is separate from the LANNEVEL_ panel flags above it.
        /// </summary>
        bool LANNEVELButton { get; set; }
        bool NAFTAApplies { get; set; }
        bool NAFTARole { get; set; }
        bool NumberOfPackages { get; set; }
        bool NumberOfUnits { get; set; }
        bool PackageType { get; set; }
        bool PackageWeight { get; set; }
        bool PartiesRelated { get; set; }
        bool PaymentType { get; set; }
        bool Phone { get; set; }
        bool PONumber { get; set; }
        bool PostalCode { get; set; }
        bool PurposeOfShipment { get; set; }
        bool Reference { get; set; }
        bool Residential { get; set; }
        /// <summary>
        /// Has no Returns_ prefix and is a separate flag from the Returns_ group that follows it.
        /// </summary>
        bool ReturnAddress { get; set; }
        bool Returns_Address1 { get; set; }
        bool Returns_Address2 { get; set; }
        bool Returns_AddressId { get; set; }
        bool Returns_AddressVerificationButton { get; set; }
        bool Returns_City { get; set; }
        bool Returns_Company { get; set; }
        bool Returns_Contact { get; set; }
        bool Returns_Country { get; set; }
        bool Returns_HoldFileLookup { get; set; }
        bool Returns_IntegrationId { get; set; }
        /// <summary>
        /// Has no outbound counterpart among these flags.
        /// </summary>
        bool Returns_MailerID { get; set; }
        bool Returns_Phone { get; set; }
        bool Returns_PostalCode { get; set; }
        bool Returns_Residential { get; set; }
        bool Returns_State { get; set; }
        bool ServiceType { get; set; }
        bool ShipDate { get; set; }
        bool State { get; set; }
        bool TaxId { get; set; }
        bool TermsOfSale { get; set; }
        bool UnitValue { get; set; }
        bool UploadETD { get; set; }
        /// <summary>
        /// A separate flag from UploadETD, so the upload and edit controls are tracked
        /// independently.
        /// </summary>
        bool UploadETDEdit { get; set; }
        /// <summary>
        /// Kept apart from DimensionsMeasurementType, so weight units and dimension units each have
        /// their own flag.
        /// </summary>
        bool WeightMeasurementType { get; set; }
        /// <summary>
        /// When a flag is added here, each Clear implementation must reset it as well; otherwise
        /// the new flag stays true after Clear, contrary to Clear's documented behaviour.
        /// </summary>
        bool Width { get; set; }
    }
}
