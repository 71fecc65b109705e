/*
 * Holds one flat set of public string constants that name the fields, tabs, dialog controls and
 * buttons of the shipping screens. The class has no methods and no state, so any code that reads
 * or writes a field refers to it through one of these names rather than typing the literal. The
 * values mostly follow prefix patterns: "<Tab>_Tab_" for tab property areas, "Shipping_" for
 * shipment and dialog fields, "Returns_" for return shipments, and a few others such as "Freight_"
 * and "Shipment_". Because every member is const, the compiler copies each value into every
 * assembly that uses it, so changing a value takes effect only after those callers are rebuilt.
 * Values are case-sensitive literals, and a few constants share the same value.
 */
namespace PriraVik.Desktop.Shipping.Integration
{
    /// <summary>
    /// Contains all the field names within the PriraVik.Desktop.Shipping.Integration
    /// project.
    /// </summary>
    public static class FieldNames
    {
        #region Fields that appear in the Properties area of a Tab

        /// <summary>
        /// The eight MainGrid keys, one per tab (Ship, Commodities, Documents, Customs, LTL,
        /// Returns, Shipping List, Batch), follow "&lt;Tab&gt;_Tab_Main_Grid" with no "Shipping_"
        /// prefix. That keeps them apart from the tab keys such as ShipTab or LTLTab further down,
        /// which are different strings.
        /// </summary>
        public const string ShipTabMainGrid                = "Ship_Tab_Main_Grid";
        public const string CommoditiesTabMainGrid         = "Commodities_Tab_Main_Grid";
        public const string DocumentsTabMainGrid           = "Documents_Tab_Main_Grid";
        public const string CustomsTabMainGrid             = "Customs_Tab_Main_Grid";
        public const string LTLTabMainGrid                 = "LTL_Tab_Main_Grid";
        public const string ReturnsTabMainGrid             = "Returns_Tab_Main_Grid";
        public const string ShippingListTabMainGrid        = "Shipping_List_Tab_Main_Grid";
        public const string BatchTabMainGrid               = "Batch_Tab_Main_Grid";
        /// <summary>
        /// There are five Ship tab area keys, each "Ship_Tab_" plus the area's words joined by
        /// underscores. Their values use underscores between every word, whereas the matching
        /// shipment fields later in the class use "Shipping_Shipment_" with camel-case words.
        /// </summary>
        public const string ShipTabRecipientInformation    = "Ship_Tab_Recipient_Information";
        public const string ShipTabSenderReturnAddress     = "Ship_Tab_Sender_Return_Address";
        public const string ShipTabPackageShipmentInformation = "Ship_Tab_Package_Shipment_Information";
        public const string ShipTabReferenceInformation    = "Ship_Tab_Reference_Information";
        public const string ShipTabSpecialServices         = "Ship_Tab_Special_Services";

        /// <summary>
        /// The Commodities tab has only this one area key besides its main grid.
        /// </summary>
        public const string CommoditiesTabIntlCommodities  = "Commodities_Tab_Intl_Commodities";

        /// <summary>
        /// There are five Customs tab area keys. CustomsTabAESEEIInformation keeps both acronyms as
        /// separate segments in its value ("AES_EEI"), so it has to be matched by the exact
        /// literal, not rebuilt from the constant name.
        /// </summary>
        public const string CustomsTabCommercialInvoice    = "Customs_Tab_Commercial_Invoice";
        public const string CustomsTabAESEEIInformation    = "Customs_Tab_AES_EEI_Information";
        public const string CustomsTabElectronicTradeDocuments  = "Customs_Tab_Electronic_Trade_Documents";
        public const string CustomsTabDocumentsToPrint          = "Customs_Tab_Documents_To_Print";
        public const string CustomsTabCanadianExportFields      = "Customs_Tab_Canadian_Export_Fields";

        /// <summary>
        /// There are seven LTL tab area keys, all starting "LTL_Tab_". They are distinct from the
        /// LTL dialog field keys in the region below, which start "Shipping_" and mostly end in
        /// "_LTL".
        /// </summary>
        public const string LTLTabConsigneeInformation   = "LTL_Tab_Consignee_Information";
        public const string LTLTabSenderPaymentDetails   = "LTL_Tab_Sender_Payment_Details";
        public const string LTLTabShipmentDetails        = "LTL_Tab_Shipment_Details";
        public const string LTLTabAddEditLineItems       = "LTL_Tab_Add_Edit_Line_Items";
        public const string LTLTabBillOfLadingGrid       = "LTL_Tab_Bill_Of_Lading_Grid";
        public const string LTLTabSpecialServices        = "LTL_Tab_Special_Services";
        public const string LTLTabCreatePriraVikFreightPickup= "LTL_Tab_Create_PriraVik_Freight_Pickup";
        /// <summary>
        /// There are five Returns tab area keys, paralleling the Ship tab's recipient, sender,
        /// package, reference and special services areas, with the same "&lt;Tab&gt;_Tab_" value
        /// pattern.
        /// </summary>
        public const string ReturnsTabSenderInformation    = "Returns_Tab_Sender_Information";
        public const string ReturnsTabReferenceInformation = "Returns_Tab_Reference_Information";
        public const string ReturnsTabRecipientInformation = "Returns_Tab_Recipient_Information";
        public const string ReturnsTabPackageShipmentInformation = "Returns_Tab_Package_Shipment_Information";
        public const string ReturnsTabSpecialServices      = "Returns_Tab_Special_Services";

        /// <summary>
        /// The Batch tab keys name two buttons and a failures area. The hold-shipments key that
        /// follows belongs to the Shipping List tab, and its value keeps that tab's three-word
        /// "Shipping_List_Tab_" prefix.
        /// </summary>
        public const string BatchTabRunButton              = "Batch_Tab_Run_Button";
        public const string BatchTabProfilesButton         = "Batch_Tab_Profiles_Button";
        public const string BatchTabFailures               = "Batch_Tab_Failures";
        public const string ShippingListTabHoldShipments   = "Shipping_List_Tab_Hold_Shipments";


        /// <summary>
        /// These three keys carry no tab prefix at all. BatchTab's value, "Batch_Tab", is a prefix
        /// of every Batch tab area value, so a caller that tests with StartsWith rather than
        /// equality would match those keys too.
        /// </summary>
        public const string RepeatButton                   = "Repeat_Button";
        
        public const string BatchTab                       = "Batch_Tab";
        public const string ExportButton                   = "Export_Button";

        /// <summary>
        /// Although it sits among the tab property keys, this is a recipient field. Unlike the
        /// recipient keys in the LTL dialog region, its value has no "Shipping_" prefix, so the two
        /// groups cannot be told apart or found by one shared prefix.
        /// </summary>
        public const string RecipientCountryLTL             = "Recipient_Country_LTL";
        /// <summary>
        /// The FIMS keys keep the acronym in upper case inside the value.
        /// FIMS_DeclarationDescription is the only constant in this group whose name contains an
        /// underscore, and its value matches its name character for character.
        /// </summary>
        public const string FIMSAWB                = "FIMS_AWB";
        public const string FIMSDeclaration        = "FIMS_Declaration";
        public const string FIMS_DeclarationDescription = "FIMS_DeclarationDescription";
        /// <summary>
        /// These are Canadian export and customs statement keys. B13AFilingOption's value is
        /// "B13_Filing_Option", which drops the trailing letter of the name, so a search for the
        /// name's spelling in stored data finds nothing.
        /// </summary>
        public const string B13AFilingOption       = "B13_Filing_Option";
        public const string ExportStatementData    = "Export_Statment_Data";
        public const string CanadianExportPermit   = "Canadian_Export_Permit";
        /// <summary>
        /// These international return keys are distinct from InternationalReturnsLanguageCode and
        /// the other "Returns_" customs keys in the shipment region, even though the names overlap.
        /// </summary>
        public const string InternationalReturnType= "International_Return_Type";
        public const string InternationalReturnsLanguage = "International_Returns_Language";
        public const string CustomsReasonDescription = "Customs_Reason_Description";
        /// <summary>
        /// The Priority Alert flag keys here are separate from the PriorityAlert profile option key
        /// and from the Priority Alert dialog keys. Each of them is a distinct string.
        /// </summary>
        public const string MultiPieceShipmentPriorityAlert = "MultiPiece_Shipment_Priority_Alert";
        public const string PriorityAlertPlusFlag           = "Priority_Alert_Plus_Flag";
        /// <summary>
        /// There are eight Open Ship edit keys: tracking number, weight, the three dimensions,
        /// dimension units, the dimension database drop-down and a confirm action. They mirror the
        /// Ship tab's Length, Width, Height, DimensionUnits and DimensionDatabaseDropDown keys but
        /// use the "Open_Ship_Edit_" prefix, so the two sets never collide.
        /// </summary>
        public const string OpenShipEditTrackingNumber      = "Open_Ship_Edit_Tracking_Number";
        public const string OpenShipEditWeight              = "Open_Ship_Edit_Weight";
        public const string OpenShipEditHeight              = "Open_Ship_Edit_Height";
        public const string OpenShipEditWidth               = "Open_Ship_Edit_Width";
        public const string OpenShipEditLength              = "Open_Ship_Edit_Length";
        public const string OpenShipEditDimensionUnits      = "Open_Ship_Edit_Dimension_Units";
        public const string OpenShipEditDimensionDatabaseDropDown = "Open_Ship_Edit_Dimension_Database_DropDown";
        public const string OpenShipEditConfirmShipment     = "Open_Ship_Edit_Confirm_Shipment";
        #endregion

        #region LTL Dialog Fields
        /// <summary>
        /// In this region the lookup and recipient keys use "Shipping_" as a prefix and "_LTL" as a
        /// suffix. Their non-LTL counterparts, such as AddressBookLookup and
        /// HoldFileLookupComboBox, are separate strings, so LTL screens and standard shipment
        /// screens never share a key.
        /// </summary>
        public const string AddressBookLookupLTL = "Shipping_Address_Book_Lookup_LTL";
        public const string HoldFileLookupComboBoxLTL = "Shipping_Hold_File_Lookup_LTL";
        public const string IntegrationIDLTL = "Shipping_IntegrationID_LTL";
        public const string AddressBookLookupButtonLTL = "Shipping_Address_Book_Lookup_Button_LTL";
        public const string HoldFileLookupButtonLTL = "Shipping_Hold_File_Lookup_Button_LTL";
        /// <summary>
        /// The recipient fields for the LTL dialog do not include a country key here; the LTL
        /// recipient country is RecipientCountryLTL in the tab region, with a different prefix.
        /// </summary>
        public const string RecipientContactNameLTL = "Shipping_Recipient_Contact_Name_LTL";
        public const string RecipientCompanyLTL = "Shipping_Recipient_Company_Name_LTL";
        public const string RecipientAddress1LTL = "Shipping_Recipient_Address1_LTL";
        public const string RecipientAddress2LTL = "Shipping_Recipient_Address2_LTL";
        public const string RecipientPostalCodeLTL = "Shipping_Recipient_PostalCode_LTL";
        public const string RecipientStateLTL = "Shipping_Recipient_State_LTL";
        /// <summary>
        /// City has two keys, a text box and a combo box. The same split appears for standard
        /// shipments (RecipientCityTextBox and RecipientCityComboBox) and for returns
        /// (SenderCityReturnsTextBox and SenderCityReturnsComboBox).
        /// </summary>
        public const string RecipientCityLTLTextBox = "Shipping_Recipient_City_LTL_TextBox";
        public const string RecipientCityLTLComboBox = "Shipping_Recipient_City_LTL_ComboBox";
        public const string RecipientTelephoneLTL = "Shipping_Recipient_Telephone_LTL";
        public const string AddressVerificationButtonLTL = "Shipping_Address_Verification_Button_LTL";
        public const string RecipientResidentialLTL = "Shipping_Recipient_Residential_LTL";

        /// <summary>
        /// Both check boxes keep the "_LTL" suffix, and neither matches HoldFileEnabledCheckBox or
        /// AddToAddressBookCheckBox, the shipment-screen equivalents.
        /// </summary>
        public const string HoldFileEnabledCheckBoxLTL = "Shipping_HoldFile_Enabled_CheckBox_LTL";
        public const string AddToAddressBookCheckBoxLTL = "Shipping_Add_To_AddressBook_CheckBox_LTL";

