using System;

namespace PriraVik.BusinessObjects.Shipping
{
	/// <summary>
	/// Class to hold the keys used by Settings (SelectedTab, Repeat Button, etc).
	/// </summary>
	public static class SettingsKeys
	{
		/// <summary>
		/// Key to where the ExpressOneRate Package Type
		/// </summary>
		public const string Outbound_ExpressOneRatePackageType = "ExpOneRatePkgDf-417-3MJ4CC6E7F5A";

		/// <summary>
		/// Key to where the express one rate enabled state is memorized.
		/// </summary>
		public const string Outbound_ExpressOneRateEnabled = "ExpOneRateEnabled-4M7-3MJ4CC6E7F5A";

		/// <summary>
		/// Key to where the FIMS default declaration is memorized.
		/// </summary>
		public const string FIMS_Declaration = "FIMSDec-22F3-4511-A779-07A51F4FB6E8";

		/// <summary>
		/// Key to where the FIMS premium allowed state is memorized.
		/// </summary>
		public const string FIMS_PremiumAllowed = "PremiumSvc-22F3-4511-A779-07A51F4FB6E8";

		/// <summary>
		/// Key to where the FIMS standard allowed state is memorized.
		/// </summary>
		public const string FIMS_StandardAllowed = "StandardSvc-22F3-4511-A779-07A51F4FB6E8";
		/// <summary>
		/// Key to where the FIMS Mail view state is memorized.
		/// </summary>
		public const string FIMS_MailViewAllowed = "MailViewSvc-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where default FIMS service is memorized.
        /// </summary>
        public const string FIMS_DefaultService = "FIMSDefaultSVC-22F3-4511-A779-07A51F4FB6E8";

        #region IXOS
        /// <summary>
        ///  Key to where the default batch profile is memorized.
        /// </summary>
        public const string Outbound_DefaultBatchProfile = "BatchProfile-22F3-4511-A779-07A51F4FB6E8";
        #endregion

        #region AES
        /// <summary>
        /// Key to where the B13A Filing option is memorized.
        /// </summary>
        public const string B13AFilingOption = "B13AFilingOption-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the Export Statement of Data option is memorized.
        /// </summary>
        public const string ExportStatementData = "ExportStatementData-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the Canadian export permit is memorized.
        /// </summary>
        public const string CanadianExportPermit = "CanadianExportPermit-22F3-4511-A779-07A51F4FB6E8";
        #endregion

        #region History Tab
        /// <summary>
        /// Key to where the History Search Type is memorized.
        /// </summary>
        public const string History_SearchType = "Search Type-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the History Search Operator is memorized.
        /// </summary>
        public const string History_SearchOperator = "Search Operator-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the History Shipment type is memorized.
        /// </summary>
        public const string History_ShipmentType = "Shipment Type-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the History Shipment status is memorized.
        /// </summary>
        public const string History_ShipStatus = "HstShipStatus-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where History All Accounts Enabled is memorized.
        /// </summary>
        public const string History_AllAccountsEnabled = "All Accounts Enabled-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where History Location is memorized.
        /// </summary>
        public const string History_Location = "Location-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where History All Dates Enabled is memorized.
        /// </summary>
        public const string History_AllDatesEnabled = "AllDates-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where History User Group is memorized.
        /// </summary>
        public const string History_UserGroup = "UserGroup-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where History Search on tab selected is memorized.
        /// </summary>
        public const string History_SearchOnTabSelectedEnabled = "Search-22F3-4511-A779-07A51F4FB6E8";
        #endregion

        #region LTL

