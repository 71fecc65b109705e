using System;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The estimated duties and taxes of an international rate, by kind. All start at 0.
    /// </summary>
    [Serializable]
    public class DutiesAndTaxes : ICloneable
    {
        public decimal AdditionalTaxes { get; set; }
        public decimal ConsularInvoiceFee { get; set; }
        public decimal CustomsSurcharges { get; set; }
        public decimal Duty { get; set; }
        public decimal ExciseTax { get; set; }
        public decimal ForeignExchangeTax { get; set; }
        public decimal GeneralSalesTax { get; set; }
        public decimal GoodsAndServicesTax { get; set; }
        public decimal HarmonizedSalesTax { get; set; }
        public decimal ImportLicenseFee { get; set; }
        public decimal InternalAdditionalTaxes { get; set; }
        public decimal InternalSensitiveProductsTax { get; set; }
        public decimal Other { get; set; }
        public decimal SensitiveProductsTax { get; set; }
        public decimal StampsTax { get; set; }
        public decimal StatisticalTax { get; set; }
        public decimal TransportFacilitiesTax { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
