using System;
using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// DataColumn items read a row value through their manipulations; String items add literal
    /// text.
    /// </summary>
    public enum ConcatendatedItemType
    {
        [Description("Import Column")]
        DataColumn,
        [Description("Text Value")]
        String,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("Import Column")]
        Column = DataColumn,
        [Description("Import Column")]
        Field = DataColumn,
        [Description("Text Value")]
        TextValue = String,
        [Description("Text Value")]
        Content = String
    }
}
