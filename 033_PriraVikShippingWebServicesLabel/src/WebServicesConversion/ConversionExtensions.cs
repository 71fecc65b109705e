using PriraVik.BusinessObjects.Shipping;
using PriraVik.Shipping.WebServices.Labels.WebShip;
using PriraVik.Shipping.WebServices.Labels.WebUpload;
using System;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    public static class ConversionExtensions
    {
        /// <summary>
        /// Only Morning gets the morning guarantee. Any other upgrade value is sent as a guaranteed
        /// date.
        /// </summary>
        public static FreightGuaranteeType ToWebGuaranteeType(this LTLGuaranteedServicesUpgrade guaranteeType) =>
            guaranteeType == LTLGuaranteedServicesUpgrade.Morning ? FreightGuaranteeType.GUARANTEED_MORNING : FreightGuaranteeType.GUARANTEED_DATE;

        /// <summary>
        /// Only UsedOrReconditioned changes the coverage. Everything else, including an unset
        /// value, is covered as NEW.
        /// </summary>
        public static LiabilityCoverageType ToWebCoverageType(this LTLArticleType articleType) =>
            articleType == LTLArticleType.UsedOrReconditioned ? LiabilityCoverageType.USED_OR_RECONDITIONED : LiabilityCoverageType.NEW;

        /// <summary>
        /// Consignee maps to CONSIGNEE. Every other role maps to SHIPPER.
        /// </summary>
        public static FreightShipmentRoleType ToWebRole(this FreightPayorRoleType roleType)
        {
            switch (roleType)
            {
                case FreightPayorRoleType.Consignee:
                    return FreightShipmentRoleType.CONSIGNEE;
                case FreightPayorRoleType.ThirdParty:
                    return FreightShipmentRoleType.SHIPPER;
                default:
                    return FreightShipmentRoleType.SHIPPER;
            }
        }

        /// <summary>
        /// Consignee pays as RECIPIENT and third party pays as THIRD_PARTY. Any other role,
        /// including the default, pays as SENDER.
        /// </summary>
        public static PaymentType ToWebPaymentType(this FreightPayorRoleType roleType)
        {
            switch (roleType)
            {
                case FreightPayorRoleType.Consignee:
                    return PaymentType.RECIPIENT;
                case FreightPayorRoleType.ThirdParty:
                    return PaymentType.THIRD_PARTY;
                default:
                    return PaymentType.SENDER;
            }
        }

        /// <summary>
        /// Cubic feet is the fallback for any volume type other than cubic meters.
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
        /// Both Cooler and Crate are sent as CARTON. Any packaging without a case, such as Other,
        /// becomes OTHER.
        /// </summary>
        public static PhysicalPackagingType ToLTLWebPackaging(this LTLPackaging ltlPackaging)
        {
            switch (ltlPackaging)
            {
                case LTLPackaging.Bag:
                    return PhysicalPackagingType.BAG;
                case LTLPackaging.Barrel:
                    return PhysicalPackagingType.BARREL;
                case LTLPackaging.Basket:
                    return PhysicalPackagingType.BASKET;
                case LTLPackaging.Box:
                    return PhysicalPackagingType.BOX;
                case LTLPackaging.Bucket:
                    return PhysicalPackagingType.BUCKET;
                case LTLPackaging.Bundle:
                    return PhysicalPackagingType.BUNDLE;
                case LTLPackaging.Case:
                    return PhysicalPackagingType.CASE;
                case LTLPackaging.Container:
                    return PhysicalPackagingType.CONTAINER;
                case LTLPackaging.Cooler:
                case LTLPackaging.Crate:
                    return PhysicalPackagingType.CARTON;
                case LTLPackaging.Cylinder:
                    return PhysicalPackagingType.CYLINDER;
                case LTLPackaging.Drum:
                    return PhysicalPackagingType.DRUM;
                case LTLPackaging.Envelope:
                    return PhysicalPackagingType.ENVELOPE;
                case LTLPackaging.Hamper:
                    return PhysicalPackagingType.HAMPER;
                case LTLPackaging.Pail:
                    return PhysicalPackagingType.PAIL;
                case LTLPackaging.Pallet:
                    return PhysicalPackagingType.PALLET;
                case LTLPackaging.Piece:
                    return PhysicalPackagingType.PIECE;
                case LTLPackaging.Reel:
                    return PhysicalPackagingType.REEL;
                case LTLPackaging.Roll:
                    return PhysicalPackagingType.ROLL;
                case LTLPackaging.Skid:
                    return PhysicalPackagingType.SKID;
                case LTLPackaging.Tube:
                    return PhysicalPackagingType.TUBE;
                case LTLPackaging.Tank:
                    return PhysicalPackagingType.TANK;
                default:
                    return PhysicalPackagingType.OTHER;
            }
        }

        /// <summary>
        /// Carton and Crate share CARTON. Unlisted types become OTHER, matching ToLTLWebPackaging.
        /// </summary>
        public static PhysicalPackagingType ToWebPhysicalPackaging(this AdmissibilityPackageType AdmissibilityPackageType)
        {
            switch (AdmissibilityPackageType)
            {
                case AdmissibilityPackageType.Bags:
                    return PhysicalPackagingType.BAG;
                case AdmissibilityPackageType.Barrel:
                    return PhysicalPackagingType.BARREL;
                case AdmissibilityPackageType.Basket:
                    return PhysicalPackagingType.BASKET;
                case AdmissibilityPackageType.Box:
                    return PhysicalPackagingType.BOX;
                case AdmissibilityPackageType.Bucket:
                    return PhysicalPackagingType.BUCKET;
                case AdmissibilityPackageType.Bundle:
                    return PhysicalPackagingType.BUNDLE;
                case AdmissibilityPackageType.Case:
                    return PhysicalPackagingType.CASE;
                case AdmissibilityPackageType.Container:
                    return PhysicalPackagingType.CONTAINER;
                case AdmissibilityPackageType.Carton:
                case AdmissibilityPackageType.Crate:
                    return PhysicalPackagingType.CARTON;
                case AdmissibilityPackageType.Cylinder:
                    return PhysicalPackagingType.CYLINDER;
                case AdmissibilityPackageType.Drum:
                    return PhysicalPackagingType.DRUM;
                case AdmissibilityPackageType.EnvelopeMail:
                    return PhysicalPackagingType.ENVELOPE;
                case AdmissibilityPackageType.Pallet:
                    return PhysicalPackagingType.PALLET;
                case AdmissibilityPackageType.Piece:
                    return PhysicalPackagingType.PIECE;
                case AdmissibilityPackageType.Reel:
                    return PhysicalPackagingType.REEL;
                case AdmissibilityPackageType.Roll:
                    return PhysicalPackagingType.ROLL;
                case AdmissibilityPackageType.Skid:
                    return PhysicalPackagingType.SKID;
                case AdmissibilityPackageType.Tube:
                    return PhysicalPackagingType.TUBE;
                case AdmissibilityPackageType.Tank:
                    return PhysicalPackagingType.TANK;
                default:
                    return PhysicalPackagingType.OTHER;
            }
        }

        /// <summary>
        /// Only the listed classes are accepted, and an unlisted value throws instead of falling
        /// back. _77 and _92 map to the half classes 77.5 and 92.5.
        /// </summary>
        public static FreightClassType ToWebFreightClass(this LTLNMFCClassType ltlFreightClass)
        {
            switch (ltlFreightClass)
            {
                case LTLNMFCClassType._50:
                    return FreightClassType.CLASS_050;
                case LTLNMFCClassType._55:
                    return FreightClassType.CLASS_055;
                case LTLNMFCClassType._60:
                    return FreightClassType.CLASS_060;
                case LTLNMFCClassType._65:
                    return FreightClassType.CLASS_065;
                case LTLNMFCClassType._70:
                    return FreightClassType.CLASS_070;
                case LTLNMFCClassType._77:
                    return FreightClassType.CLASS_077_5;
                case LTLNMFCClassType._85:
                    return FreightClassType.CLASS_085;
                case LTLNMFCClassType._92:
                    return FreightClassType.CLASS_092_5;
                case LTLNMFCClassType._100:
                    return FreightClassType.CLASS_100;
                case LTLNMFCClassType._110:
                    return FreightClassType.CLASS_110;
                case LTLNMFCClassType._125:
                    return FreightClassType.CLASS_125;
                case LTLNMFCClassType._150:
                    return FreightClassType.CLASS_150;
                case LTLNMFCClassType._175:
                    return FreightClassType.CLASS_175;
                case LTLNMFCClassType._200:
                    return FreightClassType.CLASS_200;
                case LTLNMFCClassType._250:
                    return FreightClassType.CLASS_250;
                case LTLNMFCClassType._300:
                    return FreightClassType.CLASS_300;
                case LTLNMFCClassType._400:
                    return FreightClassType.CLASS_400;
                case LTLNMFCClassType._500:
                    return FreightClassType.CLASS_500;
                default:
                    // This throws a plain Exception, so callers cannot catch it by a more specific
                    // type.
                    throw new Exception("Freight Class Type Not Supported");
            }
        }

        /// <summary>
        /// Any format other than HTML is sent as plain text.
        /// </summary>
        public static NotificationFormatType ToWebFormat(this EmailFormat emailFormat) =>
            emailFormat == EmailFormat.HTML ? NotificationFormatType.HTML : NotificationFormatType.TEXT;

        /// <summary>
        /// Unlisted endorsements fall back to ADDRESS_CORRECTION, so an unset value still sends an
        /// endorsement.
        /// </summary>
        public static SmartPostAncillaryEndorsementType ToWebAncillaryEndorsement(this SmartPostEndorsementTypes smartPostEndorsementType)
        {
            switch (smartPostEndorsementType)
            {
                case SmartPostEndorsementTypes.AddressCorrection:
                    return SmartPostAncillaryEndorsementType.ADDRESS_CORRECTION;
                case SmartPostEndorsementTypes.CarrierLeaveIfNoResponse:
                    return SmartPostAncillaryEndorsementType.CARRIER_LEAVE_IF_NO_RESPONSE;
                case SmartPostEndorsementTypes.ChangeSerivce:
                    return SmartPostAncillaryEndorsementType.CHANGE_SERVICE;
                case SmartPostEndorsementTypes.ForwardingService:
                    return SmartPostAncillaryEndorsementType.FORWARDING_SERVICE;
                case SmartPostEndorsementTypes.ReturnService:
                    return SmartPostAncillaryEndorsementType.RETURN_SERVICE;
                default:
                    return SmartPostAncillaryEndorsementType.ADDRESS_CORRECTION; 
            }
        }

        /// <summary>
        /// Parcel and any unlisted service both use PRESORTED_STANDARD indicia.
        /// </summary>
        public static SmartPostIndiciaType ToWebIndicia(this SmartPostServiceTypes serviceType)
        {
            switch (serviceType)
            {
                case SmartPostServiceTypes.BoundPrintedMatter:
                    return SmartPostIndiciaType.PRESORTED_BOUND_PRINTED_MATTER;
                case SmartPostServiceTypes.MediaMail:
                    return SmartPostIndiciaType.MEDIA_MAIL;
                case SmartPostServiceTypes.ParcelSelect:
                    return SmartPostIndiciaType.PARCEL_SELECT;
                case SmartPostServiceTypes.Parcel:
                    return SmartPostIndiciaType.PRESORTED_STANDARD;
                case SmartPostServiceTypes.ParcelReturn:
                    return SmartPostIndiciaType.PARCEL_RETURN;
                default:
                    return SmartPostIndiciaType.PRESORTED_STANDARD;
            }
        }

        /// <summary>
        /// Returns only the two-letter language part. Every Chinese variant becomes "ZH", both
        /// French "FR" and both Spanish "ES". Any language not listed, including English, becomes
        /// "EN". Pair it with ToWebLocaleCode to keep the regional variant.
        /// </summary>
        public static string ToWebLanguageCode(this EmailLanguage language)
        {
            switch (language)
            {
                case EmailLanguage.ZH_CN:
                case EmailLanguage.ZH_HK:
                case EmailLanguage.ZH_TW:
                    return "ZH";
                case EmailLanguage.DA_DK:
                    return "DA";
                case EmailLanguage.NL_NL:
                    return "NL";
                case EmailLanguage.FR:
                case EmailLanguage.FR_CA:
                    return "FR";
                case EmailLanguage.DE_DE:
                    return "DE";
                case EmailLanguage.IT_IT:
                    return "IT";
                case EmailLanguage.JA_JP:
                    return "JA";
                case EmailLanguage.KO_KR:
                    return "KO";
                case EmailLanguage.PT_BR:
                    return "PT";
                case EmailLanguage.ES:
                case EmailLanguage.ES_MX:
                    return "ES";
                case EmailLanguage.SV_SE:
                    return "SV";
                default:
                    return "EN"; 
            }
        }

        /// <summary>
        /// Returns the region part that goes with ToWebLanguageCode, for example ZH_HK gives "ZH"
        /// plus "HK" and FR_CA gives "FR" plus "CA". Languages with no regional split return an
        /// empty string, so callers must accept an empty locale.
        /// </summary>
        public static string ToWebLocaleCode(this EmailLanguage language)
        {
            switch (language)
            {
                case EmailLanguage.ZH_HK:
                    return "HK";
                case EmailLanguage.ZH_CN:
                    return "CN";
                case EmailLanguage.ZH_TW:
                    return "TW";
                case EmailLanguage.DA_DK:
                case EmailLanguage.NL_NL:
                    return "";
                case EmailLanguage.FR_CA:
                    return "CA";
                case EmailLanguage.FR:
                case EmailLanguage.DE_DE:
                case EmailLanguage.IT_IT:
                case EmailLanguage.JA_JP:
                case EmailLanguage.KO_KR:
                case EmailLanguage.PT_BR:
                    return "";
                case EmailLanguage.ES:
                    return "ES";
                // ES_MX is sent with locale "US", not a Mexican region code.
                case EmailLanguage.ES_MX:
                    return "US";
                case EmailLanguage.SV_SE:
                    return "";
                default:
                    return ""; 
            }
        }

        /// <summary>
        /// This maps a carrier discount to a local one. EARNED becomes ListAndAccount, and unlisted
        /// values count as Volume.
        /// </summary>
        public static DiscountType ToDiscountType(this RateDiscountType rateDiscountType)
        {
            switch (rateDiscountType)
            {
                case RateDiscountType.BONUS:
                    return DiscountType.BonusRate;
                case RateDiscountType.COUPON:
                    return DiscountType.Coupon;
                case RateDiscountType.EARNED:
                    return DiscountType.ListAndAccount;
                case RateDiscountType.INCENTIVE:
                    return DiscountType.Incentive;
                case RateDiscountType.VOLUME:
                    return DiscountType.Volume;
                default:
                    return DiscountType.Volume; 
            }
        }

        /// <summary>
        /// isResidential is read only for INTERHAWAII. Residential delivery and pickup both map to
        /// Residential whatever the flag is. Several carrier types with no local counterpart, and
        /// any unlisted type, fall back to Other, so distinct charges can merge into one Other
        /// value.
        /// </summary>
        public static Surcharges ToSurchargeType(this SurchargeType surchargeType, bool isResidential)
        {
            switch (surchargeType)
            {
                case SurchargeType.ADDITIONAL_HANDLING:
                    return Surcharges.AdditionalHandling;
                case SurchargeType.ANCILLARY_FEE:
                    return Surcharges.AncillaryFee;
                case SurchargeType.APPOINTMENT_DELIVERY:
                    return Surcharges.Appointment;
                case SurchargeType.BROKER_SELECT_OPTION:
                    return Surcharges.BrokerSelect;
                case SurchargeType.CANADIAN_DESTINATION:
                    return Surcharges.CanadianDestination;
                case SurchargeType.COD:
                    return Surcharges.COD;
                case SurchargeType.CUT_FLOWERS:
                    return Surcharges.CutFlowers;
                case SurchargeType.DANGEROUS_GOODS:
                    return Surcharges.DangerousGoods;
                case SurchargeType.DELIVERY_AREA:
                    return Surcharges.DeliveryArea;
                case SurchargeType.DELIVERY_CONFIRMATION:
                    return Surcharges.Confirmation;
                case SurchargeType.DELIVERY_ON_INVOICE_ACCEPTANCE:
                    return Surcharges.Other;
                case SurchargeType.DOCUMENTATION_FEE:
                    return Surcharges.DocumentationFee;
                case SurchargeType.DRY_ICE:
                    return Surcharges.DryIce;
                case SurchargeType.EMAIL_LABEL:
                    return Surcharges.EmailLabel;
                case SurchargeType.EUROPE_FIRST:
                    return Surcharges.EuropeFirst;
                case SurchargeType.EXCESS_VALUE:
                    return Surcharges.ExcessValue;
                case SurchargeType.EXHIBITION:
                    return Surcharges.Exhibition;
                case SurchargeType.EXPORT:
                    return Surcharges.Export;
                case SurchargeType.EXTRA_SURFACE_HANDLING_CHARGE:
                    return Surcharges.Other;
                case SurchargeType.EXTREME_LENGTH:
                    return Surcharges.Other;
                case SurchargeType.PRIRAVIK_INTRACOUNTRY_FEES:
                    return Surcharges.Other;
                case SurchargeType.PRIRAVIK_TAG:
                    return Surcharges.PriraVikTag;
                case SurchargeType.FICE:
                    return Surcharges.FICE;
                case SurchargeType.FLATBED:
                    return Surcharges.Flatbed;
                case SurchargeType.FREIGHT_GUARANTEE:
                    return Surcharges.FreightGuarantee;
                case SurchargeType.FREIGHT_ON_VALUE:
                    return Surcharges.FreightOnValue;
                case SurchargeType.FREIGHT_TO_COLLECT:
                    return Surcharges.Other;
                case SurchargeType.FUEL:
                    return Surcharges.Fuel;
                case SurchargeType.HOLD_AT_LOCATION:
                    return Surcharges.HoldAtLocation;
                case SurchargeType.HOME_DELIVERY_APPOINTMENT:
                    // Home delivery appointments share Appointment with standard appointment
                    // delivery.
                    return Surcharges.Appointment;
                case SurchargeType.HOME_DELIVERY_DATE_CERTAIN:
                    return Surcharges.HomeDeliveryDateCertain;
                case SurchargeType.HOME_DELIVERY_EVENING:
                    return Surcharges.HomeDeliveryEvening;
                case SurchargeType.INSIDE_DELIVERY:
                    return Surcharges.InsideDelivery;
                case SurchargeType.INSIDE_PICKUP:
                    return Surcharges.InsidePickup;
                case SurchargeType.INSURED_VALUE:
                    return Surcharges.InsuredValue;
                case SurchargeType.INTERHAWAII:
                    // Only this surcharge is split by address type: a residential address gives
                    // InterHawaiiRes, otherwise InterHawaii.
                    return isResidential ? Surcharges.InterHawaiiRes : Surcharges.InterHawaii;
                case SurchargeType.LIFTGATE_DELIVERY:
                    return Surcharges.LiftGateDelivery;
                case SurchargeType.LIFTGATE_PICKUP:
                    return Surcharges.LiftGatePickup;
                case SurchargeType.LIMITED_ACCESS_DELIVERY:
                    return Surcharges.LimitedAccessDelivery;
                case SurchargeType.LIMITED_ACCESS_PICKUP:
                    return Surcharges.LimitedAccessPickup;
                case SurchargeType.METRO_DELIVERY:
                    return Surcharges.MetroDelivery;
                case SurchargeType.METRO_PICKUP:
                    return Surcharges.MetroPickup;
                case SurchargeType.NON_MACHINABLE:
                    return Surcharges.NonMachinable;
                case SurchargeType.OFFSHORE:
                    return Surcharges.Offshore;
                case SurchargeType.ON_CALL_PICKUP:
                    return Surcharges.OnCallPickup;
                case SurchargeType.OTHER:
                    return Surcharges.Other;
                case SurchargeType.OUT_OF_DELIVERY_AREA:
                    return Surcharges.OutOfDeliveryArea;
                case SurchargeType.OUT_OF_PICKUP_AREA:
                    return Surcharges.OutOfPickupArea;
                case SurchargeType.OVERSIZE:
                    return Surcharges.OverSize;
                case SurchargeType.OVER_DIMENSION:
                    return Surcharges.Other;
                case SurchargeType.PIECE_COUNT_VERIFICATION:
                    return Surcharges.PieceCountVerification;
                case SurchargeType.PRE_DELIVERY_NOTIFICATION:
                    return Surcharges.PreDelivery;
                case SurchargeType.PRIORITY_ALERT:
                    return Surcharges.PriorityAlert;
                case SurchargeType.PROTECTION_FROM_FREEZING:
                    return Surcharges.ProtectionFromFreezing;
                case SurchargeType.REGIONAL_MALL_DELIVERY:
                    return Surcharges.RegionalMallDelivery;
                case SurchargeType.REGIONAL_MALL_PICKUP:
                    return Surcharges.RegionalMallPickup;
                case SurchargeType.REROUTE:
                    return Surcharges.Other;
                case SurchargeType.RESCHEDULE:
                    return Surcharges.Other;
                case SurchargeType.RESIDENTIAL_DELIVERY:
                    return Surcharges.Residential;
                case SurchargeType.RESIDENTIAL_PICKUP:
                    return Surcharges.Residential;
                case SurchargeType.RETURN_LABEL:
                    return Surcharges.ReturnLabel;
                case SurchargeType.SATURDAY_DELIVERY:
                    return Surcharges.Saturday;
                case SurchargeType.SATURDAY_PICKUP:
                    return Surcharges.SaturdayPickup;
                case SurchargeType.SIGNATURE_OPTION:
                    return Surcharges.SignatureOption;
                case SurchargeType.TARP:
                    return Surcharges.Tarp;
                case SurchargeType.THIRD_PARTY_CONSIGNEE:
                    return Surcharges.ThirdPartyConsignee;
                case SurchargeType.TRANSMART_SERVICE_FEE:
                    return Surcharges.TransMartServiceFee;

                default:
                    return Surcharges.Other;
            }
        }

        /// <summary>
        /// Any drop-off type without its own case, including Dropbox, goes out as DROP_BOX.
        /// </summary>
        public static DropoffType ToWebDropOffType(this DropOffTypes dropOffType)
        {
            switch (dropOffType)
            {
                case DropOffTypes.BusinessServiceCenter:
                    return DropoffType.BUSINESS_SERVICE_CENTER;
                case DropOffTypes.RegularPickup:
                    return DropoffType.REGULAR_PICKUP;
                case DropOffTypes.RequestCourier:
                    return DropoffType.REQUEST_COURIER;
                case DropOffTypes.Station:
                    return DropoffType.STATION;
                default:
                    return DropoffType.DROP_BOX;
            }
        }

        /// <summary>
        /// This is the reverse of ToWebDropOffType. The four named types round-trip, and every
        /// other web value comes back as Dropbox.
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
                    return DropOffTypes.RequestCourier;
                case DropoffType.STATION:
                    return DropOffTypes.Station;
                default:
                    return DropOffTypes.Dropbox;
            }
        }

        /// <summary>
        /// Returns the carrier's packaging code as text, not an enum. Unlisted types, including
        /// YourPackaging, become "YOUR_PACKAGING".
        /// </summary>
        public static string ToWebPackageType(this PackageTypes packageType)
        {
            switch (packageType)
            {
                case PackageTypes.YourPackaging:
                    return "YOUR_PACKAGING";
                case PackageTypes.ExpressEnvelope:
                    return "PRIRAVIK_ENVELOPE";
                // ExpressBox is sent as the extra-large box.
                case PackageTypes.ExpressBox:
                    return "PRIRAVIK_EXTRA_LARGE_BOX";
                case PackageTypes.LargeBox:
                    return "PRIRAVIK_LARGE_BOX";
                case PackageTypes.MediumBox:
                    return "PRIRAVIK_MEDIUM_BOX";
                case PackageTypes.ExpressPak:
                    return "PRIRAVIK_PAK";
                case PackageTypes.SmallBox:
                    return "PRIRAVIK_SMALL_BOX";
                case PackageTypes.Box10kg:
                    return "PRIRAVIK_10KG_BOX";
                case PackageTypes.ExpressTube:
                    return "PRIRAVIK_TUBE";
                case PackageTypes.Box25kg:
                    return "PRIRAVIK_25KG_BOX";
                default:
                    return "YOUR_PACKAGING";
            }
        }

        /// <summary>
        /// Returns the exemption citation text. An unlisted exemption gives an empty string, which
        /// callers must handle as having no statement.
        /// </summary>
        public static string ToWebExportComplianceStatement(this FTRExemptionTypes exemptionType)
        {
                switch (exemptionType)
                {
                    case FTRExemptionTypes.FTR_30_02:
                        return "30.02";
                    case FTRExemptionTypes.FTR_30_36:
                        return "30.36";
                    // FTR_30_37_a is sent without a paragraph letter.
                    case FTRExemptionTypes.FTR_30_37_a:
                        return "30.37";
                    case FTRExemptionTypes.FTR_30_37_b:
                        return "30.37(b)";
                    case FTRExemptionTypes.FTR_30_37_f:
                        return "30.37(f)";
                    case FTRExemptionTypes.FTR_30_37_g:
                        return "30.37(g)";
                    case FTRExemptionTypes.FTR_30_37_h:
                        return "30.37(h)";
                    case FTRExemptionTypes.FTR_30_37_i:
                        return "30.37(i)";
                    case FTRExemptionTypes.FTR_30_37_j:
                        return "30.37(j)";
                    case FTRExemptionTypes.FTR_30_37_k:
                        return "30.37(k)";
                    case FTRExemptionTypes.FTR_30_37_l:
                        return "30.37(l)";
                    case FTRExemptionTypes.FTR_30_37_p:
                        return "30.02(p)";
                    case FTRExemptionTypes.FTR_30_39:
                        return "30.39";
                    case FTRExemptionTypes.FTR_30_40_a:
                        return "30.40(a)";
                    case FTRExemptionTypes.FTR_30_40_b:
                        return "30.40(b)";
                    case FTRExemptionTypes.FTR_30_40_c:
                        return "30.40(c)";
                    case FTRExemptionTypes.FTR_30_40_d:
                        return "30.40(d)";
                    default:
                        return "";
            }
        }
        
        /// <summary>
        /// Commodity types other than the two named ones are sent as DERIVED, leaving the
        /// classification to the service.
        /// </summary>
        public static InternationalDocumentContentType ToWebInternationalDocumentContentType(this InternationalCommodityType commodityType)
        {
            switch (commodityType)
            {
                case InternationalCommodityType.NonDocuments:
                    return InternationalDocumentContentType.NON_DOCUMENTS;
                case InternationalCommodityType.Documents:
                    return InternationalDocumentContentType.DOCUMENTS_ONLY;
                default:
                    return InternationalDocumentContentType.DERIVED; 
            }
        }
        
        /// <summary>
        /// Only three local document types have web counterparts; the rest upload as OTHER.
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
        /// This is only partly the reverse of ToWebDocumentType. The NAFTA certificate collapses
        /// into CertificateOfOrigin, and any other document type comes back as AirWayBill rather
        /// than an "other" value.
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
                default:
                    return ElectronicTradeDocumentType.AirWayBill; 
            }
        }

        /// <summary>
        /// Any charge without its own case is sent as OTHER.
        /// </summary>
        public static TaxesOrMiscellaneousChargeType ToWebMiscellaneousChargeType(this CIMiscellaneousCharges miscCharges)
        {
            switch (miscCharges)
            {
                case CIMiscellaneousCharges.Commissions:
                    return TaxesOrMiscellaneousChargeType.COMMISSIONS;
                case CIMiscellaneousCharges.Discounts:
                    return TaxesOrMiscellaneousChargeType.DISCOUNTS;
                case CIMiscellaneousCharges.HandlingFees:
                    return TaxesOrMiscellaneousChargeType.HANDLING_FEES;
                case CIMiscellaneousCharges.Other:
                    return TaxesOrMiscellaneousChargeType.OTHER;
                case CIMiscellaneousCharges.RoyaltiesAndLicenseFees:
                    return TaxesOrMiscellaneousChargeType.ROYALTIES_AND_LICENSE_FEES;
                case CIMiscellaneousCharges.Taxes:
                    return TaxesOrMiscellaneousChargeType.TAXES;
                default:
                    return TaxesOrMiscellaneousChargeType.OTHER; 
            }
        }

        /// <summary>
        /// An unset or unlisted purpose is declared as NOT_SOLD.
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
        /// Unlisted filing options are sent as NOT_REQUIRED.
        /// </summary>
        public static B13AFilingOptionType ToWebFilingOptions(this B13AFilingOptions filingOption)
        {
            switch (filingOption)
            {
                case B13AFilingOptions.FiledElectronically:
                    return B13AFilingOptionType.FILED_ELECTRONICALLY;
                case B13AFilingOptions.SummaryReporting:
                    return B13AFilingOptionType.SUMMARY_REPORTING;
                case B13AFilingOptions.ManuallyAttached:
                    return B13AFilingOptionType.MANUALLY_ATTACHED;
                case B13AFilingOptions.NotRequired:
                    return B13AFilingOptionType.NOT_REQUIRED;
                default:
                    return B13AFilingOptionType.NOT_REQUIRED; 
            }
        }

        /// <summary>
        /// Only six incoterms are mapped. Anything else becomes an empty string, not null.
        /// </summary>
        public static string ToWebTermsOfSale(this TermsOfSale termsOfSale)
        {
            switch (termsOfSale)
            {
                case TermsOfSale.CIP:
                    return "CIP";
                case TermsOfSale.CPT:
                    return "CPT";
                case TermsOfSale.DDP:
                    return "DDP";
                case TermsOfSale.DDU:
                    return "DDU";
                case TermsOfSale.EXW:
                    return "EXW";
                case TermsOfSale.FCA:
                    return "FCA";
                default:
                    return ""; 
            }
        }

        /// <summary>
        /// Any value with no case sends DEFAULT instead of a packing group number.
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
            switch (serviceType)
            {
                case ServiceType.PriraVikFirstOvernight:
                case ServiceType.PriraVikLastMileFirstOvernight:
                case ServiceType.FirstOvernightFreight:
                case ServiceType.PriraVikPriorityOvernight4pmEnvelope:
                case ServiceType.PriraVikPriorityOvernight4pmBox:
                    return TrackingIdType.USPS;
                case ServiceType.PriraVikGroundStandard:
                case ServiceType.PriraVikGroundHold4Pickup:
                    return TrackingIdType.GROUND;
                case ServiceType.PriraVikPriorityOvernight:
                case ServiceType.PriraVikPriorityOvernightEnvelope:
                case ServiceType.PriraVikInternationalPriority:
                case ServiceType.PriraVikInternationalFirst:
                case ServiceType.PriraVikHours2Rush:
                case ServiceType.PriraVikStandardOvernight:
                case ServiceType.Priority_10kgBox:
                    return TrackingIdType.EXPRESS;
                case ServiceType.PriraVikHours1030Before:
                case ServiceType.PriraVikHours0900Before:
                case ServiceType.PriraVikHours1000Before:
                case ServiceType.PriraVikHours1200Before:
                case ServiceType.PriraVikHours1400Before:
                case ServiceType.PriraVikHours1600Before:
                    return TrackingIdType.EXPRESS;
                case ServiceType.First10kgBox:
                case ServiceType.FirstFreight:
                case ServiceType.Priority_25kgBox:
                    return TrackingIdType.FREIGHT;
                case ServiceType.PriraVikSmartPostIplus:
                    return TrackingIdType.GROUND;
                default:
                    return TrackingIdType.PRIRAVIK;
            }
        }

        /// <summary>
        /// Only four flags are copied. Every other member of the new SpecialServices keeps its
        /// default value.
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
        /// Duty and tax payers keep the same three roles. Anything else falls back to SENDER.
        /// </summary>
        public static PaymentType ToWebPaymentType(this DutyTaxPaymentTypes paymentType)
        {
            switch (paymentType)
            {
                case DutyTaxPaymentTypes.RECIPIENT:
                    return PaymentType.RECIPIENT;
                case DutyTaxPaymentTypes.SENDER:
                    return PaymentType.SENDER;
                case DutyTaxPaymentTypes.THIRD_PARTY:
                    return PaymentType.THIRD_PARTY;
                default:
                    return PaymentType.SENDER; 
            }
        }

        /// <summary>
        /// PaymentTypes.None is sent as SENDER. Any value with no case of its own, such as Account,
        /// is sent as ACCOUNT.
        /// </summary>
        public static PaymentType ToWebPaymentType(this PaymentTypes paymentType)
        {
            switch(paymentType) 
            {
                case PaymentTypes.Recipient:
                    return PaymentType.RECIPIENT;
                case PaymentTypes.Collect:
                    return PaymentType.COLLECT;
                case PaymentTypes.Sender:
                    return PaymentType.SENDER;
                case PaymentTypes.Third_Party:
                    return PaymentType.THIRD_PARTY;
                case PaymentTypes.None:
                    return PaymentType.SENDER;
                default:
                    return PaymentType.ACCOUNT; 
            }
        }

        /// <summary>
        /// The reverse of the mapping above is not exact: SENDER always comes back as Sender, never
        /// as None. An unlisted web value comes back as Unknown.
        /// </summary>
        public static PaymentTypes ToPaymentType(this PaymentType paymentType)
        {
            switch (paymentType)
            {
                case PaymentType.ACCOUNT:
                    return PaymentTypes.Account;
                case PaymentType.COLLECT:
                    return PaymentTypes.Collect;
                case PaymentType.RECIPIENT:
                    return PaymentTypes.Recipient;
                case PaymentType.SENDER:
                    return PaymentTypes.Sender;
                case PaymentType.THIRD_PARTY:
                    return PaymentTypes.Third_Party;
                default:
                    return PaymentTypes.Unknown; 
            }
        }

        /// <summary>
        /// Only the payment type is carried over to the web object.
        /// </summary>
        public static WebShip.Payment ToWebPayment(this PriraVik.BusinessObjects.Shipping.Payment payment)
        {
            var webPayment = new WebShip.Payment();
            webPayment.PaymentType = payment.PaymentType.ToWebPaymentType();
            return webPayment;
        }

        /// <summary>
        /// This returns a new Payment with default values. Nothing is read from webPayment.
        /// </summary>
        public static PriraVik.BusinessObjects.Shipping.Payment ToPayment(this WebShip.Payment webPayment)
        {
            var payment = new PriraVik.BusinessObjects.Shipping.Payment();
            return payment;
        }

        #endregion Payment

        #region Weight

        /// <summary>
        /// Anything but KG is treated as pounds, in both directions.
        /// </summary>
        public static WeightUnits ToWeightUnits(this WeightType weightType)
        {
            return weightType == WeightType.KG ? WeightUnits.KG : WeightUnits.LB;
        }

        public static WeightType ToWeightType(this WeightUnits weightUnits)
        {
            return weightUnits == WeightUnits.KG ? WeightType.KG : WeightType.LB;
        }

        #endregion Weight

        #region Dimensions 

        /// <summary>
        /// Sizes are sent as text in the current culture's number format, and decimal keeps its
        /// scale, so 12.50m goes out as "12.50", not "12.5". The unit is resolved only after the
        /// three strings are set, because ToWebLinearUnits reads them.
        /// </summary>
        public static Shipping.WebServices.Labels.WebShip.Dimensions ToWebDimensions(this PriraVik.BusinessObjects.Shipping.Dimensions dimensions, WeightUnits units = WeightUnits.LB)
        {
            var webDimensions = new Shipping.WebServices.Labels.WebShip.Dimensions();
            webDimensions.Length = dimensions.Length.ToString();
            webDimensions.Width = dimensions.Width.ToString();
            webDimensions.Height = dimensions.Height.ToString();
            webDimensions.Units = dimensions.MeasurementType.ToWebLinearUnits(units, webDimensions);
            return webDimensions;
        }                                                                                        

        /// <summary>
        /// This reverses ToWebDimensions. A side whose text is null, empty or not a number in the
        /// current culture keeps the default of a new Dimensions; no error is raised.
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
            // Any unit other than CM comes back as IN.
            newDimensions.MeasurementType = dimensions.Units.ToUnits();
            return newDimensions;
        }

        public static LinearUnits ToWebLinearUnits(this DimensionMeasurementType measurementType, WeightUnits units, 
            Shipping.WebServices.Labels.WebShip.Dimensions webDim)
        {
            // A 1 x 1 x 1 box takes its unit from the weight unit, not from the stored measurement
            // type: with KG it becomes CM even if the type says IN. The match is on exact text, so
            // 1m matches but 1.0m ("1.0") does not and falls through to the measurement type.
            if (webDim.Length == "1" && webDim.Height == "1" && webDim.Width == "1")
            {
                return units == WeightUnits.KG ? LinearUnits.CM : LinearUnits.IN;
            }
            // Any measurement type other than CM, including an unset one, is sent as inches.
            return measurementType == DimensionMeasurementType.CM ? LinearUnits.CM : LinearUnits.IN;
        }

        public static DimensionMeasurementType ToUnits(this LinearUnits dimensions)
        {
            return dimensions == LinearUnits.CM ? DimensionMeasurementType.CM : DimensionMeasurementType.IN;
        }

        #endregion 

        #region COD

        /// <summary>
        /// Several local collection types share one web type, and unlisted values become ANY.
        /// </summary>
        public static CodCollectionType ToWebCODCollectionType(this CODCollectionType collectionType)
        {
            switch (collectionType)
            {
                case CODCollectionType.CASH:
                    return CodCollectionType.GUARANTEED_FUNDS;
                case CODCollectionType.CashierCheck:
                    return CodCollectionType.ANY;
                case CODCollectionType.CompanyCheck:
                    return CodCollectionType.ANY;
                case CODCollectionType.PriraVikCollectOnDelivery:
                    return CodCollectionType.CASH;
                case CODCollectionType.GuaranteedFunds:
                    return CodCollectionType.GUARANTEED_FUNDS;
                case CODCollectionType.MoneyOrder:
                    return CodCollectionType.GUARANTEED_FUNDS;
                case CODCollectionType.PersonalCheck:
                    return CodCollectionType.COMPANY_CHECK;
                case CODCollectionType.TravelersCheck:
                    return CodCollectionType.PERSONAL_CHECK;
                default:
                    return CodCollectionType.ANY;
            }
        }

        #endregion 

        #region Hold at Location

        /// <summary>
        /// Only the express station is kept. Any other value is sent as an office.
        /// </summary>
        public static PriraVikLocationType ToWebLocationType(this HoldAtLocationType locationType)
        {
            switch (locationType)
            {
                case HoldAtLocationType.PRIRAVIK_EXPRESS_STATION:
                    return PriraVikLocationType.PRIRAVIK_EXPRESS_STATION;
                case HoldAtLocationType.PRIRAVIK_OFFICE:
                    return PriraVikLocationType.PRIRAVIK_OFFICE;
                default:
                    return PriraVikLocationType.PRIRAVIK_OFFICE;
            }
        }

        #endregion

        #region Signature

        /// <summary>
        /// SIGNATURE_REQUIRED is sent as DIRECT and OUT_DIRECT as INDIRECT. An unset or unlisted
        /// value leaves the choice to the service default.
        /// </summary>
        public static SignatureOptionType ToWebSignatureType(this SignatureTypes signatureType)
        {
            switch (signatureType)
            {
                case SignatureTypes.ADULT:
                    return SignatureOptionType.ADULT;
                case SignatureTypes.NO_SIGNATURE:
                    return SignatureOptionType.NO_SIGNATURE_REQUIRED;
                case SignatureTypes.SIGNATURE_REQUIRED:
                    return SignatureOptionType.DIRECT;
                case SignatureTypes.OUT_DIRECT:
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
            switch (carrierType)
            {
                case CarrierType.EXPRESS:
                    return TrackingIdType.EXPRESS;
                case CarrierType.FREIGHT:
                    return TrackingIdType.FREIGHT;
                case CarrierType.GROUND:
                    return TrackingIdType.GROUND;
                case CarrierType.USPS:
                    return TrackingIdType.USPS;
                default:
                    return TrackingIdType.PRIRAVIK;
            }
        }

        #endregion 

        #region Custom Delivery

        /// <summary>
        /// Any indicator other than After, Before or Between, including an unset one, is sent as
        /// ON.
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
        /// DIB labels are requested as PNG images, the same as PNG labels, and DPL labels are
        /// requested as EPL2. DIB_3_5x5 passes here even though both stock methods below reject it.
        /// </summary>
        public static ShippingDocumentImageType ToWebImageType(this LabelTypes labelType)
        {
            switch (labelType)
            {
                case LabelTypes.DIB_4x6:
                case LabelTypes.DIB_4x675:
                case LabelTypes.DIB_4x8:
                case LabelTypes.DIB_4x9:
                case LabelTypes.DIB_3_5x5:
                    return ShippingDocumentImageType.PNG;
                case LabelTypes.DPL_4x6:
                case LabelTypes.DPL_4x675:
                case LabelTypes.DPL_4x8:
                case LabelTypes.DPL_4x9:
                    return ShippingDocumentImageType.EPL2;
                case LabelTypes.PDF_4x6:
                case LabelTypes.PDF_4x675:
                case LabelTypes.PDF_4x8:
                case LabelTypes.PDF_4x9:
                case LabelTypes.PDF_3_5x5:
                    return ShippingDocumentImageType.PDF;
                case LabelTypes.PNG_4x6:
                case LabelTypes.PNG_4x675:
                case LabelTypes.PNG_4x8:
                case LabelTypes.PNG_4x9:
                case LabelTypes.PNG_3_5x5:
                    return ShippingDocumentImageType.PNG;
                case LabelTypes.ZPLII_4x6:
                case LabelTypes.ZPLII_4x675:
                case LabelTypes.ZPLII_4x8:
                case LabelTypes.ZPLII_4x9:
                    return ShippingDocumentImageType.ZPLII;
                default:
                    // An unlisted label type throws instead of choosing a default image type.
                    throw new Exception("Label Type Not Supported");
            }
        }

        /// <summary>
        /// The stock depends on the printer's label type and, for some sizes, on its doc tab. Any
        /// setting other than DocTabLeading gives the trailing-tab stock. This must handle the same
        /// label types as ToWebImageType, or a label that passes there will throw here.
        /// </summary>
        public static ShippingDocumentStockType ToWebShippingDocumentStockType(this LabelPrinter printerType)
        {
            switch (printerType.LabelType)
            {
                case LabelTypes.DIB_4x6:
                case LabelTypes.PDF_4x6:
                case LabelTypes.PNG_4x6:
                    return ShippingDocumentStockType.PAPER_LETTER;
                case LabelTypes.DIB_3_5x5:
                    // The 3.5x5 sizes convert to an image type but always throw here, so a 3.5x5
                    // printer fails at this step.
                    throw new Exception("DIB 3.5x5 is not supported by web services.");
                case LabelTypes.DIB_4x675:
                    return ShippingDocumentStockType.STOCK_4X6;
                case LabelTypes.DPL_4x6:
                case LabelTypes.ZPLII_4x6:
                    // The 4x6 thermal types are sent as the 4x6.75 doc-tab stocks, and the 4x6.75
                    // types below as plain 4x6.
                    return printerType.DocTab == DocTabOrientations.DocTabLeading ? ShippingDocumentStockType.STOCK_4X675_LEADING_DOC_TAB : ShippingDocumentStockType.STOCK_4X675_TRAILING_DOC_TAB; 
                case LabelTypes.DPL_4x675:
                case LabelTypes.ZPLII_4x675:
                    return ShippingDocumentStockType.STOCK_4X6;
                case LabelTypes.DPL_4x8:
                case LabelTypes.ZPLII_4x8:
                    return ShippingDocumentStockType.STOCK_4X8;
                case LabelTypes.DPL_4x9:
                case LabelTypes.ZPLII_4x9:
                case LabelTypes.DIB_4x9:
                    return printerType.DocTab == DocTabOrientations.DocTabLeading ? ShippingDocumentStockType.STOCK_4X9_LEADING_DOC_TAB : ShippingDocumentStockType.STOCK_4X9_TRAILING_DOC_TAB;
                case LabelTypes.PDF_3_5x5:
                    throw new Exception("PDF 3.5x5 is not supported by web services.");
                case LabelTypes.PDF_4x675:
                    return ShippingDocumentStockType.PAPER_4X6;
                case LabelTypes.PDF_4x8:
                    return ShippingDocumentStockType.PAPER_LETTER;
                case LabelTypes.PDF_4x9:
                    return ShippingDocumentStockType.PAPER_LETTER;
                case LabelTypes.PNG_3_5x5:
                    throw new Exception("PNG 3.5x5 is not supported by web services.");
                case LabelTypes.PNG_4x675:
                    return ShippingDocumentStockType.PAPER_4X6;
                case LabelTypes.PNG_4x8:
                    return ShippingDocumentStockType.PAPER_LETTER;
                case LabelTypes.PNG_4x9:
                    return ShippingDocumentStockType.PAPER_LETTER;
                default:
                    throw new Exception("Printer is not supported.  Please correct printer selection.");
            }
        }

        /// <summary>
        /// Same label-type cases as ToWebShippingDocumentStockType, but for label stock. The 4x6
        /// paper types print on half of a letter page: a leading doc tab gives the top half and any
        /// other setting gives the bottom half. PDF and PNG 4x8 and 4x9 get their own paper sizes
        /// here, while the document-stock method sends them as letter paper.
        /// </summary>
        public static LabelStockType ToWebLabelStockType(this LabelPrinter printerType)
        {
            switch (printerType.LabelType)
            {
                case LabelTypes.DIB_4x6:
                case LabelTypes.PDF_4x6:
                case LabelTypes.PNG_4x6:
                    return printerType.DocTab == DocTabOrientations.DocTabLeading ? LabelStockType.PAPER_85X11_TOP_HALF_LABEL : LabelStockType.PAPER_85X11_BOTTOM_HALF_LABEL;
                case LabelTypes.DIB_3_5x5:
                    throw new Exception("DIB 3.5x5 is not supported by web services.");
                case LabelTypes.DIB_4x675:
                    return LabelStockType.STOCK_4X6;
                case LabelTypes.DPL_4x6:
                case LabelTypes.ZPLII_4x6:
                    // As in the document-stock method, 4x6 thermal printers get 4x6.75 doc-tab
                    // stock.
                    return printerType.DocTab == DocTabOrientations.DocTabLeading ? LabelStockType.STOCK_4X675_LEADING_DOC_TAB : LabelStockType.STOCK_4X675_TRAILING_DOC_TAB;
                case LabelTypes.DPL_4x675:
                case LabelTypes.ZPLII_4x675:
                    return LabelStockType.STOCK_4X6;
                case LabelTypes.DPL_4x8:
                case LabelTypes.ZPLII_4x8:
                    return LabelStockType.STOCK_4X8;
                case LabelTypes.DPL_4x9:
                case LabelTypes.ZPLII_4x9:
                case LabelTypes.DIB_4x9:
                    return printerType.DocTab == DocTabOrientations.DocTabLeading ? LabelStockType.STOCK_4X9_LEADING_DOC_TAB : LabelStockType.STOCK_4X9_TRAILING_DOC_TAB;
                case LabelTypes.PDF_3_5x5:
                    throw new Exception("PDF 3.5x5 is not supported by web services.");
                case LabelTypes.PDF_4x675:
                    return LabelStockType.PAPER_4X6;
                case LabelTypes.PDF_4x8:
                    return LabelStockType.PAPER_4X8;
                case LabelTypes.PDF_4x9:
                    return LabelStockType.PAPER_4X9;
                case LabelTypes.PNG_3_5x5:
                    throw new Exception("PNG 3.5x5 is not supported by web services.");
                case LabelTypes.PNG_4x675:
                    return LabelStockType.PAPER_4X6;
                case LabelTypes.PNG_4x8:
                    return LabelStockType.PAPER_4X8;
                case LabelTypes.PNG_4x9:
                    return LabelStockType.PAPER_4X9;
                default:
                    // Both stock methods throw on an unlisted label type with text meant for the
                    // user, so any new LabelTypes value must be added to both switches.
                    throw new Exception("Printer is not supported.  Please correct printer selection.");
            }
        }

        #endregion 

        #region COD Add Freight Charge Basis

        /// <summary>
        /// Six local bases collapse onto three web bases, and any other value becomes
        /// COD_SURCHARGE.
        /// </summary>
        public static CodAddTransportationChargeBasisType ToWebCODChargeBasis(this CODAddFreightCharges codAddFreightCharges)
        {
            switch (codAddFreightCharges)
            {
                case CODAddFreightCharges.CODSurcharge:
                    return CodAddTransportationChargeBasisType.COD_SURCHARGE;
                case CODAddFreightCharges.CODTotalCustomerCharge:
                    return CodAddTransportationChargeBasisType.TOTAL_CUSTOMER_CHARGE;
                case CODAddFreightCharges.NetCharge:
                    return CodAddTransportationChargeBasisType.NET_CHARGE;
                case CODAddFreightCharges.SurchargeOnly:
                    return CodAddTransportationChargeBasisType.COD_SURCHARGE;             
                case CODAddFreightCharges.TotalOfCODAndNetCharges:
                    return CodAddTransportationChargeBasisType.TOTAL_CUSTOMER_CHARGE;
                case CODAddFreightCharges.TotalOfCODSurchageAndNetCharges:
                    return CodAddTransportationChargeBasisType.NET_CHARGE;
                default:
                    return CodAddTransportationChargeBasisType.COD_SURCHARGE;
            }
        }
                                                           
        #endregion
    }
}