        /// <summary>
        ///  Key to where the LTL Payor Role is memorized.
        /// </summary>
        public const string LTL_PayorRole = "Payor Role-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL Shipment Terms are memorized.
        /// </summary>
        public const string LTL_ShipmentTerms = "Shipment Terms-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL Service type is memorized.
        /// </summary>
        public const string LTL_ServiceType = "Service Type-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL Goods type is memorized.
        /// </summary>
        public const string LTL_GoodsType = "Good Type-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL Weight is memorized.
        /// </summary>
        public const string LTL_Weight = "Weight-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL Weight type is memorized.
        /// </summary>
        public const string LTL_WeightType = "Weight Type-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL Package type is memorized.
        /// </summary>
        public const string LTL_PackageType = "Package Type-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL Nmfc Class is memorized.
        /// </summary>
        public const string LTL_NMFCClass = "NMFC Class-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL Nmfc Item Number is memorized.
        /// </summary>
        public const string LTL_NMFCItemNumber = "NMFC Item Number-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL volume is memorized.
        /// </summary>
        public const string LTL_Volume = "Volume-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL volume type is memorized.
        /// </summary>
        public const string LTL_VolumeType = "Volume Type-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL BOL Type is memorized.
        /// </summary>
        public const string LTL_BOLType = "BOL Type-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL BOL Copies count is memorized.
        /// </summary>
        public const string LTL_BOLCopies = "BOLQuantity-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the LTL Address Label Copies count is memorized.
        /// </summary>
        public const string LTL_AddressLabelCopies = "NumAddrLbls-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the Address Hold integration is memorized.
        /// </summary>
        public const string LTL_AddressBookIntegrationHold = "AddressHoldIntegration-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where Use FreightBox is memorized.
        /// </summary>
        public const string LTL_DefaultFreightBox = "FreightBoxChecked-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the selected Shipping tab is memorized.
        /// </summary>
        public const string ShippingDefaultTab = "SelectedTab-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where Pickup Contact Name is memorized.
        /// </summary>
        public const string LTL_PickupContact = "Pickup Contact Name-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where Pickup Contact Phone is memorized.
        /// </summary>
        public const string LTL_PickupPhone = "Pickup Contact Phone-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where Pickup Contact email is memorized.
        /// </summary>
        public const string LTL_PickupEmail = "Pickup Contact Email-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where pickup remarks is memorized.
        /// </summary>
        public const string LTL_PickupRemarks = "Pickup Remarks-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where pickup ready time is memorized.
        /// </summary>
        public const string LTL_PickupReadyTime = "Pickup Ready Time-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where pickup close time is memorized.
        /// </summary>
        public const string LTL_PickupCloseTime = "Pickup Close Time-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where pickup ready time am/pm is memorized.
        /// </summary>
        public const string LTL_PickupReadyTimeAmPm = "Pickup Ready Time AmPm-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where pickup close time am/pm is memorized.
        /// </summary>
        public const string LTL_PickupCloseTimeAmPm = "Pickup Close Time AmPm-22F3-4511-A779-07A51F4FB6E8";

        #endregion

        #region Custom Labels

        /// <summary>
        /// Key to where I don't have a setting for Enable Custom Labels is memorized.
        /// </summary>
        public const string CustomLabelsEnable = "EnableCustomLabels-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels type is memorized.
        /// </summary>
        public const string CustomLabelsType = "CLType-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels X position is memorized.
        /// </summary>
        public const string CustomLabelsXPosition = "CLXPos-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels Y position is memorized.
        /// </summary>
        public const string CustomLabelsYPosition = "CLYPos-EE43-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels Text string is memorized.
        /// </summary>
        public const string CustomLabelsTextString = "CLTextString-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels Arguments is memorized.
        /// </summary>
        public const string CustomLabelsArguments = "CLArgs-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels Thermal Font ID is memorized.
        /// </summary>
        public const string CustomLabelsThermalFontID = "CLThermalFontID-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels Graphic Location is memorized.
        /// </summary>
        public const string CustomLabelsGraphicLocation = "CLGraphicLoc-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels Ending X co-ordinate is memorized.
        /// </summary>
        public const string CustomLabelsEndingX = "CLEndingX-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels Ending Y co-ordinate is memorized.
        /// </summary>
        public const string CustomLabelsEndingY = "CLEndingY-EE43-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels Barcode height is memorized.
        /// </summary>
        public const string CustomLabelsBarcodeHeight = "CLBcodeHeight-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels Thin bar width is memorized.
        /// </summary>
        public const string CustomLabelsThinBarWidth = "CLBcodeWidth-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for Custom Labels Barcode type is memorized.
        /// </summary>
        public const string CustomLabelsBarcodeType = "CLBcodeType-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for RFID EPC Number is memorized.
        /// </summary>
        public const string CustomLabelsRFIDEPCNumber = "CLRFIDEPCNum-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for non shipping label flag is memorized.
        /// </summary>
        public const string CustomLabelsNonShippingLabelFlag = "CLNonShipLblFlag-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for relative postion is memorized.
        /// </summary>
        public const string CustomLabelsRelativePosition = "CLRelativePosition-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where I don't have a setting for label printer DPI setting is memorized.
        /// </summary>
        public const string CustomLabelsPrinterDPISetting = "CLPrtDPISetting-22F3-4511-A779-07A51F4FB6E8";
        #endregion

