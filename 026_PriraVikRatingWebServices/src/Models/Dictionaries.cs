/*
 * Translates enumeration values between the shipping business objects and the rate web-service
 * proxy types through twelve static lookup dictionaries. The static constructor fills every
 * dictionary once, on first use of the class, by calling one loader method per dictionary. Each
 * loader only adds entries to its own map, and none reads another. Four maps are keyed by
 * web-service types and yield shipping or integer values; the other eight are keyed by shipping
 * types and yield web-service values. Several maps fold many source values into one target, so
 * they cannot be inverted into reverse lookups.
 */
using System.Collections.Generic;
using PriraVikShipBO = PriraVik.BusinessObjects.Shipping;
using WSRate = PriraVik.Rating.WebServices.WebRate;

namespace PriraVik.Rating.WebServices.Models
{
    /// <summary>
    /// Holds no instance state; all twelve dictionaries are static fields shared across the
    /// application domain, so an entry added or removed anywhere in the assembly is seen by every
    /// caller. Dictionary supports concurrent readers only while no thread writes to it, so
    /// concurrent lookups stay consistent only while nothing changes the maps after the static
    /// constructor finishes.
    /// </summary>
    internal static class Dictionaries
    {
        /// <summary>
        /// Maps each transit-time enumeration value to its count of days, so a web-service transit
        /// time can be compared or sorted as an integer; for example THREE_DAYS yields 3.
        /// </summary>
        internal static Dictionary<WSRate.TransitTimeType, int> TransitTmeTypeToNumberMap = new Dictionary<WSRate.TransitTimeType, int>();
        /// <summary>
        /// Keyed by web-service surcharge type. Several keys share one shipping surcharge, so a
        /// shipping value alone does not tell which web-service surcharge produced it.
        /// </summary>
        internal static Dictionary<WSRate.SurchargeType, PriraVikShipBO.Surcharges> WSToShippingSurchargeTypeMap = new Dictionary<WSRate.SurchargeType, PriraVikShipBO.Surcharges>();
        /// <summary>
        /// Keyed by web-service discount type; VOLUME and EARNED both yield DiscountType.Earned.
        /// </summary>
        internal static Dictionary<WSRate.RateDiscountType, PriraVikShipBO.DiscountType> WSToShippingDiscountTypeMap = new Dictionary<WSRate.RateDiscountType, PriraVikShipBO.DiscountType>();
        /// <summary>
        /// Collapses the five web-service severities into three shipping message types: Error,
        /// Informational and Warning.
        /// </summary>
        internal static Dictionary<WSRate.NotificationSeverityType, PriraVikShipBO.MessageType> WSToShippingMessageTypeMap= new Dictionary<WSRate.NotificationSeverityType, PriraVikShipBO.MessageType>();
        /// <summary>
        /// Keyed by shipping drop-off type, yielding the web-service drop-off value; it has five
        /// entries, one per listed shipping value.
        /// </summary>
        internal static Dictionary<PriraVikShipBO.DropOffTypes, WSRate.DropoffType> ShippingDropOffTypeToWS = new Dictionary<PriraVikShipBO.DropOffTypes, WSRate.DropoffType>();
        /// <summary>
        /// Keyed by shipping endorsement type, with six entries including NONE.
        /// </summary>
        internal static Dictionary<PriraVikShipBO.SmartPostEndorsementTypes, WSRate.SmartPostAncillaryEndorsementType> ShippingSmartPostEndorsementTypeToWS = new Dictionary<PriraVikShipBO.SmartPostEndorsementTypes, WSRate.SmartPostAncillaryEndorsementType>();
        /// <summary>
        /// Holds only LBS and KGS; any other WeightType value has no entry.
        /// </summary>
        internal static Dictionary<PriraVikShipBO.WeightType, WSRate.WeightUnits> ShippingWeightTypeToWS = new Dictionary<PriraVikShipBO.WeightType, WSRate.WeightUnits>();
        /// <summary>
        /// Turns three-letter shipping packaging codes into the web-service physical packaging
        /// names; it has 23 entries.
        /// </summary>
        internal static Dictionary<PriraVikShipBO.LTLPackaging, WSRate.PhysicalPackagingType> ShippingLTLPackagingTypeToWS = new Dictionary<PriraVikShipBO.LTLPackaging, WSRate.PhysicalPackagingType>();
        /// <summary>
        /// Pairs same-named freight classes; it has 18 entries, running from CLASS_050 to
        /// CLASS_500.
        /// </summary>
        internal static Dictionary<PriraVikShipBO.LTLNMFCClassType, WSRate.FreightClassType> ShippingLTLFreightClassTypeToWS = new Dictionary<PriraVikShipBO.LTLNMFCClassType, WSRate.FreightClassType>();
        /// <summary>
        /// Holds two entries only, Sender and BillRecipient; any other PaymentTypes value finds no
        /// entry.
        /// </summary>
        internal static Dictionary<PriraVikShipBO.PaymentTypes, WSRate.PaymentType> ShippingPaymentTypetoWS = new Dictionary<PriraVikShipBO.PaymentTypes, WSRate.PaymentType>();
        /// <summary>
        /// Holds two entries, IN and CM, paired name for name.
        /// </summary>
        internal static Dictionary<PriraVikShipBO.DimensionMeasurementType, WSRate.LinearUnits> ShippingDimensionMeasurementTypeToWS = new Dictionary<PriraVikShipBO.DimensionMeasurementType, WSRate.LinearUnits>();
        /// <summary>
        /// Holds two entries, Commodities and Document.
        /// </summary>
        internal static Dictionary<PriraVikShipBO.InternationalCommodityType, WSRate.InternationalDocumentContentType> ShippingCommodityTypeToWS = new Dictionary<PriraVikShipBO.InternationalCommodityType, WSRate.InternationalDocumentContentType>();

