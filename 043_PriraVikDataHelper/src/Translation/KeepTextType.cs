/*
 * Choices for which part of a text to keep, each with a Description for display. No values are
 * given, so they count from zero: KeepFirst is 4 and KeepBetweenIndexes is 7.
 */
using System.ComponentModel;
using System.Linq;

namespace PriraVik.DataHelper.Translation
{
    public enum KeepTextType
    {
        [Description("Keep after index")]
        AfterIndex,
        [Description("Keep before index")]
        BeforeIndex,
        [Description("Keep after text")]
        AfterChar,
        [Description("Keep before text")]
        BeforeChar,
        [Description("Keep characters from start")]
        KeepFirst,
        [Description("Keep characters from end")]
        KeepLast,
        [Description("Keep between text")]
        KeepBetweenText,
        [Description("Keep between indexes")]
        KeepBetweenIndexes,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("Keep specified text")]
        KeepSpecifiedText,
        /// <summary>
        /// Counting continues after KeepSpecifiedText at 8, so TextLongerThan is 9 and
        /// IfContainsFrom1To2 is 12; inserting a member higher up shifts every later number.
        /// </summary>
        [Description("Keep text longer than")]
        TextLongerThan,
        [Description("Keep text shorter than")]
        TextShorterThan,
        [Description("Keep if text contains")]
        IfContainsX,
        [Description("Keep if text contains one of two")]
        IfContainsFrom1To2,
        /// <summary>
        /// Shares value 4 with KeepFirst, so Enum.ToString on that value may return either name;
        /// its Description is the same text as KeepFirst's.
        /// </summary>
        [Description("Keep characters from start")]
        StartOfString = KeepFirst,
        [Description("Keep characters from end")]
        EndOfString = KeepLast,
        [Description("Keep between text")]
        KeepTextBetween = KeepBetweenText
    }
}