        #region Ship Tab

        /// <summary>
        /// Key to where Ship F-key to the deliver to list is memorized.
        /// </summary>
        public const string ShipFKey = "Ship F-Key-49A9C082-93E4-4533-99A7-29033B2134AC";

        /// <summary>
        /// Key to where the repeat mode button is memorized.
        /// </summary>
        public const string RepeatButton = "RepeatButton_12312";

        /// <summary>
        /// Key to where the Port routing enabled is memorized.
        /// </summary>
        public const string EnableIPDPortRouting = "IPDMultiport-49A9C082-93E4-4533-99A7-29033B2134AC";

        /// <summary>
        /// Key to where the place holder field ds enabled is memorized.
        /// </summary>
        public const string PlaceHolder = "PlaceHolderFldDS";

        #endregion

        #region Outbound

        /// <summary>
        /// Key to where outbound international service type is memorized.
        /// </summary>
        public const string Outbound_DefaultInternationalServiceType = "SrvIntl-6C-22F3-4511-A779-07A51";

        /// <summary>
        /// Key to where outbound default service type is memorized.
        /// </summary>
        public const string Outbound_DefaultServiceType = "Srv-ER3-4511-A779-07A5";

        #endregion

        #region Returns

        /// <summary>
        /// Key to where the Address Hold integration for Returns is memorized.
        /// </summary>
        public const string Returns_AddressBookIntegrationHold = "RtrnAddIng_79-07A51F4FB6";

        /// <summary>
        /// Key to where the Return Type is memorized.
        /// </summary>
        public const string Returns_ReturnType = "RtnTypD_D-8078-4DAA5F8A224D";

        /// <summary>
        /// Key to where the Preferred Express Call Tag Service is memorized.
        /// </summary>
        public const string Returns_ExpressCallTagService = "RtnXpCt_D-8078-4DAA";

        /// <summary>
        /// Key to where the Preferred Express Call Tag Package Type is memorized.
        /// </summary>
        public const string Returns_ExpressCallTagPackageType = "RtnXpCTPkg_D-8078-4DAA";

        /// <summary>
        /// Key to where the Preferred Email Return Label service is memorized.
        /// </summary>
        public const string Returns_EmailLabelService = "RtnElSrv_A-8078-4DA";

        /// <summary>
        /// Key to where the Preferred Email Label Express service package is memorized.
        /// </summary>
        public const string Returns_EmailLabelPackageExpressType = "RtnElExPkgTyp_A-8078-4DA";

        /// <summary>
        /// Key to where the Email Return Label default weight is memorized.
        /// </summary>
        public const string Returns_EmailLabelDefaultWeight = "RtnElDftWgt_A-8078-4DA";
        
        /// <summary>
        /// Key to where the Preferred Printed Return Label default weight is memorized.
        /// </summary>
        public const string Returns_PrintedLabelDefaultWeight = "RtnPtDftWgt_A-8078-4DA";

        /// <summary>
        /// Key to where the Preferred Call Tag default weight is memorized.
        /// </summary>
        public const string Returns_CallTagDefaultWeight = "RtnClDftWgt_A-8078-4DA";

        /// <summary>
        /// Key to where the Printed Label Default Service is memorized.
        /// </summary>
        public const string Returns_PrintedLabelDefaultService = "RtnPtSrv_D-78123_4GT";

        /// <summary>
        /// Key to where the Printed Label Default International Service is memorized.
        /// </summary>
        public const string Returns_PrintedLabelIntlDefaultService = "RtnPtIntlSrv_D-78123_4GT";

        /// <summary>
        /// Key to where the Returns International Custom Type is memorized.
        /// </summary>
        public const string Returns_IntlCustomsType = "RtnIntlCustType_D-78123_4GT";

        /// <summary>
        /// Key to where the Returns International Reason is memorized.
        /// </summary>
        public const string Returns_IntlReturnReason = "RtnIntlReason_D-78123_4GT";

