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
        String
    }
}