        /// <summary>
        /// Declared value has three LTL keys: the amount, its currency here, and
        /// DeclaredValueLTLUnits further down. They are separate strings, so setting one does not
        /// address the others.
        /// </summary>
        public const string ServiceTypeLTL = "Shipping_ServiceType_LTL";
        public const string DeclaredValueLTL = "Shipping_Declared_Value_LTL";
        public const string DeclaredValueCurrencyLTL = "Shipping_Declared_Value_Currency_LTL";
        /// <summary>
        /// Goods new, goods used and excess liability switch the word order to "Shipping_LTL_" as a
        /// prefix with no "_LTL" suffix. A search by suffix misses them, and the same is true for
        /// most keys from here to the end of the region.
        /// </summary>
        public const string LTLGoodsNew = "Shipping_LTL_Goods_New";
        public const string LTLGoodsUsed = "Shipping_LTL_Goods_Used";
        public const string LTLExcessLiability = "Shipping_LTL_Excess_Liability";
        /// <summary>
        /// The two line-item keys insert an extra segment before "LTL" in their values. A prefix
        /// search for "Shipping_LTL_Line_Item" finds the handling-units and NMFC keys but not these
        /// two.
        /// </summary>
        public const string LTLLineItemID = "Shipping_Feight_LTL_Line_Item_ID";
        public const string LTLLineItemDescription = "Shipping_Freight_LTL_Line_Item_Description";
        /// <summary>
        /// Package weight type and package type go back to the "_LTL" suffix form, while handling
        /// units and the NMFC class and item number use the "Shipping_LTL_" prefix form. Callers
        /// need each literal as written.
        /// </summary>
        public const string PackageWeightTypeLTL = "Shipping_Package_Weight_Type_LTL";
        public const string PackageTypeLTL = "Shipping_Package_Type_LTL";
        public const string LTLLineItemHandlingUnits = "Shipping_LTL_Line_Item_Handling_Units";
        public const string NumberOfPackagesLTL = "Shipping_Number_Of_Packages_LTL";
        public const string LTLLineItemNMFCClass = "Shipping_LTL_Line_Item_NMFCClass";
        public const string LTLLineItemNMFCItemNumber = "Shipping_LTL_Line_Item_NMFC_Item_Number";

        /// <summary>
        /// These are the LTL volume and dimension keys. Length, height and width are listed in that
        /// order here, while the shipment screen lists Length, Width, Height. Only the values
        /// matter, and each differs from its shipment counterpart because of the "_LTL" suffix.
        /// </summary>
        public const string LTLVolumeTypes = "Shipping_LTL_Volume_Types";
        public const string LengthLTL = "Shipping_Length_LTL";
        public const string HeightLTL = "Shipping_Height_LTL";
        public const string WidthLTL = "Shipping_Width_LTL";
        public const string DimensionUnitsLTL = "Shipping_Dimension_Units_LTL";
        public const string DimensionDatabaseDropDownLTL = "Shipping_Dimension_Database_DropDown_LTL";
        /// <summary>
        /// PONumberLTL is the only reference-style key in the LTL dialog. The shipment and returns
        /// screens also have reference, invoice number and department keys.
        /// </summary>
        public const string PONumberLTL = "Shipping_PONumber_LTL";

        /// <summary>
        /// The add-line-item button is followed by the LTL special service keys, which run from
        /// call-before-delivery through the custom delivery hyperlink. Every one of them starts
        /// "Shipping_LTL_".
        /// </summary>
        public const string AddLTLLineItemButton = "Shipping_Add_LTL_Line_Item_Button";
        public const string LTLCallBeforeDelivery = "Shipping_LTL_Call_Before_Delivery";
        public const string LTLFreezableProtection = "Shipping_LTL_Freezable_Protection";
        public const string LTLLimitedAccessPickup = "Shipping_LTL_Limited_Access_Pickup";
        public const string LTLLimitedAccessDelivery = "Shipping_LTL_Limited_Access_Delivery";
        public const string LTLGuaranteedPlus = "Shipping_LTL_Guaranteed_Plus";
        public const string LTLPoison = "Shipping_LTL_Poison";
        public const string LTLFood = "Shipping_LTL_Food";
        public const string LTLSingleShipment = "Shipping_LTL_Single_Shipment";
        public const string LTLDoNotStackPallets = "Shipping_LTL_Do_Not_Stack_Pallets";
        public const string LTLDoNotBreakDownPallet = "Shipping_LTL_Do_Not_Break_Down_Pallet";
        public const string LTLTopLoadOnly = "Shipping_LTL_Top_Load_Only";
        public const string LTLOversizeExtremeLength = "Shipping_LTL_Oversize_Extreme_Length";
        public const string LTLOverLength = "Shipping_LTL_OverLength";
        /// <summary>
        /// The inside pickup and inside delivery keys here differ from FreightInsidePickup and
        /// FreightInsideDelivery, which use the "Freight_" prefix. A field set through one pair is
        /// not addressed by the other.
        /// </summary>
        public const string LTLInsidePickup = "Shipping_LTL_Inside_Pickup";
        public const string LTLLiftgateAtPickup = "Shipping_LTL_Liftgate_At_Pickup";
        public const string LTLInsideDelivery = "Shipping_LTL_Inside_Delivery";
        public const string LTLLiftgateAtDelivery = "Shipping_LTL_Liftgate_At_Delivery";
        /// <summary>
        /// LTLCOD names the COD special service flag. The COD fee payor and the COD dialog fields
        /// each have their own keys: LTLCODFeePayor, and the "Shipping_COD" keys in the COD region.
        /// </summary>
        public const string LTLCOD = "Shipping_LTL_COD";
        /// <summary>
        /// Custom delivery has a flag key and a hyperlink key. The dialog behind them is keyed by
        /// the LTLCustomDelivery* constants below, including its own save, cancel and clear
        /// buttons.
        /// </summary>
        public const string LTLCustomDelivery = "Shipping_LTL_Custom_Delivery";
        public const string LTLCustomDeliveryHyperlink = "Shipping_LTL_Custom_Delivery_Hyperlink";

        /// <summary>
        /// This is distinct from DeliveryInstructions, the shipment-screen key, which has no "_LTL"
        /// suffix.
        /// </summary>
        public const string DeliveryInstructionsLTL = "Shipping_Delivery_Instructions_LTL";

        /// <summary>
        /// The email documents feature uses three separate keys: this button, LTLEmailDocuments and
        /// LTLEmailDocumentsHyperlink. The dialog behind them is the block of flag, address and
        /// button keys below.
        /// </summary>
        public const string LTLEmailDocumentsButton = "Shipping_LTL_Email_Documents_Button";

        /// <summary>
        /// The custom delivery dialog has a type, a time, a start date, an end date and an
        /// on/before/after date, followed by its save, cancel and clear buttons. Each is its own
        /// key with the "Shipping_LTL_Custom_Delivery_" prefix.
        /// </summary>
        public const string LTLCustomDeliveryType = "Shipping_LTL_Custom_Delivery_Type";
        public const string LTLCustomDeliveryTime = "Shipping_LTL_Custom_Delivery_Time";
        public const string LTLCustomDeliveryStartDate = "Shipping_LTL_Custom_Delivery_Start_Date";
        public const string LTLCustomDeliveryEndDate = "Shipping_LTL_Custom_Delivery_End_Date";
        public const string LTLCustomDeliveryOnBeforeAfterDate = "Shipping_LTL_Custom_Delivery_OnBeforeAfter_Date";
        public const string LTLCustomDeliverySaveButton = "Shipping_LTL_Custom_Delivery_Save_Button";
        public const string LTLCustomDeliveryCancelButton = "Shipping_LTL_Custom_Delivery_Cancel_Button";
        public const string LTLCustomDeliveryClearButton = "Shipping_LTL_Custom_Delivery_Clear_Button";

        /// <summary>
        /// The COD fee payor is kept apart from the shipment COD dialog keys in the COD region.
        /// </summary>
        public const string LTLCODFeePayor = "Shipping_LTL_COD_Fee_Payor";

        /// <summary>
        /// The five document-email flags are paired by party name with the five address keys below:
        /// Sender, Recipient, Broker, ThirdParty and Other. The flags and the addresses are listed
        /// in different party orders, so pair them by name, not by position.
        /// </summary>
        public const string LTLEmailDocumentsFlagsSender = "Shipping_LTL_Email_Documents_Flags_Sender";
        public const string LTLEmailDocumentsFlagsRecipient = "Shipping_LTL_Email_Documents_Flags_Recipient";
        public const string LTLEmailDocumentsFlagsBroker = "Shipping_LTL_Email_Documents_Flags_Broker";
        public const string LTLEmailDocumentsFlagsThirdParty = "Shipping_LTL_Email_Documents_Flags_ThirdParty";
        public const string LTLEmailDocumentsFlagsOther = "Shipping_LTL_Email_Documents_Flags_Other";

        public const string LTLEmailDocumentsSenderEmail = "Shipping_LTL_Email_Documents_Sender_Email";
        public const string LTLEmailDocumentsRecipientEmail = "Shipping_LTL_Email_Documents_Recipent_Email";
        public const string LTLEmailDocumentsThirdPartyEmail = "Shipping_LTL_Email_Documents_ThirdParty_Email";
        public const string LTLEmailDocumentsBrokerEmail = "Shipping_LTL_Email_Documents_Broker_Email";
        public const string LTLEmailDocumentsOtherEmail = "Shipping_LTL_Email_Documents_Other_Email";

        /// <summary>
        /// These are the save, clear and cancel buttons for the document-email dialog. The other
        /// LTL dialogs have their own button keys, for example LTLAddressLabelSaveButton and
        /// LTLBillingSaveButton, so a button key is tied to exactly one dialog.
        /// </summary>
        public const string LTLEmailDocumentsSaveButton = "Shipping_LTL_Email_Documents_Save_Button";
        public const string LTLEmailDocumentsClearButton = "Shipping_LTL_Email_Documents_Clear_Button";
        public const string LTLEmailDocumentsCancelButton = "Shipping_LTL_Email_Documents_Cancel_Button";

        /// <summary>
        /// Together with the button key above, the document-email feature has three keys:
        /// LTLEmailDocuments, LTLEmailDocumentsHyperlink and LTLEmailDocumentsButton.
        /// </summary>
        public const string LTLEmailDocuments = "Shipping_LTL_Email_Documents";
        public const string LTLEmailDocumentsHyperlink = "Shipping_LTL_Email_Documents_Hyperlink";
        /// <summary>
        /// The address label feature has this key, its hyperlink, a file path and a copy count,
        /// plus the save, clear and cancel buttons further down.
        /// </summary>
        public const string LTLAddressLabel = "Shipping_LT_LAddress_Label";
        public const string LTLAddressLabelHyperlink = "Shipping_LTL_Address_Label_Hyperlink";

        /// <summary>
        /// LTLTab's value is "Shipping_LTL_Tab", which is not the same string as the "LTL_Tab_..."
        /// area keys or LTLTabMainGrid at the top of the class.
        /// </summary>
        public const string LTLTab = "Shipping_LTL_Tab";
        /// <summary>
        /// Payment type and payor role are the LTL payment keys. The shipment screen's payment keys
        /// are PaymentType and AccountNumber, which are different strings.
        /// </summary>
        public const string LTLPaymentType = "Shipping_LTL_Payment_Type";
        public const string LTLPayorRole = "Shipping_LTL_Payor_Role";

        /// <summary>
        /// There are three document-choice keys for the email dialog: the bill of lading, the
        /// freight label and customs documents.
        /// </summary>
        public const string LTLDocumentsToEmailBOL = "Shipping_LTL_Documents_To_Email_BOL";
        public const string LTLDocumentsToEmailFreightLabel = "Shipping_LTL_Documents_To_Email_FreightLabel";
        public const string LTLDocumentsToEmailCustomsDocuments = "Shipping_LTL_Documents_To_Email_CustomsDocuments";
        /// <summary>
        /// The address label copy count and the bill of lading copy count are separate keys, so
        /// each document's number of copies is addressed on its own.
        /// </summary>
        public const string LTLAddressLabelFilePath = "Shipping_LTL_Address_Label_File_Path";
        public const string LTLAddressLabelNUmberOfCopies = "Shipping_LTL_Address_Label_NUmber_Of_Copies";

        public const string LTLBOLNumberOfCopies = "Shipping_LTL_BOL_Number_Of_Copies";

        public const string LTLAddressLabelSaveButton = "Shipping_LTL_Address_Label_Save_Button";
        public const string LTLAddressLabelClearButton = "Shipping_LTL_Address_Label_Clear_Button";
        public const string LTLAddressLabelCancelButton = "Shipping_LTL_Address_Label_Cancel_Button";

        /// <summary>
        /// The bill of lading type key is separate from LTLBOLNumber and LTLBOLNumberOfCopies.
        /// </summary>
        public const string LTLBOLType = "Shipping_LTL_BOL_Type";

        /// <summary>
        /// This is the units counterpart to DeclaredValueLTL and DeclaredValueCurrencyLTL.
        /// </summary>
        public const string DeclaredValueLTLUnits = "Shipping_Declared_Value_LTL_Units";