        /// <summary>
        /// Key to where the Returns International Language Type is memorized.
        /// </summary>
        public const string Returns_IntlLanguageType = "RtnIntlLangType_D-78123_4GT";

        /// <summary>
        /// Key to where the Returns Printed Label Default Package Type is memorized.
        /// </summary>
        public const string Returns_PrintedLabelDefaultPkgType = "RtnPtDftPkg_A-8078-4DA";

        /// <summary>
        /// Key where E PAyment is memorized.
        /// </summary>
        public const string Returns_ExpressPaymentType = "RtnExpPay_F7-B34";

        /// <summary>
        /// Key where G PAyment is memorized.
        /// </summary>
        public const string Returns_GroundPaymentType = "RtnGrnPay_F7-B34";

        /// <summary>
        /// Key where S PAyment is memorized.
        /// </summary>
        public const string Returns_SmartpostPaymentType = "RtnSpPay_F7-B34";

        #endregion

        #region HazMat

        /// <summary>
        /// Key to where the HAZ Mat Package Quantity and Type is memorized.
        /// </summary>
        public const string Outbound_HazMatPackageQuantityAndType = "HazPac56C-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the HAZ Mat Contact Name is memorized.
        /// </summary>
        public const string Outbound_HazMatContactName = "HazCon56C-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        ///  Key to where the HAZ Mat Telephone is memorized.
        /// </summary>
        public const string Outbound_HazMatTelephone = "HazTel56C-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the HAZ Mat Signatory Name is memorized.
        /// </summary>
        public const string Outbound_HazMatSignatoryName = "HazSig56C-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the HAZ Mat Print OP 900 is memorized.
        /// </summary>
        public const string Outbound_HazMatPrintOP900 = "HazOP900-22F3-4511-A779-07A51F4FB6E8";

        #endregion

        #region VendorSettings

        /// <summary>
        /// Key to where the Handling Charge Application Point is memorized.
        /// </summary>
        public const string Outbound_HandlingChargeApplicationPoint = "HandAppPoint-40F7-B348-62E7E918872D";
        
        /// <summary>
        /// Key to where the Handling Charge Type is memorized.
        /// </summary>
        public const string Outbound_HandlingChargeType = "HandChgType-40F7-B348-62E7E918872D";

        /// <summary>
        /// Key to where the Weight Units is memorized.
        /// </summary>
        public const string Outbound_WeightUnits = "WgtUnt-40F7-B348-62E7E9";

        /// <summary>
        /// Key to where the Dimensional Units is memorized.
        /// </summary>
        public const string Outbound_DimensionalUnits = "DIMUnt-511-A779-07A51F4";

        /// <summary>
        /// Key to where the Sender ID is memorized.
        /// </summary>
        public const string Outbound_DefaultSenderID = "SenderID3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the Close After Ship is memorized.
        /// </summary>
        public const string Outbound_CloseAfterShip = "CloseOpnShip-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the Close After Ship Intl is memorized.
        /// </summary>
        public const string Outbound_CloseAfterShipIntl = "CloseOpenShipIntl-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the Close After Ship COD is memorized.
        /// </summary>
        public const string Outbound_CloseAfterShipCOD = "CloseOpenShipCOD-11-A779-7A51F4FB6E8";

        /// <summary>
        /// Key to where the Close After Ship HAZ is memorized.
        /// </summary>
        public const string Outbound_CloseAfterShipHaz = "CloseOpenShipHAZ_1-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the IPD Options is memorized.
        /// </summary>
        public const string Outbound_DirectDistributionEnabled = "IPD-22F3-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the International Letterhead Offset is memorized.
        /// </summary>
        public const string Outbound_InternationalLetterHeadOffset = "IntlLtrHdOffset-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the International Letterhead Image Path is memorized.
        /// </summary>
        public const string Outbound_InternationalLetterHeadImagePath = "IntlLtrHeadPath-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the International Signature Path is memorized.
        /// </summary>
        public const string Outbound_InternationalSignaturePath = "IntlSigPath-4511-A779-07A51F4FB6E8";

        /// <summary>
        /// Key to where the Express Package is memorized.
        /// </summary>
        public const string Outbound_ExpressPackageType = "ExpPkgDf-417-3MJ4CC6E7F5A";

