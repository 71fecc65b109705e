/*
 * Enumerates language choices, each member carrying three texts: an FSMSEnumValue code, a
 * DropDownDisplay label and a Description. Several members share one code: two Spanish, two French
 * and three Chinese variants. A code read back on its own therefore cannot be turned into a single
 * member; only the display and description texts tell those variants apart.
 */
using System.ComponentModel;

using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public enum EmailLanguage
    {
        /// <summary>
        /// Members take implicit values from Danish = 0 up to ChineseHongKong = 15, so inserting or
        /// reordering a member shifts the number of every member after it.
        /// </summary>
        [FSMSEnumValue("da")]
        [DropDownDisplay("Danish")]
        [Description("Danish")]
        Danish,
        [FSMSEnumValue("de")]
        [DropDownDisplay("German")]
        [Description("German")]
        German,
        [FSMSEnumValue("en")]
        [DropDownDisplay("English")]
        [Description("English")]
        English,
        /// <summary>
        /// SpanishLatinAmerica (3) and SpanishSpain (4) both carry the code "es" and differ only in
        /// their display and description texts.
        /// </summary>
        [FSMSEnumValue("es")]
        [DropDownDisplay("Spanish (Latin America)")]
        [Description("Spanish (Latin America)")]
        SpanishLatinAmerica,
        [FSMSEnumValue("es")]
        [DropDownDisplay("Spanish (Spain)")]
        [Description("Spanish (Spain)")]
        SpanishSpain,
        [FSMSEnumValue("fr")]
        [DropDownDisplay("French (Canada)")]
        [Description("French (Canada)")]
        FrenchCanada,
        [FSMSEnumValue("fr")]
        [DropDownDisplay("French (Europe)")]
        [Description("French (Europe)")]
        FrenchEurpoe,
        [FSMSEnumValue("it")]
        [DropDownDisplay("Italian")]
        [Description("Italian")]
        Italian,
        [FSMSEnumValue("ja")]
        [DropDownDisplay("Kanji (Japan)")]
        [Description("Kanji (Japan)")]
        JapanKanji,
        [FSMSEnumValue("ko")]
        [DropDownDisplay("Korean")]
        [Description("Korean")]
        Korean,
        [FSMSEnumValue("nl")]
        [DropDownDisplay("Dutch")]
        [Description("Dutch")]
        Dutch,
        [FSMSEnumValue("pt")]
        [DropDownDisplay("Portuguese")]
        [Description("Portuguese")]
        Portuguese,
        [FSMSEnumValue("sv")]
        [DropDownDisplay("Swedish")]
        [Description("Swedish")]
        Swedish,
        /// <summary>
        /// ChineseSimplified (13), ChineseTaiwan (14) and ChineseHongKong (15) all carry "zh"; only
        /// the display texts separate them.
        /// </summary>
        [FSMSEnumValue("zh")]
        [DropDownDisplay("Chinese (Simplified)")]
        [Description("Chinese (Simplified)")]
        ChineseSimplified,
        [FSMSEnumValue("zh")]
        [DropDownDisplay("Chinese (Taiwan)")]
        [Description("Chinese (Taiwan)")]
        ChineseTaiwan,
        [FSMSEnumValue("zh")]
        [DropDownDisplay("Chinese (Hong Kong)")]
        [Description("Chinese (Hong Kong)")]
        ChineseHongKong
    }
}