        /// <summary>
        /// Email alerts, terms and conditions, the two numbered shipper number keys and the bill of
        /// lading number are the remaining LTL shipment-level keys before the billing dialog.
        /// </summary>
        public const string LTLEmailAlerts =         "Shipping_LTL_Email_Alerts";
        public const string LTLTermsAndConditions =  "Shipping_LTL_Terms_And_Conditions";
        public const string LTLShipperNumber1 =      "Shipping_LTL_Shipper_Number1";
        public const string LTLShipperNumber2 =      "Shipping_LTL_Shipper_Number2";
        public const string LTLBOLNumber    =        "Shipping_LTL_BOL_Number";

        /// <summary>
        /// The billing dialog has eleven data keys, from contact name to save-address, each
        /// starting "Shipping_LTL_Billing_". Unlike the LTL recipient keys, they include a country
        /// key of their own.
        /// </summary>
        public const string LTLBillingContactName =  "Shipping_LTL_Billing_Contact_Name";
        public const string LTLBillingCompanyName =  "Shipping_LTL_Billing_Company_Name";
        public const string LTLBillingAddress1 =     "Shipping_LTL_Billing_Address1";
        public const string LTLBillingAddress2 =     "Shipping_LTL_Billing_Address2";
        public const string LTLBillingCity =         "Shipping_LTL_Billing_City";
        public const string LTLBillingState =        "Shipping_LTL_Billing_State";
        public const string LTLBillingPostalCode =   "Shipping_LTL_Billing_PostalCode";
        public const string LTLBillingCountry =      "Shipping_LTL_Billing_Country";
        public const string LTLBillingPhoneNumber =  "Shipping_LTL_Billing_Phone_Number";
        public const string LTLBillingAccountNumber ="Shipping_LTL_Billing_Account_Number";
        public const string LTLBillingSaveAddress =  "Shipping_LTL_Billing_Save_Address";

        /// <summary>
        /// These are the billing dialog's save, clear and cancel buttons. The address button and
        /// address ID that follow use the same "Shipping_LTL_Billing_" prefix but are not dialog
        /// buttons in the save/clear/cancel sense.
        /// </summary>
        public const string LTLBillingSaveButton = "Shipping_LTL_Billing_Save_Button";
        public const string LTLBillingClearButton = "Shipping_LTL_Billing_Clear_Button";
        public const string LTLBillingCancelButton = "Shipping_LTL_Billing_Cancel_Button";
        public const string LTLBillingAddressButton = "Shipping_LTL_Billing_Address_Button";
        public const string LTLBillingAddressID = "Shipping_LTL_Billing_Address_ID";
        /// <summary>
        /// The LTL hazardous materials flag is distinct from HazardousMaterials and the HazMat
        /// dialog keys used for standard shipments.
        /// </summary>
        public const string LTLHazMat = "Shipping_LTL_HazMat";
        /// <summary>
        /// The pickup keys from here to the end of the region drop the underscore after "LTL"
        /// ("Shipping_LTLPickupDate"). A prefix search for "Shipping_LTL_" does not find them.
        /// </summary>
        public const string LTLPickupDate = "Shipping_LTLPickupDate";
        /// <summary>
        /// The ready time is split across three keys: hour, minute and meridiem. The
        /// latest-available time below uses the same split, so setting a full time means writing
        /// all three keys of one set.
        /// </summary>
        public const string LTLReadyTimeHour = "Shipping_LTLReadyTimeHour";
        public const string LTLReadyTimeMinute = "Shipping_LTLReadyTimeMinute";

        public const string LTLReadyTimeMeridiem = "Shipping_LTLReadyTimeMeridiem";

        public const string LTLLatestTimeAvailableHour = "Shipping_LTLLatestTimeAvailableHour";
        public const string LTLLatestTimeAvailableMinute = "Shipping_LTLLatestTimeAvailableMinute";
        public const string LTLLatestTimeAvailableMeridiem = "Shipping_LTLLatestTimeAvailableMeridiem";
        /// <summary>
        /// The pickup contact name, phone, email and remarks complete the pickup request fields and
        /// share the underscore-free "Shipping_LTL" form.
        /// </summary>
        public const string LTLPickupContactName = "Shipping_LTLPickupContactName";
        public const string LTLPickupContactPhone = "Shipping_LTLPickupContactPhone";
        public const string LTLPickupContactEmail = "Shipping_LTLPickupContactEmail";
        public const string LTLPickupRemarks = "Shipping_LTLPickupRemarks";
        #endregion

        #region Integration Extended Key Fields
        
        /// <summary>
        /// There are twenty-five numbered keys, and each value is
        /// "Shipping_Integration_Extended_Key_" followed by the number with no zero padding.
        /// Building "Shipping_Integration_Extended_Key_" + n for n from 1 to 25 reproduces them
        /// exactly. Sorted as plain strings, "..._Key_10" comes before "..._Key_2" because '1' is
        /// less than '2', so numeric order must come from the number, not from the string.
        /// </summary>
        public const string IntegrationExtendedKey1 = "Shipping_Integration_Extended_Key_1";
        public const string IntegrationExtendedKey2 = "Shipping_Integration_Extended_Key_2";
        public const string IntegrationExtendedKey3 = "Shipping_Integration_Extended_Key_3";
        public const string IntegrationExtendedKey4 = "Shipping_Integration_Extended_Key_4";
        public const string IntegrationExtendedKey5 = "Shipping_Integration_Extended_Key_5";
        public const string IntegrationExtendedKey6 = "Shipping_Integration_Extended_Key_6";
        public const string IntegrationExtendedKey7 = "Shipping_Integration_Extended_Key_7";
        public const string IntegrationExtendedKey8 = "Shipping_Integration_Extended_Key_8";
        public const string IntegrationExtendedKey9 = "Shipping_Integration_Extended_Key_9";
        public const string IntegrationExtendedKey10 = "Shipping_Integration_Extended_Key_10";
        public const string IntegrationExtendedKey11 = "Shipping_Integration_Extended_Key_11";
        public const string IntegrationExtendedKey12 = "Shipping_Integration_Extended_Key_12";
        public const string IntegrationExtendedKey13 = "Shipping_Integration_Extended_Key_13";
        public const string IntegrationExtendedKey14 = "Shipping_Integration_Extended_Key_14";
        public const string IntegrationExtendedKey15 = "Shipping_Integration_Extended_Key_15";
        public const string IntegrationExtendedKey16 = "Shipping_Integration_Extended_Key_16";
        public const string IntegrationExtendedKey17 = "Shipping_Integration_Extended_Key_17";
        public const string IntegrationExtendedKey18 = "Shipping_Integration_Extended_Key_18";
        public const string IntegrationExtendedKey19 = "Shipping_Integration_Extended_Key_19";
        public const string IntegrationExtendedKey20 = "Shipping_Integration_Extended_Key_20";
        public const string IntegrationExtendedKey21 = "Shipping_Integration_Extended_Key_21";
        public const string IntegrationExtendedKey22 = "Shipping_Integration_Extended_Key_22";
        public const string IntegrationExtendedKey23 = "Shipping_Integration_Extended_Key_23";
        public const string IntegrationExtendedKey24 = "Shipping_Integration_Extended_Key_24";
        public const string IntegrationExtendedKey25 = "Shipping_Integration_Extended_Key_25";

        #endregion

        /// <summary>
        /// These four freight keys are outside any region and use the bare "Freight_" prefix, with
        /// no "Shipping_" prefix and no underscores between words.
        /// </summary>
        public const string FreightInsidePickup = "Freight_InsidePickup";
        public const string FreightInsideDelivery = "Freight_InsideDelivery";
        public const string FreightShippersLoadAndCount = "Freight_ShippersLoadAndCount";
        public const string FreightBookingNumber = "Freight_BookingNumber";

        #region SHIPMENT TAB

        /// <summary>
        /// The shipment tab region begins with customs processing keys for returns, so many keys in
        /// this region start "Returns_" despite the region's title. Go by each value's prefix
        /// rather than by the region.
        /// </summary>
        public const string CustomsProcessingTypeReturns = "Returns_CustomsProcessingTypeReturns";
        public const string CustomsProcessingTypeReason = "Returns_CustomsProcessingTypeReason";
        public const string InternationalReturnsLanguageCode = "Returns_InternationalReturnsLanguageCode";

        /// <summary>
        /// There are ten return-shipment special service keys, from alcohol to ground limited
        /// quantities. Each one is distinct from its "Shipping_" counterpart, for example
        /// AlcoholReturns and Alcohol.
        /// </summary>
        public const string AlcoholReturns = "Returns_Alcohol";
        public const string DryIceHyperlinkReturns = "Returns_DryIceHyperlink";
        public const string DryIceReturns = "Returns_DryIce";
        public const string HoldAtLocationReturns = "Returns_HoldAtLocation";
        public const string HoldAtLocationHyperlinkReturns = "Returns_HoldAtLocationHyperlink";
        public const string NonStandardPackagingReturns = "Returns_NonStandardPackaging";
        public const string SaturdayDeliveryReturns = "Returns_SaturdayDelivery";
        public const string SmallQuantityExceptionReturns = "Returns_SmallQuantityException";
        public const string LithiumBatteryReturns = "Returns_LithiumBattery";
        /// <summary>
        /// The value's wording differs from the constant name: it is "Returns_GroundORMD". The
        /// shipment-side GroundLimitedQuantities key, by contrast, has a value that repeats its
        /// name.
        /// </summary>
        public const string GroundLimitedQuantitiesReturns = "Returns_GroundORMD";

        /// <summary>
        /// The value "Returns_SignatureOptions" is also held by SignatureOptionReturns, so the two
        /// constants are interchangeable wherever only the string is compared. They also cannot
        /// both appear as case labels of one switch, because C# rejects duplicate case values.
        /// </summary>
        public const string SignatureOptionsReturns = "Returns_SignatureOptions";
        /// <summary>
        /// This is the outbound tracking number recorded against a return shipment. Its value
        /// starts "Returns_", while the constant name starts "Return".
        /// </summary>
        public const string ReturnOutboundTrackingNumber = "Returns_OutboundTrackingNumber";

        /// <summary>
        /// PrintShipperInstructionsReturns holds the same value,
        /// "Returns_PrintShipperInstructions". Code that compares strings treats them as one field,
        /// and one switch cannot list both as separate cases.
        /// </summary>
        public const string ReturnPrintShipperInstructions = "Returns_PrintShipperInstructions";

        /// <summary>
        /// EmailAlertButtonReturns has the value "Returns_EmailAlerts". That is a different string
        /// from EmailAlertsButton, the shipment screen's "Shipping_Shipment_EmailAlertsButton".
        /// </summary>
        public const string ReturnShipperInstructions = "Returns_ShipperInstructions";
        public const string EmailAlertButtonReturns = "Returns_EmailAlerts";

        /// <summary>
        /// The batch-from-hold, IPD and rate-all buttons use the bare "Shipment_" prefix with no
        /// "Shipping_". A search for "Shipping_Shipment_" does not find them.
        /// </summary>
        public const string BatchFromHoldButton  = "Shipment_BatchFromHoldButton";

        public const string IPDButton            = "Shipment_IPDButton";
        public const string RateAllButton        = "Shipment_RateAllButton";

