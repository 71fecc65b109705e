/*
 * Holds a money amount and its country currency, raises change notifications for both, and formats
 * the amount for display.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class PELVAVIOMoney : BaseModel, ICloneable
    {
        private decimal _Amount;
        private PriraVik.BusinessObjects.PELVAVIO.CountryCurrency _Currency;

        /// <summary>
        /// Creates a currency with empty text fields and -1 for its number and minor units, so
        /// Currency is non-null straight after construction.
        /// </summary>
        public PELVAVIOMoney()
        {
            Currency = new PriraVik.BusinessObjects.PELVAVIO.CountryCurrency();
            Currency.CountryCode = "";
            Currency.CountryName = "";
            Currency.CurrencyAbbrev = "";
            Currency.CurrencyName = "";
            Currency.CurrencyNumber = -1;
            Currency.CurrencyMnrUnits = -1;
            Amount = 0.00M;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        public PELVAVIOMoney CloneObject()
        {
            return (PELVAVIOMoney)ReflectionCopy.DeepCopy(this);
        }

        public PriraVik.BusinessObjects.PELVAVIO.CountryCurrency Currency
        {
            get { return _Currency; }
            set
            {
                _Currency = value;
                OnPropertyChanged("Currency");
            }
        }

        public decimal Amount
        {
            get { return _Amount;  }
            set
            {
                _Amount = value;
                OnPropertyChanged("Amount");
            }
        }

        /// <summary>
        /// Always shows two decimals using the current culture's separator. For example, 12.5 shows
        /// as 12.50 and 3.456 rounds to 3.46.
        /// </summary>
        public string DisplayAmount
        {
            get { return Amount.ToString("0.00"); }
        }

    }
}
