/*
 * Converts the shipping business objects' enums and a few of their classes into the types used by
 * the WebShip and WebUpload web service requests, and converts some web values back. Each method
 * is an extension method that builds its result from its argument alone. Most are a switch that
 * returns a fixed value for unlisted inputs; the freight class, label image type and the two label
 * stock conversions throw System.Exception instead. The static class keeps no state and needs no
 * call order. Methods call one another only for payment and dimensions, where ToWebDimensions
 * fills its string fields before ToWebLinearUnits reads them.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Shipping.WebServices.Labels.WebShip;
using PriraVik.Shipping.WebServices.Labels.WebUpload;
using System;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    /// <summary>
    /// Static extension class, so each conversion is called as a method on the value being
    /// converted, for example labelType.ToWebImageType(). Several pairs go both ways, such as
    /// drop-off, payment type, weight, linear units and document type. Some conversions are lossy
    /// because several inputs share one output, so a round trip can change the value.
    /// </summary>
    public static class ConversionExtensions
    {
        /// <summary>
        /// Only AMDelivery gets the morning guarantee. Every other upgrade value, including one
        /// added to the enum later, becomes GUARANTEED_DATE, because the test is a single equality
        /// and not a switch.
        /// </summary>
        public static FreightGuaranteeType ToWebGuaranteeType(this LTLGuaranteedServicesUpgrade guaranteeType) =>
            guaranteeType == LTLGuaranteedServicesUpgrade.AMDelivery ? FreightGuaranteeType.GUARANTEED_MORNING : FreightGuaranteeType.GUARANTEED_DATE;

        /// <summary>
        /// A single equality check: Used maps to USED_OR_RECONDITIONED and every other article type
        /// maps to NEW, so a new article type added to the enum would silently be treated as new.
        /// </summary>
        public static LiabilityCoverageType ToWebCoverageType(this LTLArticleType articleType) =>
            articleType == LTLArticleType.Used ? LiabilityCoverageType.USED_OR_RECONDITIONED : LiabilityCoverageType.NEW;

        /// <summary>
        /// Maps the freight payor role to the shipment role sent with the request. Consignee is the
        /// only input that yields CONSIGNEE; every path below that ends in SHIPPER.
        /// </summary>
        public static FreightShipmentRoleType ToWebRole(this FreightPayorRoleType roleType)
        {
            switch (roleType)
            {
                // Unlisted roles fall through to the default and also produce SHIPPER.
                case FreightPayorRoleType.Consignee:
                    return FreightShipmentRoleType.CONSIGNEE;
                case FreightPayorRoleType.ThirdParty:
                    return FreightShipmentRoleType.SHIPPER;
                default:
                    return FreightShipmentRoleType.SHIPPER;
            }
        }

        /// <summary>
        /// Overload of ToWebPaymentType for the same payor-role enum that ToWebRole takes. Here
        /// each of the three outcomes is distinct: Consignee gives RECIPIENT, ThirdParty gives
        /// THIRD_PARTY, and anything else gives SENDER.
        /// </summary>
        public static PaymentType ToWebPaymentType(this FreightPayorRoleType roleType)
        {
            switch (roleType)
            {
                case FreightPayorRoleType.Consignee:
                    return PaymentType.RECIPIENT;
                case FreightPayorRoleType.ThirdParty:
                    return PaymentType.THIRD_PARTY;
                // The default covers the shipper role and any value not listed, so an unset enum
                // value bills the sender.
                default:
                    return PaymentType.SENDER;
            }
        }

        /// <summary>
        /// Only CubicMeters yields metric units. CubicFeet and any unlisted value both give
        /// CUBIC_FT, so an unrecognised volume type is reported in cubic feet rather than rejected.
        /// </summary>
        public static VolumeUnits ToWebUnits(this LTLVolumeType volumeType)
        {
            switch (volumeType)
            {
                case LTLVolumeType.CubicFeet:
                    return VolumeUnits.CUBIC_FT;
                case LTLVolumeType.CubicMeters:
                    return VolumeUnits.CUBIC_M;
                default:
                    return VolumeUnits.CUBIC_FT;
            }
        }

        /// <summary>
        /// Maps the three-letter LTL packaging codes to the web packaging names one for one, with
        /// two exceptions. CTN and CRT both become CARTON, and any unlisted code becomes OTHER
        /// instead of throwing. This switch lists HAM and PAI, which the admissibility version
        /// below does not.
        /// </summary>
        public static PhysicalPackagingType ToLTLWebPackaging(this LTLPackaging ltlPackaging)
        {
            switch (ltlPackaging)
            {
                case LTLPackaging.BAG:
                    return PhysicalPackagingType.BAG;
                case LTLPackaging.BBL:
                    return PhysicalPackagingType.BARREL;
                case LTLPackaging.BSK:
                    return PhysicalPackagingType.BASKET;
                case LTLPackaging.BOX:
                    return PhysicalPackagingType.BOX;
                case LTLPackaging.BXT:
                    return PhysicalPackagingType.BUCKET;
                case LTLPackaging.BDL:
                    return PhysicalPackagingType.BUNDLE;
                case LTLPackaging.CAS:
                    return PhysicalPackagingType.CASE;
                case LTLPackaging.CNT:
                    return PhysicalPackagingType.CONTAINER;
                // Two source codes share one target here, so converting back from CARTON could not
                // tell CTN from CRT.
                case LTLPackaging.CTN:
                case LTLPackaging.CRT:
                    return PhysicalPackagingType.CARTON;
                case LTLPackaging.CYL:
                    return PhysicalPackagingType.CYLINDER;
                case LTLPackaging.DRM:
                    return PhysicalPackagingType.DRUM;
                case LTLPackaging.ENV:
                    return PhysicalPackagingType.ENVELOPE;
                case LTLPackaging.HAM:
                    return PhysicalPackagingType.HAMPER;
                case LTLPackaging.PAI:
                    return PhysicalPackagingType.PAIL;
                case LTLPackaging.PAL:
                    return PhysicalPackagingType.PALLET;
                case LTLPackaging.PCS:
                    return PhysicalPackagingType.PIECE;
                case LTLPackaging.REL:
                    return PhysicalPackagingType.REEL;
                case LTLPackaging.ROL:
                    return PhysicalPackagingType.ROLL;
                case LTLPackaging.SKD:
                    return PhysicalPackagingType.SKID;
                case LTLPackaging.TBE:
                    return PhysicalPackagingType.TUBE;
                case LTLPackaging.TNK:
                    return PhysicalPackagingType.TANK;
                // An unknown packaging code never fails the request; it is sent as OTHER.
                default:
                    return PhysicalPackagingType.OTHER;
            }
        }

        /// <summary>
        /// Same code-to-name table as ToLTLWebPackaging, applied to the admissibility package enum.
        /// Changes to one table are not reflected in the other, so a new packaging code has to be
        /// added to both switches to map the same way.
        /// </summary>
        public static PhysicalPackagingType ToWebPhysicalPackaging(this AdmissibilityPackageType AdmissibilityPackageType)
        {
            switch (AdmissibilityPackageType)
            {
                case AdmissibilityPackageType.BAG:
                    return PhysicalPackagingType.BAG;
                case AdmissibilityPackageType.BBL:
                    return PhysicalPackagingType.BARREL;
                case AdmissibilityPackageType.BSK:
                    return PhysicalPackagingType.BASKET;
                case AdmissibilityPackageType.BOX:
                    return PhysicalPackagingType.BOX;
                case AdmissibilityPackageType.BXT:
                    return PhysicalPackagingType.BUCKET;
                case AdmissibilityPackageType.BDL:
                    return PhysicalPackagingType.BUNDLE;
                case AdmissibilityPackageType.CAS:
                    return PhysicalPackagingType.CASE;
                case AdmissibilityPackageType.CNT:
                    return PhysicalPackagingType.CONTAINER;
                // As in the LTL table, CTN and CRT collapse onto CARTON.
                case AdmissibilityPackageType.CTN:
                case AdmissibilityPackageType.CRT:
                    return PhysicalPackagingType.CARTON;
                case AdmissibilityPackageType.CYL:
                    return PhysicalPackagingType.CYLINDER;
                case AdmissibilityPackageType.DRM:
                    return PhysicalPackagingType.DRUM;
                case AdmissibilityPackageType.ENV:
                    return PhysicalPackagingType.ENVELOPE;
                case AdmissibilityPackageType.PAL:
                    return PhysicalPackagingType.PALLET;
                case AdmissibilityPackageType.PCS:
                    return PhysicalPackagingType.PIECE;
                case AdmissibilityPackageType.REL:
                    return PhysicalPackagingType.REEL;
                case AdmissibilityPackageType.ROL:
                    return PhysicalPackagingType.ROLL;
                case AdmissibilityPackageType.SKD:
                    return PhysicalPackagingType.SKID;
                case AdmissibilityPackageType.TBE:
                    return PhysicalPackagingType.TUBE;
                case AdmissibilityPackageType.TNK:
                    return PhysicalPackagingType.TANK;
                // Any value with no case, including HAM or PAI if this enum has them, is sent as
                // OTHER.
                default:
                    return PhysicalPackagingType.OTHER;
            }
        }

        /// <summary>
        /// Maps each freight class value to the web value with the same name. Unlike most methods
        /// here, it has no fallback: a value without a case throws, so a new class must be added
        /// before it can be shipped.
        /// </summary>
        public static FreightClassType ToWebFreightClass(this LTLNMFCClassType ltlFreightClass)
        {
            switch (ltlFreightClass)
            {
                case LTLNMFCClassType.CLASS_050:
                    return FreightClassType.CLASS_050;
                case LTLNMFCClassType.CLASS_055:
                    return FreightClassType.CLASS_055;
                case LTLNMFCClassType.CLASS_060:
                    return FreightClassType.CLASS_060;
                case LTLNMFCClassType.CLASS_065:
                    return FreightClassType.CLASS_065;
                case LTLNMFCClassType.CLASS_070:
                    return FreightClassType.CLASS_070;
                case LTLNMFCClassType.CLASS_077_5:
                    return FreightClassType.CLASS_077_5;
                case LTLNMFCClassType.CLASS_085:
                    return FreightClassType.CLASS_085;
                case LTLNMFCClassType.CLASS_092_5:
                    return FreightClassType.CLASS_092_5;
                case LTLNMFCClassType.CLASS_100:
                    return FreightClassType.CLASS_100;
                case LTLNMFCClassType.CLASS_110:
                    return FreightClassType.CLASS_110;
                case LTLNMFCClassType.CLASS_125:
                    return FreightClassType.CLASS_125;
                case LTLNMFCClassType.CLASS_150:
                    return FreightClassType.CLASS_150;
                case LTLNMFCClassType.CLASS_175:
                    return FreightClassType.CLASS_175;
                case LTLNMFCClassType.CLASS_200:
                    return FreightClassType.CLASS_200;
                case LTLNMFCClassType.CLASS_250:
                    return FreightClassType.CLASS_250;
                case LTLNMFCClassType.CLASS_300:
                    return FreightClassType.CLASS_300;
                case LTLNMFCClassType.CLASS_400:
                    return FreightClassType.CLASS_400;
                case LTLNMFCClassType.CLASS_500:
                    return FreightClassType.CLASS_500;
                default:
                    // A plain System.Exception is thrown rather than a more specific type, so
                    // callers that want to handle this case must catch Exception and can tell it
                    // apart only by its message.
                    throw new Exception("Freight Class Type Not Supported");
            }
        }

        /// <summary>
        /// HTML is the only value that yields HTML notifications; every other email format,
        /// including an unset one, is sent as TEXT.
        /// </summary>
        public static NotificationFormatType ToWebFormat(this EmailFormat emailFormat) =>
            emailFormat == EmailFormat.HTML ? NotificationFormatType.HTML : NotificationFormatType.TEXT;

        /// <summary>
        /// One-to-one mapping of the five listed endorsements to web endorsement types.
        /// </summary>
        public static SmartPostAncillaryEndorsementType ToWebAncillaryEndorsement(this SmartPostEndorsementTypes smartPostEndorsementType)
        {
            switch (smartPostEndorsementType)
            {
                case SmartPostEndorsementTypes.AddressServiceRequested:
                    return SmartPostAncillaryEndorsementType.ADDRESS_CORRECTION;
                case SmartPostEndorsementTypes.CarrierLeaveIfNoResponse:
                    return SmartPostAncillaryEndorsementType.CARRIER_LEAVE_IF_NO_RESPONSE;
                case SmartPostEndorsementTypes.ChangeServiceRequested:
                    return SmartPostAncillaryEndorsementType.CHANGE_SERVICE;
                case SmartPostEndorsementTypes.ForwardingServiceRequested:
                    return SmartPostAncillaryEndorsementType.FORWARDING_SERVICE;
                case SmartPostEndorsementTypes.ReturnServiceRequested:
                    return SmartPostAncillaryEndorsementType.RETURN_SERVICE;
                // The fallback duplicates the AddressServiceRequested result, so an unlisted
                // endorsement cannot be told apart from address correction once converted.
                default:
                    return SmartPostAncillaryEndorsementType.ADDRESS_CORRECTION; 
            }
        }

        /// <summary>
        /// Chooses the indicia for a SmartPost service type. The five listed services each get a
        /// fixed indicia value.
        /// </summary>
        public static SmartPostIndiciaType ToWebIndicia(this SmartPostServiceTypes serviceType)
        {
            switch (serviceType)
            {
                case SmartPostServiceTypes.SmartPostBoundPrintedMatter:
                    return SmartPostIndiciaType.PRESORTED_BOUND_PRINTED_MATTER;
                case SmartPostServiceTypes.SmartPostMedia:
                    return SmartPostIndiciaType.MEDIA_MAIL;
                case SmartPostServiceTypes.SmartPostParcelPost:
                    return SmartPostIndiciaType.PARCEL_SELECT;
                case SmartPostServiceTypes.SmartPostParcelSelect:
                    return SmartPostIndiciaType.PRESORTED_STANDARD;
                case SmartPostServiceTypes.SmartPostReturns:
                    return SmartPostIndiciaType.PARCEL_RETURN;
                // Service types without a case are sent as PRESORTED_STANDARD rather than causing
                // an error.
                default:
                    return SmartPostIndiciaType.PRESORTED_STANDARD;
            }
        }

        /// <summary>
        /// Returns the uppercase two-letter language code for the email language. Regional variants
        /// share one code, for example ChineseSimplified, ChineseHongKong and ChineseTaiwan all
        /// give "ZH". The region is carried separately by ToWebLocaleCode, so the two methods are
        /// meant to be used as a pair.
        /// </summary>
        public static string ToWebLanguageCode(this EmailLanguage language)
        {
            switch (language)
            {
                case EmailLanguage.ChineseSimplified:
                case EmailLanguage.ChineseHongKong:
                case EmailLanguage.ChineseTaiwan:
                    return "ZH";
                case EmailLanguage.Danish:
                    return "DA";
                case EmailLanguage.Dutch:
                    return "NL";
                // FrenchEurpoe is the enum member's own spelling and must be matched as written.
                case EmailLanguage.FrenchEurpoe:
                case EmailLanguage.FrenchCanada:
                    return "FR";
                case EmailLanguage.German:
                    return "DE";
                case EmailLanguage.Italian:
                    return "IT";
                case EmailLanguage.JapanKanji:
                    return "JA";
                case EmailLanguage.Korean:
                    return "KO";
                case EmailLanguage.Portuguese:
                    return "PT";
                case EmailLanguage.SpanishSpain:
                case EmailLanguage.SpanishLatinAmerica:
                    return "ES";
                case EmailLanguage.Swedish:
                    return "SV";
                // English is the fallback, so any language without a case, including one added to
                // the enum later, produces "EN".
                default:
                    return "EN"; 
            }
        }

        /// <summary>
        /// Returns the region part that goes with ToWebLanguageCode, or an empty string when the
        /// language needs no region. Worked pairs: ChineseTaiwan gives "ZH" and "TW", FrenchCanada
        /// gives "FR" and "CA", and Danish gives "DA" and "".
        /// </summary>
        public static string ToWebLocaleCode(this EmailLanguage language)
        {
            switch (language)
            {
                case EmailLanguage.ChineseHongKong:
                    return "HK";
                case EmailLanguage.ChineseSimplified:
                    return "CN";
                case EmailLanguage.ChineseTaiwan:
                    return "TW";
                // Danish, Dutch, the European French and the following languages all return the
                // same empty string. They are split across several case groups, but the result
                // does not depend on which group a language sits in.
                case EmailLanguage.Danish:
                case EmailLanguage.Dutch:
                    return "";
                case EmailLanguage.FrenchCanada:
                    return "CA";
                case EmailLanguage.FrenchEurpoe:
                case EmailLanguage.German:
                case EmailLanguage.Italian:
                case EmailLanguage.JapanKanji:
                case EmailLanguage.Korean:
                case EmailLanguage.Portuguese:
                    return "";
                case EmailLanguage.SpanishSpain:
                    return "ES";
                // Latin American Spanish is paired with "US" here, so its language and locale
                // together come out as "ES" plus "US".
                case EmailLanguage.SpanishLatinAmerica:
                    return "US";
                case EmailLanguage.Swedish:
                    return "";
                // Unlisted languages, which ToWebLanguageCode turns into "EN", get an empty locale
                // here.
                default:
                    return ""; 
            }
        }

        /// <summary>
        /// Converts a rate discount type returned by the web service into the business discount
        /// type. It goes in the opposite direction from most methods above, taking a web enum as
        /// input.
        /// </summary>
        public static DiscountType ToDiscountType(this RateDiscountType rateDiscountType)
        {
            switch (rateDiscountType)
            {
                case RateDiscountType.BONUS:
                    return DiscountType.Bonus;
                case RateDiscountType.COUPON:
                    return DiscountType.Coupon;
                case RateDiscountType.EARNED:
                    return DiscountType.Base;
                case RateDiscountType.INCENTIVE:
                    return DiscountType.Incentive;
                case RateDiscountType.VOLUME:
                    return DiscountType.Earned;
                // Discount types without a case are reported as Earned.
                default:
                    return DiscountType.Earned; 
            }
        }

        /// <summary>
        /// Translates a web surcharge type into the business Surcharges value. isResidential is
        /// read only for INTERHAWAII, where it chooses between the residential and commercial
        /// Hawaii delivery-area surcharges. Several web types share one target:
        /// APPOINTMENT_DELIVERY and HOME_DELIVERY_APPOINTMENT both give AppointmentDelivery, and
        /// RESIDENTIAL_DELIVERY and RESIDENTIAL_PICKUP both give Residential. Many types, and any
        /// unlisted one, become UNKNOWN, so the mapping cannot be reversed.
        /// </summary>
        public static Surcharges ToSurchargeType(this SurchargeType surchargeType, bool isResidential)
        {
            switch (surchargeType)
            {
                case SurchargeType.ADDITIONAL_HANDLING:
                    return Surcharges.AHSPackage;
                case SurchargeType.ANCILLARY_FEE:
                    return Surcharges.ANCILLARY_FEE;
                case SurchargeType.APPOINTMENT_DELIVERY:
                    return Surcharges.AppointmentDelivery;
                case SurchargeType.BROKER_SELECT_OPTION:
                    return Surcharges.BROKER_SELECT_OPTION;
                case SurchargeType.CANADIAN_DESTINATION:
                    return Surcharges.CANADIAN_DESTINATION;
                case SurchargeType.COD:
                    return Surcharges.COD;
                case SurchargeType.CUT_FLOWERS:
                    return Surcharges.CUT_FLOWERS;
                case SurchargeType.DANGEROUS_GOODS:
                    return Surcharges.DangerousGoods;
                case SurchargeType.DELIVERY_AREA:
                    return Surcharges.DeliveryArea;
                case SurchargeType.DELIVERY_CONFIRMATION:
                    return Surcharges.DELIVERY_CONFIRMATION;
                // This web type has no business counterpart and is reported as UNKNOWN, as are the
                // other cases below that return UNKNOWN.
                case SurchargeType.DELIVERY_ON_INVOICE_ACCEPTANCE:
                    return Surcharges.UNKNOWN;
                case SurchargeType.DOCUMENTATION_FEE:
                    return Surcharges.DOCUMENTATION_FEE;
                case SurchargeType.DRY_ICE:
                    return Surcharges.DryIce;
                case SurchargeType.EMAIL_LABEL:
                    return Surcharges.EMAIL_LABEL;
                case SurchargeType.EUROPE_FIRST:
                    return Surcharges.EUROPE_FIRST;
                case SurchargeType.EXCESS_VALUE:
                    return Surcharges.ExcessValue;
                case SurchargeType.EXHIBITION:
                    return Surcharges.EXHIBITION;
                case SurchargeType.EXPORT:
                    return Surcharges.EXPORT;
                case SurchargeType.EXTRA_SURFACE_HANDLING_CHARGE:
                    return Surcharges.UNKNOWN;
                case SurchargeType.EXTREME_LENGTH:
                    return Surcharges.UNKNOWN;
                case SurchargeType.PRIRAVIK_INTRACOUNTRY_FEES:
                    return Surcharges.UNKNOWN;
                case SurchargeType.PRIRAVIK_TAG:
                    return Surcharges.PRIRAVIK_TAG;
                case SurchargeType.FICE:
                    return Surcharges.FICE;
                case SurchargeType.FLATBED:
                    return Surcharges.FLATBED;
                case SurchargeType.FREIGHT_GUARANTEE:
                    return Surcharges.FREIGHT_GUARANTEE;
                case SurchargeType.FREIGHT_ON_VALUE:
                    return Surcharges.FREIGHT_ON_VALUE;
                case SurchargeType.FREIGHT_TO_COLLECT:
                    return Surcharges.UNKNOWN;
                case SurchargeType.FUEL:
                    return Surcharges.Fuel;
                case SurchargeType.HOLD_AT_LOCATION:
                    return Surcharges.HOLD_AT_LOCATION;
                case SurchargeType.HOME_DELIVERY_APPOINTMENT:
                    return Surcharges.AppointmentDelivery;
                case SurchargeType.HOME_DELIVERY_DATE_CERTAIN:
                    return Surcharges.DateCertainDelivery;
                case SurchargeType.HOME_DELIVERY_EVENING:
                    return Surcharges.EveningDelivery;
                case SurchargeType.INSIDE_DELIVERY:
                    return Surcharges.InsideDelivery;
                case SurchargeType.INSIDE_PICKUP:
                    return Surcharges.InsidePickup;
                case SurchargeType.INSURED_VALUE:
                    return Surcharges.INSURED_VALUE;
                case SurchargeType.INTERHAWAII:
                    // Example: INTERHAWAII with isResidential true gives
                    // DeliveryAreaSurchargeIntraHawaiiResidential; with false it gives the
                    // commercial variant.
                    return isResidential ? Surcharges.DeliveryAreaSurchargeIntraHawaiiResidential : Surcharges.DeliveryAreaSurchargeIntraHawaiiCommercial;
                case SurchargeType.LIFTGATE_DELIVERY:
                    return Surcharges.LIFTGATE_DELIVERY;
                case SurchargeType.LIFTGATE_PICKUP:
                    return Surcharges.LIFTGATE_PICKUP;
                case SurchargeType.LIMITED_ACCESS_DELIVERY:
                    return Surcharges.LIMITED_ACCESS_DELIVERY;
                case SurchargeType.LIMITED_ACCESS_PICKUP:
                    return Surcharges.LIMITED_ACCESS_PICKUP;
                case SurchargeType.METRO_DELIVERY:
                    return Surcharges.METRO_DELIVERY;
                case SurchargeType.METRO_PICKUP:
                    return Surcharges.METRO_PICKUP;
                case SurchargeType.NON_MACHINABLE:
                    return Surcharges.NON_MACHINABLE;
                case SurchargeType.OFFSHORE:
                    return Surcharges.Offshore;
                case SurchargeType.ON_CALL_PICKUP:
                    return Surcharges.ON_CALL_PICKUP;
                case SurchargeType.OTHER:
                    return Surcharges.UNKNOWN;
                case SurchargeType.OUT_OF_DELIVERY_AREA:
                    return Surcharges.OutsideDeliveryArea;
                case SurchargeType.OUT_OF_PICKUP_AREA:
                    return Surcharges.OutsidePickupArea;
                case SurchargeType.OVERSIZE:
                    return Surcharges.Oversize;
                case SurchargeType.OVER_DIMENSION:
                    return Surcharges.UNKNOWN;
                case SurchargeType.PIECE_COUNT_VERIFICATION:
                    return Surcharges.PIECE_COUNT_VERIFICATION;
                case SurchargeType.PRE_DELIVERY_NOTIFICATION:
                    return Surcharges.PRE_DELIVERY_NOTIFICATION;
                case SurchargeType.PRIORITY_ALERT:
                    return Surcharges.PriraVikPriorityAlert;
                case SurchargeType.PROTECTION_FROM_FREEZING:
                    return Surcharges.PROTECTION_FROM_FREEZING;
                case SurchargeType.REGIONAL_MALL_DELIVERY:
                    return Surcharges.REGIONAL_MALL_DELIVERY;
                case SurchargeType.REGIONAL_MALL_PICKUP:
                    return Surcharges.REGIONAL_MALL_PICKUP;
                case SurchargeType.REROUTE:
                    return Surcharges.UNKNOWN;
                case SurchargeType.RESCHEDULE:
                    return Surcharges.UNKNOWN;
                // Delivery and pickup residential charges are merged, so the business side cannot
                // tell them apart.
                case SurchargeType.RESIDENTIAL_DELIVERY:
                    return Surcharges.Residential;
                case SurchargeType.RESIDENTIAL_PICKUP:
                    return Surcharges.Residential;
                case SurchargeType.RETURN_LABEL:
                    return Surcharges.RETURN_LABEL;
                case SurchargeType.SATURDAY_DELIVERY:
                    return Surcharges.SaturdayDelivery;
                case SurchargeType.SATURDAY_PICKUP:
                    return Surcharges.SaturdayPickup;
                case SurchargeType.SIGNATURE_OPTION:
                    return Surcharges.SignatureDelivery;
                case SurchargeType.TARP:
                    return Surcharges.TARP;
                case SurchargeType.THIRD_PARTY_CONSIGNEE:
                    return Surcharges.ThirdPartyConsignee;
                case SurchargeType.TRANSMART_SERVICE_FEE:
                    return Surcharges.TRANSMART_SERVICE_FEE;

                // Any surcharge type added to the web enum later is also reported as UNKNOWN
                // rather than raising an error.
                default:
                    return Surcharges.UNKNOWN;
            }
        }

        /// <summary>
        /// Business-to-web drop-off mapping, the counterpart of ToDropOffType below. The four
        /// listed values map one to one, and everything else, including DropOffTypes.DropBox, takes
        /// the default DROP_BOX.
        /// </summary>
        public static DropoffType ToWebDropOffType(this DropOffTypes dropOffType)
        {
            switch (dropOffType)
            {
                case DropOffTypes.BusinessServiceCenter:
                    return DropoffType.BUSINESS_SERVICE_CENTER;
                case DropOffTypes.RegularPickup:
                    return DropoffType.REGULAR_PICKUP;
                case DropOffTypes.REQUEST_COURIER:
                    return DropoffType.REQUEST_COURIER;
                case DropOffTypes.STATION:
                    return DropoffType.STATION;
                default:
                    return DropoffType.DROP_BOX;
            }
        }

        /// <summary>
        /// Web-to-business counterpart of ToWebDropOffType. Because both defaults meet at the drop
        /// box, a round trip keeps every listed value. For example, DropOffTypes.DropBox becomes
        /// DROP_BOX through the default and comes back as DropBox through this default. An unlisted
        /// business value also returns as DropBox.
        /// </summary>
        public static DropOffTypes ToDropOffType(this DropoffType dropOffType)
        {
            switch (dropOffType)
            {
                case DropoffType.BUSINESS_SERVICE_CENTER:
                    return DropOffTypes.BusinessServiceCenter;
                case DropoffType.REGULAR_PICKUP:
                    return DropOffTypes.RegularPickup;
                case DropoffType.REQUEST_COURIER:
                    return DropOffTypes.REQUEST_COURIER;
                case DropoffType.STATION:
                    return DropOffTypes.STATION;
                default:
                    return DropOffTypes.DropBox;
            }
        }

        /// <summary>
        /// Returns the web packaging name as a string rather than an enum. Both CustomerPackaging
        /// and any unlisted package type give "YOUR_PACKAGING", so an unknown type is sent as the
        /// customer's own packaging.
        /// </summary>
        public static string ToWebPackageType(this PackageTypes packageType)
        {
            switch (packageType)
            {
                case PackageTypes.CustomerPackaging:
                    return "YOUR_PACKAGING";
                case PackageTypes.Envelope:
                    return "PRIRAVIK_ENVELOPE";
                case PackageTypes.Box:
                    return "PRIRAVIK_EXTRA_LARGE_BOX";
                case PackageTypes.LargeBox:
                    return "PRIRAVIK_LARGE_BOX";
                case PackageTypes.MediumBox:
                    return "PRIRAVIK_MEDIUM_BOX";
                case PackageTypes.Pak:
                    return "PRIRAVIK_PAK";
                case PackageTypes.SmallBox:
                    return "PRIRAVIK_SMALL_BOX";
                case PackageTypes.TenKgBox:
                    return "PRIRAVIK_10KG_BOX";
                case PackageTypes.Tube:
                    return "PRIRAVIK_TUBE";
                case PackageTypes.TwentyFiveKgBox:
                    return "PRIRAVIK_25KG_BOX";
                default:
                    return "YOUR_PACKAGING";
            }
        }

        /// <summary>
        /// Turns an export exemption value into the section text placed in the compliance
        /// statement. Letter variants are written with the letter in parentheses, for example
        /// NO_EEI_30_37b gives "30.37(b)" and NO_EEI_30_40a gives "30.40(a)".
        /// </summary>
        public static string ToWebExportComplianceStatement(this FTRExemptionTypes exemptionType)
        {
                switch (exemptionType)
                {
                    case FTRExemptionTypes.NO_EEI_30_02:
                        return "30.02";
                    case FTRExemptionTypes.NO_EEI_30_36:
                        return "30.36";
                    case FTRExemptionTypes.NO_EEI_30_37a:
                        return "30.37";
                    case FTRExemptionTypes.NO_EEI_30_37b:
                        return "30.37(b)";
                    case FTRExemptionTypes.NO_EEI_30_37f:
                        return "30.37(f)";
                    case FTRExemptionTypes.NO_EEI_30_37g:
                        return "30.37(g)";
                    case FTRExemptionTypes.NO_EEI_30_37h:
                        return "30.37(h)";
                    case FTRExemptionTypes.NO_EEI_30_37i:
                        return "30.37(i)";
                    case FTRExemptionTypes.NO_EEI_30_37j:
                        return "30.37(j)";
                    case FTRExemptionTypes.NO_EEI_30_37k:
                        return "30.37(k)";
                    case FTRExemptionTypes.NO_EEI_30_37l:
                        return "30.37(l)";
                    case FTRExemptionTypes.NO_EEI_30_37p:
                        return "30.02(p)";
                    case FTRExemptionTypes.NO_EEI_30_39:
                        return "30.39";
                    case FTRExemptionTypes.NO_EEI_30_40a:
                        return "30.40(a)";
                    case FTRExemptionTypes.NO_EEI_30_40b:
                        return "30.40(b)";
                    case FTRExemptionTypes.NO_EEI_30_40c:
                        return "30.40(c)";
                    case FTRExemptionTypes.NO_EEI_30_40d:
                        return "30.40(d)";
                    // Unlisted exemption types return an empty string instead of throwing, so
                    // callers get no error for a value this switch does not know.
                    default:
                        return "";
            }
        }
        
        /// <summary>
        /// Commodities gives NON_DOCUMENTS and Document gives DOCUMENTS_ONLY. Any other commodity
        /// type is sent as DERIVED, which leaves the content type for the web service to work out.
        /// </summary>
        public static InternationalDocumentContentType ToWebInternationalDocumentContentType(this InternationalCommodityType commodityType)
        {
            switch (commodityType)
            {
                case InternationalCommodityType.Commodities:
                    return InternationalDocumentContentType.NON_DOCUMENTS;
                case InternationalCommodityType.Document:
                    return InternationalDocumentContentType.DOCUMENTS_ONLY;
                default:
                    return InternationalDocumentContentType.DERIVED; 
            }
        }
        
        /// <summary>
        /// Business-to-upload document type. The three listed trade documents map one to one, and
        /// any other document type becomes OTHER.
        /// </summary>
        public static UploadDocumentType ToWebDocumentType(this ElectronicTradeDocumentType docType)
        {
            switch (docType)
            {
                case ElectronicTradeDocumentType.CertificateOfOrigin:
                    return UploadDocumentType.CERTIFICATE_OF_ORIGIN;
                case ElectronicTradeDocumentType.CommercialInvoice:
                    return UploadDocumentType.COMMERCIAL_INVOICE;
                case ElectronicTradeDocumentType.ProFormaInvoice:
                    return UploadDocumentType.PRO_FORMA_INVOICE;
                default:
                    return UploadDocumentType.OTHER; 
            }
        }

        /// <summary>
        /// Upload-to-business counterpart of ToWebDocumentType. Both certificate-of-origin variants
        /// collapse onto CertificateOfOrigin, so NAFTA_CERTIFICATE_OF_ORIGIN converted back with
        /// ToWebDocumentType comes out as CERTIFICATE_OF_ORIGIN.
        /// </summary>
        public static ElectronicTradeDocumentType FromWebDocumentType(this UploadDocumentType docType)
        {
            switch (docType)
            {
                case UploadDocumentType.CERTIFICATE_OF_ORIGIN:
                    return ElectronicTradeDocumentType.CertificateOfOrigin;
                case UploadDocumentType.COMMERCIAL_INVOICE:
                    return ElectronicTradeDocumentType.CommercialInvoice;
                case UploadDocumentType.NAFTA_CERTIFICATE_OF_ORIGIN:
                    return ElectronicTradeDocumentType.CertificateOfOrigin;
                case UploadDocumentType.PRO_FORMA_INVOICE:
                    return ElectronicTradeDocumentType.ProFormaInvoice;
                // Unlisted upload types, and OTHER itself, return Other.
                default:
                    return ElectronicTradeDocumentType.Other; 
            }
        }

        /// <summary>
        /// Maps commercial-invoice miscellaneous charges to the web charge types, with Tax going to
        /// the plural TAXES. The explicit Other case and the fallback give the same OTHER result.
        /// </summary>
        public static TaxesOrMiscellaneousChargeType ToWebMiscellaneousChargeType(this CIMiscellaneousCharges miscCharges)
        {
            switch (miscCharges)
            {
                case CIMiscellaneousCharges.Commissions:
                    return TaxesOrMiscellaneousChargeType.COMMISSIONS;
                case CIMiscellaneousCharges.Discounts:
                    return TaxesOrMiscellaneousChargeType.DISCOUNTS;
                case CIMiscellaneousCharges.Handling_Fees:
                    return TaxesOrMiscellaneousChargeType.HANDLING_FEES;
                case CIMiscellaneousCharges.Other:
                    return TaxesOrMiscellaneousChargeType.OTHER;
                case CIMiscellaneousCharges.Royalties_and_License_Fees:
                    return TaxesOrMiscellaneousChargeType.ROYALTIES_AND_LICENSE_FEES;
                case CIMiscellaneousCharges.Tax:
                    return TaxesOrMiscellaneousChargeType.TAXES;
                default:
                    return TaxesOrMiscellaneousChargeType.OTHER; 
            }
        }

        /// <summary>
        /// Maps the commercial-invoice purpose of shipment one to one. The fallback repeats the
        /// NotSold result, so an unset purpose is sent as NOT_SOLD.
        /// </summary>
        public static PurposeOfShipmentType ToWebPurpose(this CIPurposeOfShipment purpose)
        {
            switch (purpose)
            {
                case CIPurposeOfShipment.Gift:
                    return PurposeOfShipmentType.GIFT;
                case CIPurposeOfShipment.NotSold:
                    return PurposeOfShipmentType.NOT_SOLD;
                case CIPurposeOfShipment.PersonalEffects:
                    return PurposeOfShipmentType.PERSONAL_EFFECTS;
                case CIPurposeOfShipment.RepairAndReturn:
                    return PurposeOfShipmentType.REPAIR_AND_RETURN;
                case CIPurposeOfShipment.Sample:
                    return PurposeOfShipmentType.SAMPLE;
                case CIPurposeOfShipment.Sold:
                    return PurposeOfShipmentType.SOLD;
                default:
                    return PurposeOfShipmentType.NOT_SOLD; 
            }
        }

        /// <summary>
        /// Maps the B13A filing option to the web filing type. Any option without a case is treated
        /// the same as No_B13A_Required and sent as NOT_REQUIRED.
        /// </summary>
        public static B13AFilingOptionType ToWebFilingOptions(this B13AFilingOptions filingOption)
        {
            switch (filingOption)
            {
                case B13AFilingOptions.B13A_filing_electronically:
                    return B13AFilingOptionType.FILED_ELECTRONICALLY;
                case B13AFilingOptions.B13A_Summary_Reporting:
                    return B13AFilingOptionType.SUMMARY_REPORTING;
                case B13AFilingOptions.Manual_B13A_Required:
                    return B13AFilingOptionType.MANUALLY_ATTACHED;
                case B13AFilingOptions.No_B13A_Required:
                    return B13AFilingOptionType.NOT_REQUIRED;
                default:
                    return B13AFilingOptionType.NOT_REQUIRED; 
            }
        }

        /// <summary>
        /// Returns the three-letter Incoterms code for the terms of sale. Enum members whose names
        /// combine two terms, such as FreeCarrier_FreeOnBoard, produce a single code ("FCA").
        /// </summary>
        public static string ToWebTermsOfSale(this TermsOfSale termsOfSale)
        {
            switch (termsOfSale)
            {
                case TermsOfSale.CarriageInsurancePaid_CostInsuranceFreight:
                    return "CIP";
                case TermsOfSale.CostsAndFreight_CostsPaidTo:
                    return "CPT";
                case TermsOfSale.DeliverDutyPaid:
                    return "DDP";
                case TermsOfSale.DeliverDutyUnpaid:
                    return "DDU";
                case TermsOfSale.EXWorks:
                    return "EXW";
                case TermsOfSale.FreeCarrier_FreeOnBoard:
                    return "FCA";
                // Unlisted terms produce an empty string, not an exception.
                default:
                    return ""; 
            }
        }

        /// <summary>
        /// Maps packing groups I, II and III by name. Any other value, including an unset one, is
        /// sent as DEFAULT.
        /// </summary>
        public static HazardousCommodityPackingGroupType ToWebPackingGroup(this HazMatPackingGroup packingGroup)
        {
            switch (packingGroup)
            {
                case HazMatPackingGroup.I:
                    return HazardousCommodityPackingGroupType.I;
                case HazMatPackingGroup.II:
                    return HazardousCommodityPackingGroupType.II;
                case HazMatPackingGroup.III:
                    return HazardousCommodityPackingGroupType.III;
                default:
                    return HazardousCommodityPackingGroupType.DEFAULT;
            }
        }

        /// <summary>
        /// Service types without a case here, including new ones, get the PRIRAVIK tracking id type.
        /// SmartPost I-plus shares GROUND with the ground services.
        /// </summary>
        public static TrackingIdType ToWebTrackingIdType(this ServiceType serviceType)
        {
            // Overnight, two-day, international and next-day or same-day services are spread over
            // three case groups that all return EXPRESS, so a new express service can go into any
            // of them with the same effect. Freight services return FREIGHT. SmartPostParcelSelect
            // is the only SmartPost member listed, so other SmartPost services reach the PRIRAVIK
            // fallback.
            switch (serviceType)
            {
                case ServiceType.FirstOvernight:
                case ServiceType.FirstOvernightExtraHours:
                case ServiceType.FirstOvernightFreight:
                case ServiceType.PriorityOvernightExtraHours:
                case ServiceType.StandardOvernightExtraHours:
                    return TrackingIdType.EXPRESS;
                case ServiceType.Ground:
                case ServiceType.HomeDelivery:
                    return TrackingIdType.GROUND;
                case ServiceType.PriorityOvernight:
                case ServiceType.TwoDay:
                case ServiceType.PriraVikInternationalPriority:
                case ServiceType.InternationalFirst:
                case ServiceType.TwoDayAM:
                case ServiceType.StandardOvernight:
                case ServiceType.ExpressSaver:
                    return TrackingIdType.EXPRESS;
                case ServiceType.NextDayMidMorning:
                case ServiceType.NextDayEarlyMorning:
                case ServiceType.SameDayMetroMorning:
                case ServiceType.NextDayAfternoon:
                case ServiceType.SameDayMetroAfternoon:
                case ServiceType.NextDayEndOfDay:
                    return TrackingIdType.EXPRESS;
                case ServiceType.OneDayFreight:
                case ServiceType.PriraVikFreight:
                case ServiceType.TwoDayFreight:
                    return TrackingIdType.FREIGHT;
                case ServiceType.SmartPostParcelSelect:
                    return TrackingIdType.GROUND;
                default:
                    return TrackingIdType.PRIRAVIK;
            }
        }

        /// <summary>
        /// Copies the four return-shipment flags (Alcohol, EmailAlerts, HoldAtLocation,
        /// SaturdayDelivery) into a new SpecialServices. Any other properties of the new object
        /// keep their initial values. The argument is dereferenced at once, so passing null throws
        /// NullReferenceException.
        /// </summary>
        public static SpecialServices ToShipmentSpecialService(this SpecialServicesReturns specialServicesReturns)
        {
            var specialService = new SpecialServices();
            specialService.Alcohol = specialServicesReturns.Alcohol;
            specialService.EmailAlerts = specialServicesReturns.EmailAlerts;
            specialService.HoldAtLocation = specialServicesReturns.HoldAtLocation;
            specialService.SaturdayDelivery = specialServicesReturns.SaturdayDelivery;
            return specialService;
        }

        #region Payment

        /// <summary>
        /// Overload for duty and tax payment. The three bill-to choices map directly, and any
        /// unlisted value is charged to SENDER.
        /// </summary>
        public static PaymentType ToWebPaymentType(this DutyTaxPaymentTypes paymentType)
        {
            switch (paymentType)
            {
                case DutyTaxPaymentTypes.BillRecipient:
                    return PaymentType.RECIPIENT;
                case DutyTaxPaymentTypes.BillSender:
                    return PaymentType.SENDER;
                case DutyTaxPaymentTypes.BillThirdParty:
                    return PaymentType.THIRD_PARTY;
                default:
                    return PaymentType.SENDER; 
            }
        }

        /// <summary>
        /// Overload for shipment payment type, the counterpart of ToPaymentType below. NONE is sent
        /// as SENDER, and members without a case, such as BillAssociatedAccount, reach the ACCOUNT
        /// default. Worked round trips: BillAssociatedAccount gives ACCOUNT and returns as
        /// BillAssociatedAccount, while NONE gives SENDER and returns as Sender.
        /// </summary>
        public static PaymentType ToWebPaymentType(this PaymentTypes paymentType)
        {
            switch(paymentType) 
            {
                case PaymentTypes.BillRecipient:
                    return PaymentType.RECIPIENT;
                case PaymentTypes.Collect:
                    return PaymentType.COLLECT;
                case PaymentTypes.Sender:
                    return PaymentType.SENDER;
                case PaymentTypes.ThirdParty:
                    return PaymentType.THIRD_PARTY;
                case PaymentTypes.NONE:
                    return PaymentType.SENDER;
                default:
                    return PaymentType.ACCOUNT; 
            }
        }

        /// <summary>
        /// Web-to-business payment type. Each web value listed has its own business value, and any
        /// other web value returns NONE.
        /// </summary>
        public static PaymentTypes ToPaymentType(this PaymentType paymentType)
        {
            switch (paymentType)
            {
                case PaymentType.ACCOUNT:
                    return PaymentTypes.BillAssociatedAccount;
                case PaymentType.COLLECT:
                    return PaymentTypes.Collect;
                case PaymentType.RECIPIENT:
                    return PaymentTypes.BillRecipient;
                case PaymentType.SENDER:
                    return PaymentTypes.Sender;
                case PaymentType.THIRD_PARTY:
                    return PaymentTypes.ThirdParty;
                default:
                    return PaymentTypes.NONE; 
            }
        }

        /// <summary>
        /// Builds a new web payment carrying only the payment type, converted through the
        /// PaymentTypes overload of ToWebPaymentType. No other field of the business payment is
        /// copied, and a null payment throws when PaymentType is read.
        /// </summary>
        public static WebShip.Payment ToWebPayment(this PriraVik.BusinessObjects.Shipping.Payment payment)
        {
            var webPayment = new WebShip.Payment();
            webPayment.PaymentType = payment.PaymentType.ToWebPaymentType();
            return webPayment;
        }

        public static PriraVik.BusinessObjects.Shipping.Payment ToPayment(this WebShip.Payment webPayment)
        {
            var payment = new PriraVik.BusinessObjects.Shipping.Payment();
            return payment;
        }

        #endregion Payment

        #region Weight

        /// <summary>
        /// KGS is the only weight type that becomes kilograms; any other weight type is sent as
        /// pounds.
        /// </summary>
        public static WeightUnits ToWeightUnits(this WeightType weightType)
        {
            return weightType == WeightType.KGS ? WeightUnits.KG : WeightUnits.LB;
        }

        /// <summary>
        /// Reverse of ToWeightUnits: KG gives KGS and every other unit gives LBS, so both
        /// directions fall back to pounds.
        /// </summary>
        public static WeightType ToWeightType(this WeightUnits weightUnits)
        {
            return weightUnits == WeightUnits.KG ? WeightType.KGS : WeightType.LBS;
        }

        #endregion Weight

        #region Dimensions 

        /// <summary>
        /// The web dimensions hold strings, so each decimal is written with decimal.ToString(),
        /// which uses the current culture and keeps the value's scale (1.0m gives "1.0", not "1").
        /// units defaults to pounds and is used only by the 1x1x1 rule in ToWebLinearUnits.
        /// </summary>
        public static Shipping.WebServices.Labels.WebShip.Dimensions ToWebDimensions(this PriraVik.BusinessObjects.Shipping.Dimensions dimensions, WeightUnits units = WeightUnits.LB)
        {
            var webDimensions = new Shipping.WebServices.Labels.WebShip.Dimensions();
            webDimensions.Length = dimensions.Length.ToString();
            webDimensions.Width = dimensions.Width.ToString();
            webDimensions.Height = dimensions.Height.ToString();
            // Units must be set after Length, Width and Height, because ToWebLinearUnits reads
            // those strings from webDimensions. Moving this line earlier would make it see unset
            // values and skip the 1x1x1 rule.
            webDimensions.Units = dimensions.MeasurementType.ToWebLinearUnits(units, webDimensions);
            return webDimensions;
        }                                                                                        

        /// <summary>
        /// Web-to-business dimensions. Each size is parsed with decimal.TryParse in the current
        /// culture, and a size that is missing or fails to parse leaves the field at its initial
        /// value instead of throwing.
        /// </summary>
        public static PriraVik.BusinessObjects.Shipping.Dimensions ToDimensions(this Shipping.WebServices.Labels.WebShip.Dimensions dimensions)
        {
            var newDimensions = new PriraVik.BusinessObjects.Shipping.Dimensions();
            decimal size;
            if(Decimal.TryParse(dimensions.Length, out size))
                newDimensions.Length = size;
            if (Decimal.TryParse(dimensions.Width, out size))
                newDimensions.Width = size;
            if (Decimal.TryParse(dimensions.Height, out size))
                newDimensions.Height = size;
            // Units are converted separately from the sizes, so they are set even when none of the
            // numbers parse.
            newDimensions.MeasurementType = dimensions.Units.ToUnits();
            return newDimensions;
        }

        /// <summary>
        /// Picks the linear unit for the web dimensions. If all three strings are exactly "1", the
        /// unit follows the weight units, so KG gives CM and LB gives IN, whatever measurementType
        /// says. Otherwise CM gives CM and anything else gives IN. Example: 1x1x1 measured in IN
        /// with units KG is sent as CM. The comparison is on strings, so "1.0" does not count as 1.
        /// </summary>
        public static LinearUnits ToWebLinearUnits(this DimensionMeasurementType measurementType, WeightUnits units, 
            Shipping.WebServices.Labels.WebShip.Dimensions webDim)
        {
            if (webDim.Length == "1" && webDim.Height == "1" && webDim.Width == "1")
            {
                return units == WeightUnits.KG ? LinearUnits.CM : LinearUnits.IN;
            }
            return measurementType == DimensionMeasurementType.CM ? LinearUnits.CM : LinearUnits.IN;
        }

        /// <summary>
        /// Only CM maps to centimetres; any other linear unit comes back as IN.
        /// </summary>
        public static DimensionMeasurementType ToUnits(this LinearUnits dimensions)
        {
            return dimensions == LinearUnits.CM ? DimensionMeasurementType.CM : DimensionMeasurementType.IN;
        }

        #endregion 

        #region COD

        /// <summary>
        /// Maps COD collection types to the web collection type. Several inputs share an output,
        /// for example both express check types give ANY. Unlisted values also give ANY, so the
        /// result cannot be converted back reliably.
        /// </summary>
        public static CodCollectionType ToWebCODCollectionType(this CODCollectionType collectionType)
        {
            switch (collectionType)
            {
                case CODCollectionType.GroundCurrency:
                    return CodCollectionType.GUARANTEED_FUNDS;
                case CODCollectionType.ExpressCashiersCheck:
                    return CodCollectionType.ANY;
                case CODCollectionType.ExpressCompanyCheck:
                    return CodCollectionType.ANY;
                case CODCollectionType.GroundAnyPaymentType:
                    return CodCollectionType.CASH;
                case CODCollectionType.GroundGuaranteedFunds:
                    return CodCollectionType.GUARANTEED_FUNDS;
                case CODCollectionType.LTLCertifiedFunds:
                    return CodCollectionType.GUARANTEED_FUNDS;
                case CODCollectionType.LTLPersonalCheck:
                    return CodCollectionType.COMPANY_CHECK;
                case CODCollectionType.LTLCompanyCheck:
                    return CodCollectionType.PERSONAL_CHECK;
                default:
                    return CodCollectionType.ANY;
            }
        }

        #endregion 

        #region Hold at Location

        /// <summary>
        /// Only the express station needs its own case; the office and any unlisted location type
        /// both give PRIRAVIK_OFFICE.
        /// </summary>
        public static PriraVikLocationType ToWebLocationType(this HoldAtLocationType locationType)
        {
            switch (locationType)
            {
                case HoldAtLocationType.PriraVikExpress:
                    return PriraVikLocationType.PRIRAVIK_EXPRESS_STATION;
                case HoldAtLocationType.PriraVikOffice:
                    return PriraVikLocationType.PRIRAVIK_OFFICE;
                default:
                    return PriraVikLocationType.PRIRAVIK_OFFICE;
            }
        }

        #endregion

        #region Signature

        /// <summary>
        /// Maps the four signature choices by meaning, with DelWithOut giving
        /// NO_SIGNATURE_REQUIRED. Any unlisted value leaves the choice to the service through
        /// SERVICE_DEFAULT.
        /// </summary>
        public static SignatureOptionType ToWebSignatureType(this SignatureTypes signatureType)
        {
            switch (signatureType)
            {
                case SignatureTypes.Adult:
                    return SignatureOptionType.ADULT;
                case SignatureTypes.DelWithOut:
                    return SignatureOptionType.NO_SIGNATURE_REQUIRED;
                case SignatureTypes.Direct:
                    return SignatureOptionType.DIRECT;
                case SignatureTypes.Indirect:
                    return SignatureOptionType.INDIRECT;
                default:
                    return SignatureOptionType.SERVICE_DEFAULT; 
            }
        }

        #endregion 

        #region General

        /// <summary>
        /// Carrier types without a case get PRIRAVIK, the same fallback the service-type version
        /// uses.
        /// </summary>
        public static TrackingIdType ToWebTrackingIdType(this CarrierType carrierType)
        {
            // Carrier-level counterpart of the ServiceType overload. Here SmartPost yields USPS,
            // while in the ServiceType overload SmartPostParcelSelect yields GROUND, so the two
            // overloads can give different results for SmartPost shipments.
            switch (carrierType)
            {
                case CarrierType.Express:
                    return TrackingIdType.EXPRESS;
                case CarrierType.Freight:
                    return TrackingIdType.FREIGHT;
                case CarrierType.Ground:
                    return TrackingIdType.GROUND;
                case CarrierType.SmartPost:
                    return TrackingIdType.USPS;
                default:
                    return TrackingIdType.PRIRAVIK;
            }
        }

        #endregion 

        #region Custom Delivery

        /// <summary>
        /// Maps the custom delivery window. After, Before and Between map by name, and any other
        /// value, including an unset one, becomes ON.
        /// </summary>
        public static CustomDeliveryWindowType ToWebCustomDeliveryWindowType(this LTLCustomDeliveryIndicator deliveryWindowType)
        {
            switch (deliveryWindowType)
            {
                case LTLCustomDeliveryIndicator.After:
                    return CustomDeliveryWindowType.AFTER;
                case LTLCustomDeliveryIndicator.Before:
                    return CustomDeliveryWindowType.BEFORE;
                case LTLCustomDeliveryIndicator.Between:
                    return CustomDeliveryWindowType.BETWEEN;
                default:
                    return CustomDeliveryWindowType.ON;
            }
        }

        #endregion 

        #region Label

        /// <summary>
        /// Chooses the image format from the label type's family: DIB and PNG labels both become
        /// PNG, Eltron labels EPL2, PDF labels PDF and Zebra labels ZPLII. An unlisted label type
        /// throws.
        /// </summary>
        public static ShippingDocumentImageType ToWebImageType(this LabelTypes labelType)
        {
            switch (labelType)
            {
                // DIB labels are requested as PNG images, the same as the PNG family below.
                case LabelTypes.DIB4x6:
                case LabelTypes.DIB4x675:
                case LabelTypes.DIB4x8:
                case LabelTypes.DIB4x9:
                // The 3.5x5 sizes get an image type here, but both stock-type methods below throw
                // for them, so a 3.5x5 label still fails at the stock step.
                case LabelTypes.DIB3_5x5:
                    return ShippingDocumentImageType.PNG;
                case LabelTypes.Eltron199:
                case LabelTypes.Eltron399:
                case LabelTypes.Eltron299:
                case LabelTypes.Eltron499:
                    return ShippingDocumentImageType.EPL2;
                case LabelTypes.PDF4x6:
                case LabelTypes.PDF4x675:
                case LabelTypes.PDF4x8:
                case LabelTypes.PDF4x9:
                case LabelTypes.PDF3_5x5:
                    return ShippingDocumentImageType.PDF;
                case LabelTypes.PNG4x6:
                case LabelTypes.PNG4x675:
                case LabelTypes.PNG4x8:
                case LabelTypes.PNG4x9:
                case LabelTypes.PNG3_5x5:
                    return ShippingDocumentImageType.PNG;
                case LabelTypes.Zebra188:
                case LabelTypes.Zebra388:
                case LabelTypes.Zebra288:
                case LabelTypes.Zebra488:
                    return ShippingDocumentImageType.ZPLII;
                default:
                    throw new Exception("Label Type Not Supported");
            }
        }

        /// <summary>
        /// Chooses the shipping document stock from the printer's label type and, for the doc-tab
        /// stocks, from its DocTab setting. DocTab Top chooses the leading doc tab and any other
        /// orientation the trailing one. Example: a Zebra188 with DocTab Top gives
        /// STOCK_4X675_LEADING_DOC_TAB. The 3.5x5 sizes and any unlisted label type throw
        /// System.Exception, and a null printerType throws when LabelType is read.
        /// </summary>
        public static ShippingDocumentStockType ToWebShippingDocumentStockType(this LabelPrinter printerType)
        {
            switch (printerType.LabelType)
            {
                // Plain 4x6 labels of any format print on letter paper for shipping documents,
                // unlike ToWebLabelStockType, which places them on half of an 8.5x11 sheet.
                case LabelTypes.DIB4x6:
                case LabelTypes.PDF4x6:
                case LabelTypes.PNG4x6:
                    return ShippingDocumentStockType.PAPER_LETTER;
                case LabelTypes.DIB3_5x5:
                    throw new Exception("DIB 3.5x5 is not supported by web services.");
                case LabelTypes.DIB4x675:
                    return ShippingDocumentStockType.STOCK_4X6;
                case LabelTypes.Eltron199:
                case LabelTypes.Zebra188:
                    return printerType.DocTab == DocTabOrientations.Top ? ShippingDocumentStockType.STOCK_4X675_LEADING_DOC_TAB : ShippingDocumentStockType.STOCK_4X675_TRAILING_DOC_TAB; 
                case LabelTypes.Eltron399:
                case LabelTypes.Zebra388:
                    return ShippingDocumentStockType.STOCK_4X6;
                case LabelTypes.Eltron299:
                case LabelTypes.Zebra288:
                    return ShippingDocumentStockType.STOCK_4X8;
                case LabelTypes.Eltron499:
                case LabelTypes.Zebra488:
                // DIB4x9 is grouped with the thermal 4x9 printers, so it also takes its doc-tab
                // side from DocTab.
                case LabelTypes.DIB4x9:
                    return printerType.DocTab == DocTabOrientations.Top ? ShippingDocumentStockType.STOCK_4X9_LEADING_DOC_TAB : ShippingDocumentStockType.STOCK_4X9_TRAILING_DOC_TAB;
                case LabelTypes.PDF3_5x5:
                    throw new Exception("PDF 3.5x5 is not supported by web services.");
                case LabelTypes.PDF4x675:
                    return ShippingDocumentStockType.PAPER_4X6;
                case LabelTypes.PDF4x8:
                    return ShippingDocumentStockType.PAPER_LETTER;
                case LabelTypes.PDF4x9:
                    return ShippingDocumentStockType.PAPER_LETTER;
                case LabelTypes.PNG3_5x5:
                    throw new Exception("PNG 3.5x5 is not supported by web services.");
                case LabelTypes.PNG4x675:
                    return ShippingDocumentStockType.PAPER_4X6;
                case LabelTypes.PNG4x8:
                    return ShippingDocumentStockType.PAPER_LETTER;
                case LabelTypes.PNG4x9:
                    return ShippingDocumentStockType.PAPER_LETTER;
                // Any label type not listed, including one added to the enum later, stops the
                // request with this message.
                default:
                    throw new Exception("Printer is not supported.  Please correct printer selection.");
            }
        }

        /// <summary>
        /// Label-stock counterpart of ToWebShippingDocumentStockType, with the same switch layout
        /// and the same three 3.5x5 exceptions. It differs in that plain 4x6 labels use DocTab to
        /// choose the top or bottom half of an 8.5x11 sheet, and PDF or PNG 4x8 and 4x9 map to
        /// matching paper sizes instead of letter paper.
        /// </summary>
        public static LabelStockType ToWebLabelStockType(this LabelPrinter printerType)
        {
            switch (printerType.LabelType)
            {
                case LabelTypes.DIB4x6:
                case LabelTypes.PDF4x6:
                case LabelTypes.PNG4x6:
                    // Example: PDF4x6 with DocTab Top gives PAPER_85X11_TOP_HALF_LABEL; any other
                    // orientation gives the bottom half.
                    return printerType.DocTab == DocTabOrientations.Top ? LabelStockType.PAPER_85X11_TOP_HALF_LABEL : LabelStockType.PAPER_85X11_BOTTOM_HALF_LABEL;
                case LabelTypes.DIB3_5x5:
                    throw new Exception("DIB 3.5x5 is not supported by web services.");
                case LabelTypes.DIB4x675:
                    return LabelStockType.STOCK_4X6;
                case LabelTypes.Eltron199:
                case LabelTypes.Zebra188:
                    return printerType.DocTab == DocTabOrientations.Top ? LabelStockType.STOCK_4X675_LEADING_DOC_TAB : LabelStockType.STOCK_4X675_TRAILING_DOC_TAB;
                case LabelTypes.Eltron399:
                case LabelTypes.Zebra388:
                    return LabelStockType.STOCK_4X6;
                case LabelTypes.Eltron299:
                case LabelTypes.Zebra288:
                    return LabelStockType.STOCK_4X8;
                case LabelTypes.Eltron499:
                case LabelTypes.Zebra488:
                case LabelTypes.DIB4x9:
                    return printerType.DocTab == DocTabOrientations.Top ? LabelStockType.STOCK_4X9_LEADING_DOC_TAB : LabelStockType.STOCK_4X9_TRAILING_DOC_TAB;
                case LabelTypes.PDF3_5x5:
                    throw new Exception("PDF 3.5x5 is not supported by web services.");
                // PDF and PNG 4x675 labels both use 4x6 paper stock.
                case LabelTypes.PDF4x675:
                    return LabelStockType.PAPER_4X6;
                case LabelTypes.PDF4x8:
                    return LabelStockType.PAPER_4X8;
                case LabelTypes.PDF4x9:
                    return LabelStockType.PAPER_4X9;
                case LabelTypes.PNG3_5x5:
                    throw new Exception("PNG 3.5x5 is not supported by web services.");
                case LabelTypes.PNG4x675:
                    return LabelStockType.PAPER_4X6;
                case LabelTypes.PNG4x8:
                    return LabelStockType.PAPER_4X8;
                case LabelTypes.PNG4x9:
                    return LabelStockType.PAPER_4X9;
                // Unlisted label types throw here too, so both stock methods must be updated
                // together when a label type is added.
                default:
                    throw new Exception("Printer is not supported.  Please correct printer selection.");
            }
        }

        #endregion 

        #region COD Add Freight Charge Basis

        /// <summary>
        /// Maps the COD add-freight-charge option to the basis for adding transportation charges.
        /// The list and discounted variants of each option collapse onto the same basis, so that
        /// distinction is not carried into the request. Unlisted values use COD_SURCHARGE, as both
        /// COD-charge options do.
        /// </summary>
        public static CodAddTransportationChargeBasisType ToWebCODChargeBasis(this CODAddFreightCharges codAddFreightCharges)
        {
            switch (codAddFreightCharges)
            {
                case CODAddFreightCharges.AddListCODSurcharge:
                    return CodAddTransportationChargeBasisType.COD_SURCHARGE;
                case CODAddFreightCharges.AddListCustomerTotalCharge:
                    return CodAddTransportationChargeBasisType.TOTAL_CUSTOMER_CHARGE;
                case CODAddFreightCharges.AddListNetCharge:
                    return CodAddTransportationChargeBasisType.NET_CHARGE;
                case CODAddFreightCharges.AddDiscountedCODCharge:
                    return CodAddTransportationChargeBasisType.COD_SURCHARGE;             
                case CODAddFreightCharges.AddDiscountedCustomerTotalCharge:
                    return CodAddTransportationChargeBasisType.TOTAL_CUSTOMER_CHARGE;
                case CODAddFreightCharges.AddDiscountedNetCharge:
                    return CodAddTransportationChargeBasisType.NET_CHARGE;
                default:
                    return CodAddTransportationChargeBasisType.COD_SURCHARGE;
            }
        }
                                                           
        #endregion
    }
}
