using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// One set of charges of a rate or shipment reply (list, net, multi-weight or one-rate): the
    /// base charge, discounts, surcharges, taxes and handling, each itemised and in total. All
    /// amounts start at 0 in US dollars.
    /// </summary>
    [Serializable]
    public class Charge : ICloneable
    {
        [Description("Currency")]
        public CurrencyOptions CurrencyType { get; set; }

        [Description("Base Charge")]
        public decimal BaseCharge { get; set; }

        [Description("Net Freight Charge")]
        public decimal NetFreightCharge { get; set; }

        [Description("Net Charge")]
        public decimal NetCharge { get; set; }

        [Description("Minimum Package Charge")]
        public decimal MinimumPackageCharge { get; set; }

        [Description("Total Surcharge")]
        public decimal TotalSurcharge { get; set; }

        [Description("Total Discount Amount")]
        public decimal TotalDiscountAmount { get; set; }

        [Description("Effective Net Discount")]
        public decimal EffectiveNetDiscount { get; set; }

        /// <summary>
        /// The handling charge the carrier added to this rate.
        /// </summary>
        [Description("Handling Charge")]
        public decimal CustomerHandlingCharge { get; set; }

        /// <summary>
        /// The shipper's own handling charges added on top of the rate.
        /// </summary>
        [Description("Total Customer Handling Charge")]
        public decimal TotalCustomerHandlingCharge { get; set; }

        /// <summary>
        /// The net charge with the carrier's handling charge included.
        /// </summary>
        [Description("Net Charge With Handling")]
        public decimal TotalNetChargeWithHandling
        {
            get { return NetCharge + CustomerHandlingCharge; }
        }

        [Description("Quote Number")]
        public string QuoteNumber { get; set; }

        [Description("Rate Scale")]
        public string RateScale { get; set; }

        [Description("Rate Return Code")]
        public string RateReturnCode { get; set; }

        [Description("Taxes")]
        public Taxes Tax { get; set; }

        [Description("Duties And Taxes")]
        public DutiesAndTaxes DutiesAndTaxes { get; set; }

        [Description("Surcharges")]
        public List<Surcharge> Surcharges { get; set; }

        [Description("Discounts")]
        public List<Discount> Discounts { get; set; }

        #region Surcharges by type

        public decimal Surcharge_AHSDimension { get; set; }
        public decimal Surcharge_AHSPackage { get; set; }
        public decimal Surcharge_ANCILLARY_FEE { get; set; }
        public decimal Surcharge_AppointmentDelivery { get; set; }
        public decimal Surcharge_BROKER_SELECT_OPTION { get; set; }
        public decimal Surcharge_CANADIAN_DESTINATION { get; set; }
        public decimal Surcharge_CLEARANCE_ENTRY_FEE { get; set; }
        public decimal Surcharge_COD { get; set; }
        public decimal Surcharge_CUT_FLOWERS { get; set; }
        public decimal Surcharge_DELIVERY_CONFIRMATION { get; set; }
        public decimal Surcharge_DOCUMENTATION_FEE { get; set; }
        public decimal Surcharge_DangerousGoods { get; set; }
        public decimal Surcharge_DateCertainDelivery { get; set; }
        public decimal Surcharge_DeclaredValue { get; set; }
        public decimal Surcharge_DeliveryArea { get; set; }
        public decimal Surcharge_DeliveryAreaSurchargeAlaskaCommercial { get; set; }
        public decimal Surcharge_DeliveryAreaSurchargeAlaskaResidential { get; set; }
        public decimal Surcharge_DeliveryAreaSurchargeCommercial { get; set; }
        public decimal Surcharge_DeliveryAreaSurchargeExtendedCommercial { get; set; }
        public decimal Surcharge_DeliveryAreaSurchargeExtendedResidential { get; set; }
        public decimal Surcharge_DeliveryAreaSurchargeHawaiiCommercial { get; set; }
        public decimal Surcharge_DeliveryAreaSurchargeHawaiiResidential { get; set; }
        public decimal Surcharge_DeliveryAreaSurchargeIntraHawaiiCommercial { get; set; }
        public decimal Surcharge_DeliveryAreaSurchargeIntraHawaiiResidential { get; set; }
        public decimal Surcharge_DeliveryAreaSurchargeResidential { get; set; }
        public decimal Surcharge_DeliveryConfirmation { get; set; }
        public decimal Surcharge_DryIce { get; set; }
        public decimal Surcharge_EMAIL_LABEL { get; set; }
        public decimal Surcharge_EUROPE_FIRST { get; set; }
        public decimal Surcharge_EXHIBITION { get; set; }
        public decimal Surcharge_EXPORT { get; set; }
        public decimal Surcharge_EveningDelivery { get; set; }
        public decimal Surcharge_ExcessValue { get; set; }
        public decimal Surcharge_ExtraHours { get; set; }
        public decimal Surcharge_FICE { get; set; }
        public decimal Surcharge_FLATBED { get; set; }
        public decimal Surcharge_FREIGHT_GUARANTEE { get; set; }
        public decimal Surcharge_FREIGHT_ON_VALUE { get; set; }
        public decimal Surcharge_Fuel { get; set; }
        public decimal Surcharge_HOLD_AT_LOCATION { get; set; }
        public decimal Surcharge_HST { get; set; }
        public decimal Surcharge_INSURED_VALUE { get; set; }
        public decimal Surcharge_InsideDelivery { get; set; }
        public decimal Surcharge_InsidePickup { get; set; }
        public decimal Surcharge_LIFTGATE_DELIVERY { get; set; }
        public decimal Surcharge_LIFTGATE_PICKUP { get; set; }
        public decimal Surcharge_LIMITED_ACCESS_DELIVERY { get; set; }
        public decimal Surcharge_LIMITED_ACCESS_PICKUP { get; set; }
        public decimal Surcharge_METRO_DELIVERY { get; set; }
        public decimal Surcharge_METRO_PICKUP { get; set; }
        public decimal Surcharge_NON_MACHINABLE { get; set; }
        public decimal Surcharge_NonStandardPackage { get; set; }
        public decimal Surcharge_ON_CALL_PICKUP { get; set; }
        public decimal Surcharge_Offshore { get; set; }
        public decimal Surcharge_OutsideDeliveryArea { get; set; }
        public decimal Surcharge_OutsidePickupArea { get; set; }
        public decimal Surcharge_Oversize { get; set; }
        public decimal Surcharge_PIECE_COUNT_VERIFICATION { get; set; }
        public decimal Surcharge_PRE_DELIVERY_NOTIFICATION { get; set; }
        public decimal Surcharge_PRIRAVIK_TAG { get; set; }
        public decimal Surcharge_PROTECTION_FROM_FREEZING { get; set; }
        public decimal Surcharge_PST { get; set; }
        public decimal Surcharge_PriraVikPriorityAlert { get; set; }
        public decimal Surcharge_REGIONAL_MALL_DELIVERY { get; set; }
        public decimal Surcharge_REGIONAL_MALL_PICKUP { get; set; }
        public decimal Surcharge_RESIDENTIAL_PICKUP { get; set; }
        public decimal Surcharge_RETURN_LABEL { get; set; }
        public decimal Surcharge_Residential { get; set; }
        public decimal Surcharge_SaturdayDelivery { get; set; }
        public decimal Surcharge_SaturdayPickup { get; set; }
        public decimal Surcharge_ShipAlert { get; set; }
        public decimal Surcharge_SignatureDelivery { get; set; }
        public decimal Surcharge_SundayDelivery { get; set; }
        public decimal Surcharge_TARP { get; set; }
        public decimal Surcharge_TRANSMART_SERVICE_FEE { get; set; }
        public decimal Surcharge_ThirdPartyConsignee { get; set; }

        #endregion

        public Charge()
        {
            CurrencyType = CurrencyOptions.USD;
            QuoteNumber = "";
            RateScale = "";
            RateReturnCode = "";
            Tax = new Taxes();
            DutiesAndTaxes = new DutiesAndTaxes();
            Surcharges = new List<Surcharge>();
            Discounts = new List<Discount>();
        }

        /// <summary>
        /// The charge as lines of text for display: base charge, each discount and surcharge,
        /// taxes, and the net charge with and without handling, e.g. "Base Charge: 12.50 USD".
        /// </summary>
        public string FormattedString
        {
            get
            {
                string currency = " " + CurrencyType.ToString();
                string s = "Base Charge: " + BaseCharge.ToString("0.00") + currency + "\n";
                foreach (Discount d in Discounts)
                    s += "Discount " + (string.IsNullOrEmpty(d.DiscountDescription) ? d.Type.ToString() : d.DiscountDescription) + ": " + d.Amount.ToString("0.00") + currency + "\n";
                foreach (Surcharge sc in Surcharges)
                    s += "Surcharge " + (string.IsNullOrEmpty(sc.Description) ? sc.Type.ToString() : sc.Description) + ": " + sc.Amount.ToString("0.00") + currency + "\n";
                s += "Taxes: " + Tax.TotalTaxes.ToString("0.00") + currency + "\n";
                s += "Net Charge: " + NetCharge.ToString("0.00") + currency + "\n";
                s += "Net Charge With Handling: " + TotalNetChargeWithHandling.ToString("0.00") + currency + "\n";
                return s;
            }
        }

        public Charge CloneObject()
        {
            Charge c = (Charge)MemberwiseClone();
            c.Tax = Tax.CloneObject();
            c.DutiesAndTaxes = (DutiesAndTaxes)DutiesAndTaxes.Clone();
            c.Surcharges = new List<Surcharge>();
            foreach (Surcharge s in Surcharges)
                c.Surcharges.Add(s.CloneObject());
            c.Discounts = new List<Discount>();
            foreach (Discount d in Discounts)
                c.Discounts.Add(d.CloneObject());
            return c;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
