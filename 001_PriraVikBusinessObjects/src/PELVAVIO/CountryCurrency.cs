using System;

namespace PriraVik.BusinessObjects.PELVAVIO
{
    /// <summary>
    /// The currency used in a country: ISO alphabetic code (CurrencyAbbrev), numeric code
    /// (CurrencyNumber) and number of minor units.
    /// </summary>
    [Serializable]
    public class CountryCurrency : ICloneable
    {
        public string CountryCode { get; set; }

        public string CountryName { get; set; }

        public string CurrencyName { get; set; }

        public string CurrencyAbbrev { get; set; }

        public int CurrencyNumber { get; set; }

        public int CurrencyMnrUnits { get; set; }

        public bool IsFund { get; set; }

        public CountryCurrency()
        {
            CountryCode = "";
            CountryName = "";
            CurrencyName = "";
            CurrencyAbbrev = "";
        }

        public CountryCurrency(string countryCode, string countryName, string currencyName, string currencyAbbrev, int currencyNumber, int currencyMinorUnits, bool isFund)
        {
            CountryCode = countryCode;
            CountryName = countryName;
            CurrencyName = currencyName;
            CurrencyAbbrev = currencyAbbrev;
            CurrencyNumber = currencyNumber;
            CurrencyMnrUnits = currencyMinorUnits;
            IsFund = isFund;
        }

        public CountryCurrency CloneObject()
        {
            return (CountryCurrency)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
