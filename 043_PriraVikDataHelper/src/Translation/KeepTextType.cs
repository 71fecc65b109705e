using System.ComponentModel;
using System.Linq;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Index modes cut by position and Char/Text modes by matched text. KeepFirst and KeepLast
    /// count characters from one end.
    /// </summary>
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
        KeepBetweenIndexes
    }
}