        /// <summary>
        /// Key to where the Ground Package is memorized.
        /// </summary>
        public const string Outbound_GroundPackageType = "GrdPkgDf-417-3664KL6E7F5A";

        /// <summary>
        /// Key to where the SmartPost Package is memorized.
        /// </summary>
        public const string Outbound_SmartPostPacakgeType = "SPPkgDf-417-3AACC6E7F5A";

        /// <summary>
        /// Key to where the Express Freight Package is memorized.
        /// </summary>
        public const string Outbound_ExpressFreightPackageType = "EFrtPkgDf-417-36GHC6E7F5A";


        /// <summary>
        /// Key to where the Express Payment is memorized.
        /// </summary>
        public const string Outbound_ExpressPaymentType = "ExpPayDf-4M7-3MJ4CC6E7F5A";

        /// <summary>
        /// Key to where the Ground Payment is memorized.
        /// </summary>
        public const string Outbound_GroundPaymentType = "GrdPayDf-4H7-3664KL6E7F5A";

        /// <summary>
        /// Key to where the SmartPost Payment is memorized.
        /// </summary>
        public const string Outbound_SmartPostPaymentType = "SPPayDf-4F7-3AACC6E7F5A";

        /// <summary>
        /// Key to where the ExpressInternational Payment is memorized.
        /// </summary>
        public const string Outbound_ExpressInternationalPaymentType = "ExpIntlPayDf-4M7-3MJ4CC6E7F5A";

        /// <summary>
        /// Key to where the Ground International Payment is memorized.
        /// </summary>
        public const string Outbound_GroundInternationalPaymentType = "GrdInlPayDf-4H7-3664KL6E7F5A";

        /// <summary>
        /// Key to where the Express Handling Enabled is memorized.
        /// </summary>
        public const string Outbound_ExpressHandlingEnabled = "ExpHdlEnd-7-3664KL6E";

        /// <summary>
        /// Key to where the Ground Handling Enabled is memorized.
        /// </summary>
        public const string Outbound_GroundHandlingEnabled = "GrdnHdlEn-123123-GHT-RY";

        /// <summary>
        /// Key to where the SmartPost Handling Enabled is memorized.
        /// </summary>
        public const string Outbound_SmartPostHandlingEnabled = "SpHdlEn-123-R1R-H15";

        /// <summary>
        /// Key to where the Express Freight Handling Enabled is memorized.
        /// </summary>
        public const string Outbound_ExpressFreightHandlingEnabled = "ExpFrgtHdlEnd-7-3664KL";

        /// <summary>
        /// Key to where the SmartPost Supported is memorized.
        /// </summary>
        public const string Outbound_SmartPostSupported = "SpSupported-M13TY-R1R-H15";

        /// <summary>
        /// Key to where the Returns SP Supported is memorized.
        /// </summary>
        public const string Returns_SmartPostReturnsSupported = "SpReturnsSupported-M13TY-R1R-H15";

        /// <summary>
        /// Key to where the Express Handling Amount is memorized.
        /// </summary>
        public const string Outbound_ExpressHandlingAmount = "ExpHdlAmt-L527-3664KL6E";

        /// <summary>
        /// Key to where the Ground Handling Amount is memorized.
        /// </summary>
        public const string Outbound_GroundHandlingAmount = "GrdnHdlAmt-J6YT-GHT-RY";

        /// <summary>
        /// Key to where the SmartPost Handling Amount is memorized.
        /// </summary>
        public const string Outbound_SmartPostHandlingAmount = "SpHdlAmt-M13TY-R1R-H15";

        /// <summary>
        /// Key to where the Express Freight Handling Amount is memorized.
        /// </summary>
        public const string Outbound_ExpressFreightHandlingAmount = "ExpFrgtHdlAmt-U1F3-3664KL";

        /// <summary>
        /// Key to where the Express International Package is memorized.
        /// </summary>
        public const string Outbound_ExpressInternationalPackageType = "ExpIntlPkgDf-417-3MJ4CC6E7F5A";

        /// <summary>
        /// Key to where the Commercial Invoice is memorized.
        /// </summary>
        public const string Outbound_InternationalDocumentsCommercialInvoice = "IntlComInvD-A12-A7B4-500B02736B48";

