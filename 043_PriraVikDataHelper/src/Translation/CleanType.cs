using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Text Cleaning options. The first five keep a fixed character class; the last two depend on
    /// user-supplied text or patterns.
    /// </summary>
    public enum CleanType
    {
        [Description("Numeric Only")]
        NumericOnly,
        [Description("Numeric Decimals Only")]
        NumericDecimalsOnly,
        [Description("Alpha Only")]
        AlphaOnly,
        [Description("Alpha Numeric Only")]
        AlphaNumericOnly,
        [Description("Alpha Numeric Basic Punctuation")]
        AlphaNumericBasicPunctuation,
        [Description("Remove Text")]
        RemoveText,
        [Description("Regular Expressions")]
        RegularExpressions,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("Remove Embedded Text")]
        RemoveEmbeddedString,
        [Description("None")]
        None,
        [Description("Remove Text")]
        RemoveSpecificText = RemoveText,
        [Description("Regular Expressions")]
        UseRegularExpression = RegularExpressions,
        [Description("None")]
        NO_MANIPULATION = None
    }
}
