/*
 * Currency choices, each pairing a numeric value with a three-letter PELVAVIOConversion code and a
 * Description; NONE is 0 with an empty code. Values rise in steps of five from 10 to 240 but skip
 * 75 and 215, so they are sparse and cannot serve as indexes. Many member names differ from their
 * codes, so any conversion must read the attribute: Enum.Parse("ARS") finds no member, and
 * ARN.ToString() gives "ARN", not "ARS".
 */
using System;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// Obsolete carries no message and no error flag, so code that uses the type still compiles,
    /// with a warning.
    /// </summary>
    [Obsolete]
    public enum CurrencyOptions
    {
        [PELVAVIOConversion("")]
        [Description("Select")]
        NONE = 0,
        [PELVAVIOConversion("ANG")]
        [Description("Antilles Guilder")]
        ANG = 10,
        [PELVAVIOConversion("ARA")]
        [Description("Argentine Austral")]
        ARA = 15,
        /// <summary>
        /// ARN carries the code ARS; name and code differ here, so read the attribute, not the
        /// name.
        /// </summary>
        [PELVAVIOConversion("ARS")]
        [Description("Argentine Peso")]
        ARN = 20,
        [PELVAVIOConversion("AUD")]
        [Description("Australian Dollars")]
        AUD = 25,
        [PELVAVIOConversion("AWG")]
        [Description("Aruban Florins")]
        AWG = 30,
        [PELVAVIOConversion("BBD")]
        [Description("Barbados Dollars")]
        BBD = 35,
        [PELVAVIOConversion("BHD")]
        [Description("Bahraini Dinars")]
        BHD = 40,
        [PELVAVIOConversion("BMD")]
        [Description("Bermuda Dollars")]
        BMD = 45,
        [PELVAVIOConversion("BND")]
        [Description("Brunei Dollar")]
        BND = 50,
        [PELVAVIOConversion("BRL")]
        [Description("Brazil Real")]
        BRL = 55,
        [PELVAVIOConversion("CAD")]
        [Description("Canadian Dollars")]
        CAD = 60,
        /// <summary>
        /// CHP carries CLP.
        /// </summary>
        [PELVAVIOConversion("CLP")]
        [Description("Chilean Pesos")]
        CHP = 65,
        [PELVAVIOConversion("CNY")]
        [Description("Chinese Renminbi")]
        CNY = 70,
        /// <summary>
        /// DHS carries AED, and after CNY = 70 the value jumps to 80, leaving 75 unused.
        /// </summary>
        [PELVAVIOConversion("AED")]
        [Description("UAE Dirhams")]
        DHS = 80,
        [PELVAVIOConversion("DKK")]
        [Description("Denmark Krone")]
        DKK = 85,
        /// <summary>
        /// ECD carries XCD.
        /// </summary>
        [PELVAVIOConversion("XCD")]
        [Description("E. Caribbean Dollars")]
        ECD = 90,
        [PELVAVIOConversion("EGP")]
        [Description("Egyptian Pound")]
        EGP = 95,
        [PELVAVIOConversion("EUR")]
        [Description("European Currency Unit")]
        EUR = 100,
        [PELVAVIOConversion("HKD")]
        [Description("Hong Kong Dollars")]
        HKD = 105,
        [PELVAVIOConversion("INR")]
        [Description("Indian Rupees")]
        INR = 110,
        /// <summary>
        /// From here, JAD, JYE and KUD carry JMD, JPY and KWD.
        /// </summary>
        [PELVAVIOConversion("JMD")]
        [Description("Jamaican Dollars")]
        JAD = 115,
        [PELVAVIOConversion("JPY")]
        [Description("Japanese Yen")]
        JYE = 120,
        [PELVAVIOConversion("KWD")]
        [Description("Kuwaiti Dinars")]
        KUD = 125,
        [PELVAVIOConversion("MOP")]
        [Description("Macau Patacas")]
        MOP = 130,
        [PELVAVIOConversion("MYR")]
        [Description("Malaysian Ringgits")]
        MYR = 135,
        /// <summary>
        /// NMP carries MXN.
        /// </summary>
        [PELVAVIOConversion("MXN")]
        [Description("Mexican Pesos")]
        NMP = 140,
        [PELVAVIOConversion("NOK")]
        [Description("Norwegian Kronen")]
        NOK = 145,
        /// <summary>
        /// NTD carries TWD.
        /// </summary>
        [PELVAVIOConversion("TWD")]
        [Description("New Taiwan Dollars")]
        NTD = 150,
        [PELVAVIOConversion("NZD")]
        [Description("New Zealand Dollars")]
        NZD = 155,
        [PELVAVIOConversion("PHP")]
        [Description("Philippine Pesos")]
        PHP = 160,
        [PELVAVIOConversion("PKR")]
        [Description("Pakistan Rupee")]
        PKR = 165,
        /// <summary>
        /// RDD carries DOP.
        /// </summary>
        [PELVAVIOConversion("DOP")]
        [Description("Dominican Peso")]
        RDD = 170,
        [PELVAVIOConversion("SAR")]
        [Description("Saudi Arabian Riyals")]
        SAR = 175,
        [PELVAVIOConversion("SEK")]
        [Description("Swedish Krona")]
        SEK = 180,
        /// <summary>
        /// SFR carries CHF, and SID just below carries SGD.
        /// </summary>
        [PELVAVIOConversion("CHF")]
        [Description("Swiss Francs")]
        SFR = 185,
        [PELVAVIOConversion("SGD")]
        [Description("Singapore Dollars")]
        SID = 190,
        [PELVAVIOConversion("THB")]
        [Description("Thailand Baht")]
        THB = 195,
        /// <summary>
        /// TRL carries TRY.
        /// </summary>
        [PELVAVIOConversion("TRY")]
        [Description("Turkish Lirar")]
        TRL = 200,
        [PELVAVIOConversion("TTD")]
        [Description("Trinidad and Tobago Dollars")]
        TTD = 205,
        /// <summary>
        /// UKL carries GBP; the next value is 220, so 215 is unused.
        /// </summary>
        [PELVAVIOConversion("GBP")]
        [Description("British Pounds")]
        UKL = 210,
        [PELVAVIOConversion("USD")]
        [Description("US Dollars")]
        USD = 220,
        /// <summary>
        /// UYP, VEB and WON carry UYI, VES and KRW.
        /// </summary>
        [PELVAVIOConversion("UYI")]
        [Description("Uruguay Pesos")]
        UYP = 225,
        [PELVAVIOConversion("VES")]
        [Description("Venezuela Bolivar")]
        VEB = 230,
        [PELVAVIOConversion("KRW")]
        [Description("South Korea Won")]
        WON = 235,
        /// <summary>
        /// ZAR is the highest value, 240.
        /// </summary>
        [PELVAVIOConversion("ZAR")]
        [Description("South African Rand")]
        ZAR = 240
    }
}