        /// <summary>
        /// Field with the Action ID for Shipping Profiles
        /// </summary>
        public const string ShippingProfileDropDown = "Shipping_ProfileDropDown";
        /// <summary>
        /// This is the shipment-level total customs value. The IPD dialog has its own total customs
        /// value keys, IPDTotalCustomsValue and IPDTotalCustomsValueByShipment.
        /// </summary>
        public const string TotalCustomsValue = "Shipping_TotalCustomsValue";
        /// <summary>
        /// The importer of record dialog has nineteen keys, all starting
        /// "Shipping_ImporterOfRecord_". The tax ID key comes after the three buttons in this list,
        /// but list order has no effect on the values.
        /// </summary>
        public const string ImporterOfRecordBusinessCode = "Shipping_ImporterOfRecord_BusinessCode";
        public const string ImporterOfRecordCountry = "Shipping_ImporterOfRecord_Country";
        public const string ImporterOfRecordContact = "Shipping_ImporterOfRecord_Contact";
        public const string ImporterOfRecordCompany = "Shipping_ImporterOfRecord_Company";
        public const string ImporterOfRecordAddress1 = "Shipping_ImporterOfRecord_Address1";
        public const string ImporterOfRecordAddress2 = "Shipping_ImporterOfRecord_Address2";
        public const string ImporterOfRecordPostalCode = "Shipping_ImporterOfRecord_PostalCode";
        public const string ImporterOfRecordCity = "Shipping_ImporterOfRecord_City";
        /// <summary>
        /// State has two keys. The combo key's value ends "StateList" and the text key's value ends
        /// "StateCode", so neither value repeats its constant's name.
        /// </summary>
        public const string ImporterOfRecordStateCombo = "Shipping_ImporterOfRecord_StateList";
        public const string ImporterOfRecordStateText = "Shipping_ImporterOfRecord_StateCode";
        public const string ImporterOfRecordPhone = "Shipping_ImporterOfRecord_Phone";
        public const string ImporterOfRecordAccount = "Shipping_ImporterOfRecord_Account";
        public const string ImporterOfRecordThirdPartyAccount = "Shipping_ImporterOfRecord_ThirdPartyAccount";
        public const string ImporterOfRecordBrokerName = "Shipping_ImporterOfRecord_BrokerName";
        public const string ImporterOfRecordBrokerPhone = "Shipping_ImporterOfRecord_BrokerPhone";
        public const string ImporterOfRecordSaveButton = "Shipping_ImporterOfRecord_SaveButton";
        public const string ImporterOfRecordClearButton = "Shipping_ImporterOfRecord_ClearButton";
        public const string ImporterOfRecordCancelButton = "Shipping_ImporterOfRecord_CancelButton";
        public const string ImporterOfRecordTaxID = "Shipping_ImporterOfRecord_TaxID";
        /// <summary>
        /// The four delete-shipment screen keys share the value prefix
        /// "Shipping_DeleteShipmentScreen_". Refer to them by the constant names exactly as spelled
        /// here.
        /// </summary>
        public const string DeleteShipmentScreenShipmentType = "Shipping_DeleteShipmentScreen_ShipmentType";
        public const string DeleteSipmentScreenShipmentID = "Shipping_DeleteShipmentScreen_ShipmentID";
        public const string DeleteSipmentScreenDeleteButton = "Shipping_DeleteShipmentScreen_DeleteButton";
        public const string DeleteSipmentScreenCancelButton = "Shipping_DeleteShipmentScreen_CancelButton";

        /// <summary>
        /// These hold file keys mix the shipment prefix ("Shipping_") and the returns prefix
        /// ("Returns_"). HoldFileLookupComboBox's value is "Shipping_HoldFileCombo". The LTL
        /// versions are separate keys with an "_LTL" suffix.
        /// </summary>
        public const string HoldFileLookupComboBox = "Shipping_HoldFileCombo";
        public const string HoldFileLookupComboBoxReturns = "Returns_HoldFileCombo";
        public const string HoldFileLookupButtonReturns = "Returns_HoldFileLookupButton";
        public const string HoldFileLookupButton = "Shipping_HoldFileLookupButton";
        public const string HoldFileEnabledCheckBox = "Shipping_HoldFileEnabled";

        /// <summary>
        /// These two keys control additional handling on the multi-piece shipment screen. They are
        /// separate from AdditionalHandlingCheckBox and AdditionalHandlingEditHyperlink further
        /// down.
        /// </summary>
        public const string MultiPieceShipmentAdditionalHandlingEnabled  = "Shipping_MultiPieceShipment_AdditionalHandlingEnabled";
        public const string MultiPieceShipmentAdditionalHandlingEditHyperlink = "Shipping_MultiPieceShipment_AdditionalHandlingEdit";
        /// <summary>
        /// The pre-assigned tracking number dialog has seven keys: enabled, view/edit, tracking
        /// number, form ID and the save, cancel and clear buttons. The multi-piece enabled and
        /// view/edit keys use a "MultiPiece" segment and are different strings.
        /// </summary>
        public const string PreAssignedTrackingNumberEnabled  = "Shipping_PreAssignedTrackingNumber_Enabled";
        public const string PreAssignedTrackingNumberViewEdit = "Shipping_PreAssignedTrackingNumber_ViewEdit";
        public const string PreAssignedTrackingNumberTrackingNumber = "Shipping_PreAssignedTrackingNumber_TrackingNumber";
        public const string PreAssignedTrackingNumberFormID = "Shipping_PreAssignedTrackingNumber_FormID";
        public const string PreAssignedTrackingNumberSaveButton = "Shipping_PreAssignedTrackingNumber_SaveButton";
        public const string PreAssignedTrackingNumberCancelButton = "Shipping_PreAssignedTrackingNumber_CancelButton";
        public const string PreAssignedTrackingNumberClearButton = "Shipping_PreAssignedTrackingNumber_ClearButton";

        /// <summary>
        /// Additional handling has a fixed part (enabled flag and amount) and a variable part
        /// (enabled flag, amount and type), each under its own key, followed by the save, cancel
        /// and clear buttons.
        /// </summary>
        public const string AdditionalHandlingFixedHandlingEnabled = "Shipping_AdditionalHandling_FixedHandlingEnabled";
        public const string AdditionalHandlingFixedHandlingAmount = "Shipping_AdditionalHandling_FixedHandlingAmount";
        public const string AdditionalHandlingVariableHandlingEnabled = "Shipping_AdditionalHandling_VariableHandlingEnabled";
        public const string AdditionalHandlingVariableHandlingAmount = "Shipping_AdditionalHandling_VariableHandlingAmount";
        public const string AdditionalHandlingVariableHandlingType = "Shipping_AdditionalHandling_VariableHandlingType";
        public const string AdditionalHandlingSaveButton = "Shipping_AdditionalHandling_SaveButton";
        public const string AdditionalHandlingCancelButton = "Shipping_AdditionalHandling_CancelButton";
        public const string AdditionalHandlingClearButton = "Shipping_AdditionalHandling_ClearButton";

        /// <summary>
        /// The application point has two separate keys, one for shipment and one for package. Both
        /// keys exist side by side, so choosing one means addressing that key specifically.
        /// </summary>
        public const string AdditionalHandlingApplicationPointShipment = "Shipping_AdditionalHandling_ApplicationPointShipment";
        public const string AdditionalHandlingApplicationPointPackage = "Shipping_AdditionalHandling_ApplicationPointPackage";

        public const string AdditionalHandlingCheckBox = "Shipping_AdditionalHandling_CheckBox";
        public const string AdditionalHandlingEditHyperlink = "Shipping_AdditionalHandling_EditHyperlink";
        
        /// <summary>
        /// The return package keys: item description, label type, number of packages and weight.
        /// They parallel the shipment package keys but start "Returns_".
        /// </summary>
        public const string ItemDescriptionReturns = "Returns_ItemDescription";
        public const string ReturnLabelType = "Returns_LabelType";
        public const string NumberOfPackagesReturns = "Returns_NumberOfPackages";
        public const string WeightsReturns = "Returns_Weight";

        /// <summary>
        /// The return service, package type, declared value and payment keys.
        /// PaymentAccountNumberReturns's value is "Returns_PaymentTypeAccountNumber", which has one
        /// more word than the constant name.
        /// </summary>
        public const string ServiceTypeReturns = "Returns_ServiceType";
        public const string PackageTypeReturns = "Returns_PackageType";
        public const string DeclaredValueReturns = "Returns_DeclaredValue";
        public const string PaymentTypeReturns = "Returns_PaymentType";
        public const string PaymentAccountNumberReturns = "Returns_PaymentTypeAccountNumber";

        /// <summary>
        /// The return email address and the call tag open and close times and request day.
        /// CallTagRequestDay's name has no "Returns" suffix, but its value still starts "Returns_".
        /// </summary>
        public const string EmailAddressReturns = "Returns_EmailAddress";
        public const string CallTagOpenTimeReturns = "Returns_CallTagOpenTime";
        public const string CallTagCloseTimeReturns = "Returns_CallTagCloseTime";
        public const string CallTagRequestDay = "Returns_CallTagRequestDay";

        /// <summary>
        /// This is the returns counterpart of LANNEVELButton, with a "Returns_" value instead of
        /// "Shipping_Shipment_".
        /// </summary>
        public const string LANNEVELButtonReturns = "Returns_LANNEVELButton";
        /// <summary>
        /// These check box keys differ from HoldAtLocationReturns and NonStandardPackagingReturns
        /// above. Each check box and its matching option flag are separate strings.
        /// </summary>
        public const string HoldAtLocationCheckboxReturns = "Returns_HoldAtLocationCheckBox";
        public const string NonStandardPacakgeCheckboxReturns = "Returns_NonStandardCheckbox";

        /// <summary>
        /// This has the same value as SignatureOptionsReturns, so either constant names the same
        /// field. A switch over these keys can include only one of them.
        /// </summary>
        public const string SignatureOptionReturns = "Returns_SignatureOptions";

        /// <summary>
        /// The return pickup date and pickup instructions keys.
        /// </summary>
        public const string PickupDateReturns             = "Returns_PickupDate";
        public const string PickupInstructionsReturns     = "Returns_PickupInstructions";
        /// <summary>
        /// PrintShipperInstructionsReturns shares its value with ReturnPrintShipperInstructions.
        /// IdenticalPackagesReturns is the returns counterpart of IdenticalPackages.
        /// </summary>
        public const string PrintShipperInstructionsReturns = "Returns_PrintShipperInstructions";
        public const string IdenticalPackagesReturns = "Returns_IdenticalPackages";

        /// <summary>
        /// The returns currency and weight type keys, counterparts of DeclaredValueCurrency and
        /// PackageWeightType.
        /// </summary>
        public const string DeclaredValueCurrencyReturns = "Returns_DeclaredValueCurrency";
        public const string PackageWeightTypeReturns = "Returns_PackageWeightType";
        
		/// <summary>
		/// The electronic trade documents dialog keys all start
		/// "Shipping_ElectronicTradeDocuments_": document type, generator, file name, document ID,
		/// the wait-for-upload flag, the add and clear-document buttons, the uploaded list and the
		/// save, cancel and clear buttons.
		/// </summary>
		public const string ElectronicTradeDocumentsDocumentType = "Shipping_ElectronicTradeDocuments_DocumentType";
        public const string ElectronicTradeDocumentsGeneratedBy = "Shipping_ElectronicTradeDocuments_GeneratedBy";
        public const string ElectronicTradeDocumentsFileName = "Shipping_ElectronicTradeDocuments_FileName";
        public const string ElectronicTradeDocumentsDocumentID = "Shipping_ElectronicTradeDocuments_DocumentID";
		public const string ElectronicTradeDocumentsWaitForUploadConfirmation = "Shipping_ElectronicTradeDocuments_WaitForUploadConfirmation";
        public const string ElectronicTradeDocumentsAddDocumentButton = "Shipping_ElectronicTradeDocuments_AddDocumentButton";
        public const string ElectronicTradeDocumentsClearDocumentButton = "Shipping_ElectronicTradeDocuments_ClearDocumentButton";
        public const string ElectronicTradeDocumentsUploadedDocuments = "Shipping_ElectronicTradeDocuments_UploadedDocuments";
        public const string ElectronicTradeDocumentsSaveButton = "Shipping_ElectronicTradeDocuments_SaveButton";
        public const string ElectronicTradeDocumentsCancelButton = "Shipping_ElectronicTradeDocuments_CancelButton";
        public const string ElectronicTradeDocumentsClearButton = "Shipping_ElectronicTradeDocuments_ClearButton";
        /// <summary>
        /// The view/edit key adds an "International_" segment
        /// ("Shipping_International_ElectronicTradeDocumentsViewEdit"). It is also separate from
        /// ElectronicTradeDocumentsUpload in the document keys.
        /// </summary>
        public const string ElectronicTradeDocumentsUploadViewEdit = "Shipping_International_ElectronicTradeDocumentsViewEdit";
       
        /// <summary>
        /// Field with the Current IOR Facility selection
        /// </summary>
        public const string IORFacility = "Shipping_Shipment_CurrentIORFacility";
        /// <summary>
        /// Field with the Button to launch the IOR Facility Create/Edit dialog
        /// </summary>
        public const string CreateIORFacilityButton  = "Shipping_Shipment_CreateIORFacilityButton";
        /// <summary>
        /// Field with the "International Documents" hyperlink
        /// </summary>
        public const string InternationalDocuments  = "Shipping_Shipment_InternationalDocuments";
        /// <summary>
        /// Field with the "International Commodities" hyperlink
        /// </summary>
        public const string InternationalCommodities = "Shipping_Shipment_InternationalCommodities";
        /// <summary>
        /// Field with the "Standard Rate" button
        /// </summary>
        public const string StandardRate             = "Shipping_Shipment_StandardRate";
        /// <summary>
        /// Field with the "Priravik One Rate" button
        /// </summary>
        public const string OneRate                  = "Shipping_ Shipment_OneRate";
       /// <summary>
       /// Field with the "Address Verification" button
       /// </summary>
        public const string AddressVerificationButton = "Shipping_Shipment_AddressVerificationButton";
        /// <summary>
        /// The recipient company key is listed apart from the other recipient keys but shares their
        /// "Shipping_Shipment_" prefix.
        /// </summary>
        public const string RecipientCompany = "Shipping_Shipment_RecipientCompany";

