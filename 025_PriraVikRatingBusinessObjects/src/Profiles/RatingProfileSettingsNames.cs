namespace PriraVik.Rating.BusinessObjects.Profiles;

/// <summary>
/// Profile settings names
/// </summary>
public static class RatingProfileSettingsNames
{
    #region Specials services

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> Special Services --> Siganture Option Type
    /// </summary>
    public const string Rating_SpecSvc_SignatureOptionsType = "Select Signature Type";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> Special Services --> Home Delivery Type
    /// </summary>
    public const string Rating_SpecSvc_HomeDeliveryType = "Select Home Delivery Type";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> Special Services --> Returns Type
    /// </summary>
    public const string Rating_SpecSvc_ReturnsType = "Select Returns Type";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> Special Services --> Alcohol
    /// </summary>
    public const string Rating_SpecSvc_Alcohol = "Enable Alcohol";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> Special Services --> COD
    /// </summary>
    public const string Rating_SpecSvc_COD = "Enable COD";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> Special Services --> Dropoff Type
    /// </summary>
    public const string Rating_SpecSvc_DropOffType = "Select Dropoff Type";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> Special Services --> Priority Alert Type
    /// </summary>
    public const string Rating_SpecSvc_PriorityAlertType = "Select Priority Alert Type";

    #endregion

    #region General

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Default Search Field
    /// </summary>
    public const string Rating_General_DefaultSearchFieldType = "Address/Integration Field";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Rating Type
    /// </summary>
    public const string Rating_General_SelectedRatingType = "Select Rating Type";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Shipment Type
    /// </summary>
    public const string Rating_General_SelectedShipmentType = "Select Shipment Type";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Default Service    
    /// </summary>
    public const string Rating_General_DefaultServiceType = "Service";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Default Currency    
    /// </summary>
    public const string Rating_General_DefaultCurrency = "Currency";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Default Package Type
    /// </summary>
    public const string Rating_General_DefaultPackageType = "Package Type";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Default Weight    
    /// </summary>
    public const string Rating_General_DefaultWeight = "Package Weight";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Default Weight Type
    /// </summary>
    public const string Rating_General_DefaultWeightType = "Weight Type";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Dimensions    
    /// </summary>
    public const string Rating_General_DefaultDimensionMeasurementType = "Dim Measurement Type";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Sender   
    /// </summary>
    public const string Rating_General_DefaultSenderID = "Sender ID";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Display Charge Type   
    /// </summary>
    public const string Rating_General_DefaultDisplayChargeType = "Select Display Charge Type";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Rating Type Visibility Option  
    /// </summary>
    public const string Rating_General_DefaultRatingTypeVisibility = "Select Rating Type Visibility Option";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Shipment Type Visibility Option  
    /// </summary>
    public const string Rating_General_DefaultShipmentTypeVisibility = "Select Shipment Type Visibility Option";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Disable Rate Breakdown
    /// </summary>
    public const string Rating_General_DisableRateBreakdown = "Disable Rate Breakdown";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Prompt For Reference When Printing Quote
    /// </summary>
    public const string Rating_General_PromptForReferenceWhenPrintingQuote = "Prompt For Shipment Reference When Printing Quote";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Default Recipient Country
    /// </summary>
    public const string Rating_General_DefaultRecipientCountry = "Recipient Country";

    /// <summary>
    /// Represents the Profile Setting Name for Rating --> General --> Display Rate Zone
    /// </summary>
    public const string Rating_General_DisplayRateZone = "Display Rate Zone";

    #endregion

    #region Package

    /// <summary>
    /// Represents the Profile Setting Name for Package Tab --> One Rate Checkbox.
    /// </summary>
    public const string Rating_Package_IsOneRateEnabled = "Is One Rate Enabled?";

