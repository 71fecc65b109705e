/*
 * Compares one batch row's rate replies from two sources, FSMS and WebServices, and records where
 * they disagree. FSMSn and WSn take the NetCharge from each reply. When a reply is missing or
 * flagged as an error, they fall back to an empty Charge. The many decimal properties each return
 * the FSMS figure minus the WS figure, rounded to two places, and the surcharge properties find
 * their Surcharges member from their own property name through compareSur. Compare(bool, bool,
 * int) fills the shared Status list, using the private Compare and CompareAdd to format each
 * difference against a percentage tolerance. Message joins Status into one string and Color is
 * read from that string, so both only show findings after Compare has run.
 */
using PriraVik.BusinessObjects.Shipping;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace PriraVik.Desktop.RateValidation.Models
{
    /// <summary>
    /// Holds one row's identity fields, up to three rate replies, and the list of comparison
    /// findings built from them.
    /// </summary>
    public class BatchResultItem
    {
        private const string MATCH = "Match";

        [Description("ROW ID")]
        public int RowID { get; set; }

        [Description("NOTIMPORTABLE")]
        public string BatchGUID { get; set; }
               
        [Description("Account Number")]
        public string AccountNumber { get; set; }

        [Description("Sender Name")]
        public string SenderName { get; set; }

        [Description("Service")]
        public ServiceType Service { get; set; }

        /// <summary>
        /// A null reply means that source did not rate the row; the Rated* flags and the comparison
        /// both test for that.
        /// </summary>
        public RateReply FSMS { get; set; }

        public RateReply FAME { get; set; }

        public RateReply WebServices { get; set; }

        /// <summary>
        /// Each flag is true only while its reply object is present, whatever that reply's Error
        /// flag says.
        /// </summary>
        public bool RatedFSMS => FSMS != null;
        public bool RatedFAME => FAME != null;
        public bool RatedWebServices => WebServices != null;

        /// <summary>
        /// The net charge that every FSMS-side delta and comparison reads; when FSMS is missing or
        /// errored, all of its amounts come from a default Charge instead.
        /// </summary>
        Charge FSMSn
        {
            get
            {
                if (FSMS != null && FSMS.Error == false)
                {
                    // The rounded value is written back into the FSMS reply itself, so after the
                    // first read the stored NetCharge holds two decimals, e.g. 12.345 is stored as
                    // 12.34 under Math.Round's default round-half-to-even.
                    var round = Math.Round(FSMS.Charges.NetCharge.NetCharge,2);
                    FSMS.Charges.NetCharge.NetCharge = round;
                    return FSMS.Charges.NetCharge;
                }
                // The fallback Charge is rebuilt on every read, so nothing from it is kept between
                // calls.
                var temp =  new Charge();
                temp.NetCharge = Math.Round(temp.NetCharge, 2);
                return temp;
            }
        }
        /// <summary>
        /// Unlike FSMSn, this returns the WS NetCharge as stored, without rounding it first.
        /// </summary>
        Charge WSn
        {
            get
            {
                if (WebServices != null && WebServices.Error == false)
                {
                    return WebServices.Charges.NetCharge;
                }
                return new Charge();
            }
        }
        Charge FAMEn
        {
            get
            {
                if (FAME != null && FAME.Error == false)
                {
                    return FAME.Charges.NetCharge;
                }
                return new Charge();
            }
        }

        /// <summary>
        /// Turns a property name into a Surcharges value and returns the FSMS amount minus the WS
        /// amount for it. A type absent from either side counts as 0 through GetSurcharge.
        /// </summary>
        decimal compareSur(string s1)
        {
            // Both spellings of the prefix are removed, so "Surcharge_Fuel" becomes "Fuel" and is
            // then parsed by Enum.TryParse, which by default matches names case-sensitively.
            var updated = s1.Replace("Surcharge_", "").Replace("SURCHARGE_","");
            Surcharges myValue;
            if (Enum.TryParse(updated, out myValue))
            {
                var sur1 = GetSurcharge(FSMSn, myValue);
                var sur2 = GetSurcharge(WSn, myValue);
                return Math.Round(sur1 - sur2,2);
            }
            // Any name that does not parse as a Surcharges member yields -42 rather than a
            // difference.
            return -42;
        }

        /// <summary>
        /// Each charge property is a delta in the same form: FSMS minus WS, rounded to two places.
        /// For example, 10.456 against 10.00 gives 0.46, and a missing WS reply compares against
        /// the default Charge's value.
        /// </summary>
        [Description("Minimum Package Charge")]
        public decimal MinimumPackageCharge
        {
            get
            {
                return Math.Round(FSMSn.MinimumPackageCharge - WSn.MinimumPackageCharge, 2);
            }
            // The setter discards any value assigned, so reading the property always recomputes it
            // from the current replies.
            set
            {
            }
        }

        [Description("Total Customer Charge")]
        public decimal TotalNetChargeWithHandling
        {
            get
            {
                return Math.Round(FSMSn.TotalNetChargeWithHandling - WSn.TotalNetChargeWithHandling, 2);
            }
            set
            {
            }
        }

        [Description("Net Freight Charge")]
        public decimal NetFreightCharge
        {
            get
            {
                return Math.Round(FSMSn.NetFreightCharge - WSn.NetFreightCharge, 2);
            }
            set
            {
            }
        }

        [Description("Net Charge")]
        public decimal NetCharge
        {
            get
            {
                return Math.Round(FSMSn.NetCharge - WSn.NetCharge, 2);
            }
            set
            {
            }
        }

        [Description("Total Discount Amount")]
        public decimal TotalDiscountAmount
        {
            get
            {
                return Math.Round(FSMSn.TotalDiscountAmount - WSn.TotalDiscountAmount, 2);
            }
            set
            {
            }
        }

        [Description("Total Surcharge")]
        public decimal TotalSurcharge
        {
            get
            {
                return Math.Round(FSMSn.TotalSurcharge - WSn.TotalSurcharge, 2);
            }
            set
            {
            }
        }

        [Description("Base Charge")]
        public decimal BaseCharge
        {
            get
            {
                return Math.Round(FSMSn.BaseCharge - WSn.BaseCharge, 2);
            }
            set
            {
            }
        }

        /// <summary>
        /// Follows the same FSMS-minus-WS pattern as the charge properties above, but carries no
        /// Description attribute.
        /// </summary>
        public decimal EffectiveNetDiscount
        {
            get
            {
                return Math.Round(FSMSn.EffectiveNetDiscount - WSn.EffectiveNetDiscount, 2);
            }
            set
            {
            }
        }

        /// <summary>
        /// This surcharge property has no Description attribute, unlike most of those after it.
        /// </summary>
        public decimal Surcharge_ThirdPartyConsignee
        {
            get
            {
                // Inside a property getter, GetCurrentMethod reports the accessor name with a
                // "get_" prefix. Substring(4) removes it, so this call passes
                // "Surcharge_ThirdPartyConsignee" to compareSur. Renaming the property therefore
                // changes which surcharge it reports.
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Delivery Area Extended Commercial")]
        public decimal Surcharge_DeliveryAreaSurchargeExtendedCommercial
        {
            get
            {
                // The enum name looked up comes only from the property name, here
                // "DeliveryAreaSurchargeExtendedCommercial"; the Description text plays no part in
                // it.
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Delivery Area Surcharge Commercial")]
        public decimal Surcharge_DeliveryAreaSurchargeCommercial
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Delivery Area Alaska Residential")]
        public decimal Surcharge_DeliveryAreaSurchargeAlaskaResidential
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }
        [Description("Surcharge Delivery Area Alaska Commercial ")]
        public decimal Surcharge_DeliveryAreaSurchargeAlaskaCommercial
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }
        [Description("Surcharge Delivery Area")]
        public decimal Surcharge_DeliveryArea
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Declared Value")]
        public decimal Surcharge_DeclaredValue
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Date Certain Delivery")]
        public decimal Surcharge_DateCertainDelivery
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Dangerous Goods")]
        public decimal Surcharge_DangerousGoods
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge COD")]
        public decimal Surcharge_COD
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Delivery Area Extended Residential")]
        public decimal Surcharge_DeliveryAreaSurchargeExtendedResidential
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }
        [Description("Surcharge Appointment Delivery")]
        public decimal Surcharge_AppointmentDelivery
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Additional Handling Dimensions")]
        public decimal Surcharge_AHSDimension
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        /// <summary>
        /// Here the name passed on is "Surcharge_ANCILLARY_FEE", which compareSur reduces to
        /// "ANCILLARY_FEE" before parsing; the underscore inside the name is kept.
        /// </summary>
        [Description("Surcharge Ancillary Fee")]
        public decimal Surcharge_ANCILLARY_FEE
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Broker Select")]
        public decimal Surcharge_BROKER_SELECT_OPTION
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Clearance Entry Free")]
        public decimal Surcharge_CLEARANCE_ENTRY_FEE
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Canadian Destination")]
        public decimal Surcharge_CANADIAN_DESTINATION
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Cut Flowers")]
        public decimal Surcharge_CUT_FLOWERS
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Transmart Service Fee")]
        public decimal Surcharge_TRANSMART_SERVICE_FEE
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge TARP")]
        public decimal Surcharge_TARP
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Rturn Label")]
        public decimal Surcharge_RETURN_LABEL
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Additional Handling Package")]
        public decimal Surcharge_AHSPackage
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Delivery Area Hawaii Commercial")]
        public decimal Surcharge_DeliveryAreaSurchargeHawaiiCommercial
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Delivery Area Hawaii Residential")]
        public decimal Surcharge_DeliveryAreaSurchargeHawaiiResidential
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Delivery Area Intra Hawaii Commercial")]
        public decimal Surcharge_DeliveryAreaSurchargeIntraHawaiiCommercial
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Saturday Delivery")]
        public decimal Surcharge_SundayDelivery
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }
        [Description("Surcharge Signature Services")]
        public decimal Surcharge_SignatureDelivery
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }
        [Description("Surcharge Ship Alert")]
        public decimal Surcharge_ShipAlert
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Saturday Pickup")]
        public decimal Surcharge_SaturdayPickup
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Saturday Delivery")]
        public decimal Surcharge_SaturdayDelivery
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Residential")]
        public decimal Surcharge_Residential
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge PST")]
        public decimal Surcharge_PST
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Non Standard Package")]
        public decimal Surcharge_NonStandardPackage
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }
        [Description("Surcharge Oversize")]
        public decimal Surcharge_Oversize
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }
        [Description("Surcharge Outside Pickup Area")]
        public decimal Surcharge_OutsidePickupArea
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Outside Delivery Area")]
        public decimal Surcharge_OutsideDeliveryArea
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Offshore")]
        public decimal Surcharge_Offshore
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Inside Pickup")]
        public decimal Surcharge_InsidePickup
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Inside Delivery")]
        public decimal Surcharge_InsideDelivery
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge HST")]
        public decimal Surcharge_HST
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }
        [Description("Surcharge Fuel")]
        public decimal Surcharge_Fuel
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge PriraVik Priority Alert")]
        public decimal Surcharge_PriraVikPriorityAlert
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Extra Hours")]
        public decimal Surcharge_ExtraHours
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Evening Delivery")]
        public decimal Surcharge_EveningDelivery
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Delivery Area Residential")]
        public decimal Surcharge_DeliveryAreaSurchargeResidential
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Delivery Area Intra Hawaii Residential")]
        public decimal Surcharge_DeliveryAreaSurchargeIntraHawaiiResidential
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Residential Pickup")]
        public decimal Surcharge_RESIDENTIAL_PICKUP
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Regional Mall Pickup")]
        public decimal Surcharge_REGIONAL_MALL_PICKUP
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Regional Mall Delivery")]
        public decimal Surcharge_REGIONAL_MALL_DELIVERY
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Protection From Freezing")]
        public decimal Surcharge_PROTECTION_FROM_FREEZING
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Documentation Free")]
        public decimal Surcharge_DOCUMENTATION_FEE
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Delivery Confirmation")]
        public decimal Surcharge_DELIVERY_CONFIRMATION
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Europe First")]
        public decimal Surcharge_EUROPE_FIRST
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Pre Delivery Notification ")]
        public decimal Surcharge_PRE_DELIVERY_NOTIFICATION
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Piece Count Verification")]
        public decimal Surcharge_PIECE_COUNT_VERIFICATION
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge On Call Pickup")]
        public decimal Surcharge_ON_CALL_PICKUP
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Non Machinable")]
        public decimal Surcharge_NON_MACHINABLE
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Metro Pickup")]
        public decimal Surcharge_METRO_PICKUP
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Metro Delivery")]
        public decimal Surcharge_METRO_DELIVERY
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Limited Access Pickup")]
        public decimal Surcharge_LIMITED_ACCESS_PICKUP
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Limited Access Delivery")]
        public decimal Surcharge_LIMITED_ACCESS_DELIVERY
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Email Label")]
        public decimal Surcharge_EMAIL_LABEL
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Liftgate Delivery")]
        public decimal Surcharge_LIFTGATE_DELIVERY
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Liftgate Pickup")]
        public decimal Surcharge_LIFTGATE_PICKUP
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Excess Value")]
        public decimal Surcharge_ExcessValue
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Hold At Location")]
        public decimal Surcharge_HOLD_AT_LOCATION
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Freight On Value")]
        public decimal Surcharge_FREIGHT_ON_VALUE
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }
        [Description("Surcharge Freight Guarantee")]
        public decimal Surcharge_FREIGHT_GUARANTEE
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Flatbed")]
        public decimal Surcharge_FLATBED
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        /// <summary>
        /// This surcharge property carries no Description attribute; its value is computed the same
        /// way as the others.
        /// </summary>
        public decimal Surcharge_FICE
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Return Tag")]
        public decimal Surcharge_PRIRAVIK_TAG
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Export")]
        public decimal Surcharge_EXPORT
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Exhibition ")]
        public decimal Surcharge_EXHIBITION
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Insured Value")]
        public decimal Surcharge_INSURED_VALUE
        {
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        [Description("Surcharge Dry Ice")]
        public decimal Surcharge_DryIce
        {
            // Like every other surcharge getter, this goes through compareSur and GetSurcharge, so
            // a type absent from both replies gives 0.
            get
            {
                return compareSur(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
            set
            {
            }
        }

        /// <summary>
        /// Derives a colour name from the findings in Message, so it reflects only what Compare has
        /// already added to Status.
        /// </summary>
        public string Color
        {
            get
            {
                // The checks run on the upper-cased text. A "valid-diff" entry upper-cases to
                // "VALID-DIFF", which contains none of the three markers, so a row whose only
                // findings are within tolerance stays LightGreen.
                if (Message.ToUpper().Contains("FSMS NOT RATED") 
                    || Message.ToUpper().Contains("ERROR")
                    || Message.ToUpper().Contains("DIFFERENCE"))
                    return "LightCoral";
                return "LightGreen";
            }
        }

        /// <summary>
        /// Set at the start of Compare(bool, bool, int) and read by the private Compare as a
        /// percentage, for example 10 for a 10 percent tolerance.
        /// </summary>
        public double PercentDifferenceComparison { get; set; }

        /// <summary>
        /// Builds this row's findings in Status. Nothing in this class clears Status, so each call
        /// adds its entries after any left by an earlier call.
        /// </summary>
        public void Compare(bool discounts, bool surcharges,int percentageDifference)
        {
            PercentDifferenceComparison = Math.Round((double)percentageDifference, 2);
            // Both missing-reply checks run before the early return, so a row with neither reply
            // gets both "Not Rated" entries.
            if (RatedFSMS == false)
            {
                Status.Add("FSMS Not Rated");
            }
            if (RatedWebServices == false)
            {
                Status.Add("WS Not Rated");
            }
            // Comparison continues only when both replies are present.
            if (RatedFSMS == false || RatedWebServices == false)
            {
                return;
            }
            // An FSMS error is recorded and ends the comparison, so a WS error on the same row is
            // not reported.
            if (this.FSMS.Error == true)
            {
                Status.Add(FSMS.Message);
                return;
            }
            if (this.WebServices.Error == true)
            {
                Status.Add(WebServices.Message);
                return;
            }

            // The four headline totals are compared whatever the flags say. Each one adds a Status
            // entry only when its two values differ.
            CompareAdd(FSMSn.NetCharge,WSn.NetCharge,"Net Charge");            
            CompareAdd(FSMSn.BaseCharge, WSn.BaseCharge, "Base Charge");
            CompareAdd(FSMSn.TotalDiscountAmount, WSn.TotalDiscountAmount, "Total Discount");
            CompareAdd(FSMSn.TotalSurcharge, WSn.TotalSurcharge, "Total Surcharge");

            if (discounts)
            {
                // The union takes each discount type once, even if it appears in both replies or
                // more than once in one. A type found on only one side is compared against 0 from
                // GetDiscount.
                var d1 = WSn.Discounts.Select(k => k.Type).ToList();
                var d2 = FSMSn.Discounts.Select(k => k.Type).ToList();
                var v = d1.Union(d2);
                foreach (var t in v.ToArray())
                {
                    var i = GetDiscount(FSMSn, t);
                    var d = GetDiscount(WSn, t);
                    CompareAdd(i, d, t.ToString());
                }
            }
            if(surcharges)
            {

                // Example with a 10 percent tolerance: WS lists Fuel at 3.20 and FSMS has no Fuel
                // entry. The FSMS side reads 0, d is -3.2, and the tolerance is 0.32. The row
                // therefore gets a "Fuel: difference" entry showing -100.00%.
                var d1 = WSn.Surcharges.Select(k => k.Type).ToList();
                var d2 = FSMSn.Surcharges.Select(k => k.Type).ToList();
                var v = d1.Union(d2);
                
                foreach (var t in v.ToArray())
                {
                    var i = GetSurcharge(FSMSn, t);
                    var d = GetSurcharge(WSn, t);
                    CompareAdd(i, d, t.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the amount of the first surcharge of the given type, or 0 when none matches;
        /// further entries of the same type are not added in.
        /// </summary>
        private decimal GetSurcharge (Charge c, Surcharges t)
        {
            if(c.Surcharges.Count(u => u.Type == t) > 0)
            {
                return c.Surcharges.First(u => u.Type == t).Amount;
            }
            return 0.00m;
        }

        /// <summary>
        /// Same lookup as GetSurcharge, over the Discounts list: first match or 0.
        /// </summary>
        private decimal GetDiscount(Charge c, DiscountType t)
        {
            if (c.Discounts.Count(u => u.Type == t) > 0)
            {
                return c.Discounts.First(u => u.Type == t).Amount;
            }
            return 0.00m;
        }

        /// <summary>
        /// Formats one comparison. Equal values give an empty string; otherwise the text shows the
        /// difference and its percentage of the WS value. Example with tolerance 10: 105 against
        /// 100 gives d = 5, a tolerance of 100 × 0.1 = 10 and 5.00%, so the result is a valid-diff
        /// entry.
        /// </summary>
        string Compare (decimal fsms, decimal d2, string item)
        {
            if (fsms != d2)
            {
                // The difference is rounded to two decimals before it becomes a double, so it
                // prints as, for example, 5 or -3.2.
                var d = Convert.ToDouble(Math.Round(fsms - d2, 2));
                // The percentage becomes a fraction, e.g. 10 becomes 0.1, rounded to two places,
                // so only whole-percent steps affect the tolerance.
                var v = Math.Round(PercentDifferenceComparison / 100, 2);

                var cs = Convert.ToDouble(fsms);
                var ed2 = Convert.ToDouble(d2);
                // The allowed absolute difference scales with the WS value. A zero WS value or a
                // zero percentage makes it 0, and a negative WS value makes it negative, so no
                // non-zero difference can pass the check below.
                var safe = ed2 * v;
                // The percentage is relative to the WS value. When the WS value is 0 this division
                // yields an infinite result, which the branch below reports as a difference.
                var percentageChecker = (d / Convert.ToDouble(d2)) * 100;
                var percentages = "(" + percentageChecker.ToString("0.00") + "%)";
                // A zero tolerance skips the within-tolerance test, so any difference is reported
                // as a plain difference.
                if(safe == 0)
                {
                    return item + ": difference " + d.ToString() + percentages;
                }
                // The bound is inclusive: a difference exactly equal to the tolerance counts as
                // valid.
                if (Math.Abs(d)  <= safe)
                {
                    return item + ": valid-diff " + d.ToString() + percentages;
                }
                // Reached only for out-of-tolerance differences. An empty item label gives just
                // the bare number, with no percentage attached.
                if (string.IsNullOrEmpty(item))
                {
                    return d.ToString();
                }
                return item + ": difference " + d.ToString() + percentages;
            }
            // The empty string is what CompareAdd treats as "no finding".
            return "";
        }

        /// <summary>
        /// Adds a Status entry only when Compare returns text, so values that match leave no trace
        /// in Status.
        /// </summary>
        void CompareAdd(decimal fsms, decimal d2, string item)
        {
            var d = Compare(fsms,d2,item);
            if(!string.IsNullOrEmpty(d))
            {
                Status.Add(d);
            }
        }

        /// <summary>
        /// Created empty by the constructor. It is filled only through Compare, Compare(bool, bool,
        /// int) and CompareAdd, which append to it; the private setter keeps other code from
        /// replacing the list.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public List<string> Status { get; private set; }

        /// <summary>
        /// Rebuilt from Status on every read, so it always matches the current list.
        /// </summary>
        [Description("Comparison Results")]
        public string Message
        {
            get
            {
                string rval = "";
                foreach (var item in this.Status)
                {
                    // Every entry, the last included, is followed by "; ", so ["A", "B"] becomes
                    // "A; B; ", and an empty Status gives "".
                    rval += item + "; ";
                }
                return rval;
            }
            // Assigned values are discarded; the text can change only through Status.
            set
            {
            }
        }

        /// <summary>
        /// Plain strings that this class stores but does not read or use in any comparison.
        /// </summary>
        [Description("FSMS Transaction")]
        public string FSMSTransactionIN { get; set; }

        [Description("FSMS Transaction Out")]
        public string FSMSTransactionOUT { get; set; }

        /// <summary>
        /// initializes a new instance of <see cref="BatchResultItem"/>
        /// </summary>
        public BatchResultItem()
        {
            // Sets fixed starting values: the row ID and batch value below, and all three replies
            // null. Until the replies are assigned, every Rated flag is false and Compare records
            // only "Not Rated" entries.
            RowID = -1;
            BatchGUID = "KittenFood";
            FSMS = null;
            FAME = null;
            WebServices = null;
            // The list must exist before Compare, Message or Color run, since all three read it
            // without a null check.
            this.Status = new List<string>();
        }
    }
}
