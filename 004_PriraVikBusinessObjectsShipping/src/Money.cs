/*
 * Money holds a decimal amount and a currency, starting as zero USD, and can be copied through
 * CloneObject or Clone or formatted as text.
 */
using System;
using System.ComponentModel;
namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable]
    public class Money : ICloneable
    {
        #region Attributes

        private CurrencyOptions  _Currency;
        private decimal _Amount;

        #endregion

        #region Properties
        [Description("Currency")]
        public CurrencyOptions Currency
        {
            get { return _Currency; }
            set { _Currency = value; }
        }

        [Description("Amount")]
        public decimal Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        } 
        #endregion

        /// <summary>
        /// Builds a new instance and copies both fields into it, so changing the copy leaves this
        /// one as it was.
        /// </summary>
        public Money CloneObject()
        {
            Money retVal = new Money();
            retVal.Amount = this.Amount;
            retVal.Currency = this.Currency;
            return retVal;
        }
        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }

        #endregion
        public Money()
        {
            Currency = CurrencyOptions.USD;
            Amount = 0;
        }
        public string AmountString
        {
            // Uses default decimal formatting, so 5 gives "5 USD", while ToString gives "5.00
            // USD".
            get { return this.Amount.ToString () + " " + this.Currency.ToString(); }
        }

        public Money(double m, CurrencyOptions cur)
        {
            // Convert.ToDecimal throws OverflowException for NaN, infinity or values outside the
            // decimal range.
            Amount = Convert.ToDecimal(m);
            Currency = cur;
             
        }
        public override string ToString()
        {
            return this.Amount.ToString("0.00") + " " + this.Currency.ToString(); 
        }
    }
}
