/*
 * Lists special service types, each with a Description and, apart from NONE, a
 * WebServicesTranslation text in upper case with underscores. Values are explicit: NONE is 0 and
 * the rest run from 10 to 210 in steps of five, with 105 unused, so an integer read back maps to
 * at most one member.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Leading zeros in values such as 010 and 080 do not make octal numbers in C#; 010 is ten and
    /// 080 is eighty.
    /// </summary>
    public enum WebServiceSpecialServiceType
    {
        /// <summary>
        /// NONE is the only member with a DropDownDisplay text and the only one without a
        /// translation.
        /// </summary>
        [DropDownDisplay("Select Special Service Type")]
        [Description("None")]        
        NONE = 000,
        /// <summary>
        /// The Description adds a bracketed short form, "(BSO)", that the translation text
        /// "BROKER_SELECT_OPTION" does not carry.
        /// </summary>
        [Description("PriraVik International Broker Select (BSO)")]
        [WebServicesTranslation("BROKER_SELECT_OPTION")]
        BrokerSelectOption = 010,
        [Description("Call Before Delivery")]
        [WebServicesTranslation("CALL_BEFORE_DELIVERY")]
        CallBeforeDelivery = 015,
        /// <summary>
        /// COD is 20 here and 315 in WebServicePackageSpecialServiceType, though both translate to
        /// "COD", so the numbers of the two enums cannot be swapped for one another.
        /// </summary>
        [Description("PriraVik Collect on Delivery (C.O.D.)")]
        [WebServicesTranslation("COD")]
        COD = 020,
        [Description("Custom Delivery Window")]
        [WebServicesTranslation("CUSTOM_DELIVERY_WINDOW")]
        CustomDeliveryWindow = 025,
        [Description("Cut Flowers")]
        [WebServicesTranslation("CUT_FLOWERS")]
        CutFlowers = 030,
        [Description("Dangerous Goods (DG) Service")]
        [WebServicesTranslation("DANGEROUS_GOODS")]
        DangerousGoods = 035,
        /// <summary>
        /// The member name is singular but the translation text is plural,
        /// "DO_NOT_BREAK_DOWN_PALLETS", so the text cannot be rebuilt from the name.
        /// </summary>
        [Description("Do Not Break Down Pallet")]
        [WebServicesTranslation("DO_NOT_BREAK_DOWN_PALLETS")]
        DoNotBreakDownPallet = 040,
        [Description("Do Not Stack Pallets")]
        [WebServicesTranslation("DO_NOT_STACK_PALLETS")]
        DoNotStackPallets = 045,
        [Description("Dry Ice")]
        [WebServicesTranslation("DRY_ICE")]
        DryIce = 050,
        [Description("East Coast Special")]
        [WebServicesTranslation("EAST_COAST_SPECIAL")]
        EastCoastSpecial = 055,
        /// <summary>
        /// As with HAL and ITAR, the member name is the short form from its Description, while the
        /// translation spells the whole phrase out.
        /// </summary>
        [Description("Electronic Trade Documents (ETD)")]
        [WebServicesTranslation("ELECTRONIC_TRADE_DOCUMENTS")]
        ETD = 060,
        [Description("Event Notification")]
        [WebServicesTranslation("EVENT_NOTIFICATION")]
        EventNotification = 065,
        [Description("Exclude From Consolidation")]
        [WebServicesTranslation("EXCLUDE_FROM_CONSOLIDATION")]
        ExcludeFromConsolidation = 070,
        [Description("Extreme Length")]
        [WebServicesTranslation("EXTREME_LENGTH")]
        ExtremeLength = 075,
        /// <summary>
        /// The member is named OneRate, but its translation text is "PRIRAVIK_ONE_RATE". Keep the
        /// attribute when renaming.
        /// </summary>
        [Description("PriraVik One Rate")]
        [WebServicesTranslation("PRIRAVIK_ONE_RATE")]
        OneRate = 080,
        [Description("Food")]
        [WebServicesTranslation("FOOD")]
        Food = 085,
        [Description("Freight Guarantee")]
        [WebServicesTranslation("FREIGHT_GUARANTEE")]
        FreightGuarantee = 090,
        [Description("Freight To Collect")]
        [WebServicesTranslation("FREIGHT_TO_COLLECT")]
        FreightToCollect = 095,
        [Description("Future Day Shipment")]
        [WebServicesTranslation("FUTURE_DAY_SHIPMENT")]
        FutureDayShipment = 100,
        /// <summary>
        /// HAL jumps to 110 after FutureDayShipment at 100; no member has 105.
        /// </summary>
        [Description("Hold at Location Service (HAL)")]
        [WebServicesTranslation("HOLD_AT_LOCATION")]
        HAL = 110,
        [Description("Home Delivery Premium")]
        [WebServicesTranslation("HOME_DELIVERY_PREMIUM")]
        HomeDeliveryPremium = 115,
        [Description("Inside Delivery")]
        [WebServicesTranslation("INSIDE_DELIVERY")]
        InsideDelivery = 120,
        [Description("Inside Pickup")]
        [WebServicesTranslation("INSIDE_PICKUP")]
        InsidePickup = 125,
        [Description("PriraVik International Controlled Export")]
        [WebServicesTranslation("INTERNATIONAL_CONTROLLED_EXPORT_SERVICE")]
        InternationalControlledExport = 130,
        [Description("International Traffic in Arms Regulations (ITAR)")]
        [WebServicesTranslation("INTERNATIONAL_TRAFFIC_IN_ARMS_REGULATIONS")]
        ITAR = 135,
        [Description("Liftgate at Delivery")]
        [WebServicesTranslation("LIFTGATE_DELIVERY")]
        LiftgateAtDelivery = 140,
        [Description("Liftgate at Pickup")]
        [WebServicesTranslation("LIFTGATE_PICKUP")]
        LiftgateAtPickup = 145,
        [Description("Limited Access Delivery")]
        [WebServicesTranslation("LIMITED_ACCESS_DELIVERY")]
        LimitedAccessDelivery = 150,
        [Description("Limited Access Pickup")]
        [WebServicesTranslation("LIMITED_ACCESS_PICKUP")]
        LimitedAccessPickup = 155,
        [Description("Over Length")]
        [WebServicesTranslation("OVER_LENGTH")]
        OverLength = 160,
        [Description("Pending Shipment")]
        [WebServicesTranslation("PENDING_SHIPMENT")]
        PendingShipment = 165,
        [Description("Pharmacy Delivery")]
        [WebServicesTranslation("PHARMACY_DELIVERY")]
        PharmacyDelivery = 170,
        [Description("Poison")]
        [WebServicesTranslation("POISON")]
        Poison = 175,
        /// <summary>
        /// The member name and translation text are worded differently here, FreezableProtection
        /// against "PROTECTION_FROM_FREEZING", as with HAL and "HOLD_AT_LOCATION".
        /// </summary>
        [Description("Freezable Protection")]
        [WebServicesTranslation("PROTECTION_FROM_FREEZING")]
        FreezableProtection = 180,
        [Description("Returns Clearance")]
        [WebServicesTranslation("RETURNS_CLEARANCE")]
        ReturnsClearance = 185,
        [Description("Return Shipment")]
        [WebServicesTranslation("RETURN_SHIPMENT")]
        ReturnShipment = 190,
        [Description("Saturday Delivery Service")]
        [WebServicesTranslation("SATURDAY_DELIVERY")]
        SaturdayDelivery = 195,
        [Description("Saturday Pickup Service")]
        [WebServicesTranslation("SATURDAY_PICKUP")]
        SaturdayPickup = 200,
        [Description("Third Party Consignee")]
        [WebServicesTranslation("THIRD_PARTY_CONSIGNEE")]
        ThirdPartyConsignee = 205,
        /// <summary>
        /// TopLoad, at 210, is the highest value; its translation "TOP_LOAD" drops the word Only
        /// that appears in its Description.
        /// </summary>
        [Description("Top Load Only")]
        [WebServicesTranslation("TOP_LOAD")]
        TopLoad = 210
    }
}