        /// <summary>
        /// Runs once, before the first access to any static member of Dictionaries. The static
        /// field initializers have already created the empty dictionaries by then, so each loader
        /// only adds entries. Dictionary.Add throws ArgumentException on a repeated key. A
        /// duplicate entry in any loader therefore escapes this constructor and surfaces as a
        /// TypeInitializationException on every later use of the class in that application domain.
        /// That makes every map unusable, not only the one with the duplicate.
        /// </summary>
        static Dictionaries()
        {
            // Loader order carries no meaning, because each loader touches only its own
            // dictionary.
            LoadTransitTmeTypeToNumberMap();
            LoadWSToShippingSurchargeTypeMap();
            LoadWSToShippingDiscountTypeMap();
            LoadWSToShippingMessageTypeMap();
            LoadShippingDropOffTypeToWS();
            LoadShippingSmartPostEndorsementTypeToWS();
            LoadShippingWeightTypeToWS();
            LoadShippingLTLPackagingTypeToWS();
            LoadShippingLTLFreightClassTypeToWS();
            LoadShippingPaymentTypeToWS();
            LoadShippingDimensionMeasurementTypeToWS();
            LoadShippingCommodityTypeToWS();
        }

        /// <summary>
        /// Both shipping commodity types get an entry. Document goes to DOCUMENTS_ONLY and
        /// everything else shipped as Commodities goes to NON_DOCUMENTS.
        /// </summary>
        private static void LoadShippingCommodityTypeToWS()
        {
            ShippingCommodityTypeToWS.Add(PriraVikShipBO.InternationalCommodityType.Commodities, WSRate.InternationalDocumentContentType.NON_DOCUMENTS);
            ShippingCommodityTypeToWS.Add(PriraVikShipBO.InternationalCommodityType.Document, WSRate.InternationalDocumentContentType.DOCUMENTS_ONLY);
        }
        /// <summary>
        /// Each class keeps its label across the boundary, and the underscore forms such as
        /// CLASS_077_5 and CLASS_092_5 are spelled identically on both sides. A new class must
        /// exist in both enumerations under matching names and be listed here, or lookups for it
        /// find no key.
        /// </summary>
        private static void LoadShippingLTLFreightClassTypeToWS()
        {
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_050, WSRate.FreightClassType.CLASS_050);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_055, WSRate.FreightClassType.CLASS_055);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_060, WSRate.FreightClassType.CLASS_060);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_065, WSRate.FreightClassType.CLASS_065);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_070, WSRate.FreightClassType.CLASS_070);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_077_5, WSRate.FreightClassType.CLASS_077_5);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_085, WSRate.FreightClassType.CLASS_085);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_092_5, WSRate.FreightClassType.CLASS_092_5);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_100, WSRate.FreightClassType.CLASS_100);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_110, WSRate.FreightClassType.CLASS_110);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_125, WSRate.FreightClassType.CLASS_125);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_150, WSRate.FreightClassType.CLASS_150);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_175, WSRate.FreightClassType.CLASS_175);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_200, WSRate.FreightClassType.CLASS_200);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_250, WSRate.FreightClassType.CLASS_250);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_300, WSRate.FreightClassType.CLASS_300);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_400, WSRate.FreightClassType.CLASS_400);
            ShippingLTLFreightClassTypeToWS.Add(PriraVikShipBO.LTLNMFCClassType.CLASS_500, WSRate.FreightClassType.CLASS_500);
        }
        /// <summary>
        /// The shipping side uses short codes and the web-service side full words. The pairings are
        /// fixed by hand, not derived from names; for example BXT goes to BUCKET and SKD to SKID.
        /// Each new code must be matched explicitly.
        /// </summary>
        private static void LoadShippingLTLPackagingTypeToWS()
        {
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.PAL, WSRate.PhysicalPackagingType.PALLET);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.SKD, WSRate.PhysicalPackagingType.SKID);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.BAG, WSRate.PhysicalPackagingType.BAG);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.BBL, WSRate.PhysicalPackagingType.BARREL);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.BSK, WSRate.PhysicalPackagingType.BASKET);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.BOX, WSRate.PhysicalPackagingType.BOX);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.BXT, WSRate.PhysicalPackagingType.BUCKET);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.BDL, WSRate.PhysicalPackagingType.BUNDLE);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.CNT, WSRate.PhysicalPackagingType.CONTAINER);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.CAS, WSRate.PhysicalPackagingType.CASE);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.CTN, WSRate.PhysicalPackagingType.CARTON);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.CRT, WSRate.PhysicalPackagingType.CRATE);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.CYL, WSRate.PhysicalPackagingType.CYLINDER);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.DRM, WSRate.PhysicalPackagingType.DRUM);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.ENV, WSRate.PhysicalPackagingType.ENVELOPE);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.HAM, WSRate.PhysicalPackagingType.HAMPER);
            // OTH maps to OTHER, the catch-all packaging value in this list.
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.OTH, WSRate.PhysicalPackagingType.OTHER);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.PAI, WSRate.PhysicalPackagingType.PAIL);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.PCS, WSRate.PhysicalPackagingType.PIECE);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.REL, WSRate.PhysicalPackagingType.REEL);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.ROL, WSRate.PhysicalPackagingType.ROLL);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.TNK, WSRate.PhysicalPackagingType.TANK);
            ShippingLTLPackagingTypeToWS.Add(PriraVikShipBO.LTLPackaging.TBE, WSRate.PhysicalPackagingType.TUBE);
        }
        /// <summary>
        /// Holds only two units: LBS goes to LB and KGS goes to KG. The shipping names are plural
        /// while the web-service names are singular.
        /// </summary>
        private static void LoadShippingWeightTypeToWS()
        {
            ShippingWeightTypeToWS.Add(PriraVikShipBO.WeightType.LBS, WSRate.WeightUnits.LB);
            ShippingWeightTypeToWS.Add(PriraVikShipBO.WeightType.KGS, WSRate.WeightUnits.KG);
        }

        /// <summary>
        /// Both sides use the same spellings, so IN goes to IN and CM goes to CM.
        /// </summary>
        private static void LoadShippingDimensionMeasurementTypeToWS()
        {
            ShippingDimensionMeasurementTypeToWS.Add(PriraVikShipBO.DimensionMeasurementType.IN, WSRate.LinearUnits.IN);
            ShippingDimensionMeasurementTypeToWS.Add(PriraVikShipBO.DimensionMeasurementType.CM, WSRate.LinearUnits.CM);
        }

        /// <summary>
        /// Endorsement names differ between the two enumerations; for example
        /// AddressServiceRequested becomes ADDRESS_CORRECTION. Each pairing is therefore fixed here
        /// rather than matched by name.
        /// </summary>
        private static void LoadShippingSmartPostEndorsementTypeToWS()
        {
            ShippingSmartPostEndorsementTypeToWS.Add(PriraVikShipBO.SmartPostEndorsementTypes.AddressServiceRequested, WSRate.SmartPostAncillaryEndorsementType.ADDRESS_CORRECTION);
            ShippingSmartPostEndorsementTypeToWS.Add(PriraVikShipBO.SmartPostEndorsementTypes.CarrierLeaveIfNoResponse, WSRate.SmartPostAncillaryEndorsementType.CARRIER_LEAVE_IF_NO_RESPONSE);
            ShippingSmartPostEndorsementTypeToWS.Add(PriraVikShipBO.SmartPostEndorsementTypes.ChangeServiceRequested, WSRate.SmartPostAncillaryEndorsementType.CHANGE_SERVICE);
            ShippingSmartPostEndorsementTypeToWS.Add(PriraVikShipBO.SmartPostEndorsementTypes.ForwardingServiceRequested, WSRate.SmartPostAncillaryEndorsementType.FORWARDING_SERVICE);
            ShippingSmartPostEndorsementTypeToWS.Add(PriraVikShipBO.SmartPostEndorsementTypes.ReturnServiceRequested, WSRate.SmartPostAncillaryEndorsementType.RETURN_SERVICE);
            // Looking up NONE yields CARRIER_LEAVE_IF_NO_RESPONSE, the same web-service value as
            // CarrierLeaveIfNoResponse, so the two shipping values cannot be told apart from the
            // result.
            ShippingSmartPostEndorsementTypeToWS.Add(PriraVikShipBO.SmartPostEndorsementTypes.NONE, WSRate.SmartPostAncillaryEndorsementType.CARRIER_LEAVE_IF_NO_RESPONSE);
        }

        /// <summary>
        /// Two shipping names, REQUEST_COURIER and STATION, are already in upper-case web-service
        /// style, while the other three are Pascal case. All five map to the matching web-service
        /// drop-off value.
        /// </summary>
        private static void LoadShippingDropOffTypeToWS()
        {
            ShippingDropOffTypeToWS.Add(PriraVikShipBO.DropOffTypes.BusinessServiceCenter, WSRate.DropoffType.BUSINESS_SERVICE_CENTER);
            ShippingDropOffTypeToWS.Add(PriraVikShipBO.DropOffTypes.DropBox, WSRate.DropoffType.DROP_BOX);
            ShippingDropOffTypeToWS.Add(PriraVikShipBO.DropOffTypes.RegularPickup, WSRate.DropoffType.REGULAR_PICKUP);
            ShippingDropOffTypeToWS.Add(PriraVikShipBO.DropOffTypes.REQUEST_COURIER, WSRate.DropoffType.REQUEST_COURIER);
            ShippingDropOffTypeToWS.Add(PriraVikShipBO.DropOffTypes.STATION, WSRate.DropoffType.STATION);
        }

        /// <summary>
        /// BillRecipient becomes RECIPIENT. Only these two shipping payment types have entries.
        /// </summary>
        private static void LoadShippingPaymentTypeToWS()
        {
            ShippingPaymentTypetoWS.Add(PriraVikShipBO.PaymentTypes.Sender, WSRate.PaymentType.SENDER);
            ShippingPaymentTypetoWS.Add(PriraVikShipBO.PaymentTypes.BillRecipient, WSRate.PaymentType.RECIPIENT);
        }

        /// <summary>
        /// Values run from 1 through 20 in step with the enumeration names. A TransitTimeType value
        /// not listed here has no entry, so an indexer lookup for it throws KeyNotFoundException,
        /// while TryGetValue returns false.
        /// </summary>
        private static void LoadTransitTmeTypeToNumberMap()
        {
            // For example, a web-service value of ONE_DAY looks up as 1 and TEN_DAYS as 10.
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.ONE_DAY, 1);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.TWO_DAYS, 2);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.THREE_DAYS, 3);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.FOUR_DAYS, 4);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.FIVE_DAYS, 5);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.SIX_DAYS, 6);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.SEVEN_DAYS, 7);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.EIGHT_DAYS, 8);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.NINE_DAYS, 9);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.TEN_DAYS, 10);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.ELEVEN_DAYS, 11);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.TWELVE_DAYS, 12);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.THIRTEEN_DAYS, 13);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.FOURTEEN_DAYS, 14);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.FIFTEEN_DAYS, 15);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.SIXTEEN_DAYS, 16);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.SEVENTEEN_DAYS, 17);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.EIGHTEEN_DAYS, 18);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.NINETEEN_DAYS, 19);
            TransitTmeTypeToNumberMap.Add(WSRate.TransitTimeType.TWENTY_DAYS, 20);
        }

        /// <summary>
        /// Translates each web-service surcharge into a shipping surcharge category, using 62
        /// entries. Several keys collapse into one value. EXTREME_LENGTH, OVERSIZE and
        /// OVER_DIMENSION all give Oversize. DELIVERY_AREA and OUT_OF_DELIVERY_AREA both give
        /// DeliveryArea. APPOINTMENT_DELIVERY and HOME_DELIVERY_APPOINTMENT both give
        /// AppointmentDelivery.
        /// </summary>
        private static void LoadWSToShippingSurchargeTypeMap()
        {
            // ADDITIONAL_HANDLING becomes AHSPackage, a name unlike its key. Many pairs below are
            // renamed in the same way, so trace a shipping surcharge back by searching on the
            // value, not on a similar name.
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.ADDITIONAL_HANDLING , PriraVikShipBO.Surcharges.AHSPackage);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.ANCILLARY_FEE , PriraVikShipBO.Surcharges.ANCILLARY_FEE);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.APPOINTMENT_DELIVERY , PriraVikShipBO.Surcharges.AppointmentDelivery);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.BROKER_SELECT_OPTION , PriraVikShipBO.Surcharges.BROKER_SELECT_OPTION);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.CANADIAN_DESTINATION , PriraVikShipBO.Surcharges.CANADIAN_DESTINATION);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.CLEARANCE_ENTRY_FEE , PriraVikShipBO.Surcharges.CLEARANCE_ENTRY_FEE);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.COD , PriraVikShipBO.Surcharges.COD);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.CUT_FLOWERS, PriraVikShipBO.Surcharges.CUT_FLOWERS);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.DANGEROUS_GOODS , PriraVikShipBO.Surcharges.DangerousGoods);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.DELIVERY_AREA , PriraVikShipBO.Surcharges.DeliveryArea);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.DELIVERY_CONFIRMATION , PriraVikShipBO.Surcharges.DELIVERY_CONFIRMATION);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.DOCUMENTATION_FEE , PriraVikShipBO.Surcharges.DOCUMENTATION_FEE);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.DRY_ICE , PriraVikShipBO.Surcharges.DryIce);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.EMAIL_LABEL , PriraVikShipBO.Surcharges.EMAIL_LABEL);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.EUROPE_FIRST, PriraVikShipBO.Surcharges.EUROPE_FIRST);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.EXCESS_VALUE , PriraVikShipBO.Surcharges.ExcessValue);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.EXHIBITION , PriraVikShipBO.Surcharges.EXHIBITION);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.EXPORT , PriraVikShipBO.Surcharges.EXPORT);
            // EXTREME_LENGTH counts as Oversize, together with OVERSIZE and OVER_DIMENSION further
            // down.
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.EXTREME_LENGTH , PriraVikShipBO.Surcharges.Oversize);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.PRIRAVIK_TAG , PriraVikShipBO.Surcharges.PRIRAVIK_TAG);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.FICE , PriraVikShipBO.Surcharges.FICE);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.FLATBED , PriraVikShipBO.Surcharges.FLATBED);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.FREIGHT_GUARANTEE , PriraVikShipBO.Surcharges.FREIGHT_GUARANTEE);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.FREIGHT_ON_VALUE , PriraVikShipBO.Surcharges.FREIGHT_ON_VALUE);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.FUEL , PriraVikShipBO.Surcharges.Fuel);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.HOLD_AT_LOCATION , PriraVikShipBO.Surcharges.HOLD_AT_LOCATION);
            // Home-delivery appointments land on the same AppointmentDelivery value as
            // APPOINTMENT_DELIVERY. The date-certain and evening variants on the next lines get
            // their own shipping values.
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.HOME_DELIVERY_APPOINTMENT , PriraVikShipBO.Surcharges.AppointmentDelivery);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.HOME_DELIVERY_DATE_CERTAIN , PriraVikShipBO.Surcharges.DateCertainDelivery);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.HOME_DELIVERY_EVENING , PriraVikShipBO.Surcharges.EveningDelivery);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.INSIDE_DELIVERY , PriraVikShipBO.Surcharges.InsideDelivery);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.INSIDE_PICKUP , PriraVikShipBO.Surcharges.InsidePickup);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.INSURED_VALUE , PriraVikShipBO.Surcharges.INSURED_VALUE);
            // INTERHAWAII maps to the intra-Hawaii commercial delivery-area surcharge, a separate
            // shipping value from DeliveryArea.
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.INTERHAWAII , PriraVikShipBO.Surcharges.DeliveryAreaSurchargeIntraHawaiiCommercial);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.LIFTGATE_DELIVERY , PriraVikShipBO.Surcharges.LIFTGATE_DELIVERY);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.LIFTGATE_PICKUP , PriraVikShipBO.Surcharges.LIFTGATE_PICKUP);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.LIMITED_ACCESS_DELIVERY , PriraVikShipBO.Surcharges.LIMITED_ACCESS_DELIVERY);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.LIMITED_ACCESS_PICKUP , PriraVikShipBO.Surcharges.LIMITED_ACCESS_PICKUP);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.METRO_DELIVERY , PriraVikShipBO.Surcharges.METRO_DELIVERY);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.METRO_PICKUP , PriraVikShipBO.Surcharges.METRO_PICKUP);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.NON_MACHINABLE , PriraVikShipBO.Surcharges.NON_MACHINABLE);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.OFFSHORE , PriraVikShipBO.Surcharges.Offshore);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.ON_CALL_PICKUP , PriraVikShipBO.Surcharges.ON_CALL_PICKUP);
            // OTHER becomes UNKNOWN, the shipping value for surcharges that have no specific
            // category here.
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.OTHER , PriraVikShipBO.Surcharges.UNKNOWN);
            // OUT_OF_DELIVERY_AREA shares DeliveryArea with DELIVERY_AREA. OUT_OF_PICKUP_AREA on
            // the next line gets its own OutsidePickupArea value.
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.OUT_OF_DELIVERY_AREA , PriraVikShipBO.Surcharges.DeliveryArea);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.OUT_OF_PICKUP_AREA , PriraVikShipBO.Surcharges.OutsidePickupArea);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.OVERSIZE, PriraVikShipBO.Surcharges.Oversize);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.OVER_DIMENSION , PriraVikShipBO.Surcharges.Oversize);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.PIECE_COUNT_VERIFICATION , PriraVikShipBO.Surcharges.PIECE_COUNT_VERIFICATION);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.PRE_DELIVERY_NOTIFICATION , PriraVikShipBO.Surcharges.PRE_DELIVERY_NOTIFICATION);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.PRIORITY_ALERT , PriraVikShipBO.Surcharges.PriraVikPriorityAlert);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.PROTECTION_FROM_FREEZING , PriraVikShipBO.Surcharges.PROTECTION_FROM_FREEZING);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.REGIONAL_MALL_DELIVERY , PriraVikShipBO.Surcharges.REGIONAL_MALL_DELIVERY);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.REGIONAL_MALL_PICKUP , PriraVikShipBO.Surcharges.REGIONAL_MALL_PICKUP);
            // RESIDENTIAL_DELIVERY becomes Residential, while RESIDENTIAL_PICKUP keeps a separate
            // value of its own.
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.RESIDENTIAL_DELIVERY , PriraVikShipBO.Surcharges.Residential);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.RESIDENTIAL_PICKUP , PriraVikShipBO.Surcharges.RESIDENTIAL_PICKUP);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.RETURN_LABEL , PriraVikShipBO.Surcharges.RETURN_LABEL);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.SATURDAY_DELIVERY , PriraVikShipBO.Surcharges.SaturdayDelivery);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.SATURDAY_PICKUP , PriraVikShipBO.Surcharges.SaturdayPickup);
            // SIGNATURE_OPTION maps to SignatureDelivery, not to a value named after the option.
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.SIGNATURE_OPTION , PriraVikShipBO.Surcharges.SignatureDelivery);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.TARP , PriraVikShipBO.Surcharges.TARP);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.THIRD_PARTY_CONSIGNEE , PriraVikShipBO.Surcharges.ThirdPartyConsignee);
            WSToShippingSurchargeTypeMap.Add(WSRate.SurchargeType.TRANSMART_SERVICE_FEE , PriraVikShipBO.Surcharges.TRANSMART_SERVICE_FEE);
        }
        /// <summary>
        /// Maps five web-service discount types onto four shipping ones.
        /// </summary>
        private static void LoadWSToShippingDiscountTypeMap()
        {
            WSToShippingDiscountTypeMap.Add(WSRate.RateDiscountType.BONUS, PriraVikShipBO.DiscountType.Bonus);
            WSToShippingDiscountTypeMap.Add(WSRate.RateDiscountType.COUPON, PriraVikShipBO.DiscountType.Coupon);
            WSToShippingDiscountTypeMap.Add(WSRate.RateDiscountType.EARNED, PriraVikShipBO.DiscountType.Earned);
            WSToShippingDiscountTypeMap.Add(WSRate.RateDiscountType.OTHER, PriraVikShipBO.DiscountType.Other);
            // VOLUME is merged into Earned, so volume and earned discounts come out under one
            // shipping discount type.
            WSToShippingDiscountTypeMap.Add(WSRate.RateDiscountType.VOLUME, PriraVikShipBO.DiscountType.Earned);
        }
        /// <summary>
        /// ERROR and FAILURE both become Error, NOTE and SUCCESS both become Informational, and
        /// WARNING alone becomes Warning. A caller that must tell a success from a note has to read
        /// the web-service severity itself, because the mapped value no longer carries that
        /// difference.
        /// </summary>
        private static void LoadWSToShippingMessageTypeMap()
        {
            WSToShippingMessageTypeMap.Add(WSRate.NotificationSeverityType.ERROR, PriraVikShipBO.MessageType.Error);
            WSToShippingMessageTypeMap.Add(WSRate.NotificationSeverityType.FAILURE, PriraVikShipBO.MessageType.Error);
            WSToShippingMessageTypeMap.Add(WSRate.NotificationSeverityType.NOTE, PriraVikShipBO.MessageType.Informational);
            WSToShippingMessageTypeMap.Add(WSRate.NotificationSeverityType.SUCCESS, PriraVikShipBO.MessageType.Informational);
            WSToShippingMessageTypeMap.Add(WSRate.NotificationSeverityType.WARNING, PriraVikShipBO.MessageType.Warning);
        }
    }
}
