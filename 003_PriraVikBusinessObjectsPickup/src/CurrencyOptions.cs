/*
 * Currency choices, each a short code name with a display name in Description. Several names
 * follow their own scheme rather than ISO 4217, for example JYE for yen, UKL for British pounds
 * and SFR for Swiss francs, so a name is not always the ISO code of the currency shown. Members
 * are in alphabetical order of name and numbered from 0, so ANG is the default of an unset value
 * and an insertion renumbers every later member.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum CurrencyOptions
    {
        [Description("Antilles Guilder")]   
        ANG,
        [Description("Argentina Austral")]   
        ARA,
        [Description("Argentina Peso")]   
        ARN,
        [Description("Australian Dollars")]   
        AUD,
        [Description("Aruban Florins")]   
        AWG,
        [Description("Barbados Dollars")]   
        BBD,
        [Description("Bahraini Dinars")]   
        BHD,
        [Description("Bermuda Dollars")]   
        BMD,
        [Description("Brunei Dollar")]   
        BND,
        [Description("Brazil Real")]   
        BRL,
        [Description("Canadian Dollars")]   
        CAD,
        [Description("Chilean Pesos")]   
        CHP,
        [Description("Chinese Renminbi")]   
        CNY,
        /// <summary>
        /// CYL here is Cyprus pounds; the same name in other enums of this namespace means
        /// cylinder.
        /// </summary>
        [Description("Cyprus Pounds")]   
        CYL,
        /// <summary>
        /// UAE dirhams use the name DHS, so a lookup by the ISO code AED finds no member.
        /// </summary>
        [Description("UAE Dirhams")]   
        DHS,
        [Description("Denmark Krone")]   
        DKK,
        [Description("E. Caribbean Dollars")]   
        ECD,
        [Description("Egyptian Pound")]   
        EGP,
        [Description("European Currency Unit")]   
        EUR,
        [Description("Hong Kong Dollars")]   
        HKD,
        [Description("Indian Rupees")]   
        INR,
        [Description("Jamaican Dollars")]   
        JAD,
        [Description("Japanese Yen")]   
        JYE,
        [Description("Kuwaiti Dinars")]   
        KUD,
        [Description("Macau Patacas")]   
        MOP,
        [Description("Malaysian Ringgits")]   
        MYR,
        [Description("Mexican Pesos")]   
        NMP,
        [Description("Norwegian Kronen")]   
        NOK,
        [Description("New Taiwan Dollars")]   
        NTD,
        [Description("New Zealand Dollars")]   
        NZD,
        [Description("Philippine Pesos")]   
        PHP,
        [Description("Pakistan Rupee")]   
        PKR,
        [Description("Dominican Peso")]   
        RDD,
        [Description("Saudi Arabian Riyals")]   
        SAR,
        [Description("Swedish Krona")]   
        SEK,
        [Description("Swiss Francs")]   
        SFR,
        [Description("Singapore Dollars")]   
        SID,
        [Description("Thailand Baht")]   
        THB,
        [Description("Turkish Lirar")]   
        TRL,
        [Description("Trinidad and Tobago Dollars")]   
        TTD,
        [Description("British Pounds")]   
        UKL,
        /// <summary>
        /// USD is member 41, not 0, so it is not the default; code that wants dollars has to set
        /// it.
        /// </summary>
        [Description("US Dollars")]   
        USD,
        [Description("Uruguay New Pesos")]   
        UYP,
        [Description("Venezuela Bolivar")]   
        VEB,
        [Description("South Korea Won")]   
        WON,
        [Description("South African Rand")]   
        ZAR,
    }
}