    /// <summary>
    /// Represents the Profile Setting Name for Package Tab --> SmartPost Hub ID.
    /// </summary>
    public const string Rating_Package_SmartPostHubID = "SmartPost HubID";

    /// <summary>
    /// Represents the Profile Setting Name for Package Tab --> SmartPost Endorsement Type.
    /// </summary>
    public const string Rating_Package_SmartPostEndorsementType = "SmartPost Endorsement Type";

    /// <summary>
    /// Represents the Profile Setting Name for Package Tab --> Residential Checkbox.
    /// </summary>
    public const string Rating_Package_DefaultResidential = "Default to Residential";

    /// <summary>
    /// Represents the Profile Setting Name for Package Tab --> Mailing Method --> Dimension Requirement Checkbox.
    /// </summary>
    public const string Rating_Package_RequireDimensions = "Require Dimensions";

    /// <summary>
    /// Represents the Profile Setting Name for Package Tab --> BrokerType type combobox.
    /// </summary>
    public const string Rating_Package_SelectBrokerType = "Select Broker Type";

    /// <summary>
    /// Represents the Profile Setting Name for Package Tab --> Show Commodities Tab.
    /// </summary>
    public const string Rating_Package_CommoditiesShowTab = "Enable Commodities Tab";

    #endregion

    #region Freight

    /// <summary>
    /// Represents the Profile Setting Name for FSQ --> Package Type.
    /// </summary>
    public const string Rating_LTLFreight_PackageType = "LTL Freight Package Type";

    /// <summary>
    /// Represents the Profile Setting Name for FSQ --> Freight Class.
    /// </summary>
    public const string Rating_LTLFreight_FreightClass = "LTL Freight Class";

    /// <summary>
    /// Represents the Profile Setting Name for FSQ --> Payment Type.
    /// </summary>
    public const string Rating_LTLFreight_PaymentType = "LTL Freight Payment Type";

    /// <summary>
    /// Represents the Profile Setting Name for FSQ --> Payment Terms.
    /// </summary>
    public const string Rating_LTLFreight_PaymentTerms = "LTL Freight Payment Terms";

    /// <summary>
    /// Represents the Profile Setting Name for FSQ --> Show Freight Spot Quote Tab.
    /// </summary>
    public const string Rating_FSQShowTab = "Enable Freight Spot Quote Tab";

    /// <summary>
    /// Represents the Profile Setting Name for FSQ --> Sender On Top.
    /// </summary>
    public const string Rating_FSQSenderOnTop = "Freight Spot Quote Sender On Top";

    /// <summary>
    /// Represents the Profile Setting Name for Main Tab --> Sender On Top.
    /// </summary>
    public const string Rating_MainSenderOnTop = "Main Tab Sender On Top";

    #endregion


    #region Freight Direct 

    /// <summary>
    /// Represents the Profile Setting Name for Freight Direct --> Include Small Package Rating.
    /// </summary>
    public const string Rating_LTLFreight_IncludeSmallPkgRating = "Include Small Package Rating";

    /// <summary>
    /// Represents the Profile Setting Name for Freight Direct --> Freight Direct Type.
    /// </summary>
    public const string Rating_LTLFreight_FreightDirectType = "Freight Direct Type";
    #endregion

    #region Handling Charges

    /// <summary>
    /// Represents the Profile Setting Name for Handling Charge Application Type.
    /// </summary>
    public const string Rating_Handling_HandlingChargeApplcationType = " Application Type";