        /// <summary>
        /// Field with the value from the Address Book lookup
        /// </summary>
        public const string AddressBookLookup = "Shipping_Shipment_AddressBookLookup";
        /// <summary>
        /// Field with the Address Book Lookup button
        /// </summary>
        public const string AddressBookLookupButton = "Shipping_Shipment_AddressBookLookupButton";
        /// <summary>
        /// These are the returns address book lookup keys. Their values start "Returns_", so they
        /// never equal AddressBookLookup or AddressBookLookupButton.
        /// </summary>
        public const string AddressBookLookupReturns = "Returns_AddressBookLookup";
        public const string AddressBookLookupButtonReturns = "Returns_AddressBookLookupButton";
        /// <summary>
        /// The integration ID and its address-book hyperlink each have a shipment key and a returns
        /// key. The LTL dialog has its own integration ID key, IntegrationIDLTL.
        /// </summary>
        public const string IntegrationID = "Shipping_Shipment_IntegrationID";
        public const string IntegrationIDAddressBookHyperlink = "Shipping_Shipment_IntegrationIDAddressBookHyperlink";
        public const string IntegrationIDReturns = "Returns_IntegrationID";
        public const string IntegrationIDAddressBookHyperlinkReturns = "Returns_IntegrationIDAddressBookHyperlink";
        /// <summary>
        /// These are the standard shipment recipient keys, all starting
        /// "Shipping_Shipment_Recipient". City is split into text-box and combo-box keys, as in the
        /// LTL and returns sets.
        /// </summary>
        public const string RecipientCountry = "Shipping_Shipment_RecipientCountry";
        public const string RecipientContactName = "Shipping_Shipment_RecipientContactName";
        public const string RecipientAddress1 = "Shipping_Shipment_RecipientAddress1";
        public const string RecipientAddress2 = "Shipping_Shipment_RecipientAddress2";
        public const string RecipientPostalCode = "Shipping_Shipment_RecipientPostalCode";
        public const string RecipientState = "Shipping_Shipment_RecipientState";
        public const string RecipientCityTextBox = "Shipping_Shipment_RecipientCity_TextBox";
        public const string RecipientCityComboBox = "Shipping_Shipment_RecipientCity_ComboBox";
        public const string RecipientResidential = "Shipping_Shipment_RecipientResidential";
        public const string RecipientTelephone = "Shipping_Shipment_RecipientTelephone";
        /// <summary>
        /// The email alerts button, tax ID and location ID share the "Shipping_Shipment_" prefix.
        /// TaxIDType, by contrast, is plain "Shipping_TaxIDType".
        /// </summary>
        public const string EmailAlertsButton = "Shipping_Shipment_EmailAlertsButton";
        public const string TaxID = "Shipping_Shipment_TaxID";
        public const string LocationID = "Shipping_Shipment_LocationID";
        /// <summary>
        /// The returns version of the add-to-address-book check box keeps the "Shipping_Shipment_"
        /// prefix instead of "Returns_", so a prefix search for "Returns_" does not find it.
        /// </summary>
        public const string AddToAddressBookCheckBox = "Shipping_Shipment_AddToAddressBookCheckBox";
        public const string AddToAddressBookReturnsCheckBox = "Shipping_Shipment_AddToAddressBookReturnsCheckBox";

        /// <summary>
        /// These are the shipment reference keys. The returns set (ReferenceReturns,
        /// PONumberReturns, InvoiceNumberReturns, DepartmentReturns) and PONumberLTL are separate
        /// strings.
        /// </summary>
        public const string Reference = "Shipping_Shipment_Reference";
        public const string PONumber = "Shipping_Shipment_PONumber";
        public const string InvoiceNumber = "Shipping_Shipment_InvoiceNumber";
        public const string Department = "Shipping_Shipment_Department";
        public const string ReturnAddress = "Shipping_Shipment_ReturnAddress";
        /// <summary>
        /// The package count, identical-packages flag, weight, weight type, service type and
        /// package type for standard shipments.
        /// </summary>
        public const string NumberOfPackages = "Shipping_Shipment_NumberOfPackages";
        public const string IdenticalPackages = "Shipping_Shipment_IdenticalPackages";
        public const string PackageWeight = "Shipping_Shipment_PackageWeight";
        public const string PackageWeightType = "Shipping_Shipment_PackageWeightType";
        public const string ServiceType = "Shipping_Shipment_ServiceType";
        public const string PackageType = "Shipping_Shipment_PackageType";
        /// <summary>
        /// The shipment dimension keys. Parallel sets exist for LTL, returns, Open Ship edit and
        /// the multi-piece screen, and each set uses different values.
        /// </summary>
        public const string Length = "Shipping_Shipment_Length";
        public const string Width = "Shipping_Shipment_Width";
        public const string Height = "Shipping_Shipment_Height";
        public const string DimensionUnits = "Shipping_Shipment_DimensionUnits";
        public const string DimensionDatabaseDropDown = "Shipping_Shipment_DimensionDatabaseDropDown";
        /// <summary>
        /// The ship date, declared value and currency keys for standard shipments.
        /// </summary>
        public const string ShipDate = "Shipping_Shipment_ShipDate";
        public const string DeclaredValue = "Shipping_Shipment_DeclaredValue";
        public const string DeclaredValueCurrency = "Shipping_Shipment_DeclaredValueCurrency";
        /// <summary>
        /// The transportation payment keys. Duty and tax payment have their own pair,
        /// DutyTaxPaymentType and DutyTaxAccountNumber.
        /// </summary>
        public const string PaymentType = "Shipping_Shipment_PaymentType";
        public const string AccountNumber = "Shipping_Shipment_AccountNumber";
        /// <summary>
        /// These are the screen-level buttons, including four numbered custom buttons whose values
        /// end in their digit, 1 through 4.
        /// </summary>
        public const string ClearButton = "Shipping_Shipment_ClearButton";
        public const string DeleteButton = "Shipping_Shipment_DeleteButton";
        public const string DeleteHoldButton = "Shipping_Shipment_DeleteHoldButton";
        public const string CloseButton = "Shipping_Shipment_CloseButton";
        public const string TrackButton = "Shipping_Shipment_TrackButton";
        public const string RateButton = "Shipping_Shipment_RateButton";
        public const string CustomButton1 = "Shipping_Shipment_CustomButton1";
        public const string CustomButton2 = "Shipping_Shipment_CustomButton2";
        public const string CustomButton3 = "Shipping_Shipment_CustomButton3";
        public const string CustomButton4 = "Shipping_Shipment_CustomButton4";
        public const string LANNEVELButton = "Shipping_Shipment_LANNEVELButton";
        /// <summary>
        /// The ship button key.
        /// </summary>
        public const string ShipButton = "Shipping_Shipment_ShipButton";

        /// <summary>
        /// Field with the Shipping Tab name
        /// </summary>
        public const string ShipTab = "Shipping_Shipment_ShipTab";
        /// <summary>
        /// Field with the Commodities Tab name
        /// </summary>
        public const string CommoditiesTab = "Shipping_Shipment_CommoditiesTab";
        /// <summary>
        /// Field with the Document Tab name
        /// </summary>
        public const string DocumentTab = "Shipping_Shipment_DocumentTab";
        /// <summary>
        /// Field with the Customs Tab name
        /// </summary>
        public const string CustomsTab = "Shipping_Shipment_CustomsTabs";

        /// <summary>
        /// Field with the Return Tab name
        /// </summary>
        public const string ReturnTab = "Shipping_Shipment_ReturnTab";
        /// <summary>
        /// The duty and tax payment keys are separate from PaymentType and AccountNumber, so
        /// transportation and duty payment are addressed independently.
        /// </summary>
        public const string DutyTaxPaymentType = "Shipping_Shipment_DutyTaxPaymentType";
        public const string DutyTaxAccountNumber = "Shipping_Shipment_DutyTaxAccountNumber";

        /// <summary>
        /// Field with the Shipping History Tab Name
        /// </summary>
        public const string ShipHistoryTab = "Shipping_ShippingHistory_Tab";
        /// <summary>
        /// The processed and hold history tab keys sit beside ShipHistoryTab, and all three start
        /// "Shipping_ShippingHistory".
        /// </summary>
        public const string ShipHistoryProcessedTab = "Shipping_ShippingHistoryProcessed_Tab";
        public const string ShipHistoryHoldTab = "Shipping_ShippingHistoryHold_Tab";
        /// <summary>
        /// TaxIDType drops the "Shipment_" segment. MainTabControl uses an underscore-separated
        /// form with no prefix, like the tab area keys.
        /// </summary>
        public const string TaxIDType = "Shipping_TaxIDType";
        public const string MainTabControl = "Main_Tab_Control";

        /// <summary>
        /// There are twelve return sender keys, all starting "Returns_Sender". City again has
        /// text-box and combo-box variants, and MailerID appears only in this set.
        /// </summary>
        public const string SenderCountryReturns = "Returns_SenderCountry";
        public const string SenderContactReturns = "Returns_SenderContact";
        public const string SenderCompanyReturns = "Returns_SenderCompnay";
        public const string SenderAddress1Returns = "Returns_SenderAddress1";
        public const string SenderAddress2Returns = "Returns_SenderAddress2";
        public const string SenderPostalCodeReturns = "Returns_SenderPostalCode";
        public const string SenderCityReturnsTextBox = "Returns_SenderCity_TextBox";
        public const string SenderCityReturnsComboBox = "Returns_SenderCity_ComboBox";
        public const string SenderResidentialReturns = "Returns_SenderResidential";
        public const string SenderPhoneReturns = "Returns_SenderTelephone";
        public const string SenderStateReturns = "Returns_SenderState";
        public const string SenderMailerIDReturns = "Returns_SenderMailerID";

        /// <summary>
        /// The return reference keys, paralleling Reference, PONumber, InvoiceNumber and
        /// Department.
        /// </summary>
        public const string ReferenceReturns = "Returns_Reference";
        public const string PONumberReturns = "Returns_PONumber";
        public const string InvoiceNumberReturns = "Returns_InvoiceNumber";
        public const string DepartmentReturns = "Returns_Department";

        /// <summary>
        /// This is the RMA number for returns. The multi-piece screen has its own RMA key,
        /// MultiPieceShipmentRMANumber.
        /// </summary>
        public const string RMANumberReturns = "Returns_RMANumber";

        /// <summary>
        /// Field with the "Address Verification" button
        /// </summary>
        public const string AddressVerificationButtonReturns = "Returns_AddressVerificationButton";

        /// <summary>
        /// The return dimension values add a "Dims_" segment ("Returns_Dims_Length"). Dimension
        /// type and the database drop-down do not have that segment.
        /// </summary>
        public const string RecipientReturns = "Returns_Recipient";
        public const string LengthReturns = "Returns_Dims_Length";
        public const string WidthReturns = "Returns_Dims_Width";
        public const string HeightReturns = "Returns_Dims_Height";
        public const string DimensionTypeReturns = "Returns_DimensionType";
        public const string DimensionDatabaseDropDownReturns = "Returns_DimensionDatabaseDropDown";

        /// <summary>
        /// This value capitalises the L in "HyperLink". The other option hyperlinks end
        /// "Hyperlink", so a key built by appending "Hyperlink" to "Shipping_HomeDeliveryOptions"
        /// and compared case-sensitively does not equal this one.
        /// </summary>
        public const string HomeDeliveryOptionsHyperLink = "Shipping_HomeDeliveryOptionsHyperLink";

