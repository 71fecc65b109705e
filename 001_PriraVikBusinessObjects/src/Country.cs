using System.Xml.Serialization;
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A country or territory by its ISO two-letter code. ZipCityLookup turns on the city/state
    /// lookup by postal code; PostalAware says whether and how postal codes are used.
    /// </summary>
    [Serializable]
    public class Country
    {
        [Description("Country or Territory Code")]
        public string Code { get; set; }

        [Description("Country or Territory")]
        public string Name { get; set; }

        /// <summary>As State's: "CA - Canada", or the name alone when there is no code.</summary>
        [XmlIgnore]
        public string DisplayName
        {
            get { return string.IsNullOrWhiteSpace(Code) ? Name : Code + " - " + Name; }
        }

        public bool ZipCityLookup { get; set; }

        public PostalAware PostalAware { get; set; }

        public string CurrencyName { get; set; }

        public string CurrencyAbbrev { get; set; }

        /// <summary>
        /// Postal code masks allowed for this country; empty when none are known.
        /// </summary>
        public string[] ValidMasks { get; set; }

        public Country()
        {
            Code = "";
            Name = "";
            ZipCityLookup = false;
            PostalAware = new PostalAware();
            CurrencyName = "";
            CurrencyAbbrev = "";
            ValidMasks = new string[0];
        }

        /// <summary>
        /// A country with city lookup is also taken as postal aware.
        /// </summary>
        public Country(string code, string name, bool zipCityLookup) : this()
        {
            Code = code;
            Name = name;
            ZipCityLookup = zipCityLookup;
            PostalAware.Enabled = zipCityLookup;
        }

        public Country(string code, string name, string currencyName, string currencyAbbrev, bool postalAware) : this()
        {
            Code = code;
            Name = name;
            CurrencyName = currencyName;
            CurrencyAbbrev = currencyAbbrev;
            PostalAware.Enabled = postalAware;
        }
    }

    /// <summary>
    /// Whether a country uses postal codes, with their format and maximum length.
    /// </summary>
    [Serializable]
    public class PostalAware
    {
        public bool Enabled { get; set; }

        public string Format { get; set; }

        public int MaxLength { get; set; }

        public PostalAware()
        {
            Enabled = false;
            Format = "";
            MaxLength = 0;
        }
    }
}