    /// <summary>
    /// Represents the Profile Setting Name for Ground Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Basic_GroundHandlingChargeAmount1 = "Basic Ground Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Ground Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Basic_GroundHandlingChargeType1 = "Basic Ground Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Ground Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Basic_GroundHandlingChargeAmount2 = "Basic Ground Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Ground Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Basic_GroundHandlingChargeType2 = "Basic Ground Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Express Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Basic_ExpressHandlingChargeType1 = "Basic Express Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Express Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Basic_ExpressHandlingChargeAmount1 = "Basic Express Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Express Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Basic_ExpressHandlingChargeType2 = "Basic Express Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Express Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Basic_ExpressHandlingChargeAmount2 = "Basic Express Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for SmartPost Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Basic_SmartPostHandlingChargeAmount1 = "Basic SmartPost Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for SmartPost Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Basic_SmartPostHandlingChargeType1 = "Basic SmartPost Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for SmartPost Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Basic_SmartPostHandlingChargeAmount2 = "Basic SmartPost Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for SmartPost Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Basic_SmartPostHandlingChargeType2 = "Basic SmartPost Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Express Freight Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Basic_ExpFreight_HandlingChargeType1 = "Basic Express Freight Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Express Freight Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Basic_ExpFreight_HandlingChargeAmount1 = "Basic Express Freight Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Express Freight Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Basic_ExpFreight_HandlingChargeType2 = "Basic Express Freight Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Express Freight Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Basic_ExpFreight_HandlingChargeAmount2 = "Basic Express Freight Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for LTLFreight Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Basic_LTLFreight_HandlingChargeType1 = "Basic LTL Freight Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for LTLFreight Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Basic_LTLFreight_HandlingChargeAmount1 = "Basic LTL Freight Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for LTLFreight Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Basic_LTLFreight_HandlingChargeType2 = "Basic LTL Freight Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for LTLFreight Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Basic_LTLFreight_HandlingChargeAmount2 = "Basic LTL Freight Additional Handling Amount2";


    #region New Profile Settings

