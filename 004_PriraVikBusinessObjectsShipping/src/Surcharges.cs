/*
 * Lists surcharge kinds, each with display text held in a Description attribute. Every member has
 * an explicit value, running from 0 to 78 with no gaps or duplicates, so reordering the lines
 * changes no value. Unlike the signature and SmartPost enums beside it, this enum has no drop-down
 * label or FSMS code attributes, so the description is the only text tied to a member here.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
 public enum Surcharges
 {
    /// <summary>
    /// UNKNOWN is 0, which is the default for any Surcharges field or array element, so a value
    /// that was never set reads as UNKNOWN.
    /// </summary>
    [Description("Unknown")]
    UNKNOWN = 0,   
    [Description("Delivery Confirmation")]
    DELIVERY_CONFIRMATION = 1,
    [Description("Documentation Fee")]
    DOCUMENTATION_FEE = 2, 
    [Description("EMail Label")]
    EMAIL_LABEL = 3,
    [Description("Europe First")]
    EUROPE_FIRST = 4,
    [Description("Exhibition")]
    EXHIBITION = 5,
    [Description("Export")]
    EXPORT = 6,  
    [Description("PriraVik Tag")]
    PRIRAVIK_TAG = 7,  
    [Description("Fice")]
    FICE = 8,
    [Description("Flatbed")]
    FLATBED = 9,
    [Description("Freight Guarantee")]
    FREIGHT_GUARANTEE = 10,
    [Description("Freight on Value")]
    FREIGHT_ON_VALUE = 11,
    [Description("Hold at Location")]
    HOLD_AT_LOCATION = 12,
    //{SCAN-25534}
    [Description("Excess Value")]
    ExcessValue = 13,
    [Description("Insured Value")]
    INSURED_VALUE = 14,
    /// <summary>
    /// LIFTGATE_DELIVERY and LIFTGATE_PICKUP split one kind into separate delivery and pickup
    /// members, as do the limited-access, metro and regional-mall pairs that follow.
    /// </summary>
    [Description("Liftgate Delivery")]
    LIFTGATE_DELIVERY = 15,
    [Description("Liftgate Pickup")]
    LIFTGATE_PICKUP = 16,
    [Description("Limited Access Delivery")]
    LIMITED_ACCESS_DELIVERY = 17,
    [Description("Limited Access Pickup")]
    LIMITED_ACCESS_PICKUP = 18,
    [Description("Metro Delivery")]
    METRO_DELIVERY = 19,
    [Description("Metro Pickup")]
    METRO_PICKUP = 20,
    [Description("Non-Machinable")]
    NON_MACHINABLE = 21,
    [Description("On-Call Pickup")]
    ON_CALL_PICKUP = 22,
    [Description("Piece Count Verification")]
    PIECE_COUNT_VERIFICATION = 23,
    [Description("Pre-Delivery Notification")]
    PRE_DELIVERY_NOTIFICATION = 24,
    [Description("Protection From Freezing")]
    PROTECTION_FROM_FREEZING = 25,
    [Description("Regional Mall Delivery")]
    REGIONAL_MALL_DELIVERY = 26,
    [Description("Regional Mall Pickup")]
    REGIONAL_MALL_PICKUP = 27,
    [Description("Residential Pickup")]
    RESIDENTIAL_PICKUP = 28,
    [Description("Return Label")]
    RETURN_LABEL = 29,
    [Description("Tarp")]
    TARP = 30,
    [Description("Transmart Service Fee")]
    TRANSMART_SERVICE_FEE = 31,
    //{Low: Addional item to 4845} 
    [Description("Cut Flowers")]
    CUT_FLOWERS = 32,
    //{Optionally, 132172} 
    [Description("Canadian Destination")]
    CANADIAN_DESTINATION = 33,
    //{187531}
    [Description("Clearance Entry Fee")]
    CLEARANCE_ENTRY_FEE = 34,
    //{189632: Adding the brokerSelect field}
    [Description("Broker Select Option")]
    BROKER_SELECT_OPTION = 35,
    //{213949: Adding the AncliaryFeeAmount}  
    [Description("Ancillary Fee")]
    ANCILLARY_FEE = 36,
    /// <summary>
    /// From here the names change from upper snake case to Pascal case, and the values continue the
    /// sequence on from 36.
    /// </summary>
    [Description("AHS Dimension")]
    AHSDimension = 37,
    [Description("AHS Package")]
    AHSPackage = 38,
    [Description("AHS Weight")]
    AHSWeight = 39, 
    [Description("Alaska Obsolete Value")]
    AlaskaObsoletevalue = 40,
    [Description("Appointment Delivery")]
    AppointmentDelivery = 41,
    /// <summary>
    /// Names shared with SpecialServiceTypes have unrelated numbers. COD is 42 here but 3 there,
    /// SaturdayDelivery is 72 against 14, and DeclaredValue is 45 against 60050. Converting between
    /// the two enums must therefore go by name or by an explicit mapping, never by a numeric cast.
    /// </summary>
    [Description("COD")]
    COD = 42,
    [Description("Dangerous Goods")]
    DangerousGoods = 43,
    [Description("Date Certain Delivery")]
    DateCertainDelivery = 44,
    [Description("Declared Value")]
    DeclaredValue = 45,
    [Description("Delivery Area")]
    DeliveryArea = 46,
    /// <summary>
    /// The delivery area surcharges fill 46 to 56, split by region and by commercial or residential
    /// address.
    /// </summary>
    [Description("Delivery Area Surcharge Alaska Commercial")]
    DeliveryAreaSurchargeAlaskaCommercial = 47,
    [Description("Delivery Area Surcharge Residential")]
    DeliveryAreaSurchargeAlaskaResidential = 48,
    [Description("Delivery Area Surcharge Commercial")]
    DeliveryAreaSurchargeCommercial = 49,
    [Description("Delivery Area Surcharge Extended Commercial")]
    DeliveryAreaSurchargeExtendedCommercial = 50,
    [Description("Delivery Area Surcharge Extended Residential")]
    DeliveryAreaSurchargeExtendedResidential = 51,
    [Description("Delivery Area Surcharge Hawaii Commercial")]
    DeliveryAreaSurchargeHawaiiCommercial = 52,
    [Description("Delivery Area Surcharge Hawaii Residential")]
    DeliveryAreaSurchargeHawaiiResidential = 53,
    [Description("Delivery Area Surcharge Intra-Hawaii Commercial")]
    DeliveryAreaSurchargeIntraHawaiiCommercial = 54,
    [Description("Delivery Area Surcharge Intra-Hawaii Residential")]
    DeliveryAreaSurchargeIntraHawaiiResidential = 55,
    [Description("Delivery Area Surcharge Residential")]
    DeliveryAreaSurchargeResidential = 56,
    [Description("Evening Delivery")]
    EveningDelivery = 57,
    [Description("Extra Hours")]
    ExtraHours = 58,
    [Description("PriraVik Priority Alert")]
    PriraVikPriorityAlert = 59,
    [Description("Fuel")]
    Fuel = 60,
    [Description("Hawaii Obsolete Value")]
    HawaiiObsoletevalue = 61,
    [Description("HST")]
    HST = 62,
    [Description("Inside Delivery")]
    InsideDelivery = 63, 
    [Description("Inside Pickup")]
    InsidePickup = 64,
    [Description("Offshore")]
    Offshore = 65,
    [Description("Outside Delivery Area")]
    OutsideDeliveryArea = 66,
    [Description("Outside Pickup Area")]
    OutsidePickupArea = 67,
    [Description("Oversize")]
    Oversize = 68,
    [Description("Non-Standard Package")]
    NonStandardPackage = 69,
    [Description("PST")]
    PST = 70,
    [Description("Residential")]
    Residential = 71,
    [Description("Saturday Delivery")]
    SaturdayDelivery = 72,
    [Description("Saturday Pickup")]
    SaturdayPickup = 73,
    [Description("Ship Alert")]
    ShipAlert = 74,
    [Description("Signature Delivery")]
    SignatureDelivery = 75,
    [Description("Sunday Delivery")]
    SundayDelivery = 76,
    [Description("Third Party Consignee")]
    ThirdPartyConsignee = 77, 
    /// <summary>
    /// DryIce has the highest value, 78, so a member added after it continues the gap-free run at
    /// 79.
    /// </summary>
    [Description("Dry Ice")]
    DryIce = 78,


 }
}