        /// <summary>
        /// Key to where the ProForma Invoice is memorized.
        /// </summary>
        public const string Outbound_InternationalDocumentsProformaInvoice = "IntlProInvD-AC4F-79FD064D2129";

        /// <summary>
        /// Key to where the Certificate Of Origin is memorized.
        /// </summary>
        public const string Outbound_InternationalDocumentsCertificateOfOrigin = "IntlCerOrgD-E30-79B7C8F37CAD";

        /// <summary>
        /// Key to where the Shipment Detail is memorized.
        /// </summary>
        public const string Outbound_InternationalDocumentsShipmentDetail = "IntlShpDtlD-952DC-D609-43FE-821A";

        /// <summary>
        /// Key to where the NAFTA is memorized.
        /// </summary>
        public const string Outbound_InternationalDocumentsNAFTACertificateOfOrigin = "IntlComInvD-B98A-AD8C-4302-9B7F-753B6";

        /// <summary>
        /// Key to where the Internation Document Type is memorized.
        /// </summary>
        public const string Outbound_InternationalDocumentType = "IntlDocType-952DC-D609-43FE-821A";

        /// <summary>
        /// Key to where the Internation Document Country of Manufacture is memorized.
        /// </summary>
        public const string Outbound_InternationalDocumentCountryOfManufacture = "IntlDocCntyMnu-B98A-AD8C-4302-9B7F-753B6";

        /// <summary>
        /// Key to where the Internation Commodity Code is memorized.
        /// </summary>
        public const string Outbound_InternationalDocumentsOrCommodity = "IntlDocCom-RTY-4HG-1EF";

        /// <summary>
        /// Key to where the Internation Terms of Sale is memorized.
        /// </summary>
        public const string Outbound_InternationalTermsOfSale = "IntlTrmsSale-A746E-BC4E-41B8-B1DB-1E4B4A0D";

        /// <summary>
        /// Key to where the Internation Shipment Purpose is memorized.
        /// </summary>
        public const string Outbound_InternationalShipmentPurpose = "IntlPurp-1844-4003-9522-4DE9FA8EBC5";

        /// <summary>
        /// Key to where the Internation AESFTR Filing Type is memorized.
        /// </summary>
        public const string Outbound_InternationalAESFTRFilingType = "IntlFTRAES-5228E-1A91-4790-8417-8FEBD4F2";

        /// <summary>
        /// Key to where the Internation Upload Trade Documents is memorized.
        /// </summary>
        public const string Outbound_InternationalUploadElectronicTradeDocuments = "IntlETD-79B-CAC6-4A5A-A54D-4342FA4D";

        /// <summary>
        /// Key to where the Internation FTR Default Filing Type is memorized.
        /// </summary>
        public const string Outbound_InternationalFTRDefaultFilingType = "IntlFTR-83CF7F-2D95-46E7-937C-951FB8";

        /// <summary>
        /// Key to where the Express Signature Option type.
        /// </summary>
        public const string Outbound_ExpressDefaultSignatureType = "ExpSig-6F4D-429C-8E64-7F8C";

        /// <summary>
        /// Key to where the Ground Signature Option type.
        /// </summary>
        public const string Outbound_GroundDefaultSignatureType = "GndSig-1C0-07FA-497B-900C-15DDD3";

        /// <summary>
        /// Key to where the Express International Default Signature Option type.
        /// </summary>
        public const string Outbound_ExpressInternationalDefaultSignatureType = "ExIntlpSig-6F4D-429C-8E64-7F8C";

        /// <summary>
        /// Key to where the Ground International Default Signature Option type.
        /// </summary>
        public const string Outbound_GroundInternationalDefaultSignatureType = "GndIntlpSig-6F4D-429C-8E64-7F8C";

        /// <summary>
        /// Key to where the Express International  Duty  Tax Payment Option type.
        /// </summary>
        public const string Outbound_ExpressInternationalDutyTaxPaymentType = "ExIntlDuty-6F4D-429C-8E64-7F8C";

        /// <summary>
        /// Key to where the Ground International Duty  Tax Payment Option type.
        /// </summary>
        public const string Outbound_GroundInternationalDutyTaxPaymentType = "GndIntlDuty-3F4D-429C-8E64-7F8C";
        #endregion

