namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Contains the Shipping preference settings names and functions and used when maintaining those settings
    /// and to request their current values.
    /// </summary>
    public static class SettingsNames
    {
        /// <summary>
        /// Severed/Dept (FSMS File reference 001)
        /// Scanpack/Dept (FSMSHP File reference 008 )
        /// </summary>
        public const string Outbound_DefaultSenderID = "Sender ID";

        /// <summary>
        /// For the selected payor type, is the shipment window automatically closed after the first shipment is completed.
        /// (Fsms file 1252 for express) (Zebra/ScanpackHP also 1330 and 1332 for International)
        /// </summary>
        public const string Outbound_CloseAfterShip = "Close Shipment After Processing";

        /// <summary>
        /// For international shipments, is the shipment window automatically closed after the first shipment is completed.
        /// (Fsms file 1330 for express) (ScanpackHP also 1332 )
        /// </summary>
        public const string Outbound_CloseAfterShipIntl = "Close Shipment After Processing International";

        /// <summary>
        /// For COD shipments, is the shipment window automatically closed after the first shipment is completed. (Scanpack/HP only field 1133 )
        /// </summary>
        public const string Outbound_CloseAfterShipCOD = "Close Shipment After Processing COD";

        /// <summary>
        /// For HazMat shipments, is the shipment window automatically closed after the first shipment is completed. (Scanpack/HP only field 1226 )
        /// </summary>
        public const string Outbound_CloseAfterShipHaz = "Close Shipment After Processing HazMat";

        /// <summary>
        /// FSMS File (998)
        /// Scanpack product provides this as new feature
        /// </summary>
        public const string Outbound_DirectDistributionEnabled = "Direct Distribution Enabled";

        /// <summary>
        /// FSMS File Reference (042)
        /// ScanpackHP product provides this as new feature 
        /// </summary>
        public const string Outbound_InternationalLetterHeadOffset = "International Letterhead Offset";

        /// <summary>
        /// FSMS File Reference (092)
        /// ScanpackHP product provides this as new feature
        /// </summary>
        public const string Outbound_InternationalLetterHeadImagePath = "International Letterhead Path";

        /// <summary>
        /// FSMS File Reference (993)
        /// ScanpackHP product provides this as new feature
        /// </summary>
        public const string Outbound_InternationalSignaturePath = "International Signature Path";

        /// <summary>
        /// // User Prefs : enable/disable one rate package settings
        /// </summary>
        public const string Outbound_ExpressOneRatePackageType = "One Rate Package Type";

        /// <summary>
        /// // User Prefs Tag (Settings.ExpressOneRateTag)
        /// </summary>
        public const string Outbound_ExpressOneRateEnabled = "One Rate Enabled";

        /// <summary>
        /// Default Batch Profile which will be selected on batch tab visit (Zebra (SCPCH) Field reference 020) (ScanpackHP (SCPHP) Field reference 072)
        /// </summary>
        public const string Outbound_DefaultBatchProfile = "Batch Profile";

        /// <summary>
        /// B13A Filing Option (FSMS File Reference 1342) (Canada only)
        /// </summary>
        public const string B13AFilingOption = "Canadian B13A Filing Option";

        /// <summary>
        /// Export Statement Data (FSMS File Reference 1318) (Canada only)
        /// </summary>
        public const string ExportStatementData = "Canadian Export Statement Data";

        /// <summary>
        /// Canadian Export Permit (FSMS File Reference 1320) (Canada only)
        /// </summary>
        public const string CanadianExportPermit = "Canadian Export Permit";

        /// <summary>
        /// Custom Labels Enable Link Under Special Services (FSMS File Reference 249)
        /// </summary>
        public const string CustomLabelsEnable = "Custom Labels Enable Link Under Special Services";

        /// <summary>
        /// Custom Labels Type (FSMS File Reference 1610)
        /// </summary>
        public const string CustomLabelsType = "Custom Labels Type";

        /// <summary>
        /// Custom Labels X-Position (FSMS File Reference 1613)
        /// </summary>
        public const string CustomLabelsXPosition = "Custom Labels X Position";

        /// <summary>
        /// Custom Labels Y-Position (FSMS File Reference 1613)
        /// </summary>
        public const string CustomLabelsYPosition = "Custom Labels Y Position";

        /// <summary>
        /// Custom Labels Text String (FSMS File Reference 1614)
        /// </summary>
        public const string CustomLabelsTextString = "Custom Labels Text String";

        /// <summary>
        /// Custom Labels Arguments (FSMS File Reference 1615)
        /// </summary>
        public const string CustomLabelsArguments = "Custom Labels Arguments";

        /// <summary>
        /// Custom Labels Thermal Font ID (FSMS File Reference 1616)
        /// </summary>
        public const string CustomLabelsThermalFontID = "Custom Labels Thermal Font ID";

        /// <summary>
        /// Custom Labels Graphic Location (FSMS File Reference 1645)
        /// </summary>
        public const string CustomLabelsGraphicLocation = "Custom Labels Graphic Location";

        /// <summary>
        /// Custom Labels Ending X (FSMS File Reference 1643)
        /// </summary>
        public const string CustomLabelsEndingX = "Custom Labels Ending X";

        /// <summary>
        /// Custom Labels Ending Y (FSMS File Reference 1644)
        /// </summary>
        public const string CustomLabelsEndingY = "Custom Labels Ending Y";

        /// <summary>
        /// Custom Labels Barcode Height (FSMS File Reference 1612)
        /// </summary>
        public const string CustomLabelsBarcodeHeight = "Custom Labels Barcode Height";

        /// <summary>
        /// Custom Labels Thin Bar Width (FSMS File Reference 1642)
        /// </summary>
        public const string CustomLabelsThinBarWidth = "Custom Labels Thin Bar Width";

        /// <summary>
        /// Custom Labels Recognized 1D and 2D Barcode Types (FSMS File Reference 1646)
        /// 0 == Not Valid, any value >= 1 is a valid Barcode value
        /// </summary>
        public const string CustomLabelsBarcodeType = "Custom Labels Barcode Type";

        /// <summary>
        /// Custom Labels RFID/EPC (Electronic Product Coding) (FSMS File Reference 1647)
        /// </summary>
        public const string CustomLabelsRFIDEPCNumber = "Custom Labels RFID/EPC Number";

        /// <summary>
        /// Custom Labels Non-Shipping Label Flag (FSMS File Reference 1648)
        /// </summary>
        public const string CustomLabelsNonShippingLabelFlag = "Custom Labels Non-Shipping Label Flag";

        /// <summary>
        /// Custom Labels Relative Position (FSMS File Reference 1649)
        /// </summary>
        public const string CustomLabelsRelativePosition = "Custom Labels Relative Position";

        /// <summary>
        /// Custom Labels Printer DPI Setting (FSMS File Reference 1650)
        /// </summary>
        public const string CustomLabelsPrinterDPISetting = "Custom Labels Printer DPI Setting";

        /// <summary>
        /// Function key used for the ship command
        /// </summary>
        public const string ShipFKey = "Ship Command Function Key";

        /// <summary>
        /// Repeat button
        /// </summary>
        public const string RepeatButton = "Repeat Button";

        /// <summary>
        /// Enable IPD multiport routing
        /// </summary>
        public const string EnableIPDPortRouting = "Enable IPD Multiport";

        // Details tab
        /// <summary>
        /// (Zebra field reference SCPCH 012)
        /// </summary>
        public const string Outbound_InternationalDocumentsCommercialInvoice = "International Documents Commercial Invoice";

        /// <summary>
        /// Zebra Field Reference SCPCH QK, ScanpackHP Field Reference 064
        /// </summary>
        public const string Outbound_InternationalDocumentsProformaInvoice = "International Documents Proforma Invoice";

        /// <summary>
        /// (Zebra field reference SCPCH QN)
        /// </summary>
        public const string Outbound_InternationalDocumentsCertificateOfOrigin = "International Documents Certificate Of Origin";

        /// <summary>
        /// (Zebra field reference SCPCH QM)
        /// </summary>
        public const string Outbound_InternationalDocumentsShipmentDetail = "International Documents Shipment Detail";

        /// <summary>
        /// (Scanpack Field Reference SCPHP 070)
        /// </summary>
        public const string Outbound_InternationalDocumentsNAFTACertificateOfOrigin = "International Documents NAFTA Certificate Of Origin";

        /// <summary>
        /// Zebra Field Reference SCPCH QL (ScanpackHP Field Reference SCPHP 062)
        /// Valid values:
        /// "1" :  FSMSConstants.InternationalCommodities
        /// "2" :  FSMSConstants.InternationalDocuments
        /// </summary>
        public const string Outbound_InternationalDocumentsOrCommodity = "International Document Or Commodity";

        /// <summary>
        /// Zebra Field Reference SCPCH 14 (SPHC 035)
        /// </summary>
        public const string Outbound_ExpressInternationalDutyTaxPaymentType = "International Express Duty/Taxes Payment";

        /// <summary>
        /// Zebra Field Reference SCPCH T7 (SPHC 186)
        /// </summary>
        public const string Outbound_GroundInternationalDutyTaxPaymentType = "International Ground Duty/Taxes Payment";

        /// <summary>
        /// Valid values are:
        /// FSMSConstants.DocumentType = "1" :  FSMSConstants.DocTypeCommercialInvoice
        /// FSMSConstants.DocumentTypes.ProForma = "2" :  FSMSConstants.DocTypeProForma
        /// </summary>
        public const string Outbound_InternationalDocumentType = "International Document Description";

        /// <summary>
        /// Zebra Field Reference SCPCH Q7
        /// </summary>
        public const string Outbound_InternationalDocumentCountryOfManufacture = "International Document Country of Manufacture";

        /// <summary>
        /// Zebra Field Reference SCPCH 61
        /// </summary>
        public const string Outbound_InternationalTermsOfSale = "International Terms of Sale";

        /// <summary>
        /// Zebra Field Reference SCPCH Q9
        /// </summary>
        public const string Outbound_InternationalShipmentPurpose = "International Shipment Purpose";

        /// <summary>
        /// Zebra Field Reference SCPCH Q8
        /// </summary>
        public const string Outbound_InternationalAESFTRFilingType = "International Filing Type";

        /// <summary>
        /// Zebra Field Reference SCPCH E8
        /// </summary>
        public const string Outbound_InternationalUploadElectronicTradeDocuments = "International ETD Upload";

        /// <summary>
        /// (Zebra field reference SCPCH E9)
        /// </summary>
        public const string Outbound_InternationalETDUploadCommercialInvoice = "International ETD Upload Commercial Invoice";

        /// <summary>
        /// (Zebra field reference SCPCH QA)
        /// </summary>
        public const string Outbound_InternationalETDUploadCertificateOfOrigin = "International ETD Upload Certificate of Origin";

        /// <summary>
        /// (Zebra field reference SCPCH QB)
        /// </summary>
        public const string Outbound_InternationalETDUploadProformaInvoice = "International ETD Upload Pro Forma Invoice";


        /// <summary>
        /// (Zebra field reference SCPCH QC)
        /// </summary>
        public const string Outbound_InternationalFTRDefaultFilingType = "International FTR Exemption Type";

        /// <summary>
        /// Zebra Field Reference (shipping generic SCPCH 008 , FSMS File Reference 1246)
        /// </summary>
        public const string Outbound_ExpressDefaultSignatureType = "Express Signature Type";

        /// <summary>
        /// (Zebra Field Reference "SCPCH TC" / FSMS File Reference 1387) 
        /// </summary>
        public const string Outbound_GroundDefaultSignatureType = "Ground Signature Type";

        /// <summary>
        /// Field reference: (Zebra "SCPCH 32" / FSMS File Reference 1324) 
        /// </summary>
        public const string Outbound_ExpressInternationalDefaultSignatureType = "Express International Signature Type";

        /// <summary>
        /// Field reference: (Zebra "SCPCH T0" / FSMS File Reference 1371) 
        /// </summary>
        public const string Outbound_GroundInternationalDefaultSignatureType = "Ground International Signature Type";

        /// <summary>
        /// Original reference - Zebra "SCPCH 02" : FSMS File 1309
        /// </summary>
        public const string Outbound_DefaultWeight = "Weight";

        /// <summary>
        /// reference - Zebra "SCPCH 02" : FSMS File 1310
        /// </summary>
        public const string Outbound_DefaultInternationalWeight = "Weight International ";

        /// <summary>
        /// Original Reference - Zebra SCPCH 05, FSMS File 1241
        /// </summary>
        public const string Outbound_DefaultPackageCount = "Package Count";

        /// <summary>
        /// Zebra SCPCH 05, FSMS File 1311
        /// </summary>
        public const string Outbound_DefaultInternationalPackageCount = "Package Count International ";

        /// <summary>
        /// FSMS File: 1296 and 1297
        /// </summary>
        public const string Outbound_DefaultInternationalServiceType = "Service International";

        /// <summary>
        /// FSMS File: 1242
        /// </summary>
        public const string Outbound_DefaultServiceType = "Service";

        /// <summary>
        /// Default Search Mode to be used on the Address/Hold/Integration lookup forms
        /// </summary>
        public const string Outbound_DefaultSearchField = "Address/Hold/Integration Field";

        /// <summary>
        /// Integration button 1
        /// </summary>
        public const string CustomButton1 = "Integration Button 1";

        /// <summary>
        /// Integration button 2
        /// </summary>
        public const string CustomButton2 = "Integration Button 2";

        /// <summary>
        /// Integration button 3
        /// </summary>
        public const string CustomButton3 = "Integration Button 3";

        /// <summary>
        /// Integration button 4
        /// </summary>
        public const string CustomButton4 = "Integration Button 4";

        /// <summary>
        /// 'Ship FKeys tab' Customizable key
        /// Zebra Field SCPCH BH, ScanpackHP Field 123
        /// </summary>
        public const string Outbound_HazMatPackageQuantityAndType = "HazMat Package Quantity and Type";

        /// <summary>
        /// 'Ship FKeys tab' Customizable key
        /// Zebra Field SCPCH BI, ScanpackHP Field 124
        /// </summary>
        public const string Outbound_HazMatContactName = "HazMat Contact Name";

        /// <summary>
        /// 'Ship FKeys tab' Customizable key
        /// Zebra Field SCPCH BJ, ScanpackHP Field 126
        /// </summary>
        public const string Outbound_HazMatTelephone = "HazMat Contact Telephone";

        /// <summary>
        /// 'Ship FKeys tab' Customizable key
        /// Zebra Field SCPCH BK, ScanpackHP Field 128
        /// </summary>
        public const string Outbound_HazMatSignatoryName = "HazMat Signatory Name";

        /// <summary>
        /// 'Ship FKeys tab' Customizable key
        /// Zebra Field SCPCH BL, ScanpackHP Field 125
        /// </summary>
        public const string Outbound_HazMatPrintOP900 = "HazMat Print OP900";

        /// <summary>
        /// File Reference: 1156 ( 'Ship FKeys tab' Customizable key)
        /// </summary>
        public const string Outbound_HandlingChargeApplicationPoint = "Handling Charge Application Point";

        /// <summary>
        /// Scanpack Field 353,  File Reference: 1157
        /// </summary>
        public const string Outbound_HandlingChargeType = "Handling Charge Type";

        // Screen Locks tab
        /// <summary>
        /// Field Reference: (Zebra Field "SCPCH 00" /  FSMS File Reference 1035)
        /// </summary>
        public const string Outbound_WeightUnits = "Weight Units";

        /// <summary>
        /// Field Reference: (Zebra Field "SCPCH 76" / FSMS File Reference 1132)
        /// </summary>
        public const string Outbound_DimensionalUnits = "Dimensional Units";

        /// <summary>
        /// Created Keys
        /// </summary>
        public const string Outbound_ExpressPackageType = "Express Package Type";

        /// <summary>
        /// Zebra field reference 310, File reference (1137)
        /// </summary>
        public const string Outbound_ExpressInternationalPackageType = "Express International Package Type";

        /// <summary>
        /// Zebra field reference 311, File reference (1139)
        /// </summary>
        public const string Outbound_GroundPackageType = "Ground Package Type";

        /// <summary>
        /// Zebra field reference 320, File reference (1141)
        /// </summary>
        public const string Outbound_SmartPostPacakgeType = "SmartPost Package Type";

        /// <summary>
        /// Zebra field reference 315, File reference (1139)
        /// </summary>
        public const string Outbound_ExpressFreightPackageType = "Express Freight Package Type";

        /// <summary>
        /// Zebra field reference S6, (993)
        /// </summary>
        public const string Outbound_ExpressPaymentType = "Express Payment Type";

        /// <summary>
        /// Zebra field reference S7, (993)
        /// </summary>
        public const string Outbound_GroundPaymentType = "Ground Payment Type";

        /// <summary>
        /// Zebra field reference Z4, File reference (1222)
        /// </summary>
        public const string Outbound_SmartPostPaymentType = "SmartPost Payment Type";

        /// <summary>
        /// Zebra field reference S1,
        /// </summary>
        public const string Outbound_ExpressInternationalPaymentType = "Express International Payment Type";

        /// <summary>
        /// Zebra field reference S8
        /// </summary>
        public const string Outbound_GroundInternationalPaymentType = "Ground International Payment Type";

        /// <summary>
        /// Zebra field reference "SCPCH 3F", File reference (1291)
        /// </summary>
        public const string Outbound_ExpressFreightHandlingEnabled = "Express Freight Additional Handling Enabled";

        /// <summary>
        /// Zebra field reference "SCPCH 39",
        /// File reference (1149)
        /// </summary>
        public const string Outbound_ExpressHandlingEnabled = "Express Additional Handling Enabled";

        /// <summary>
        /// Zebra field reference "SCPCH 40", File reference (1149)
        /// </summary>
        public const string Outbound_GroundHandlingEnabled = "Ground Additional Handling Enabled";

        /// <summary>
        /// Zebra field reference "SCPCH 41", File reference (1150)
        /// </summary>
        public const string Outbound_SmartPostHandlingEnabled = "SmartPost Additional Handling Enabled";

        /// <summary>
        /// Zebra field reference "SCPCH 41",  File reference (196)
        /// </summary>
        public const string Outbound_SmartPostSupported = "SmartPost Supported";

        /// <summary>
        /// Zebra field reference "SCPCH 41",  File reference (196)
        /// </summary>
        public const string Returns_SmartPostReturnsSupported = "SmartPost Returns Supported";

        /// <summary>
        /// Zebra field reference "SCPCH 3F", File reference (1264)
        /// </summary>
        public const string Outbound_ExpressHandlingAmount = "Express Additional Handling Amount";

        /// <summary>
        /// Zebra field reference "SCPCH 50", File reference (1165)
        /// </summary>
        public const string Outbound_GroundHandlingAmount = "Ground Additional Handling Amount";

        /// <summary>
        /// Zebra field reference "SCPCH 55", File reference (1166)
        /// </summary>
        public const string Outbound_SmartPostHandlingAmount = "SmartPost Additional Handling Amount";

        /// <summary>
        /// Zebra field reference "SCPCH 4F", File reference (1292)
        /// </summary>
        public const string Outbound_ExpressFreightHandlingAmount = "Express Freight Additional Handling Amount";

        /// <summary>
        /// FSMS File Reference: 120 ;   {SCPOH:OHCC0001201- Displayed in User Prefs:General tab }
        /// </summary>
        public const string Outbound_LabelFilePrinting = "Enable File Printing From FSMS";

        /// <summary>
        /// FSMS File Reference: 121 ;   {SCPOH:OHCC0001201- Displayed in User Prefs:General tab }
        /// </summary>
        public const string Outbound_FilePrintingTimeoutInSeconds = "File Printing Timeout in Seconds";

        /// <summary>
        /// SCPOH War Scanpack: N/A ;   {SCPOH:OHCC0001201- Displayed in User Prefs:General tab } Outbound_Feature_OHIsFeaturesEnabled
        /// </summary>
        public const string Outbound_LTLShowTAB = "Enable LTL Tab";

        /// <summary>
        /// SCPOH WarDash;  {SCPOH:OHCC0001201- Displayed in User Prefs:General tab } Outbound_Feature_OHIsFeaturesEnabled
        /// </summary>
        public const string Outbound_ShowScreenLocksTAB = "Enable Screen Locks Tab";

        /// <summary>
        /// FSMS File Reference: 1179;   {SCPOH:OHCC0001724 - Sub-processing field title / Displayed in User Prefs:Ship Tab } Outbound_Feature_OHCityStZipTypeEnabled
        /// </summary>
        public const string Outbound_CityStZipEnabled = "Enabled Automatic City/State/Zip Lookup";

        // (ReturnsSection) {SCPOH:OHCC0001167 - Field label on the form }
        public const string Returns_AddressBookIntegrationHold = "Returns Address/Hold/Integration Field";

        // (ReturnsSection) {SCPOH:OHCC0001192 - Field label on the form }
        /// <summary>
        /// FSMS File Reference: 26 ;
        /// </summary>
        public const string Returns_ReturnType = "Returns Type";

        // T2 (ReturnsSection/Displayed in User Prefs:Returns tab) {SCPOH:OHCC0001160 - Field title running separately}
        /// <summary>
        /// FSMS File Reference: 498 ;   {SCPOH:OHCC0001160 - Separate field Title}
        /// </summary>
        public const string Returns_ExpressCallTagService = "Returns Express Tag Service Type";

        // T4 (ReturnsSection/Displayed in User Prefs:Returns tab) {SCPOH:OHCC0001161 - Field title running separately}
        /// <summary>
        /// FSMS File Reference: 539 ;   {SCPOH:OHCC0001161 - Separate field Title}
        /// </summary>
        public const string Returns_EmailLabelService = "Returns Email Label Service Type";

        // T4 (ReturnsSection/Displayed in User Prefs:Returns tab) {SCPOH:OHCC0001161 - Field title running separately}
        /// <summary>
        /// FSMS File Reference: 569 ;   {SCPOH:OHCC0001161 - Separate field Title}
        /// </summary>
        public const string Returns_EmailLabelPackageExpressType = "Returns Email Label Express Package Type";

        /// <summary>
        /// FSMS File Reference: 604 ;   {SCPOH:OHCC0001170 - Separate field Title}
        /// </summary>
        public const string Returns_EmailLabelDefaultWeight = "Returns Email Label Default Weight";

        /// <summary>
        /// FSMS File Reference: 614 ;   {SCPOH:OHCC0001177 - Separate field Title}
        /// </summary>
        public const string Returns_PrintedLabelDefaultWeight = "Returns Printed Label Default Weight";

        /// <summary>
        /// FSMS File Reference: 591 ;   {SCPOH:OHCC0001169 - Separate field Title}
        /// </summary>
        public const string Returns_CallTagDefaultWeight = "Returns Call Tag Default Weight";

        /// <summary>
        /// FSMS File Reference: 556 ;   {SCPOH:OHCC0001163 - Separate field Title}
        /// </summary>
        public const string Returns_PrintedLabelDefaultService = "Returns Printed Label Default Service";

        /// <summary>
        /// FSMS File Reference: 556 ;   {SCPOH:OHCC0001162 - Separate field Title}
        /// </summary>
        public const string Returns_PrintedLabelIntlDefaultService = "Returns Printed Label Int'l Default Service";

        /// <summary>
        /// FSMS File Reference: 580 ;   {SCPOH:OHCC0001176 - Separate field Title}
        /// </summary>
        public const string Returns_PrintedLabelDefaultPkgType = "Returns Printed Label Default Package Type";

        /// <summary>
        /// FSMS File Reference: 1129 ;   {SCPOH:OHCC0001148 - Separate field Title}
        /// </summary>
        public const string Returns_IntlCustomsType = "Returns Int'l Customs Type";

        /// <summary>
        /// FSMS File Reference: 1130 ;   {SCPOH:OHCC0001178 - Separate field Title}
        /// </summary>
        public const string Returns_IntlReturnReason = "Returns Int'l Reason";

        /// <summary>
        /// FSMS File Reference: 1131 ;   {SCPOH:OHCC0001179 - Separate field Title}
        /// </summary>
        public const string Returns_IntlLanguageType = "Returns Int'l Language Type";

        /// <summary>
        /// FSMS File Reference: 590 ;   {SCPOH:OHCC0001168 - Separate field Title}
        /// </summary>
        public const string Returns_ExpressCallTagPackageType = "Returns Express Tag Package Type";

        /// <summary>
        /// SCPOH War Scanpack:  VALUE :: SCPCH S2
        /// </summary>
        public const string Returns_ExpressPaymentType = "Returns Express Payment Type";

        /// <summary>
        ///  (Zebra (SCPCH) Field reference 611) (ScanpackHP (SCPHP) Field reference 258)
        /// </summary>
        public const string Returns_GroundPaymentType = "Returns Ground Payment Type";

        /// <summary>
        /// SCPHP 415
        /// </summary>
        public const string LTL_PayorRole = "Payor Role";

        /// <summary>
        /// Shipment terms
        /// </summary>
        public const string LTL_ShipmentTerms = "Shipment Terms";

        // Tab - LTL

        /// <summary>
        /// (shipping generic SCPCH 34, FSMS File Reference 1243) // ScanpackHP (SCPHP) Field reference 417
        /// </summary>
        public const string LTL_ServiceType = "Service Type";
        /// <summary>
        /// (shipping generic SCPCH 34, FSMS File Reference 1244) // ScanpackHP (SCPHP) Field reference 338
        /// </summary>
        public const string LTL_GoodsType = "Goods Type";
        /// <summary>
        /// (shipping generic SCPCH 34, FSMS File Reference 1245) // ScanpackHP (SCPHP) Field reference 410
        /// </summary>
        public const string LTL_Weight = "Weight";
        /// <summary>
        /// (shipping generic SCPCH 34, FSMS File Reference 1245) // ScanpackHP (SCPHP) Field reference 411
        /// </summary>
        public const string LTL_WeightType = "Weight Type";
        /// <summary>
        /// (shipping generic SCPCH 34, FSMS File Reference 1245) // ScanpackHP (SCPHP) Field reference 412
        /// </summary>
        public const string LTL_PackageType = "Package Type";
        /// <summary>
        /// (shipping generic SCPCH 34, FSMS File Reference 1245) // ScanpackHP (SCPHP) Field reference 413
        /// </summary>
        public const string LTL_NMFCClass = "NMFC Class";
        /// <summary>
        /// (shipping generic SCPCH 34, FSMS File Reference 1245) // ScanpackHP (SCPHP) Field reference 414
        /// </summary>
        public const string LTL_NMFCItemNumber = "NMFC Item Number";
        /// <summary>
        /// (shipping generic SCPCH 34, FSMS File Reference 1245) // ScanpackHP (SCPHP) Field reference 415
        /// </summary>
        public const string LTL_Volume = "Volume";
        /// <summary>
        /// (shipping generic SCPCH 34, FSMS File Reference 1245) // ScanpackHP (SCPHP) Field reference 416
        /// </summary>
        public const string LTL_VolumeType = "Volume Type";
        /// <summary>
        /// (shipping generic SCPCH 34, FSMS File Reference 1245) // ScanpackHP (SCPHP) Field reference 419
        /// </summary>
        public const string LTL_BOLType = "BOL Type";
        /// <summary>
        /// (shipping generic SCPCH 34, FSMS File Reference 1245) // ScanpackHP (SCPHP) Field reference 419
        /// </summary>
        public const string LTL_BOLCopies = "BOL Print Quantity";
        /// <summary>
        /// (shipping generic SCPCH 35, FSMS File Reference 1247) // ScanpackHP (SCPHP) Field reference 339
        /// </summary>
        public const string LTL_AddressLabelCopies = "Address Labels Print Quantity";
        /// <summary>
        /// (shipping generic SCPCH 35, FSMS File Reference 1974) // ScanpackHP (SCPHP) Field reference 334
        /// </summary>
        public const string LTL_AddressBookIntegrationHold = "Address/Hold/Integration Field";
        /// <summary>
        /// FSMS External Field reference: 1248
        /// </summary>
        public const string LTL_DefaultFreightBox = "Freight Box Checked";
        /// <summary>
        /// (shipping generic SCPCH 31, External FSMS Reference 559) // ScanpackHP (SCPHP) Field reference 365 
        /// </summary>        
        public const string ShippingDefaultTab = "Selected Tab";
        /// <summary>
        /// (shipping generic SCPCH 31, External FSMS Reference 559) // ScanpackHP (SCPHP) Field reference 366 
        /// </summary>        
        public const string Returns_SmartpostPaymentType = "Returns SmartPost Payment Type";
        /// <summary>
        /// (shipping generic SCPCH 30, FSMS File Reference 500, 633) // ScanpackHP (SCPHP) Field reference 364
        /// </summary>
        public const string LTL_PickupContact = "Pickup Contact Name";
        /// <summary>
        /// (shipping generic SCPCH 68, FSMS File Reference 633) // ScanpackHP (SCPHP) Field reference 335
        /// </summary>
        public const string LTL_PickupPhone = "Pickup Contact Phone";
        /// <summary>
        /// /// (shipping generic SCPCH 71, FSMS File Reference 632) // ScanpackHP (SCPHP) Field reference 337
        /// </summary>
        public const string LTL_PickupReadyTime = "Pickup Ready Time (HH:MM)";
        /// <summary>
        ///  (shipping generic SCPCH 70, FSMS File Reference 631) // ScanpackHP (SCPHP) Field reference 336
        /// </summary>
        public const string LTL_PickupCloseTime = "Pickup Last Available Time (HH:MM)";
        /// <summary>
        /// AM/PM part of the pickup ready time
        /// </summary>
        public const string LTL_PickupReadyTimeAmPm = "Pickup Ready Time AmPm";
        /// <summary>
        /// AM/PM part of the pickup last available time
        /// </summary>
        public const string LTL_PickupCloseTimeAmPm = "Pickup Last Available Time AmPm";
        /// <summary>
        ///  (ScanpackHP (SCPHP) Field reference 368
        /// </summary>
        public const string LTL_PickupEmail = "Pickup Contact Email";
        /// <summary>
        /// SCPHP 369
        /// </summary>
        public const string LTL_PickupRemarks = "Pickup Remarks";

        /// <summary>
        /// SCPOH War Scanpack: 
        /// </summary>         
        public const string History_SearchType = "Search Type";
        /// <summary>
        /// SCPOH War Scanpack: 
        /// </summary>
        public const string History_SearchOperator = "Search Operator";
        /// <summary>
        /// SCPOH War Scanpack: 
        /// </summary>
        public const string History_ShipmentType = "Shipment Type";
        /// <summary>
        /// SCPOH War Scanpack: 
        /// </summary>
        public const string History_ShipStatus = "Shipment Status";
        /// <summary>
        /// SCPOH War Scanpack: 
        /// </summary>
        public const string History_AllAccountsEnabled = "All Accounts Enabled";
        /// <summary>
        /// SCPOH War Scanpack: 
        /// </summary>
        public const string History_Location = "Location";
        /// <summary>
        /// SCPOH War Scanpack: 
        /// </summary>
        public const string History_AllDatesEnabled = "All Dates Enabled";
        /// <summary>
        /// SCPOH War Scanpack: 
        /// </summary>
        public const string History_UserGroup = "User / Group";
        /// <summary>
        /// SCPOH War Scanpack: 
        /// </summary>
        public const string History_SearchOnTabSelectedEnabled = "Search On History Tab Selected";

        /// <summary>
        /// SCPOH War Scanpack: N/A
        /// </summary>
        public const string WS_NumberOfCopies_CustomsDocs = "Number of Copies - Customs Documentation";

        //{FIMS}
        /// <summary>
        /// SCPOH War Scanpack: FIMSDeclaration
        /// </summary>  
        public const string FIMS_Declaration = "Default Declaration";

        //{FIMS}
        /// <summary>
        /// Scanpack On-Hub: FIMSPremium
        /// </summary>  
        public const string FIMS_PremiumAllowed = "Premium Service Allowed";

        //{FIMS}
        /// <summary>
        /// Scanpack On-Hub: FIMSStandard
        /// </summary>  
        public const string FIMS_StandardAllowed = "Standard Service Allowed";

        //{FIMS}
        /// <summary>
        /// Scanpack On-Hub: FIMSMailView
        /// </summary>  
        public const string FIMS_MailViewAllowed = "MailView Service Allowed";

        //{FIMS}
        /// <summary>
        /// Scanpack On-Hub: FIMSService
        /// </summary>  
        public const string FIMS_DefaultService = "Default Service";

        //UI.Scanpack priority 19 Extended key settings Application settings keys and labels

        /// <summary>
        /// ExtendedKeyLabel1
        /// </summary>   		
        public const string ExtendedKeyLabel1 = "Extended Key  1 Label Text";
        /// <summary>
        /// ExtendedKeyLabel2
        /// </summary>   	
        public const string ExtendedKeyLabel2 = "Extended Key  2 Label Text";
        /// <summary>
        /// ExtendedKeyLabel3
        /// </summary>   	
        public const string ExtendedKeyLabel3 = "Extended Key  3 Label Text";
        /// <summary>
        /// ExtendedKeyLabel4
        /// </summary>   	
        public const string ExtendedKeyLabel4 = "Extended Key  4 Label Text";
        /// <summary>
        /// ExtendedKeyLabel5
        /// </summary>   	
        public const string ExtendedKeyLabel5 = "Extended Key  5 Label Text";
        /// <summary>
        /// ExtendedKeyLabel6
        /// </summary>   	
        public const string ExtendedKeyLabel6 = "Extended Key  6 Label Text";
        /// <summary>
        /// ExtendedKeyLabel7
        /// </summary>   	
        public const string ExtendedKeyLabel7 = "Extended Key  7 Label Text";
        /// <summary>
        /// ExtendedKeyLabel8
        /// </summary>   	
        public const string ExtendedKeyLabel8 = "Extended Key  8 Label Text";
        /// <summary>
        /// ExtendedKeyLabel9
        /// </summary>   	
        public const string ExtendedKeyLabel9 = "Extended Key  9 Label Text";
        /// <summary>
        /// ExtendedKeyLabel10
        /// </summary>   	
        public const string ExtendedKeyLabel10 = "Extended Key 10 Label Text";
        /// <summary>
        /// ExtendedKeyLabel11
        /// </summary>   	
        public const string ExtendedKeyLabel11 = "Extended Key 11 Label Text";
        /// <summary>
        /// ExtendedKeyLabel12
        /// </summary>   	
        public const string ExtendedKeyLabel12 = "Extended Key 12 Label Text";
        /// <summary>
        /// ExtendedKeyLabel13
        /// </summary>   	
        public const string ExtendedKeyLabel13 = "Extended Key 13 Label Text";
        /// <summary>
        /// ExtendedKeyLabel14
        /// </summary>   	
        public const string ExtendedKeyLabel14 = "Extended Key 14 Label Text";
        /// <summary>
        /// ExtendedKeyLabel15
        /// </summary>   	
        public const string ExtendedKeyLabel15 = "Extended Key 15 Label Text";
        /// <summary>
        /// ExtendedKeyLabel16
        /// </summary>   	
        public const string ExtendedKeyLabel16 = "Extended Key 16 Label Text";
        /// <summary>
        /// ExtendedKeyLabel17
        /// </summary>   	
        public const string ExtendedKeyLabel17 = "Extended Key 17 Label Text";
        /// <summary>
        /// ExtendedKeyLabel18
        /// </summary>   	
        public const string ExtendedKeyLabel18 = "Extended Key 18 Label Text";
        /// <summary>
        /// ExtendedKeyLabel19
        /// </summary>   	
        public const string ExtendedKeyLabel19 = "Extended Key 19 Label Text";
        /// <summary>
        /// ExtendedKeyLabel20
        /// </summary>   	
        public const string ExtendedKeyLabel20 = "Extended Key 20 Label Text";
        /// <summary>
        /// ExtendedKeyLabel21
        /// </summary>   	
        public const string ExtendedKeyLabel21 = "Extended Key 21 Label Text";
        /// <summary>
        /// ExtendedKeyLabel22
        /// </summary>   	
        public const string ExtendedKeyLabel22 = "Extended Key 22 Label Text";
        /// <summary>
        /// ExtendedKeyLabel23
        /// </summary>   	
        public const string ExtendedKeyLabel23 = "Extended Key 23 Label Text";
        /// <summary>
        /// ExtendedKeyLabel24
        /// </summary>   	
        public const string ExtendedKeyLabel24 = "Extended Key 24 Label Text";
        /// <summary>
        /// ExtendedKeyLabel25
        /// </summary>   	
        public const string ExtendedKeyLabel25 = "Extended Key 25 Label Text";
        /// <summary>
        /// ExtendedKeyFormCaption
        /// </summary>   	
        public const string ExtendedKeyFormCaption = "Extended Key Form Caption";

        /// <summary>
        /// ExtendedKeyGroupBoxHeader
        /// </summary> 		
        public const string ExtendedKeyGroupBoxHeader = "Extended Key GroupBox Header";

        /// <summary>
        /// ExtendedKeyShipTabLinkText
        /// </summary>   	
        public const string ExtendedKeyShipTabLinkText = "Extended Key Ship Tab Link Text";

        /// <summary>
        /// DisplayExtendedSettingsLink
        /// </summary>   	
        public const string DisplayExtendedSettingsLink = "Extended Key Enable Ship Tab Link";

        /// <summary>
        /// CustomerReferenceFieldLabel
        /// </summary>   	
        public const string CustomerReferenceFieldLabel = "Reference Label Text - Customer";

        /// <summary>
        /// PurchaseOrderFieldLabel
        /// </summary> 
        public const string PurchaseOrderFieldLabel = "Reference Label Text - Purchase Order";

        /// <summary>
        /// InvoiceNumberFieldLabel
        /// </summary> 
        public const string InvoiceNumberFieldLabel = "Reference Label Text - Invoice Number";

        /// <summary>
        /// DepartmentNotesFieldLabel
        /// </summary> 
        public const string DepartmentNotesFieldLabel = "Reference Label Text - Department";

        /// <summary>
        /// RMANumberFieldLabel
        /// </summary> 
        public const string RMANumberFieldLabel = "Reference Label Text - RMA Number";

        /// <summary>
        /// Generic {Y} {N} flag settings
        /// application preferences for returns tab:
        /// SignatureOptions AllowPrintedReturnTAGNoBR
        /// FSMS File Reference: 
        /// </summary>
        public const string Returns_AllowPrintedReturn = "Allow Printed Return Label";

        /// <summary>
        /// Generic {Y} {N} flag settings
        /// application preferences for returns tab:
        /// SignatureOptions SignatureOption
        /// FSMS File Reference: 
        /// </summary>
        public const string Returns_AllowEMailReturn = "Allow EMail Return Label";

        /// <summary>
        /// Generic {Y} {N} flag settings
        /// application preferences for returns tab:
        /// Returns_AllowReturnTags AllowReturnTagsNoBR
        /// FSMS File Reference: 
        /// </summary>
        public const string Returns_AllowReturnTags = "Allow Return Tags";

        /// <summary>
        /// This an internal settings keys does not exist in FSMS but in Scanpack user preference file
        /// </summary>    	
        public const string PlaceHolderSetting = "Place Holder";

    }
}
