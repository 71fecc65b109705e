namespace PriraVik.Desktop.Shipping.Integration
{
    /// <summary>
    /// Field Unique Identifier.
    /// </summary>
    public static class FieldIDs
    {
        // Represents a UI element by a unique ID for each object in the application.
        // This is a UniqueID number sequence corresponding to the UI element.

        /// <summary>
        /// Control Id for Ship Tab Main Grid Group Box.
        /// </summary>
        public const string ShipTabMainGrid = "Ship_Tab_MainGrid_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Commodities Tab Main Grid Group Box.
        /// </summary>
        public const string CommoditiesTabMainGrid = "Commodities_Tab_MainGrid_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Documents Tab Main Grid Group Box.
        /// </summary>
        public const string DocumentsTabMainGrid = "Documents_Tab_MainGrid_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Customs Tab Main Grid Group Box.
        /// </summary>
        public const string CustomsTabMainGrid = "Customs_Tab_MainGrid_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for LTL Tab Main Grid Group Box.
        /// </summary>
        public const string LTLTabMainGrid = "LTL_Tab_MainGrid_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Returns Tab Main Grid Group Box.
        /// </summary>
        public const string ReturnsTabMainGrid = "Returns_Tab_MainGrid_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Shipping List Tab Main Grid Group Box.
        /// </summary>
        public const string ShippingListTabMainGrid = "Shipping_List_Tab_MainGrid_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Batch Tab Main Grid Group Box.
        /// </summary>
        public const string BatchTabMainGrid = "Batch_Tab_MainGrid_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Ship Tab Recipient Information Group Box.
        /// </summary>
        public const string ShipTabRecipientInformation = "Ship_Tab_Recipient_Information_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Ship Tab Sender Return Address Group Box.
        /// </summary>
        public const string ShipTabSenderReturnAddress = "Ship_Tab_Sender_Return_Address_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Ship Tab Package Shipment Information Group Box.
        /// </summary>
        public const string ShipTabPackageShipmentInformation = "Ship_Tab_Package_Shipment_Information_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Ship Tab Reference Information Group Box.
        /// </summary>
        public const string ShipTabReferenceInformation = "Ship_Tab_Reference_Information_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Ship Tab Special Services Group Box.
        /// </summary>
        public const string ShipTabSpecialServices = "Ship_Tab_Special_Services_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Commodities Tab International Commodities Group Box.
        /// </summary>
        public const string CommoditiesTabIntlCommodities = "Commodities_Tab_Intl_Commodities_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Customs Tab Commercial Invoice Group Box.
        /// </summary>
        public const string CustomsTabCommercialInvoice = "Customs_Tab_Commercial_Invoice_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Customs Tab AES/EEI Information Group Box.
        /// </summary>
        public const string CustomsTabAESEEIInformation = "Customs_Tab_AES_EEI_Information_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Customs Tab Electronic Trade Documents Group Box.
        /// </summary>
        public const string CustomsTabElectronicTradeDocuments = "Customs_Tab_Electronic_Trade_Documents_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Customs Tab Documents To Print Group Box.
        /// </summary>
        public const string CustomsTabDocumentsToPrint = "Customs_Tab_Documents_To_Print_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Customs Tab Canadian Export Fields Group Box.
        /// </summary>
        public const string CustomsTabCanadianExportFields = "Customs_Tab_Canadian_Export_Fields_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for LTL Tab Consignee Information Group Box.
        /// </summary>
        public const string LTLTabConsigneeInformation = "LTL_Tab_Consignee_Information_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for LTL Tab Sender Payment Details Group Box.
        /// </summary>
        public const string LTLTabSenderPaymentDetails = "LTL_Tab_Sender_Payment_Details_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for LTL Tab Shipment Details Group Box.
        /// </summary>
        public const string LTLTabShipmentDetails = "LTL_Tab_Shipment_Details_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for LTL Tab Add Edit Line Items Group Box.
        /// </summary>
        public const string LTLTabAddEditLineItems = "LTL_Tab_Add_Edit_Line_Items_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for LTL Tab Bill Of Lading Grid Group Box.
        /// </summary>
        public const string LTLTabBillOfLadingGrid = "LTL_Tab_Bill_Of_Lading_Grid_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for LTL Tab Special Services Group Box.
        /// </summary>
        public const string LTLTabSpecialServices = "LTL_Tab_Special_Services_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for LTL Tab Create PriraVik Freight Pickup Group Box.
        /// </summary>
        public const string LTLTabCreatePriraVikFreightPickup = "LTL_Tab_Create_PriraVik_Freight_Pickup_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Returns Tab Sender Information Group Box.
        /// </summary>
        public const string ReturnsTabSenderInformation = "Returns_Tab_Sender_Information_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Returns Tab Reference Information Group Box.
        /// </summary>
        public const string ReturnsTabReferenceInformation = "Returns_Tab_Reference_Information_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Returns Tab Recipient Information Group Box.
        /// </summary>
        public const string ReturnsTabRecipientInformation = "Returns_Tab_Recipient_Information_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Returns Tab Package/Shipment Information Group Box.
        /// </summary>
        public const string ReturnsTabPackageShipmentInformation = "Returns_Tab_Package_Shipment_Information_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Returns Tab Special Services Group Box.
        /// </summary>
        public const string ReturnsTabSpecialServices = "Returns_Tab_Special_Services_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Batch Tab Run Button.
        /// </summary>
        public const string BatchTabRunButton = "Batch_Tab_Run_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Batch Tab Profiles Button.
        /// </summary>
        public const string BatchTabProfilesButton = "Batch_Tab_Profiles_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Batch Tab Failures Grid.
        /// </summary>
        public const string BatchTabFailures = "Batch_Tab_Failures_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Shipping List Tab Hold Shipments Group Box.
        /// </summary>
        public const string ShippingListTabHoldShipments = "Shipping_List_Tab_Hold_Shipments_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Repeat button on shipping list view.
        /// </summary>
        public const string RepeatButton = "Repeat_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Batch Tab Group.
        /// </summary>
        public const string BatchTab = "Batch_Tab_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Export button on shipping list view.
        /// </summary>
        public const string ExportButton = "Export_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Recipient Country LTL.
        /// </summary>
        public const string RecipientCountryLTL = "Recipient_Country_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for FIMS AWB.
        /// </summary>
        public const string FIMSAWB = "FIMS_AWB_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for FIMS Declaration.
        /// </summary>
        public const string FIMSDeclaration = "FIMS_Declaration_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for FIMS Declaration Description.
        /// </summary>
        public const string FIMS_DeclarationDescription = "FIMS_DeclarationDescription_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for B13A Filing Option.
        /// </summary>
        public const string B13AFilingOption = "B13A_Filing_Option_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Export Statement Data.
        /// </summary>
        public const string ExportStatementData = "Export_Statment_Data_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for Canadian Export Permit.
        /// </summary>
        public const string CanadianExportPermit = "Canadian_Export_Permit_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Returns International Return Type.
        /// </summary>
        public const string InternationalReturnType = "International_Return_Type_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Returns International Returns Language.
        /// </summary>
        public const string InternationalReturnsLanguage = "International_Returns_Language_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Returns Reason.
        /// </summary>
        public const string CustomsReasonDescription = "Customs_Reason_Description_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Multi-Piece Shipment Priority Alert.
        /// </summary>
        public const string MultiPieceShipmentPriorityAlert = "MultiPiece_Shipment_Priority_Alert_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Priority Alert Plus Flag.
        /// </summary>
        public const string PriorityAlertPlusFlag = "Priority_Alert_Plus_Flag_AEABB9FA-7BDD-4A61-AF";

        #region Shipping - View/Edit

        /// <summary>
        /// Control ID for Tracking Number field in View/Edit fields.
        /// </summary>
        public const string OpenShipEditTrackingNumber = "Open_Ship_Edit_Tracking_Number_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Weight field in View/Edit fields.
        /// </summary>
        public const string OpenShipEditWeight = "Open_Ship_Edit_Weight_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Height field in View/Edit fields.
        /// </summary>
        public const string OpenShipEditHeight = "Open_Ship_Edit_Height_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Width field in View/Edit fields.
        /// </summary>
        public const string OpenShipEditWidth = "Open_Ship_Edit_Width_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Length field in View/Edit fields.
        /// </summary>
        public const string OpenShipEditLength = "Open_Ship_Edit_Length_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Dimension Units field in View/Edit fields.
        /// </summary>
        public const string OpenShipEditDimensionUnits = "Open_Ship_Edit_Dimension_Units_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Dimension Database Drop Down field in View/Edit fields.
        /// </summary>
        public const string OpenShipEditDimensionDatabaseDropDown = "Open_Ship_Edit_Dimension_Database_DropDown_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Confirm Shipment button in View/Edit fields.
        /// </summary>
        public const string OpenShipEditConfirmShipment = "Open_Ship_Edit_Confirm_Shipment_AEABB9FA-7BDD-4A61-AF";

        #endregion

        #region LTL Tab
        /// <summary>
        /// Control ID for LTL Address Book Lookup Combobox.
        /// </summary>
        public const string AddressBookLookupLTL = "Shipping_Address_Book_Lookup_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Hold File Lookup Combobox.
        /// </summary>
        public const string HoldFileLookupComboBoxLTL = "Shipping_Hold_File_Lookup_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Integration ID.
        /// </summary>
        public const string IntegrationIDLTL = "Shipping_IntegrationID_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Address Book Lookup Button.
        /// </summary>
        public const string AddressBookLookupButtonLTL = "Shipping_Address_Book_Lookup_Button_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Hold File Lookup Button.
        /// </summary>
        public const string HoldFileLookupButtonLTL = "Shipping_Hold_File_Lookup_Button_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Recipient Contact Name.
        /// </summary>
        public const string RecipientContactNameLTL = "Shipping_Recipient_Contact_Name_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Recipient Company.
        /// </summary>
        public const string RecipientCompanyLTL = "Shipping_Recipient_Company_Name_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Recipient Address1.
        /// </summary>
        public const string RecipientAddress1LTL = "Shipping_Recipient_Address1_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Recipient Address2.
        /// </summary>
        public const string RecipientAddress2LTL = "Shipping_Recipient_Address2_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Recipient Postal Code.
        /// </summary>
        public const string RecipientPostalCodeLTL = "Shipping_Recipient_PostalCode_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Recipient State.
        /// </summary>
        public const string RecipientStateLTL = "Shipping_Recipient_State_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Recipient City Text Box.
        /// </summary>
        public const string RecipientCityLTLTextBox = "Shipping_Recipient_City_LTL_TextBox_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Recipient City Combo Box.
        /// </summary>
        public const string RecipientCityLTLComboBox = "Shipping_Recipient_City_LTL_ComboBox_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Recipient Telephone.
        /// </summary>
        public const string RecipientTelephoneLTL = "Shipping_Recipient_Telephone_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Address VerificationButton.
        /// </summary>
        public const string AddressVerificationButtonLTL = "Shipping_Address_Verification_Button_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Recipient Residential.
        /// </summary>
        public const string RecipientResidentialLTL = "Shipping_Recipient_Residential_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Hold File Enabled CheckBox.
        /// </summary>
        public const string HoldFileEnabledCheckBoxLTL = "Shipping_HoldFile_Enabled_CheckBox_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Add to Address Book CheckBox.
        /// </summary>
        public const string AddToAddressBookCheckBoxLTL = "Shipping_Add_To_AddressBook_CheckBox_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL ServiceType.
        /// </summary>
        public const string ServiceTypeLTL = "Shipping_ServiceType_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Declared Value.
        /// </summary>
        public const string DeclaredValueLTL = "Shipping_Declared_Value_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Declared Value Currency.
        /// </summary>
        public const string DeclaredValueCurrencyLTL = "Shipping_Declared_Value_Currency_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Goods New.
        /// </summary>
        public const string LTLGoodsNew = "Shipping_LTL_Goods_New_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Goods Used.
        /// </summary>
        public const string LTLGoodsUsed = "Shipping_LTL_Goods_Used_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Excess Liability.
        /// </summary>
        public const string LTLExcessLiability = "Shipping_LTL_Excess_Liability_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL LineItem ID.
        /// </summary>
        public const string LTLLineItemID = "Shipping_Freight_LTL_Line_Item_ID_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL LineItem Description.
        /// </summary>
        public const string LTLLineItemDescription = "Shipping_Freight_LTL_Line_Item_Description_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Package Weight Type.
        /// </summary>
        public const string PackageWeightTypeLTL = "Shipping_Package_Weight_Type_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Package Type.
        /// </summary>
        public const string PackageTypeLTL = "Shipping_Package_Type_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL LineItem Handling Units.
        /// </summary>
        public const string LTLLineItemHandlingUnits = "Shipping_LTL_Line_Item_Handling_Units_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Number Of Packages.
        /// </summary>
        public const string NumberOfPackagesLTL = "Shipping_Number_Of_Packages_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL LineItem NMFC ClassType.
        /// </summary>
        public const string LTLLineItemNMFCClass = "Shipping_LTL_Line_Item_NMFCClass_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL LineItem NMFC Item Number.
        /// </summary>
        public const string LTLLineItemNMFCItemNumber = "Shipping_LTL_Line_Item_NMFC_Item_Number_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Volume Types.
        /// </summary>
        public const string LTLVolumeTypes = "Shipping_LTL_Volume_Types_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Length.
        /// </summary>
        public const string LengthLTL = "Shipping_Length_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Height.
        /// </summary>
        public const string HeightLTL = "Shipping_Height_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Width.
        /// </summary>
        public const string WidthLTL = "Shipping_Width_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Dimension Units.
        /// </summary>
        public const string DimensionUnitsLTL = "Shipping_Dimension_Units_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Dimension Database Drop Down.
        /// </summary>
        public const string DimensionDatabaseDropDownLTL = "Shipping_Dimension_Database_DropDown_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL PONumber.
        /// </summary>
        public const string PONumberLTL = "Shipping_PONumber_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Add LineItem Button.
        /// </summary>
        public const string AddLTLLineItemButton = "Shipping_Add_LTL_Line_Item_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Call Before Delivery.
        /// </summary>
        public const string LTLCallBeforeDelivery = "Shipping_LTL_Call_Before_Delivery_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Freezable Protection.
        /// </summary>
        public const string LTLFreezableProtection = "Shipping_LTL_Freezable_Protection_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Limited Access Pickup.
        /// </summary>
        public const string LTLLimitedAccessPickup = "Shipping_LTL_Limited_Access_Pickup_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Limited Access Delivery.
        /// </summary>
        public const string LTLLimitedAccessDelivery = "Shipping_LTL_Limited_Access_Delivery_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Guaranteed Plus
        /// </summary>
        public const string LTLGuaranteedPlus = "Shipping_LTL_Guaranteed_Plus_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        ///  Control ID for LTL Poison.
        /// </summary>
        public const string LTLPoison = "Shipping_LTL_Poison_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Food.
        /// </summary>
        public const string LTLFood = "Shipping_LTL_Food_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Single Shipment.
        /// </summary>
        public const string LTLSingleShipment = "Shipping_LTL_Single_Shipment_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Do Not Stack Pallets.
        /// </summary>
        public const string LTLDoNotStackPallets = "Shipping_LTL_Do_Not_Stack_Pallets_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Do Not Break Down Pallets.
        /// </summary>
        public const string LTLDoNotBreakDownPallet = "Shipping_LTL_Do_Not_Break_Down_Pallet_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL TopLoadOnly.
        /// </summary>
        public const string LTLTopLoadOnly = "Shipping_LTL_Top_Load_Only_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL OversizeExtremeLength.
        /// </summary>
        public const string LTLOversizeExtremeLength = "Shipping_LTL_Oversize_Extreme_Length_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL OverLength.
        /// </summary>
        public const string LTLOverLength = "Shipping_LTL_OverLength_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Inside Pickup.
        /// </summary>
        public const string LTLInsidePickup = "Shipping_LTL_Inside_Pickup_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Liftgate At Pickup.
        /// </summary>
        public const string LTLLiftgateAtPickup = "Shipping_LTL_Liftgate_At_Pickup_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Inside Delivery.
        /// </summary>
        public const string LTLInsideDelivery = "Shipping_LTL_Inside_Delivery_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Liftgate At Delivery.
        /// </summary>
        public const string LTLLiftgateAtDelivery = "Shipping_LTL_Liftgate_At_Delivery_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL COD.
        /// </summary>
        public const string LTLCOD = "Shipping_LTL_COD_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL CustomDelivery Hyperlink.
        /// </summary>
        public const string LTLCustomDelivery = "Shipping_LTL_Custom_Delivery_Hyperlink_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL CustomDelivery Hyperlink.
        /// </summary>
        public const string LTLCustomDeliveryHyperlink = "Shipping_LTL_Custom_Delivery_Hyperlink_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Delivery Instructions.
        /// </summary>
        public const string DeliveryInstructionsLTL = "Shipping_Delivery_Instructions_LTL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Button.
        /// </summary>
        public const string LTLEmailDocumentsButton = "Shipping_LTL_Email_Documents_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Custom Delivery Type.
        /// </summary>
        public const string LTLCustomDeliveryType = "Shipping_LTL_Custom_Delivery_Type_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Custom Delivery Time.
        /// </summary>
        public const string LTLCustomDeliveryTime = "Shipping_LTL_Custom_Delivery_Time_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Custom Delivery Start Date.
        /// </summary>
        public const string LTLCustomDeliveryStartDate = "Shipping_LTL_Custom_Delivery_Start_Date_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Custom Delivery End Date.
        /// </summary>
        public const string LTLCustomDeliveryEndDate = "Shipping_LTL_Custom_Delivery_End_Date_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control Id for LTL Custom Delivery OnBeforeAfter Date.
        /// </summary>
        public const string LTLCustomDeliveryOnBeforeAfterDate = "Shipping_LTL_Custom_Delivery_OnBeforeAfter_Date_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Custom Delivery Save button.
        /// </summary>
        public const string LTLCustomDeliverySaveButton = "Shipping_LTL_Custom_Delivery_Save_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Custom Delivery Cancel button.
        /// </summary>
        public const string LTLCustomDeliveryCancelButton = "Shipping_LTL_Custom_Delivery_Cancel_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Custom Delivery Clear button.
        /// </summary>
        public const string LTLCustomDeliveryClearButton = "Shipping_LTL_Custom_Delivery_Clear_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL COD Fee Payor.
        /// </summary>
        public const string LTLCODFeePayor = "Shipping_LTL_COD_Fee_Payor_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Flags Sender.
        /// </summary>
        public const string LTLEmailDocumentsFlagsSender = "Shipping_LTL_Email_Documents_Flags_Sender_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Flags Recipient.
        /// </summary>
        public const string LTLEmailDocumentsFlagsRecipient = "Shipping_LTL_Email_Documents_Flags_Recipient_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Flags Broker.
        /// </summary>
        public const string LTLEmailDocumentsFlagsBroker = "Shipping_LTL_Email_Documents_Flags_Broker_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Flags ThirdParty.
        /// </summary>
        public const string LTLEmailDocumentsFlagsThirdParty = "Shipping_LTL_Email_Documents_Flags_ThirdParty_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Flags Other.
        /// </summary>
        public const string LTLEmailDocumentsFlagsOther = "Shipping_LTL_Email_Documents_Flags_Other_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Sender Email.
        /// </summary>
        public const string LTLEmailDocumentsSenderEmail = "Shipping_LTL_Email_Documents_Sender_Email_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Recipient Email.
        /// </summary>
        public const string LTLEmailDocumentsRecipientEmail = "Shipping_LTL_Email_Documents_Recipent_Email_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL EmailDocuments ThirdParty Email.
        /// </summary>
        public const string LTLEmailDocumentsThirdPartyEmail = "Shipping_LTL_Email_Documents_ThirdParty_Email_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Broker Email.
        /// </summary>
        public const string LTLEmailDocumentsBrokerEmail = "Shipping_LTL_Email_Documents_Broker_Email_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Other Email.
        /// </summary>
        public const string LTLEmailDocumentsOtherEmail = "Shipping_LTL_Email_Documents_Other_Email_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Save button.
        /// </summary>
        public const string LTLEmailDocumentsSaveButton = "Shipping_LTL_Email_Documents_Save_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Clear Button.
        /// </summary>
        public const string LTLEmailDocumentsClearButton = "Shipping_LTL_Email_Documents_Clear_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Cancel Button.
        /// </summary>
        public const string LTLEmailDocumentsCancelButton = "Shipping_LTL_Email_Documents_Cancel_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Tab.
        /// </summary>
        public const string LTLTab = "Shipping_LTL_Tab_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents.
        /// </summary>
        public const string LTLEmailDocuments = "Shipping_LTL_Email_Documents_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Documents Hyperlink.
        /// </summary>
        public const string LTLEmailDocumentsHyperlink = "Shipping_LTL_Email_Documents_Hyperlink_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        ///  Control ID for LTL Address Label.
        /// </summary>
        public const string LTLAddressLabel = "Shipping_LT_LAddress_Label_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Address Label Hyperlink.
        /// </summary>
        public const string LTLAddressLabelHyperlink = "Shipping_LTL_Address_Label_Hyperlink_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Payment Type.
        /// </summary>
        public const string LTLPaymentType = "Shipping_LTL_Payment_Type_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Payor Role.
        /// </summary>
        public const string LTLPayorRole = "Shipping_LTL_Payor_Role_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Documents ToEmail BOL.
        /// </summary>
        public const string LTLDocumentsToEmailBOL = "Documents_To_Email_BOL_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Documents ToEmail Freight Label.
        /// </summary>
        public const string LTLDocumentsToEmailFreightLabel = "Documents_To_Email_FreightLabel_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Documents ToEmail Customs Documents.
        /// </summary>
        public const string LTLDocumentsToEmailCustomsDocuments = "Documents_To_Email_CustomsDocuments_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Address Label File Path.
        /// </summary>
        public const string LTLAddressLabelFilePath = "Shipping_LTL_Address_Label_File_Path_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Address Label Number Of Copies.
        /// </summary>
        public const string LTLAddressLabelNUmberOfCopies = "Shipping_LTL_Address_Label_NUmber_Of_Copies_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL BOL Number Of Copies.
        /// </summary>
        public const string LTLBOLNumberOfCopies = "Shipping_LTL_BOL_Number_Of_Copies_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Address Label Save Button.
        /// </summary>
        public const string LTLAddressLabelSaveButton = "Shipping_LTL_Address_Label_Save_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Address Label Clear Button.
        /// </summary>
        public const string LTLAddressLabelClearButton = "Shipping_LTL_Address_Label_Clear_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Address Label Cancel Button.
        /// </summary>
        public const string LTLAddressLabelCancelButton = "Shipping_LTL_Address_Label_Cancel_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL BOL Type.
        /// </summary>
        public const string LTLBOLType = "Shipping_LTL_BOL_Type_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Declared Value LTL Units.
        /// </summary>
        public const string DeclaredValueLTLUnits = "Shipping_Declared_Value_LTL_Units_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Email Alerts.
        /// </summary>
        public const string LTLEmailAlerts = "Shipping_LTL_Email_Alerts_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Terms And Conditions.
        /// </summary>
        public const string LTLTermsAndConditions = "Shipping_LTL_Terms_And_Conditions_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Shipper Number1 (Sender).
        /// </summary>
        public const string LTLShipperNumber1 = "Shipping_LTL_Shipper_Number1_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Shipper Number2 (Sender).
        /// </summary>
        public const string LTLShipperNumber2 = "Shipping_LTL_Shipper_Number2_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL BOL Number.
        /// </summary>
        public const string LTLBOLNumber = "Shipping_LTL_BOL_Number_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Contact Name.
        /// </summary>
        public const string LTLBillingContactName = "Shipping_LTL_Billing_Contact_Name_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Company Name.
        /// </summary>
        public const string LTLBillingCompanyName = "Shipping_LTL_Billing_Company_Name_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Address1.
        /// </summary>
        public const string LTLBillingAddress1 = "Shipping_LTL_Billing_Address1_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Address2.
        /// </summary>
        public const string LTLBillingAddress2 = "Shipping_LTL_Billing_Address2_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing City.
        /// </summary>
        public const string LTLBillingCity = "Shipping_LTL_Billing_City_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing State.
        /// </summary>
        public const string LTLBillingState = "Shipping_LTL_Billing_State_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Postal Code.
        /// </summary>
        public const string LTLBillingPostalCode = "Shipping_LTL_Billing_PostalCode_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Country.
        /// </summary>
        public const string LTLBillingCountry = "Shipping_LTL_Billing_Country_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Phone Number.
        /// </summary>
        public const string LTLBillingPhoneNumber = "Shipping_LTL_Billing_Phone_Number_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Account Number.
        /// </summary>
        public const string LTLBillingAccountNumber = "Shipping_LTL_Billing_Account_Number_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Save Address.
        /// </summary>
        public const string LTLBillingSaveAddress = "Shipping_LTL_Billing_Save_Address_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Save Button.
        /// </summary>
        public const string LTLBillingSaveButton = "Shipping_LTL_Billing_Save_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Clear Button.
        /// </summary>
        public const string LTLBillingClearButton = "Shipping_LTL_Billing_Clear_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Cancel Button.
        /// </summary>
        public const string LTLBillingCancelButton = "Shipping_LTL_Billing_Cancel_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Address Button.
        /// </summary>
        public const string LTLBillingAddressButton = "Shipping_LTL_Billing_Address_Button_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Billing Address ID.
        /// </summary>
        public const string LTLBillingAddressID = "Shipping_LTL_Billing_Address_ID_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL HazMat.
        /// </summary>
        public const string LTLHazMat = "Shipping_LTL_HazMat_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Pickup Date.
        /// </summary>
        public const string LTLPickupDate = "Shipping_LTLPickupDate_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Ready TimeHour.
        /// </summary>
        public const string LTLReadyTimeHour = "Shipping_LTLReadyTimeHour_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Ready TimeMinute.
        /// </summary>
        public const string LTLReadyTimeMinute = "Shipping_LTLReadyTimeMinute_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Ready TimeMeridiem.
        /// </summary>
        public const string LTLReadyTimeMeridiem = "Shipping_LTLReadyTimeMeridiem_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Latest TimeAvailableHour.
        /// </summary>
        public const string LTLLatestTimeAvailableHour = "Shipping_LTLLatestTimeAvailableHour_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Latest TimeAvailableMinute.
        /// </summary>
        public const string LTLLatestTimeAvailableMinute = "Shipping_LTLLatestTimeAvailableMinute_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Latest Time Available Meridiem.
        /// </summary>
        public const string LTLLatestTimeAvailableMeridiem = "Shipping_LTLLatestTimeMeridiem_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Pickup Contact Name.
        /// </summary>
        public const string LTLPickupContactName = "Shipping_LTLPickupContactName_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Pickup ContactPhone.
        /// </summary>
        public const string LTLPickupContactPhone = "Shipping_LTLPickupContactPhone_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Pickup Contact Email.
        /// </summary>
        public const string LTLPickupContactEmail = "Shipping_LTLPickupContactEmail_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL Pickup Remarks.
        /// </summary>
        public const string LTLPickupRemarks = "Shipping_LTLPickupRemarks_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 1.
        /// </summary>
        public const string IntegrationExtendedKey1 = "Shipping_Integration_Extended_Key_1_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 2.
        /// </summary>
        public const string IntegrationExtendedKey2 = "Shipping_Integration_Extended_Key_2_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 3.
        /// </summary>
        public const string IntegrationExtendedKey3 = "Shipping_Integration_Extended_Key_3_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 4.
        /// </summary>
        public const string IntegrationExtendedKey4 = "Shipping_Integration_Extended_Key_4_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 5.
        /// </summary>
        public const string IntegrationExtendedKey5 = "Shipping_Integration_Extended_Key_5_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 6.
        /// </summary>
        public const string IntegrationExtendedKey6 = "Shipping_Integration_Extended_Key_6_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 7.
        /// </summary>
        public const string IntegrationExtendedKey7 = "Shipping_Integration_Extended_Key_7_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 8.
        /// </summary>
        public const string IntegrationExtendedKey8 = "Shipping_Integration_Extended_Key_8_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 9.
        /// </summary>
        public const string IntegrationExtendedKey9 = "Shipping_Integration_Extended_Key_9_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 10.
        /// </summary>
        public const string IntegrationExtendedKey10 = "Shipping_Integration_Extended_Key_10_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 11.
        /// </summary>
        public const string IntegrationExtendedKey11 = "Shipping_Integration_Extended_Key_11_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 12.
        /// </summary>
        public const string IntegrationExtendedKey12 = "Shipping_Integration_Extended_Key_12_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 13.
        /// </summary>
        public const string IntegrationExtendedKey13 = "Shipping_Integration_Extended_Key_13_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 14.
        /// </summary>
        public const string IntegrationExtendedKey14 = "Shipping_Integration_Extended_Key_14_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 15.
        /// </summary>
        public const string IntegrationExtendedKey15 = "Shipping_Integration_Extended_Key_15_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 16.
        /// </summary>
        public const string IntegrationExtendedKey16 = "Shipping_Integration_Extended_Key_16_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 17.
        /// </summary>
        public const string IntegrationExtendedKey17 = "Shipping_Integration_Extended_Key_17_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 18.
        /// </summary>
        public const string IntegrationExtendedKey18 = "Shipping_Integration_Extended_Key_18_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 19.
        /// </summary>
        public const string IntegrationExtendedKey19 = "Shipping_Integration_Extended_Key_19_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 20.
        /// </summary>
        public const string IntegrationExtendedKey20 = "Shipping_Integration_Extended_Key_20_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 21.
        /// </summary>
        public const string IntegrationExtendedKey21 = "Shipping_Integration_Extended_Key_21_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 22.
        /// </summary>
        public const string IntegrationExtendedKey22 = "Shipping_Integration_Extended_Key_22_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 23.
        /// </summary>
        public const string IntegrationExtendedKey23 = "Shipping_Integration_Extended_Key_23_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 24.
        /// </summary>
        public const string IntegrationExtendedKey24 = "Shipping_Integration_Extended_Key_24_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Intergation Extended Key 25.
        /// </summary>
        public const string IntegrationExtendedKey25 = "Shipping_Integration_Extended_Key_25_AEABB9FA-7BDD-4A61-AF";
        #endregion


        /// <summary>
        /// Control ID for LTL InsidePickup.
        /// </summary>
        public const string FreightInsidePickup = "Freight_InsidePickup_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL InsideDelivery.
        /// </summary>
        public const string FreightInsideDelivery = "Freight_InsideDelivery_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL ShippersLoadAndCount.
        /// </summary>
        public const string FreightShippersLoadAndCount = "Freight_ShippersLoadAndCount_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for LTL BookingNumber.
        /// </summary>
        public const string FreightBookingNumber = "Freight_BookingNumber_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Returns Customs Processing Type.
        /// </summary>
        public const string CustomsProcessingTypeReturns = "Returns_CustomsProcessingTypeReturns_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Returns International Returns Reason.
        /// </summary>
        public const string CustomsProcessingTypeReason = "Returns_CustomsProcessingTypeReason_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Returns International Returns Language Code.
        /// </summary>
        public const string InternationalReturnsLanguageCode = "Returns_InternationalReturnsLanguageCode_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for DropDown Profile listview.
        /// </summary>
        public const string ShippingProfileDropDown = "Shipping_ProfileDropDown_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Total Customs Value of all commodities on the Commodities tab.
        /// </summary>
        public const string TotalCustomsValue = "Shipping_TotalCustomsValue_AEABB9FA-7BDD-4";

        /// <summary>
        /// Control ID for TaxIDType Combo Box.
        /// </summary>
        public const string TaxIDType = "Shipping_TaxIDType_AEABB9FA-7BDD-4A61-AF-YU1";

        /// <summary>
        /// Control ID for Importer of Record Business Code.
        /// </summary>
        public const string ImporterOfRecordBusinessCode = "Shipping_ImporterOfRecord_BusinessCode_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Country.
        /// </summary>
        public const string ImporterOfRecordCountry = "Shipping_ImporterOfRecord_Country_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Contact.
        /// </summary>
        public const string ImporterOfRecordContact = "Shipping_ImporterOfRecord_Contact_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Company.
        /// </summary>
        public const string ImporterOfRecordCompany = "Shipping_ImporterOfRecord_Company_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Address1.
        /// </summary>
        public const string ImporterOfRecordAddress1 = "Shipping_ImporterOfRecord_Address1_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Address2.
        /// </summary>
        public const string ImporterOfRecordAddress2 = "Shipping_ImporterOfRecord_Address2_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record PostalCode.
        /// </summary>
        public const string ImporterOfRecordPostalCode = "Shipping_ImporterOfRecord_PostalCode_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record City.
        /// </summary>
        public const string ImporterOfRecordCity = "Shipping_ImporterOfRecord_City_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record StateCombo box.
        /// </summary>
        public const string ImporterOfRecordStateCombo = "Shipping_ImporterOfRecord_StateList_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record State Text box.
        /// </summary>
        public const string ImporterOfRecordStateText = "Shipping_ImporterOfRecord_StateCode_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Phone.
        /// </summary>
        public const string ImporterOfRecordPhone = "Shipping_ImporterOfRecord_Phone_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Account.
        /// </summary>
        public const string ImporterOfRecordAccount = "Shipping_ImporterOfRecord_Account_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Third Account.
        /// </summary>
        public const string ImporterOfRecordThirdPartyAccount = "Shipping_ImporterOfRecord_ThirdPartyAccount_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Broker Name.
        /// </summary>
        public const string ImporterOfRecordBrokerName = "Shipping_ImporterOfRecord_BrokerName_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Broker Phone.
        /// </summary>
        public const string ImporterOfRecordBrokerPhone = "Shipping_ImporterOfRecord_BrokerPhone_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Save Button.
        /// </summary>
        public const string ImporterOfRecordSaveButton = "Shipping_ImporterOfRecord_SaveButton_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Clear Button.
        /// </summary>
        public const string ImporterOfRecordClearButton = "Shipping_ImporterOfRecord_ClearButton_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record Cancel Button.
        /// </summary>
        public const string ImporterOfRecordCancelButton = "Shipping_ImporterOfRecord_CancelButton_AEABB9FA-7BDD-4A61-AF";

        /// <summary>
        /// Control ID for Importer of Record TaxID.
        /// </summary>
        public const string ImporterOfRecordTaxID = "Shipping_ImporterOfRecord_TaxID_AEABB9FA-7BDD-4A61-AF";

        // Returns Special Services

        /// <summary>
        /// Control ID for Returns Alcohol.
        /// </summary>
        public const string AlcoholReturns = "Returns_Alcohol_AEABB9FA-7BDD-4A6";

        /// <summary>
        /// Control ID for Returns Dry Ice Hyperlink.
        /// </summary>
        public const string DryIceHyperlinkReturns = "Returns_DryIceHyperlink_AEABB9FA-7BDD-4A6";

        /// <summary>
        /// Control ID for Returns Dry Ice.
        /// </summary>
        public const string DryIceReturns = "Returns_DryIce_AEABB9FA-7BDD-4A6";

        /// <summary>
        /// Control ID for Returns Hold At Location.
        /// </summary>
        public const string HoldAtLocationReturns = "Returns_HoldAtLocation_AEABB9FA-7BDD-4A6";

        /// <summary>
        /// Control ID for Returns Hold At Location Hyperlink.
        /// </summary>
        public const string HoldAtLocationHyperlinkReturns = "Returns_HoldAtLocationHyperlink_AEABB9FA-7BDD-4A6";

        /// <summary>
        /// Control ID for Returns Non Standard Packaging.
        /// </summary>
        public const string NonStandardPackagingReturns = "Returns_NonStandardPackaging_AEABB9FA-7BDD-4A6";

        /// <summary>
        /// Control ID for Returns Saturday Delivery.
        /// </summary>
        public const string SaturdayDeliveryReturns = "Returns_SaturdayDelivery_AEABB9FA-7BDD-4A6";

        /// <summary>
        /// Control ID for Returns Small Quantity Exception.
        /// </summary>
        public const string SmallQuantityExceptionReturns = "Returns_SmallQuantityException_AEABB9FA-7BDD-4A6";

        /// <summary>
        /// Control ID for Lithium Battery.
        /// </summary>
        public const string LithiumBatteryReturns = "Returns_LithiumBattery_AEABB9FA-7BDD-4A6";

        /// <summary>
        /// Control ID for Ground ORMD.
        /// </summary>
        public const string GroundLimitedQuantitiesReturns = "Returns_GroundORMD_AEABB9FA-7BDD-4A6";

        /// <summary>
        /// Control ID for Returns Signature Options.
        /// </summary>
        public const string SignatureOptionsReturns = "Returns_SignatureOptions_AEABB9FA-7BDD-4A6";

        #region Delete Screen Control Ids
        /// <summary>
        /// Control ID for Delete Shipment Screen Shipment Type.
        /// </summary>
        public const string DeleteShipmentScreenShipmentType = "Shipping_DeleteShipmentScreen_ShipmentType_0B53-405A-A560-116589";

        /// <summary>
        /// Control ID for Delete Shipment Screen Shipment ID.
        /// </summary>
        public const string DeleteSipmentScreenShipmentID = "Shipping_DeleteShipmentScreen_ShipmentID_0B53-405A-A560-116589";

        /// <summary>
        /// Control ID for Delete Shipment Screen Delete Button.
        /// </summary>
        public const string DeleteSipmentScreenDeleteButton = "Shipping_DeleteShipmentScreen_DeleteButton_0B53-405A-A560-116589";

        /// <summary>
        /// Control ID for Delete Shipment Screen Cancel Button.
        /// </summary>
        public const string DeleteSipmentScreenCancelButton = "Shipping_DeleteShipmentScreen_CancelButton_0B53-405A-A560-116589";
        #endregion

        // Header

        /// <summary>
        /// Control Id for HoldFileLookupComboBox.
        /// </summary>
        public const string HoldFileLookupComboBox = "Shipping_HoldFileCombo_E2A567BA-0B53-405A-A560-1165894E5C14";

        /// <summary>
        /// Control Id for HoldFileLookupButton.
        /// </summary>
        public const string HoldFileLookupButton = "Shipping_HoldFileLookupButton_BB9FA-7BDD-4A61-AF95";

        /// <summary>
        /// Control Id for HoldFileEnabledCheckBox.
        /// </summary>
        public const string HoldFileEnabledCheckBox = "Shipping_HoldFileEnabled_BB9FA-7BDD-4A61-AF95";

        /// <summary>
        /// Control Id for PreAssignedTrackingNumberEnabled.
        /// </summary>
        public const string PreAssignedTrackingNumberEnabled = "Shipping_PreAssignedTrackingNumber_Enabled_ABB9FA-7BDD-4A61-AF95-94C15F6";

        /// <summary>
        /// Control Id for PreAssignedTrackingNumberViewEdit.
        /// </summary>
        public const string PreAssignedTrackingNumberViewEdit = "Shipping_PreAssignedTrackingNumber_ViewEdit_AEAFA-7BDD-4A61-AF95-94C15F6";

        /// <summary>
        /// Control Id for PreAssignedTrackingNumberTrackingNumber.
        /// </summary>
        public const string PreAssignedTrackingNumberTrackingNumber = "Shipping_PreAssignedTrackingNumber_TrackingNumber_AEABB9FA-7BDD-4A61-AF95-94C15F6";

        /// <summary>
        /// Control Id for PreAssignedTrackingNumberFormID.
        /// </summary>
        public const string PreAssignedTrackingNumberFormID = "Shipping_PreAssignedTrackingNumber_FormID_AEABB9FA-7BDD-4A61-AF95-94C15F6";

        /// <summary>
        /// Control Id for PreAssignedTrackingNumberSaveButton.
        /// </summary>
        public const string PreAssignedTrackingNumberSaveButton = "Shipping_PreAssignedTrackingNumber_SaveButton_AEABB9FA-7BDD-4A61-AF95-94C15F6";

        /// <summary>
        /// Control Id for PreAssignedTrackingNumberCancelButton.
        /// </summary>
        public const string PreAssignedTrackingNumberCancelButton = "Shipping_PreAssignedTrackingNumber_CancelButton_AEABB9FA-7BDD-4A61-AF95-94C15F6";

        /// <summary>
        /// Control Id for PreAssignedTrackingNumberClearButton.
        /// </summary>
        public const string PreAssignedTrackingNumberClearButton = "Shipping_PreAssignedTrackingNumber_ClearButton_AEAB7BDD-4A61-AF95-94C15F6";

        /// <summary>
        /// Control Id for MultiPieceShipmentAdditionalHandlingEnabled.
        /// </summary>
        public const string MultiPieceShipmentAdditionalHandlingEnabled = "Shipping_MultiPieceShipment_AdditionalHandlingEnabled_28AC7C-69CB-40CC-8";

        /// <summary>
        /// Control Id for MultiPieceShipmentAdditionalHandlingEditHyperlink.
        /// </summary>
        public const string MultiPieceShipmentAdditionalHandlingEditHyperlink = "Shipping_MultiPieceShipment_AdditionalHandlingEdit_28AC7C-69CB-40CC-8";

        /// <summary>
        /// Control Id for AdditionalHandlingFixedHandlingEnabled.
        /// </summary>
        public const string AdditionalHandlingFixedHandlingEnabled = "Shipping_AdditionalHandling_FixedHandlingEnabled_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for AdditionalHandlingFixedHandlingAmount.
        /// </summary>
        public const string AdditionalHandlingFixedHandlingAmount = "Shipping_AdditionalHandling_FixedHandlingAmount_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for AdditionalHandlingVariableHandlingEnabled.
        /// </summary>
        public const string AdditionalHandlingVariableHandlingEnabled = "Shipping_AdditionalHandling_VariableHandlingEnabled_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for AdditionalHandlingVariableHandlingAmount.
        /// </summary>
        public const string AdditionalHandlingVariableHandlingAmount = "Shipping_AdditionalHandling_VariableHandlingAmount_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for AdditionalHandlingVariableHandlingType.
        /// </summary>
        public const string AdditionalHandlingVariableHandlingType = "Shipping_AdditionalHandling_VariableHandlingType_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for AdditionalHandlingSaveButton.
        /// </summary>
        public const string AdditionalHandlingSaveButton = "Shipping_AdditionalHandling_SaveButton_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for AdditionalHandlingCancelButton.
        /// </summary>
        public const string AdditionalHandlingCancelButton = "Shipping_AdditionalHandling_CancelButton_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for AdditionalHandlingCheckBox.
        /// </summary>
        public const string AdditionalHandlingCheckBox = "Shipping_AdditionalHandling_CheckBox_5BF179A8-2094-42C";

        /// <summary>
        /// Control Id for AdditionalHandlingEditHyperlink.
        /// </summary>
        public const string AdditionalHandlingEditHyperlink = "Shipping_AdditionalHandling_EditHyperlink_5BF179A8-2094-42C";

        /// <summary>
        /// Control Id for AdditionalHandlingClearButton.
        /// </summary>
        public const string AdditionalHandlingClearButton = "Shipping_AdditionalHandling_ClearButton_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for AdditionalHandlingApplicationPointShipment.
        /// </summary>
        public const string AdditionalHandlingApplicationPointShipment = "Shipping_AdditionalHandling_ApplicationPointShipment_5BF179A8-2094-42C6";

        /// <summary>
        /// Control Id for AdditionalHandlingApplicationPointPackage.
        /// </summary>
        public const string AdditionalHandlingApplicationPointPackage = "Shipping_AdditionalHandling_ApplicationPointPackage_5BF179A8-2094-42C6";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsDocumentType.
        /// </summary>
        public const string ElectronicTradeDocumentsDocumentType = "Shipping_ElectronicTradeDocuments_DocumentType_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsGeneratedBy.
        /// </summary>
        public const string ElectronicTradeDocumentsGeneratedBy = "Shipping_ElectronicTradeDocuments_GeneratedBy_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsFileName.
        /// </summary>
        public const string ElectronicTradeDocumentsFileName = "Shipping_ElectronicTradeDocuments_FileName_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsDocumentID.
        /// </summary>
        public const string ElectronicTradeDocumentsDocumentID = "Shipping_ElectronicTradeDocuments_DocumentID_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsWaitForUploadConfirmation.
        /// </summary>
        public const string ElectronicTradeDocumentsWaitForUploadConfirmation = "Shipping_ElectronicTradeDocuments_WaitForUploadConfirmation_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsAddDocumentButton.
        /// </summary>
        public const string ElectronicTradeDocumentsAddDocumentButton = "Shipping_ElectronicTradeDocuments_AddDocumentButton_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsClearDocumentButton.
        /// </summary>
        public const string ElectronicTradeDocumentsClearDocumentButton = "Shipping_ElectronicTradeDocuments_ClearDocumentButton_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsUploadedDocuments.
        /// </summary>
        public const string ElectronicTradeDocumentsUploadedDocuments = "Shipping_ElectronicTradeDocuments_UploadedDocuments_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsSaveButton.
        /// </summary>
        public const string ElectronicTradeDocumentsSaveButton = "Shipping_ElectronicTradeDocuments_SaveButton_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsCancelButton.
        /// </summary>
        public const string ElectronicTradeDocumentsCancelButton = "Shipping_ElectronicTradeDocuments_CancelButton_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsClearButton.
        /// </summary>
        public const string ElectronicTradeDocumentsClearButton = "Shipping_ElectronicTradeDocuments_ClearButton_5BF179A8-2094-42C6-9947-A1D5F6";

        /// <summary>
        /// Control ID for Sender Country.
        /// </summary>
        public const string SenderCountryReturns = "Returns_SenderCountry_441-5780-4E7B-AF01-9CA73";

        /// <summary>
        /// Control ID for Sender Contact.
        /// </summary>
        public const string SenderContactReturns = "Returns_SenderContact-5780-4E7B-AF01-05A7347";

        /// <summary>
        /// Control ID for Sender Company.
        /// </summary>
        public const string SenderCompanyReturns = "Returns_SenderCompnay_0-4E7B-AF01-05CA73";

        /// <summary>
        /// Control ID for Sender Address 1.
        /// </summary>
        public const string SenderAddress1Returns = "Returns_SenderAddress1_80-4E7B-AF01-059CA73";

        /// <summary>
        /// Control ID for Sender Address 2.
        /// </summary>
        public const string SenderAddress2Returns = "Returns_SenderAddress2_0-4E7B-AF01-059CA738";

        /// <summary>
        /// Control ID for Sender Postal Code.
        /// </summary>
        public const string SenderPostalCodeReturns = "Returns_SenderPostalCode_7B-AF01-059C78";

        /// <summary>
        /// Control ID for Sender City Text Box.
        /// </summary>
        public const string SenderCityReturnsTextBox = "Returns_SenderCity_TextBox_80-4E7B-AF01-059C478";

        /// <summary>
        /// Control ID for Sender City Combo Box.
        /// </summary>
        public const string SenderCityReturnsComboBox = "Returns_SenderCity_ComboBox_80-4E7B-AF01-059C478";

        /// <summary>
        /// Control Id for Returns Sender Residential.
        /// </summary>
        public const string SenderResidentialReturns = "Returns_SenderResidential_80-4E7B-AF01-059C478";

        /// <summary>
        /// Control ID for Sender Phone.
        /// </summary>
        public const string SenderPhoneReturns = "Returns_SenderTelephone_1-059CA73478";

        /// <summary>
        /// Control ID for Sender State.
        /// </summary>
        public const string SenderStateReturns = "Returns_SenderState_01-059C478";

        /// <summary>
        /// Control ID for Sender MailerID.
        /// </summary>
        public const string SenderMailerIDReturns = "Returns_SenderMailerID_01-059CA73478";

        /// <summary>
        /// Control ID for Reference.
        /// </summary>
        public const string ReferenceReturns = "Returns_Reference_A-B8D2-45F9-99BC-B10B293D";

        /// <summary>
        /// Control ID for PONumber.
        /// </summary>
        public const string PONumberReturns = "Returns_PONumber_A-B8D2-45F9-99BC-B10B293DF8";

        /// <summary>
        /// Control ID for Invoice Number.
        /// </summary>
        public const string InvoiceNumberReturns = "Returns_InvoiceNumber_A-B8D2-45F9-99BC-B10B2DF8";

        /// <summary>
        /// Control ID for Department.
        /// </summary>
        public const string DepartmentReturns = "Returns_Department_A-B8D2-45F9-99BC-B10B293DF";

        /// <summary>
        /// Control ID for Returns RMA Number.
        /// </summary>
        public const string RMANumberReturns = "Returns_RMANumber_A-B8D2-45F9-99BC-B10B293DF8";

        /// <summary>
        /// Control ID for Address Verification Button Control.
        /// </summary>
        public const string AddressVerificationButtonReturns = "Returns_AddressVerificationButton_7B-AF01-059C_AGH_123_R534";

        /// <summary>
        /// Control ID for Returns Recipient.
        /// </summary>
        public const string RecipientReturns = "Returns_Recipient_79A8-2094-42C6-9947-A1D5F63";

        /// <summary>
        /// Control ID for Returns Label Type.
        /// </summary>
        public const string ReturnLabelType = "Returns_LabelType_6F267-2898-408D-9D94-010C6F31";

        /// <summary>
        /// Control ID for Returns Number Of Packages.
        /// </summary>
        public const string NumberOfPackagesReturns = "Returns_NumberOfPackages_6F267-2898-408D-9D94-0";

        /// <summary>
        /// Control ID for Returns Weight.
        /// </summary>
        public const string WeightsReturns = "Returns_Weight_74F0-7F0E-4302-A9EA-4004D0EFCEC2";

        /// <summary>
        /// Control ID for Returns Service Type.
        /// </summary>
        public const string ServiceTypeReturns = "Returns_ServiceType_C0A4389-A495-4623-94D9-AB1EF4DB61";

        /// <summary>
        /// Control ID for Returns Package Type.
        /// </summary>
        public const string PackageTypeReturns = "Returns_PackageType_F070F1-CA89-4E17-A4B0-C580A7D8";

        /// <summary>
        /// Control ID for Returns Decalared Value.
        /// </summary>
        public const string DeclaredValueReturns = "Returns_DeclaredValue_3C60-5D0E-4D40-A349-EEE16C2431A7";

        /// <summary>
        /// Control Id for Returns Payment Type.
        /// </summary>
        public const string PaymentTypeReturns = "Returns_PaymentType_37FAC-95C2-4549-9199-B8D496AED";

        /// <summary>
        /// Control ID for Returns Payment Account Number.
        /// </summary>
        public const string PaymentAccountNumberReturns = "Returns_PaymentTypeAccountNumber_0E91-69FF-4FA8-A253-D7442D82097";

        /// <summary>
        /// Control ID for Returns Email Address.
        /// </summary>
        public const string EmailAddressReturns = "Returns_EmailAddress_17A2285-FA9B-4A0F-84CF-B8193CCEF";

        /// <summary>
        /// Control ID for Returns Call Tag Open Time.
        /// </summary>
        public const string CallTagOpenTimeReturns = "Returns_CallTagOpenTime_204509-A570-442C-B5A6-59AE375B4A18";

        /// <summary>
        /// Control ID for Returns Call Tag Close Time.
        /// </summary>
        public const string CallTagCloseTimeReturns = "Returns_CallTagCloseTime_54A-48AB-4458-B4AE-209D153D243F";

        /// <summary>
        /// Control ID for Returns Request Day.
        /// </summary>
        public const string CallTagRequestDay = "Returns_CallTagRequestDay_565-99D3-4ED3-9C03-343735C3D43E";

        /// <summary>
        /// Control ID for Returns LANNEVEL Button.
        /// </summary>
        public const string LANNEVELButtonReturns = "Returns_LANNEVELButton_B3E-CABB-44CE-BC25-21F0F9DDAE27";

        /// <summary>
        /// Control ID for Returns Email Alerts.
        /// </summary>
        public const string EmailAlertButtonReturns = "Returns_EmailAlerts_17A2285-FA9B-4A0F8193CCEF";

        /// <summary>
        /// Control ID for Returns Hold At Location Check Box.
        /// </summary>
        public const string HoldAtLocationCheckboxReturns = "Returns_HoldAtLocationCheckBox_12F-2EBF-464A-9F96-C0DD777D40B3";

        /// <summary>
        /// Control ID for Returns Non Standard Package Check Box.
        /// </summary>
        public const string NonStandardPacakgeCheckboxReturns = "Returns_NonStandardCheckbox_AA2130-69C9-4234-9494-009DA0F28706";

        /// <summary>
        /// Control ID for Returns Signature Option.
        /// </summary>
        public const string SignatureOptionReturns = "Returns_SignatureOptions_4894CA-BF1F-4A4A-A962-60372A9FF742";

        /// <summary>
        /// Control ID for Returns Pickup Date.
        /// </summary>
        public const string PickupDateReturns = "Returns_PickupDate_44CA-BF1A4A-A962-60372A9FF742";

        /// <summary>
        /// Control ID for Returns Item Description.
        /// </summary>
        public const string ItemDescriptionReturns = "Returns_ItemDescription_1A4A-A962-60372A9FF742";

        /// <summary>
        /// Control ID for Returns Pickup Instructions.
        /// </summary>
        public const string PickupInstructionsReturns = "Returns_PickupInstructions-A962-60372A9FF742";

        /// <summary>
        /// Control ID for Returns Print Shipper Instructions.
        /// </summary>
        public const string PrintShipperInstructionsReturns = "Returns_PrintShipperInstructions-A962-60372A9FF742";

        /// <summary>
        /// Control ID for Returns Identical Package.
        /// </summary>
        public const string IdenticalPackagesReturns = "Returns_IdenticalPackages_12F-2EBF-464A-9F96-C0DD7";

        /// <summary>
        /// Control ID for Returns Declared Value Currency.
        /// </summary>
        public const string DeclaredValueCurrencyReturns = "Returns_DeclaredValueCurrency_3C60-5D0349-EEE16C2431A7";

        /// <summary>
        /// Control ID for Returns Package Weight Type.
        /// </summary>
        public const string PackageWeightTypeReturns = "Returns_PackageWeightType_F0ED6367-548F-4008-AD1A";

        /// <summary>
        /// Control ID for Returns Dims Length.
        /// </summary>
        public const string LengthReturns = "Returns_Dims_Length_FA-4BFB-BABF-DEDA50F6A170";

        /// <summary>
        /// Control ID for Returns Dims Width.
        /// </summary>
        public const string WidthReturns = "Returns_Dims_Width_7E2B-ECF7-4361-B116-79B66ABF4B2";

        /// <summary>
        /// Control ID for Returns Dims Height.
        /// </summary>
        public const string HeightReturns = "Returns_Dims_Height_DCF5-8824-4319-A760-B215DFA0CE";

        /// <summary>
        /// Control ID for Returns DimensionType.
        /// </summary>
        public const string DimensionTypeReturns = "Returns_DimensionType_DCF5-8824-4319-A760";

        /// <summary>
        /// Control ID for Returns DimensionDatabaseDropDown.
        /// </summary>
        public const string DimensionDatabaseDropDownReturns = "Returns_DimensionDatabaseDropDown_DCF5-8824-4319";

        /// <summary>
        /// Control ID for Returns ORMD.
        /// </summary>
        public const string ORMDReturns = "Returns_ORMD-A962-60372A9FF742";

        /// <summary>
        /// Control ID for Returns SQE.
        /// </summary>
        public const string SQEDReturns = "Returns_SQE-A962-60372A9FF742";

        /// <summary>
        /// Control ID for Returns Email Expiration Date.
        /// </summary>
        public const string EmailExpirationDateReturns = "Returns_EmailExpireDate_CEF6-E425-40CD-B5DD-95BA852976";

        /// <summary>
        /// Control ID for Returns Email Message.
        /// </summary>
        public const string EmailMessageReturns = "Returns_EmailMessage_CEF6-E425-40CD-B5DD-95BA852976";

        /// <summary>
        /// Control ID for Returns Email Phone Number.
        /// </summary>
        public const string MerchantPhoneNumber = "Returns_EmailMerchangePhoneNumber_E425-40CD-B5DD-95BA85";

        /// <summary>
        /// Control ID for HoldFileLookupComboBox.
        /// </summary>
        public const string HoldFileLookupComboBoxReturns = "Returns_HoldFileCombo_5BA8-2094-42C6-9947-A163";

        /// <summary>
        /// Control ID for HoldFileLookupButton.
        /// </summary>
        public const string HoldFileLookupButtonReturns = "Returns_HoldFileLookupButton_79A8-2094-42C6-9947-A1D5F63";

        /// <summary>
        /// Control ID for IntegrationID.
        /// </summary>
        public const string IntegrationIDReturns = "Returns_IntegrationID_5BF179A8-2094-42C6-9947-A1D5F63";

        /// <summary>
        /// Control Id for IntegrationID AddressBookHyperlink.
        /// </summary>
        public const string IntegrationIDAddressBookHyperlinkReturns = "Returns_IntegrationIDAddressBookHyperlink_5-2094-42C6-9947-A1D5F63";

        /// <summary>
        /// Control ID for AddressBookLookup.
        /// </summary>
        public const string AddressBookLookupReturns = "Returns_AddressBookLookup_5BF179A8-20-9947-A1D5F63";

        /// <summary>
        /// Control ID for AddressBookLookupButton.
        /// </summary>
        public const string AddressBookLookupButtonReturns = "Returns_AddressBookLookupButton_5BF179A8-2096-9947-A1D5F63";

        /// <summary>
        /// Control Id for ElectronicTradeDocumentsUploadViewEdit.
        /// </summary>
        public const string ElectronicTradeDocumentsUploadViewEdit = "Shipping_ElectronicTradeDocumentsViewEdit_5BF179A8-2094-42C6-9947-A1D5F633826C";

        /// <summary>
        /// Control Id for DutyTaxPaymentType.
        /// </summary>
        public const string DutyTaxPaymentType = "Shipment_DutyTaxPaymentType_5BF179A8-2094-42C6-9947-A1D5F633826C";

        /// <summary>
        /// Control Id for DutyTaxAccountNumber.
        /// </summary>
        public const string DutyTaxAccountNumber = "Shipment_DutyTaxAccountNumber_5BF179A8-2094-42C6-9947-A1D5F633826C";

        /// <summary>
        /// Control Id for IORFacility.
        /// </summary>
        public const string IORFacility = "Shipment_CurrentIORFacility_F0ED6367-548F-4008-AD1A-965B66C829B2";

        /// <summary>
        /// Control Id for CreateIORFacilityButton.
        /// </summary>
        public const string CreateIORFacilityButton = "Shipment_CreateIORFacilityButton_C35A481D-FD5A-45B7-ACC4-0F0DEF9E99B9";

        /// <summary>
        /// Control Id for InternationalDocuments.
        /// </summary>
        public const string InternationalDocuments = "Shipment_InternationalDocuments_F894DEED-EBCB-456E-B8B8-0C1B5BD71CAC";

        /// <summary>
        /// Control Id for InternationalCommodities.
        /// </summary>
        public const string InternationalCommodities = "Shipment_InternationalCommodities_E25C3A5E-AFDC-4B7C-8A03-2997E4AC342F";

        /// <summary>
        /// Control Id for StandardRate.
        /// </summary>
        public const string StandardRate = "Shipment_StandardRate_F894DEED-EBCB-456E-B8B8-0C1B5BD71CAC";

        /// <summary>
        /// Control Id for OneRate.
        /// </summary>
        public const string OneRate = "Shipment_OneRate_E25C3A5E-AFDC-4B7C-8A03-2997E4AC342F";

        /// <summary>
        /// Control Id for AddressVerificationButton.
        /// </summary>
        public const string AddressVerificationButton = "Shipment_AddressVerificationButton_A66FDB62-4A47-4532-A02B-2F82655FF81C";

        /// <summary>
        /// Control Id for AddressBookLookup.
        /// </summary>
        public const string AddressBookLookup = "Shipment_AddressBookLookup_90FA82D6-CA2F-4EE4-8990-29F3285D58B7";

        /// <summary>
        /// Control Id for AddressBookLookupButton.
        /// </summary>
        public const string AddressBookLookupButton = "Shipment_AddressBookLookupButton_1528EA1C-875F-44C2-8EF6-C42556829CA0";

        /// <summary>
        /// Control Id for IntegrationID.
        /// </summary>
        public const string IntegrationID = "Shipment_IntegrationID_9ACD01B4-B694-4BB3-A315-99C0798E5C98";

        /// <summary>
        /// Control Id for IntegrationIDAddressBookHyperlink.
        /// </summary>
        public const string IntegrationIDAddressBookHyperlink = "Shipment_IntegrationIDAddressBookHyperlink_2E93AA02-765E-49D0-8F9F-B732666C1384";

        /// <summary>
        /// Control Id for RecipientCountry.
        /// </summary>
        public const string RecipientCountry = "Shipment_RecipientCountry_8528AC7C-69CB-40CC-8555-AC5D2AE16C10";

        /// <summary>
        /// Control Id for RecipientCompany.
        /// </summary>
        public const string RecipientCompany = "Shipment_RecipientCompany_58081377-A7CD-4DB9-A470-F74AE3D858E7";

        /// <summary>
        /// Control Id for RecipientContactName.
        /// </summary>
        public const string RecipientContactName = "Shipment_RecipientContactName_AB69A859-C4D7-429F-9738-B7E112667747";

        /// <summary>
        /// Control Id for RecipientAddress1.
        /// </summary>
        public const string RecipientAddress1 = "Shipment_RecipientAddress1_D6662595-4F3E-4B21-A285-5948D43E4B96";

        /// <summary>
        /// Control Id for RecipientAddress2.
        /// </summary>
        public const string RecipientAddress2 = "Shipment_RecipientAddress2_4E31A102-BD5C-4401-AF35-A0E7628C9C7E";

        /// <summary>
        /// Control Id for RecipientPostalCode.
        /// </summary>
        public const string RecipientPostalCode = "Shipment_RecipientPostalCode_92954863-A825-4B87-B0D5-434029FFFE1E";

        /// <summary>
        /// Control Id for RecipientState.
        /// </summary>
        public const string RecipientState = "Shipment_RecipientState_4F740851-4C90-4275-B93C-45987D1BE384";

        /// <summary>
        /// Control Id for RecipientCityTextBox.
        /// </summary>
        public const string RecipientCityTextBox = "Shipping_Shipment_RecipientCity_TextBox-4275-B93C-45987D1BE384";

        /// <summary>
        /// Control Id for RecipientCityComboBox.
        /// </summary>
        public const string RecipientCityComboBox = "Shipping_Shipment_RecipientCity_ComboBox-4275-B93C-45987D1BE384";


        /// <summary>
        /// Control Id for RecipientResidential.
        /// </summary>
        public const string RecipientResidential = "Shipment_RecipientResidential_CB38C6AC-D9D2-4C77-A70F-4640F7B0B3E2";

        /// <summary>
        /// Control Id for RecipientTelephone.
        /// </summary>
        public const string RecipientTelephone = "Shipment_RecipientTelephone_1284F31F-0E1A-43A0-A8D8-ACDE3FE45EF1";

        /// <summary>
        /// Control Id for EmailAlertsButton.
        /// </summary>
        public const string EmailAlertsButton = "Shipment_EmailAlertsButton_6FDFC2E7-A432-4D77-8EC9-5166CDD92826";

        /// <summary>
        /// Control Id for TaxID.
        /// </summary>
        public const string TaxID = "Shipment_TaxID_9DA37870-ADFA-4567-AD9D-CE4464D5831E";

        /// <summary>
        /// Control Id for LocationID.
        /// </summary>
        public const string LocationID = "Shipment_LocationID_877B1200-63C2-43A2-99C1-D37599160547";

        /// <summary>
        /// Control Id for AddToAddressBookCheckBox.
        /// </summary>
        public const string AddToAddressBookCheckBox = "Shipment_AddToAddressBookCheckBox_E3BE183C-6D57-419F-AAA2-A21B5A2DCB99";

        /// <summary>
        /// Control Id for AddToAddressBookReturnsCheckBox.
        /// </summary>
        public const string AddToAddressBookReturnsCheckBox = "Shipment_AddToAddressBookReturnsCheckBox_E3BE183C-6D57-419F-AAA2-A21B5A2DCB99";

        /// <summary>
        /// Control Id for Reference.
        /// </summary>
        public const string Reference = "Shipment_Reference_64E286F5-826F-41D4-B353-3F69C99D9056";

        /// <summary>
        /// Control Id for PONumber.
        /// </summary>
        public const string PONumber = "Shipment_PONumber_552CB328-E214-4370-BF73-ED966871A2DA";

        /// <summary>
        /// Control Id for InvoiceNumber.
        /// </summary>
        public const string InvoiceNumber = "Shipment_InvoiceNumber_8140A4CD-8A0B-4811-8B30-D6989F97D6DC";

        /// <summary>
        /// Control Id for Department.
        /// </summary>
        public const string Department = "Shipment_Department_4F9BE981-F3A2-4624-8443-E5421E0DE9D4";

        /// <summary>
        /// Control Id for ReturnAddress.
        /// </summary>
        public const string ReturnAddress = "Shipment_ReturnAddress_65A1518B-6C7B-41E8-B4E5-2821A6A05B3F";

        /// <summary>
        /// Control Id for NumberOfPackages.
        /// </summary>
        public const string NumberOfPackages = "Shipment_NumberOfPackages_B9696798-20FE-458E-970C-91758C35CC73";

        /// <summary>
        /// Control Id for IdenticalPackages.
        /// </summary>
        public const string IdenticalPackages = "Shipment_IdenticalPackages_A7893D2A-D2C9-4F28-AB4B-C09706D51AE7";

        /// <summary>
        /// Control Id for PackageWeight.
        /// </summary>
        public const string PackageWeight = "Shipment_PackageWeight_FB8BCE4E-C9BD-483B-BF6C-4F56C9D8145A";

        /// <summary>
        /// Control Id for PackageWeightType.
        /// </summary>
        public const string PackageWeightType = "Shipment_PackageWeightType_85246E35-AFF4-4237-A2BE-73354825FE25";

        /// <summary>
        /// Control Id for ServiceType.
        /// </summary>
        public const string ServiceType = "Shipment_ServiceType_68D5A594-7786-4633-AF7D-99B8BCA9958D";

        /// <summary>
        /// Control Id for PackageType.
        /// </summary>
        public const string PackageType = "Shipment_PackageType_07EE6D94-51B2-4379-A284-3E79470C00F8";

        /// <summary>
        /// Control Id for Length.
        /// </summary>
        public const string Length = "Shipment_Length_4889CD0A-70D7-4CE2-8883-CB61D1392E0F";

        /// <summary>
        /// Control Id for Width.
        /// </summary>
        public const string Width = "Shipment_Width_6DDAE49D-A17B-4BBF-A01A-1DB61DAFAA67";

        /// <summary>
        /// Control Id for Height.
        /// </summary>
        public const string Height = "Shipment_Height_7FCAB0E1-115C-49AC-9BCD-2D79C453CA78";

        /// <summary>
        /// Control Id for DimensionUnits.
        /// </summary>
        public const string DimensionUnits = "Shipment_DimensionUnits_D37A8D4C-437E-4EF2-AD3B-601629986759";

        /// <summary>
        /// Control Id for DimensionDatabaseDropDown.
        /// </summary>
        public const string DimensionDatabaseDropDown = "Shipment_DimensionDatabaseDropDown_CCC41C42-DF38-46CB-A303-9A1BF4040ED6";

        /// <summary>
        /// Control Id for ShipDate.
        /// </summary>
        public const string ShipDate = "Shipment_ShipDate_045B987F-F5A6-460F-8C15-4DE278A7317C";

        /// <summary>
        /// Control Id for DeclaredValue.
        /// </summary>
        public const string DeclaredValue = "Shipment_DeclaredValue_D591911C-2332-4CD0-B247-204FF24B2206";

        /// <summary>
        /// Control Id for DeclaredValueCurrency.
        /// </summary>
        public const string DeclaredValueCurrency = "Shipment_DeclaredValueCurrency_AADEEA1A-EA8E-4670-91AF-2D2CC1F454E5";

        /// <summary>
        /// Control Id for PaymentType.
        /// </summary>
        public const string PaymentType = "Shipment_PaymentType_61A0FE31-BF13-4CD7-978C-430FBFFFDFC3";

        /// <summary>
        /// Control Id for AccountNumber.
        /// </summary>
        public const string AccountNumber = "Shipment_AccountNumber_1FE347A5-31F5-4493-BB2B-7BD3DDD999F0";

        /// <summary>
        /// Control Id for ClearButton.
        /// </summary>
        public const string ClearButton = "Shipment_ClearButton_509A7754-ADA0-4E8F-A554-9386C57ED3CA";

        /// <summary>
        /// Control Id for DeleteButton.
        /// </summary>
        public const string DeleteButton = "Shipment_DeleteButton_34E42204-0A57-41C3-9574-D9C312A02E8F";

        /// <summary>
        /// Control Id for DeleteHoldButton.
        /// </summary>
        public const string DeleteHoldButton = "Shipment_DeleteHoldButton_34E42204-0A57-41C3-9574-D9C312A02E8F";

        /// <summary>
        /// Control Id for CloseButton.
        /// </summary>
        public const string CloseButton = "Shipment_CloseButton_DCCDAE08-695E-4C28-A2E6-4C65837BD91B";

        /// <summary>
        /// Control Id for TrackButton.
        /// </summary>
        public const string TrackButton = "Shipment_TrackButton_39ABD091-23C3-46D8-BA02-102482A9DAE5";

        /// <summary>
        /// Control Id for RateButton.
        /// </summary>
        public const string RateButton = "Shipment_RateButton_522B3AA6-CB9E-4665-A811-7ED22D6EBCDB";

        /// <summary>
        /// Control Id for BatchFromHoldButton.
        /// </summary>
        public const string BatchFromHoldButton = "Shipment_BatchFromHoldButton_522B3AA6-CB9E-4665-A811-7ED22D6EBCDB";

        /// <summary>
        /// Control Id for IPDButton.
        /// </summary>
        public const string IPDButton = "Shipment_IPDButton_522B3AA6-CB9E-4665-A811-7ED22D6EBCDB";

        /// <summary>
        /// Control Id for RateAllButton.
        /// </summary>
        public const string RateAllButton = "Shipment_RateAllButton_522B3AA6-CB9E-4665-A811-7ED22D6EBCDB";

        /// <summary>
        /// Control Id for CustomButton1.
        /// </summary>
        public const string CustomButton1 = "Shipment_CustomButton1_CBDF01BB-EE2A-4C09-B22F-C48B72D26A8A";

        /// <summary>
        /// Control Id for CustomButton2.
        /// </summary>
        public const string CustomButton2 = "Shipment_CustomButton2_E641399F-3741-43CD-A548-B72D85FC973B";

        /// <summary>
        /// Control Id for CustomButton3.
        /// </summary>
        public const string CustomButton3 = "Shipment_CustomButton3_430A6A7A-691E-4EF6-8464-C701F6EF39C5";

        /// <summary>
        /// Control Id for CustomButton4.
        /// </summary>
        public const string CustomButton4 = "Shipment_CustomButton4_5C2D968D-9034-4140-A5D4-D54A757C6B92";

        /// <summary>
        /// Control Id for LANNEVELButton.
        /// </summary>
        public const string LANNEVELButton = "Shipment_LANNEVELButton_A212A106-B7E9-49BC-AC58-3B862903C85A";

        /// <summary>
        /// Control Id for ShipButton.
        /// </summary>
        public const string ShipButton = "Shipment_ShipButton_5BF5C223-ABCC-40F4-9BB5-650BD15733C2";

        /// <summary>
        /// Control Id for ShipTab.
        /// </summary>
        public const string ShipTab = "Shipment_ShipTab_8C72B926-23A7-4157-AB47-0184D5CC8895";

        /// <summary>
        /// Control Id for CommoditiesTab.
        /// </summary>
        public const string CommoditiesTab = "Shipment_CommoditiesTab_EED24FDD-34BA-49B0-B6D6-5C6769592B74";

        /// <summary>
        /// Control Id for DocumentTab.
        /// </summary>
        public const string DocumentTab = "Shipment_DocumentTab_9F2D2D60-8A99-4BC7-A784-0DCCA61B1F81";

        /// <summary>
        /// Control Id for CustomsTab.
        /// </summary>
        public const string CustomsTab = "Shipment_CustomsTabs_6CEFBE95-D94B-46DF-A8EF-9B592489234D";

        /// <summary>
        /// Control Id for ReturnTab.
        /// </summary>
        public const string ReturnTab = "Shipment_ReturnTab_DB2A1EBB-01BC-4560-98A2-B669A0EE5570";

        /// <summary>
        /// Control Id for ShipHistoryTab.
        /// </summary>
        public const string ShipHistoryTab = "Shipment_ShippingHistory_6BAC8759-8586-4349-A99F-08CD8E104BFB";

        /// <summary>
        /// Control Id for ShipHistoryProcessedTab.
        /// </summary>
        public const string ShipHistoryProcessedTab = "Shipping_HistoryProcessed_Tab_6BAC8759-8586-4349-A99F-08CD8E104BFB";

        /// <summary>
        /// Control Id for ShipHistoryHoldTab.
        /// </summary>
        public const string ShipHistoryHoldTab = "Shipping_HistoryHold_Tab_6BAC8759-8586-4349-A99F-08CD8E104BFB";

        /// <summary>
        /// Control Id for MainTabControl.
        /// </summary>
        public const string MainTabControl = "Shipment_MainTabControl_6BAC8759-8586-4349-A99F-08CD8E104BFB";

        /// <summary>
        /// Control Id for Type.
        /// </summary>
        public const string ReturnsType = "Returns_Type_6BAC8759-8586-4349-A99F-08CD8E104BFB";

        /// <summary>
        /// Control Id for AddAdditionalPackages.
        /// </summary>
        public const string AddAdditionalPackages = "Shipping_AddAdditionalPackages_2A7D7534-D3DA-441E-AE48-9A4079922298";


        /// <summary>
        /// Control Id for Alcohol.
        /// </summary>
        public const string Alcohol = "Shipping_Alcohol_D86917BE-AD94-4EF1-8D96-04FD0CA6899D";

        /// <summary>
        /// Control Id for BlockShipmentVisibility.
        /// </summary>
        public const string BlockShipmentVisibility = "Shipping_BlockShipmentVisibility_3A7FF6F2-E430-4D20-8DBF-467117E00299";

        /// <summary>
        /// Control Id for BrokerSelect.
        /// </summary>
        public const string BrokerSelect = "Shipping_BrokerSelect_628EDC85-0025-4423-A35C-C56DCFAF9E7A";

        /// <summary>
        /// Control Id for BrokerSelectHyperlink.
        /// </summary>
        public const string BrokerSelectHyperlink = "Shipping_BrokerSelectHyperlink_CFB065E8-86C2-4BB7-93BE-15BC69F764F3";

        /// <summary>
        /// Control Id for CollectOnDelivery.
        /// </summary>
        public const string CollectOnDelivery = "Shipping_CollectOnDelivery_1CB17400-1B74-465C-BE15-DF8FC71445D0";

        /// <summary>
        /// Control Id for CollectOnDeliveryHyperlink.
        /// </summary>
        public const string CollectOnDeliveryHyperlink = "Shipping_CollectOnDeliveryHyperlink_8CDBFE39-85AE-4847-8B27-B9356969A4B2";

        /// <summary>
        /// Control Id for DangerousGoods.
        /// </summary>
        public const string DangerousGoods = "Shipping_DangerousGoods_69E881D3-2F13-400E-9743-8493BACFBD97";

        /// <summary>
        /// Control Id for DangerousGoodsHyperlink.
        /// </summary>
        public const string DangerousGoodsHyperlink = "Shipping_DangerousGoodsHyperlink_55A0C657-C7B9-4050-95BF-593D5AAB751B";

        /// <summary>
        /// Control Id for HazardousMaterials.
        /// </summary>
        public const string HazardousMaterials = "Shipping_HazardousMaterials_E7DFADB6-A470-4DB5-A0DC-25B5E2D6DD7F";

        /// <summary>
        /// Control Id for HazardousMaterialsHyperlink.
        /// </summary>
        public const string HazardousMaterialsHyperlink = "Shipping_HazardousMaterialsHyperlink_6AB22A95-3C39-4124-82DE-5601894C11FB";

        /// <summary>
        /// Control Id for DryIce.
        /// </summary>
        public const string DryIce = "Shipping_DryIce_C6E68B50-5CD3-471C-9B33-E9192ECCC88D";

        /// <summary>
        /// Control Id for DryIceHyperlink.
        /// </summary>
        public const string DryIceHyperlink = "Shipping_DryIceHyperlink_FC0CF18B-A88C-475F-955E-29298B452D14";

        /// <summary>
        /// Control Id for HoldAtLocation.
        /// </summary>
        public const string HoldAtLocation = "Shipping_HoldAtLocation_FC0CF18B-A88C-475F-955E-29298B452D14";

        /// <summary>
        /// Control Id for HomeDeliveryOptions.
        /// </summary>
        public const string HomeDeliveryOptions = "Shipping_HomeDeliveryOptions_C0CF18B-A88C-475F-955E-29298B452D14";

        /// <summary>
        /// Control Id for HomeDeliveryOptionsHyperLink.
        /// </summary>
        public const string HomeDeliveryOptionsHyperLink = "Shipping_HomeDeliveryOptionsHyperLink_C0CF18B-A88C-4L5F-955E-29298B452D14";

        /// <summary>
        /// Control Id for ImporterOfRecord.
        /// </summary>
        public const string ImporterOfRecord = "Shipping_ImporterOfRecord_38DE5D68-D7BB-4157-A6EC-CD4CD861F74B";

        /// <summary>
        /// Control Id for ImporterOfRecordHyperlink.
        /// </summary>
        public const string ImporterOfRecordHyperlink = "Shipping_ImporterOfRecordHyperlink_FFE20E48-2340-49EA-B4D7-8E9090B34D4D";

        /// <summary>
        /// Control Id for NonStandardPackaging.
        /// </summary>
        public const string NonStandardPackaging = "Shipping_NonStandardPackaging_010BB8CE-3BBA-4094-BF76-2313089069B6";

        /// <summary>
        /// Control Id for NonMachineablePackage.
        /// </summary>
        public const string NonMachineablePackage = "Shipping_NonMachineablePackage_9A796431-84CB-402B-952F-9C1B747558D8";

        /// <summary>
        /// Control Id for PriorityAlert.
        /// </summary>
        public const string PriorityAlert = "Shipping_PriorityAlert_F7EB24EF-2993-45AE-B81B-C99A8E7BE4FE";

        /// <summary>
        /// Control Id for PriorityAlertHyperlink.
        /// </summary>
        public const string PriorityAlertHyperlink = "Shipping_PriorityAlertHyperlink_A99B6AD9-C21F-49CE-AD93-679955E0E98E";

        /// <summary>
        /// Control Id for ReturnLabel.
        /// </summary>
        public const string ReturnLabel = "Shipping_ReturnLabel_A96A8BFA-1096-493E-91B8-C5E2506F2DBB";

        /// <summary>
        /// Control Id for ReturnLabelHyperlink.
        /// </summary>
        public const string ReturnLabelHyperlink = "Shipping_ReturnLabelHyperlink_68C32777-5697-4A4D-A7A1-335F2B549791";

        /// <summary>
        /// Control Id for SaturdayDelivery.
        /// </summary>
        public const string SaturdayDelivery = "Shipping_SaturdayDelivery_F9574133-5BE5-4502-9E37-C845F55B3CB2";

        /// <summary>
        /// Control Id for SaturdayPickup.
        /// </summary>
        public const string SaturdayPickup = "Shipping_PickupDelivery_F9574133-5BE5-4502-9E37-C845F55B3DE2";

        /// <summary>
        /// Control Id for SmallQuantityException.
        /// </summary>
        public const string SmallQuantityException = "Shipping_SmallQuantityException_02499F16-B009-469F-9E1E-74E35D6D778F";

        /// <summary>
        /// Control Id for Lithium Battery.
        /// </summary>
        public const string LithiumBattery = "Shipping_NonHazardLithiumBattery_3157A5B5-D0AD-4C06-ABD9-C7E79F184A66";

        /// <summary>
        /// Control Id for GroundLimitedQuantities.
        /// </summary>
        public const string GroundLimitedQuantities = "Shipping_GroundLimitedQuantities_9CBC8C18-D89D-4656-9582-DE40A144F494";

        /// <summary>
        /// Control Id for SignatureOptions.
        /// </summary>
        public const string SignatureOptions = "Shipping_SignatureOptions_B0FF2AB2-3B47-4868-A599-4FBDBDAB5887";

        /// <summary>
        /// Control Id for DeliveryInstructions.
        /// </summary>
        public const string DeliveryInstructions = "Shipping_DeliveryInstructions_53625A6A-B70E-4448-8FEF-E3219C8A7011";

        /// <summary>
        /// Control Id for SmartPostAddressService.
        /// </summary>
        public const string SmartPostAddressService = "Shipping_SmartPostAddressService_D20B378A-CC29-45B7-AD26-C77B1D59F919";

        /// <summary>
        /// Control Id for SmartPostHubID.
        /// </summary>
        public const string SmartPostHubID = "Shipping_SmartPostHubID_3AD1B0D0-2AF3-4D17-B45C-2685053C9617";

        /// <summary>
        /// Control Id for Returns SmartPostHubID.
        /// </summary>
        public const string SmartPostHubIDReturns = "Returns_SmartPostHubID_3AD1B0D0-2AF3-4D17-B45C-2685053C9617";

        /// <summary>
        /// Control Id for Returns SmartPostAddressService.
        /// </summary>
        public const string SmartPostAddressServiceReturns = "Returns_SmartPostAddressService_D20B378A-CC29-45B7-AD26-C77B1D59F919";

        /// <summary>
        /// Control Id for Returns NonMachineablePackage.
        /// </summary>
        public const string NonMachineablePackageReturns = "Returns_NonMachineablePackage_9A796431-84CB-402B-952F-9C1B747558D8";

        /// <summary>
        /// Control Id for Returns OutboundTrackingNumber.
        /// </summary>
        public const string ReturnOutboundTrackingNumber = "Returns_OutboundTrackingNumber_A96A8BFA-1096-493E-91B8-C5E2506F2DBB";

        /// <summary>
        /// Control Id for Returns PrintShipperInstructions.
        /// </summary>
        public const string ReturnPrintShipperInstructions = "Returns_PrintShipperInstructions_A96A8BFA-1096-493E-91B8-C5E2506F2DBB";

        /// <summary>
        /// Control Id for Returns ShipperInstructions.
        /// </summary>
        public const string ReturnShipperInstructions = "Returns_ShipperInstructions_A96A8BFA-1096-493E-91B8-C5E2506F2DBB";

        /// <summary>
        /// Control Id for Commodity ID.
        /// </summary>
        public const string CommodityID = "Shipping_CommodityID_C8E61CC0-5F6C-49CB-ABC7-0967476CF364";

        /// <summary>
        /// Control Id for Commodity Description.
        /// </summary>
        public const string CommodityDescription = "Shipping_CommodityDescription_8FE39F78-1F74-4355-94F2-78A7E9B6BD82";

        /// <summary>
        /// Control Id for Commodity Number Of Units.
        /// </summary>
        public const string CommodityNumberOfUnits = "Shipping_CommodityNumberOfUnits_4154A867-C582-4F51-A3CB-EE6C44061FB8";

        /// <summary>
        /// Control Id for Commodity Unit Of Measure.
        /// </summary>
        public const string CommodityUnitOfMeasure = "Shipping_CommodityUnitOfMeasure_846A1A44-5B33-4444-822A-27F2C0DB59B1";

        /// <summary>
        /// Control Id for Commodity Unit Value.
        /// </summary>
        public const string CommodityUnitValue = "Shipping_CommodityUnitValue_28FB1BB1-7DB0-4CA8-B7D9-4ACFCE493297";

        /// <summary>
        /// Control Id for Commodity Total Value.
        /// </summary>
        public const string CommodityTotalValue = "Shipping_CommodityTotalValue_948084BD-495C-4EF2-8461-C71D80E37D8A";

        /// <summary>
        /// Control Id for Commodity Weight.
        /// </summary>
        public const string CommodityWeight = "Shipping_CommodityWeight_3FE094C9-3CFF-4DF9-BB0D-266BB9DA3478";

        /// <summary>
        /// Control Id for Commodity Total Weight.
        /// </summary>
        public const string CommodityTotalWeight = "Shipping_CommodityTotalWeigh_C9-3CFF-4DF9-BB0D-266BB9DA3478t";

        /// <summary>
        /// Control Id for Commodity Country Of Manufacture.
        /// </summary>
        public const string CommodityCountryOfManufacture = "Shipping_CommodityCountryOfManufacture_44B6A804-DD36-4DD1-98A3-3F6596511399";

        /// <summary>
        /// Control Id for Commodity Harmonized Code.
        /// </summary>
        public const string CommodityHarmonizedCode = "Shipping_CommodityHarmonizedCode_7D9-4ACFCE4932";

        /// <summary>
        /// Control Id for Commodity Part Number.
        /// </summary>
        public const string CommodityPartNumber = "Shipping_CommodityPartNumber_8C344942-32BC-43F4-8ABF-4B45C4E85AEF";

        /// <summary>
        /// Control Id for Commodity Marks And Numbers.
        /// </summary>
        public const string CommodityMarksAndNumbers = "Shipping_CommodityMarksAndNumbers_9B837AFC-C2D7-4E2B-9C89-F0D17A58F7FB";

        /// <summary>
        /// Control Id for Commodity Smartpost Descriptive URL.
        /// </summary>
        public const string CommoditySmartpostDescriptiveURL = "Shipping_CommoditySmartpostDescriptiveURL_FB55B006-B36D-4574-A457-7B6BC5375DDD";

        /// <summary>
        /// Control Id for Commodity Export License Number.
        /// </summary>
        public const string CommodityExportLicenseNumber = "Shipping_CommodityExportLicenseNumber_0FC51563-D439-494C-9FD2-35730D375AD2";

        /// <summary>
        /// Control Id for Commodity Export License Date.
        /// </summary>
        public const string CommodityExportLicenseDate = "Shipping_CommodityExportLicenseDate_FB817E9E-29A6-4BB7-B811-7CF2DE3CFCC3";

        /// <summary>
        /// Control Id for Commodity Add To Shipment Button.
        /// </summary>
        public const string CommodityAddToShipmentButton = "Shipping_CommodityAddToShipmentButton_6D84E198-1A94-4703-9939-71A5954C54FE";

        /// <summary>
        /// Control Id for Commodity Add Item To Database.
        /// </summary>
        public const string CommodityAddItemToDatabase = "Shipping_CommodityAddItemToDatabase_F29AF94B-CC2E-4E44-AE62-581A2441C127";

        /// <summary>
        /// Control Id for Commodity List.
        /// </summary>
        public const string CommodityList = "Shipping_CommodityList_CED11EDA-5CA9-42C8-A090-3A4CFDC22982";

        /// <summary>
        /// Control Id for Document Description.
        /// </summary>
        public const string DocumentDescription = "Shipping_DocumentDescription_68C331A5-129F-4864-B1D8-A2B7E1FC324D";

        /// <summary>
        /// Control Id for Document Country Of Manufacture.
        /// </summary>
        public const string DocumentCountryOfManufacture = "Shipping_DocumentCountryOfManufacture_653965F9-BA9C-411C-ADBB-0068F88CA480";

        /// <summary>
        /// Control Id for Commercial Invoice TermsOfSale.
        /// </summary>
        public const string CommercialInvoiceTermsOfSale = "Shipping_CommercialInvoiceTermsOfSales_8EA4215B-B3B5-485A-AB51-AB50BAD3968D";

        /// <summary>
        /// Control Id for Commercial Invoice Purpose Of Shipment.
        /// </summary>
        public const string CommercialInvoicePurposeOfShipment = "Shipping_CommercialInvoicePurposeOfShipment_D47BFCC3-25DA-4E4E-8F7A-5D08C7AD35F4";

        /// <summary>
        /// Control Id for Commercial Invoice Insurance Charge.
        /// </summary>
        public const string CommercialInvoiceInsuranceCharge = "Shipping_CommercialInvoiceInsuranceCharge_FCC3-25DA-4E4E-8F7A-5D08C7AD35F4";

        /// <summary>
        /// Control Id for Commercial Invoice Freight Charge.
        /// </summary>
        public const string CommercialInvoiceFreightCharge = "Shipping_CommercialInvoiceFreightCharge_6341E1EB-10E7-47F2-8A7F-B98BB48E2C87";

        /// <summary>
        /// Control Id for Commercial Invoice Miscellaneous charge.
        /// </summary>
        public const string CommercialInvoiceMiscellaneouscharge = "Shipping_CommercialInvoiceMiscellaneouscharge_A57ABD06-BE81-4623-8692-6C24C9014C89";

        /// <summary>
        /// Control Id for Commercial Invoice Miscellaneous ChargeType.
        /// </summary>
        public const string CommercialInvoiceMiscellaneousChargeType = "Shipping_CommercialInvoiceMiscellaneousChargeType_340F07D3-251F-4FAE-867C-0F09CEE419D7";

        /// <summary>
        /// Control Id for Commercial Invoice Comment 1.
        /// </summary>
        public const string CommercialInvoiceComment1 = "Shipping_CommercialInvoiceComment1_9296AF65-847E-4749-8946-12FDA4418A34";

        /// <summary>
        /// Control Id for Commercial Invoice Comment 2.
        /// </summary>
        public const string CommercialInvoiceComment2 = "Shipping_CommercialInvoiceComment2_EB8094EC-4B98-429D-8F74-67DC898245FA";

        /// <summary>
        ///  Control Id for Commercial Invoice Comment 3.
        /// </summary>
        public const string CommercialInvoiceComment3 = "Shipping_CommercialInvoiceComment3_C40C3495-79A7-4A8E-81A7-1B90D9D5C3AB";

        /// <summary>
        /// Control Id for Commercial Invoice Digital Signature.
        /// </summary>
        public const string CommercialInvoiceDigitalSignature = "Shipping_CommercialInvoiceDigitalSignature_DCCD027C-A0BF-4388-A893-64B439F5B236";

        /// <summary>
        /// Control Id for Commercial Invoice Digital Letterhead.
        /// </summary>
        public const string CommercialInvoiceDigitalLetterhead = "Shipping_CommercialInvoiceDigitalLetterhead_F50F1CA8-2225-4188-AEC2-B09F133712C2";

        /// <summary>
        /// Control Id for Commercial Invoice Parties Related.
        /// </summary>
        public const string CommercialInvoicePartiesRelated = "Shipping_CommercialInvoicePartiesRelated_0F313D6C-747C-4DB6-8A07-60D422860564";

        /// <summary>
        /// Control Id for Commercial Invoice NAFTAApplies.
        /// </summary>
        public const string CommercialInvoiceNAFTAApplies = "Shipping_CommercialInvoiceNAFTAApplies_B3383C92-B8EE-4B7A-9671-FCA5BD3F2A7D";


        /// <summary>
        /// Control Id for Commercial Invoice NAFTARole.
        /// </summary>
        public const string CommercialInvoiceNAFTARole = "Shipping_CommercialInvoiceNAFTARole_B3383C92-B8EE-4B7A-9671-FCA5BD3F2A7D";

        /// <summary>
        /// Control Id for PriraVik Generated Commercial Invoice.
        /// </summary>
        public const string PriraVikGeneratedCommercialInvoice = "Shipping_PriraVikGeneratedCommercialInvoice_0F313D6C-747C-4DB6-8A07-60D422860564";

        /// <summary>
        /// Control Id for AES Filling Type.
        /// </summary>
        public const string AESFillingType = "Shipping_AESFillingType_E98C2967-462B-4093-AE0D-F2823A59BD3D";

        /// <summary>
        /// Control Id for FTR Exemption.
        /// </summary>
        public const string FTRExemption = "Shipping_FTRExemption_39DA13B4-4CF6-44B1-90D8-BE94A86720D6";

        /// <summary>
        /// Control Id for AESCitationType.
        /// </summary>
        public const string AESCitationType = "Shipping_AESCitationType_169A0F10-589F-4B93-ADE0-543DFBC6F2B2";

        /// <summary>
        /// Control Id for AESCitationNumber.
        /// </summary>
        public const string AESCitationNumber = "Shipping_AESCitationNumber_AB763D20-1B77-4034-9811-F0E9A8222914";

        /// <summary>
        /// Control Id for Electronic Trade Documents Uplaod.
        /// </summary>
        public const string ElectronicTradeDocumentsUpload = "Shipping_ElectronicTradeDocumentsUpload_60AF5876-07B2-4886-96D7-44D8E1B98926";

        /// <summary>
        /// Control Id for PrintDocumentsCommercialInvoice.
        /// </summary>
        public const string PrintDocumentsCommercialInvoice = "Shipping_PrintDocumentsCommercialInvoice_42FAD592-C9C2-4729-B5AE-BA22F378B921";

        /// <summary>
        /// Control Id for PrintDocumentsProformaInvoice.
        /// </summary>
        public const string PrintDocumentsProformaInvoice = "Shipping_PrintDocumentsProformaInvoice_D433FCDB-A318-4175-B2B7-A157BF85A5A8";

        /// <summary>
        /// Control Id for PrintDocumentsCertificateOfOrigin.
        /// </summary>
        public const string PrintDocumentsCertificateOfOrigin = "Shipping_PrintDocumentsCertificateOfOrigin_0600C485-A9C4-44EB-AC04-D1D0711777F9";

        /// <summary>
        /// Control Id for PrintDocumentsNAFTACOO.
        /// </summary>
        public const string PrintDocumentsNAFTACOO = "Shipping_PrintDocumentsNAFTACOO_0A94E65F-CE9C-4550-B526-F066CB2EB6CA";

        /// <summary>
        /// Control Id for PrintDocumentsShipmentDetail.
        /// </summary>
        public const string PrintDocumentsShipmentDetail = "Shipping_PrintDocumentsShipmentDetail_3B8A0998-794B-4FF9-8551-EE0E160D4022";

        /// <summary>
        /// Control Id for NAFTACOOEDIT.
        /// </summary>
        public const string NAFTACOOEDIT = "Shipping_NAFTACOOEDIT_9EF6A384-16AC-4A6E-88A4-0EC1166B6136";


        /// <summary>
        /// Control Id for AddressBookSearch Search Type.
        /// </summary>
        public const string AddressBookSearchSearchType = "Shipping_AddressBookSearch_SearchType_0F4CCA5E-6041-45AD-999B-F5FD00558F1D";

        /// <summary>
        /// Control Id for AddressBookSearch Operator.
        /// </summary>
        public const string AddressBookSearchOperator = "Shipping_AddressBookSearch_Operator_0F4CCA5E-6041-45M-999B-F5FD00558F1D";

        /// <summary>
        /// Control Id for AddressBookSearch Value.
        /// </summary>
        public const string AddressBookSearchValue = "Shipping_AddressBookSearch_Value_0F4CCA5E-6041-45AD-999B-F5FT0558F1D";

        /// <summary>
        /// Control Id for AddressBookSearch List.
        /// </summary>
        public const string AddressBookSearchList = "Shipping_AddressBookSearch_List_0F4CCA5E-6041-45AD-999B-F5g0558F1D";

        /// <summary>
        /// Control Id for AddressBookSearch Search Button.
        /// </summary>
        public const string AddressBookSearchSearchButton = "Shipping_AddressBookSearch_Button_0F4CCN-6041-45AD-999B-F5FD00558F1D";

        /// <summary>
        /// Control Id for BrokerID.
        /// </summary>
        public const string BrokerID = "Shipping_BrokerID_88A7C01B-FFED-483B-BA6A-090783E121D7";

        /// <summary>
        /// Control Id for BrokerName.
        /// </summary>
        public const string BrokerName = "Shipping_BrokerName_7938B4BF-D0E2-4CCB-9588-0B9FD10E6CA7";

        /// <summary>
        /// Control Id for BrokerCompany.
        /// </summary>
        public const string BrokerCompany = "Shipping_BrokerCompany_FAC87979-1C89-4803-AC41-A0C8C9F23169";

        /// <summary>
        /// Control Id for BrokerAddress1.
        /// </summary>
        public const string BrokerAddress1 = "Shipping_BrokerAddress1_AEB707D8-490B-4E18-B402-D1A680979D96";

        /// <summary>
        /// Control Id for BrokerAddress2.
        /// </summary>
        public const string BrokerAddress2 = "Shipping_BrokerAddress2_22AAA5E7-079A-4F23-B5DE-39D0054D2A1F";

        /// <summary>
        /// Control Id for BrokerCity.
        /// </summary>
        public const string BrokerCity = "Shipping_BrokerCity_03694F6D-B958-426B-BBF2-49C4C4A4C269";

        /// <summary>
        /// Control Id for BrokerCountry.
        /// </summary>
        public const string BrokerCountry = "Shipping_BrokerCountry_2553BD8A-A1F7-45E2-A1F1-3C08FD2B1355";

        /// <summary>
        /// Control Id for BrokerPostalCode.
        /// </summary>
        public const string BrokerPostalCode = "Shipping_BrokerPostalCode_F54AB95B-8B75-4BFC-94C3-B06A861D88A4";

        /// <summary>
        /// Control Id for BrokerState.
        /// </summary>
        public const string BrokerState = "Shipping_BrokerState_0CFA1576-C6A0-414B-A4AC-EABE56B711DE";

        /// <summary>
        /// Control Id for BrokerAccountNumber.
        /// </summary>
        public const string BrokerAccountNumber = "Shipping_BrokerAccountNumber_995BD748-5C8F-4DE8-8A6F-52188F08640B";

        /// <summary>
        /// Control Id for BrokerEmailAddress.
        /// </summary>
        public const string BrokerEmailAddress = "Shipping_BrokerEmailAddress_1CC7DA5B-3FC4-4232-AE4A-367E53568586";

        /// <summary>
        /// Control Id for BrokerPhoneNumber.
        /// </summary>
        public const string BrokerPhoneNumber = "Shipping_BrokerPhoneNumber_FDE01977-61F9-4F25-AF74-4C029AF33560";

        /// <summary>
        /// Control Id for BrokerFaxNumber.
        /// </summary>
        public const string BrokerFaxNumber = "Shipping_BrokerFaxNumber_04242A42-0C71-4E61-92E5-07EB184E9116";

        /// <summary>
        /// Control Id for BrokerPagerNumber.
        /// </summary>
        public const string BrokerPagerNumber = "Shipping_BrokerPagerNumber_042DFSDFSDF1-4E61-92E5-07EB184E9116";

        /// <summary>
        /// Control Id for BrokerEmailAlerts.
        /// </summary>
        public const string BrokerEmailAlerts = "Shipping_BrokerEmailAlerts_4C83E23A-4927-4514-BBC0-A9710EAE31F2";

        /// <summary>
        /// Control Id for BrokerSaveAddress.
        /// </summary>
        public const string BrokerSaveAddress = "Shipping_BrokerSaveAddress_883F1ADB-0007-4C4A-B530-F0A454835B7A";

        /// <summary>
        /// Control Id for BrokerSaveButton.
        /// </summary>
        public const string BrokerSaveButton = "Shipping_BrokerSaveButton_2CC2CA1E-71FC-4DE2-B319-357216C25A56";

        /// <summary>
        /// Control Id for BrokerClearButton.
        /// </summary>
        public const string BrokerClearButton = "Shipping_BrokerClearButton_4CCFA1B0-0BB2-44D8-892D-E6976F844FA0";

        /// <summary>
        /// Control Id for BrokerCancelButton.
        /// </summary>
        public const string BrokerCancelButton = "Shipping_BrokerCancelButton_8335747A-34D4-4E51-B4D6-70B6BD7C70A4";

        /// <summary>
        /// Control Id for CODAmount.
        /// </summary>
        public const string CODAmount = "Shipping_CODAmount_ABC454B3-EB86-4151-82DE-75071513299E";

        /// <summary>
        /// Control Id for CODCollectionType.
        /// </summary>
        public const string CODCollectionType = "Shipping_CODCollectionType_C526B99A-B1E5-4EB2-9F3A-9144313341CA";

        /// <summary>
        /// Control Id for CODAddedFreightChargeType.
        /// </summary>
        public const string CODAddedFreightChargeType = "Shipping_CODAddedFreightChargeType_3EDF9E54-A247-435B-863B-2249344E446A";

        /// <summary>
        /// Control Id for CODECOD.
        /// </summary>
        public const string CODECOD = "Shipping_CODECOD_AE6AAE8C-ABBF-4DDE-B0A4-F3B89F98FABC";

        /// <summary>
        /// Control Id for CODRemitPayor ID.
        /// </summary>
        public const string CODRemitPayorID = "Shipping_CODRemitPayorID_E6F95744-2658-41F7-AE56-8D981BA54039";

        /// <summary>
        /// Control Id for COD Contact Name.
        /// </summary>
        public const string CODContactName = "Shipping_CODContactName_30A896A1-D595-4CC3-B7EE-F12A2F814C48";

        /// <summary>
        /// Control Id for COD Company Name.
        /// </summary>
        public const string CODCompanyName = "Shipping_CODCompanyName_49D77871-BCAD-4D71-BE9F-6CD16B4A8DFD";

        /// <summary>
        /// Control Id for COD Address1.
        /// </summary>
        public const string CODAddress1 = "Shipping_CODAddress1_A01D8DB5-7CC8-40CD-8DF4-0AE3134CA945";

        /// <summary>
        /// Control Id for COD Address2.
        /// </summary>
        public const string CODAddress2 = "Shipping_CODAddress2_50187013-2A0E-4D26-B166-DF6242926A0A";

        /// <summary>
        /// Control Id for COD City.
        /// </summary>
        public const string CODCity = "Shipping_CODCity_33E355FC-8F15-4EB9-8BC2-E302F3930E3E";

        /// <summary>
        /// Control Id for COD PostalCode.
        /// </summary>
        public const string CODPostalCode = "Shipping_CODPostalCode_657673EB-39FA-4A0E-BEDF-D4B1A4B69C54";

        /// <summary>
        /// Control Id for COD State.
        /// </summary>
        public const string CODState = "Shipping_CODState_E22BD7E6-A879-4822-AF89-222354C67B4E";

        /// <summary>
        /// Control Id for COD Phone Number.
        /// </summary>
        public const string CODPhoneNumber = "Shipping_CODPhoneNumber_1A816EE6-14A0-4536-92F8-2634ED559B67";

        /// <summary>
        /// Control Id for CODDepartment.
        /// </summary>
        public const string CODDepartment = "Shipping_CODDepartment_C509A3F3-3B74-437C-9975-534C6ACE43DC";

        /// <summary>
        /// Control Id for COD SaveButton.
        /// </summary>
        public const string CODSaveButton = "Shipping_CODSaveButton_C509JDSF3-3B74-437C-9975-534C6ACE43DC";

        /// <summary>
        /// Control Id for COD Clear Button.
        /// </summary>
        public const string CODClearButton = "Shipping_CODClearButton_C509JDSF3-3B74-437C-9975-5";

        /// <summary>
        /// Control Id for COD Cancel Button.
        /// </summary>
        public const string CODCancelButton = "Shipping_CODCancelButton_C509JDSF3-3B74-437C-9975-5";

        /// <summary>
        /// Control Id for DangerousGoodsInaccessible.
        /// </summary>
        public const string DangerousGoodsInaccessible = "Shipping_DangerousGoodsInaccessible_3D131908-8D6F-405D-9681-A4B3C56BB054";

        /// <summary>
        /// Control Id for DangerousGoodsAccessible.
        /// </summary>
        public const string DangerousGoodsAccessible = "Shipping_DangerousGoodsAccessible_3AE533EC-B3B1-4874-AB24-2ED22D5AA0E7";

        /// <summary>
        /// Control Id for DangerousGoodsSaveButton.
        /// </summary>
        public const string DangerousGoodsSaveButton = "Shipping_DangerousGoodsSaveButton_3AE533EC-B3B1-4874-AB24-2ED22D5AA0E7";

        /// <summary>
        /// Control Id for DryIceWeight.
        /// </summary>
        public const string DryIceWeight = "Shipping_DryIceWeight_5FE1F59E-B97F-4B4E-9DA9-441889CAACF6";

        /// <summary>
        /// Control Id for DryIceSaveButton.
        /// </summary>
        public const string DryIceSaveButton = "Shipping_DryIceSaveButton_0F5ACE09-A644-4004-9004-038616F5A287";

        /// <summary>
        /// Control Id for HazMatItemList.
        /// </summary>
        public const string HazMatItemList = "Shipping_HazMatItemList_B153151A-E69D-4430-9D47-4F4E7A613C73";

        /// <summary>
        /// Control Id for HazMatCommodityID.
        /// </summary>
        public const string HazMatCommodityID = "Shipping_HazMatCommodityID_702DD841-AEB0-4AD5-B3DF-A418347BE76E";

        /// <summary>
        /// Control Id for HazMatDOTIDOrUNNumber.
        /// </summary>
        public const string HazMatDOTIDOrUNNumber = "Shipping_HazMatDOTIDOrUNNumber_3EE4E1C3-16E1-4395-9717-6F0BFE9D50C1";

        /// <summary>
        /// Control Id for HazMatQuantity.
        /// </summary>
        public const string HazMatQuantity = "Shipping_HazMatQuantity_CC004E56-1DE9-4CF7-8BB6-B6161DEF83B4";

        /// <summary>
        /// Control Id for HazMatQuantityType.
        /// </summary>
        public const string HazMatQuantityType = "Shipping_HazMatQuantityType_33151ED9-334E-4507-BB86-ADE918F99383";

        /// <summary>
        /// Control Id for HazMatTechnicalName.
        /// </summary>
        public const string HazMatTechnicalName = "Shipping_HazMatTechnicalName_B1589F78-C52D-4922-AA7D-976CF59C30E2";

        /// <summary>
        /// Control Id for HazMatLabelCodes.
        /// </summary>
        public const string HazMatLabelCodes = "Shipping_HazMatLabelCodes_BACA5382-3F8B-41B5-9450-687BBB4F32DE";

        /// <summary>
        /// Control Id for HazMatDOTHazardClass.
        /// </summary>
        public const string HazMatDOTHazardClass = "Shipping_HazMatDOTHazardClass_B6DC1CED-7B88-4D86-90F2-C5A772DAA654";

        /// <summary>
        /// Control Id for HazMatPackingGroup.
        /// </summary>
        public const string HazMatPackingGroup = "Shipping_HazMatPackingGroup_6839DC98-9348-4039-946F-F9C826C4D6F7";

        /// <summary>
        /// Control Id for HazMatDOTNameOfMaterial.
        /// </summary>
        public const string HazMatDOTNameOfMaterial = "Shipping_HazMatDOTNameOfMaterial_60C43C6B-30D0-4262-B832-5B0D1C20B5B8";

        /// <summary>
        /// Control Id for HazMatPackageQuantityAndType.
        /// </summary>
        public const string HazMatPackageQuantityAndType = "Shipping_HazMatPackageQuantityAndType_237FAD75-18B4-4DF2-823E-95BF0E371A1B";

        /// <summary>
        /// Control Id for HazMatAddButton.
        /// </summary>
        public const string HazMatAddButton = "Shipping_HazMatAddButton_17FBEE0D-6638-40B3-80C1-2740B77B4788";

        /// <summary>
        /// Control Id for HazMatClearButton.
        /// </summary>
        public const string HazMatClearButton = "Shipping_HazMatClearButton_87E96B66-0CAB-4BC6-A116-97A04EBD4612";

        /// <summary>
        /// Control Id for HazMatEmergencyContactName.
        /// </summary>
        public const string HazMatEmergencyContactName = "Shipping_HazMatEmergencyContactName_9FE197AD-2F03-47CA-BA11-E06191D404AD";

        /// <summary>
        /// Control Id for HazMatNameOfSignatory.
        /// </summary>
        public const string HazMatNameOfSignatory = "Shipping_HazMatNameOfSignatory_315CF433-F98C-434C-B894-A6718195A877";

        /// <summary>
        /// Control Id for HazMatEmergencyPhoneNumber.
        /// </summary>
        public const string HazMatEmergencyPhoneNumber = "Shipping_HazMatEmergencyPhoneNumber_C38C22F9-DA57-44DF-8C82-6DD9D49E370E";

        /// <summary>
        /// Control Id for HazMatPrintOP900.
        /// </summary>
        public const string HazMatPrintOP900 = "Shipping_HazMatPrintOP900_AB752BDE-6777-4751-B87E-206A147D95FD";

        /// <summary>
        /// Control Id for HazMatSaveButton.
        /// </summary>
        public const string HazMatSaveButton = "Shipping_HazMatSaveButton_AB1MP13DE-6777-4751-B87E-206A147D95FD";

        /// <summary>
        /// Control Id for HazMatCancelButton.
        /// </summary>
        public const string HazMatCancelButton = "Shipping_HazMatCancelButton_AB1MP13DE-6777-4751-B87E-206A147D95FD";

        /// <summary>
        /// Control Id for HazMatClearAllButton.
        /// </summary>
        public const string HazMatClearAllButton = "Shipping_HazMatClearAllButton_AB1MP13DE-6777-4751-B87E-206A147D95FD";

        /// <summary>
        /// Control Id for HoldAtLocationContactName.
        /// </summary>
        public const string HoldAtLocationContactName = "Shipping_HoldAtLocationContactName_D08403EE-AFAE-4292-B048-15942A968DF9";

        /// <summary>
        /// Control Id for HoldAtLocationPhoneNumber.
        /// </summary>
        public const string HoldAtLocationPhoneNumber = "Shipping_HoldAtLocationPhoneNumber_49B02FDC-A5CB-442D-A0B7-98A76C0271D1";

        /// <summary>
        /// Control Id for HoldAtLocationSearchPostalCode.
        /// </summary>
        public const string HoldAtLocationSearchPostalCode = "Shipping_HoldAtLocationSearchPostalCode_83633315-26DF-4317-9E58-36D07F1B86B4";

        /// <summary>
        /// Control Id for HoldAtLocationSearchCountryCode.
        /// </summary>
        public const string HoldAtLocationSearchCountryCode = "Shipping_HoldAtLocationSearchCountryCode_CBACAA0F-3CAE-4356-A768-DA1DBB727DD5";

        /// <summary>
        /// Control Id for HoldAtLocationLocationName.
        /// </summary>
        public const string HoldAtLocationLocationName = "Shipping_HoldAtLocationLocationName_50967804-15DA-4473-AD01-B009BBAD2E8E";

        /// <summary>
        /// Control Id for HoldAtLocationLocationType.
        /// </summary>
        public const string HoldAtLocationLocationType = "Shipping_HoldAtLocationLocationType_D9DF9BD8-8476-4657-8A74-759DC18EFB69";

        /// <summary>
        /// Control Id for HoldAtLocationAddress1.
        /// </summary>
        public const string HoldAtLocationAddress1 = "Shipping_HoldAtLocationAddress1_2B0E7889-4C0D-4FD6-99B3-29CDC69DE86A";

        /// <summary>
        /// Control Id for HoldAtLocationAddress2.
        /// </summary>
        public const string HoldAtLocationAddress2 = "Shipping_HoldAtLocationAddress2_61932FAF-6FF8-47B3-8E66-82C63F5B5C7B";

        /// <summary>
        /// Control Id for HoldAtLocationCity.
        /// </summary>
        public const string HoldAtLocationCity = "Shipping_HoldAtLocationCity_93404E2B-DE2C-46C3-A65B-8D7D12F55216";

        /// <summary>
        /// Control Id for HoldAtLocationPostalCode.
        /// </summary>
        public const string HoldAtLocationPostalCode = "Shipping_HoldAtLocationPostalCode_0A662892-8DDA-4F26-8492-DCDC9C822A48";

        /// <summary>
        /// Control Id for HoldAtLocationState.
        /// </summary>
        public const string HoldAtLocationState = "Shipping_HoldAtLocationState_0CEB1D24-0D76-401F-93E7-393E3121F078";

        /// <summary>
        /// Control Id for HoldAtLocationLookupButton.
        /// </summary>
        public const string HoldAtLocationLookupButton = "Shipping_HoldAtLocationLookupButton_5CCEA93F-EF79-42C3-9DF3-E203D1EE7718";

        /// <summary>
        /// Control Id for HoldAtLocationSaveButton.
        /// </summary>
        public const string HoldAtLocationSaveButton = "Shipping_HoldAtLocationSaveButton_77D7BB37-06AF-470E-B19F-41C8BD62B8DA";

        /// <summary>
        /// Control Id for HoldAtLocationCancelButton.
        /// </summary>
        public const string HoldAtLocationCancelButton = "Shipping_HoldAtLocationCancelButton_77D7BB37-06AF-470E-B19";

        /// <summary>
        /// Control Id for HoldAtLocationClearButton.
        /// </summary>
        public const string HoldAtLocationClearButton = "Shipping_HoldAtLocationClearButton_77D7BB37-06AF-470E-B19";

        /// <summary>
        /// Control Id for HomeDeliveryAppointmentOptionType.
        /// </summary>
        public const string HomeDeliveryAppointmentOptionType = "Shipping_HomeDeliveryAppointmentOptionType_A417E09F-972A-49B9-98E9-23D3705A88C7";

        /// <summary>
        /// Control Id for HomeDeliveryAppointmentTelephoneNumber.
        /// </summary>
        public const string HomeDeliveryAppointmentTelephoneNumber = "Shipping_HomeDeliveryAppointmentTelephoneNumber_C7414620-B513-4203-8338-C5E3E99EFD17";

        /// <summary>
        /// Control Id for HomeDeliveryAppointmentDeliveryDate.
        /// </summary>
        public const string HomeDeliveryAppointmentDeliveryDate = "Shipping_HomeDeliveryAppointmentDeliveryDate_51CE4760-58EF-47A8-9AA1-330660068AAC";

        /// <summary>
        /// Control Id for HomeDeliveryAppointmentSave.
        /// </summary>
        public const string HomeDeliveryAppointmentSave = "Shipping_HomeDeliveryAppointmentSave_4FF3EB71-B6A1-4A6B-883B-34D01DAB92F9";

        /// <summary>
        /// Control Id for HomeDeliveryAppointmentCancel.
        /// </summary>
        public const string HomeDeliveryAppointmentCancel = "Shipping_HomeDeliveryAppointmentCancel_4FF3EB71-B6-883B-34D01DAB92F9";

        /// <summary>
        /// Control Id for HomeDeliveryAppointmentClear.
        /// </summary>
        public const string HomeDeliveryAppointmentClear = "Shipping_HomeDeliveryAppointmentClear_4FF3EB-883B-34D01DAB92F9";

        /// <summary>
        /// Control Id for IPDDashboardLocationList.
        /// </summary>
        public const string IPDDashboardLocationList = "Shipping_IPDDashboardLocationList_7A067AF6-0453-4D0C-888F-66C554C0980C";

        /// <summary>
        /// Control Id for IPDDashboardShipDate.
        /// </summary>
        public const string IPDDashboardShipDate = "Shipping_IPDDashboardShipDate_A93DD5AD-C2AB-4747-AEC8-F48E4B2BF273";

        /// <summary>
        /// Control Id for IPDDashboardShipmentStatus.
        /// </summary>
        public const string IPDDashboardShipmentStatus = "Shipping_IPDDashboardShipmentStatus_1021BC80-C420-414E-BA6F-920331BE674E";

        /// <summary>
        /// Control Id for IPDDashboardAddButton.
        /// </summary>
        public const string IPDDashboardAddButton = "Shipping_IPDDashboardAddButton_D328B94F-E25D-4488-AB8C-F9B625B48B84";

        /// <summary>
        /// Control Id for IPDDashboardCloseButton.
        /// </summary>
        public const string IPDDashboardCloseButton = "Shipping_IPDDashboardCloseButton_B49DD5F8-A620-44BB-B00A-F4ECCDD8CFF4";

        /// <summary>
        /// Control Id for IPDShipDate.
        /// </summary>
        public const string IPDShipDate = "Shipping_IPDShipDate_01B1CE1C-0B22-402D-B567-E70C7D483142";

        /// <summary>
        /// Control Id for IPDIORFacilityCode.
        /// </summary>
        public const string IPDIORFacilityCode = "Shipping_IPDIORFacilityCode_FE5D3E48-1792-49E9-95C7-53640FC61BD2";

        /// <summary>
        /// Control Id for IPDServiceType.
        /// </summary>
        public const string IPDServiceType = "Shipping_IPDServiceType_299E6D12-836F-41CE-B391-3947219E51D2";

        /// <summary>
        /// Control Id for IPDPackageType.
        /// </summary>
        public const string IPDPackageType = "Shipping_IPDPackageType_0359ABDE-2335-46D9-81DF-1136598BFAF7";

        /// <summary>
        /// Control Id for IPDInvoiceNumber.
        /// </summary>
        public const string IPDInvoiceNumber = "Shipping_IPDInvoiceNumber_2FB04BBD-2A74-4380-A029-70716489E2B2";

        /// <summary>
        /// Control Id for IPDRecipientCountry.
        /// </summary>
        public const string IPDRecipientCountry = "Shipping_IPDRecipientCountry_A0208E8D-87D0-4FAB-9443-5C8EF9316D98";

        /// <summary>
        /// Control Id for IPDPaymentType.
        /// </summary>
        public const string IPDPaymentType = "Shipping_IPDPaymentType_46B6D08D-A619-4762-833D-8587D44F3F99";

        /// <summary>
        /// Control Id for IPDCurrencyType.
        /// </summary>
        public const string IPDCurrencyType = "Shipping_IPDCurrencyType_0A9F9D3E-BC15-4024-A630-8478E97845C2";

        /// <summary>
        /// Control Id for IPDAccountNumber.
        /// </summary>
        public const string IPDAccountNumber = "Shipping_IPDAccountNumber_F301F81C-27A1-46C2-9D81-AE9A7527D8DD";

        /// <summary>
        /// Control Id for IPDDutyAndTaxesPaymentType.
        /// </summary>
        public const string IPDDutyAndTaxesPaymentType = "Shipping_IPDDutyAndTaxesPaymentType_A9A7A2B0-8466-4802-83EB-7E725E313B21";

        /// <summary>
        /// Control Id for IPDDutyAndTaxesAccountNumber.
        /// </summary>
        public const string IPDDutyAndTaxesAccountNumber = "Shipping_IPDDutyAndTaxesAccountNumber_BAC56785-3819-4FE9-B7A9-6B00F94CB4D1";

        /// <summary>
        /// Control Id for IPDTermsOfSale.
        /// </summary>
        public const string IPDTermsOfSale = "Shipping_IPDTermsOfSale_4892F66F-0847-434D-B0A8-945A8D69AC87";

        /// <summary>
        /// Control Id for IPDPurposeOfShipment.
        /// </summary>
        public const string IPDPurposeOfShipment = "Shipping_IPDPurposeOfShipment_8DEF23FF-A45C-4456-B8DD-9FBB3761B08E";

        /// <summary>
        /// Control Id for IPDReferences.
        /// </summary>
        public const string IPDReferences = "Shipping_IPDReferences_527B856C-CBFC-4F6D-84BE-238F03A10864";

        /// <summary>
        /// Control Id for IPDWeightType.
        /// </summary>
        public const string IPDWeightType = "Shipping_IPDWeightType_BB81DE58-509B-464F-9A36-E0CF264A5A6C";

        /// <summary>
        /// Control Id for IPDPortRouting.
        /// </summary>
        public const string IPDPortRouting = "Shipping_IPDPortRouting_5998D5DA-C76B-4165-A3A6-7F4555651C2F";

        /// <summary>
        /// Control Id for IPDTotalCustomsValueByShipment.
        /// </summary>
        public const string IPDTotalCustomsValueByShipment = "Shipping_IPDTotalCustomsValueByShipment_B7EAF9FD-5AA1-42B5-B29B-3D7B96BE584D";

        /// <summary>
        /// Control Id for TotalCustomsValue.
        /// </summary>
        public const string IPDTotalCustomsValue = "Shipping_IPDTotalCustomsValue_AB6D39B8-C8D5-4296-8347-6DF6720E2B38";

        /// <summary>
        /// Control Id for IPDCommoditySummary.
        /// </summary>
        public const string IPDCommoditySummary = "Shipping_IPDCommoditySummary_2A9FB6D2-4C43-466F-8DE2-E91536CCC368";

        /// <summary>
        /// Control Id for IPDFTRExemption
        /// </summary>
        public const string IPDFTRExemption = "Shipping_IPDFTRExemption_C5ADC402-9DC1-48E8-AD88-00A65C495E72";

        /// <summary>
        /// Control Id for IPDAESCitation
        /// </summary>
        public const string IPDAESCitation = "Shipping_IPDAESCitation_618045B2-ECBF-44E7-A84F-9EB3AD4678EC";

        /// <summary>
        /// Control Id for IPDFTRExemptionType
        /// </summary>
        public const string IPDFTRExemptionType = "Shipping_IPDFTRExemptionType_94CC707E-2202-48A3-95FC-B5C39B3266D5";

        /// <summary>
        /// Control Id for IPDAESCitationNumber
        /// </summary>
        public const string IPDAESCitationNumber = "Shipping_IPDAESCitationNumber_7FD512F9-9CFA-4A3A-A601-C405DA6FB4CC";

        /// <summary>
        /// Control ID for IPD_Save.
        /// </summary>
        public const string IPDSaveButton = "Shipping_IPDSaveButton_873B3A2E-A624-4EC4-A6B7-22A45FE93CB2";

        /// <summary>
        /// Control ID for IPD_Clear.
        /// </summary>
        public const string IPDClearButton = "Shipping_IPDClearButton_670EA022-6C43-4E8A-9AD9-5E04F987091D";

        /// <summary>
        /// Control ID for IPD_Cancel.
        /// </summary>
        public const string IPDCancelButton = "Shipping_IPDCancelButton_8B7E9754-2859-444E-A01B-363A4F3F87C1";

        /// <summary>
        /// Control ID for ItemDescription.
        /// </summary>
        public const string MultiPieceShipmentItemDescription = "Shipping_MultiPieceShipmentItemDescription_400330C8-E631-4DD3-BA";

        /// <summary>
        /// Control ID for PackageWeight.
        /// </summary>
        public const string MultiPieceShipmentPackageWeight = "Shipping_MultiPieceShipmentPackageWeight_400330C8-E631-4DD3-BA7E-5AFF915AA3F4";

        /// <summary>
        /// Control ID for NumberOfPackages.
        /// </summary>
        public const string MultiPieceShipmentNumberOfPackages = "Shipping_MultiPieceShipmentNumberOfPackages_711BF3A7-D334-4A30-A413-9BD092EE0875";

        /// <summary>
        /// Control ID for Length.
        /// </summary>
        public const string MultiPieceShipmentLength = "Shipping_MultiPieceShipmentLength_86BF70FC-0259-4694-AB1E-56838875D748";

        /// <summary>
        /// Control ID for Width.
        /// </summary>
        public const string MultiPieceShipmentWidth = "Shipping_MultiPieceShipmentWidth_DA4C73D7-9A78-444F-8BF6-86E7CB7B0574";

        /// <summary>
        /// Control ID for Height.
        /// </summary>
        public const string MultiPieceShipmentHeight = "Shipping_MultiPieceShipmentHeight_DAAAA937-A513-402A-BF12-0830E4183D27";

        /// <summary>
        /// Control ID for DimensionsDatabase.
        /// </summary>
        public const string MultiPieceShipmentDimensionsDatabase = "Shipping_MultiPieceShipmentDimensionsDatabase_97180776-9690-4B15-92C2-348A8BDEC954";

        /// <summary>
        /// Control ID for DeclaredValue.
        /// </summary>
        public const string MultiPieceShipmentDeclaredValue = "Shipping_MultiPieceShipmentDeclaredValue_E1FC74C6-3CB3-4EAC-9996-067FE1D8A1F0";

        /// <summary>
        /// Control ID for SignatureOptions.
        /// </summary>
        public const string MultiPieceShipmentSignatureOptions = "Shipping_MultiPieceShipmentSignatureOptions_5706C4D3-A2A1-4A34-B063-C2F85103A07C";

        /// <summary>
        /// Control ID for NonStandardPackage.
        /// </summary>
        public const string MultiPieceShipmentNonStandardPackage = "Shipping_MultiPieceShipmentNonStandardPackage_AEDEFC9F-34D2-4278-92AA-EAA3A27BF001";

        /// <summary>
        /// Control ID for SmallQuantityException.
        /// </summary>
        public const string MultiPieceShipmentSmallQuantityException = "Shipping_MultiPieceShipmentSmallQuantityException_E0AEFBD0-855E-4D79-8CF6-980311645440";

        /// <summary>
        /// Control ID for NonMachinable.
        /// </summary>
        public const string MultiPieceShipmentNonMachinable = "Shipping_MultiPieceShipmentNonMachinable_20BC1D29-116A-4BA7-9CCE-1858DB2704CE";

        /// <summary>
        /// Control ID for LithiumBattery LANNEVEL.
        /// </summary>
        public const string MultiPieceShipmentLithiumBattery = "Shipping_MultiPieceShipmentLithiumBattery_87D828CE-3A67-4C4A-90D3-35FFFFE397EC";

        /// <summary>
        /// Control ID for DryIce.
        /// </summary>
        public const string MultiPieceShipmentDryIce = "Shipping_MultiPieceShipmentDryIce_4B17F623-8C12-4013-B064-C59A45A11A33";

        /// <summary>
        /// Control ID for GroundORMD.
        /// </summary>
        public const string MultiPieceShipmentGroundORMD = "Shipping_MultiPieceShipmentGroundORGD_50F76FA7-8CF8-4A2F-961C-80FABBF0AD74";

        /// <summary>
        /// Control ID for HazardousMaterial.
        /// </summary>
        public const string MultiPieceShipmentHazardousMaterial = "Shipping_MultiPieceShipmentHazardousMaterial_A061D422-EDB0-4EE1-9D02-7FD3765A8BF0";

        /// <summary>
        /// Control ID for Reference.
        /// </summary>
        public const string MultiPieceShipmentReference = "Shipping_MultiPieceShipmentReference_0F2CA9CF-7C51-4378-AEF2-3909EC4976B5";

        /// <summary>
        /// Control ID for PONumber.
        /// </summary>
        public const string MultiPieceShipmentPONumber = "Shipping_MultiPieceShipmentPONumber_AC3F542B-CD9E-46F0-AEE1-25A574ECFFA5";

        /// <summary>
        /// Control ID for InvoiceNumber.
        /// </summary>
        public const string MultiPieceShipmentInvoiceNumber = "Shipping_MultiPieceShipmentInvoiceNumber_9CDA2A80-9928-4CBD-92E8-535342C41131";

        /// <summary>
        /// Control ID for RMANumber.
        /// </summary>
        public const string MultiPieceShipmentRMANumber = "Shipping_MultiPieceShipmentRMANumber_EC9F366F-D1E9-4D48-8010-82DE25A168AD";

        /// <summary>
        /// Control ID for PrinPackagesAsAdded.
        /// </summary>
        public const string MultiPieceShipmentPrintPackagesasAdded = "Shipping_MultiPieceShipmentPrintPackagesasAdded_1CD16F33-3869-47EF-83EB-47436714A2CB";

        /// <summary>
        /// Control ID for LANNEVEL Print.
        /// </summary>
        public const string MultiPieceShipmentPrint = "Shipping_MultiPieceShipmentPrint_C0E36467-3A41-44B7-83D6-66E4ABB7BBBD";

        /// <summary>
        /// Control ID for LANNEVEL Close.
        /// </summary>
        public const string MultiPieceShipmentClose = "Shipping_MultiPieceShipmentClose_A39F6B3B-3C87-40AB-AB8E-3F4880650E3A";

        /// <summary>
        /// Control ID for LANNEVEL Confirm.
        /// </summary>
        public const string MultiPieceShipmentConfirm = "Shipping_MultiPieceShipmentConfirm_A39F6B3B-3C87-40AB-AB8E-3F4880650E3A";

        /// <summary>
        /// Control ID for LANNEVEL Ship.
        /// </summary>
        public const string MultiPieceShipmentShip = "Shipping_MultiPieceShipmentShip_12E985EB-E7C8-4C89-9504-E789AE6F0224";

        /// <summary>
        /// Control ID for LANNEVEL DeleteAll.
        /// </summary>
        public const string MultiPieceShipmentDeleteAll = "Shipping_MultiPieceShipmentDeleteAll_E1EBD37B-92AA-4577-97A0-B854640A6074";

        /// <summary>
        /// Control ID for LANNEVEL HazardousMaterialEdit.
        /// </summary>
        public const string MultiPieceShipmentHazardousMaterialEdit = "Shipping_MultiPieceShipmentHazardousMaterial_7D3DE0D4-6EAC-473C-90DC-ACC5C2E3C47B";

        /// <summary>
        /// Control ID for DryIceEdit.
        /// </summary>
        public const string MultiPieceShipmentDryIceEdit = "Shipping_MultiPieceShipmentDryIceEdit_CA99868E-070B-4243-9924-008672CED94D";

        /// <summary>
        /// Control ID for Packages.
        /// </summary>
        public const string MultiPieceShipmentPackages = "Shipping_MultiPieceShipmentPackages_22745E51-F35E-4331-928A-E8DD0544399B";

        /// <summary>
        /// Control ID for LANNEVEL AddPackage.
        /// </summary>
        public const string MultiPieceShipmentAddPackage = "Shipping_MultiPieceShipmentAddPackage_CBF188A5-53C7-4D45-B48D-7D26DC525D61";

        /// <summary>
        /// Control ID for LANNEVEL Close and Print as you go.
        /// </summary>
        public const string MultiPieceShipmentClosePrintAsYouGo = "Shipping_MultiPieceShipmentClosePrintAsYouGo_FAB4843B-AD9D-4434-B558-8BA6B3DA3074";

        /// <summary>
        /// Control ID for PreAssigned Tracking Number.
        /// </summary>
        public const string MultiPieceShipmentPreAssignedTrackingNumberEnabled = "Shipping_MultiPiecePreAssignedTrackingNumber_Enabled_ABB9FA-7BDD-4A61-AF95-94C15F6";

        /// <summary>
        /// Control ID for PreAssigned Tracking Number View Edit.
        /// </summary>
        public const string MultiPieceShipmentPreAssignedTrackingNumberViewEdit = "Shipping_MultiPiecePreAssignedTrackingNumber_ViewEdit_AEAFA-7BDD-4A61-AF95-94C15F6";

        //NAFTA
        /// <summary>
        /// Control ID for Nafta Producer.
        /// </summary>
        public const string NaftaProducer = "Shipping_NaftaProducer_60B2E9AC-22AF-49BD-8915-E12924FA3FB7";

        /// <summary>
        /// Control Id for Producer Contact.
        /// </summary>
        public const string NaftaContact = "Shipping_NaftaContact_069562F4-4490-464B-94BD-742D4708FD8A";

        /// <summary>
        /// Control Id for Producer Company.
        /// </summary>
        public const string NaftaCompany = "Shipping_NaftaCompany_F865A9C3-01F7-494A-A55C-3241104C679A";

        /// <summary>
        /// Control Id for Producer Address1.
        /// </summary>
        public const string NaftaAddress1 = "Shipping_NaftaAddress1_86D02FC1-C4E7-495B-94FA-DCD626305936";

        /// <summary>
        /// Control Id for Producer Address2.
        /// </summary>
        public const string NaftaAddress2 = "Shipping_NaftaAddress2_A1DA6A7E-70BD-4372-8629-FC513F70E6C4";

        /// <summary>
        /// Control Id for Producer City.
        /// </summary>
        public const string NaftaCity = "Shipping_NaftaCity_B34C0052-2969-4AB0-BFAA-7C0EC7BD2418";

        /// <summary>
        /// Control Id for Producer Country.
        /// </summary>
        public const string NaftaCountry = "Shipping_NaftaCountry_C8CFA564-5D53-45AB-A59E-37402F71CF72";

        /// <summary>
        /// Control Id for Producer PostalCode.
        /// </summary>
        public const string NaftaPostalCode = "Shipping_NaftaPostalCode_A6A92BB7-9059-47E3-855D-58964393FD3A";

        /// <summary>
        /// Control Id for Producer State.
        /// </summary>
        public const string NaftaState = "Shipping_NaftaState_01FCBAB3-1B46-400F-AE90-415FB54B1707";

        /// <summary>
        /// Control Id for Producer TaxID.
        /// </summary>
        public const string NaftaTaxID = "Shipping_NaftaTaxID_A9DDC8D2-5F48-403C-9084-48F3E2315F5B";

        /// <summary>
        /// Control Id for Nafta Authorized Signature Company.
        /// </summary>
        public const string NaftaAuthorizedSignatureCompany = "Shipping_NaftaAuthorizedSignatureCompany_70B5AA00-4E01-400A-94B2-4F3C5D2FFE4B";

        /// <summary>
        /// Control Id for Nafta Authorized Signature Contact.
        /// </summary>
        public const string NaftaAuthorizedSignatureContact = "Shipping_NaftaAuthorizedSignatureContact_29A526E3-4AAC-4AFB-B43D-C8D33521D762";

        /// <summary>
        /// Control Id for Nafta Authorized Signature Title.
        /// </summary>
        public const string NaftaAuthorizedSignatureTitle = "Shipping_NaftaAuthorizedSignatureTitle_1AFE9C5B-A1A5-45CC-BA03-3BFE37EA6E8C";

        /// <summary>
        /// Control Id for Nafta Authorized Signature Phone.
        /// </summary>
        public const string NaftaAuthorizedSignaturePhone = "Shipping_NaftaAuthorizedSignaturePhone_CD3FF66B-9436-472A-AFDC-F9FD10663B95";

        /// <summary>
        /// Control Id for Nafta Authorized Signature Fax.
        /// </summary>
        public const string NaftaAuthorizedSignatureFax = "Shipping_NaftaAuthorizedSignatureFax_5FB57762-43A3-44F2-9D89-EA74CB724091";

        /// <summary>
        /// Control Id for Nafta Commodity Producer.
        /// </summary>
        public const string NaftaCommodityProducer = "Shipping_NaftaCommodityProducer_60B2E9AC-22AF-49BD-8915-E12924FA3FB7";

        /// <summary>
        /// Control Id for Nafta Preference Criterion.
        /// </summary>
        public const string NaftaPreferenceCriterion = "Shipping_NaftaPreferenceCriterion_60B2E9AC-22AF-49BD-8915-E12924FA3FB7";

        /// <summary>
        /// Control Id for Nafta Net Cost.
        /// </summary>
        public const string NaftaNetCost = "Shipping_NaftaNetCost_60B2E9AC-22AF-49BD-8915-E12924FA3FB7";

        /// <summary>
        /// Control Id for Nafta Net Cost Country Of Origin.
        /// </summary>
        public const string NaftaNetCostCountryOfOrigin = "Shipping_NaftaNetCostCountryOfOrigin_C8CFA564-5D53-45AB-A59E-37402F71CF72";

        /// <summary>
        /// Control Id for Nafta Clear Button.
        /// </summary>
        public const string NaftaClearButton = "Shipping_NaftaClearButton_CD3FF662A-AFDC-F9FD10663B95";

        /// <summary>
        /// Control Id for Nafta Close Button.
        /// </summary>
        public const string NaftaCloseButton = "Shipping_NaftaCloseButton_CD3FF66B-9436-472A-AFDC-F9FD10663B95";

        /// <summary>
        /// Control Id for Nafta Cancel Button.
        /// </summary>
        public const string NaftaCancelButton = "Shipping_NaftaCancelButton_5FB57762-43A3-44F2-9D89-EA74CB724091";

        //Priority Alert
        #region PriorityAlertDialog

        /// <summary>
        /// Control ID for Priority Alert Notification Description1.
        /// </summary>
        public const string PriorityAlertDescription1 = "Shipping_PriorityAlertDescription1_67B31250-1B69-4C88-92FD-989E30E02259";

        /// <summary>
        /// Control ID for Priority Alert Notification Description2.
        /// </summary>
        public const string PriorityAlertDescription2 = "Shipping_PriorityAlertDescription2_A21D1ECF-D003-4FC1-BBAD-4EF4D7FD9B3E";

        /// <summary>
        /// Control ID for Priority Alert Save.
        /// </summary>
        public const string PriorityAlertSave = "Shipping_PriorityAlertSave_19F64E00-5689-40F5-8B67-AAB181876A5A";

        /// <summary>
        /// Control ID for Priority Alert Cancel.
        /// </summary>
        public const string PriorityAlertCancel = "Shipping_PriorityAlertCancel_E00-5689-40F5-8B67-AAB181876A5A";

        /// <summary>
        /// Control ID for Priority Alert Clear.
        /// </summary>
        public const string PriorityAlertClear = "Shipping_PriorityAlertClear_4E00-5689-40F5-8B67-AAB181876A5A";
        #endregion PriorityAlertDialog


        // Email Alerts
        // Sender
        /// <summary>
        /// Control ID for Email Alerts Sender Email Address.
        /// </summary>
        public const string EmailAlertsSenderEmailAddress = "Shipping_EmailAlertsSenderEmailAddress_218446C0-36FC-4817-9763-1A5C7EEB025D";

        /// <summary>
        /// Control ID for Email Alerts Sender Language.
        /// </summary>
        public const string EmailAlertsSenderLanguage = "Shipping_EmailAlertsSenderLanguage_E5272CA0-51F6-4E5E-BD80-BB59FA11E457";

        /// <summary>
        /// Control ID for Email Alerts Sender Format.
        /// </summary>
        public const string EmailAlertsSenderEmailFormat = "Shipping_EmailAlertsSenderEmailFormat_004B2E71-2AEA-4EC1-961A-71F5FDC0D84F";

        /// <summary>
        /// Control ID for Email Alerts Sender Shipment Notification.
        /// </summary>
        public const string EmailAlertsSenderShipmentNotification = "Shipping_EmailAlertsSenderShipmentNotification_630ABF59-27E0-4070-9D45-731F21950A38";

        /// <summary>
        /// Control ID for Email Alerts Sender Tendered Notification.
        /// </summary>
        public const string EmailAlertsSenderTenderedNotification = "Shipping_EmailAlertsSenderTenderedNotification_3C3A7221-53D2-4FE9-A1DB-73D0DDDE95AF";

        /// <summary>
        /// Control ID for Email Alerts Sender Exception Notification.
        /// </summary>
        public const string EmailAlertsSenderExceptionNotification = "Shipping_EmailAlertsSenderExceptionNotification_C6E50EC8-DB2D-42AC-9260-1345E1C48363";

        /// <summary>
        /// Control ID for Email Alerts Sender Delivery Notification.
        /// </summary>
        public const string EmailAlertsSenderDeliveryNotification = "Shipping_EmailAlertsSenderDeliveryNotification_90157D03-8039-4C5C-8536-765E006AF97F";

        // Recipient
        /// <summary>
        /// Control ID for Email Alerts Recipient Email Address.
        /// </summary>
        public const string EmailAlertsRecipientEmailAddress = "Shipping_EmailAlertsRecipientEmailAddress_DE62B347-1855-4E66-86BA-48E605FF38B6";

        /// <summary>
        /// Control ID for Email Alerts Recipient Language.
        /// </summary>
        public const string EmailAlertsRecipientLanguage = "Shipping_EmailAlertsRecipientLanguage_3CCE5C1B-95DB-4370-A512-DEC562669A62";

        /// <summary>
        /// Control ID for Email Alerts Recipient Format.
        /// </summary>
        public const string EmailAlertsRecipientEmailFormat = "Shipping_EmailAlertsRecipientEmailFormat_E9A49751-AB08-4C75-94C0-4474D87BD9A2";

        /// <summary>
        /// Control ID for Email Alerts Recipient Shipment Notification.
        /// </summary>
        public const string EmailAlertsRecipientShipmentNotification = "Shipping_EmailAlertsRecipientShipmentNotification_EC057EEF-908F-4118-A18A-B833FDF866BC";

        /// <summary>
        /// Control ID for Email Alerts Recipient Tendered Notification.
        /// </summary>
        public const string EmailAlertsRecipientTenderedNotification = "Shipping_EmailAlertsRecipientTenderedNotification_813B462C-3D6F-4DB1-B19C-2DDCE981389C";

        /// <summary>
        /// Control ID for Email Alerts Recipient ExceptionNotification.
        /// </summary>
        public const string EmailAlertsRecipientExceptionNotification = "Shipping_EmailAlertsRecipientExceptionNotification_0F26BEE1-08C8-42E6-82AD-FC75AF1DD02A";

        /// <summary>
        /// Control ID for Email Alerts Recipient Delivery Notification.
        /// </summary>
        public const string EmailAlertsRecipientDeliveryNotification = "Shipping_EmailAlertsRecipientDeliveryNotification_110D9905-7F0E-47B1-89EB-91E3B6898E9B";

        // Broker
        /// <summary>
        /// Control ID for Email Alerts Broker Email Address.
        /// </summary>
        public const string EmailAlertsBrokerEmailAddress = "Shipping_EmailAlertsBrokerEmailAddress_27904780-D94B-43EE-93AC-EB08B752E313";

        /// <summary>
        /// Control ID for Email Alerts Broker Language.
        /// </summary>
        public const string EmailAlertsBrokerLanguage = "Shipping_EmailAlertsBrokerLanguage_5949AC6F-DA8B-438D-B754-04AE36C16B89";


        /// <summary>
        /// Control ID for Email Alerts Broker Email Format.
        /// </summary>
        public const string EmailAlertsBrokerEmailFormat = "Shipping_EmailAlertsBrokerEmailFormat_80312603-4C4E-461B-A339-551B35EED8F0";

        /// <summary>
        /// Control ID for Email Alerts Broker Shipment Notification.
        /// </summary>
        public const string EmailAlertsBrokerShipmentNotification = "Shipping_EmailAlertsBrokerShipmentNotification_B6CAD954-999D-4246-B53F-3A30D65A6DA8";

        /// <summary>
        /// Control ID for Email Alerts Broker Tendered Notification.
        /// </summary>
        public const string EmailAlertsBrokerTenderedNotification = "Shipping_EmailAlertsBrokerTenderedNotification_C6ECDF4F-96D5-4DBD-BD7B-3C86F174AF46";

        /// <summary>
        /// Control ID for Email Alerts Broker Exception Notification.
        /// </summary>
        public const string EmailAlertsBrokerExceptionNotification = "Shipping_EmailAlertsBrokerExceptionNotification_826576CA-AA77-4A8A-84E8-6E31FD73B2DF";

        /// <summary>
        /// Control ID for Email Alerts Broker Delivery Notification.
        /// </summary>
        public const string EmailAlertsBrokerDeliveryNotification = "Shipping_EmailAlertsBrokerDeliveryNotification_C94A603A-BD62-4162-9E27-3527C7332218";

        // OTHER
        /// <summary>
        /// Control ID for Email Alerts Other 1Email Address.
        /// </summary>
        public const string EmailAlertsOther1EmailAddress = "Shipping_EmailAlertsOther1EmailAddress_DA87A019-1460-4124-B08E-4DECE60D0CC3";

        /// <summary>
        /// Control ID for Email Alerts Other 1 Language.
        /// </summary>
        public const string EmailAlertsOther1Language = "Shipping_EmailAlertsOther1Language_AB275203-AD29-49A3-B3FB-168D190C20A5";

        /// <summary>
        /// Control ID for Email Alerts Other 1 Email Format.
        /// </summary>
        public const string EmailAlertsOther1EmailFormat = "Shipping_EmailAlertsOther1EmailFormat_9D84D0B5-CD0B-4450-9491-6D2AE7C632A5";


        /// <summary>
        /// Control ID for Email Alerts Other 1 Shipment Notification.
        /// </summary>
        public const string EmailAlertsOther1ShipmentNotification = "Shipping_EmailAlertsOther1ShipmentNotification_A4F51FD4-CA29-4D4E-80EE-376E3C6486B6";

        /// <summary>
        /// Control ID for Email Alerts Other 1 Tendered Notification.
        /// </summary>
        public const string EmailAlertsOther1TenderedNotification = "Shipping_EmailAlertsOther1TenderedNotification_59428360-C866-4A56-9300-FBD0B217055E";

        /// <summary>
        /// Control ID for Email Alerts Other 1 Exception Notification.
        /// </summary>
        public const string EmailAlertsOther1ExceptionNotification = "Shipping_EmailAlertsOther1ExceptionNotification_53C427EE-E4F0-4381-BA18-1E4495BDD2E1";

        /// <summary>
        /// Control ID for Email Alerts Other 1 Delivery Notification.
        /// </summary>
        public const string EmailAlertsOther1DeliveryNotification = "Shipping_EmailAlertsOther1DeliveryNotification_B5AA2400-E043-4821-99D5-025D6E2F0138";

        /// <summary>
        /// Control ID for Email Alerts Other 2 Email Address.
        /// </summary>
        public const string EmailAlertsOther2EmailAddress = "Shipping_EmailAlertsOther2EmailAddress_3F1C0584-060F-436F-8D9B-309FA8AC29A0";

        /// <summary>
        /// Control ID for Email Alerts Other 2 Language.
        /// </summary>
        public const string EmailAlertsOther2Language = "Shipping_EmailAlertsOther2Language_BB6EE5E5-8BD2-41CF-A2D7-17EA41C73FBE";

        /// <summary>
        /// Control ID for Email Alerts Other 2 Email Format.
        /// </summary>
        public const string EmailAlertsOther2EmailFormat = "Shipping_EmailAlertsOther2EmailFormat_F8999832-F963-48A1-A584-5F1A8131F1B8";

        /// <summary>
        /// Control ID for Email Alerts Other 2 Shipment Notification.
        /// </summary>
        public const string EmailAlertsOther2ShipmentNotification = "Shipping_EmailAlertsOther2ShipmentNotification_BA236103-CA49-4459-82D7-6A1240B88A88";

        /// <summary>
        /// Control ID for Email Alerts Other 2 Tendered Notification.
        /// </summary>
        public const string EmailAlertsOther2TenderedNotification = "Shipping_EmailAlertsOther2TenderedNotification_876B8FBC-5C29-48B9-AA8B-C55BC0066A28";

        /// <summary>
        /// Control ID for Email Alerts Other 2 Exception Notification.
        /// </summary>
        public const string EmailAlertsOther2ExceptionNotification = "Shipping_EmailAlertsOther2ExceptionNotification_244EA61D-56AD-409C-94AC-2FCCFB45BB0D";

        /// <summary>
        /// Control ID for Email Alerts Other 2 Delivery Notification.
        /// </summary>
        public const string EmailAlertsOther2DeliveryNotification = "Shipping_EmailAlertsOther2DeliveryNotification_C59F3EA0-FA52-4FB5-9965-5185C32D3C7F";

        /// <summary>
        /// Control ID for Email Alerts Other 3 Email Address.
        /// </summary>
        public const string EmailAlertsOther3EmailAddress = "Shipping_EmailAlertsOther3EmailAddress_3F1C0584-060F-436F-8D9B-309FA8AC29A0";

        /// <summary>
        /// Control ID for Email Alerts Other 3 Language.
        /// </summary>
        public const string EmailAlertsOther3Language = "Shipping_EmailAlertsOther3Language_BB6EE5E5-8BD2-41CF-A2D7-17EA41C73FBE";

        /// <summary>
        /// Control ID for Email Alerts Other 3 Email Format.
        /// </summary>
        public const string EmailAlertsOther3EmailFormat = "Shipping_EmailAlertsOther3EmailFormat_F8999832-F963-48A1-A584-5F1A8131F1B8";

        /// <summary>
        /// Control ID for Email Alerts Other 3 Shipment Notification.
        /// </summary>
        public const string EmailAlertsOther3ShipmentNotification = "Shipping_EmailAlertsOther3ShipmentNotification_BA236103-CA49-4459-82D7-6A1240B88A88";

        /// <summary>
        /// Control ID for Email Alerts Other 3 Tendered Notification.
        /// </summary>
        public const string EmailAlertsOther3TenderedNotification = "Shipping_EmailAlertsOther3TenderedNotification_876B8FBC-5C29-48B9-AA8B-C55BC0066A28";

        /// <summary>
        /// Control ID for Email Alerts Other 3 Exception Notification.
        /// </summary>
        public const string EmailAlertsOther3ExceptionNotification = "Shipping_EmailAlertsOther3ExceptionNotification_244EA61D-56AD-409C-94AC-2FCCFB45BB0D";

        /// <summary>
        /// Control ID for Email Alerts Other 3 Delivery Notification.
        /// </summary>
        public const string EmailAlertsOther3DeliveryNotification = "Shipping_EmailAlertsOther3DeliveryNotification_C59F3EA0-FA52-4FB5-9965-5185C32D3C7F";

        /// <summary>
        /// Control ID for Email Alerts Personal Message.
        /// </summary>
        public const string EmailAlertsPersonalMessage = "Shipping_EmailAlertsPersonalMessage_302384BD-0243-4BE1-AEDB-A2A57F9DE1E8";

        /// <summary>
        /// Control ID for Email Alerts Close Button.
        /// </summary>
        public const string EmailAlertsCloseButton = "Shipping_EmailAlertsCloseButton_962EC7D0-56CD-4632-A1CD-CBCD26501AC6";

        //Tracking screen

        /// <summary>
        /// Control ID for TrackingScreen Tracking Number.
        /// </summary>
        public const string TrackingScreenTrackingNumber = "Shipping_TrackingScreenTrackingNumber_DF86477B-DEE8-45AF-8DC5-42D7D148924E";

        /// <summary>
        /// Control ID for TrackingScreen Find Button.
        /// </summary>
        public const string TrackingScreenFindButton = "Shipping_TrackingScreenFindButton_1308D579-F24F-42B9-B51F-DEC9F3094F82";

        /// <summary>
        /// Control ID for TrackingScreen Cancel Button.
        /// </summary>
        public const string TrackingScreenCancelButton = "Shipping_TrackingScreenCancelButton_5AE049FB-12A9-4D4F-B5B0-C3110EDC4C60";
    }
}