    /// <summary>
    /// Represents the Profile Setting Name for First Overnight Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_FirstOvernightHandlingChargeAmount1 = "Adv First Overnight Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for First Overnight Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_FirstOvernighHandlingChargeType1 = "Adv First Overnight Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for First Overnight Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_FirstOvernighHandlingChargeAmount2 = "Adv First Overnight Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for First Overnight Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_FirstOvernighHandlingChargeType2 = "Adv First Overnight Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Priority Overnight Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_PriorityOvernightHandlingChargeAmount1 = "Adv Priority Overnight Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Priority Overnight Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_PriorityOvernighHandlingChargeType1 = "Adv Priority Overnight Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Priority Overnight Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_PriorityOvernighHandlingChargeAmount2 = "Adv Priority Overnight Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Priority Overnight Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_PriorityOvernighHandlingChargeType2 = "Adv Priority Overnight Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Standard Overnight Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_StandOvernightHandlingChargeAmount1 = "Adv Standard Overnight Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Standard Overnight Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_StandOvernightHandlingChargeType1 = "Adv Standard Overnight Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Standard Overnight Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_StandOvernightHandlingChargeAmount2 = "Adv Standard Overnight Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Standard Overnight Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_StandOvernightHandlingChargeType2 = "Adv Standard Overnight Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 2Day Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayHandlingChargeAmount1 = "Adv 2Day Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 2Day Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayHandlingChargeType1 = "Adv 2Day Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 2Day Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayHandlingChargeAmount2 = "Adv 2Day Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 2Day Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayHandlingChargeType2 = "Adv 2Day Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 2Day AM Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayAMHandlingChargeAmount1 = "Adv 2Day AM Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 2Day AM Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayAMHandlingChargeType1 = "Adv 2Day AM Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for  Adv 2Day AM Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayAMHandlingChargeAmount2 = "Adv 2Day AM Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for  Adv 2Day AM Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayAMHandlingChargeType2 = "Adv 2Day AM Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Express Saver Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_ExpSavHandlingChargeAmount1 = "Adv Express Saver Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Express Saver Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_ExpSavHandlingChargeType1 = "Adv Express Saver Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Express Saver Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_ExpSavHandlingChargeAmount2 = "Adv Express Saver Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Express Saver Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_ExpSavHandlingChargeType2 = "Adv Express Saver Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Ground Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_GroundHandlingChargeAmount1 = "Adv Ground Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Ground Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_GroundHandlingChargeType1 = "Adv Ground Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Ground Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_GroundHandlingChargeAmount2 = "Adv Ground Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Ground Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_GroundHandlingChargeType2 = "Adv Ground Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Ground MWT Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_GroundMWTHandlingChargeAmount1 = "Adv Ground MWT Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Ground MWT Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_GroundMWTHandlingChargeType1 = "Adv Ground MWT Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Ground MWT Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_GroundMWTHandlingChargeAmount2 = "Adv Ground MWT Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Ground MWT Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_GroundMWTHandlingChargeType2 = "Adv Ground MWT Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Home Delivery Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_HomeDelHandlingChargeAmount1 = "Adv Home Delivery Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Home Delivery Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_HomeDelHandlingChargeType1 = "Adv Home Delivery Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Home Delivery Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_HomeDelHandlingChargeAmount2 = "Adv Home Delivery Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv Home Delivery Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_HomeDelHandlingChargeType2 = "Adv Home Delivery Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Europe First Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_EuropeFirstHandlingChargeAmount1 = "Adv Europe First Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Europe First Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_EuropeFirstHandlingChargeType1 = "Adv Europe First Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Europe First Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_EuropeFirstHandlingChargeAmount2 = "Adv Europe First Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Europe First Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_EuropeFirstHandlingChargeType2 = "Adv Europe First Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Intl First Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlFirstHandlingChargeAmount1 = "Adv International First Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Intl First Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlFirstHandlingChargeType1 = "Adv International First Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Intl First Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlFirstHandlingChargeAmount2 = "Adv International First Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Intl First Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlFirstHandlingChargeType2 = "Adv International First Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Priority Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlPriorityHandlingChargeAmount1 = "Adv International Priority Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Priority Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlPriorityHandlingChargeType1 = "Adv International Priority Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Priority Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlPriorityHandlingChargeAmount2 = "Adv International Priority Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Priority Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlPriorityHandlingChargeType2 = "Adv International Priority Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Economy Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlEconHandlingChargeAmount1 = "Adv International Economy Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Economy Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlEconHandlingChargeType1 = "Adv International Economy Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Economy Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlEconHandlingChargeAmount2 = "Adv International Economy Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Economy Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlEconHandlingChargeType2 = "Adv International Economy Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for 1Day Freight Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_1DayFreightHandlingChargeAmount1 = "Adv 1Day Freight Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 1Day Freight Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_1DayFreightHandlingChargeType1 = "Adv 1Day Freight Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 1Day Freight Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_1DayFreightHandlingChargeAmount2 = "Adv 1Day Freight Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 1Day Freight Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_1DayFreightHandlingChargeType2 = "Adv 1Day Freight Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 2Day Freight Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayFreightHandlingChargeAmount1 = "Adv 2Day Freight Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 2Day Freight Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayFreightHandlingChargeType1 = "Adv 2Day Freight Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 2Day Freight Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayFreightHandlingChargeAmount2 = "Adv 2Day Freight Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 2Day Freight Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_2DayFreightHandlingChargeType2 = "Adv 2Day Freight Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 3Day Freight Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_3DayFreightHandlingChargeAmount1 = "Adv 3Day Freight Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 3Day Freight Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_3DayFreightHandlingChargeType1 = "Adv 3Day Freight Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 3Day Freight Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_3DayFreightHandlingChargeAmount2 = "Adv 3Day Freight Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv 3Day Freight Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_3DayFreightHandlingChargeType2 = "Adv 3Day Freight Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Priority Freight Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlPOFreightHandlingChargeAmount1 = "Adv International Priority Freight Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Priority Freight Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlPOFreightHandlingChargeType1 = "Adv International Priority Freight Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Priority Freight Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlPOFreightHandlingChargeAmount2 = "Adv International Priority Freight Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Priority Freight Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlPOFreightHandlingChargeType2 = "Adv International Priority Freight Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Economy Freight Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlEconFreightHandlingChargeAmount1 = "Adv International Economy Freight Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Economy Freight Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlEconFreightHandlingChargeType1 = "Adv International Economy Freight Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Economy Freight Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlEconFreightHandlingChargeAmount2 = "Adv International Economy Freight Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Intl Economy Freight Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_IntlEconFreightHandlingChargeType2 = "Adv International Economy Freight Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv LTLFreight Priority Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_LTLFreightPriorityHandlingChargeAmount1 = "Adv LTL Freight Priority Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv LTLFreight Priority Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_LTLFreightPriorityHandlingChargeType1 = "Adv LTL Freight Priority Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv LTLFreight Priority Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_LTLFreightPriorityHandlingChargeAmount2 = "Adv LTL Freight Priority Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv LTLFreight Priority Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_LTLFreightPriorityHandlingChargeType2 = "Adv LTL Freight Priority Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv LTLFreight Economy Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_LTLFreightEconomyHandlingChargeAmount1 = "Adv LTL Freight Economy Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv LTLFreight Economy Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_LTLFreightEconomyHandlingChargeType1 = "Adv LTL Freight Economy Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv LTLFreight Economy Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_LTLFreightEconomyHandlingChargeAmount2 = "Adv LTL Freight Economy Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv LTLFreight Economy Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_LTLFreightEconomyHandlingChargeType2 = "Adv LTL Freight Economy Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv SmartPost Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_SmartPostHandlingChargeAmount1 = "Adv SmartPost Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv SmartPost Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_SmartPostHandlingChargeType1 = "Adv SmartPost Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv SmartPost Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_SmartPostHandlingChargeAmount2 = "Adv SmartPost Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv SmartPost Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_SmartPostHandlingChargeType2 = "Adv SmartPost Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for First Overnight Freight Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_FirstOvernightFreightHandlingChargeAmount1 = "Adv First Overnight Freight Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for First Overnight Freight Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_FirstOvernightFreightHandlingChargeType1 = "Adv First Overnight Freight Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for First Overnight Freight Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_FirstOvernightFreightHandlingChargeAmount2 = "Adv First Overnight Freight Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for First Overnight Freight Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_FirstOvernightFreightHandlingChargeType2 = "Adv First Overnight Freight Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Basic Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectBasicHandlingChargeAmount1 = "Adv Freight Direct Basic Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Basic Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectBasicHandlingChargeType1 = "Adv Freight Direct Basic Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Basic Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectBasicHandlingChargeAmount2 = "Adv Freight Direct Basic Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Basic Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectBasicHandlingChargeType2 = "Adv Freight Direct Basic Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect ByAppt Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectByApptHandlingChargeAmount1 = "Adv Freight Direct by Appt Add Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect ByAppt Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectByApptHandlingChargeType1 = "Adv Freight Direct by Appt Add Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect ByAppt Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectByApptHandlingChargeAmount2 = "Adv Freight Direct by Appt Add Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect ByAppt Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectByApptHandlingChargeType2 = "Adv Freight Direct by Appt Add Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Standard Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectStandardHandlingChargeAmount1 = "Adv Freight Direct Standard Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Standard Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectStandardHandlingChargeType1 = "Adv Freight Direct Standard Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Standard Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectStandardHandlingChargeAmount2 = "Adv Freight Direct Standard Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Standard Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectStandardHandlingChargeType2 = "Adv Freight Direct Standard Additional Handling Type2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Premium Handling Charge Amount1.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectPremiumHandlingChargeAmount1 = "Adv Freight Direct Premium Additional Handling Amount1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Premium Handling Charge Type1.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectPremiumHandlingChargeType1 = "Adv Freight Direct Premium Additional Handling Type1";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Premium Handling Charge Amount2.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectPremiumHandlingChargeAmount2 = "Adv Freight Direct Premium Additional Handling Amount2";

    /// <summary>
    /// Represents the Profile Setting Name for Adv FreightDirect Premium Handling Charge Type2.
    /// </summary>
    public const string Rating_Handling_Advanced_FreightDirectPremiumHandlingChargeType2 = "Adv Freight Direct Premium Additional Handling Type2";
    #endregion

    #endregion

}
