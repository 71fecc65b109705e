/*
 * Keeps six tax amounts and a running total. Each tax setter updates the total by removing the old
 * amount and adding the new one. TotalTaxes also has its own setter, which overwrites the running
 * total outright, and later tax changes then adjust from that overwritten figure. The constructor
 * zeroes everything, and CloneObject rebuilds the amounts through the setters before copying the
 * total last.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Shipment taxes as returned by PriraVik
    /// </summary>
    [Serializable]
    public class Taxes : ICloneable
   {
        private decimal _CEF;
        private decimal _Other;
        private decimal _QuebecSalesTax;
        private decimal _HarmonizedSalesTax;        
        private decimal _GoodsAndServicesSalesTax;
        private decimal _MexicoIVATax;
        /// <summary>
        /// This running total equals the sum of the six amounts only until TotalTaxes is assigned
        /// directly.
        /// </summary>
        private decimal _TotalTaxes;

        #region Accessors
        /// <summary>
        /// Each tax setter subtracts its previous value from _TotalTaxes and adds the new one instead
        /// of recomputing the sum. Setting the same tax twice counts only the latest value: setting
        /// CEF to 5 and then to 3 adds 3 to the total.
        /// </summary>
        [Description("Clearance Entry Fee")]
        public decimal CEF
        {
            get
            {
                return _CEF;
            }
            set
            {
                // The previous value is subtracted before the new value is added.
                _TotalTaxes -= _CEF;
                _CEF = value;
                _TotalTaxes += value;
            }
        }
        [Description("Other")]
        public decimal Other
        {
            get
            {
                return _Other;
            }
            set
            {
                _TotalTaxes -= _Other;
                _Other = value;
                _TotalTaxes += value;
            }
        }
        [Description("Quebec Sales Tax")]
        public decimal QuebecSalesTax
        {
            get
            {
                return _QuebecSalesTax;
            }
            set
            {
                _TotalTaxes -= _QuebecSalesTax;
                _QuebecSalesTax = value;
                _TotalTaxes += value;
            }
        }
        [Description("Harmonized Sales Tax")]
        public decimal HarmonizedSalesTax
        {
            get
            {
                return _HarmonizedSalesTax;
            }
            set
            {
                _TotalTaxes -= _HarmonizedSalesTax;
                _HarmonizedSalesTax = value;                
                _TotalTaxes += value;
            }
        }     
        [Description("Goods and Services Sales Tax")]
        public decimal GoodsAndServicesSalesTax
        {
            get
            {
                return _GoodsAndServicesSalesTax;
            }
            set
            {
                _TotalTaxes -= _GoodsAndServicesSalesTax;
                _GoodsAndServicesSalesTax = value;
                _TotalTaxes += value;
            }
        }
        [Description("Mexican IVA Tax")]
        public decimal MexicoIVATax
        {
            get
            {
                return _MexicoIVATax;
            }
            set
            {
                _TotalTaxes -= _MexicoIVATax;
                _MexicoIVATax = value;
                _TotalTaxes += value;
            }
        }     

        #endregion
        /// <summary>
        /// The decimal fields already start at zero, so each tax setter here subtracts 0 and adds
        /// 0. The explicit TotalTaxes assignment keeps the total at zero either way.
        /// </summary>
        public Taxes()
        {
            this.QuebecSalesTax = 0.00M;
            this.HarmonizedSalesTax = 0.00M;
            this.GoodsAndServicesSalesTax = 0.00M;
            this.MexicoIVATax = 0.00M;
            this.TotalTaxes = 0.00M;            
            this.CEF = 0.00M;
            this.Other = 0.00M;
        }
        /// <summary>
        /// Assigning here replaces the running total without touching the six amounts. For example,
        /// CEF = 5 and Other = 2 give a total of 7. Setting TotalTaxes = 10 then makes it 10, and a
        /// later CEF = 3 gives 10 - 5 + 3 = 8.
        /// </summary>
        public decimal TotalTaxes
        {
            get
            {
                return _TotalTaxes;
            }
            set
            {
                _TotalTaxes = value;
            }
        }
        #region ICloneable Members

        /// <summary>
        /// On the fresh instance, each tax setter below adds its amount to a zero total, so by the
        /// last tax the copy's total equals the sum of the six amounts.
        /// </summary>
        public Taxes CloneObject()
        {
            Taxes T = new Taxes();
            T.QuebecSalesTax = this.QuebecSalesTax;
            T.HarmonizedSalesTax = this.HarmonizedSalesTax;
            T.GoodsAndServicesSalesTax = this.GoodsAndServicesSalesTax;
            T. MexicoIVATax = this.MexicoIVATax;
            T.CEF = this.CEF;
            T.Other = this.Other;
            // This assignment comes after the six amounts and replaces their sum with the source's
            // total. A total that was set directly on the source therefore carries over unchanged.
            T.TotalTaxes = this.TotalTaxes;
            return T;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        #endregion

    }
}