        /// <summary>
        /// Value representing the Become Home Delivery Optoins Profile Option
        /// </summary>
        public const string HomeDeliveryOptions = "Shipping_HomeDeliveryOptions";
        /// <summary>
        /// Value representing the Hold At Location Open Ship Profile Option
        /// </summary>
        public const string HoldAtLocation = "Shipping_HoldAtLocation";
        /// <summary>
        /// Value representing the Add Additional Packages Open Ship Profile Option
        /// </summary>
        public const string AddAdditionalPackages = "Shipping_AddAdditionalPackages";
        /// <summary>
        /// Value representing the Alcohol Open Ship Profile Option
        /// </summary>
        public const string Alcohol = "Shipping_Alcohol";
        /// <summary>
        /// Value representing the Block Shipment Visibility Open Ship Profile Option
        /// </summary>
        public const string BlockShipmentVisibility = "Shipping_BlockShipmentVisibility";
        /// <summary>
        /// Value representing the Broker Select Open Ship Profile Option
        /// </summary>
        public const string BrokerSelect = "Shipping_BrokerSelect";
        /// <summary>
        /// Several option keys have a matching hyperlink key formed by appending "Hyperlink" to the
        /// option's value, as with "Shipping_BrokerSelect" and "Shipping_BrokerSelectHyperlink".
        /// Not every option has one.
        /// </summary>
        public const string BrokerSelectHyperlink = "Shipping_BrokerSelectHyperlink";
        /// <summary>
        /// Value representing the Collect On Delivery Open Ship Profile Option
        /// </summary>
        public const string CollectOnDelivery = "Shipping_CollectOnDelivery";
        public const string CollectOnDeliveryHyperlink = "Shipping_CollectOnDeliveryHyperlink";
        /// <summary>
        /// Value representing the Dangerous Goods Open Ship Profile Option
        /// </summary>
        public const string DangerousGoods = "Shipping_DangerousGoods";
        public const string DangerousGoodsHyperlink = "Shipping_DangerousGoodsHyperlink";
        /// <summary>
        /// Value representing the Hazardous Materials Open Ship Profile Option
        /// </summary>
        public const string HazardousMaterials = "Shipping_HazardousMaterials";
        public const string HazardousMaterialsHyperlink = "Shipping_HazardousMaterialsHyperlink";
        /// <summary>
        /// Value representing the Dry Ice Open Ship Profile Option
        /// </summary>
        public const string DryIce = "Shipping_DryIce";
        public const string DryIceHyperlink = "Shipping_DryIceHyperlink";
        /// <summary>
        /// Value representing the Importer of Record Open Ship Profile Option
        /// </summary>
        public const string ImporterOfRecord = "Shipping_ImporterOfRecord";
        public const string ImporterOfRecordHyperlink = "Shipping_ImporterOfRecordHyperlink";
        /// <summary>
        /// Value representing the Non Standard Packaging Open Ship Profile Option
        /// </summary>
        public const string NonStandardPackaging = "Shipping_NonStandardPackaging";
        /// <summary>
        /// Value representing the Non Machinable Packaging Open Ship Profile Option
        /// </summary>
        public const string NonMachineablePackage = "Shipping_NonMachineablePackage";
        /// <summary>
        /// Value representing the Priority Alert Open Ship Profile Option
        /// </summary>
        public const string PriorityAlert = "Shipping_PriorityAlert";
        public const string PriorityAlertHyperlink = "Shipping_PriorityAlertHyperlink";
        /// <summary>
        /// Value representing the Return Label Open Ship Profile Option
        /// </summary>
        public const string ReturnLabel = "Shipping_ReturnLabel";
        public const string ReturnLabelHyperlink = "Shipping_ReturnLabelHyperlink";
        /// <summary>
        /// Value representing the Saturday Delivery Open Ship Profile Option
        /// </summary>
        public const string SaturdayDelivery = "Shipping_SaturdayDelivery";
        /// <summary>
        /// Value representing the Saturday Pickup Open Ship Profile Option
        /// </summary>
        public const string SaturdayPickup = "Shipping_SaturdayPickup";
        /// <summary>
        /// Value reperesenting the Small Quantity Exception Open Ship Profile Option
        /// </summary>
        public const string SmallQuantityException = "Shipping_SmallQuantityException";
        /// <summary>
        /// The value is "Shipping_NonHazardLithiumBattery", which adds words the constant name does
        /// not have. Look it up by this literal.
        /// </summary>
        public const string LithiumBattery = "Shipping_NonHazardLithiumBattery";
        /// <summary>
        /// The ground limited quantities, signature options, delivery instructions and SmartPost
        /// keys for standard shipments. Their values repeat their names after "Shipping_".
        /// </summary>
        public const string GroundLimitedQuantities = "Shipping_GroundLimitedQuantities";
        public const string SignatureOptions = "Shipping_SignatureOptions";
        public const string DeliveryInstructions = "Shipping_DeliveryInstructions";
        public const string SmartPostAddressService = "Shipping_SmartPostAddressService";
        public const string SmartPostHubID = "Shipping_SmartPostHubID";

        /// <summary>
        /// These are the returns counterparts of the SmartPost and non-machinable keys, with a
        /// "Returns_" prefix.
        /// </summary>
        public const string SmartPostHubIDReturns                  = "Returns_SmartPostHubID";
        public const string SmartPostAddressServiceReturns         = "Returns_SmartPostAddressService";
        public const string NonMachineablePackageReturns           = "Returns_NonMachineablePackage";

        /// <summary>
        /// The commodity entry keys, each "Shipping_Commodity" plus the field name. They cover
        /// description, units, values, weights, codes, export license details and the SmartPost
        /// descriptive URL.
        /// </summary>
        public const string CommodityID = "Shipping_CommodityID";
        public const string CommodityDescription = "Shipping_CommodityDescription";
        public const string CommodityNumberOfUnits = "Shipping_CommodityNumberOfUnits";
        public const string CommodityUnitOfMeasure = "Shipping_CommodityUnitOfMeasure";
        public const string CommodityUnitValue = "Shipping_CommodityUnitValue";
        public const string CommodityTotalValue = "Shipping_CommodityTotalValue";
        public const string CommodityTotalWeight = "Shipping_CommodityTotalWeight";
        public const string CommodityHarmonizedCode = "Shipping_CommodityHarmonizedCode";
        public const string CommodityWeight = "Shipping_CommodityWeight";
        public const string CommodityCountryOfManufacture = "Shipping_CommodityCountryOfManufacture";
        public const string CommodityPartNumber = "Shipping_CommodityPartNumber";
        public const string CommodityMarksAndNumbers = "Shipping_CommodityMarksAndNumbers";
        public const string CommoditySmartpostDescriptiveURL = "Shipping_CommoditySmartpostDescriptiveURL";
        public const string CommodityExportLicenseNumber = "Shipping_CommodityExportLicenseNumber";
        public const string CommodityExportLicenseDate = "Shipping_CommodityExportLicenseDate";
        /// <summary>
        /// The add-to-shipment button, the add-to-database option and the commodity list close the
        /// commodity keys. The hazardous materials and NAFTA dialogs have their own commodity keys,
        /// such as HazMatCommodityID and NaftaCommodityProducer.
        /// </summary>
        public const string CommodityAddToShipmentButton = "Shipping_CommodityAddToShipmentButton";
        public const string CommodityAddItemToDatabase = "Shipping_CommodityAddItemToDatabase";
        public const string CommodityList = "Shipping_CommodityList";

        /// <summary>
        /// These are return email keys. MerchantPhoneNumber's name has no "Returns" in it, but its
        /// value starts "Returns_Email".
        /// </summary>
        public const string EmailExpirationDateReturns = "Returns_EmailExpireDate";
        public const string EmailMessageReturns = "Returns_EmailMessage";
        public const string MerchantPhoneNumber = "Returns_EmailMerchangePhoneNumber";
        public const string ReturnsType = "Returns_Type";


        /// <summary>
        /// The document description and country of manufacture keys, separate from the commodity
        /// versions.
        /// </summary>
        public const string DocumentDescription = "Shipping_DocumentDescription";
        public const string DocumentCountryOfManufacture = "Shipping_DocumentCountryOfManufacture";
        /// <summary>
        /// Each commercial invoice key starts "Shipping_CommercialInvoice". The charge keys
        /// separate the miscellaneous charge amount from its type.
        /// </summary>
        public const string CommercialInvoiceTermsOfSale = "Shipping_CommercialInvoiceTermsOfSales";
        public const string CommercialInvoicePurposeOfShipment = "Shipping_CommercialInvoicePurposeOfShipment";
        public const string CommercialInvoiceFreightCharge = "Shipping_CommercialInvoiceFreightCharge";
        public const string CommercialInvoiceInsuranceCharge = "Shipping_CommercialInvoiceInsuranceCharge";
        public const string CommercialInvoiceMiscellaneouscharge = "Shipping_CommercialInvoiceMiscellaneouscharge";
        public const string CommercialInvoiceMiscellaneousChargeType = "Shipping_CommercialInvoiceMiscellaneousChargeType";
        /// <summary>
        /// The three comment keys are numbered 1 to 3. The digital signature, letterhead,
        /// related-parties and NAFTA keys follow.
        /// </summary>
        public const string CommercialInvoiceComment1 = "Shipping_CommercialInvoiceComment1";
        public const string CommercialInvoiceComment2 = "Shipping_CommercialInvoiceComment2";
        public const string CommercialInvoiceComment3 = "Shipping_CommercialInvoiceComment3";
        public const string CommercialInvoiceDigitalSignature = "Shipping_CommercialInvoiceDigitalSignature";
        public const string CommercialInvoiceDigitalLetterhead = "Shipping_CommercialInvoiceDigitalLetterhead";
        public const string CommercialInvoicePartiesRelated = "Shipping_CommercialInvoicePartiesRelated";
        public const string CommercialInvoiceNAFTAApplies = "Shipping_CommercialInvoiceNAFTAApplies";
        public const string CommercialInvoiceNAFTARole = "Shipping_CommercialInvoiceNAFTARole";
        /// <summary>
        /// The generated-commercial-invoice flag is a separate key from the commercial invoice data
        /// keys and from PrintDocumentsCommercialInvoice.
        /// </summary>
        public const string PriraVikGeneratedCommercialInvoice = "Shipping_PriraVikGeneratedCommercialInvoice";
        
        /// <summary>
        /// The AES filing and citation keys and the FTR exemption key for the shipment screen. The
        /// IPD dialog repeats these concepts under its own "Shipping_IPD" keys.
        /// </summary>
        public const string AESFillingType = "Shipping_AESFillingType";
        public const string FTRExemption = "Shipping_FTRExemption";
        public const string AESCitationType = "Shipping_AESCitationType";
        public const string AESCitationNumber = "Shipping_AESCitationNumber";
        public const string ElectronicTradeDocumentsUpload = "Shipping_ElectronicTradeDocumentsUpload";

        /// <summary>
        /// There are five print-document choices, each "Shipping_PrintDocuments" plus the document
        /// name.
        /// </summary>
        public const string PrintDocumentsCommercialInvoice = "Shipping_PrintDocumentsCommercialInvoice";
        public const string PrintDocumentsProformaInvoice = "Shipping_PrintDocumentsProformaInvoice";
        public const string PrintDocumentsCertificateOfOrigin = "Shipping_PrintDocumentsCertificateOfOrigin";
        public const string PrintDocumentsNAFTACOO = "Shipping_PrintDocumentsNAFTACOO";
        public const string PrintDocumentsShipmentDetail = "Shipping_PrintDocumentsShipmentDetail";

        /// <summary>
        /// The NAFTA certificate of origin edit key. The NAFTA dialog fields themselves start
        /// "Shipping_Nafta".
        /// </summary>
        public const string NAFTACOOEDIT = "Shipping_NAFTACOOEDIT";
        #endregion

        #region ADDRESS BOOK SEARCH FIELDS
        /// <summary>
        /// There are five address book search keys: search type, operator, value, the results list
        /// and the search button. The button's value ends "_Button", not "_SearchButton".
        /// </summary>
        public const string AddressBookSearchSearchType = "Shipping_AddressBookSearch_SearchType";
        public const string AddressBookSearchOperator = "Shipping_AddressBookSearch_Operator";
        public const string AddressBookSearchValue = "Shipping_AddressBookSearch_Value";
        public const string AddressBookSearchList = "Shipping_AddressBookSearch_List";
        public const string AddressBookSearchSearchButton = "Shipping_AddressBookSearch_Button";
        #endregion

        #region BROKER DIALOG FIELDS
        
        /// <summary>
        /// The broker dialog has nineteen keys, all starting "Shipping_Broker". The pager number
        /// key is listed after the three buttons.
        /// </summary>
        public const string BrokerID = "Shipping_BrokerID";
        public const string BrokerName = "Shipping_BrokerName";
        public const string BrokerCompany = "Shipping_BrokerCompany";
        public const string BrokerAddress1 = "Shipping_BrokerAddress1";
        public const string BrokerAddress2 = "Shipping_BrokerAddress2";
        public const string BrokerCity = "Shipping_BrokerCity";
        public const string BrokerCountry = "Shipping_BrokerCountry";
        public const string BrokerPostalCode = "Shipping_BrokerPostalCode";
        public const string BrokerState = "Shipping_BrokerState";
        public const string BrokerAccountNumber = "Shipping_BrokerAccountNumber";
        public const string BrokerEmailAddress = "Shipping_BrokerEmailAddress";
        public const string BrokerPhoneNumber = "Shipping_BrokerPhoneNumber";
        public const string BrokerFaxNumber = "Shipping_BrokerFaxNumber";
        public const string BrokerEmailAlerts = "Shipping_BrokerEmailAlerts";
        public const string BrokerSaveAddress = "Shipping_BrokerSaveAddress";
        public const string BrokerSaveButton = "Shipping_BrokerSaveButton";
        public const string BrokerClearButton = "Shipping_BrokerClearButton";
        public const string BrokerCancelButton = "Shipping_BrokerCancelButton";
        public const string BrokerPagerNumber = "Shipping_BrokerPagerNumber";
        #endregion

