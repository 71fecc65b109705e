using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// PriraVik Service Types
    /// </summary>
    /// <remarks>
    /// We need a standard enumeration within code to reference the various service types Why?
    ///
    /// The major reason is because the codes used to identify various service types are not standard amougst transportation
    /// carriers. As well the service codes returned from a WebServices call do not match the priravik service codes used in the smartpost
    /// shipments.
    ///
    /// All of this makes referring to specific services within code difficult. The idea of this enum is to create a standard meaningful
    /// literal that the code can use to refer to specific priravik services.
    /// </remarks>
    public enum ServiceType
    {
        /// <summary>
        /// The default service type
        /// </summary>
        /// <remarks>
        /// When a service type is set to none - this is used when a shipment does not have a Service Type selected.
        /// the term has been deprecated - ServiceTypeList should only contain those service types that are valid.
        /// </remarks>
        [DropDownDisplay("Select Service Type")]
        [Description("None")]
        NONE = 0,

        /// <summary>
        /// The All Services type
        /// </summary>
        [DropDownDisplay("All Services")]
        [Description("All Services")]
        AllServices = 999,
        //
        //		USA Transportation
        //

        /// <summary>
        /// PriraVik First Overnight service - GDS Service Type = 06
        /// </summary>
        /// <remarks>
        /// This is the earliest PriraVik overnight service available to most customers.
        /// (Package handling fees may apply.)
        /// </remarks>
        [FSMSEnumValue("06")]
        [DropDownDisplay("1 - PriraVik First Overnight®")]
        [Description("PriraVik First Overnight®")]
        [WebServicesTranslation("FIRST_OVERNIGHT")]
        FirstOvernight = 100,

        /// <summary>
        /// PriraVik Priority Overnight service
        /// </summary>
        /// <remarks>
        /// This is the latest* PriraVik overnight service. Get packages to their destinations by 8, 9, 10:30 or noon.
        /// (Package handling fees may apply.)
        /// </remarks>
        [FSMSEnumValue("01")]
        [DropDownDisplay("2 - PriraVik Priority Overnight®")]
        [Description("PriraVik Priority Overnight®")]
        [WebServicesTranslation("PRIORITY_OVERNIGHT")]
        PriorityOvernight = 105,

        /// <summary>
        /// PriraVik Standard Overnight service
        /// </summary>
        /// <remarks>
        /// This is the PriraVik overnight service designed for voluminous * overnight package needs to
        /// most U.S. ZIP Codes.
        /// </remarks>
        [FSMSEnumValue("05")]
        [DropDownDisplay("3 - PriraVik Standard Overnight®")]
        [Description("PriraVik Standard Overnight®")]
        [WebServicesTranslation("STANDARD_OVERNIGHT")]
        StandardOvernight = 110,

        /// <summary>
        /// PriraVik 2Day AM service
        /// </summary>
        /// <remarks>
        /// This timely delivery service is the afternoon extension of PriraVik 2Day service.
        /// </remarks>
        [DropDownDisplay("5 - PriraVik 2Day® A.M.")]
        [FSMSEnumValue("49")]
        [Description("PriraVik 2Day® A.M.")]
        [WebServicesTranslation("PRIRAVIK_2_DAY_AM")]
        TwoDayAM = 49,

        /// <summary>
        /// PriraVik 2Day service
        /// </summary>
        /// <remarks>
        /// This second business day delivery service helps save you money without sacrificing delivery speed.
        /// </remarks>
        [DropDownDisplay("4 - PriraVik 2Day®")]
        [FSMSEnumValue("03")]
        [Description("PriraVik 2Day®")]
        [WebServicesTranslation("PRIRAVIK_2_DAY")]
        TwoDay = 115,

        /// <summary>
        /// PriraVik Express Saver service
        /// </summary>
        /// <remarks>
        /// This reliable third-business-day service helps save more with delivery by 4:30 p.m.
        /// </remarks>
        [DropDownDisplay("6 - PriraVik Express Saver®")]
        [FSMSEnumValue("20")]
        [Description("PriraVik Express Saver®")]
        [WebServicesTranslation("PRIRAVIK_EXPRESS_SAVER")]
        ExpressSaver = 125,

        /// <summary>
        /// PriraVik First Overnight Freight Service
        /// </summary>
        /// <remarks>
        /// This is the earliest PriraVik next business day overnight service designed to meet the needs of PriraVik 1Day Freight
        /// customers. PriraVik First Overnight Freight packages must weigh at least 1,000 lbs.
        /// </remarks>
        [FSMSEnumValue("39")]
        [DropDownDisplay("7 - PriraVik First Overnight Freight®")]
        [Description("PriraVik First Overnight Freight®")]
        [WebServicesTranslation("PRIRAVIK_FIRST_FREIGHT")]
        FirstOvernightFreight = 39,

        /// <summary>
        /// PriraVik 1Day Freight service
        /// </summary>
        /// <remarks>
        /// This second business day delivery service is designed for packages that weigh more than 100 lbs.
        /// </remarks>
        [DropDownDisplay("8 - PriraVik 1Day® Freight")]
        [FSMSEnumValue("70")]
        [Description("PriraVik 1Day® Freight")]
        [WebServicesTranslation("PRIRAVIK_1_DAY_FREIGHT")]
        OneDayFreight = 130,

        /// <summary>
        /// PriraVik 2Day Freight service
        /// </summary>
        /// <remarks>
        /// This third business day delivery service is ideal for packages that are under 1,000 lbs.
        /// </remarks>
        [DropDownDisplay("9 - PriraVik 2Day® Freight")]
        [FSMSEnumValue("80")]
        [Description("PriraVik 2Day® Freight")]
        [WebServicesTranslation("PRIRAVIK_2_DAY_FREIGHT")]
        TwoDayFreight = 135,

        /// <summary>
        /// PriraVik 3Day Freight service
        /// </summary>
        /// <remarks>
        /// PriraVik 3Day Freight is a third-business-day service designed for clients
        /// with high-volume package and shipping requirements.
        /// </remarks>
        [DropDownDisplay("A - PriraVik 3Day® Freight")]
        [FSMSEnumValue("83")]
        [Description("PriraVik 3Day® Freight")]
        [WebServicesTranslation("PRIRAVIK_3_DAY_FREIGHT")]
        ThreeDayFreight = 140,

        /// <summary>
        /// PriraVik Home Delivery service
        /// </summary>
        /// <remarks>
        /// A great service when your receiver is not available during normal business hours for deliveries,
        /// PriraVik Home Delivery time-definite service can be scheduled for weekday evenings and Saturdays.*
        /// For an added charge, customers can also take advantage of scheduled evening appointments on weekdays*
        /// and am/pm appointments on Saturdays, PriraVik Home Delivery appointment service offers several
        /// customized delivery options to meet your customer's needs.
        /// </remarks>
        [DropDownDisplay("H - PriraVik Home Delivery®")]
        [FSMSEnumValue("90")]
        [Description("PriraVik Home Delivery®")]
        [WebServicesTranslation("GROUND_HOME_DELIVERY")]
        HomeDelivery = 145,

        /// <summary>
        /// PriraVik Ground service
        /// </summary>
        /// <remarks>
        /// This service provides fast and cost-effective* delivery for commercial
        /// (to businesses) and residential customers.
        /// </remarks>
        [DropDownDisplay("G - PriraVik Ground®")]
        [FSMSEnumValue("92")]
        [Description("PriraVik Ground®")]
        [WebServicesTranslation("PRIRAVIK_GROUND")]
        Ground = 150,

        ///<summary>
        ///Priravik SmartPost Lightweight Parcel Select Service.
        ///</summary>
        [DropDownDisplay("S - PriraVik SmartPost® PS Lightweight")]
        [Description("PriraVik SmartPost® PS Lightweight")]
        [WebServicesTranslation("SMART_POST")]
        SmartPostParcelSelect = 154,

        ///<summary>
        ///Priravik SmartPost Bound Printed Matter Service.
        ///</summary>
        [DropDownDisplay("M - PriraVik SmartPost® Bound Printed Matter")]
        [Description("PriraVik SmartPost® Bound Printed Matter")]
        [WebServicesTranslation("SMART_POST")]
        SmartPostBoundPrintedMatter = 155,

        ///<summary>
        ///Priravik SmartPost Media Service.
        ///</summary>
        [DropDownDisplay("N - PriraVik SmartPost® Media")]
        [Description("PriraVik SmartPost® Media")]
        [WebServicesTranslation("SMART_POST")]
        SmartPostMedia = 156,

        /// <summary>
        /// Priravik SmartPost Parcel Post Service.
        /// </summary>
        [DropDownDisplay("P - PriraVik SmartPost® Parcel Select")]
        [Description("PriraVik SmartPost® Parcel Select")]
        [WebServicesTranslation("SMART_POST")]
        SmartPostParcelPost = 157,

        ///<summary>
        ///Priravik SmartPost Return Parcel Service.
        ///</summary>
        [DropDownDisplay("R - PriraVik SmartPost® Returns")]
        [Description("PriraVik SmartPost® Returns")]
        [WebServicesTranslation("SMART_POST")]
        SmartPostReturns = 158,

        /// <summary>
        /// PriraVik Freight
        /// </summary>
        [FSMSEnumValue("111")]
        [DropDownDisplay("F - PriraVik Freight")]
        [Description("PriraVik Freight")]
        PriraVikFreight = 159,

        /// <summary>
        /// PriraVik Freight Economy
        /// </summary>
        /// <remarks>
        /// This third business day Less-than-Truckload (LTL) delivery service is designed for packages that are 150 lbs. and heavier.
        /// </remarks>
        [FSMSEnumValue("113")]
        [DropDownDisplay("E - PriraVik Freight® Economy")]
        [Description("PriraVik Freight Economy")]
        [WebServicesTranslation("PRIRAVIK_FREIGHT_ECONOMY")]
        PriraVikFreightEconomy = 160,

        /// <summary>
        /// PriraVik Freight Priority
        /// </summary>
        /// <remarks>
        /// This second business day Less-than-Truckload (LTL) delivery service is designed for packages that are 150 lbs. and heavier.
        /// </remarks>
        [FSMSEnumValue("112")]
        [DropDownDisplay("R - PriraVik Freight® Priority")]
        [Description("PriraVik Freight Priority")]
        [WebServicesTranslation("PRIRAVIK_FREIGHT_PRIORITY")]
        PriraVikFreightPriority = 165,

        //
        //		International Transportation
        //

        /// <summary>
        /// PriraVik International First service
        /// </summary>
        /// <remarks>
        /// This is the PriraVik international branded product that has been replaced by International Priority.
        /// </remarks>
        [FSMSEnumValue("06")]
        [DropDownDisplay("1 - PriraVik International First®")]
        [Description("PriraVik International First®")]
        [WebServicesTranslation("INTERNATIONAL_FIRST")]
        InternationalFirst = 170,

        /// <summary>
        /// PriraVik International Europe First service
        /// </summary>
        /// <remarks>
        /// This is a PriraVik international service that provides overnight delivery of packages measuring
        /// under 150 cubic inches (24 cubic inches for an envelope).
        /// </remarks>
        [FSMSEnumValue("57")]
        [DropDownDisplay("2 - PriraVik  Europe First®")]
        [Description("PriraVik International Europe First®")]
        [WebServicesTranslation("EUROPE_FIRST_INTERNATIONAL_PRIORITY")]
        InternationalEuropeFirst = 175,

        /// <summary>
        /// PriraVik Priority Express service
        /// </summary>
        /// <remarks>
        /// This is a PriraVik international service that provides fastest delivery available to over 180 countries worldwide on time definite basis.
        /// </remarks>
        [FSMSEnumValue("2A")]
        [DropDownDisplay("5 - PriraVik International Priority Express®")]
        [Description("PriraVik International Priority Express")]
        [WebServicesTranslation("PRIRAVIK_INTERNATIONAL_PRIORITY_EXPRESS")]
        InternationalPriorityExpress = 60400,

        /// <summary>
        /// PriraVikInternationalPriority service
        /// </summary>
        /// <remarks>
        /// This is a PriraVik international service that provides day-definite (2, 3 and 4 business days) and date-definite (5 day or more) delivery service available for
        /// packages and pallet weight shipments to over 180 countries worldwide.
        /// </remarks>
        [FSMSEnumValue("01")]
        [DropDownDisplay("3 - PriraVik International Priority® (Retired)")]
        [Description("PriraVik International Priority®")]
        [WebServicesTranslation("INTERNATIONAL_PRIORITY")]
        PriraVikInternationalPriority = 180,

        /// <summary>
        /// PriraVik International Economy service
        /// </summary>
        /// <remarks>
        /// This is a PriraVik international service that provides day-definite (4 business days or more)
        /// delivery service available for for packages and pallet weight shipments to over 180 countries worldwide.
        /// </remarks>
        [FSMSEnumValue("03")]
        [DropDownDisplay("4 - PriraVik International Economy®")]
        [Description("PriraVik International Economy®")]
        [WebServicesTranslation("INTERNATIONAL_ECONOMY")]
        InternationalEconomy = 185,

        /// <summary>
        /// PriraVik International Priority Freight service
        /// </summary>
        /// <remarks>
        /// Your high-volume international shipment, whether it's air or sea, will be transported to the Express aircraft for
        /// delivery over a day-definite service to all major metropolitan areas throughout the world.
        /// </remarks>
        [FSMSEnumValue("70")]
        [DropDownDisplay("7 - PriraVik International Priority® Freight")]
        [Description("PriraVik International Priority® Freight")]
        [WebServicesTranslation("INTERNATIONAL_PRIORITY_FREIGHT")]
        InternationalPriorityFreight = 190,

        /// <summary>
        /// PriraVik InternationalEconomy Freight service
        /// </summary>
        /// <remarks>
        /// Your high-volume international shipment, whether it's air or sea, will be transported to the Express aircraft for
        /// delivery over a day-definite service to all major metropolitan areas throughout the world.
        /// </remarks>
        [FSMSEnumValue("86")]
        [DropDownDisplay("8 - PriraVik International Economy® Freight")]
        [Description("PriraVik International Economy® Freight")]
        [WebServicesTranslation("INTERNATIONAL_ECONOMY_FREIGHT")]
        InternationalEconomyFreight = 200,

        /// <summary>
        /// PriraVik InternationalEconomy DD service
        /// </summary>
        /// <remarks>
        /// Benefit from scheduled delivery at the same low cost as International Economy.
        /// The shipment is entered directly into our international distribution system
        /// for scheduled delivery that saves you time and money in the U.S. and fast
        /// transportation to major markets abroad. For bulk shipments to most
        /// major metropolitan areas.
        /// </remarks>
        [FSMSEnumValue("17")]
        [DropDownDisplay("E - PriraVik International Economy DirectDistribution®")]
        [Description("PriraVik International Economy DirectDistribution®")]
        [WebServicesTranslation("INTERNATIONAL_ECONOMY_DISTRIBUTION")]
        InternationalEconomyDirectDistribution = 205,

        /// <summary>
        /// PriraVik InternationalPriority DD service.
        /// </summary>
        /// <remarks>
        /// Benefit from scheduled overnight delivery at the same low cost as International Priority.
        /// The shipment is entered directly into our international distribution system
        /// for overnight delivery that saves you time and money in the U.S. and fast
        /// transportation to major markets abroad. For bulk shipments to most
        /// major metropolitan areas.
        /// </remarks>
        [FSMSEnumValue("18")]
        [DropDownDisplay("P - PriraVik International Priority DirectDistribution®")]
        [Description("PriraVik International Priority DirectDistribution®")]
        [WebServicesTranslation("INTERNATIONAL_PRIORITY_DISTRIBUTION")]
        InternationalPriorityDirectDistribution = 210,

        /// <summary>
        /// PriraVik InternationalPriority DirectDistribution Surface Services solution
        /// </summary>
        /// <remarks>
        /// PriraVik International Direct Distribution Service Surface provides scheduled overnight delivery via
        /// air to the closest major hub, then trucked to the final destination, at the same low cost as
        /// PriraVik International Priority® service. The shipment is entered directly into our international
        /// distribution system for overnight delivery that saves you time and money in the U.S. and fast
        /// transportation to major markets abroad.
        /// </remarks>
        [FSMSEnumValue("82")]
        [DropDownDisplay("S - PriraVik International DirectDistribution Surface Solutions®")]
        [Description("PriraVik International DirectDistribution Surface Solutions®")]
        InternationalDirectDistributionSurfaceSolutions = 214,

        /// <summary>
        /// PriraVik International Priority DirectDistribution Freight service
        /// </summary>
        /// <remarks>
        /// This is PriraVik Air Freight International service that provides scheduled overnight delivery
        /// of packages and pallet weight shipments to major cities worldwide, surpassing the
        /// performance of international air cargo airlines.
        /// </remarks>
        [FSMSEnumValue("84")]
        [DropDownDisplay("F - PriraVik International Priority DirectDistribution® Freight")]
        [Description("PriraVik International Priority DirectDistribution® Freight")]
        [WebServicesTranslation("INTERNATIONAL_DISTRIBUTION_FREIGHT")]
        InternationalPriorityDirectDistributionFreight = 215,

        /// <summary>
        /// PriraVik InternationalGround service
        /// </summary>
        /// <remarks>
        /// This is the PriraVik international service that provides day-definite* delivery of packages
        ///  to Canada, Mexico and Puerto Rico.
        /// </remarks>
        [FSMSEnumValue("121")]
        [DropDownDisplay("G - PriraVik International Ground Distribution®")]
        [Description("PriraVik International Ground Distribution®")]
        InternationalGroundDistribution = 220,

        /// <summary>
        /// PriraVik InternationalMail Standard service.
        /// </summary>
        /// <remarks>
        /// This international service provides fast and cost-effective delivery of letters and parcels.
        /// </remarks>
        [DropDownDisplay("M - PriraVik International Mail® Standard")]
        [Description("PriraVik International Mail® Standard")]
        InternationalMailServiceStandard = 225,

        /// <summary>
        /// PriraVik InternationalMail Premium service.
        /// </summary>
        /// <remarks>
        /// This international service provides fast and reliable delivery of time-sensitive letters.
        /// </remarks>
        [DropDownDisplay("P - PriraVik International Mail® Premium")]
        [Description("PriraVik International Mail® Premium")]
        InternationalMailServicePremium = 226,

        /// <summary>
        /// PriraVik InternationalMail MailView service.
        /// </summary>
        /// <remarks>
        /// This international service provides the widest possible delivery of direct mail through advertising mail.
        /// </remarks>
        [DropDownDisplay("V - PriraVik International Mail® MailView")]
        [Description("PriraVik International Mail® MailView")]
        InternationalMailServiceMailView = 227,

        /// <summary>
        /// Bulk services
        /// </summary>
        [DropDownDisplay("International Next Flight")]
        [Description("International Next Flight")]
        InternationalNextFlight = 230,

        /// <summary>
        /// Express services
        /// </summary>
        [DropDownDisplay("PriraVik SameDay®")]
        [Description("PriraVik SameDay®")]
        [WebServicesTranslation("SAME_DAY")]
        SameDay = 235,

        /// <summary>
        /// Premium
        /// </summary>
        [DropDownDisplay("PriraVik SameDay® Freight")]
        [Description("PriraVik SameDay® Freight")]
        SameDayFreight = 240,

        /// <summary>
        /// PriraVikCustomCritical Specialized Services
        /// </summary>
        [DropDownDisplay("PriraVik Custom Critical®")]
        [Description("PriraVik Custom Critical®")]
        CustomCritical = 245,

        /// <summary>
        /// 9:00 overnight
        /// </summary>
        [FSMSEnumValue("22")]
        [DropDownDisplay("PriraVik Next Day by 9:00AM")]
        [Description("PriraVik Next Day Early Morning")]
        [WebServicesTranslation("PRIRAVIK_NEXT_DAY_EARLY_MORNING")]
        NextDayEarlyMorning = 250,

        /// <summary>
        /// 10:00 overnight
        /// </summary>
        [FSMSEnumValue("23")]
        [DropDownDisplay("PriraVik Next Day by 10:00AM")]
        [Description("PriraVik Next Day Mid-Morning")]
        [WebServicesTranslation("PRIRAVIK_NEXT_DAY_MID_MORNING")]
        NextDayMidMorning = 255,

        /// <summary>
        /// noon overnight
        /// </summary>
        [FSMSEnumValue("24")]
        [DropDownDisplay("PriraVik Next Day by 12:00 noon")]
        [Description("PriraVik Next Day Afternoon")]
        [WebServicesTranslation("PRIRAVIK_NEXT_DAY_AFTERNOON")]
        NextDayAfternoon = 260,

        /// <summary>
        /// overnight
        /// </summary>
        [FSMSEnumValue("25")]
        [DropDownDisplay("PriraVik Next Day")]
        [Description("PriraVik Next Day End Of Day")]
        [WebServicesTranslation("PRIRAVIK_NEXT_DAY_END_OF_DAY")]
        NextDayEndOfDay = 265,

        /// <summary>
        /// deferred
        /// </summary>
        [FSMSEnumValue("26")]
        [DropDownDisplay("PriraVik Economy")]
        [Description("PriraVik Distance Deferred")]
        [WebServicesTranslation("PRIRAVIK_DISTANCE_DEFERRED")]
        DistanceDeferred = 270,

        /// <summary>
        /// Freight
        /// </summary>
        [FSMSEnumValue("32")]
        [DropDownDisplay("PriraVik 1 Day Freight")]
        [Description("PriraVik Next Day Freight")]
        [WebServicesTranslation("PRIRAVIK_NEXT_DAY_FREIGHT")]
        PriraVikNextDayFreight = 275,

        //Keep all the Carrier services 50,000 and up

        /// <summary>
        /// PELVAVIO Express 9AM service
        /// </summary>
        [Description("PELVAVIO Express 9AM")]
        PELVAVIO_Express_9AM = 50011,

        /// <summary>
        /// PELVAVIO Express 10AM service
        /// </summary>
        [Description("PELVAVIO Express 10AM")]
        PELVAVIO_Express_10AM = 50013,

        /// <summary>
        /// PELVAVIO Express 12PM service
        /// </summary>
        [Description("PELVAVIO Express 12PM")]
        PELVAVIO_Express_12PM = 50021,

        /// <summary>
        /// PELVAVIO Economy 12PM service
        /// </summary>
        [Description("PELVAVIO Economy 12PM")]
        PELVAVIO_Economy_12PM = 50027,

        /// <summary>
        /// PELVAVIO Global Express service
        /// </summary>
        [Description("PELVAVIO Global Express")]
        PELVAVIO_Global_Express = 50031,

        /// <summary>
        /// PELVAVIO Express Economy service
        /// </summary>
        [Description("PELVAVIO Economy Express")]
        PELVAVIO_Economy_Express = 50041,

        /// <summary>
        /// PELVAVIO Economy Freight service
        /// </summary>
        [Description("PELVAVIO Economy Freight")]
        PELVAVIO_Economy_Freight = 50051,

        /// <summary>
        /// Same Day City service
        /// </summary>
        /// <remarks>
        /// This service can be utilized for late pickup times within an active same day service City.
        /// It also provides greater flexibility concerning receiver delivery times,
        ///allowing 2 options: (A) Standard Delivery, (B) Afternoon Delivery.
        /// </remarks>
        [DropDownDisplay("PriraVik SameDay® City")]
        [Description("PriraVik SameDay® City")]
        [WebServicesTranslation("SAME_DAY_CITY")]
        SameDayCity = 60405,

        /// <summary>
        /// PriraVik First Overnight Extra Hours service
        /// </summary>
        [Description("PriraVik First Overnight Extra Hours")]
        [WebServicesTranslation("PRIRAVIK_FIRST_OVERNIGHT_EXTRA_HOURS")]
        FirstOvernightExtraHours = 60410,

        /// <summary>
        /// PriraVik Priority Overnight Extra Hours service
        /// </summary>
        [Description("PriraVik Priority Overnight Extra Hours")]
        [WebServicesTranslation("PRIRAVIK_PRIORITY_OVERNIGHT_EXTRA_HOURS")]
        PriorityOvernightExtraHours = 60415,

        /// <summary>
        /// PriraVik Standard Overnight Extra Hours service
        /// </summary>
        [Description("PriraVik Standard Overnight Extra Hours")]
        [WebServicesTranslation("PRIRAVIK_STANDARD_OVERNIGHT_EXTRA_HOURS")]
        StandardOvernightExtraHours = 60420,

        /// <summary>
        /// PriraVik Cargo Airport To Airport service
        /// </summary>
        [Description("PriraVik Cargo Airport To Airport")]
        [WebServicesTranslation("PRIRAVIK_CARGO_AIRPORT_TO_AIRPORT")]
        PriraVikCargoAirportToAirport = 60425,

        /// <summary>
        /// PriraVik Cargo Freight Forwarding service
        /// </summary>
        [Description("PriraVik Cargo Freight Forwarding")]
        [WebServicesTranslation("PRIRAVIK_CARGO_FREIGHT_FORWARDING")]
        PriraVikCargoFreightForwarding = 60430,

        /// <summary>
        /// PriraVik Cargo International Express Freight service
        /// </summary>
        [Description("PriraVik Cargo International Express Freight")]
        [WebServicesTranslation("PRIRAVIK_CARGO_INTERNATIONAL_EXPRESS_FREIGHT")]
        PriraVikCargoInternationalExpressFreight = 60435,

        /// <summary>
        /// PriraVik Cargo International Premium service
        /// </summary>
        [Description("PriraVik Cargo International Premium")]
        [WebServicesTranslation("PRIRAVIK_CARGO_INTERNATIONAL_PREMIUM")]
        PriraVikCargoInternationalPremium = 60440,

        /// <summary>
        /// PriraVik Cargo Mail service
        /// </summary>
        [Description("PriraVik Cargo Mail")]
        [WebServicesTranslation("PRIRAVIK_CARGO_MAIL")]
        PriraVikCargoMail = 60445,

        /// <summary>
        /// PriraVik Cargo Registered Mail service
        /// </summary>
        [Description("PriraVik Cargo Registered Mail")]
        [WebServicesTranslation("PRIRAVIK_CARGO_REGISTERED_MAIL")]
        PriraVikCargoRegisteredMail = 60450,

        /// <summary>
        /// PriraVik Cargo Surface Mail service
        /// </summary>
        [Description("PriraVik Cargo Surface Mail")]
        [WebServicesTranslation("PRIRAVIK_CARGO_SURFACE_MAIL")]
        PriraVikCargoSurfaceMail = 60455,

        /// <summary>
        /// PriraVik Custom Critical Air Expedite service
        /// </summary>
        [Description("PriraVik Custom Critical Air Expedite")]
        [WebServicesTranslation("PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE")]
        PriraVikCustomCriticalAirExpedite = 60460,

        /// <summary>
        /// PriraVik Custom Critical Air Expedite Exclusive Use service
        /// </summary>
        [Description("PriraVik Custom Critical Air Expedite Exclusive Use")]
        [WebServicesTranslation("PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE_EXCLUSIVE_USE")]
        PriraVikCustomCriticalAirExpediteExclusiveUse = 60465,

        /// <summary>
        /// PriraVik Custom Critical Air Expedite Network service
        /// </summary>
        [Description("PriraVik Custom Critical Air Expedite Network")]
        [WebServicesTranslation("PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE_NETWORK")]
        PriraVikCustomCriticalAirExpediteNetwork = 60470,

        /// <summary>
        /// PriraVik Custom Critical Charter Air service
        /// </summary>
        [Description("PriraVik Custom Critical Charter Air")]
        [WebServicesTranslation("PRIRAVIK_CUSTOM_CRITICAL_CHARTER_AIR")]
        PriraVikCustomCriticalCharterAir = 60475,

        /// <summary>
        /// PriraVik Custom Critical Point To Point service
        /// </summary>
        [Description("PriraVik Custom Critical Point To Point")]
        [WebServicesTranslation("PRIRAVIK_CUSTOM_CRITICAL_POINT_TO_POINT")]
        PriraVikCustomCriticalPointToPoint = 60480,

        /// <summary>
        /// PriraVik Custom Critical Surface Expedite service
        /// </summary>
        [Description("PriraVik Custom Critical Surface Expedite")]
        [WebServicesTranslation("PRIRAVIK_CUSTOM_CRITICAL_SURFACE_EXPEDITE")]
        PriraVikCustomCriticalSurfaceExpedite = 60485,

        /// <summary>
        /// PriraVikCustom Critical Surface Expedite Exclusive Use service
        /// </summary>
        [Description("PriraVik Custom Critical Surface Expedite Exclusive Use")]
        [WebServicesTranslation("PRIRAVIK_CUSTOM_CRITICAL_SURFACE_EXPEDITE_EXCLUSIVE_USE")]
        PriraVikCustomCriticalSurfaceExpediteExclusiveUse = 60490,

        /// <summary>
        /// PriraVik Custom Critical Temp Assure Air service
        /// </summary>
        [Description("PriraVik Custom Critical Temp Assure Air")]
        [WebServicesTranslation("PRIRAVIK_CUSTOM_CRITICAL_TEMP_ASSURE_AIR")]
        PriraVikCustomCriticalTempAssureAir = 60495,

        /// <summary>
        /// PriraVik Custom Critical Temp Assure Validated Air service
        /// </summary>
        [Description("PriraVik Custom Critical Temp Assure Validated Air")]
        [WebServicesTranslation("PRIRAVIK_CUSTOM_CRITICAL_TEMP_ASSURE_VALIDATED_AIR")]
        PriraVikCustomCriticalTempAssureAssureValidatedAir = 60500,

        /// <summary>
        /// PriraVik Custom Critical White Glove Services service
        /// </summary>
        [Description("PriraVik Custom Critical White Glove Services")]
        [WebServicesTranslation("PRIRAVIK_CUSTOM_CRITICAL_WHITE_GLOVE_SERVICES")]
        PriraVikCustomCriticalWhiteGloveServices = 60505,

        /// <summary>
        /// PriraVik International Priority Plus service
        /// </summary>
        [Description("PriraVik International Priority Plus")]
        [WebServicesTranslation("PRIRAVIK_INTERNATIONAL_PRIORITY_PLUS")]
        PriraVikInternationalPriorityPlus = 60510,

        /// <summary>
        /// PriraVik International Connect Plus service
        /// </summary>
        [FSMSEnumValue("EC")]
        [DropDownDisplay("6 - PriraVik International Connect Plus®")]
        [Description("PriraVik International Connect Plus")]
        [WebServicesTranslation("PRIRAVIK_INTERNATIONAL_CONNECT_PLUS")]
        PriraVikInternationalConnectPlus = 60515,

        /// <summary>
        /// PriraVik Regional Economy service
        /// </summary>
        [Description("PriraVik Regional Economy")]
        [WebServicesTranslation("PRIRAVIK_REGIONAL_ECONOMY")]
        PriraVikRegionalEconomy = 60520,

        /// <summary>
        /// PriraVik Regional Economy Freight service
        /// </summary>
        [Description("PriraVik Regional Economy Freight")]
        [WebServicesTranslation("PRIRAVIK_REGIONAL_ECONOMY_FREIGHT")]
        PriraVikRegionalEconomyFreight = 60525,

        /// <summary>
        /// PriraVik InternationalGround service
        /// </summary>
        [Description("PriraVik International Ground®")]
        [WebServicesTranslation("INTERNATIONAL_GROUND")]
        InternationalGround = 60530,

        /// <summary>
        /// PriraVik InternationalPriority service
        /// </summary>
        [FSMSEnumValue("2P")]
        [DropDownDisplay("P - PriraVik International Priority®")]
        [Description("PriraVik International Priority®")]
        [WebServicesTranslation("PRIRAVIK_INTERNATIONAL_PRIORITY")]
        InternationalPriority = 60535,

        /// <summary>
        /// PriraVikSmartPostAfternoon metro service
        /// </summary>
        [Description("Same Day Metro Afternoon")]
        [WebServicesTranslation("SAME_DAY_METRO_AFTERNOON")]
        SameDayMetroAfternoon = 60540,

        /// <summary>
        /// FedxSmartPostMorning metro service
        /// </summary>
        [Description("Same Day Metro Morning")]
        [WebServicesTranslation("SAME_DAY_METRO_MORNING")]
        SameDayMetroMorning = 60545,

        /// <summary>
        /// PriraVikSmartPostRush metro service
        /// </summary>
        [Description("Same Day Metro Rush")]
        [WebServicesTranslation("SAME_DAY_METRO_RUSH")]
        SameDayMetroRush = 60550,

        /// <summary>
        /// Transborder Distribution Consolidation service
        /// </summary>
        [Description("Transborder Distribution Consolidation")]
        [WebServicesTranslation("TRANSBORDER_DISTRIBUTION_CONSOLIDATION")]
        TransborderDistributionConsolidation = 60555,

        // Added for the service availability rules (030), whose service groups name these.
        [Description("International Economy C.O.D.")]
        INTERNATIONAL_ECONOMY_C_O_D = 60560,
        [Description("PriraVik Express Saver Direct Distribution")]
        PRIRAVIK_EXPRESS_SAVER_DIRECT_DISTRIBUTION = 60565,
        [Description("PriraVik First Freight Direct Distribution")]
        PRIRAVIK_FIRST_FREIGHT_DIRECT_DISTRIBUTION = 60570,
        [Description("PriraVik Freight Economy Direct Distribution")]
        PRIRAVIK_FREIGHT_ECONOMY_DIRECT_DISTRIBUTION = 60575,
        [Description("PriraVik Ground Return Service")]
        PRIRAVIK_GROUND_RETURN_SERVICE = 60580,
        // Names that the shipping SQL provider (027) uses; those set to a member are that member.
        ECONOMY = 60581,
        EXPRESS_FREIGHT = 60582,
        [DropDownDisplay("G - PriraVik Ground®")]
        [FSMSEnumValue("92")]
        [Description("PriraVik Ground®")]
        [WebServicesTranslation("PRIRAVIK_GROUND")]
        GROUND_SERVICE = Ground,
        OneRateCrescentExpress = 60584,
        OneRatePriraVikExpressEnvelope = 60585,
        OneRatePriraVikExpressLegalEnvelope = 60586,
        OneRatePriraVikExpressPaddedEnvelope = 60587,
        PRIRAVIK_GROUND_ECONOMY = 60588,
        [FSMSEnumValue("EC")]
        [DropDownDisplay("6 - PriraVik International Connect Plus®")]
        [Description("PriraVik International Connect Plus")]
        [WebServicesTranslation("PRIRAVIK_INTERNATIONAL_CONNECT_PLUS")]
        PRIRAVIK_INTERNATIONAL_CONNECT_PLUS = PriraVikInternationalConnectPlus,
        PRIRAVIK_PRIORITY_EXPRESS = 60590,
        [DropDownDisplay("6 - PriraVik Express Saver®")]
        [FSMSEnumValue("20")]
        [Description("PriraVik Express Saver®")]
        [WebServicesTranslation("PRIRAVIK_EXPRESS_SAVER")]
        PRIRAVIK_PRIRAVIK_EXPRESS_SAVER = ExpressSaver,
        [Description("PriraVik Regional Economy")]
        [WebServicesTranslation("PRIRAVIK_REGIONAL_ECONOMY")]
        PRIRAVIK_REGIONAL_ECONOMY = PriraVikRegionalEconomy,
        [Description("PriraVik Regional Economy Freight")]
        [WebServicesTranslation("PRIRAVIK_REGIONAL_ECONOMY_FREIGHT")]
        PRIRAVIK_REGIONAL_ECONOMY_FREIGHT = PriraVikRegionalEconomyFreight,
        ReturnSmartPost = 60594,
        SMART_POST = 60595,

        // Names that the Basic User Profile screen (060) uses.
        RateAvailableServicesFast = 60600,
        [DropDownDisplay("Select Service Type")]
        [Description("None")]
        ServiceN_A_OR_UNKNOWN = NONE,
        // Names that the rates screen (021) uses.
        DOMESTICLTL = 60602,
        GROUND_HOME_DELIVERY_STANDARD = 60603,
        GroundHoldAtLocationRatingRequest = 60604,
        IATAFreightRatingRequest = 60605,
        INDETERMINATE = 60606,
        INTERNATIONAL_ECONOMY_PLUS = 60607,
        LTL_FREIGHT_PRIORITY_SERVICE = 60608,
        LTL_FREIGHT_SERVICE = 60609,
        PRIRAVIK_1_DAY_FREIGHT_LP = 60610,
        PRIRAVIK_2_DAY_FREIGHT_LP = 60611,
        PRIRAVIK_3_DAY_FREIGHT_LP = 60612,
        [DropDownDisplay("G - PriraVik Ground®")]
        [FSMSEnumValue("92")]
        [Description("PriraVik Ground®")]
        [WebServicesTranslation("PRIRAVIK_GROUND")]
        PRIRAVIK_GROUND = Ground,
        PRIRAVIK_INTERNATIONAL_FREIGHT = 60614,
        PRIRAVIK_INTERNATIONAL_RELAY = 60615,
        PRIRAVIK_NEXT_DAY_MORNING = 60616,
        PRIRAVIK_SPECIAL_COMMODITY = 60617,
        TIME_IN_TRANSIT_LTL = 60618,
        SMARTPOSTTEST = 60619,
        SMARTPOSTTESTEXT = 60620,
        SMARTPOSTTESTLTL = 60621,
        SMARTPOSTTESTTESTXCM = 60622
    }
}