        #region BrowseRate
        /// <summary>
        /// Key to where the Domestic Default befault weight is memorized.
        /// </summary>
        public const string Outbound_DefaultWeight = "DftWgt-FD25-DE0C-4A41-B17F-2541CF2592BB";

        /// <summary>
        /// Key to where the International default weight is memorized.
        /// </summary>
        public const string Outbound_DefaultInternationalWeight = "DftInlWgt-03-CDBE-4EB8-A07A-82E98E69B";

        /// <summary>
        /// Key to where the Domestic default package count is memorized.
        /// </summary>
        public const string Outbound_DefaultPackageCount = "DftPkgCnt-003-CDBE-4EB8-A07A-82E98";

        /// <summary>
        /// Key to where the International  default package count is memorized.
        /// </summary>
        public const string Outbound_DefaultInternationalPackageCount = "DftPkgIntCnt-73E6-4B14-81B6-6A3B7";
        #endregion
        
        #region ExtendedSettings

        /// <summary>
        /// Key to where the Custom Button1 memorized.
        /// </summary>
        public const string CustomButton1 = "CutBut1-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Custom Button2 memorized.
        /// </summary>
        public const string CustomButton2 = "CutBut2-73E6-414-81B6-6A3B7";

        /// <summary>
        /// Key to where the Custom Button3 memorized.
        /// </summary>
        public const string CustomButton3 = "CutBut3-73E6-4B-81B6-6A3B7";

        /// <summary>
        /// Key to where the Custom Button4 memorized.
        /// </summary>
        public const string CustomButton4 = "CutBut4-73E6-4B14-816-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label1 memorized.
        /// </summary>
        public const string ExtendedKeyLabel1 = "ExtKey1-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label2 memorized.
        /// </summary>
        public const string ExtendedKeyLabel2 = "ExtKey2-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label3 memorized.
        /// </summary>
        public const string ExtendedKeyLabel3 = "ExtKey3-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label4 memorized.
        /// </summary>
        public const string ExtendedKeyLabel4 = "ExtKey4-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label5 memorized.
        /// </summary>
        public const string ExtendedKeyLabel5 = "ExtKey5-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label6 memorized.
        /// </summary>
        public const string ExtendedKeyLabel6 = "ExtKey6-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label7 memorized.
        /// </summary>
        public const string ExtendedKeyLabel7 = "ExtKey7-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label8 memorized.
        /// </summary>
        public const string ExtendedKeyLabel8 = "ExtKey8-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label9 memorized.
        /// </summary>
        public const string ExtendedKeyLabel9 = "ExtKey9-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label10 memorized.
        /// </summary>
        public const string ExtendedKeyLabel10 = "ExtKey10-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label11 memorized.
        /// </summary>
        public const string ExtendedKeyLabel11 = "ExtKey11-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label12 memorized.
        /// </summary>
        public const string ExtendedKeyLabel12 = "ExtKey12-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label13 memorized.
        /// </summary>
        public const string ExtendedKeyLabel13 = "ExtKey13-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label14 memorized.
        /// </summary>
        public const string ExtendedKeyLabel14 = "ExtKey14-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label15 memorized.
        /// </summary>
        public const string ExtendedKeyLabel15 = "ExtKey15-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label16 memorized.
        /// </summary>
        public const string ExtendedKeyLabel16 = "ExtKey16-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label17 memorized.
        /// </summary>
        public const string ExtendedKeyLabel17 = "ExtKey17-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label18 memorized.
        /// </summary>
        public const string ExtendedKeyLabel18 = "ExtKey18-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label19 memorized.
        /// </summary>
        public const string ExtendedKeyLabel19 = "ExtKey19-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label20 memorized.
        /// </summary>
        public const string ExtendedKeyLabel20 = "ExtKey20-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label21 memorized.
        /// </summary>
        public const string ExtendedKeyLabel21 = "ExtKey21-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label22 memorized.
        /// </summary>
        public const string ExtendedKeyLabel22 = "ExtKey22-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label23 memorized.
        /// </summary>
        public const string ExtendedKeyLabel23 = "ExtKey23-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label24 memorized.
        /// </summary>
        public const string ExtendedKeyLabel24 = "ExtKey24-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended Key Label25 memorized.
        /// </summary>
        public const string ExtendedKeyLabel25 = "ExtKey25-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended key Form Caption memorized.
        /// </summary>
        public const string ExtendedKeyFormCaption = "ExtKeyFormCap-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended key  Group Box Header memorized.
        /// </summary>
        public const string ExtendedKeyGroupBoxHeader = "ExtKeyGrpBoxHead-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended key ShipTabLinkText memorized.
        /// </summary>
        public const string ExtendedKeyShipTabLinkText = "ExtKeyLinkText-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Extended key ShipTab LinkEnable memorized.
        /// </summary>
        public const string DisplayExtendedSettingsLink = "ExtKeyEnable-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the CustomerReference label memorized.
        /// </summary>
        public const string CustomerReferenceFieldLabel = "CustRef-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the PurchaseOrder label memorized.
        /// </summary>
        public const string PurchaseOrderFieldLabel = "PO-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the InvoiceNumber label memorized.
        /// </summary>
        public const string InvoiceNumberFieldLabel = "InvNo4-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the Department Notes label memorized.
        /// </summary>
        public const string DepartmentNotesFieldLabel = "Dept-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the RMA Number label memorized.
        /// </summary>
        public const string RMANumberFieldLabel = "RMA-73E6-4B14-81B6-6A3B7";