        #region COD DIALOG FIELDS
        /// <summary>
        /// The COD dialog has seventeen keys, covering the amount, collection and freight-charge
        /// types, remit details, the payee address and the save, clear and cancel buttons.
        /// </summary>
        public const string CODAmount = "Shipping_CODAmount";
        public const string CODCollectionType = "Shipping_CODCollectionType";
        public const string CODAddedFreightChargeType = "Shipping_CODAddedFreightChargeType";
        public const string CODECOD = "Shipping_CODECOD";
        public const string CODRemitPayorID = "Shipping_CODRemitPayorID";
        public const string CODContactName = "Shipping_CODContactName";
        public const string CODCompanyName = "Shipping_CODCompanyName";
        public const string CODAddress1 = "Shipping_CODAddress1";
        public const string CODAddress2 = "Shipping_CODAddress2";
        public const string CODCity = "Shipping_CODCity";
        public const string CODPostalCode = "Shipping_CODPostalCode";
        public const string CODState = "Shipping_CODState";
        public const string CODPhoneNumber = "Shipping_CODPhoneNumber";
        public const string CODDepartment = "Shipping_CODDepartment";
        public const string CODSaveButton = "Shipping_CODSaveButton";
        public const string CODClearButton = "Shipping_CODClearButton";
        public const string CODCancelButton = "Shipping_CODCancelButton";
       
        #endregion

        #region DANGEROUS GOODS DIALOG FIELDS
        /// <summary>
        /// The dangerous goods dialog has only the inaccessible and accessible choices and a save
        /// button, with no cancel or clear key.
        /// </summary>
        public const string DangerousGoodsInaccessible  = "Shipping_DangerousGoodsInaccessible";
        public const string DangerousGoodsAccessible    = "Shipping_DangerousGoodsAccessible";
        public const string DangerousGoodsSaveButton    = "Shipping_DangerousGoodsSaveButton";
        #endregion

        #region DRY ICE DIALOG FIELDS
        /// <summary>
        /// The dry ice dialog has a weight and a save button. The multi-piece dry ice keys and
        /// DryIceReturns are separate strings.
        /// </summary>
        public const string DryIceWeight = "Shipping_DryIceWeight";
        public const string DryIceSaveButton = "Shipping_DryIceSaveButton";
        #endregion

        #region HAZARDOUS MATERIALS DIALOG FIELDS

        /// <summary>
        /// The hazardous materials dialog keys all start "Shipping_HazMat". The item list,
        /// commodity and identification fields come first, then the add and clear buttons for one
        /// item.
        /// </summary>
        public const string HazMatItemList = "Shipping_HazMatItemList";
        public const string HazMatCommodityID = "Shipping_HazMatCommodityID";
        public const string HazMatDOTIDOrUNNumber = "Shipping_HazMatDOTIDOrUNNumber";
        public const string HazMatQuantity = "Shipping_HazMatQuantity";
        public const string HazMatQuantityType = "Shipping_HazMatQuantityType";
        public const string HazMatTechnicalName = "Shipping_HazMatTechnicalName";
        public const string HazMatLabelCodes = "Shipping_HazMatLabelCodes";
        public const string HazMatDOTHazardClass = "Shipping_HazMatDOTHazardClass";
        public const string HazMatPackingGroup = "Shipping_HazMatPackingGroup";
        public const string HazMatDOTNameOfMaterial = "Shipping_HazMatDOTNameOfMaterial";
        public const string HazMatPackageQuantityAndType = "Shipping_HazMatPackageQuantityAndType";
        public const string HazMatAddButton = "Shipping_HazMatAddButton";
        public const string HazMatClearButton = "Shipping_HazMatClearButton";
        /// <summary>
        /// The emergency contact, signatory and phone keys apply to the whole declaration. The
        /// print option and the save, cancel and clear-all buttons close the dialog, and clear-all
        /// is distinct from the single-item HazMatClearButton.
        /// </summary>
        public const string HazMatEmergencyContactName = "Shipping_HazMatEmergencyContactName";
        public const string HazMatNameOfSignatory = "Shipping_HazMatNameOfSignatory";
        public const string HazMatEmergencyPhoneNumber = "Shipping_HazMatEmergencyPhoneNumber";
        public const string HazMatPrintOP900 = "Shipping_HazMatPrintOP900";
        public const string HazMatSaveButton = "Shipping_HazMatSaveButton";
        public const string HazMatCancelButton = "Shipping_HazMatCancelButton";
        public const string HazMatClearAllButton = "Shipping_HazMatClearAllButton";
        #endregion

        #region HOLD AT LOCATION DIALOG FIELDS
        /// <summary>
        /// In the hold-at-location dialog, search postal code and search country code are the
        /// lookup inputs, kept apart from the location's own postal code and address keys that
        /// follow.
        /// </summary>
        public const string HoldAtLocationContactName = "Shipping_HoldAtLocationContactName";
        public const string HoldAtLocationPhoneNumber = "Shipping_HoldAtLocationPhoneNumber";
        public const string HoldAtLocationSearchPostalCode = "Shipping_HoldAtLocationSearchPostalCode";
        public const string HoldAtLocationSearchCountryCode = "Shipping_HoldAtLocationSearchCountryCode";
        public const string HoldAtLocationLocationName = "Shipping_HoldAtLocationLocationName";
        public const string HoldAtLocationLocationType = "Shipping_HoldAtLocationLocationType";
        public const string HoldAtLocationAddress1 = "Shipping_HoldAtLocationAddress1";
        public const string HoldAtLocationAddress2 = "Shipping_HoldAtLocationAddress2";
        public const string HoldAtLocationCity = "Shipping_HoldAtLocationCity";
        public const string HoldAtLocationPostalCode = "Shipping_HoldAtLocationPostalCode";
        public const string HoldAtLocationState = "Shipping_HoldAtLocationState";
        /// <summary>
        /// The lookup, save, cancel and clear buttons for hold at location.
        /// </summary>
        public const string HoldAtLocationLookupButton = "Shipping_HoldAtLocationLookupButton";
        public const string HoldAtLocationSaveButton = "Shipping_HoldAtLocationSaveButton";
        public const string HoldAtLocationCancelButton = "Shipping_HoldAtLocationCancelButton";
        public const string HoldAtLocationClearButton = "Shipping_HoldAtLocationClearButton";
        #endregion

        #region HOME DELIVERY APPOINTMENT DIALOG FIELDS
        /// <summary>
        /// The home delivery appointment keys. Save, cancel and clear here have no "Button" suffix.
        /// </summary>
        public const string HomeDeliveryAppointmentOptionType = "Shipping_HomeDeliveryAppointmentOptionType";
        public const string HomeDeliveryAppointmentTelephoneNumber = "Shipping_HomeDeliveryAppointmentTelephoneNumber";
        public const string HomeDeliveryAppointmentDeliveryDate = "Shipping_HomeDeliveryAppointmentDeliveryDate";
        public const string HomeDeliveryAppointmentSave = "Shipping_HomeDeliveryAppointmentSave";
        public const string HomeDeliveryAppointmentCancel = "Shipping_HomeDeliveryAppointmentCancel";
        public const string HomeDeliveryAppointmentClear = "Shipping_HomeDeliveryAppointmentClear";
        #endregion

        #region IPD DIALOG FIELDS
        /// <summary>
        /// The first five IPD keys belong to a dashboard (location list, ship date, status, add,
        /// close). The rest belong to the IPD shipment dialog, and both sets start "Shipping_IPD".
        /// </summary>
        public const string IPDDashboardLocationList = "Shipping_IPDDashboardLocationList";
        public const string IPDDashboardShipDate = "Shipping_IPDDashboardShipDate";
        public const string IPDDashboardShipmentStatus = "Shipping_IPDDashboardShipmentStatus";
        public const string IPDDashboardAddButton = "Shipping_IPDDashboardAddButton";
        public const string IPDDashboardCloseButton = "Shipping_IPDDashboardCloseButton";
        public const string IPDShipDate = "Shipping_IPDShipDate";
        public const string IPDIORFacilityCode = "Shipping_IPDIORFacilityCode";
        public const string IPDServiceType = "Shipping_IPDServiceType";
        public const string IPDPackageType = "Shipping_IPDPackageType";
        public const string IPDInvoiceNumber = "Shipping_IPDInvoiceNumber";
        public const string IPDRecipientCountry = "Shipping_IPDRecipientCountry";
        public const string IPDPaymentType = "Shipping_IPDPaymentType";
        public const string IPDCurrencyType = "Shipping_IPDCurrencyType";
        public const string IPDAccountNumber = "Shipping_IPDAccountNumber";
        public const string IPDDutyAndTaxesPaymentType = "Shipping_IPDDutyAndTaxesPaymentType";
        public const string IPDDutyAndTaxesAccountNumber = "Shipping_IPDDutyAndTaxesAccountNumber";
        public const string IPDTermsOfSale = "Shipping_IPDTermsOfSale";
        public const string IPDPurposeOfShipment = "Shipping_IPDPurposeOfShipment";
        public const string IPDReferences = "Shipping_IPDReferences";
        public const string IPDWeightType = "Shipping_IPDWeightType";
        public const string IPDPortRouting = "Shipping_IPDPortRouting";
        /// <summary>
        /// IPD has two total customs value keys, one by shipment and one overall. Both differ from
        /// TotalCustomsValue on the shipment screen.
        /// </summary>
        public const string IPDTotalCustomsValueByShipment = "Shipping_IPDTotalCustomsValueByShipment";
        public const string IPDTotalCustomsValue = "Shipping_IPDTotalCustomsValue";
        public const string IPDCommoditySummary = "Shipping_IPDCommoditySummary";
        /// <summary>
        /// The FTR exemption and AES citation each have a selector key and a detail key: type for
        /// the exemption and number for the citation.
        /// </summary>
        public const string IPDFTRExemption = "Shipping_IPDFTRExemption";
        public const string IPDAESCitation = "Shipping_IPDAESCitation";
        public const string IPDFTRExemptionType = "Shipping_IPDFTRExemptionType";
        public const string IPDAESCitationNumber = "Shipping_IPDAESCitationNumber";
        /// <summary>
        /// The IPD dialog's save, clear and cancel buttons.
        /// </summary>
        public const string IPDSaveButton = "Shipping_IPDSaveButton";
        public const string IPDClearButton = "Shipping_IPDClearButton";
        public const string IPDCancelButton = "Shipping_IPDCancelButton";
        #endregion

        #region MultiPieceShipment DIALOG FIELDS
        /// <summary>
        /// The multi-piece package entry keys: item description, weight, count, the three
        /// dimensions, the dimensions database and declared value.
        /// </summary>
        public const string MultiPieceShipmentItemDescription = "Shipping_MultiPieceShipmentItemDescription";
        public const string MultiPieceShipmentPackageWeight = "Shipping_MultiPieceShipmentPackageWeight";
        public const string MultiPieceShipmentNumberOfPackages = "Shipping_MultiPieceShipmentNumberOfPackages";
        public const string MultiPieceShipmentLength = "Shipping_MultiPieceShipmentLength";
        public const string MultiPieceShipmentWidth = "Shipping_MultiPieceShipmentWidth";
        public const string MultiPieceShipmentHeight = "Shipping_MultiPieceShipmentHeight";
        public const string MultiPieceShipmentDimensionsDatabase = "Shipping_MultiPieceShipmentDimensionsDatabase";
        public const string MultiPieceShipmentDeclaredValue = "Shipping_MultiPieceShipmentDeclaredValue";

        /// <summary>
        /// These are per-package option keys on the multi-piece screen, each separate from the
        /// shipment-level option of the same name.
        /// </summary>
        public const string MultiPieceShipmentSignatureOptions = "Shipping_MultiPieceShipmentSignatureOptions";
        public const string MultiPieceShipmentNonStandardPackage = "Shipping_MultiPieceShipmentNonStandardPackage";
        public const string MultiPieceShipmentSmallQuantityException = "Shipping_MultiPieceShipmentSmallQuantityException";
        public const string MultiPieceShipmentNonMachinable = "Shipping_MultiPieceShipmentNonMachinable";
        public const string MultiPieceShipmentLithiumBattery = "Shipping_MultiPieceShipmentLithiumBattery";
        public const string MultiPieceShipmentDryIce = "Shipping_MultiPieceShipmentDryIce";
        public const string MultiPieceShipmentGroundORMD = "Shipping_MultiPieceShipmentGroundORGD";
        /// <summary>
        /// This value is also held by MultiPieceShipmentHazardousMaterialEdit, so the flag and the
        /// edit action share one string, and a switch can list only one of them.
        /// </summary>
        public const string MultiPieceShipmentHazardousMaterial = "Shipping_MultiPieceShipmentHazardousMaterial";

