using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// An amount in a currency. A new amount is 0 in USD.
    /// </summary>
    [Serializable]
    public class Money : ICloneable
    {
        [Description("Currency")]
        public CurrencyOptions Currency { get; set; }

        [Description("Amount")]
        public decimal Amount { get; set; }

        public Money()
        {
            Currency = CurrencyOptions.USD;
            Amount = 0;
        }

        public Money CloneObject()
        {
            return new Money { Amount = Amount, Currency = Currency };
        }

        public object Clone()
        {
            return CloneObject();
        }

        /// <summary>
        /// Two decimals and the currency, e.g. "12.50 USD".
        /// </summary>
        public override string ToString()
        {
            return Amount.ToString("0.00") + " " + Currency.MemberName();
        }
    }
}
