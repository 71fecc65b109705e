/*
 * Holds one shipment's price breakdown as decimal amounts plus two text codes, and moves it
 * between an object, a delimited text line and a carrier rate reply. Parse() appends the
 * properties in a fixed order. Parse(string) splits the line and reads each position back by a
 * hard-coded index through GetIndex and GetStringIndex, which turn missing or unreadable fields
 * into 0 or "". Parse(Charge) copies the scalar values, adds each discount into the property for
 * its type, and sets surcharges through a property named "SURCHARGE_" plus the surcharge type. The
 * field positions shared by the two string methods are the whole contract between writer and
 * reader.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.LargeBatch.Models
{
    /// <summary>
    /// Price breakdown for one shipment. It travels as a single pipe-delimited line of 95 fields,
    /// written by Parse() and read back by Parse(string). It can also be filled from a carrier rate
    /// reply by Parse(Charge).
    /// </summary>
    public class Charge
    {
        /// <summary>
        /// The properties are declared in the same order as their positions in the line. The
        /// position itself is fixed by the append order in Parse() and the explicit index in
        /// Parse(string), so a new field must go into both at the same position. Adding it at the
        /// end keeps older lines readable, because a shorter line leaves the new field at 0.
        /// </summary>
        [Description("Net Charge")]
        public decimal NetCharge { get; set; }
        [Description("Base Charge")]
        public decimal BaseCharge { get; set; }
        [Description("Total Surcharge")]
        public decimal TotalSurcharge { get; set; }
        [Description("Total Discount Amount")]
        public decimal TotalDiscountAmount { get; set; }
        [Description("Net Freight Charge")]
        public decimal NetFreightCharge { get; set; }
        /// <summary>
        /// Written into the line as is, so a null becomes an empty field. A value must not contain
        /// "|", or it splits into two fields and every later index moves by one.
        /// </summary>
        [Description("Rate Scale")]
        public string RateScale { get; set; }
        [Description("Rate Return Code")]
        public string RateReturnCode { get; set; }
        [Description("Effective Net Discount")]
        public decimal EffectiveNetDiscount { get; set; }

        /// <summary>
        /// Carried in the line at index 8, but Parse(Charge) does not assign it, so after that call
        /// it keeps whatever value it held before.
        /// </summary>
        [Description("Customer Handling Charge")]
        public decimal CustomerHandlingCharge { get; set; }
        [Description("Minimum Package Charge")]
        public decimal MinimumPackageCharge { get; set; }

        /// <summary>
        /// Parse(Charge) fills these eight discount properties with +=, so each one holds the sum
        /// of all discounts of its type. For example, two Base discounts of 1.50 and 2.00 on a
        /// fresh instance give BaseDiscount 3.50.
        /// </summary>
        [Description("Base Discount")]
        public decimal BaseDiscount { get; set; }
        [Description("Earned Discount")]
        public decimal EarnedDiscount { get; set; }
        [Description("Special Discount")]
        public decimal SpecialDiscount { get; set; }
        [Description("Automation Discount")]
        public decimal AutomationDiscount { get; set; }
        [Description("Bonus Discount")]
        public decimal BonusDiscount { get; set; }
        [Description("Coupon Discount")]
        public decimal CouponDiscount { get; set; }
        [Description("Incentive Discount")]
        public decimal IncentiveDiscount { get; set; }
        [Description("Other Discount")]
        public decimal OtherDiscount { get; set; }

        /// <summary>
        /// Parse(Charge) sets the SURCHARGE_ properties by name, so the text after the prefix must
        /// equal the surcharge type's text exactly, including case. A type whose text is Fuel
        /// reaches SURCHARGE_Fuel. Renaming one of these properties stops it from being filled, and
        /// no error is raised.
        /// </summary>
        [Description("Fuel")]
        public decimal SURCHARGE_Fuel { get; set; }
        [Description("Residential")]
        public decimal SURCHARGE_Residential { get; set; }
        [Description("Declared Value")]
        public decimal SURCHARGE_DeclaredValue { get; set; }
        [Description("Delivery Area")]
        public decimal SURCHARGE_DeliveryArea { get; set; }
        [Description("Dry Ice")]
        public decimal SURCHARGE_DryIce { get; set; }
        [Description("Signature Delivery")]
        public decimal SURCHARGE_SignatureDelivery { get; set; }
        [Description("Saturday Delivery")]
        public decimal SURCHARGE_SaturdayDelivery { get; set; }
        [Description("Oversize")]
        public decimal SURCHARGE_Oversize { get; set; }

        /// <summary>
        /// Private properties like this one are still written by Parse() and read by Parse(string),
        /// so they survive a trip through the line. However, the reflection lookup in Parse(Charge)
        /// does not find them, and code outside the class cannot set them.
        /// </summary>
        [Description("Delivery Confirmation")]
        private decimal SURCHARGE_DELIVERY_CONFIRMATION { get; set; }
        [Description("Documentation Fee")]
        public decimal SURCHARGE_DOCUMENTATION_FEE { get; set; }
        [Description("EMail Label")]
        private decimal SURCHARGE_EMAIL_LABEL { get; set; }
        [Description("Europe First")]
        private decimal SURCHARGE_EUROPE_FIRST { get; set; }
        [Description("Exhibition")]
        private decimal SURCHARGE_EXHIBITION { get; set; }
        [Description("Export")]
        private decimal SURCHARGE_EXPORT { get; set; }
        [Description("PriraVik Tag")]
        private decimal SURCHARGE_PRIRAVIK_TAG { get; set; }
        [Description("Fice")]
        private decimal SURCHARGE_FICE { get; set; }

        [Description("Flatbed")]
        private decimal SURCHARGE_FLATBED { get; set; }
        [Description("Freight Guarantee")]
        private decimal SURCHARGE_FREIGHT_GUARANTEE { get; set; }
        [Description("Freight on Value")]
        private decimal SURCHARGE_FREIGHT_ON_VALUE { get; set; }
        [Description("Hold at Location")]
        public decimal SURCHARGE_HOLD_AT_LOCATION { get; set; }
        [Description("Excess Value")]
        private decimal SURCHARGE_ExcessValue { get; set; }
        [Description("Insured Value")]
        public decimal SURCHARGE_INSURED_VALUE { get; set; }
        [Description("Liftgate Delivery")]
        private decimal SURCHARGE_LIFTGATE_DELIVERY { get; set; }
        [Description("Liftgate Pickup")]
        private decimal SURCHARGE_LIFTGATE_PICKUP { get; set; }
        [Description("Limited Access Delivery")]
        private decimal SURCHARGE_LIMITED_ACCESS_DELIVERY { get; set; }
        [Description("Limited Access Pickup")]
        private decimal SURCHARGE_LIMITED_ACCESS_PICKUP { get; set; }

        [Description("Metro Delivery")]
        private decimal SURCHARGE_METRO_DELIVERY { get; set; }
        [Description("Metro Pickup")]
        public decimal SURCHARGE_METRO_PICKUP { get; set; }
        [Description("Non-Machinable")]
        public decimal SURCHARGE_NON_MACHINABLE { get; set; }
        [Description("On-Call Pickup")]
        private decimal SURCHARGE_ON_CALL_PICKUP { get; set; }
        [Description("Piece Count Verification")]
        private decimal SURCHARGE_PIECE_COUNT_VERIFICATION { get; set; }
        [Description("Pre-Delivery Notification")]
        private decimal SURCHARGE_PRE_DELIVERY_NOTIFICATION { get; set; }
        [Description("Protection From Freezing")]
        private decimal SURCHARGE_PROTECTION_FROM_FREEZING { get; set; }
        [Description("Regional Mall Delivery")]
        private decimal SURCHARGE_REGIONAL_MALL_DELIVERY { get; set; }
        [Description("Regional Mall Pickup")]
        private decimal SURCHARGE_REGIONAL_MALL_PICKUP { get; set; }
        [Description("Residential Pickup")]
        public decimal SURCHARGE_RESIDENTIAL_PICKUP { get; set; }
        [Description("Return Label")]
        public decimal SURCHARGE_RETURN_LABEL { get; set; }
        [Description("Tarp")]
        private decimal SURCHARGE_TARP { get; set; }
        [Description("Transmart Service Fee")]
        private decimal SURCHARGE_TRANSMART_SERVICE_FEE { get; set; }
        [Description("Cut Flowers")]
        private decimal SURCHARGE_CUT_FLOWERS { get; set; }
        [Description("Canadian Destination")]
        public decimal SURCHARGE_CANADIAN_DESTINATION { get; set; }
        [Description("Clearance Entry Fee")]
        public decimal SURCHARGE_CLEARANCE_ENTRY_FEE { get; set; }
        [Description("Broker Select Option")]
        public decimal SURCHARGE_BROKER_SELECT_OPTION { get; set; }
        [Description("Ancillary Fee")]
        public decimal SURCHARGE_ANCILLARY_FEE { get; set; }
        [Description("AHS Dimension")]
        public decimal SURCHARGE_AHSDimension { get; set; }
        [Description("AHS Package")]
        public decimal SURCHARGE_AHSPackage { get; set; }
        [Description("AHS Weight")]
        public decimal SURCHARGE_AHSWeight { get; set; }
        [Description("Alaska Obsolete Value")]
        private decimal SURCHARGE_AlaskaObsoletevalue { get; set; }
        [Description("Appointment Delivery")]
        private decimal SURCHARGE_AppointmentDelivery { get; set; }
        [Description("COD")]
        public decimal SURCHARGE_COD { get; set; }
        [Description("Dangerous Goods")]
        public decimal SURCHARGE_DangerousGoods { get; set; }
        [Description("Date Certain Delivery")]
        public decimal SURCHARGE_DateCertainDelivery { get; set; }
        [Description("Delivery Area Surcharge Alaska Commercial")]
        public decimal SURCHARGE_DeliveryAreaSurchargeAlaskaCommercial { get; set; }
        [Description("Delivery Area Surcharge Residential")]
        public decimal SURCHARGE_DeliveryAreaSurchargeAlaskaResidential { get; set; }
        [Description("Delivery Area Surcharge Commercial")]
        public decimal SURCHARGE_DeliveryAreaSurchargeCommercial { get; set; }
        [Description("Delivery Area Surcharge Extended Commercial")]
        public decimal SURCHARGE_DeliveryAreaSurchargeExtendedCommercial { get; set; }
        [Description("Delivery Area Surcharge Extended Residential")]
        public decimal SURCHARGE_DeliveryAreaSurchargeExtendedResidential { get; set; }
        [Description("Delivery Area Surcharge Hawaii Commercial")]
        public decimal SURCHARGE_DeliveryAreaSurchargeHawaiiCommercial { get; set; }
        [Description("Delivery Area Surcharge Hawaii Residential")]
        public decimal SURCHARGE_DeliveryAreaSurchargeHawaiiResidential { get; set; }
        [Description("Delivery Area Surcharge Intra-Hawaii Commercial")]
        public decimal SURCHARGE_DeliveryAreaSurchargeIntraHawaiiCommercial { get; set; }
        [Description("Delivery Area Surcharge Intra-Hawaii Residential")]
        public decimal SURCHARGE_DeliveryAreaSurchargeIntraHawaiiResidential { get; set; }
        [Description("Delivery Area Surcharge Residential")]
        public decimal SURCHARGE_DeliveryAreaSurchargeResidential { get; set; }
        [Description("Evening Delivery")]
        public decimal SURCHARGE_EveningDelivery { get; set; }
        [Description("Extra Hours")]
        public decimal SURCHARGE_ExtraHours { get; set; }
        [Description("PriraVik Priority Alert")]
        public decimal SURCHARGE_PriraVikPriorityAlert { get; set; }
        [Description("HST")]
        private decimal SURCHARGE_HST { get; set; }
        [Description("Inside Delivery")]
        private decimal SURCHARGE_InsideDelivery { get; set; }
        [Description("Inside Pickup")]
        private decimal SURCHARGE_InsidePickup { get; set; }
        [Description("Offshore")]
        private decimal SURCHARGE_Offshore { get; set; }
        [Description("Outside Delivery Area")]
        public decimal SURCHARGE_OutsideDeliveryArea { get; set; }
        [Description("Outside Pickup Area")]
        public decimal SURCHARGE_OutsidePickupArea { get; set; }
        [Description("Non-Standard Package")]
        public decimal SURCHARGE_NonStandardPackage { get; set; }
        [Description("PST")]
        private decimal SURCHARGE_PST { get; set; }
        [Description("Saturday Pickup")]
        private decimal SURCHARGE_SaturdayPickup { get; set; }
        [Description("Ship Alert")]
        private decimal SURCHARGE_ShipAlert { get; set; }
        [Description("Sunday Delivery")]
        public decimal SURCHARGE_SundayDelivery { get; set; }
        [Description("Third Party Consignee")]
        private decimal SURCHARGE_ThirdPartyConsignee { get; set; }
        #region from here


        /// <summary>
        /// Builds the line by appending each property followed by "|", so the result always ends
        /// with a separator. Amounts use the "0.00" format, which rounds to two places and pads:
        /// 12.5 gives "12.50", 12.346 gives "12.35" and reads back as 12.35, and -3 gives "-3.00".
        /// Formatting follows the current culture, as does the TryParse in GetIndex, so the decimal
        /// separator matches only when both run under the same culture.
        /// </summary>
        public string Parse()
        {
            // The append order below is the position contract with Parse(string), starting at
            // index 0.
            string temp = "";
            // Index 0. For a NetCharge of 12.5 the line starts "12.50|".
            temp = temp + NetCharge.ToString("0.00") + "|";

            temp = temp + BaseCharge.ToString("0.00") + "|";

            temp = temp + TotalSurcharge.ToString("0.00") + "|";

            temp = temp + TotalDiscountAmount.ToString("0.00") + "|";

            temp = temp + NetFreightCharge.ToString("0.00") + "|";

            // Indices 5 and 6 are the only text fields in the line, and they are appended without
            // formatting.
            temp = temp + RateScale + "|";

            temp = temp + RateReturnCode + "|";

            temp = temp + EffectiveNetDiscount.ToString("0.00") + "|";

            temp = temp + CustomerHandlingCharge.ToString("0.00") + "|";

            temp = temp + MinimumPackageCharge.ToString("0.00") + "|";

            temp = temp + BaseDiscount.ToString("0.00") + "|";

            temp = temp + EarnedDiscount.ToString("0.00") + "|";

            temp = temp + SpecialDiscount.ToString("0.00") + "|";

            temp = temp + AutomationDiscount.ToString("0.00") + "|";

            temp = temp + BonusDiscount.ToString("0.00") + "|";

            temp = temp + CouponDiscount.ToString("0.00") + "|";

            temp = temp + IncentiveDiscount.ToString("0.00") + "|";

            temp = temp + OtherDiscount.ToString("0.00") + "|";

            // Index 18 is the first surcharge field. From here to the end every field is a
            // formatted decimal.
            temp = temp + SURCHARGE_Fuel.ToString("0.00") + "|";

            temp = temp + SURCHARGE_Residential.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeclaredValue.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeliveryArea.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DryIce.ToString("0.00") + "|";

            temp = temp + SURCHARGE_SignatureDelivery.ToString("0.00") + "|";

            temp = temp + SURCHARGE_SaturdayDelivery.ToString("0.00") + "|";

            temp = temp + SURCHARGE_Oversize.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DELIVERY_CONFIRMATION.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DOCUMENTATION_FEE.ToString("0.00") + "|";

            temp = temp + SURCHARGE_EMAIL_LABEL.ToString("0.00") + "|";

            temp = temp + SURCHARGE_EUROPE_FIRST.ToString("0.00") + "|";

            temp = temp + SURCHARGE_EXHIBITION.ToString("0.00") + "|";

            temp = temp + SURCHARGE_EXPORT.ToString("0.00") + "|";

            temp = temp + SURCHARGE_PRIRAVIK_TAG.ToString("0.00") + "|";

            temp = temp + SURCHARGE_FICE.ToString("0.00") + "|";

            temp = temp + SURCHARGE_FLATBED.ToString("0.00") + "|";

            temp = temp + SURCHARGE_FREIGHT_GUARANTEE.ToString("0.00") + "|";

            temp = temp + SURCHARGE_FREIGHT_ON_VALUE.ToString("0.00") + "|";

            temp = temp + SURCHARGE_HOLD_AT_LOCATION.ToString("0.00") + "|";

            temp = temp + SURCHARGE_ExcessValue.ToString("0.00") + "|";

            temp = temp + SURCHARGE_INSURED_VALUE.ToString("0.00") + "|";

            temp = temp + SURCHARGE_LIFTGATE_DELIVERY.ToString("0.00") + "|";

            temp = temp + SURCHARGE_LIFTGATE_PICKUP.ToString("0.00") + "|";

            temp = temp + SURCHARGE_LIMITED_ACCESS_DELIVERY.ToString("0.00") + "|";

            temp = temp + SURCHARGE_LIMITED_ACCESS_PICKUP.ToString("0.00") + "|";

            temp = temp + SURCHARGE_METRO_DELIVERY.ToString("0.00") + "|";

            temp = temp + SURCHARGE_METRO_PICKUP.ToString("0.00") + "|";

            temp = temp + SURCHARGE_NON_MACHINABLE.ToString("0.00") + "|";

            temp = temp + SURCHARGE_ON_CALL_PICKUP.ToString("0.00") + "|";

            temp = temp + SURCHARGE_PIECE_COUNT_VERIFICATION.ToString("0.00") + "|";

            temp = temp + SURCHARGE_PRE_DELIVERY_NOTIFICATION.ToString("0.00") + "|";

            temp = temp + SURCHARGE_PROTECTION_FROM_FREEZING.ToString("0.00") + "|";

            temp = temp + SURCHARGE_REGIONAL_MALL_DELIVERY.ToString("0.00") + "|";

            temp = temp + SURCHARGE_REGIONAL_MALL_PICKUP.ToString("0.00") + "|";

            temp = temp + SURCHARGE_RESIDENTIAL_PICKUP.ToString("0.00") + "|";

            temp = temp + SURCHARGE_RETURN_LABEL.ToString("0.00") + "|";

            temp = temp + SURCHARGE_TARP.ToString("0.00") + "|";

            temp = temp + SURCHARGE_TRANSMART_SERVICE_FEE.ToString("0.00") + "|";

            temp = temp + SURCHARGE_CUT_FLOWERS.ToString("0.00") + "|";

            temp = temp + SURCHARGE_CANADIAN_DESTINATION.ToString("0.00") + "|";

            temp = temp + SURCHARGE_CLEARANCE_ENTRY_FEE.ToString("0.00") + "|";

            temp = temp + SURCHARGE_BROKER_SELECT_OPTION.ToString("0.00") + "|";

            temp = temp + SURCHARGE_ANCILLARY_FEE.ToString("0.00") + "|";

            temp = temp + SURCHARGE_AHSDimension.ToString("0.00") + "|";

            temp = temp + SURCHARGE_AHSPackage.ToString("0.00") + "|";

            temp = temp + SURCHARGE_AHSWeight.ToString("0.00") + "|";

            temp = temp + SURCHARGE_AlaskaObsoletevalue.ToString("0.00") + "|";

            temp = temp + SURCHARGE_AppointmentDelivery.ToString("0.00") + "|";

            temp = temp + SURCHARGE_COD.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DangerousGoods.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DateCertainDelivery.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeliveryAreaSurchargeAlaskaCommercial.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeliveryAreaSurchargeAlaskaResidential.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeliveryAreaSurchargeCommercial.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeliveryAreaSurchargeExtendedCommercial.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeliveryAreaSurchargeExtendedResidential.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeliveryAreaSurchargeHawaiiCommercial.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeliveryAreaSurchargeHawaiiResidential.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeliveryAreaSurchargeIntraHawaiiCommercial.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeliveryAreaSurchargeIntraHawaiiResidential.ToString("0.00") + "|";

            temp = temp + SURCHARGE_DeliveryAreaSurchargeResidential.ToString("0.00") + "|";

            temp = temp + SURCHARGE_EveningDelivery.ToString("0.00") + "|";

            temp = temp + SURCHARGE_ExtraHours.ToString("0.00") + "|";

            temp = temp + SURCHARGE_PriraVikPriorityAlert.ToString("0.00") + "|";

            temp = temp + SURCHARGE_HST.ToString("0.00") + "|";

            temp = temp + SURCHARGE_InsideDelivery.ToString("0.00") + "|";

            temp = temp + SURCHARGE_InsidePickup.ToString("0.00") + "|";

            temp = temp + SURCHARGE_Offshore.ToString("0.00") + "|";

            temp = temp + SURCHARGE_OutsideDeliveryArea.ToString("0.00") + "|";

            temp = temp + SURCHARGE_OutsidePickupArea.ToString("0.00") + "|";

            temp = temp + SURCHARGE_NonStandardPackage.ToString("0.00") + "|";

            temp = temp + SURCHARGE_PST.ToString("0.00") + "|";

            temp = temp + SURCHARGE_SaturdayPickup.ToString("0.00") + "|";

            temp = temp + SURCHARGE_ShipAlert.ToString("0.00") + "|";

            temp = temp + SURCHARGE_SundayDelivery.ToString("0.00") + "|";

            // Index 94 is the last field. Its trailing "|" leaves an empty element after the
            // split. GetStringIndex needs that element before it will return index 94.
            temp = temp + SURCHARGE_ThirdPartyConsignee.ToString("0.00") + "|";

            // Splitting this result on "|" yields one more element than there are fields, and that
            // last element is empty.
            return temp;
        }

        /// <summary>
        /// Turns one field into a decimal. An absent field, an empty field or text that does not
        /// parse all produce 0, because TryParse sets its out argument to 0 on failure. A damaged
        /// field therefore does not stop the read; it just comes back as zero.
        /// </summary>
        private decimal GetIndex(string[] s, int index)
        {
            decimal result=0;
            // The bool that TryParse returns is not checked; only result is used.
            decimal.TryParse(GetStringIndex(s, index), out result);
            return result;
        }

        /// <summary>
        /// Returns element index only when at least one more element follows it. For example,
        /// "1.00|2.00|" splits into 3 elements, so index 1 passes (3 &gt; 2) and gives "2.00".
        /// "1.00|2.00" splits into 2 elements, so index 1 fails (2 &gt; 2 is false) and gives "". A
        /// null array or a negative index makes the body throw, and that also ends in "".
        /// </summary>
        private string GetStringIndex(string[] s, int index)
        {
            try
            {
                if (s.Length > index + 1)
                {
                    return s[index];
                }
            }
            catch (Exception ) { }
            // GetIndex turns this empty string into 0, while RateScale and RateReturnCode store it
            // unchanged, so they come back as "" rather than null.
            return "";
        }
        
        /// <summary>
        /// Overwrites every property from a line in the form Parse() writes, reading each field by
        /// its fixed index. A short line leaves the fields past its end at 0 or "", and anything
        /// after index 94 is ignored.
        /// </summary>
        public void Parse(string s)
        {
            // A null or empty input returns before any assignment, so the object keeps its
            // previous values. A non-empty but short line is different: it resets every field it
            // does not reach.
            if (string.IsNullOrEmpty(s)) return;
            // StringSplitOptions.None keeps empty elements, so an empty field still takes its slot
            // and later indices stay in place. It also keeps the empty element after the trailing
            // "|", which GetStringIndex relies on.
            var p = s.Split(new string[]{"|"}, StringSplitOptions.None);
           
        
            // Each index below must match the append order in Parse() one for one.
            NetCharge = GetIndex(p, 0);

            BaseCharge = GetIndex(p, 1);

            TotalSurcharge = GetIndex(p, 2);

            TotalDiscountAmount = GetIndex(p,3);

            NetFreightCharge = GetIndex(p,4);

            // The two text fields skip GetIndex and are stored unparsed.
            RateScale = GetStringIndex(p, 5);

            RateReturnCode = GetStringIndex(p, 6);

            EffectiveNetDiscount = GetIndex(p,7);

            CustomerHandlingCharge = GetIndex(p,8);

            MinimumPackageCharge = GetIndex(p,9);

            BaseDiscount = GetIndex(p,10);

            EarnedDiscount = GetIndex(p,11);

            SpecialDiscount = GetIndex(p,12);

            AutomationDiscount = GetIndex(p,13);

            BonusDiscount = GetIndex(p,14);

            CouponDiscount = GetIndex(p,15);

            IncentiveDiscount = GetIndex(p,16);

            OtherDiscount = GetIndex(p,17);

            SURCHARGE_Fuel = GetIndex(p,18);

            SURCHARGE_Residential = GetIndex(p,19);

            SURCHARGE_DeclaredValue = GetIndex(p,20);

            SURCHARGE_DeliveryArea = GetIndex(p,21);

            SURCHARGE_DryIce = GetIndex(p,22);

            SURCHARGE_SignatureDelivery = GetIndex(p,23);

            SURCHARGE_SaturdayDelivery = GetIndex(p,24);

            SURCHARGE_Oversize = GetIndex(p,25);

            SURCHARGE_DELIVERY_CONFIRMATION = GetIndex(p,26);

            SURCHARGE_DOCUMENTATION_FEE = GetIndex(p,27);

            SURCHARGE_EMAIL_LABEL = GetIndex(p,28);

            SURCHARGE_EUROPE_FIRST = GetIndex(p,29);

            SURCHARGE_EXHIBITION = GetIndex(p,30);

            SURCHARGE_EXPORT = GetIndex(p,31);

            SURCHARGE_PRIRAVIK_TAG = GetIndex(p,32);

            SURCHARGE_FICE = GetIndex(p,33);

            SURCHARGE_FLATBED = GetIndex(p,34);

            SURCHARGE_FREIGHT_GUARANTEE = GetIndex(p,35);

            SURCHARGE_FREIGHT_ON_VALUE = GetIndex(p,36);
            SURCHARGE_HOLD_AT_LOCATION = GetIndex(p,37);
            SURCHARGE_ExcessValue = GetIndex(p,38);
            SURCHARGE_INSURED_VALUE = GetIndex(p,39);

            SURCHARGE_LIFTGATE_DELIVERY = GetIndex(p,40);

            SURCHARGE_LIFTGATE_PICKUP = GetIndex(p,41);

            SURCHARGE_LIMITED_ACCESS_DELIVERY = GetIndex(p,42);

            SURCHARGE_LIMITED_ACCESS_PICKUP = GetIndex(p,43);

            SURCHARGE_METRO_DELIVERY = GetIndex(p,44);

            SURCHARGE_METRO_PICKUP = GetIndex(p,45);

            SURCHARGE_NON_MACHINABLE = GetIndex(p,46);

            SURCHARGE_ON_CALL_PICKUP = GetIndex(p,47);

            SURCHARGE_PIECE_COUNT_VERIFICATION = GetIndex(p,48);

            SURCHARGE_PRE_DELIVERY_NOTIFICATION = GetIndex(p,49);

            SURCHARGE_PROTECTION_FROM_FREEZING = GetIndex(p,50);

            SURCHARGE_REGIONAL_MALL_DELIVERY = GetIndex(p,51);

            SURCHARGE_REGIONAL_MALL_PICKUP = GetIndex(p,52);

            SURCHARGE_RESIDENTIAL_PICKUP = GetIndex(p,53);

            SURCHARGE_RETURN_LABEL = GetIndex(p,54);

            SURCHARGE_TARP = GetIndex(p,55);

            SURCHARGE_TRANSMART_SERVICE_FEE = GetIndex(p,56);

            SURCHARGE_CUT_FLOWERS = GetIndex(p,57);

            SURCHARGE_CANADIAN_DESTINATION = GetIndex(p,58);

            SURCHARGE_CLEARANCE_ENTRY_FEE = GetIndex(p,59);

            SURCHARGE_BROKER_SELECT_OPTION = GetIndex(p,60);

            SURCHARGE_ANCILLARY_FEE = GetIndex(p,61);

            SURCHARGE_AHSDimension = GetIndex(p,62);

            SURCHARGE_AHSPackage = GetIndex(p,63);

            SURCHARGE_AHSWeight = GetIndex(p,64);

            SURCHARGE_AlaskaObsoletevalue = GetIndex(p,65);

            SURCHARGE_AppointmentDelivery = GetIndex(p,66);

            SURCHARGE_COD = GetIndex(p,67);

            SURCHARGE_DangerousGoods = GetIndex(p,68);

            SURCHARGE_DateCertainDelivery = GetIndex(p,69);

            SURCHARGE_DeliveryAreaSurchargeAlaskaCommercial = GetIndex(p,70);

            SURCHARGE_DeliveryAreaSurchargeAlaskaResidential = GetIndex(p,71);

            SURCHARGE_DeliveryAreaSurchargeCommercial = GetIndex(p,72);

            SURCHARGE_DeliveryAreaSurchargeExtendedCommercial = GetIndex(p,73);

            SURCHARGE_DeliveryAreaSurchargeExtendedResidential = GetIndex(p,74);

            SURCHARGE_DeliveryAreaSurchargeHawaiiCommercial = GetIndex(p,75);

            SURCHARGE_DeliveryAreaSurchargeHawaiiResidential = GetIndex(p,76);

            SURCHARGE_DeliveryAreaSurchargeIntraHawaiiCommercial = GetIndex(p,77);

            SURCHARGE_DeliveryAreaSurchargeIntraHawaiiResidential = GetIndex(p,78);

            SURCHARGE_DeliveryAreaSurchargeResidential = GetIndex(p,79);

            SURCHARGE_EveningDelivery = GetIndex(p,80);

            SURCHARGE_ExtraHours = GetIndex(p,81);

            SURCHARGE_PriraVikPriorityAlert = GetIndex(p,82);

            SURCHARGE_HST = GetIndex(p,83);

            SURCHARGE_InsideDelivery = GetIndex(p,84);

            SURCHARGE_InsidePickup = GetIndex(p,85);

            SURCHARGE_Offshore = GetIndex(p,86);

            SURCHARGE_OutsideDeliveryArea = GetIndex(p,87);

            SURCHARGE_OutsidePickupArea = GetIndex(p,88);

            SURCHARGE_NonStandardPackage = GetIndex(p,89);

            SURCHARGE_PST = GetIndex(p,90);

            SURCHARGE_SaturdayPickup = GetIndex(p,91);

            SURCHARGE_ShipAlert = GetIndex(p,92);

            SURCHARGE_SundayDelivery = GetIndex(p,93);

            // With a line from Parse(), p holds 96 elements at this point, so this final lookup
            // passes the check in GetStringIndex.
            SURCHARGE_ThirdPartyConsignee = GetIndex(p,94);
        }

        #endregion from here

        #region after here
        /// <summary>
        /// Fills the object from a carrier rate reply. Scalars are overwritten, discounts are added
        /// to, and surcharges are set by name. On a fresh instance this gives a clean result, but
        /// calling it twice on the same instance doubles every discount and leaves the other fields
        /// as the second call set them. c, c.Discounts and c.Surcharges must be non-null: a null
        /// there throws outside any try block here.
        /// </summary>
        public void Parse(PriraVik.BusinessObjects.Shipping.Charge c)
        {
            // These are assigned, not added, so repeated calls do not build them up.
            BaseCharge=c.BaseCharge;
            TotalSurcharge=c.TotalSurcharge;
            TotalDiscountAmount=c.TotalDiscountAmount;
            NetCharge=c.NetCharge;
            NetFreightCharge=c.NetFreightCharge;
            RateScale=c.RateScale;
            RateReturnCode=c.RateReturnCode;
            EffectiveNetDiscount=c.EffectiveNetDiscount;
            MinimumPackageCharge=c.MinimumPackageCharge;
            // The switch has no default branch, so a discount whose type is not one of the eight
            // listed changes nothing.
            foreach(PriraVik.BusinessObjects.Shipping.Discount d in c.Discounts)
            {
                switch (d.Type)
                {
                    case DiscountType.Automation: AutomationDiscount += d.Amount; break;
                    case DiscountType.Base: BaseDiscount += d.Amount; break;
                    case DiscountType.Bonus: BonusDiscount += d.Amount; break;
                    case DiscountType.Coupon: CouponDiscount += d.Amount; break;
                    case DiscountType.Earned: EarnedDiscount += d.Amount; break;
                    case DiscountType.Incentive: IncentiveDiscount += d.Amount; break;
                    case DiscountType.Other: OtherDiscount += d.Amount; break;
                    case DiscountType.Special: SpecialDiscount += d.Amount; break;

                }
            }
            // Each surcharge gets its own try, so one that fails to map is skipped and the rest
            // are still applied.
            foreach (PriraVik.BusinessObjects.Shipping.Surcharge su in c.Surcharges)
            {
                try
                {
                    // The property name comes from the text of su.Type. If two surcharges share a
                    // type, the later one replaces the earlier, because SetValue assigns rather
                    // than adds.
                    var x = "SURCHARGE_" + su.Type.ToString();
                    // GetProperty(string) without binding flags finds only public properties. For
                    // a name that exists only as a private property, such as SURCHARGE_HST, or
                    // that matches no property at all, pi is null.
                    var pi = GetType().GetProperty(x);
                    // A null pi, or an amount that cannot be assigned to a decimal property, makes
                    // this call throw. The empty catch then drops that surcharge and leaves the
                    // property unchanged.
                    pi.SetValue(this, su.Amount, null);
                }
                catch (Exception ) { }
            }

        }

        #endregion after here
    }
}