        /// <summary>
        /// The multi-piece reference keys, including an RMA number.
        /// </summary>
        public const string MultiPieceShipmentReference = "Shipping_MultiPieceShipmentReference";
        public const string MultiPieceShipmentPONumber = "Shipping_MultiPieceShipmentPONumber";
        public const string MultiPieceShipmentInvoiceNumber = "Shipping_MultiPieceShipmentInvoiceNumber";
        public const string MultiPieceShipmentRMANumber = "Shipping_MultiPieceShipmentRMANumber";

        /// <summary>
        /// The print-as-added option and the print, close, confirm, ship and delete-all actions on
        /// the multi-piece screen.
        /// </summary>
        public const string MultiPieceShipmentPrintPackagesasAdded = "Shipping_MultiPieceShipmentPrintPackagesasAdded";
        public const string MultiPieceShipmentPrint = "Shipping_MultiPieceShipmentPrint";
        public const string MultiPieceShipmentClose = "Shipping_MultiPieceShipmentClose";
        public const string MultiPieceShipmentConfirm = "Shipping_MultiPieceShipmentConfirm";
        public const string MultiPieceShipmentShip = "Shipping_MultiPieceShipmentShip";
        public const string MultiPieceShipmentDeleteAll = "Shipping_MultiPieceShipmentDeleteAll";

        /// <summary>
        /// These use a "MultiPiece" segment and are separate from the single-shipment pre-assigned
        /// tracking number keys.
        /// </summary>
        public const string MultiPieceShipmentPreAssignedTrackingNumberEnabled = "Shipping_MultiPiecePreAssignedTrackingNumber_Enabled";
        public const string MultiPieceShipmentPreAssignedTrackingNumberViewEdit = "Shipping_MultiPiecePreAssignedTrackingNumber_ViewEdit";

        /// <summary>
        /// Its value equals MultiPieceShipmentHazardousMaterial's. The dry ice edit key below has
        /// its own distinct value ending "Edit".
        /// </summary>
        public const string MultiPieceShipmentHazardousMaterialEdit = "Shipping_MultiPieceShipmentHazardousMaterial";

        public const string MultiPieceShipmentDryIceEdit = "Shipping_MultiPieceShipmentDryIceEdit";
        
        /// <summary>
        /// The package list, the add-package action and the close-with-print-as-you-go action
        /// complete the multi-piece keys.
        /// </summary>
        public const string MultiPieceShipmentPackages = "Shipping_MultiPieceShipmentPackages";

        public const string MultiPieceShipmentAddPackage = "Shipping_MultiPieceShipmentAddPackage";

        public const string MultiPieceShipmentClosePrintAsYouGo = "Shipping_MultiPieceShipmentClosePrintAsYouGo";

        #endregion

        #region NAFTA DIALOG FIELDS
        /// <summary>
        /// The NAFTA dialog keys start "Shipping_Nafta": producer and address fields, tax ID, the
        /// authorized signature group, and the close, clear and cancel buttons.
        /// </summary>
        public const string NaftaProducer = "Shipping_NaftaProducer";
        public const string NaftaContact = "Shipping_NaftaContact";
        public const string NaftaCompany = "Shipping_NaftaCompany";
        public const string NaftaAddress1 = "Shipping_NaftaAddress1";
        public const string NaftaAddress2 = "Shipping_NaftaAddress2";
        public const string NaftaCity = "Shipping_NaftaCity";
        public const string NaftaCountry = "Shipping_NaftaCountry";
        public const string NaftaPostalCode = "Shipping_NaftaPostalCode";
        public const string NaftaState = "Shipping_NaftaState";
        public const string NaftaTaxID = "Shipping_NaftaTaxID";
        public const string NaftaAuthorizedSignatureCompany = "Shipping_NaftaAuthorizedSignatureCompany";
        public const string NaftaAuthorizedSignatureContact = "Shipping_NaftaAuthorizedSignatureContact";
        public const string NaftaAuthorizedSignatureTitle = "Shipping_NaftaAuthorizedSignatureTitle";
        public const string NaftaAuthorizedSignaturePhone = "Shipping_NaftaAuthorizedSignaturePhone";
        public const string NaftaAuthorizedSignatureFax = "Shipping_NaftaAuthorizedSignatureFax";
        public const string NaftaCloseButton = "Shipping_NaftaCloseButton";
        public const string NaftaClearButton = "Shipping_NaftaClearButton";
        public const string NaftaCancelButton = "Shipping_NaftaCancelButton";
        /// <summary>
        /// The per-commodity NAFTA keys: producer, preference criterion, net cost and net cost
        /// country of origin. The preference criterion value carries a long extra suffix, so it
        /// must be copied exactly.
        /// </summary>
        public const string NaftaCommodityProducer = "Shipping_NaftaCommodityProducer";
        public const string NaftaPreferenceCriterion = "Shipping_NaftaPreferenceCriterion_60B2E9AC-22AF-49BD-8915-E12924FA3FB7";
        public const string NaftaNetCost = "Shipping_NaftaNetCost";
        public const string NaftaNetCostCountryOfOrigin = "Shipping_NaftaNetCostCountryOfOrigin";
        #endregion

        #region PRIORITY ALERT DIALOG FIELDS
        /// <summary>
        /// The priority alert dialog has two description lines and save, cancel and clear keys
        /// without a "Button" suffix.
        /// </summary>
        public const string PriorityAlertDescription1 = "Shipping_PriorityAlertDescription1";
        public const string PriorityAlertDescription2 = "Shipping_PriorityAlertDescription2";
        public const string PriorityAlertSave = "Shipping_PriorityAlertSave";
        public const string PriorityAlertCancel = "Shipping_PriorityAlertCancel";
        public const string PriorityAlertClear = "Shipping_PriorityAlertClear";
        #endregion

        #region EMAIL ALERTS DIALOG FIELDS

        /// <summary>
        /// Each email alert party has seven keys: address, language, format, and the shipment,
        /// tendered, exception and delivery notification flags. There are six parties (Sender,
        /// Recipient, Broker, Other1, Other2, Other3), so 42 keys follow this
        /// "Shipping_EmailAlerts&lt;Party&gt;&lt;Field&gt;" pattern.
        /// </summary>
        public const string EmailAlertsSenderEmailAddress = "Shipping_EmailAlertsSenderEmailAddress";
        public const string EmailAlertsSenderLanguage = "Shipping_EmailAlertsSenderLanguage";
        public const string EmailAlertsSenderEmailFormat = "Shipping_EmailAlertsSenderEmailFormat";
        public const string EmailAlertsSenderShipmentNotification = "Shipping_EmailAlertsSenderShipmentNotification";
        public const string EmailAlertsSenderTenderedNotification = "Shipping_EmailAlertsSenderTenderedNotification";
        public const string EmailAlertsSenderExceptionNotification = "Shipping_EmailAlertsSenderExceptionNotification";
        public const string EmailAlertsSenderDeliveryNotification = "Shipping_EmailAlertsSenderDeliveryNotification";
        public const string EmailAlertsRecipientEmailAddress = "Shipping_EmailAlertsRecipientEmailAddress";
        public const string EmailAlertsRecipientLanguage = "Shipping_EmailAlertsRecipientLanguage";
        public const string EmailAlertsRecipientEmailFormat = "Shipping_EmailAlertsRecipientEmailFormat";
        public const string EmailAlertsRecipientShipmentNotification = "Shipping_EmailAlertsRecipientShipmentNotification";
        public const string EmailAlertsRecipientTenderedNotification = "Shipping_EmailAlertsRecipientTenderedNotification";
        public const string EmailAlertsRecipientExceptionNotification = "Shipping_EmailAlertsRecipientExceptionNotification";
        public const string EmailAlertsRecipientDeliveryNotification = "Shipping_EmailAlertsRecipientDeliveryNotification";
        public const string EmailAlertsBrokerEmailAddress = "Shipping_EmailAlertsBrokerEmailAddress";
        public const string EmailAlertsBrokerLanguage = "Shipping_EmailAlertsBrokerLanguage";
        public const string EmailAlertsBrokerEmailFormat = "Shipping_EmailAlertsBrokerEmailFormat";
        public const string EmailAlertsBrokerShipmentNotification = "Shipping_EmailAlertsBrokerShipmentNotification";
        public const string EmailAlertsBrokerTenderedNotification = "Shipping_EmailAlertsBrokerTenderedNotification";
        public const string EmailAlertsBrokerExceptionNotification = "Shipping_EmailAlertsBrokerExceptionNotification";
        public const string EmailAlertsBrokerDeliveryNotification = "Shipping_EmailAlertsBrokerDeliveryNotification";
        /// <summary>
        /// The three "Other" parties are numbered 1 to 3 within the value, for example
        /// "Shipping_EmailAlertsOther2Language".
        /// </summary>
        public const string EmailAlertsOther1EmailAddress = "Shipping_EmailAlertsOther1EmailAddress";
        public const string EmailAlertsOther1Language = "Shipping_EmailAlertsOther1Language";
        public const string EmailAlertsOther1EmailFormat = "Shipping_EmailAlertsOther1EmailFormat";
        public const string EmailAlertsOther1ShipmentNotification = "Shipping_EmailAlertsOther1ShipmentNotification";
        public const string EmailAlertsOther1TenderedNotification = "Shipping_EmailAlertsOther1TenderedNotification";
        public const string EmailAlertsOther1ExceptionNotification = "Shipping_EmailAlertsOther1ExceptionNotification";
        public const string EmailAlertsOther1DeliveryNotification = "Shipping_EmailAlertsOther1DeliveryNotification";
        public const string EmailAlertsOther2EmailAddress = "Shipping_EmailAlertsOther2EmailAddress";
        public const string EmailAlertsOther2Language = "Shipping_EmailAlertsOther2Language";
        public const string EmailAlertsOther2EmailFormat = "Shipping_EmailAlertsOther2EmailFormat";
        public const string EmailAlertsOther2ShipmentNotification = "Shipping_EmailAlertsOther2ShipmentNotification";
        public const string EmailAlertsOther2TenderedNotification = "Shipping_EmailAlertsOther2TenderedNotification";
        public const string EmailAlertsOther2ExceptionNotification = "Shipping_EmailAlertsOther2ExceptionNotification";
        public const string EmailAlertsOther2DeliveryNotification = "Shipping_EmailAlertsOther2DeliveryNotification";
        public const string EmailAlertsOther3EmailAddress = "Shipping_EmailAlertsOther3EmailAddress";
        public const string EmailAlertsOther3Language = "Shipping_EmailAlertsOther3Language";
        public const string EmailAlertsOther3EmailFormat = "Shipping_EmailAlertsOther3EmailFormat";
        public const string EmailAlertsOther3ShipmentNotification = "Shipping_EmailAlertsOther3ShipmentNotification";
        public const string EmailAlertsOther3TenderedNotification = "Shipping_EmailAlertsOther3TenderedNotification";
        public const string EmailAlertsOther3ExceptionNotification = "Shipping_EmailAlertsOther3ExceptionNotification";
        public const string EmailAlertsOther3DeliveryNotification = "Shipping_EmailAlertsOther3DeliveryNotification";
        /// <summary>
        /// The email alerts dialog ends with a personal message and a close button. It has no save,
        /// cancel or clear keys, unlike most dialogs in this class.
        /// </summary>
        public const string EmailAlertsPersonalMessage = "Shipping_EmailAlertsPersonalMessage";
        public const string EmailAlertsCloseButton = "Shipping_EmailAlertsCloseButton";
        #endregion

        #region TRACKING DIALOG FIELDS
        /// <summary>
        /// Field containing the Tracking Number
        /// </summary>
        public const string TrackingScreenTrackingNumber = "Shipping_TrackingScreenTrackingNumber";
        /// <summary>
        /// Button constant that will execute the "Find" command
        /// </summary>
        public const string TrackingScreenFindButton = "Shipping_TrackingScreenFindButton";
        /// <summary>
        /// Button constant that will execute the "Cancel" command
        /// </summary>
        public const string TrackingScreenCancelButton = "Shipping_TrackingScreenCancelButton";
        #endregion

    }
}
