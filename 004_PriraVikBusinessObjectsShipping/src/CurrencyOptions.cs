/*
 * Lists currencies by three-letter member name, each with only a Description and no code or
 * drop-down label. No value is explicit, so values follow declaration order from ANG = 0 to ZWL =
 * 187. NONE divides the list: members before it include names that are not ISO 4217 codes, such as
 * UKL, JYE and SFR, and members after it use ISO 4217 codes. As a result, several currencies
 * appear twice, under different members with different values.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Specifies the currency type.
    /// </summary>
    public enum CurrencyOptions
    {
        /// <summary>
        /// ANG is value 0, so an unset CurrencyOptions field reads as ANG. Inserting, removing or
        /// reordering a member shifts every later value, which changes what any integer already
        /// stored or exchanged decodes to.
        /// </summary>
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
        /// <summary>
        /// A member's name serves as its code text: CurrencyOptions.CAD.ToString() gives "CAD", and
        /// Enum.Parse on "CAD" returns it. The Description "Canadian Dollars" is a separate display
        /// string.
        /// </summary>
        [Description("Canadian Dollars")]
        CAD,
        [Description("Chilean Pesos")]
        CHP,
        [Description("Chinese Renminbi")]
        CNY,
        [Description("Cyprus Pounds")]
        CYL,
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
        /// <summary>
        /// UKL (40) is labelled "British Pounds", and GBP (85) further down is "Pound Sterling".
        /// Comparing by value treats them as two different currencies.
        /// </summary>
        [Description("British Pounds")]
        UKL,
        /// <summary>
        /// USD is value 41. USN (170), "US Dollar (Next day)", is a separate member with its own
        /// value.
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
        /// <summary>
        /// NONE is value 46, not 0, so it is never the default. A test for "no currency" must
        /// compare with NONE, because 0 is ANG.
        /// </summary>
        [Description("No Universal Currency")]
        NONE,
        /// <summary>
        /// From AED onward the names are ISO 4217 codes. AED (47) and DHS (14) are both labelled as
        /// UAE dirhams, in the singular and plural.
        /// </summary>
        [Description("UAE Dirham")]
        AED,
        [Description("Afganistan Afghani")]
        AFN,
        [Description("Albania Lek")]
        ALL,
        [Description("Armenian Dram")]
        AMD,
        [Description("Angola Kwanza")]
        AOA,
        [Description("Argentine Peso")]
        ARS,
        [Description("Azerbaijanian Manat")]
        AZN,
        [Description("Boznia and Herzegovina Convertible Mark")]
        BAM,
        [Description("Bangladesh Taka")]
        BDT,
        [Description("Bulgarian Lev")]
        BGN,
        [Description("Burundi Franc")]
        BIF,
        [Description("Bolivia Bs")]
        BOB,
        [Description("Bolivia Mydol")]
        BOV,
        [Description("Bahamian Dollars")]
        BSD,
        [Description("Bhutan Ngultrum")]
        BTN,
        [Description("Botswana Pula")]
        BWP,
        [Description("Belarussian Ruble")]
        BYN,
        [Description("Belize Dollars")]
        BZD,
        [Description("Congolese Franc")]
        CDF,
        [Description("WIR Euro")]
        CHE,
        [Description("Swiss Franc")]
        CHF,
        [Description("WIR Franc")]
        CHW,
        [Description("Unidad de Fomento")]
        CLF,
        [Description("Chilean Peso")]
        CLP,
        [Description("Colombian Peso")]
        COP,
        [Description("Unidad de Valor Real")]
        COU,
        [Description("Costa Rican Colon")]
        CRC,
        [Description("Peso Convertible")]
        CUC,
        [Description("Cuban Peso")]
        CUP,
        [Description("Cape Verde Escudo")]
        CVE,
        [Description("Czech Koruna")]
        CZK,
        [Description("Djibouti Franc")]
        DJF,
        /// <summary>
        /// DOP (79) and RDD (32) share the Description "Dominican Peso", so a Description alone
        /// can't be mapped back to one member.
        /// </summary>
        [Description("Dominican Peso")]
        DOP,
        [Description("Algerian Dinar")]
        DZD,
        [Description("Eritrea Nakfa")]
        ERN,
        [Description("Ethiopian Birr")]
        ETB,
        [Description("Fiji Dollars")]
        FJD,
        [Description("Falkland Islands Pound")]
        FKP,
        /// <summary>
        /// GBP (85) is the ISO counterpart of UKL (40). Pick one consistently when comparing
        /// values.
        /// </summary>
        [Description("Pound Sterling")]
        GBP,
        [Description("Lari")]
        GEL,
        [Description("Ghana Cedi")]
        GHS,
        [Description("Gibraltar Pounds")]
        GIP,
        [Description("Dalasi")]
        GMD,
        [Description("Guinea Franc")]
        GNF,
        [Description("Quetzal")]
        GTQ,
        [Description("Guyana Dollars")]
        GYD,
        [Description("Lempira")]
        HNL,
        [Description("Croatian Kuna")]
        HRK,
        [Description("Gourde")]
        HTG,
        [Description("Forint")]
        HUF,
        [Description("Rupiah")]
        IDR,
        [Description("New Israeli Sheqel")]
        ILS,
        [Description("Iraqi Dinar")]
        IQD,
        [Description("Iranian Rial")]
        IRR,
        [Description("Iceland Krona")]
        ISK,
        [Description("Jamaican Dollar")]
        JMD,
        [Description("Jordanian Dinar")]
        JOD,
        /// <summary>
        /// JPY (104) and JYE (22) share the Description "Japanese Yen", so mapping the text back to
        /// a member is ambiguous.
        /// </summary>
        [Description("Japanese Yen")]
        JPY,
        [Description("Kenyan Shilling")]
        KES,
        [Description("Som")]
        KGS,
        [Description("Cambodian Riel")]
        KHR,
        [Description("Comoro Franc")]
        KMF,
        [Description("North Korean Won")]
        KPW,
        [Description("Won")]
        KRW,
        [Description("Kuwaiti Dinar")]
        KWD,
        [Description("Cayman Islands Dollars")]
        KYD,
        [Description("Tenge")]
        KZT,
        [Description("Kip")]
        LAK,
        [Description("Lebanese Pound")]
        LBP,
        [Description("Sri Lanka Rupee")]
        LKR,
        [Description("Liberian Dollar")]
        LRD,
        [Description("Loti")]
        LSL,
        [Description("Libyan Dinar")]
        LYD,
        [Description("Moroccan Dirham")]
        MAD,
        [Description("Moldovan Leu")]
        MDL,
        [Description("Malagasy Ariary")]
        MGA,
        [Description("Denar")]
        MKD,
        [Description("Kyat")]
        MMK,
        [Description("Tugrik")]
        MNT,
        [Description("Ouguiya")]
        MRU,
        [Description("Mauritius Rupee")]
        MUR,
        [Description("Rufiyaa")]
        MVR,
        [Description("Kwacha")]
        MWK,
        /// <summary>
        /// MXN (130), "Mexican Peso", and NMP (26), "Mexican Pesos", are separate members. MXV is a
        /// separate investment unit, not an alias of either.
        /// </summary>
        [Description("Mexican Peso")]
        MXN,
        [Description("Mexican Unidad de Inversion (UDI)")]
        MXV,
        [Description("Mozambique Metical")]
        MZN,
        [Description("Namibia Dollars")]
        NAD,
        [Description("Naira")]
        NGN,
        [Description("Cordoba Oro")]
        NIO,
        [Description("Nepalese Rupee")]
        NPR,
        [Description("Rial Omani")]
        OMR,
        [Description("Balboa")]
        PAB,
        [Description("Nuevo Sol")]
        PEN,
        [Description("Kina")]
        PGK,
        [Description("Zloty")]
        PLN,
        [Description("Guarani")]
        PYG,
        [Description("Qatari Rial")]
        QAR,
        [Description("Romanian Leu")]
        RON,
        [Description("Serbian Dinar")]
        RSD,
        [Description("Russian Ruble")]
        RUB,
        [Description("Rwanda Franc")]
        RWF,
        [Description("Solomon Islands Dollar")]
        SBD,
        [Description("Seychelles Rupee")]
        SCR,
        [Description("Sudanese Pound")]
        SDG,
        /// <summary>
        /// SGD (151) and SID (36) share the Description "Singapore Dollars".
        /// </summary>
        [Description("Singapore Dollars")]
        SGD,
        [Description("Saint Helena Pound")]
        SHP,
        [Description("Leone")]
        SLL,
        [Description("Somali Shilling")]
        SOS,
        [Description("Surinam Dollars")]
        SRD,
        [Description("South Sudanese Pound")]
        SSP,
        [Description("Dobra")]
        STN,
        [Description("El Salvador Colon")]
        SVC,
        [Description("Syrian Pound")]
        SYP,
        [Description("Lilangeni")]
        SZL,
        [Description("Somoni")]
        TJS,
        [Description("Turkmenistan New Manat")]
        TMT,
        [Description("Tunisian Dinar")]
        TND,
        [Description("Pa'anga")]
        TOP,
        [Description("Turkish Lira")]
        TRY,
        /// <summary>
        /// TWD (166) and NTD (28) share the Description "New Taiwan Dollars".
        /// </summary>
        [Description("New Taiwan Dollars")]
        TWD,
        [Description("Tanzanian Shilling")]
        TZS,
        [Description("Hryvnia")]
        UAH,
        [Description("Uganda Shilling")]
        UGX,
        [Description("US Dollar (Next day)")]
        USN,
        [Description("Uzbekistan Sum")]
        UZS,
        [Description("Uruguay Peso en Unidades Indexadas(URUIURUI)")]
        UYI,
        [Description("Peso Uruguayo")]
        UYU,
        [Description("Bolivar")]
        VEF,
        [Description("Dong")]
        VND,
        [Description("Vatu")]
        VUV,
        [Description("Tala")]
        WST,
        [Description("CFA Franc BEAC")]
        XAF,
        [Description("Caribbean Dollars")]
        XCD,
        [Description("SDR (Special Drawing Right)")]
        XDR,
        [Description("CFA Franc BCEAO")]
        XOF,
        [Description("CFP Franc")]
        XPF,
        [Description("Sucre")]
        XSU,
        [Description("ADB Unit of Account")]
        XUA,
        [Description("Yemeni Rial")]
        YER,
        [Description("Zambian Kwacha")]
        ZMW,
        /// <summary>
        /// ZWL is the last member, at 187. A member appended after it takes 188 and leaves every
        /// existing value unchanged.
        /// </summary>
        [Description("Zimbabwe Dollars")]
        ZWL
    }
}
