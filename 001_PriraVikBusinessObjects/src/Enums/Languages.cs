/*
 * Lists the languages a user can pick, with display names in Description attributes; values run 0
 * to 14 without gaps, and ENGLISH at 0 is the default for an unset field.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum Languages
    {
        [Description("English")]
        ENGLISH = 0,
        /// <summary>
        /// Regional variants are separate members, so Spanish spans two values (1 and 2) and
        /// Chinese three (12 to 14); grouping by base language needs several values mapped
        /// together.
        /// </summary>
        [Description("Spanish (Latin America)")]
        SPANISH_LATIN_AMERICA = 1,
        [Description("Spanish (North America)")]
        SPANISH_NORTH_AMERICA = 2,
        [Description("French (Canada)")]
        FRENCH_CANADA = 3,
        [Description("French (Europe)")]
        FRENCH_EUROPE = 4,
        [Description("Italian")]
        ITALIAN = 5,
        [Description("Kanji (Japan)")]
        KANJI_JAPAN = 6,
        [Description("Korean")]
        KOREAN = 7,
        [Description("Dutch")]
        DUTCH = 8,
        [Description("Portuguese (Latin America)")]
        PORTUGUESE_LATIN_AMERICA = 9,
        [Description("Swedish")]
        SWEDISH = 10,
        [Description("German")]
        GERMAN = 11,
        [Description("Chinese (simplified)")]
        CHINESE_SIMPLIFIED = 12,
        [Description("Chinese (Taiwan)")]
        CHINESE_TAIWAN = 13,
        [Description("Chinese (Hong Kong)")]
        CHINESE_HONG_KONG = 14
    }
}