        /// <summary>
        /// Key to where the ShipTab DefaulSearch memorized.
        /// </summary>
        public const string Outbound_DefaultSearchField = "AdrHldIntg-4B-81B6-6A3B";
        #endregion


        #region ETD

        /// <summary>
        /// Key to where the International CommercialInvoice upload option is memorized.
        /// </summary>
        public const string Outbound_InternationalETDUploadCommercialInvoice = "ETDUpCI-3F4D1529C-8E64-7F8C";

        /// <summary>
        /// Key to where the International CertificateOfOrigin upload option is memorized.
        /// </summary>
        public const string Outbound_InternationalETDUploadCertificateOfOrigin = "ETDUpCOrg-3F4D1529C-8E64-7F8C";


        /// <summary>
        /// Key to where the International ProformaInvoice upload option is memorized.
        /// </summary>
        public const string Outbound_InternationalETDUploadProformaInvoice = "ETDUpProInv-3F4D1529C-8E64-7F8C";

        #endregion

        /// <summary>
        /// Key to where Show LTL Tab is memorized.
        /// </summary>
        public const string Outbound_LTLShowTAB = "LTLTab-3F4D1529C-8E64-7F8C";

        /// <summary>
        /// Key to where Show Screen Locks Tab is memorized.
        /// </summary>
        public const string Outbound_ShowScreenLocksTAB = "EnableScreenLocksTab-3F4D1529C-8E64-7F8C";

        /// <summary>
        /// Key to where CityStZipEnabled is memorized.
        /// </summary>
        public const string Outbound_CityStZipEnabled = "CityStZip-3F4D1529C-8E64-7F8C";

        /// <summary>
        /// Key to where enable printed returns is memorized.
        /// </summary>
        public const string Returns_AllowPrintedReturn = "PrintedReturn-3F4D1529C-8E64-7F8C";

        /// <summary>
        /// Key to where enable email returns is memorized.
        /// </summary>
        public const string Returns_AllowEMailReturn = "EmailReturn-3F4D1529C-8E64-7F8C";

        /// <summary>
        /// Key to where allow return tags is memorized.
        /// </summary>
        public const string Returns_AllowReturnTags = "ReturnTag-3F4D1529C-8E64-7F8C";

        /// <summary>
        /// Key to where Label File Printing is memorized.
        /// </summary>
        public const string Outbound_LabelFilePrinting = "LabelFilePrt-3F4D1529C-8E64-7F8C";

        /// <summary>
        /// Key to where File Printing Timeout In Seconds is memorized.
        /// </summary>
        public const string Outbound_FilePrintingTimeoutInSeconds = "FilePrtTimeout-3F4D1529C-8E64-7F8C";


        /// <summary>
        /// Key to where Web Services Number of Copies of Customs Documents is memorized.
        /// </summary>
        public const string WS_NumberOfCopies_CustomsDocs = "NumCopiesCustomsDoc-3F4D1529C-8E64-7F8C";
    }
}
